using System;
using System.IO;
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
            // Track reference 1234 is not in the KH document store.
            GarlaZo.NetworkSecurity.DocumentStore = msFolder;
            Assert.False(FastChecks.FastFileCopy(1234, 1, Path.Combine(msFolder, "t.txt")));
        }

        [Fact]
        public void StoredVersionIsCopiedToThePreviewDocument()
        {
            Directory.CreateDirectory(Path.Combine(msFolder, "store", "1001", "0"));
            File.WriteAllText(Path.Combine(msFolder, "store", "1001", "0", "lease.txt"), "Tenancy agreement");
            GarlaZo.NetworkSecurity.DocumentStore = Path.Combine(msFolder, "store");
            string sTo = Path.Combine(msFolder, "preview-lease.txt");

            Assert.True(FastChecks.FastFileCopy(1001, 0, sTo));
            Assert.Equal("Tenancy agreement", File.ReadAllText(sTo));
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
}
