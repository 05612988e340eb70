// Stand-in for the outside converter program "pdfconverter.exe" (not in the repo) that the Word
// add-in 002_ComWordPDF starts with "<code> \"<document copy>\"": it appends the arguments it was
// given, one line per start, to the file named by PDFCONVERTER_LOG, else to
// pdfconverter.args.txt beside itself.
using System;
using System.IO;

namespace PdfConverterStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string log = Environment.GetEnvironmentVariable("PDFCONVERTER_LOG");
            if (string.IsNullOrEmpty(log))
            {
                log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pdfconverter.args.txt");
            }
            File.AppendAllText(log, string.Join("\t", args) + Environment.NewLine);
            return 0;
        }
    }
}
