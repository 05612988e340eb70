using System;
using System.Windows.Forms;

namespace PDFConverter
{
    internal static class Program
    {
        /// <summary>
        /// Without arguments the converter window opens. With a window handle (a number) first, the
        /// program runs as the hidden worker that takes requests from that window.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The worker hides itself from the taskbar when it loads; doing so before its window
            // exists keeps Mono from making the window again and loading the worker twice.
            if (args.Length > 0 && args[0] != "" && PdfConverter.WsPdfConverter.IsUnsign(args[0]))
                Application.Run(new PdfConverter.WsPdfConverter(args) { ShowInTaskbar = false });
            else
                Application.Run(new PDFConverter());
        }
    }
}
