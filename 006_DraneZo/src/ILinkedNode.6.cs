/*
 * Node of a doubly linked list that links to the nodes before and after it and accepts an
 * IVisitor6.
 */
#pragma warning disable 1591

internal interface ILinkedNode
{
    ILinkedNode GetNext();

    /// <summary>
    /// Setting next does not set the other node's previous link through this interface, so callers
    /// that relink nodes must update both directions.
    /// </summary>
    void SetNext(ILinkedNode node);

    ILinkedNode GetPrevious();

    void SetPrevious(ILinkedNode node);

    void Accept(IVisitor6 visitor);
}
