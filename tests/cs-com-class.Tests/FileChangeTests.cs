using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using cs_com_class;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

namespace cs_com_class.Tests
{
    // Paths are given with forward slashes: the preview is saved by GDI+ (libgdiplus), which
    // MONO_IOMAP does not map, and a path without backslashes is taken whole.
    public class FileChangeTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "csc-" + Guid.NewGuid().ToString("N"));

        public FileChangeTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string In(string name)
        {
            return Path.Combine(_dir, name);
        }

        private static string Run(string exe, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string output = p.StandardOutput.ReadToEnd();
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        private static int PdfPages(string pdf)
        {
            return int.Parse(Regex.Match(Run("pdfinfo", "\"" + pdf + "\""), @"Pages:\s+(\d+)").Groups[1].Value);
        }

        private string Convert(string source, string format)
        {
            Run("soffice", "-env:UserInstallation=file://" + _dir + "/lo --headless --convert-to " + format + " --outdir \"" + _dir + "\" \"" + source + "\"");
            return Path.Combine(_dir, Path.GetFileNameWithoutExtension(source) + "." + format);
        }

        private void AssertPreview(string baseName)
        {
            using (Image preview = Image.FromFile(Path.Combine(_dir, baseName + ".png")))
            {
                Assert.True(preview.Width > 100);
            }
        }

        [Fact]
        public void WordDocumentBecomesPdfAndPreview()
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Create(Path.Combine(_dir, "letter.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("page one"))),
                    new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page }, new W.Text("page two")))));
            }

            Assert.Equal(2, new CICSharpinterface().FileChange(In("letter.docx"), ""));

            Assert.Equal(2, PdfPages(Path.Combine(_dir, "letter.pdf")));
            AssertPreview("letter");
        }

        [Fact]
        public void WorkbookBecomesPdfUnderTheGivenName()
        {
            File.WriteAllText(Path.Combine(_dir, "sheet.csv"), "a,b\n1,2\n");
            File.Move(Convert(Path.Combine(_dir, "sheet.csv"), "xlsx"), Path.Combine(_dir, "book.xlsx"));

            Assert.Equal(1, new CICSharpinterface().FileChange(In("book.xlsx"), In("result.pdf")));

            Assert.True(PdfPages(Path.Combine(_dir, "result.pdf")) >= 1);
            AssertPreview("book");
        }

        [Fact]
        public void PresentationBecomesPdfWithOnePagePerSlide()
        {
            File.WriteAllText(Path.Combine(_dir, "deck.fodp"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" office:version=\"1.2\" office:mimetype=\"application/vnd.oasis.opendocument.presentation\">"
                + "<office:body><office:presentation><draw:page draw:name=\"a\"/><draw:page draw:name=\"b\"/><draw:page draw:name=\"c\"/></office:presentation></office:body></office:document>");
            Convert(Path.Combine(_dir, "deck.fodp"), "pptx");

            Assert.Equal(3, new CICSharpinterface().FileChange(In("deck.pptx"), ""));

            Assert.Equal(3, PdfPages(Path.Combine(_dir, "deck.pdf")));
            AssertPreview("deck");
        }

        [Fact]
        public void TextFileIsWrittenLineByLineIntoAPdf()
        {
            File.WriteAllLines(Path.Combine(_dir, "notes.txt"), new[] { "first line", "second line" });

            Assert.Equal(1, new CICSharpinterface().FileChange(In("notes.txt"), ""));

            string text = Run("pdftotext", "\"" + Path.Combine(_dir, "notes.pdf") + "\" -");
            Assert.Contains("first line", text);
            Assert.Contains("second line", text);
            AssertPreview("notes");
        }

        [Fact]
        public void PdfGivesItsPageCountAndPreview()
        {
            WritePdf("scan.pdf", 4);
            Assert.Equal(4, new CICSharpinterface().FileChange(In("scan.pdf"), ""));
            AssertPreview("scan");
            Assert.Equal(4, new CICSharpinterface().FileChange(In("scan.pdf"), In("copy.pdf")));
            Assert.Equal(4, PdfPages(In("copy.pdf")));
        }

        [Fact]
        public void EmptyNameAndUnknownTypeGiveTheirCodes()
        {
            Assert.Equal(-1, new CICSharpinterface().FileChange("", ""));
            Assert.Equal(-2, new CICSharpinterface().FileChange(In("picture.gif"), ""));
            Assert.Equal(-2, new CICSharpinterface().FileChange(In("README"), ""));
            Assert.Equal(-5, new CICSharpinterface().FileChange(In("missing.txt"), ""));
        }

        private string WritePdf(string name, int pages)
        {
            string path = Path.Combine(_dir, name);
            using (PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument())
            {
                for (int i = 0; i < pages; i++) pdf.AddPage();
                pdf.Save(path);
            }
            return path;
        }

        // Needs the CUPS-PDF printer "PDF" (Debian: cups, printer-driver-cups-pdf); its output
        // lands in ~/PDF.
        [Fact]
        public void PrintsTheChosenPagesAsManyTimesAsAsked()
        {
            string pdf = WritePdf("print.pdf", 4);
            string outDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            string[] before = Directory.Exists(outDir) ? Directory.GetFiles(outDir) : new string[0];

            Assert.Equal(0, new CICSharpinterface().PdfFilePrint(pdf, "PDF", 2, 3, 2));

            string printed = null;
            for (int i = 0; i < 300 && printed == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                printed = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf").Except(before).FirstOrDefault() : null;
            }
            Assert.NotNull(printed);
            try
            {
                // the printer may still be writing the file: wait until it reads as a whole PDF
                string info = "";
                for (int i = 0; i < 100 && !info.Contains("Pages:"); i++)
                {
                    System.Threading.Thread.Sleep(200);
                    info = Run("pdfinfo", "\"" + printed + "\"");
                }
                Assert.Equal(4, PdfPages(printed));
            }
            finally
            {
                File.Delete(printed);
            }
        }
    }
}
