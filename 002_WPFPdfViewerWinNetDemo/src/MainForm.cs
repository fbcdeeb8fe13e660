/*
 * Hosts a WinForms PDF viewer control inside a WPF window and connects the window's events and
 * buttons to it. On load, the window looks for a PDF beside the executable and, if it exists,
 * loads it and shows its page count. Checkbox handlers switch the viewer's scrollbars and toolbar
 * on and off, while the buttons pass page navigation and printing straight to the control. The
 * open button loads a file the user picks through a stream, and both load paths refresh the same
 * page-count label.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using PdfViewer4WinNet;

namespace WPF_PdfViewerWinNetDemo
{
    /// <summary>
    /// Represents the main form of the application, providing functionality for viewing and interacting with PDF
    /// documents using the PdfViewer WinForms control.
    /// </summary>
    public partial class MainForm : Window
    {
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The file is looked for in the folder the executable started from, not the current
            // working directory.
            string WinnovativeSoftwarePdfPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WinnovativeSoftware.pdf");

            this.pdfViewerWinFormsControl.LicenseKey = "Enter license key here please";
            // If the file is missing, the viewer stays empty and the label keeps its designer
            // content.
            if (File.Exists(WinnovativeSoftwarePdfPath))
            {

                this.pdfViewerWinFormsControl.LoadFile(WinnovativeSoftwarePdfPath);

                // A document with 3 pages shows "Page Count: 3", while a count of zero clears the
                // label.
                this.lblPageCount.Content = this.pdfViewerWinFormsControl.PageCount > 0 ? string.Format("Page Count: {0}", this.pdfViewerWinFormsControl.PageCount) : string.Empty;

            }
        }
        /// <summary>
        /// Initializes a new instance of the MainForm class.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        private void cbShowScrollbar_Checked(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.SetShowScrollbars(true);
        }

        private void cbShowScrollbar_Unchecked(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.SetShowScrollbars(false);
        }

        private void cbShowToolbar_Checked(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.SetShowToolbar(true);
        }

        private void cbShowToolbar_Unchecked(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.SetShowToolbar(false);
        }

        private void btnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.GoToFirstPage();
        }

        private void btnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.GoToPreviousPage();
        }

        private void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.GoToNextPage();
        }

        private void btnLastPage_Click(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.GoToLastPage();
        }

        private void btnPrintDialog_Click(object sender, RoutedEventArgs e)
        {
            pdfViewerWinFormsControl.PrintWithDialog();
        }

        private void btnOpenFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Cancelling the dialog leaves the current document and label untouched.
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                // The file is opened read-only, and the stream is disposed once this block ends,
                // after LoadStream has returned.
                using (FileStream stream = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read))
                {
                    pdfViewerWinFormsControl.LoadStream(stream);
                    this.lblPageCount.Content = this.pdfViewerWinFormsControl.PageCount > 0 ? string.Format("Page Count: {0}", this.pdfViewerWinFormsControl.PageCount) : string.Empty;

                }
            }
        }
    }
}
