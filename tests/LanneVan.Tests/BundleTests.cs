using System;
using System.Collections.Generic;
using LanneVan;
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
        public void UnreadableTextGivesNull()
        {
            Assert.Null(ListOfBriefDocuments.Deserialise("not xml"));
        }
    }
}
