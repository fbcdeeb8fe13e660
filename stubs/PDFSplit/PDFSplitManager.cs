// Stand-in for the outside PDF split library, which no package registry serves. It holds only
// the members that SplitPdfDemo calls and hands the reading, copying and writing of pages to
// PDFsharp.
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Winnovative.PDFSplit
{
    /// <summary>
    /// Splits a PDF file into parts of consecutive pages, each part written to a file of its own.
    /// </summary>
    public class PDFSplitManager
    {
        /// <summary>
        /// The licence key handed in by the caller. It is kept as given and checks nothing.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// Writes parts of splitSize pages from startPage on (pages are numbered from 1): until the
        /// source runs out when repeatToEnd is true, else one part. Part k is written beside
        /// outFile with "_k" before its extension.
        /// </summary>
        public void ExtractPagesFromFileToFile(string sourceFile, string outFile, int startPage, int splitSize, bool repeatToEnd)
        {
            ExtractParts(sourceFile, outFile, startPage, splitSize, repeatToEnd ? int.MaxValue : 1);
        }

        /// <summary>
        /// Writes at most repeatCount parts of splitSize pages from startPage on, fewer where the
        /// source runs out first.
        /// </summary>
        public void ExtractPagesFromFileToFile(string sourceFile, string outFile, int startPage, int splitSize, int repeatCount)
        {
            if (repeatCount < 1)
            {
                throw new ArgumentException(String.Format("Invalid repeat count {0}: it must be at least 1.", repeatCount));
            }

            ExtractParts(sourceFile, outFile, startPage, splitSize, repeatCount);
        }

        private static void ExtractParts(string sourceFile, string outFile, int startPage, int splitSize, int maxParts)
        {
            if (splitSize < 1)
            {
                throw new ArgumentException(String.Format("Invalid split size {0}: it must be at least 1.", splitSize));
            }

            PdfDocument source;
            try
            {
                source = PdfReader.Open(sourceFile, PdfDocumentOpenMode.Import);
            }
            catch (Exception ex)
            {
                throw new IOException(String.Format("Cannot read the source pdf file {0}: {1}", sourceFile, ex.Message), ex);
            }

            using (source)
            {
                int pageCount = source.PageCount;
                if (startPage < 1 || startPage > pageCount)
                {
                    throw new ArgumentException(String.Format("Invalid start page {0}: the document has {1} pages.", startPage, pageCount));
                }

                string outBase = Path.Combine(Path.GetDirectoryName(outFile), Path.GetFileNameWithoutExtension(outFile));
                string outExtension = Path.GetExtension(outFile);
                int firstPage = startPage;
                for (int part = 1; part <= maxParts && firstPage <= pageCount; ++part)
                {
                    // the last part is shorter where the source ends first
                    int partSize = Math.Min(splitSize, pageCount - firstPage + 1);
                    using (PdfDocument partDocument = new PdfDocument())
                    {
                        for (int pageIndex = firstPage - 1; pageIndex < firstPage - 1 + partSize; ++pageIndex)
                        {
                            partDocument.AddPage(source.Pages[pageIndex]);
                        }
                        partDocument.Save(outBase + "_" + part + outExtension);
                    }
                    firstPage += partSize;
                }
            }
        }
    }
}
