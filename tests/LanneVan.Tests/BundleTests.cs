using System;
using System.Collections.Generic;
using System.IO;
using LanneVan;
using UglyToad.PdfPig.Writer;
using UglyToad.PdfPig.Content;
using Xunit;

namespace LanneVan.Tests
{
    public class BundleSaveLoadTests
    {
        [Fact]
        public void SavedBundleLoadsBackWithDocumentsAndSettings()
        {
            var oBundle = new ListOfBriefDocuments
            {
                BriefTitle = "Trial bundle",
                FooterFontName = "Times New Roman",
                FooterFontSize = 9.5f,
                CreateBookmarks = false,
                PageNumberingIndex = 2,
                MyList = new List<BriefDocument>
                {
                    new BriefDocument { sPath = @"C:\cases\a.pdf", sDocument = "Statement", nFirstPage = 1, nLastPage = 4, sSection = "Pleadings", nSection = 1, dDocumentDate = new DateTime(2020, 3, 4) },
                    new BriefDocument { sPath = @"C:\cases\b.pdf", sDocument = "Reply", nFirstPage = 5, nLastPage = 9, sSection = "Pleadings", nSection = 1 }
                }
            };

            string sXml = oBundle.SerializeMe();
            ListOfBriefDocuments oBack = ListOfBriefDocuments.Deserialise(sXml);

            Assert.NotNull(oBack);
            Assert.Equal("Trial bundle", oBack.BriefTitle);
            Assert.Equal("Times New Roman", oBack.FooterFontName);
            Assert.Equal(9.5f, oBack.FooterFontSize);
            Assert.False(oBack.CreateBookmarks);
            Assert.Equal(2, oBack.PageNumberingIndex);
            Assert.Equal(2, oBack.MyList.Count);
            Assert.Equal("Reply", oBack.MyList[1].sDocument);
            Assert.Equal(5, oBack.MyList[1].nFirstPage);
            Assert.Equal(new DateTime(2020, 3, 4), oBack.MyList[0].dDocumentDate);
        }

        [Fact]
        public void AbsentElementsKeepConstructorDefaults()
        {
            ListOfBriefDocuments oBack = ListOfBriefDocuments.Deserialise("<?xml version=\"1.0\"?><ListOfBriefDocuments><BriefTitle>T</BriefTitle></ListOfBriefDocuments>");

            Assert.NotNull(oBack);
            Assert.Equal("T", oBack.BriefTitle);
            Assert.Equal("Arial", oBack.FooterFontName);
            Assert.Equal(8f, oBack.FooterFontSize);
            Assert.Equal(10f, oBack.TOCFontSize);
            Assert.True(oBack.CreateBookmarks);
        }

        [Theory]
        [InlineData("")]
        [InlineData("not xml")]
        [InlineData("<OtherType/>")]
        public void UnreadableTextGivesNull(string sText)
        {
            Assert.Null(ListOfBriefDocuments.Deserialise(sText));
        }
    }

    public class IsValidPdfTests : IDisposable
    {
        private readonly string msFolder = Path.Combine(Path.GetTempPath(), "LanneVanTests_" + Guid.NewGuid().ToString("N"));

        public IsValidPdfTests()
        {
            Directory.CreateDirectory(msFolder);
        }

        public void Dispose()
        {
            try { Directory.Delete(msFolder, true); } catch (Exception) { }
        }

        [Fact]
        public void PdfWithAPageIsValid()
        {
            var oBuilder = new PdfDocumentBuilder();
            oBuilder.AddPage(PageSize.A4);
            string sPath = Path.Combine(msFolder, "one.pdf");
            File.WriteAllBytes(sPath, oBuilder.Build());

            Assert.True(Pose.IsValidPDF(sPath, ""));
        }

        [Fact]
        public void OtherFilesAndMissingFilesAreNotValid()
        {
            string sText = Path.Combine(msFolder, "letter.pdf");
            File.WriteAllText(sText, "Dear Sir, this is not a PDF.");
            string sTruncated = Path.Combine(msFolder, "cut.pdf");
            File.WriteAllText(sTruncated, "%PDF-1.4\n1 0 obj\n<<");

            Assert.False(Pose.IsValidPDF(sText, ""));
            Assert.False(Pose.IsValidPDF(sTruncated, ""));
            Assert.False(Pose.IsValidPDF(Path.Combine(msFolder, "missing.pdf"), ""));
        }
    }
}
