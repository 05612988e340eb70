/// <summary>
/// Graphics node contract with a parent, a settable next link, visibility and selection flags, a
/// lock state, an int width and height, a transform and a long id.
/// </summary>
internal interface IGraphicsNode : IDocumentNode, INodeBase
{
    IDocumentNode GetParent3();
    bool GetIsVisible();
    void SetIsVisible(bool visible);
    ObjectReference GetTransform();
    int GetWidth();
    int GetHeight();
    IDocumentNode GetNext();
    void SetNext(IDocumentNode next);
    bool GetIsSelected();
    void SetIsSelected(bool selected);
    bool GetIsLocked();
    long GetId();
}
