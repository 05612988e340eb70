using System;
using System.IO;
using LorroRix;
using Xunit;

namespace LorroRix.Tests
{
    /// <summary>
    /// The mail-filing windows are WPF and do not run here; these tests reach the logic under them:
    /// the conversion of a stored document to PDF.
    /// </summary>
    public class MailFilingLogicTests : IDisposable
    {
        private readonly string msFolder = Path.Combine(Path.GetTempPath(), "LorroRixTests_" + Guid.NewGuid().ToString("N"));

        public MailFilingLogicTests()
        {
            Directory.CreateDirectory(msFolder);
        }

        public void Dispose()
        {
            PDFConverter.msTempFolder = null;
            try { Directory.Delete(msFolder, true); } catch (Exception) { }
        }

        [Fact]
        public void ConvertToPdfGivesEmptyWithoutTempFolderOrStoredDocument()
        {
            bool bKillWord = false;
            PDFConverter.msTempFolder = null;
            Assert.Equal(string.Empty, PDFConverter.ConvertToPDF(null, 1234, 1, false, ref bKillWord));

            // The KH document store (documents by track reference) is not here, so the fetch fails.
            PDFConverter.msTempFolder = msFolder;
            Assert.Equal(string.Empty, PDFConverter.ConvertToPDF(null, 1234, 1, false, ref bKillWord));
            Assert.False(bKillWord);
        }
    }
}
