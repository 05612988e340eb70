using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using LorroRix;
using Xunit;

namespace LorroRix.Tests
{
    /// <summary>
    /// The mail-filing windows are WPF and do not run here; these tests reach the logic under them:
    /// the conversion of a stored document to PDF and the document text used for attachment search.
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

        [Fact]
        public void DocumentTextIsTheWordDocumentsParagraphs()
        {
            string sDocx = Path.Combine(msFolder, "letter.docx");
            using (var oDoc = WordprocessingDocument.Create(sDocx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                oDoc.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new Run(new Text("Dear Ms Smith & Co"))),
                    new Paragraph(new Run(new Text("Re: completion")))));
            }
            string sText = null;

            KHDocTextHandler.DocText.GetDocumentText(sDocx, true, ref sText);

            Assert.Equal("Dear Ms Smith & Co\nRe: completion", sText.Replace("\r", ""));
        }

        [Fact]
        public void DocumentThatCannotBeConvertedHasNoText()
        {
            string sOdd = Path.Combine(msFolder, "drawing.xyz");
            File.WriteAllText(sOdd, "?");
            string sText = "old";

            KHDocTextHandler.DocText.GetDocumentText(sOdd, true, ref sText);

            Assert.Equal(string.Empty, sText);
        }
    }
}
