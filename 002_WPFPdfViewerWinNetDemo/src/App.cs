using System;
using System.Windows;

namespace WPF_PdfViewerWinNetDemo
{
    /// <summary>
    /// Provides the WPF application lifecycle and startup configuration for the PDF viewer demo.
    /// </summary>
    /// <remarks>This class defines the application entry point and specifies the initial window to display
    /// when the application launches.</remarks>
    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            StartupUri = new System.Uri("MainForm.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// WPF requires a single-threaded apartment on the UI thread, and the hosted Windows Forms
        /// control and the file dialog depend on it too.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        public static void Main()
        {
            App app = new App();
            // StartupUri has to be set before Run, or no window opens at startup.
            app.InitializeComponent();
            app.Run();
        }
    }
}
