using System;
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
        public void PageNumbersGoOnRotatedPagesToo()
        {
            var doc = new DraneZo.Document();
            doc.Pages.Add();
            doc.Pages.Add().Rotate = DraneZo.Rotation.on90;
            string input = Path.Combine(dir, "two.pdf");
            doc.Save(input);
            var op = new PubOperate.OperPdf("0", "#000000:DejaVu Sans:26:0:0:0", "pdfaddpagenumbers", input, dir, Path.Combine(dir, "n.ini"), "", dir, "", "", "", "", "1", "", "0", "");
            Assert.Equal(0, op.intResult);
            var result = new DraneZo.Document(Path.Combine(dir, "two_addPageNum.pdf"));
            Assert.Equal(1, result.Pages[1].Resources.Images.Count);
            Assert.Equal(1, result.Pages[2].Resources.Images.Count);
        }
    }
}
