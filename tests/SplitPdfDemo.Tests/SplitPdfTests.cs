/*
 * Tests the splitpdf program end to end. Each test gets a fresh folder, with a space in its name,
 * holding a 5-page PDF whose page N is 100 + N points wide. Run calls the program's entry point
 * through reflection and captures what it writes to the console. Parts and PagesOf then read back
 * which part files exist and which source pages each one holds. Dispose deletes the folder
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace SplitPdfDemo.Tests
{
    /// <summary>
    /// Runs splitpdf's entry point with command-line arguments, as its users do, on a 5-page PDF
    /// whose page N is 100 + N points wide, and reads back the parts and what was printed.
    /// "{folder}" in an argument stands for the test's own folder, whose name holds a space.
    /// </summary>
    public class SplitPdfTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each test's files apart, since xUnit builds a new instance of the class
        /// for every test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "split pdf " + Guid.NewGuid().ToString("N"));

        public SplitPdfTests()
        {
            Directory.CreateDirectory(folder);
            using (PdfDocument document = new PdfDocument())
            {
                for (int page = 1; page <= 5; ++page)
                {
                    // Widths 101 to 105 mark the source page numbers, which PagesOf recovers
                    // later.
                    document.AddPage().Width = XUnit.FromPoint(100 + page);
                }
                document.Save(Path.Combine(folder, "five pages.pdf"));
            }
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the parts that the program wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SplitsToTheEndWithAShorterLastPart()
        {
            // With 5 pages, start 2 and size 3, the first part holds pages 2 to 4, and the second
            // holds only page 5, because Math.Min(3, 5 - 5 + 1) is 1.
            string output = Run("/pdf:\"{folder}/five pages.pdf\"", "/startpage:2", "/splitsize:3", "/out:{folder}/o.pdf");

            Assert.Equal("", output);
            Assert.Equal(new[] { "o_1.pdf", "o_2.pdf" }, Parts());
            Assert.Equal(new[] { 2, 3, 4 }, PagesOf("o_1.pdf"));
            Assert.Equal(new[] { 5 }, PagesOf("o_2.pdf"));
        }

        [Fact]
        public void StopsAfterRepeatCountParts()
        {
            // No start page or split size is given, so the test expects parts of one page each,
            // starting at page 1.
            Run("/pdf:{folder}/five pages.pdf", "/repeatcount:2", "/out:{folder}/o.pdf");

            Assert.Equal(new[] { "o_1.pdf", "o_2.pdf" }, Parts());
            Assert.Equal(new[] { 1 }, PagesOf("o_1.pdf"));
            Assert.Equal(new[] { 2 }, PagesOf("o_2.pdf"));
        }

        [Theory]
        [InlineData("Usage: splitpdf.exe")]
        [InlineData("Invalid source pdf file name.", "/pdf:")]
        [InlineData("Invalid start page number.", "/pdf:{folder}/five pages.pdf", "/startpage:two")]
        [InlineData("The source pdf file is not specified.", "/out:{folder}/o.pdf")]
        public void PrintsUsageForInvalidArguments(string message, params string[] args)
        {
            // For the first InlineData, args is an empty array, so the program runs with no
            // arguments.
            string output = Run(args);

            Assert.StartsWith(message, output);
            Assert.Contains("Usage: splitpdf.exe /pdf:source_pdf_file", output);
            Assert.Empty(Parts());
        }

        [Theory]
        [InlineData("Invalid start page 9: the document has 5 pages.", "/startpage:9")]
        [InlineData("Invalid split size 0: it must be at least 1.", "/splitsize:0")]
        [InlineData("Invalid repeat count 0: it must be at least 1.", "/repeatcount:0")]
        [InlineData("Cannot read the source pdf file {folder}/missing.pdf", "/pdf:{folder}/missing.pdf")]
        public void PrintsTheLibrarysErrorAndWritesNothing(string message, string arg)
        {
            string output = Run("/pdf:{folder}/five pages.pdf", arg, "/out:{folder}/o.pdf");

            // StartsWith is used because the read failure adds the inner exception's text after
            // the message.
            Assert.StartsWith(message.Replace("{folder}", folder), output);
            Assert.DoesNotContain("Usage", output);
            Assert.Empty(Parts());
        }

        private string Run(params string[] args)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                string[] arguments = args.Select(arg => arg.Replace("{folder}", folder)).ToArray();
                // The arguments array is wrapped in an object array so that it reaches Main as its
                // single string[] parameter.
                Assembly.Load("splitpdf").EntryPoint.Invoke(null, new object[] { arguments });
            }
            finally
            {
                // Restoring the console in finally keeps later tests from writing into this test's
                // StringWriter when the entry point throws.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        private string[] Parts()
        {
            // Names are sorted so that the comparison does not depend on the order in which the
            // file system lists them.
            return Directory.GetFiles(folder, "o_*.pdf").Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        /// <summary>
        /// The source page numbers of a part, told apart by their widths.
        /// </summary>
        private int[] PagesOf(string part)
        {
            using (PdfDocument document = PdfReader.Open(Path.Combine(folder, part), PdfDocumentOpenMode.Import))
            {
                // The width is rounded before subtracting 100 because the size read back is a
                // double, so 103 gives page 3.
                return document.Pages.Cast<PdfPage>().Select(page => (int)Math.Round(page.Width.Point) - 100).ToArray();
            }
        }
    }
}
