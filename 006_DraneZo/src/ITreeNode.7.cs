/// <summary>
/// Tree node with parent and child access, child addition and an expanded flag.
/// </summary>
internal interface ITreeNode : INodeBase
{
    ITreeNode GetParent();

    ITreeNode GetChild();

    void AddChild(ITreeNode p0);

    bool IsExpanded();

    void SetExpanded(bool p0);
}
