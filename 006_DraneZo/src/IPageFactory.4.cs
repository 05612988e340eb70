/// <summary>
/// Builds an ejm from an IExtendedObject and a DraneZo.Page.
/// </summary>
internal interface IPageFactory
{
    ejm CreatePage(IExtendedObject source, DraneZo.Page page);
}
