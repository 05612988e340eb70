/// <summary>
/// Single-method contract returning a page.
/// </summary>
internal interface IPageProvider
{
    IPage GetPage();
}
