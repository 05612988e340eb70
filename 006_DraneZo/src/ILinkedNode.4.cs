/// <summary>
/// Links nodes both ways through settable next and previous references, and accepts an
/// IElementVisitor2.
/// </summary>
internal interface ILinkedNode
{
    ILinkedNode GetNext();
    void SetNext(ILinkedNode next);
    ILinkedNode GetPrevious();
    void SetPrevious(ILinkedNode previous);
    void Accept(IElementVisitor2 visitor);
}
