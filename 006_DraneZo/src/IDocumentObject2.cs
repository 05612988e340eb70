/// <summary>
/// Document object that is also a data cursor and DOM node, adding its object model, page context
/// and PageInfo.
/// </summary>
internal interface IDocumentObject2 : IDataCursor, IDocumentObject, IDomNode
{
    IPdfObjectModel GetModel();

    IContext GetPage();

    PageInfo GetPageInfo();
}
