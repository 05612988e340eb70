using System;
using System.Drawing;
using System.IO;
using System.Linq;
using pdfmod;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace pdfmod.Tests
{
    /// <summary>The plug-in's jobs as a host calls them: through IPdfiumNonVisual.</summary>
    public class PdfiumNonVisualPluginTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdfmod-tests-" + Guid.NewGuid().ToString("N"));

        public PdfiumNonVisualPluginTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>Letter pages (612 x 792 pt), each with its text and a black square 100-200 pt from the left, 600-700 pt from the top.</summary>
        private string MakePdf(params string[] pageTexts)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (string text in pageTexts)
            {
                var page = builder.AddPage(612, 792);
                page.AddText(text, 12, new PdfPoint(72, 740), font);
                page.DrawRectangle(new PdfPoint(100, 92), 100, 100, 1, true);
            }
            string path = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, builder.Build());
            return path;
        }

        /// <summary>The plug-in's constructors start the library with its licence key, which the
        /// stand-in refuses: the jobs are tried behind that check, on a plug-in made without it.</summary>
        private static PdfiumNonVisualPlugin NewPlugin()
        {
            return (PdfiumNonVisualPlugin)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PdfiumNonVisualPlugin));
        }

        [Fact]
        public void Constructor_StartsTheLibraryWithItsKey_WhichIsRefused()
        {
            Assert.ThrowsAny<Exception>(() => new PdfiumNonVisualPlugin());
        }

        private static IPdfiumNonVisual Load(string path)
        {
            IPdfiumNonVisual plugin = NewPlugin();
            Assert.Equal(0, plugin.LoadPdf(path));
            return plugin;
        }

        [Fact]
        public void LoadPdf_CountsPages()
        {
            Assert.Equal(3, Load(MakePdf("one", "two", "three")).GetNumberOfPages());
        }

        [Fact]
        public void SavePageAsPng_ScalesByDpiAndPaintsThePage()
        {
            var plugin = Load(MakePdf("one"));
            string png = Path.Combine(dir, "page.png");

            Assert.Equal("", plugin.SavePageAsPng(0, png, 150));

            using (var image = new Bitmap(png))
            {
                Assert.Equal(1275, image.Width);
                Assert.Equal(1650, image.Height);
                Assert.True(image.GetPixel(312, 1337).GetBrightness() < 0.2f);   // inside the square
                Assert.True(image.GetPixel(10, 10).GetBrightness() > 0.9f);      // white paper
            }
        }

        [Fact]
        public void SavePageAsJpeg_DefaultsTo72Dpi()
        {
            var plugin = Load(MakePdf("one"));
            string jpg = Path.Combine(dir, "page.jpg");

            Assert.Equal("", plugin.SavePageAsJpeg(0, jpg));

            using (var image = Image.FromFile(jpg))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                Assert.Equal(new Size(612, 792), image.Size);
            }
        }

        [Fact]
        public void SavePageAsPng_PageOutOfRange_ReturnsMessageAndWritesNothing()
        {
            var plugin = Load(MakePdf("one"));
            string png = Path.Combine(dir, "missing.png");

            Assert.NotEqual("", plugin.SavePageAsPng(1, png));
            Assert.False(File.Exists(png));
        }

        [Fact]
        public void SaveAsTextFile_WritesEveryPageInOrder()
        {
            var plugin = Load(MakePdf("First page", "Second page"));
            string txt = Path.Combine(dir, "text.txt");

            Assert.Null(plugin.SaveAsTextFile(txt));

            string text = File.ReadAllText(txt);
            int first = text.IndexOf("First page", StringComparison.Ordinal);
            Assert.True(first >= 0);
            Assert.True(text.IndexOf("Second page", StringComparison.Ordinal) > first);
        }

        [Fact]
        public void SplitDocument_TakesZeroBasedInclusivePages()
        {
            var plugin = Load(MakePdf("p1", "p2", "p3", "p4"));
            string split = Path.Combine(dir, "split.pdf");

            plugin.SplitDocument(split, 1, 2);

            using (var result = UglyToad.PdfPig.PdfDocument.Open(split))
                Assert.Equal(new[] { "p2", "p3" }, result.GetPages().Select(p => p.Text.Trim()).ToArray());
        }

        [Fact]
        public void LoadPdfWithPassword_ReturnsTheErrorCodes()
        {
            string encrypted = Path.Combine(dir, "locked.pdf");
            using (var doc = PdfSharp.Pdf.IO.PdfReader.Open(MakePdf("secret"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify))
            {
                doc.SecuritySettings.UserPassword = "user";
                doc.SecuritySettings.OwnerPassword = "owner";
                doc.Save(encrypted);
            }
            string notPdf = Path.Combine(dir, "not.pdf");
            File.WriteAllText(notPdf, "this is no PDF document");

            Assert.Equal(0, NewPlugin().LoadPdfWithPassword(encrypted, "user"));
            Assert.Equal(1, NewPlugin().LoadPdfWithPassword(encrypted, "wrong"));
            Assert.Equal(1, NewPlugin().LoadPdf(encrypted));
            Assert.Equal(2, NewPlugin().LoadPdf(notPdf));
            Assert.Equal(3, NewPlugin().LoadPdf(Path.Combine(dir, "absent.pdf")));
        }
    }
}
