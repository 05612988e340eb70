/// <summary>
/// Declares a page tree node with sibling links, a child array, a list view and an emptiness check.
/// </summary>
internal interface IPageNode : IPageContent2, IElementNode2, IDocumentNode, IDataSource, ITableLayout
{
    bool IsEmpty2();

    IPageNode GetNextNode();

    IPageNode GetPreviousNode();

    IPageNode[] GetChildNodes();

    System.Collections.Generic.IList<IPageNode> ToList();
}
