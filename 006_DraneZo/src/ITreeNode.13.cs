/// <summary>
/// A tree node with an expanded flag and a parent that can be set.
/// </summary>
internal interface ITreeNode
{
    void SetExpanded(bool expanded);

    bool IsExpanded();

    ITreeNode GetParent();

    void SetParent(ITreeNode parent);
}
