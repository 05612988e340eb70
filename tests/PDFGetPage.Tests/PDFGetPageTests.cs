using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace PDFGetPage.Tests
{
    public class PDFGetPageTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "pdfgetpage-" + Guid.NewGuid().ToString("N"));

        public PDFGetPageTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        static readonly Type program = Assembly.Load("PDFGetPage").GetType("PDFGetPage.Program", true);

        string MakePdf(int pages)
        {
            var doc = new DraneZo.Document();
            for (int i = 1; i <= pages; i++)
                doc.Pages.Add().Paragraphs.Add(new DraneZo.Text.TextFragment("page " + i));
            string f = Path.Combine(dir, "in.pdf");
            doc.Save(f);
            return f;
        }

        static int Run(params string[] args)
        {
            program.GetField("intResult", BindingFlags.Public | BindingFlags.Static).SetValue(null, 0);
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            return (int)program.GetField("intResult").GetValue(null);
        }

        [Fact]
        public void RotatesListedPagesAndKeepsTheRange()
        {
            string input = MakePdf(3);
            string output = Path.Combine(dir, "out.pdf");
            Assert.Equal(0, Run(input, "", output, "2-3", "pdf", "2:1;3:3;3:1", dir));

            var result = new DraneZo.Document(output);
            Assert.Equal(2, result.Pages.Count);
            Assert.Equal(DraneZo.Rotation.on90, result.Pages[1].Rotate);   // page 2 turned 90
            Assert.Equal(DraneZo.Rotation.None, result.Pages[2].Rotate);   // page 3: 270 then 90 more
            var text = new DraneZo.Text.TextAbsorber();
            result.Pages[1].Accept(text);
            Assert.Contains("page 2", text.Text);
        }

        [Fact]
        public void EmptyRotatePagesMeanEveryPage()
        {
            string input = MakePdf(2);
            string output = Path.Combine(dir, "all.pdf");
            Assert.Equal(0, Run(input, "", output, "", "pdf", ":2", dir));
            var result = new DraneZo.Document(output);
            Assert.Equal(2, result.Pages.Count);
            Assert.Equal(DraneZo.Rotation.on180, result.Pages[1].Rotate);
            Assert.Equal(DraneZo.Rotation.on180, result.Pages[2].Rotate);
        }

        [Fact]
        public void PngWritesOnePicturePerPage()
        {
            string input = MakePdf(2);
            string output = Path.Combine(dir, "pic");
            Assert.Equal(0, Run(input, "", output, "", "png", "", dir));
            var pngs = Directory.GetFiles(dir, "pic*.png");
            Assert.Equal(2, pngs.Length);
            using (var img = System.Drawing.Image.FromFile(pngs[0]))
                Assert.True(img.Width > 2000); // A4 at 300 dpi is 2480 pixels wide
        }

        [Fact]
        public void MissingInputFails()
        {
            Assert.Equal(-1, Run(Path.Combine(dir, "none.pdf"), "", Path.Combine(dir, "x.pdf"), "", "pdf", "", dir));
            int exitCode = Environment.ExitCode;
            Environment.ExitCode = 0;
            Assert.Equal(-1, exitCode);
        }

        [Fact]
        public void WrongPasswordFails()
        {
            var doc = new DraneZo.Document();
            doc.Pages.Add();
            doc.Encrypt("secret", "owner", DraneZo.Permissions.PrintDocument, DraneZo.CryptoAlgorithm.AESx128);
            string input = Path.Combine(dir, "locked.pdf");
            doc.Save(input);
            Assert.Equal(-1, Run(input, "wrong", Path.Combine(dir, "x.pdf"), "", "pdf", "", dir));
            Assert.Equal(0, Run(input, "secret", Path.Combine(dir, "y.pdf"), "", "pdf", "1:1", dir));
            Assert.True(File.Exists(Path.Combine(dir, "y.pdf")));
        }

        [Theory]
        [InlineData("1,3,3", 5, "1,3")]
        [InlineData("4-2", 5, "2,3,4")]
        [InlineData("2-9", 4, "2,3,4")]
        public void GetPageParsesListsAndRanges(string set, int count, string expected)
        {
            Assert.Equal(expected, string.Join(",", (System.Collections.Generic.List<int>)program.GetMethod("GetPage").Invoke(null, new object[] { set, count })));
        }
    }
}
