/// <summary>
/// Gathers the operations on IListNode2 trees in one interface. Nodes can be created from
/// IDocumentOptions, from text or as links, walked by parent, index, level, depth and offset, and
/// edited by child position or range. Every node is passed in explicitly, so callers must keep
/// their own references to the nodes they work on.
/// </summary>
internal interface INodeOps
{
    IListNode2 CreateNode(IDocumentOptions options);

    IListNode2 Copy(IListNode2 node);

    IListNode2 Resolve(IListNode2 node);

    IListNode2 Root();

    /// <summary>
    /// Builds a link from a source, two option sets and a kind.
    /// </summary>
    IListNode2 CreateLink(btv source, IDocumentOptions first, IDocumentOptions second, ama kind);

    bool IsEmpty(IListNode2 node);

    void Replace(IListNode2 node, IListNode2 replacement);

    IListNode2 Merge(IListNode2 first, IListNode2 second);

    IListNode2 Unwrap(IListNode2 node);

    int CountChildren(IListNode2 node);

    IListNode2 Insert(IDocumentOptions options, IListNode2 node);

    /// <summary>
    /// The index-first creators place a new node, a named node or a text node at a given position.
    /// </summary>
    IListNode2 CreateNodeAt(int index, IDocumentOptions options);

    IListNode2 CreateNamedNodeAt(int index, IDocumentOptions options, string name);

    IListNode2 CreateTextNode(int index, string text);

    int IndexOf(IListNode2 node);

    void SetIndex(IListNode2 node, int index);

    string GetText(IListNode2 node);

    void SetText(IListNode2 node, string text);

    IDocumentOptions GetValue(IListNode2 node);

    /// <summary>
    /// Receives both the old and the new value for the node.
    /// </summary>
    void SetValue(IListNode2 node, IDocumentOptions oldValue, IDocumentOptions newValue);

    int GetLevel(IListNode2 node);

    int GetSize(IListNode2 node);

    /// <summary>
    /// GetAt, SetAt and RemoveAt address a child by integer index, and RemoveAt hands back a node.
    /// </summary>
    IListNode2 GetAt(IListNode2 node, int index);

    void SetAt(IListNode2 node, int index, IListNode2 child);

    IListNode2 RemoveAt(IListNode2 node, int index);

    int GetOffset(IListNode2 node);

    IListNode2 GetParentNode(IListNode2 node);

    void Link(IListNode2 first, IListNode2 second);

    int GetDepth(IListNode2 node);

    void Resize(IListNode2 node, int size);

    /// <summary>
    /// Replaces count children starting at start with the replacement node.
    /// </summary>
    void ReplaceRange(IListNode2 node, int start, int count, IListNode2 replacement);
}
