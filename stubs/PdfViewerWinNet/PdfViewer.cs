// Stand-in for the outside Windows Forms PDF viewer control, which no package registry serves.
// The renderer is not rebuilt: the document is read with PDFsharp for its page count and page
// sizes, and the current page shows as a plain white rectangle of its size under a toolbar.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PdfViewer4WinNet
{
    /// <summary>
    /// A Windows Forms control that shows one page of a PDF document at a time, with a toolbar
    /// that tells the current page over a scrollable page area.
    /// </summary>
    public class PdfViewer : UserControl
    {
        private readonly ToolStrip toolbar = new ToolStrip();
        private readonly ToolStripLabel pageLabel = new ToolStripLabel();
        private readonly Panel pagePanel = new Panel();
        private readonly Panel pageRectangle = new Panel();

        // the pages' sizes in pixels at 96 dpi, read when the document is loaded
        private Size[] pageSizes = new Size[0];
        private int currentPage = 1;

        /// <summary>
        /// Initializes an empty viewer with its toolbar and scrollbars shown.
        /// </summary>
        public PdfViewer()
        {
            toolbar.Items.Add(pageLabel);
            pagePanel.Dock = DockStyle.Fill;
            pagePanel.AutoScroll = true;
            pageRectangle.BackColor = Color.White;
            pageRectangle.Visible = false;
            pagePanel.Controls.Add(pageRectangle);
            // the panel is added first so that the toolbar docks above it
            Controls.Add(pagePanel);
            Controls.Add(toolbar);
        }

        /// <summary>
        /// The licence key handed in by the caller. It is kept as given and checks nothing.
        /// </summary>
        public string LicenseKey { get; set; }

        /// <summary>
        /// The number of pages of the loaded document, 0 while none is loaded.
        /// </summary>
        public int PageCount
        {
            get { return pageSizes.Length; }
        }

        /// <summary>
        /// Loads the PDF file at path and shows its first page.
        /// </summary>
        public void LoadFile(string path)
        {
            LoadDocument(() => PdfReader.Open(path, PdfDocumentOpenMode.Import));
        }

        /// <summary>
        /// Loads a PDF document from stream, read whole during the call, and shows its first page.
        /// </summary>
        public void LoadStream(Stream stream)
        {
            LoadDocument(() => PdfReader.Open(stream, PdfDocumentOpenMode.Import));
        }

        public void SetShowToolbar(bool show)
        {
            toolbar.Visible = show;
        }

        public void SetShowScrollbars(bool show)
        {
            pagePanel.AutoScroll = show;
        }

        public void GoToFirstPage()
        {
            ShowPage(1);
        }

        public void GoToPreviousPage()
        {
            ShowPage(currentPage - 1);
        }

        public void GoToNextPage()
        {
            ShowPage(currentPage + 1);
        }

        public void GoToLastPage()
        {
            ShowPage(PageCount);
        }

        /// <summary>
        /// Prints the pages that the print dialog's range names, each as a placeholder with its
        /// page number: the printer is a device, and pages are not rendered.
        /// </summary>
        public void PrintWithDialog()
        {
            if (PageCount == 0)
            {
                return;
            }

            using (PrintDocument printDocument = new PrintDocument())
            using (PrintDialog printDialog = new PrintDialog())
            {
                PrinterSettings settings = printDocument.PrinterSettings;
                settings.MinimumPage = settings.FromPage = 1;
                settings.MaximumPage = settings.ToPage = PageCount;
                printDialog.Document = printDocument;
                printDialog.AllowSomePages = true;
                printDialog.UseEXDialog = true;
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    bool somePages = settings.PrintRange == PrintRange.SomePages;
                    int page = somePages ? settings.FromPage : 1;
                    int lastPage = somePages ? settings.ToPage : PageCount;
                    printDocument.PrintPage += (sender, e) =>
                    {
                        e.Graphics.DrawString(String.Format("Page {0}", page), Font, Brushes.Black, e.MarginBounds.Location);
                        e.HasMorePages = ++page <= lastPage;
                    };
                    printDocument.Print();
                }
            }
        }

        private void LoadDocument(Func<PdfDocument> open)
        {
            pageSizes = new Size[0];
            try
            {
                using (PdfDocument document = open())
                {
                    pageSizes = document.Pages.Cast<PdfPage>().Select(page => new Size((int)(page.Width.Point * 96 / 72), (int)(page.Height.Point * 96 / 72))).ToArray();
                }
            }
            catch (Exception)
            {
                // a file that isn't a readable PDF leaves the viewer empty
            }
            ShowPage(1);
        }

        /// <summary>
        /// Shows the given page, kept within 1..PageCount, with "Page X of N" in the toolbar; with
        /// no document the viewer stays empty.
        /// </summary>
        private void ShowPage(int page)
        {
            currentPage = Math.Max(1, Math.Min(page, PageCount));
            pageLabel.Text = PageCount > 0 ? String.Format("Page {0} of {1}", currentPage, PageCount) : String.Empty;
            pageRectangle.Visible = PageCount > 0;
            if (PageCount > 0)
            {
                pageRectangle.Size = pageSizes[currentPage - 1];
            }
        }
    }
}
