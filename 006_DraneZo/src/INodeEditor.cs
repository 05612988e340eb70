/// <summary>
/// Edits INodeTree nodes through methods that take the node as an argument. Children can be added
/// with a style, an index, a label or a combination of these, inserted relative to a given node, or
/// built from a table. Per-node accessors cover depth, label, value, height, weight, ordinal and
/// children by index. Navigation covers the previous and next nodes, the first child, the last
/// sibling and the root. Nodes can also be joined, swapped and checked for membership, and a range
/// of children can be replaced.
/// </summary>
internal interface INodeEditor
{
    INodeTree AddChild(ITextStyle style);
    INodeTree GetPrevious(INodeTree node);
    INodeTree GetNext(INodeTree node);
    INodeTree GetRoot();
    INodeTree BuildNode(ITableModel table, ITextStyle first, ITextStyle second, svo options);
    bool Contains(INodeTree node);
    void AddNode(INodeTree parent, INodeTree child);
    INodeTree Join(INodeTree first, INodeTree second);
    INodeTree GetFirstChild(INodeTree node);
    int GetIndexOf(INodeTree node);
    INodeTree InsertChild(ITextStyle style, INodeTree node);
    INodeTree AddChild(int index, ITextStyle style);
    INodeTree AddChild(int index, ITextStyle style, string label);
    INodeTree AddChild(int index, string label);
    int GetDepthOf(INodeTree node);
    void SetDepthOf(INodeTree node, int depth);
    string GetLabelOf(INodeTree node);
    void SetLabelOf(INodeTree node, string label);
    ITextStyle GetValueOf(INodeTree node);
    void SetValuesOf(INodeTree node, ITextStyle first, ITextStyle second);
    int GetHeightOf(INodeTree node);
    int GetWeightOf(INodeTree node);
    INodeTree GetChildAt(INodeTree node, int index);
    void SetChildAt(INodeTree node, int index, INodeTree child);
    INodeTree RemoveChildAt(INodeTree node, int index);
    int GetSiblingCount(INodeTree node);
    INodeTree GetLastSibling(INodeTree node);
    void Swap(INodeTree first, INodeTree second);
    int GetOrdinal(INodeTree node);
    void SetOrdinal(INodeTree node, int ordinal);
    void ReplaceRange(INodeTree node, int index, int count, INodeTree replacement);
}
