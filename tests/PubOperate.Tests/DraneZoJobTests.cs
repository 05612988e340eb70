using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace PubOperate.Tests
{
    public class DraneZoJobTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "dranezojob-" + Guid.NewGuid().ToString("N"));

        public DraneZoJobTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        string TwoPagePdf()
        {
            var doc = new DraneZo.Document();
            foreach (var t in new[] { "alpha page", "beta page" }) doc.Pages.Add().Paragraphs.Add(new DraneZo.Text.TextFragment(t));
            string f = Path.Combine(dir, "a.pdf");
            doc.Save(f);
            return f;
        }

        /// <summary>Three pages made by LibreOffice, which gives all pages one shared resource dictionary.</summary>
        string SharedResourcesPdf()
        {
            File.WriteAllText(Path.Combine(dir, "a.html"), "<p style=\"page-break-after:always\">alpha page</p><p style=\"page-break-after:always\">beta page</p><p>gamma page</p>");
            Process.Start(new ProcessStartInfo("soffice", "--headless --convert-to pdf --outdir \"" + dir + "\" \"" + Path.Combine(dir, "a.html") + "\"") { UseShellExecute = false }).WaitForExit();
            return Path.Combine(dir, "a.pdf");
        }

        static int Images(string pdf, int page) => new DraneZo.Document(pdf).Pages[page].Resources.Images.Count;

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeleteWatermarkTakesOffThePictureTheAddTaskPut(bool sharedResources)
        {
            string input = sharedResources ? SharedResourcesPdf() : TwoPagePdf(), mark = Path.Combine(dir, "mark.png"), ini = Path.Combine(dir, "w.ini");
            using (var bmp = new Bitmap(80, 40)) { using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red); bmp.Save(mark); }
            Assert.Equal(0, new OperPdf("100", "", "pdfaddwatermark", input, dir, ini, "", dir, "", "", "", "2", mark, "5", "0", "50").intResult);
            string marked = Path.Combine(dir, "a_watermark.pdf");
            Assert.Equal(1, Images(marked, 2));

            Assert.Equal(0, new OperPdf("", "", "pdfdeletewatermark", marked, dir, ini, "", dir, "", "", "", "", "", "", "", "").intResult);
            string output = Path.Combine(dir, "a_watermark_deletewatermark.pdf");
            Assert.Equal(0, Images(output, 1));
            Assert.Equal(0, Images(output, 2));
            // No page draws the picture any more, shared resources or not: a reader meets no missing one.
            var reader = Process.Start(new ProcessStartInfo("pdftotext", "\"" + output + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            Assert.Contains("beta page", reader.StandardOutput.ReadToEnd());
            Assert.Equal("", reader.StandardError.ReadToEnd());
        }

        [Fact]
        public void PictureWatermarkWithTransparencyLightensAJpegOverThePage()
        {
            string input = TwoPagePdf(), mark = Path.Combine(dir, "mark.jpg"), ini = Path.Combine(dir, "w.ini");
            using (var bmp = new Bitmap(200, 100)) { using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red); bmp.Save(mark, System.Drawing.Imaging.ImageFormat.Jpeg); }
            // Transparency 40 draws the picture at 60 % over the white page: red becomes (255, 102, 102).
            Assert.Equal(0, new OperPdf("40", "", "pdfwatermark", input, dir, ini, "", dir, "", "", "", "2", mark, "5", "0", "100").intResult);
            Process.Start(new ProcessStartInfo("pdftoppm", "-r 72 -f 1 -l 1 -png \"" + Path.Combine(dir, "a_watermark.pdf") + "\" \"" + Path.Combine(dir, "p") + "\"") { UseShellExecute = false }).WaitForExit();
            using (var page = new Bitmap(Directory.GetFiles(dir, "p*.png")[0]))
            {
                Color c = page.GetPixel(page.Width / 2, page.Height / 2);
                Assert.True(c.R > 245 && c.G > 90 && c.G < 115, c.ToString());
            }
        }

        [Fact]
        public void ToHtmlWritesThePageAndItsStyleSheetFolder()
        {
            string input = TwoPagePdf(), ini = Path.Combine(dir, "h.ini");
            ToHtml task = null;
            // The task waits for a_files/style.css and never returns without it.
            Assert.True(Task.Run(() => task = new ToHtml("pdf2html", input, dir, ini, "", dir, ".html", "")).Wait(60000));
            Assert.Equal(0, task.intResult);
            string html = File.ReadAllText(Path.Combine(dir, "a.html")).Replace("&#160;", " ");
            Assert.Contains("alpha page", html);
            Assert.Contains("beta page", html);
            Assert.True(File.Exists(Path.Combine(dir, "a_files", "style.css")));
        }
    }
}
