using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xunit;

namespace PubOperate.Tests
{
    public class PubOperateTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "puboperate-" + Guid.NewGuid().ToString("N"));
        static readonly Assembly program = typeof(PubOperate.OperPdf).Assembly;

        public PubOperateTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        /// <summary>A PDF whose pages each hold a large, noisy photo stored at full JPEG quality.</summary>
        string PhotoPdf(int pages)
        {
            var rnd = new Random(1);
            var doc = new DraneZo.Document();
            for (int p = 0; p < pages; p++)
            {
                using (var bmp = new Bitmap(1200, 1600))
                {
                    for (int y = 0; y < bmp.Height; y += 4)
                        for (int x = 0; x < bmp.Width; x += 4)
                        {
                            var c = Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256));
                            for (int dy = 0; dy < 4; dy++) for (int dx = 0; dx < 4; dx++) bmp.SetPixel(x + dx, y + dy, c);
                        }
                    var enc = Array.Find(ImageCodecInfo.GetImageEncoders(), e => e.MimeType == "image/jpeg");
                    var ps = new EncoderParameters(1);
                    ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                    var ms = new MemoryStream();
                    bmp.Save(ms, enc, ps);
                    var page = doc.Pages.Add();
                    page.Paragraphs.Add(new DraneZo.Image { ImageStream = new MemoryStream(ms.ToArray()) });
                }
            }
            string f = Path.Combine(dir, "photo.pdf");
            doc.Save(f);
            return f;
        }

        static object PdfCompress(params object[] args)
        {
            var type = program.GetType("OperPdf", true);
            var op = Activator.CreateInstance(type, true);
            return type.GetMethod("PdfCompress").Invoke(op, args);
        }

        static string Letters(string s) => new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(s, char.IsLetter), c => c)));

        string Text(string pdf, int page)
        {
            var t = new DraneZo.Text.TextAbsorber();
            new DraneZo.Document(pdf).Pages[page].Accept(t);
            return t.Text;
        }

        [Fact]
        public void MainStopsAtTheLicenceCheck()
        {
            string input = PhotoPdf(1), output = Path.Combine(dir, "out.pdf");
            Assert.Equal(1, PubOperate.Program.Main(new[] { "pdfcompress", input, output, "30" }));
            Assert.False(File.Exists(output));
            Assert.Equal(1, PubOperate.Program.Main(new[] { "pdfcompress" }));
        }

        [Fact]
        public void PdfCompressWritesASmallerFileWithTheWatermarkOnTheFirstPages()
        {
            string input = PhotoPdf(2), output = Path.Combine(dir, "small.pdf");
            Assert.Equal(0, PdfCompress(input, output, 30, null, "DRAFT", 1, (int)PubOperate.CompressType.COMPRESS_TYPE_NORMAL));
            Assert.True(new FileInfo(output).Length < new FileInfo(input).Length / 2);
            var doc = new DraneZo.Document(output);
            Assert.Equal(2, doc.Pages.Count);
            // The stamp is turned 45 degrees, so its letters come out of the text in pieces.
            Assert.Equal("ADFRT", Letters(Text(output, 1)));
            Assert.Equal("", Letters(Text(output, 2)));
        }

        [Fact]
        public void PdfCompressFailsOnAMissingFileOrWrongPassword()
        {
            Assert.Equal(1, PdfCompress(Path.Combine(dir, "none.pdf"), Path.Combine(dir, "o.pdf"), 30, null, null, 0, 1));
            var locked = new DraneZo.Document();
            locked.Pages.Add();
            locked.Encrypt("pw", "owner", DraneZo.Permissions.PrintDocument, DraneZo.CryptoAlgorithm.AESx128);
            string f = Path.Combine(dir, "locked.pdf");
            locked.Save(f);
            Assert.Equal(1, PdfCompress(f, Path.Combine(dir, "o.pdf"), 30, "bad", null, 0, 1));
            Assert.False(File.Exists(Path.Combine(dir, "o.pdf")));
        }

        [Fact]
        public void CompressSizeEstimateIsBelowTheOriginal()
        {
            string input = PhotoPdf(1);
            var m = program.GetType("PubOperate.pdfCompress", true).GetMethod("GetCompressSizeForThread");
            long size = (long)m.Invoke(null, new object[] { input, "30", "", "", "1" });
            Assert.InRange(size, 1, new FileInfo(input).Length - 1);
        }

        [Fact]
        public void CompressSizeEstimateOfAOnePageFileWithARange()
        {
            string input = PhotoPdf(1);
            var m = program.GetType("PubOperate.pdfCompress", true).GetMethod("GetCompressSizeForThread");
            long size = (long)m.Invoke(null, new object[] { input, "30", "", "1", "1" });
            Assert.InRange(size, 1, new FileInfo(input).Length - 1);
        }

        [Fact]
        public void RotateTaskTurnsTheListedPagesAndReportsToTheIni()
        {
            var doc = new DraneZo.Document();
            for (int i = 0; i < 3; i++) doc.Pages.Add();
            string input = Path.Combine(dir, "three[1].pdf");
            doc.Save(input);
            string ini = Path.Combine(dir, "task.ini");

            var op = new PubOperate.OperPdf("", "", "pdfrotate", input, dir, ini, "", dir, "", "", "", "", "1,3:1", "", "", "");

            Assert.Equal(0, op.intResult);
            string output = Path.Combine(dir, "three【1】_rotate.pdf");
            var result = new DraneZo.Document(output);
            Assert.Equal(DraneZo.Rotation.on90, result.Pages[1].Rotate);
            Assert.Equal(DraneZo.Rotation.None, result.Pages[2].Rotate);
            Assert.Equal(DraneZo.Rotation.on90, result.Pages[3].Rotate);
            string iniText = File.ReadAllText(ini);
            Assert.Contains("file_0=" + output, iniText);
            Assert.Contains("progress=100", iniText);
        }

        [Fact]
        public void TaskOnAMissingFileWritesTheErrorToTheIni()
        {
            string ini = Path.Combine(dir, "err.ini");
            var op = new PubOperate.OperPdf("", "", "pdfrotate", Path.Combine(dir, "none.pdf"), dir, ini, "", dir, "", "", "", "", "1:1", "", "", "");
            Assert.Equal(-1, op.intResult);
            Assert.Contains("The file does not exist", File.ReadAllText(ini));
        }

        string TextPdf(params string[] pages)
        {
            var doc = new DraneZo.Document();
            foreach (var t in pages) doc.Pages.Add().Paragraphs.Add(new DraneZo.Text.TextFragment(t));
            string f = Path.Combine(dir, "text.pdf");
            doc.Save(f);
            return f;
        }

        [Fact]
        public void ToTxtWritesTheTextOfTheChosenPages()
        {
            string input = TextPdf("alpha page", "beta page", "gamma page");
            string ini = Path.Combine(dir, "txt.ini");
            var task = new PubOperate.ToTxt("pdf2txt", input, dir, ini, "2-3", dir, ".txt", "");
            string output = Path.Combine(dir, "text.txt");
            string text = File.ReadAllText(output);
            Assert.DoesNotContain("alpha", text);
            Assert.Contains("beta page", text);
            Assert.Contains("gamma page", text);
            Assert.Contains("file_0=" + output, File.ReadAllText(ini));
        }

        [Fact]
        public void CheckCipherReportsWhichPasswordsOpen()
        {
            var locked = new DraneZo.Document();
            locked.Pages.Add();
            locked.Encrypt("pw", "owner", DraneZo.Permissions.PrintDocument, DraneZo.CryptoAlgorithm.AESx128);
            string f = Path.Combine(dir, "locked.pdf");
            locked.Save(f);
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                Assert.Equal(0, new PubOperate.CheckCipher(f + "|" + f, "pw|nope").intResult);
                Assert.Equal(-1, new PubOperate.CheckCipher(f, "pw|nope").intResult);
            }
            finally { Console.SetOut(old); }
            Assert.Equal("0|-1", sw.ToString());
        }

        [Theory]
        [InlineData("5,1-3,2", "1-3,5")]
        [InlineData("7;8", "7;8")]
        public void MergeNumNormalisesPageRanges(string range, string expected)
        {
            Assert.Equal(expected, PubMethod.Fpagenum.strMergeNum(range, true));
        }

        [Fact]
        public void NumberDeductionGivesThePagesLeftOut()
        {
            Assert.Equal("1,4-5", PubMethod.Fpagenum.numberDeduction("2-3", 5));
            Assert.Equal("", PubMethod.Fpagenum.numberDeduction("1-5", 5));
            Assert.Equal("", PubMethod.Fpagenum.numberDeduction("", 5));
        }
    }
}
