/// <summary>
/// Node contract that adds layout, pen and style accessors to its three base interfaces.
/// </summary>
internal interface IPageContent2 : IElementNode2, IDocumentNode, IDataSource
{
    IDocumentModel GetLayout();
    IDocumentHost2 GetPen();
    dkx GetStyle3();
}
