/// <summary>
/// Node contract adding owner and parent access, readiness, visibility and locked flags, a style
/// accessor, width and depth.
/// </summary>
internal interface IElementNode2 : IDocumentNode, IDataSource
{
    IDocumentNode GetOwner2();
    bool IsReady();
    void SetReady(bool ready);
    aaed GetStyle2();
    int GetWidth();
    int GetDepth();
    IDocumentNode GetParent3();
    void SetParent(IDocumentNode parent);
    bool IsVisible2();
    void SetVisible(bool visible);
    bool IsLocked2();
}
