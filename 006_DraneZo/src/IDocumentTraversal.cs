/// <summary>
/// Script-visible factories for node iterators and tree walkers rooted at a node, mirroring the DOM
/// traversal methods; later overloads add optional arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DispIdAttribute]
[ComAttributeTag((AttributeTag)3)]
internal interface IDocumentTraversal {
    [JsNameAttribute("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeRef root);
    /// <summary>
    /// whatToShow is the DOM bitmask of node types to visit.
    /// </summary>
    [JsNameAttribute("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeRef root, long whatToShow);
    /// <summary>
    /// The filter then accepts or rejects nodes that pass whatToShow.
    /// </summary>
    [JsNameAttribute("createNodeIterator")]
    INodeIterator CreateNodeIterator(INodeRef root, long whatToShow, INodeFilter filter);
    [JsNameAttribute("createTreeWalker")]
    aajd CreateTreeWalker(INodeRef root);
    [JsNameAttribute("createTreeWalker")]
    aajd CreateTreeWalker(INodeRef root, long whatToShow);
    [JsNameAttribute("createTreeWalker")]
    aajd CreateTreeWalker(INodeRef root, long whatToShow, INodeFilter filter);
}
