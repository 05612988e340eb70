/// <summary>
/// Gets and sets a boolean flag, and can Clone itself or CopyFrom another IFlagged.
/// </summary>
internal interface IFlagged
{
    void SetFlag(bool flag);
    bool GetFlag();
    IFlagged Clone();
    void CopyFrom(IFlagged other);
}
