using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ace.PDFConverter;
using ace.PDFConverter.SolvoRixonverters;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace ace.PDFConverter.SolvoRixonverters.Tests
{
    public class WordConverterTests
    {
        private static Assembly Plugin
        {
            get { return typeof(WordConverterFactory).Assembly; }
        }

        private static byte[] MakeDocx(string text)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (WordprocessingDocument doc = WordprocessingDocument.Create(ms, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                {
                    MainDocumentPart main = doc.AddMainDocumentPart();
                    main.Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text(text)))));
                }
                return ms.ToArray();
            }
        }

        [Fact]
        public void HostConvertsADocxThroughThePlugin()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ace-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (IDocumentConverter converter = Host.FindConverter(Plugin, "letter.docx"))
                {
                    Assert.NotNull(converter);
                    Assert.True(converter.IsReusable);
                    byte[] pdf = converter.ConvertToPDF(MakeDocx("Quarterly fax report"));
                    Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
                    string file = Path.Combine(dir, "out.pdf");
                    File.WriteAllBytes(file, pdf);
                    Process p = Process.Start(new ProcessStartInfo("pdftotext", "\"" + file + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                    string text = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    Assert.Contains("Quarterly fax report", text);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FormatMatchingIgnoresCaseAndOneLeadingDot()
        {
            IDocumentConverter converter = new WordConverterFactory().CreateConverter();
            Assert.True(converter.SupportsFormat(".DOC"));
            Assert.True(converter.SupportsFormat("docx"));
            Assert.False(converter.SupportsFormat(""));
            Assert.False(converter.SupportsFormat("..doc"));
            Assert.False(converter.SupportsFormat(".pdf"));
            Assert.Throws<ArgumentNullException>(() => converter.SupportsFormat(null));
            Assert.Null(Host.FindConverter(Plugin, "notes.txt"));
        }
    }
}
