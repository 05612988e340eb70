/// <summary>
/// Paged document with a page count, pages by index, a title, and view creation and Release for hxa
/// pages.
/// </summary>
internal interface IPageDocument
{
    gwc GetPages();

    void SetDrawingContext(IDrawingContext context);

    string GetTitle();

    nwd CreateView(hxa page);

    void Release(hxa page);

    int GetPageCount();

    ldh GetPage(int index);
}
