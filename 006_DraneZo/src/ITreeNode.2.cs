/// <summary>
/// Node with a single settable parent link and a single settable child link, which can also attach
/// an element visitor.
/// </summary>
internal interface ITreeNode
{
    ITreeNode GetParent();
    void SetParent(ITreeNode parent);
    ITreeNode GetChild();
    void SetChild(ITreeNode child);
    void Attach(IElementVisitor visitor);
}
