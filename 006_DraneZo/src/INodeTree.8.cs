/// <summary>
/// Tree node contract for depth, expanded and selected state, style, adding, indexing and clearing
/// child nodes, cloning, and copying from another tree.
/// </summary>
internal interface INodeTree
{
    int GetDepth();
    bool HasChildren();
    void SetExpanded(bool expanded);
    bool IsExpanded();
    void SetSelected(bool selected);
    INodeStyle GetStyle();
    void SetStyle(INodeStyle style);
    void AddNode(INode node);
    INode GetFirstNode();
    INode GetLastNode();
    INode GetNode(int index);
    void ClearNodes();
    INodeTree Clone();
    void CopyFrom(INodeTree source);
}
