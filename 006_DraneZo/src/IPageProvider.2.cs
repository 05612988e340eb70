/// <summary>
/// Supplies an IStreamFilter page and an IStreamFilter2 layout.
/// </summary>
internal interface IPageProvider
{
    IStreamFilter GetPage();

    IStreamFilter2 GetLayout();
}
