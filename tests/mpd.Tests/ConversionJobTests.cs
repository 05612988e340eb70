using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace mpd.Tests
{
    // The job runs in the current directory (mpd.json, base, atts, inline, out, mpderr.log).
    public class ConversionJobTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mpd-" + Guid.NewGuid().ToString("N"));
        private readonly string _cwd = Environment.CurrentDirectory;

        public ConversionJobTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.CurrentDirectory = _dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _cwd;
            Directory.Delete(_dir, true);
        }

        private string Log
        {
            get { return File.ReadAllText(Path.Combine(_dir, "mpderr.log")); }
        }

        private void WriteBasePdf()
        {
            using (PdfSharp.Pdf.PdfDocument pdf = new PdfSharp.Pdf.PdfDocument())
            {
                pdf.AddPage();
                pdf.Save(Path.Combine(_dir, "base"));
            }
        }

        [Fact]
        public void JobStopsPlainlyAtTheHiddenStringTable()
        {
            WriteBasePdf();
            Directory.CreateDirectory(Path.Combine(_dir, "atts"));
            File.WriteAllText(Path.Combine(_dir, "atts", "note.txt"), "x");
            File.WriteAllText(Path.Combine(_dir, "mpd.json"),
                "{\"PageSetup\":{\"PaperSize\":0,\"PageOrientation\":0},\"ConvOpts\":{\"AttachAtts\":true,\"InlineAtts\":true},\"MsgInfo\":{\"Subject\":\"s\",\"Sender\":\"a@b\"}}");

            Assert.Equal(1, ConversionJob.Execute());

            // the attachment's conversion and the PDF step both need hidden strings
            Assert.Contains("Hidden string 97331291", Log);
            Assert.Contains("TypeInitializationException", Log);
            Assert.True(Directory.Exists(Path.Combine(_dir, "inline")));
            Assert.False(File.Exists(Path.Combine(_dir, "out")));
        }

        [Fact]
        public void MissingOrIncompleteSettingsFailWithExitCode1AndAreLogged()
        {
            Assert.Equal(1, ConversionJob.Execute());
            Assert.Contains("FileNotFoundException", Log);
            Assert.Contains("mpd.json", Log);

            File.WriteAllText(Path.Combine(_dir, "mpd.json"), "{\"MsgInfo\":{}}");
            Assert.Equal(1, ConversionJob.Execute());
            Assert.Contains("NullReferenceException", Log);
        }

        [Fact]
        public void ExifOrientationMapsToRotateFlip()
        {
            Assert.Equal(RotateFlipType.Rotate90FlipNone, ImageToPdfConverter.ToRotateFlipType(6));
            Assert.Equal(RotateFlipType.Rotate270FlipX, ImageToPdfConverter.ToRotateFlipType(7));
            Assert.Equal(RotateFlipType.RotateNoneFlipNone, ImageToPdfConverter.ToRotateFlipType(0));
            Assert.Equal(RotateFlipType.RotateNoneFlipNone, ImageToPdfConverter.ToRotateFlipType(9));
        }
    }
}
