/*
 * Builds a read-only list of PdfPage wrappers, one for each page in the document's page
 * collection, all sharing the same content and page processor.
 */
using DraneZo;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Pdf
{
    public class PdfPageCollection : ReadOnlyListBase<PdfPage>
    {
        internal PdfPageCollection(PageCollection pdPageCollection, PageProcessor<PdfWatermarkingMode> pagePrecessor, PdfContent pdfContent)
        {
            {
                // The page collection is indexed from 1, so the loop runs from 1 to Count
                // inclusive; an empty document gives an empty list.
                var index = 1;
                while (true)
                {
                    if (index > pdPageCollection.Count)
                    {
                        break;
                    }
                    GetItems().Add(new PdfPage(pdfContent, pagePrecessor, pdPageCollection[index]));
                    index = checked(index + 1);
                }
            }
        }
    }
}
