/// <summary>
/// Tree node with parent, first child, append, removal and visitor acceptance.
/// </summary>
internal interface ITreeNode
{
    ITreeNode GetParent();

    void AppendChild(ITreeNode child);

    ITreeNode GetFirstChild();

    void RemoveChild(ITreeNode child);

    void Accept(ITreeVisitor visitor);
}
