/// <summary>
/// Extends content, element and object node contracts with access to body, head, root, links and
/// template, get and set pairs for cookies and storage, and a location.
/// </summary>
internal interface IDocumentHost : IContentNode2, IActivatable, IDomElement, IObjectNode
{
    IContentStyle GetBody();
    IDocumentRef GetHead();
    IItemList3 GetRoot();
    IItemList3 GetLinks();
    IItemList3 GetTemplate();
    ICookieJar GetCookies();
    void SetCookies(ICookieJar cookies);
    IRichNode GetStorage();
    void SetStorage(IRichNode storage);
    ILocation GetLocation();
}
