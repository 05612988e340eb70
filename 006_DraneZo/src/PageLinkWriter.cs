/// <summary>
/// Takes the page list that del().bapu builds for a page index and stores it, under one looked-up
/// key, in an object fetched from the core document. That object is then stored in every listed
/// page under another key, and the page collection is reinitialized.
/// </summary>
internal sealed class PageLinkWriter
{
    internal void AttachAnnotation(int pageIndex, DraneZo.Document document)
    {
        // Returns without changes when Pages is null or the index is at or past Count; for
        // example, index 3 with three pages.
        if (document.Pages == null || document.Pages.Count <= pageIndex)
        {
            return;
        }
        CoreDocument coreDocument = document.coreDocument;
        IItemList3 pages = new del().bapu(pageIndex, document.Pages.higw as IQueryNode);
        IFlowNode catalog = coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844731467)].__nbad25f458777881a9093bb20();
        catalog.__n60ce7a6f460d0f6727ed136b().__n0382129943779afdb698a68a(StringTable5.Lookup(-845035597), (PdfObject)pages);
        foreach (PdfObject page in pages)
        {
            page.__n60ce7a6f460d0f6727ed136b().__n0382129943779afdb698a68a(StringTable5.Lookup(-845035902), (PdfObject)catalog);
        }
        document.ReinitializePages();
    }
}
