/// <summary>
/// Chainable node contract that sets fill, stroke or border, or resets; each call returns INodeKind
/// so calls can be chained.
/// </summary>
internal interface INodeKind : global::INodeTree
{
    global::INodeKind SetFill(global::INamedNode fill);
    global::INodeKind Reset();
    global::INodeKind SetStroke(global::INamedNode stroke);
    global::INodeKind SetBorder(global::INamedNode border, global::IAttributeMap3 attributes);
}
