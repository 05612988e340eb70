/// <summary>
/// Tree node with settable parent and sibling links that accepts visitors.
/// </summary>
internal interface ITreeNode
{
    ITreeNode GetParent();

    void SetParent(ITreeNode parent);

    ITreeNode GetSibling();

    void SetSibling(ITreeNode sibling);

    void Accept(INodeVisitor visitor);
}
