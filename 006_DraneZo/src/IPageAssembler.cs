/// <summary>
/// Supplies the pages, catalog, outline and page count of a document.
/// </summary>
internal interface IPageAssembler
{
    mmc GetPages();
    uxw GetCatalog();
    int GetPageCount();
    ncx GetOutline();
}
