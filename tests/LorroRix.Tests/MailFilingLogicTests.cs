using System;
using System.Diagnostics;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using LorroRix;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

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
            GarlaZo.NetworkSecurity.DocumentStore = null;
            try { Directory.Delete(msFolder, true); } catch (Exception) { }
        }

        [Fact]
        public void ConvertToPdfGivesEmptyWithoutTempFolderOrStoredDocument()
        {
            bool bKillWord = false;
            PDFConverter.msTempFolder = null;
            Assert.Equal(string.Empty, PDFConverter.ConvertToPDF(null, 1234, 1, false, ref bKillWord));

            // Track reference 1234 is not in the store, so the fetch fails.
            PDFConverter.msTempFolder = msFolder;
            GarlaZo.NetworkSecurity.DocumentStore = Path.Combine(msFolder, "store");
            Assert.Equal(string.Empty, PDFConverter.ConvertToPDF(null, 1234, 1, false, ref bKillWord));
            Assert.False(bKillWord);
        }

        [Fact]
        public void StoredWordAndExcelDocumentsAreConvertedToPdf()
        {
            string sStore = Path.Combine(msFolder, "store"), sTemp = Path.Combine(msFolder, "temp");
            Directory.CreateDirectory(Path.Combine(sStore, "1001", "0"));
            Directory.CreateDirectory(Path.Combine(sStore, "1002", "0"));
            Directory.CreateDirectory(sTemp);
            using (var oDoc = WordprocessingDocument.Create(Path.Combine(sStore, "1001", "0", "lease.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                oDoc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("Tenancy agreement"))),
                    new W.Paragraph(new W.Run(new W.Break { Type = W.BreakValues.Page }, new W.Text("Schedule of rent")))));
            using (var oBook = SpreadsheetDocument.Create(Path.Combine(sStore, "1002", "0", "rents.xlsx"), DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart oPart = oBook.AddWorkbookPart();
                oPart.Workbook = new S.Workbook(new S.Sheets());
                foreach (string sText in new[] { "Rent roll", "Arrears" })
                {
                    WorksheetPart oSheet = oPart.AddNewPart<WorksheetPart>();
                    oSheet.Worksheet = new S.Worksheet(new S.SheetData(new S.Row(new S.Cell { CellReference = "A1", DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(sText)) })));
                    oPart.Workbook.Sheets.Append(new S.Sheet { Id = oPart.GetIdOfPart(oSheet), SheetId = (uint)oPart.Workbook.Sheets.ChildElements.Count + 1, Name = sText });
                }
            }
            PDFConverter.msTempFolder = sTemp;
            GarlaZo.NetworkSecurity.DocumentStore = sStore;
            bool bKillWord = false;

            Assert.Equal(new[] { "Tenancy agreement", "Schedule of rent" }, PdfPages(PDFConverter.ConvertToPDF(null, 1001, 0, false, ref bKillWord), Path.Combine(sTemp, "lease.PDF")));
            Assert.True(bKillWord);
            Assert.Equal(new[] { "Rent roll", "Arrears" }, PdfPages(PDFConverter.ConvertToPDF(null, 1002, 0, false, ref bKillWord), Path.Combine(sTemp, "rents.PDF")));
        }

        private static string[] PdfPages(string sPdf, string sExpected)
        {
            Assert.Equal(sExpected, sPdf);
            var oRun = Process.Start(new ProcessStartInfo("pdftotext", "\"" + sPdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string sText = oRun.StandardOutput.ReadToEnd();
            oRun.WaitForExit();
            return Array.ConvertAll(sText.TrimEnd('\f').Split('\f'), sPage => sPage.Trim());
        }
    }
}
