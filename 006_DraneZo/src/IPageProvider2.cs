/// <summary>
/// Supplies one page object through GetPage.
/// </summary>
internal interface IPageProvider2
{
    hru GetPage();
}
