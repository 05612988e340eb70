/// <summary>
/// COM-visible DOM NodeIterator with a reference node and a flag telling whether the pointer sits
/// before it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomObject]
[DomName("NodeIterator")]
[Reveal(RevealOrder.Exposed)]
internal interface NodeIterator : INodeIterator, System.IDisposable
{
    [DomName("referenceNode")]
    ChildNode ReferenceNode
    {
        get;
    }

    [DomName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode
    {
        get;
    }

    /// <summary>
    /// Per the DOM NodeIterator model, nextNode and previousNode move the pointer across the
    /// reference node and return the node passed.
    /// </summary>
    [DomName("nextNode")]
    ChildNode NextNode();

    [DomName("previousNode")]
    ChildNode PreviousNode();

    [DomName("detach")]
    void Detach();
}
