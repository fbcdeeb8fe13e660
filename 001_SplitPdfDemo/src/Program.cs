/*
 * Reads command-line switches into local settings, then passes them to a PDFSplitManager, which
 * extracts pages from the source PDF into the output file. Main scans every argument once.
 * Arguments it does not recognise are ignored, and a later switch of the same kind replaces an
 * earlier value. A bad number, an empty /pdf: value or a missing /pdf: prints the usage text
 * through InvalidArguments and returns without splitting. Whether a valid /repeatcount: was given
 * decides which ExtractPagesFromFileToFile overload runs.
 */
using System;
using Winnovative.PDFSplit;

namespace SplitPdfDemo
{
    class Program
    {
        static void Main(string[] args)
        {
            // An empty argument list stops here, while a list that lacks /pdf: is caught only
            // after the loop.
            if (args.Length == 0)
            {
                InvalidArguments();
                return;
            }

            // initialize with default values
            string outFileName = "SplitDocument.pdf";
            string sourceFileName = null;
            int startPageNumber = 1;
            int splitSize = 1;
            bool repeatIsDefault = true;
            int repeatCount = 1;

            // iterate the command line arguments
            for (int argIndex = 0; argIndex < args.Length; ++argIndex)
            {
                string argument = args[argIndex];

                // verify the source file name
                if (argument.StartsWith("/pdf:"))
                {
                    // Switch prefixes match case-sensitively, and the Substring keeps everything
                    // after the prefix, so /pdf:"a b.pdf" yields the quoted text "a b.pdf" before
                    // unquoting.
                    string fileNameParam = argument.Substring("/pdf:".Length, argument.Length - "/pdf:".Length);
                    // Trimming after unquoting also removes spaces that were inside the quotes,
                    // and a value of just two quotes ends up empty and takes the error branch.
                    fileNameParam = RemoveQuotes(fileNameParam).Trim();

                    if (fileNameParam != null && fileNameParam.Length > 0)
                    {
                        sourceFileName = fileNameParam;
                    }
                    else
                    {
                        Console.WriteLine("Invalid source pdf file name.");
                        InvalidArguments();
                        return;
                    }
                }

                // get the output file name
                if (argument.StartsWith("/out:"))
                {
                    string outFileNameParam = argument.Substring("/out:".Length, argument.Length - "/out:".Length);
                    outFileNameParam = RemoveQuotes(outFileNameParam).Trim();

                    // An empty /out: value is not an error; it keeps the previous or default name.
                    if (outFileNameParam != null && outFileNameParam.Length > 0)
                    {
                        outFileName = outFileNameParam;
                    }
                }

                // get the start page number
                if (argument.StartsWith("/startpage:"))
                {
                    string parameter = argument.Substring("/startpage:".Length, argument.Length - "/startpage:".Length);
                    try
                    {
                        // int.Parse throws on text such as "abc" or on a value beyond the int
                        // range, and both cases end the program. Zero or negative pages pass this
                        // check and reach the library unchanged.
                        startPageNumber = int.Parse(parameter);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("Invalid start page number.");
                        InvalidArguments();
                        return;
                    }
                }

                // get the split size
                if (argument.StartsWith("/splitsize:"))
                {
                    string parameter = argument.Substring("/splitsize:".Length, argument.Length - "/splitsize:".Length);
                    try
                    {
                        splitSize = int.Parse(parameter);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("Invalid split size.");
                        InvalidArguments();
                        return;
                    }
                }

                // get the repeat count
                if (argument.StartsWith("/repeatcount:"))
                {
                    string parameter = argument.Substring("/repeatcount:".Length, argument.Length - "/repeatcount:".Length);
                    try
                    {
                        repeatCount = int.Parse(parameter);
                    }
                    catch (Exception)
                    {
                        Console.WriteLine("Invalid repeat count.");
                        InvalidArguments();
                        return;
                    }
                    // This is reached only after a successful parse, so a failed /repeatcount:
                    // returns before it changes the mode.
                    repeatIsDefault = false;
                }
            } // end of command line arguments iteration

            // /pdf: is the only switch without a default.
            if (sourceFileName == null)
            {
                Console.WriteLine("The source pdf file is not specified.");
                InvalidArguments();
                return;
            }

            // instantiate a PDFSplitManager object
            PDFSplitManager pdfSplit = new PDFSplitManager();
            pdfSplit.LicenseKey = "YOUR_LICENSE_KEY";

            try
            {
                // Without /repeatcount:, the call uses the overload that takes true, matching the
                // usage text's "repeats to end". Otherwise the parsed count is passed as given.
                if (repeatIsDefault)
                    // split to the end of the source pdf document
                    pdfSplit.ExtractPagesFromFileToFile(sourceFileName, outFileName, startPageNumber, splitSize, true);
                else
                    // split the desired number of times
                    pdfSplit.ExtractPagesFromFileToFile(sourceFileName, outFileName, startPageNumber, splitSize, repeatCount);

            }
            catch (Exception ex)
            {
                // Library failures are reported only by their message, and Main then returns
                // normally.
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Strips at most one leading and one trailing double quote, each on its own, so "x.pdf"
        /// with only one quote is also unquoted. A lone quote character becomes an empty string. A
        /// null argument throws at the first StartsWith.
        /// </summary>
        public static string RemoveQuotes(string quotedString)
        {
            string unquotedString = quotedString;

            // remove starting quote if exists
            if (unquotedString.StartsWith("\""))
            {
                unquotedString = unquotedString.Substring(1, unquotedString.Length - 1);
            }

            // remove ending quote if exists
            if (unquotedString.EndsWith("\""))
            {
                unquotedString = unquotedString.Substring(0, unquotedString.Length - 1);
            }

            return unquotedString;
        }

        /// <summary>
        /// Prints the switch syntax and defaults that Main expects, and is called on every
        /// invalid-input path before Main returns.
        /// </summary>
        private static void InvalidArguments()
        {
            Console.WriteLine("Usage: splitpdf.exe /pdf:source_pdf_file [/startpage:start_page_number] [/splitsize:split_page_count] [/repeatcount:repeat_count] /out:out_file");
            Console.WriteLine("By default it starts from the first page, the split size is 1 page and repeats to end.");
            Console.WriteLine("Example: splitpdf.exe /pdf:my_source_file.pdf /startpage:1 /splitsize:1 /out:SplitDocument.pdf");
        }


    }
}
