using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Xunit;

namespace convTools.Tests
{
    // convTools' Main, called in this process with the command codes and arguments it reads.
    // data/two.pdf has two pages: "Preview sample ... First page" and "Page two text".
    public class ConvToolsTests : IDisposable
    {
        static readonly Type Program = Assembly.Load("convTools").GetType("convTools.Program", true);
        readonly string _dir = Path.Combine(Path.GetTempPath(), "convTools_" + Guid.NewGuid().ToString("N"));

        public ConvToolsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        string Pdf()
        {
            string src = Path.Combine(Path.GetDirectoryName(typeof(ConvToolsTests).Assembly.Location), "data", "two.pdf");
            string dst = Path.Combine(_dir, "two.pdf");
            if (!File.Exists(dst)) File.Copy(src, dst);
            return dst;
        }

        string Out(string name)
        {
            return Path.Combine(_dir, name);
        }

        static void Main(params string[] args)
        {
            try
            {
                Program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static string Tool(string program, params string[] args)
        {
            var psi = new ProcessStartInfo(program, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        static string EntryText(string zip, Func<string, bool> which)
        {
            using (var z = ZipFile.OpenRead(zip))
                return string.Concat(z.Entries.Where(e => which(e.FullName)).Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }

        [Fact]
        public void PdfToWordWritesTheChosenFormat()
        {
            Main("1000", Pdf(), "", Out("a.docx"), "2");
            Assert.Contains("Page two text", EntryText(Out("a.docx"), n => n == "word/document.xml"));

            Main("1000", Pdf(), "", Out("b.doc"), "1");
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(Out("b.doc")).Take(4).ToArray());

            // Format 3 goes through a .doc named after the target and leaves only the RTF.
            Main("1000", Pdf(), "", Out("c.rtf"), "3");
            Assert.StartsWith("{\\rtf", File.ReadAllText(Out("c.rtf")));
            Assert.False(File.Exists(Out("c.doc")));

            Main("1000", Pdf(), "", Out("d.docx"), "x");
            Assert.False(File.Exists(Out("d.docx")));
        }

        [Fact]
        public void PdfToHtmlWritesOneFile()
        {
            Main("2000", Pdf(), "", Out("one.html"));
            string html = File.ReadAllText(Out("one.html")).Replace("&#160;", " ");
            Assert.Contains("First page", html);
            Assert.Contains("Page two text", html);
        }

        [Fact]
        public void PdfToHtmlPagesWritesOneFilePerPage()
        {
            Directory.CreateDirectory(Out("pages"));
            Main("2001", Pdf(), "", Out("pages"), "1", "2");
            string first = File.ReadAllText(Path.Combine(Out("pages"), "1.html")).Replace("&#160;", " ");
            string second = File.ReadAllText(Path.Combine(Out("pages"), "2.html")).Replace("&#160;", " ");
            Assert.Contains("First page", first);
            Assert.DoesNotContain("Page two text", first);
            Assert.Contains("Page two text", second);
            Assert.DoesNotContain("First page", second);
        }

        [Fact]
        public void PdfToHtmlPagesChecksOnlyTheLastPage()
        {
            Directory.CreateDirectory(Out("past"));
            Main("2001", Pdf(), "", Out("past"), "1", "3");
            Assert.Empty(Directory.GetFiles(Out("past")));

            Directory.CreateDirectory(Out("backwards"));
            Main("2001", Pdf(), "", Out("backwards"), "2", "1");
            Assert.Empty(Directory.GetFiles(Out("backwards")));
        }

        [Fact]
        public void PdfToEpubGoesThroughWordAndReplacesAnExistingTarget()
        {
            Main("3000", Pdf(), "", Out("book.epub"));
            Assert.Equal("application/epub+zip", EntryText(Out("book.epub"), n => n == "mimetype"));
            Assert.Contains("Page two text", EntryText(Out("book.epub"), n => n.EndsWith("html")));
            File.WriteAllText(Out("book.epub"), "old");
            Main("3000", Pdf(), "", Out("book.epub"));
            Assert.Equal("application/epub+zip", EntryText(Out("book.epub"), n => n == "mimetype"));
        }

        [Fact]
        public void HtmlToPdfIgnoresThePageSize()
        {
            Directory.CreateDirectory(Out("imgdir"));
            using (var bmp = new Bitmap(60, 40))
                bmp.Save(Out("imgdir/pic1.png"), System.Drawing.Imaging.ImageFormat.Png);
            File.WriteAllText(Out("in.html"), "<html><body><h1>Hello HTML</h1><p>Second line.</p><img src=\"imgdir/pic1.png\"></body></html>");
            Main("4000", Out("in.html"), Out("imgdir"), Out("in.pdf"), "100", "100");
            string text = Tool("pdftotext", Out("in.pdf"), "-");
            Assert.Contains("Hello HTML", text);
            Assert.Contains("Second line.", text);
            // The picture's relative path resolves against the HTML file's folder.
            Assert.Equal(1, Images(Out("in.pdf")));
        }

        [Fact]
        public void ImageWatermarkIsStampedOnEveryPageInPlace()
        {
            string img = Out("mark.png");
            using (var bmp = new Bitmap(60, 40))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
                bmp.Save(img, System.Drawing.Imaging.ImageFormat.Png);
            }
            string pdf = Pdf();
            int before = Images(pdf);
            byte[] original = File.ReadAllBytes(pdf);

            // Opacity must be strictly between 0 and 1, width and height positive.
            Main("5000", pdf, "", img, "10", "10", "60", "40", "1", "0");
            Main("5000", pdf, "", img, "10", "10", "0", "40", "0.5", "0");
            Assert.Equal(original, File.ReadAllBytes(pdf));

            Main("5000", pdf, "", img, "40", "40", "60", "40", "0.5", "15");
            Assert.Equal(before + 2, Images(pdf));
        }

        static int Images(string pdf)
        {
            // Only pictures; soft masks (the stamp's opacity) are listed on lines of their own.
            return Tool("pdfimages", "-list", pdf).Split('\n').Skip(2)
                .Count(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2) == "image");
        }

        [Fact]
        public void WrongArgumentsDoNothing()
        {
            Main("1000", Pdf(), "", Out("x.docx"));
            Main("abc", Pdf(), "", Out("y.docx"), "2");
            Main();
            Assert.False(File.Exists(Out("x.docx")));
            Assert.False(File.Exists(Out("y.docx")));
        }
    }
}
