/// <summary>
/// Supplies a page on request.
/// </summary>
internal interface IPageSource
{
    IPage GetPage();
}
