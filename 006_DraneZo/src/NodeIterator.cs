/// <summary>
/// Exposes a DOM node iterator to script and to disposal. It offers a reference node with a
/// before-or-after flag, forward and backward stepping, and detach, each bound under its own name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("NodeIterator")]
[ElementType(ElementKind.Interface)]
internal interface NodeIterator : INodeIteratorSource, System.IDisposable {
    [BindingName("referenceNode")]
    NodeRef referenceNode {
        get;
    }

    [BindingName("pointerBeforeReferenceNode")]
    bool pointerBeforeReferenceNode {
        get;
    }

    [BindingName("nextNode")]
    NodeRef nextNode();

    [BindingName("previousNode")]
    NodeRef previousNode();

    [BindingName("detach")]
    void detach();
}
