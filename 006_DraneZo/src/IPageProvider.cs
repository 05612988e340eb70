/// <summary>
/// Supplies the property bag for one page through a single getter.
/// </summary>
internal interface IPageProvider
{
    IPropertyBag3 GetPage();
}
