/// <summary>
/// Tree node contract: children, parent list, attributes, root, leaf and hidden checks, first and
/// last child, insertion before a reference, node search and removal.
/// </summary>
internal interface ITreeNode : global::IListNode, global::IPdfObject, global::IKeyedSource
{
    global::ITreeNode[] GetChildren();
    global::INodeList3 GetParent2();
    global::wmh[] GetAttributes();
    bool IsRoot();
    bool IsLeaf();
    bool IsHidden();
    global::ITreeNode GetFirstChild();
    global::ITreeNode GetLastChild();
    void InsertBefore(global::IPdfObject node, global::IPdfObject reference);
    global::System.Collections.Generic.List<global::wmh> FindNodes(global::IPdfObject node);
    void RemoveChild(global::IPdfObject node);
}
