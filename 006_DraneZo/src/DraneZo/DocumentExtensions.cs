namespace DraneZo
{
    /// <summary>
    /// Class represents extension methods for Document
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// Gives the images that two pages of a document share separate copies.
        /// Each image of the second page that is shared with the first page is
        /// cloned and registered under the name it has on the second page.
        /// </summary>
        /// <param name="doc">The document that owns the pages</param>
        /// <param name="page_1">The page1 to be checked for images compatibility</param>
        /// <param name="page_2">The page2 to be checked for images compatibility</param>
        public static void SplitSharedImages(this Document doc, Page page_1, Page page_2)
        {
            if (page_1.Document != page_2.Document)
                throw new PdfException("Invalid arguments are used");
            else if (page_1 != page_2)
                checkSharedItems(doc, page_1.Resources.Images, page_2.Resources.Images);
        }

        private static void checkSharedItems(this Document a, XImageCollection b, XImageCollection c)
        {
            foreach (XImage image in b)
            {
                // The image collection is indexed from 1, so the loop runs from 1 to Count
                // inclusive.
                for (int i = 1; i <= c.Count; i++)
                {
                    // Images count as shared when their underlying PDF objects have the same id.
                    if (image.PdfImage.PdfID == c[i].PdfImage.PdfID)
                    {
                        var doc = a.rawDocument.RootObject;
                        // The copy is made from the first page's image stream, but it is
                        // registered in the second page's resources.
                        var pdfImage = a.DocMrg.CloneObject(image.GetStream(), true);
                        var num = doc.PdfObjCol.GetNextObjNum();
                        var pRef = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)doc, num, 0, pdfImage);
                        doc.PdfObjCol.Add(pRef);

                        // Names is indexed from 0 while the collection is indexed from 1, so i - 1
                        // picks the name of the matched image on the second page.
                        var str = c.Names[i - 1];
                        c.PdfImgCollection.Content["XObject"].AsDictionary().Add(str, pRef);
                    }
                }
            }
        }
    }
}
