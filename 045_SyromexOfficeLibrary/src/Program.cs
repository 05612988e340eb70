using System;
using System.IO;
using Syromex.CBSCustomizedClient;

namespace Syromex.OfficeLibrary
{
    /// <summary>
    /// Thumbnail process: /DocumentPath names the document, /DocumentOutPath the folder the page
    /// images go to; the renderer is picked by the document's extension and runs until a line is
    /// read from the console.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ReportParams.ParseParams(args);
            if (string.IsNullOrEmpty(ReportParams.DocumentPath) || string.IsNullOrEmpty(ReportParams.DocumentOutPath))
                return;
            switch (Path.GetExtension(ReportParams.DocumentPath).ToLowerInvariant())
            {
                case ".pdf":
                    new PDFConvert().StartConvert();
                    break;
                case ".ppt":
                case ".pptx":
                    new PPTConvert().StartConvert();
                    break;
                case ".doc":
                case ".docx":
                    new WordConvert().StartConvert();
                    break;
            }
        }
    }
}
