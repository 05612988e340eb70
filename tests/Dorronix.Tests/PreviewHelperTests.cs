using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

namespace Dorronix.Tests
{
    // previewhelper's KApp, driven as its Main drives it. The licence gate comes first in every run,
    // so the preview jobs behind it are started through KApp's own handlers.
    public class PreviewHelperTests : IDisposable
    {
        static readonly Assembly App = Assembly.Load("previewhelper");
        static readonly Type KApp = App.GetType("KApp", true);
        readonly string _dir = Path.Combine(Path.GetTempPath(), "previewhelper_" + Guid.NewGuid().ToString("N"));

        public PreviewHelperTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        string Sample(string name)
        {
            string src = Path.Combine(Path.GetDirectoryName(typeof(PreviewHelperTests).Assembly.Location), "data", name);
            string dst = Path.Combine(_dir, name);
            File.Copy(src, dst);
            return dst;
        }

        static object NewApp()
        {
            return Activator.CreateInstance(KApp, true);
        }

        static int Run(params string[] args)
        {
            return (int)KApp.GetMethod("Run").Invoke(NewApp(), new object[] { args });
        }

        // Runs one handler the way PublishMain does after a passed licence check.
        static void Handle(string handler, string src)
        {
            object app = NewApp();
            KApp.GetField("m_srcPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, src);
            KApp.GetField("m_dstPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, Path.ChangeExtension(src, ".bmp"));
            KApp.GetField("m_dstPathWhenPassword", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, Path.ChangeExtension(src, ".enc"));
            try
            {
                KApp.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, new object[] { src });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void WithoutLicenceFileTheRunEndsOkAndWritesNothing()
        {
            string src = Sample("sample.docx");
            Assert.Equal(0, Run("-i", src));
            Assert.False(File.Exists(Path.ChangeExtension(src, ".bmp")));
            Assert.Equal(1, Run());
        }

        [Fact]
        public void WordPreviewIsFirstPageBitmapAtHalfScale()
        {
            string src = Sample("sample.docx");
            Handle("HandleWord", src);
            byte[] bmp = File.ReadAllBytes(Path.ChangeExtension(src, ".bmp"));
            Assert.Equal((byte)'B', bmp[0]);
            Assert.Equal((byte)'M', bmp[1]);
            using (var img = Image.FromFile(Path.ChangeExtension(src, ".bmp")))
            {
                // One page of the document at 72 dpi scaled by 0.5: a page is about 8.3-8.5 x 11-11.7 inches.
                Assert.InRange(img.Width, 295, 310);
                Assert.InRange(img.Height, 390, 425);
            }
        }

        [Fact]
        public void ExcelPreviewIsJpegUnderBmpName()
        {
            string src = Sample("sample.xlsx");
            Handle("HandleExcel", src);
            byte[] jpg = File.ReadAllBytes(Path.ChangeExtension(src, ".bmp"));
            Assert.Equal(0xFF, jpg[0]);
            Assert.Equal(0xD8, jpg[1]);

            // A 50-row, 12-column sheet: only the print area A1:J40 is drawn, so L50 is left out.
            string wide = Path.Combine(_dir, "wide.xlsx");
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            var sheet = book.CreateSheet();
            sheet.CreateRow(0).CreateCell(0).SetCellValue("A1");
            sheet.CreateRow(49).CreateCell(11).SetCellValue("L50");
            using (var fs = File.Create(wide)) book.Write(fs);
            Handle("HandleExcel", wide);
            using (var img = new Bitmap(Path.ChangeExtension(wide, ".bmp")))
                for (int y = img.Height / 2; y < img.Height; y += 2)
                    for (int x = 0; x < img.Width; x += 2)
                        Assert.True(img.GetPixel(x, y).GetBrightness() > 0.5f, "drawn at " + x + "," + y);
        }

        [Fact]
        public void PowerPointPreviewIsFirstSlideAtHalfScale()
        {
            string src = Sample("sample.pptx");
            Handle("HandlePpt", src);
            using (var img = Image.FromFile(Path.ChangeExtension(src, ".bmp")))
            {
                Assert.True(img.Width > img.Height);
                Assert.InRange(img.Width, 300, 450);
            }
        }

        [Fact]
        public void EncryptedDocumentsGetEmptyMarkerInsteadOfImage()
        {
            // An encrypted Word package is an OLE file holding an "EncryptedPackage" stream.
            string src = Path.Combine(_dir, "secret.docx");
            var data = new byte[2048];
            new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }.CopyTo(data, 0);
            System.Text.Encoding.Unicode.GetBytes("EncryptedPackage").CopyTo(data, 1024);
            File.WriteAllBytes(src, data);
            Handle("HandleWord", src);
            Assert.Equal(0, new FileInfo(Path.ChangeExtension(src, ".enc")).Length);
            Assert.False(File.Exists(Path.ChangeExtension(src, ".bmp")));

            string xls = Path.Combine(_dir, "secret.xlsx");
            File.WriteAllBytes(xls, data);
            Handle("HandleExcel", xls);
            Assert.True(File.Exists(Path.ChangeExtension(xls, ".enc")));
        }

        [Fact]
        public void UnreadableFileIsRethrown()
        {
            string src = Path.Combine(_dir, "broken.pptx");
            File.WriteAllBytes(src, new byte[] { 0x50, 0x4B, 0x03, 0x04, 1, 2, 3 });
            Assert.ThrowsAny<Exception>(() => Handle("HandlePpt", src));
            Assert.False(File.Exists(Path.ChangeExtension(src, ".enc")));
        }

        [Fact]
        public void LastInputOptionWinsAndTrailingOptionCountsAsMissing()
        {
            object app = NewApp();
            var parse = KApp.GetMethod("ParseCmdLine");
            Assert.True((bool)parse.Invoke(app, new object[] { new[] { "-i", "a.doc", "-x", "-i", "b.xls" } }));
            Assert.Equal("b.xls", KApp.GetField("m_srcPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app));
            Assert.False((bool)parse.Invoke(NewApp(), new object[] { new[] { "a.doc", "-i" } }));
            Assert.False((bool)parse.Invoke(NewApp(), new object[] { new[] { "-i" } }));
        }
    }
}
