/*
 * Tree operations over IListNode values that carry IFrame data. They create roots, nodes and
 * elements, walk from a node to its parent, first child, next item or sibling, and edit children
 * by index or by range. Nodes also carry a label, int flags and numeric depth, level, weight and
 * order. IObjectTree declares the same operations over untyped objects holding uts values.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal interface INodeTree
{
    IListNode CreateNode(IFrame frame);

    IListNode GetParent(IListNode node);

    IListNode GetFirstChild(IListNode node);

    IListNode CreateRoot();

    IListNode CreateElement(IPageAccessor accessor, IFrame frame, IFrame bounds, sto style);

    bool Contains(IListNode node);

    void InsertBefore(IListNode node, IListNode sibling);

    IListNode Append(IListNode node, IListNode child);

    IListNode GetNext(IListNode node);

    int CountChildren(IListNode node);

    IListNode FindChild(IFrame frame, IListNode node);

    IListNode CreateNode(int index, IFrame frame);

    IListNode CreateNode(int index, IFrame frame, string label);

    IListNode CreateNode(int index, string label);

    int GetDepth(IListNode node);

    void SetIndex(IListNode node, int index);

    string GetLabel(IListNode node);

    void SetLabel(IListNode node, string label);

    IFrame GetValue(IListNode node);

    /// <summary>
    /// Takes two frames, a position and a size, whereas GetValue returns a single frame.
    /// </summary>
    void SetValue(IListNode node, IFrame position, IFrame size);

    int GetLevel(IListNode node);

    int GetWeight(IListNode node);

    IListNode GetAt(IListNode node, int index);

    void InsertAt(IListNode node, int index, IListNode value);

    IListNode RemoveAt(IListNode node, int index);

    int GetOrder(IListNode node);

    IListNode GetSibling(IListNode node);

    void AppendRange(IListNode node, IListNode nodes);

    int GetFlags(IListNode node);

    void SetFlags(IListNode node, int value);

    void ReplaceRange(IListNode node, int index, int count, IListNode replacement);
}
