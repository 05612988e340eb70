/// <summary>
/// Tree node with settable parent and next links, and an Accept method that takes an IRuleAdder.
/// </summary>
internal interface ITreeNode3
{
    ITreeNode3 GetParent();
    void SetParent(ITreeNode3 p0);
    ITreeNode3 GetNext();
    void SetNext(ITreeNode3 p0);
    void Accept(IRuleAdder p0);
}
