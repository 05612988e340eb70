/// <summary>
/// Singly linked flag node that holds a boolean flag and a settable next link.
/// </summary>
internal interface ILinkedFlag
{
    void SetFlag(bool flag);
    bool IsFlagged();
    ILinkedFlag GetNext();
    void SetNext(ILinkedFlag next);
}
