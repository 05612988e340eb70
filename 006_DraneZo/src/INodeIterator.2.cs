/// <summary>
/// Script-visible DOM-style node iterator whose NextNode and PreviousNode step through filtered
/// nodes relative to ReferenceNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[JsNameAttribute("NodeIterator")]
[ComAttributeTag((AttributeTag)3)]
internal interface INodeIterator : qdw, System.IDisposable {
    [JsNameAttribute("referenceNode")]
    INodeRef ReferenceNode {
        get;
    }
    /// <summary>
    /// True when the position lies just before ReferenceNode, false when it lies after it.
    /// </summary>
    [JsNameAttribute("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode {
        get;
    }
    [JsNameAttribute("nextNode")]
    INodeRef NextNode();
    [JsNameAttribute("previousNode")]
    INodeRef PreviousNode();
    [JsNameAttribute("detach")]
    void Detach();
}
