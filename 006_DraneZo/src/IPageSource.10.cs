/// <summary>
/// Selects a page by index and returns a PageInfo and the page count.
/// </summary>
internal interface IPageSource
{
    PageInfo GetPage();
    int GetPageCount();
    void SelectPage(int pageIndex);
}
