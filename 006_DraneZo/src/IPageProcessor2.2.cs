/// <summary>
/// Processes one page of a document node and returns an fhe result.
/// </summary>
internal interface IPageProcessor2
{
    fhe ProcessPage(IDocumentNode2 node, DraneZo.Page page);
}
