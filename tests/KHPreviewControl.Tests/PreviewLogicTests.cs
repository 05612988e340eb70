using System;
using System.Drawing;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using KHPreviewControl;
using Xunit;

namespace KHPreviewControl.Tests
{
    public class TempFolderFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "KHPreviewTests_" + Guid.NewGuid().ToString("N"));

        public TempFolderFixture()
        {
            Directory.CreateDirectory(Folder);
        }

        public void Dispose()
        {
            try
            {
                foreach (var sFile in Directory.GetFiles(Folder, "*", SearchOption.AllDirectories))
                    File.SetAttributes(sFile, FileAttributes.Normal);
                Directory.Delete(Folder, true);
            }
            catch (Exception) { }
        }
    }

    /// <summary>The copy of the document to preview into the control's temp folder (CopyDocToTemp).</summary>
    public class FastCopyTests : IClassFixture<TempFolderFixture>
    {
        private readonly string msFolder;

        public FastCopyTests(TempFolderFixture oFixture)
        {
            msFolder = oFixture.Folder;
        }

        [Fact]
        public void DocumentIsCopiedToTheTempFolder()
        {
            string sFrom = Path.Combine(msFolder, "letter.txt");
            File.WriteAllText(sFrom, "Dear Sir");
            string sTo = Path.Combine(msFolder, "copy-" + Guid.NewGuid().ToString("N") + ".txt");

            Assert.True(FastChecks.FastFileExists(sFrom));
            Assert.True(FastChecks.FastFileCopy(sFrom, sTo));
            Assert.Equal("Dear Sir", File.ReadAllText(sTo));
        }

        [Fact]
        public void EmptyMissingAndStoreDocumentsAreNotCopied()
        {
            string sEmpty = Path.Combine(msFolder, "empty.txt");
            File.WriteAllText(sEmpty, "");

            Assert.False(FastChecks.FastFileCopy(sEmpty, Path.Combine(msFolder, "e2.txt")));
            Assert.False(FastChecks.FastFileExists(Path.Combine(msFolder, "missing.txt")));
            Assert.False(FastChecks.FastFileCopy(Path.Combine(msFolder, "missing.txt"), Path.Combine(msFolder, "m2.txt")));
            // Documents by track reference live in the KH document store, which is not here.
            Assert.False(FastChecks.FastFileCopy(1234, 1, Path.Combine(msFolder, "t.txt")));
        }

        [Fact]
        public void CopyGivesUpOnceTheHostStopwatchPassesFiveSeconds()
        {
            string sFrom = Path.Combine(msFolder, "big.bin");
            File.WriteAllBytes(sFrom, new byte[300000]);
            string sTo = Path.Combine(msFolder, "big-copy.bin");
            GarlaZo.NetworkSecurity.GetStopwatchMillisecondsEventHandler oLate = (ref int nMilliseconds) => nMilliseconds = 6000;
            GarlaZo.NetworkSecurity.GetStopwatchMilliseconds += oLate;
            try
            {
                Assert.False(FastChecks.FastFileCopy(sFrom, sTo));
                Assert.False(File.Exists(sTo));
            }
            finally
            {
                GarlaZo.NetworkSecurity.GetStopwatchMilliseconds -= oLate;
            }
        }

        [Fact]
        public void DeleteFileHardRemovesReadOnlyFile()
        {
            string sFile = Path.Combine(msFolder, "locked.txt");
            File.WriteAllText(sFile, "x");
            File.SetAttributes(sFile, FileAttributes.ReadOnly);

            Globals.DeleteFileHard(sFile);

            Assert.False(File.Exists(sFile));
        }
    }

    public class SearchTextTests
    {
        [Fact]
        public void QuotedPhrasesStayWholeAndBlankGivesNull()
        {
            Assert.Equal(new[] { "a", "b c", "d" }, Globals.SplitSearchStrings("a \"b c\" d"));
            Assert.Equal(new[] { "x", "y" }, Globals.SplitSearchStrings("x \"y"));
            Assert.Null(Globals.SplitSearchStrings("   "));
        }

        [Fact]
        public void UnsafeFileNameCharactersBecomeUnderscores()
        {
            Assert.Equal("Q1_Report_.pdf", Globals.MakeFilePathEvenSafer("Q1:Report?.pdf"));
        }
    }

    /// <summary>The TIFF and document previews: pages rendered to PNG, documents converted to HTML.</summary>
    public class ConversionTests : IClassFixture<TempFolderFixture>
    {
        private readonly string msFolder;

        public ConversionTests(TempFolderFixture oFixture)
        {
            msFolder = oFixture.Folder;
        }

        [Fact]
        public void EachTiffPageIsRenderedAsNumberedPng()
        {
            string sTiff = Path.Combine(msFolder, "scan.tif");
            File.WriteAllBytes(sTiff, GrayTiff(new[] { 20, 30 }, new[] { 10, 15 }));
            var oReader = new TiffReader.TiffReader { FileName = sTiff, RenderTo = Path.Combine(msFolder, "pages") };

            oReader.Render();

            Assert.Equal(2, oReader.NumberOfPages);
            using (var oSecond = Image.FromFile(Path.Combine(msFolder, "pages", "Page002.png")))
                Assert.Equal(30, oSecond.Width);
        }

        /// <summary>An uncompressed 8-bit grey multi-page TIFF (libgdiplus cannot write multi-page TIFFs).</summary>
        private static byte[] GrayTiff(int[] aWidths, int[] aHeights)
        {
            var oOut = new MemoryStream();
            var oWriter = new BinaryWriter(oOut);
            oWriter.Write(new byte[] { 0x49, 0x49, 42, 0 });
            oWriter.Write(8);
            for (int p = 0; p < aWidths.Length; p++)
            {
                int nPixels = aWidths[p] * aHeights[p];
                long nIfd = oOut.Position;
                long nData = nIfd + 2 + 9 * 12 + 4;
                long nNext = p + 1 < aWidths.Length ? nData + nPixels : 0;
                oWriter.Write((short)9);
                void Entry(short nTag, short nType, int nValue)
                {
                    oWriter.Write(nTag); oWriter.Write(nType); oWriter.Write(1);
                    if (nType == 3) { oWriter.Write((short)nValue); oWriter.Write((short)0); } else oWriter.Write(nValue);
                }
                Entry(256, 3, aWidths[p]);
                Entry(257, 3, aHeights[p]);
                Entry(258, 3, 8);
                Entry(259, 3, 1);
                Entry(262, 3, 1);
                Entry(273, 4, (int)nData);
                Entry(277, 3, 1);
                Entry(278, 3, aHeights[p]);
                Entry(279, 4, nPixels);
                oWriter.Write((int)nNext);
                oWriter.Write(new byte[nPixels]);
            }
            return oOut.ToArray();
        }

        [Fact]
        public void WordDocumentBecomesHtmlPage()
        {
            string sDocx = Path.Combine(msFolder, "advice.docx");
            using (var oDoc = WordprocessingDocument.Create(sDocx, WordprocessingDocumentType.Document))
            {
                oDoc.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("First <paragraph>"))),
                    new Paragraph(new Run(new Text("Second")))));
            }
            var oConverter = new KHDTSearch.Converter { InputFile = sDocx, OutputFile = sDocx + ".html", MaxSize = 500000, TimeoutSeconds = 10 };

            oConverter.Execute();

            Assert.Equal(0, oConverter.ErrorCount);
            string sHtml = File.ReadAllText(sDocx + ".html");
            Assert.Contains("<p>First &lt;paragraph&gt;</p>", sHtml);
            Assert.Contains("<p>Second</p>", sHtml);
        }

        [Fact]
        public void UnknownTypeAndOversizeTextAreReportedAsErrors()
        {
            string sOdd = Path.Combine(msFolder, "file.xyz");
            File.WriteAllText(sOdd, "?");
            var oConverter = new KHDTSearch.Converter { InputFile = sOdd, OutputFile = sOdd + ".html" };
            oConverter.Execute();
            Assert.Equal(1, oConverter.ErrorCount);
            Assert.StartsWith("2 ", oConverter.Errors);

            string sText = Path.Combine(msFolder, "long.txt");
            File.WriteAllText(sText, new string('a', 2000));
            oConverter = new KHDTSearch.Converter { InputFile = sText, OutputFile = sText + ".html", MaxSize = 1000 };
            oConverter.Execute();
            Assert.StartsWith("3 ", oConverter.Errors);
            Assert.False(File.Exists(sText + ".html"));
        }
    }
}
