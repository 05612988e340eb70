using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Xunit;

namespace officeCompress.Tests
{
    // officeCompress's Main and helpers, run in this process with TEMP pointing at a fresh folder.
    public class OfficeCompressTests : IDisposable
    {
        static readonly Type Program = Assembly.Load("officeCompress").GetType("officeCompress.Program", true);
        readonly string _dir = Path.Combine(Path.GetTempPath(), "officeCompress_" + Guid.NewGuid().ToString("N"));
        readonly string _oldTemp = Environment.GetEnvironmentVariable("TEMP");

        public OfficeCompressTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("TEMP", _dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TEMP", _oldTemp);
            Directory.Delete(_dir, true);
        }

        string Sample(string name)
        {
            string src = Path.Combine(Path.GetDirectoryName(typeof(OfficeCompressTests).Assembly.Location), "data", name);
            string dst = Path.Combine(_dir, name);
            File.Copy(src, dst);
            return dst;
        }

        static object Call(string method, params object[] args)
        {
            try
            {
                return Program.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static int Main(params string[] args)
        {
            return (int)Call("Main", new object[] { args });
        }

        static byte[] Entry(string zip, string name)
        {
            using (var z = ZipFile.OpenRead(zip))
            using (var s = z.GetEntry(name).Open())
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        [Fact]
        public void DocxPicturesAreRequantisedIntoTheOutputCopy()
        {
            string input = Sample("compress.docx");
            string output = Path.Combine(_dir, "out.docx");
            byte[] before = Entry(input, "word/media/image1.png");
            Assert.Equal(1, Main(input, output, "60"));
            byte[] after = Entry(output, "word/media/image1.png");
            Assert.True(after.Length < before.Length);
            // The PNG colour type byte: 3 is a palette image, as pngquant writes.
            Assert.Equal(3, after[25]);
            Assert.Equal(before, Entry(input, "word/media/image1.png"));
            using (var z = ZipFile.OpenRead(output))
                Assert.DoesNotContain(z.Entries, e => e.FullName.EndsWith(".txt"));
        }

        [Fact]
        public void PptxJpegPicturesAreReencodedAtTheQuality()
        {
            string input = Sample("photo.pptx");
            string output = Path.Combine(_dir, "out.pptx");
            byte[] before = Entry(input, "ppt/media/image1.jpeg");
            Assert.Equal(1, Main(input, output, "20"));
            byte[] after = Entry(output, "ppt/media/image1.jpeg");
            Assert.Equal(0xFF, after[0]);
            Assert.Equal(0xD8, after[1]);
            Assert.True(after.Length < before.Length);
        }

        [Fact]
        public void WithoutPicturesXmlPartsLoseParagraphJoins()
        {
            string input = Path.Combine(_dir, "plain.zip");
            using (var z = ZipFile.Open(input, ZipArchiveMode.Create))
            {
                using (var w = new StreamWriter(z.CreateEntry("part.xml").Open())) w.Write("  one </p><p> two  ");
                using (var w = new StreamWriter(z.CreateEntry("[Content_Types].xml").Open())) w.Write(" a</p><p>b ");
            }
            string output = Path.Combine(_dir, "plain.out");
            Assert.Equal(1, Main(input, output, "50"));
            Assert.Equal("onetwo", Encoding.UTF8.GetString(Entry(output, "part.xml")));
            Assert.Equal(" a</p><p>b ", Encoding.UTF8.GetString(Entry(output, "[Content_Types].xml")));
        }

        [Fact]
        public void NonZipInputStopsAtTheLicenceAndWritesNothing()
        {
            string input = Sample("sample.doc");
            string output = Path.Combine(_dir, "out.doc");
            Assert.Equal(0, Main(input, output, "50"));
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void PackagedFileIsWrittenBackInTheOutputFormat()
        {
            string docx = Sample("compress.docx");
            string doc = Path.Combine(_dir, "back.doc");
            Assert.True((bool)Call("ConverOut", docx, doc));
            byte[] head = File.ReadAllBytes(doc).Take(4).ToArray();
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, head);

            string pptx = Sample("photo.pptx");
            string ppt = Path.Combine(_dir, "back.ppt");
            Assert.True((bool)Call("ConverOut", pptx, ppt));
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(ppt).Take(4).ToArray());

            Assert.False((bool)Call("ConverOut", docx, Path.Combine(_dir, "back.odt")));
            Assert.True((bool)Call("ConverOut", docx, Path.Combine(_dir, "copy.docx")));
        }

        [Fact]
        public void UnwritableOutputGivesZero()
        {
            Assert.Equal(0, Main(Sample("compress.docx"), Path.Combine(_dir, "absent", "out.docx"), "60"));
        }

        [Fact]
        public void BadArgumentsGiveZeroOrThrow()
        {
            Assert.Equal(0, Main(Path.Combine(_dir, "missing.docx"), Path.Combine(_dir, "o.docx"), "50"));
            Assert.Equal(0, Main(Sample("compress.docx")));
            Assert.Throws<FormatException>(() => Main(Path.Combine(_dir, "compress.docx"), Path.Combine(_dir, "o.docx"), "high"));
            Assert.False(File.Exists(Path.Combine(_dir, "o.docx")));
        }
    }
}
