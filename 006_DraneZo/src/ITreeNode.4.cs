/// <summary>
/// Tree node with settable parent and next links that accepts an IStyleVisitor.
/// </summary>
internal interface ITreeNode
{
    ITreeNode GetParent();
    void SetParent(ITreeNode parent);
    ITreeNode GetNext();
    void SetNext(ITreeNode next);
    void Accept(IStyleVisitor visitor);
}
