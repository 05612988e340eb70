/// <summary>
/// Doubly linked node with settable next and previous links and an Attach method that takes an
/// IVisitorAccept.
/// </summary>
internal interface ILinkedNode
{
    ILinkedNode GetNext();
    void SetNext(ILinkedNode next);
    ILinkedNode GetPrevious();
    void SetPrevious(ILinkedNode previous);
    void Attach(IVisitorAccept visitor);
}
