/// <summary>
/// Defines a tree node with a first child, a settable next sibling and a marked flag.
/// </summary>
internal interface ITreeNode : IBufferHolder
{
    ITreeNode GetFirstChild();
    ITreeNode GetNextSibling();
    void SetNextSibling(ITreeNode sibling);
    bool IsMarked();
    void SetMarked(bool marked);
}
