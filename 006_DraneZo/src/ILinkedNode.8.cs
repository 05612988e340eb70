/// <summary>
/// Doubly linked node with getters and setters for its next and previous nodes, and attachment to a
/// handler collection.
/// </summary>
internal interface ILinkedNode
{
    ILinkedNode GetNext();
    void SetNext(ILinkedNode next);
    ILinkedNode GetPrevious();
    void SetPrevious(ILinkedNode previous);
    void Attach(IHandlerCollection handlers);
}
