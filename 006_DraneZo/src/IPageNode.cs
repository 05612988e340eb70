/// <summary>
/// Page node contract: a name, a child list and a parent, settable zto settings, and an index and a
/// page count.
/// </summary>
internal interface IPageNode : IElementStyle2, IGraphicsNode, IDocumentNode, INodeBase {
    string GetPageName();
    System.Collections.Generic.List<IDocumentNode> GetPageChildren();
    IDocumentNode GetPageParent();
    zto GetPageSettings();
    void SetPageSettings(zto settings);
    int GetPageIndex();
    int GetPageCount();
}
