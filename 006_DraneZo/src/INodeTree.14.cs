/*
 * Tree node with parent and child links, state flags and traversal: children can be added, removed
 * or replaced as a list, a node can detach itself, and it reports depth, index, child count and
 * states such as visible, dirty or locked. Collect gathers Group results for a marker and level.
 */
using System.Collections.Generic;
internal interface INodeTree : FaceOptions
{
    void AddChild(INodeTree child);
    INodeTree GetParent();
    void Detach();
    Buffer2 GetLayout();
    bool IsEmpty();
    void SetEmpty(bool empty);
    Anchor Swap(Anchor anchor);
    void SetAnchor(Anchor anchor);
    int GetDepth();
    int GetIndex();
    bool IsRoot();
    bool IsLeaf();
    void Traverse(IBatchSource<Frame> source, Marker marker);
    bool HasFlag(int flag);
    List<INodeTree> GetChildren();
    bool HasParent();
    void RemoveChild(INodeTree child);
    void SetChildren(List<INodeTree> children);
    List<Group> Collect(Marker marker, int level);
    List<Group> Filter(List<Group> groups, int level);
    int GetChildCount();
    int GetPriority();
    bool IsVisible();
    bool IsExpanded();
    bool IsSelected();
    ObjectPath GetPath();
    Frame Resolve(Frame frame);
    void Invalidate();
    bool IsDirty();
    bool IsLocked();
    bool IsReadOnly();
    /// <summary>
    /// Wider Collect overload that also takes an explicit node stack, a Frame and the root node.
    /// </summary>
    List<Group> Collect(Marker marker, int level, System.Collections.Generic.Stack<INodeTree> stack, Frame frame, INodeTree root);
}
