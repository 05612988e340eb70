/*
 * Untyped twin of INodeTree in which nodes are plain objects and values are uts, so the compiler
 * cannot check that an argument is actually a node. CreateElement takes a gradient factory and a
 * BaseDescriptor, and a second Append overload is added.
 */
using System.Drawing.Imaging;


using System.Diagnostics.CodeAnalysis;

internal interface IObjectTree
{
    object CreateNode(uts value);

    object GetParent(object node);

    object GetFirstChild(object node);

    object CreateRoot();

    object CreateElement(IGradientFactory factory, uts value, uts bounds, BaseDescriptor descriptor);

    bool Contains(object node);

    void InsertBefore(object node, object sibling);

    object Append(object node, object child);

    object GetNext(object node);

    int CountChildren(object node);

    /// <summary>
    /// This Append overload puts the uts value first and the node second, the reverse of the
    /// node-and-child Append above.
    /// </summary>
    object Append(uts value, object node);

    object CreateNode(int index, uts value);

    object CreateNode(int index, uts value, string label);

    object CreateNode(int index, string label);

    int GetDepth(object node);

    void SetIndex(object node, int index);

    string GetLabel(object node);

    void SetLabel(object node, string label);

    uts GetValue(object node);

    /// <summary>
    /// Takes a position and a size, while GetValue returns a single uts.
    /// </summary>
    void SetValue(object node, uts position, uts size);

    int GetLevel(object node);

    int GetWeight(object node);

    object GetAt(object node, int index);

    void InsertAt(object node, int index, object value);

    object RemoveAt(object node, int index);

    int GetOrder(object node);

    object GetSibling(object node);

    void AppendRange(object node, object nodes);

    int GetFlags(object node);

    void SetFlags(object node, int value);

    void ReplaceRange(object node, int index, int count, object replacement);
}
