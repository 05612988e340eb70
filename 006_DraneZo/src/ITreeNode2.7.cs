/// <summary>
/// Tree node with a parent link, a boolean flag and AddChild.
/// </summary>
internal interface ITreeNode2
{
    void SetFlag(bool arg0);

    bool GetFlag();

    ITreeNode2 GetParent();

    void AddChild(ITreeNode2 arg0);
}
