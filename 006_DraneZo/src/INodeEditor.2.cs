/// <summary>
/// Works on IIndexedNode trees from outside the nodes. It creates nodes from IRectangleInfo bounds,
/// an int kind and a label in several combinations. It duplicates, clones and merges nodes and
/// finds parent, index and containment. It also reads and writes depth, label, rectangle values,
/// start and end, children, a first node and a last int, and replaces a start-to-end range with a
/// node.
/// </summary>
internal interface INodeEditor
{
    IIndexedNode Create(IRectangleInfo bounds);

    IIndexedNode Duplicate(IIndexedNode node);

    /// <summary>
    /// Duplicate and Clone share the same signature; any difference between them rests with the
    /// implementer.
    /// </summary>
    IIndexedNode Clone(IIndexedNode node);

    IIndexedNode CreateEmpty();

    /// <summary>
    /// CreateWith takes a collection, two rectangles and ofp options; SetValue likewise takes two
    /// rectangles while GetValue returns one.
    /// </summary>
    IIndexedNode CreateWith(IIndexedCollection items, IRectangleInfo first, IRectangleInfo second, ofp options);

    bool Contains(IIndexedNode node);

    void AddChild(IIndexedNode parent, IIndexedNode child);

    IIndexedNode Merge(IIndexedNode first, IIndexedNode second);

    IIndexedNode GetParent(IIndexedNode node);

    int GetIndex(IIndexedNode node);

    IIndexedNode Prepend(IRectangleInfo bounds, IIndexedNode node);

    /// <summary>
    /// The three kind-based overloads differ by whether bounds, a label or both accompany the int
    /// kind.
    /// </summary>
    IIndexedNode Create(int kind, IRectangleInfo bounds);

    IIndexedNode Create(int kind, IRectangleInfo bounds, string label);

    IIndexedNode Create(int kind, string label);

    int GetDepth(IIndexedNode node);

    void SetDepth(IIndexedNode node, int depth);

    string GetLabel(IIndexedNode node);

    void SetLabel(IIndexedNode node, string label);

    IRectangleInfo GetValue(IIndexedNode node);

    void SetValue(IIndexedNode node, IRectangleInfo first, IRectangleInfo second);

    int GetStart(IIndexedNode node);

    int GetEnd(IIndexedNode node);

    IIndexedNode GetChild(IIndexedNode node, int index);

    void InsertChild(IIndexedNode node, int index, IIndexedNode child);

    IIndexedNode RemoveChild(IIndexedNode node, int index);

    int GetSize(IIndexedNode node);

    IIndexedNode GetFirst(IIndexedNode node);

    void SetFirst(IIndexedNode node, IIndexedNode first);

    /// <summary>
    /// GetLast returns an int, unlike GetFirst, which returns a node.
    /// </summary>
    int GetLast(IIndexedNode node);

    void SetLast(IIndexedNode node, int last);

    void SetRange(IIndexedNode node, int start, int end, IIndexedNode value);
}
