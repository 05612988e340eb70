using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace SyromexOfficeLibrary.Tests
{
    /// <summary>
    /// Runs the thumbnail process on documents made here with LibreOffice: it renders the pages
    /// listed in thum.ini into the thumbnail folder and keeps running until a line is entered.
    /// </summary>
    public class ThumbnailTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "thumb" + Guid.NewGuid().ToString("N"));
        readonly string outDir, thumbDir;

        public ThumbnailTests()
        {
            outDir = Path.Combine(dir, "out");
            thumbDir = Path.Combine(outDir, "thumbnail");
            Directory.CreateDirectory(thumbDir);
        }

        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        /// <summary>Converts a source file with LibreOffice headless.</summary>
        string Convert(string source, string format)
        {
            var p = Process.Start(new ProcessStartInfo("soffice", "--headless --convert-to " + format + " --outdir \"" + dir + "\" \"" + source + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.StandardOutput.ReadToEnd();
            p.WaitForExit(120000);
            return Path.Combine(dir, Path.GetFileNameWithoutExtension(source) + "." + format);
        }

        void ThumbIni(params int[] pages)
        {
            File.WriteAllText(Path.Combine(outDir, "thum.ini"),
                "[thumbnail]\r\n" + string.Concat(pages.Select((p, i) => "thumb" + i + "=" + p + "\r\n")));
        }

        /// <summary>Starts the process, waits until the expected images exist (or it ends), then enters a line.</summary>
        string[] Run(string document, int expected)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ThumbnailTests).Assembly.Location), "Syromex.OfficeLibrary.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" /DocumentPath \"" + document + "\" /DocumentOutPath \"" + thumbDir + "\"")
            { UseShellExecute = false, RedirectStandardInput = true };
            using (var p = Process.Start(info))
            {
                var until = DateTime.Now.AddSeconds(120);
                while (DateTime.Now < until && !p.HasExited && Directory.GetFiles(thumbDir).Length < expected)
                    Thread.Sleep(200);
                Thread.Sleep(1000);
                if (!p.HasExited) p.StandardInput.WriteLine();
                Assert.True(p.WaitForExit(30000));
            }
            return Directory.GetFiles(thumbDir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void WordDocumentRendersTheListedPagesNamedByPageAndCount()
        {
            string txt = Path.Combine(dir, "letter.txt");
            File.WriteAllText(txt, "Page one\n\fPage two\n");
            string docx = Convert(txt, "docx");
            ThumbIni(1, 0);
            Assert.Equal(new[] { "000_2.png", "001_2.png" }, Run(docx, 2));
            // The licence placeholder is no licence, so the file goes through the repair copy.
            Assert.True(File.Exists(Path.Combine(dir, "letter_1.docx")));
        }

        [Fact]
        public void PresentationRendersOnlyTheListedSlides()
        {
            string fodp = Path.Combine(dir, "deck.fodp");
            File.WriteAllText(fodp,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<office:document xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" " +
                "xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" office:version=\"1.2\" " +
                "office:mimetype=\"application/vnd.oasis.opendocument.presentation\"><office:body><office:presentation>" +
                "<draw:page draw:name=\"p1\"/><draw:page draw:name=\"p2\"/><draw:page draw:name=\"p3\"/>" +
                "</office:presentation></office:body></office:document>", new UTF8Encoding(false));
            string pptx = Convert(fodp, "pptx");
            // A missing thumbN key ends the list: slide 0 is not asked for and not drawn.
            ThumbIni(2);
            var images = Run(pptx, 1);
            Assert.Equal(new[] { "002_3.png" }, images);
            using (var bmp = new System.Drawing.Bitmap(Path.Combine(thumbDir, images[0])))
                Assert.True(bmp.Width > bmp.Height);
        }

        [Fact]
        public void PdfRendererStopsAtTheLicencePlaceholderWithoutImages()
        {
            string pdf = Path.Combine(dir, "doc.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n");
            ThumbIni(0);
            Assert.Empty(Run(pdf, 1));
        }
    }
}
