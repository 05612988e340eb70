/// <summary>
/// Tree node contract covering parent links, children and siblings, depth, level and index,
/// visibility, selection, locking and expansion flags, validity and invalidation. Collect, Filter
/// and CollectPath gather IResourceSet lists down to a depth, and CollectPath also takes a stack of
/// nodes, a key and an origin node. Find maps one NodeKey to another, and Traverse works through an
/// IValueHolder2 under a TraversalContext.
/// </summary>
internal interface INodeTree2 : MetricKey
{
    void SetParent(INodeTree2 parent);
    INodeTree2 GetParent();
    void Detach();
    NodeHandle GetTransform();
    bool IsLeaf();
    void SetLeaf(bool leaf);
    ChildNode AddChild(ChildNode child);
    void RemoveChild(ChildNode child);
    int GetDepth();
    int GetChildCount();
    bool IsRoot();
    bool IsVisible();
    void Traverse(IValueHolder2<NodeKey> holder, TraversalContext context);
    bool HasChildAt(int index);
    System.Collections.Generic.List<INodeTree2> GetChildren();
    bool IsExpanded();
    void AddSibling(INodeTree2 sibling);
    void SetChildren(System.Collections.Generic.List<INodeTree2> children);
    System.Collections.Generic.List<IResourceSet> Collect(TraversalContext context, int depth);
    System.Collections.Generic.List<IResourceSet> Filter(System.Collections.Generic.List<IResourceSet> items, int depth);
    int GetIndex();
    int GetLevel();
    bool IsSelected();
    bool IsHidden();
    bool IsLocked();
    IRegion GetRegion();
    NodeKey Find(NodeKey key);
    void Invalidate();
    bool IsValid();
    bool IsAttached();
    bool IsEmptyNode();
    System.Collections.Generic.List<IResourceSet> CollectPath(TraversalContext context, int depth, System.Collections.Generic.Stack<INodeTree2> path, NodeKey key, INodeTree2 origin);
}
