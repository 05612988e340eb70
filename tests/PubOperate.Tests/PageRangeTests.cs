using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace PubOperate.Tests
{
    public class PageRangeTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "pagerange-" + Guid.NewGuid().ToString("N"));

        public PageRangeTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        [Fact]
        public void ToTxtWritesOneFilePerSemicolonGroup()
        {
            var doc = new DraneZo.Document();
            foreach (var t in new[] { "alpha", "beta", "gamma" }) doc.Pages.Add().Paragraphs.Add(new DraneZo.Text.TextFragment(t));
            string input = Path.Combine(dir, "text.pdf");
            doc.Save(input);
            new PubOperate.ToTxt("pdf2txt", input, dir, Path.Combine(dir, "t.ini"), "1;3", dir, ".txt", "");
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(dir, "text_1.txt")).Trim());
            Assert.Equal("gamma", File.ReadAllText(Path.Combine(dir, "text_3.txt")).Trim());
        }

        [Fact]
        public void ToImgListsTheImagesOfEverySemicolonGroup()
        {
            var doc = new DraneZo.Document();
            doc.Pages.Add();
            doc.Pages.Add();
            string input = Path.Combine(dir, "two.pdf"), ini = Path.Combine(dir, "i.ini");
            doc.Save(input);
            Assert.Equal(0, new PubOperate.ToImg("pdf2img", input, dir, ini, "1;2", dir, "png", "", "72", "1", 0, "", false).intResult);
            string iniText = File.ReadAllText(ini);
            Assert.Matches("file_0=.*two_1\\.png", iniText);
            Assert.Matches("file_1=.*two_2\\.png", iniText);
            Assert.Contains("filecount=2", iniText);
        }

        [Fact]
        public void PageNumbersOnRotatedPagesLieInsideAndReadUpright()
        {
            var doc = new DraneZo.Document();
            doc.Pages.Add().Rotate = DraneZo.Rotation.on90;
            doc.Pages.Add().Rotate = DraneZo.Rotation.on270;
            string input = Path.Combine(dir, "two.pdf");
            doc.Save(input);
            var op = new PubOperate.OperPdf("0", "#000000:DejaVu Sans:26:0:0:0", "pdfaddpagenumbers", input, dir, Path.Combine(dir, "n.ini"), "", dir, "", "", "", "", "7", "1", "0", "");
            Assert.Equal(0, op.intResult);
            var result = new DraneZo.Document(Path.Combine(dir, "two_addPageNum.pdf"));
            // As shown (the rendering turns the page), "7" and "8" are on their pages, standing; "7" heavier at its top.
            var seven = Ink(result.Pages[1]);
            var eight = Ink(result.Pages[2]);
            Assert.True(seven[1] > seven[0] && eight[1] > eight[0]);
            Assert.True(seven[2] > seven[3]);
        }

        /// <summary>Width and height of the ink on the rendered page, and the ink in its upper and lower half.</summary>
        static int[] Ink(DraneZo.Page page)
        {
            using (var bmp = new Bitmap(page.ConvertToPNGMemoryStream()))
            {
                int left = bmp.Width, right = -1, top = bmp.Height, bottom = -1;
                var dark = new bool[bmp.Width, bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        if (dark[x, y] = bmp.GetPixel(x, y).GetBrightness() < 0.5)
                        {
                            left = Math.Min(left, x); right = Math.Max(right, x); top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                int upper = 0, lower = 0;
                for (int y = top; y <= bottom; y++)
                    for (int x = left; x <= right; x++)
                        if (dark[x, y]) { if (y - top < (bottom - top) / 2) upper++; else lower++; }
                return new[] { right - left + 1, bottom - top + 1, upper, lower };
            }
        }
    }
}
