/*
 * Base for loaded documents backed by a DraneZo.Document, taking the page count from its Pages
 * collection.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal abstract class PdfSourceDocument : LoadedDocument<DraneZo.Document>
{
    protected PdfSourceDocument(ConvertRequestBuilder requestBuilder, LoadSettings loadSettings) : base(requestBuilder, loadSettings)
    {
    }

    public override int GetPageCount2()
    {
        return GetDocument().Pages.Count;
    }

    public void AddPageNumbers()
    {
        var pageNumberStamp = new DraneZo.PageNumberStamp();
        pageNumberStamp.Background = false;
        // The total is fixed when the stamp is built, so a 5-page document gets the text "page #
        // of 5", and stamps already applied keep that total if pages are added later.
        pageNumberStamp.Format = "page # of " + GetDocument().Pages.Count;
        pageNumberStamp.BottomMargin = 10;
        pageNumberStamp.HorizontalAlignment = DraneZo.HorizontalAlignment.Center;
        pageNumberStamp.StartingNumber = 1;

        foreach (DraneZo.Page page in GetDocument().Pages)
        {
            page.AddStamp(pageNumberStamp);
        }
    }
}
