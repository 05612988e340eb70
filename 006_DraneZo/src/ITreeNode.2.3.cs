/// <summary>
/// A tree node with settable next and previous links and a way to add a child.
/// </summary>
internal interface ITreeNode
{
    ITreeNode GetNext();

    void SetNext(ITreeNode next);

    ITreeNode GetPrevious();

    void SetPrevious(ITreeNode previous);

    void AddChild(IVisitor child);
}
