/// <summary>
/// Doubly linked node with settable next and previous links that can be attached to a jeq owner.
/// </summary>
internal interface ILinkedNode
{
    ILinkedNode GetNext();
    void SetNext(ILinkedNode next);
    ILinkedNode GetPrevious();
    void SetPrevious(ILinkedNode previous);
    void Attach(jeq owner);
}
