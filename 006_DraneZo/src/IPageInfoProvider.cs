/// <summary>
/// Declares getters for a page's fill style and its page setup.
/// </summary>
internal interface IPageInfoProvider
{
    FillStyle GetPageInfo();
    PageSetupInfo GetPageSetup();
}
