/// <summary>
/// Node that holds a boolean flag and a settable link to the next flag node.
/// </summary>
internal interface IFlagNode
{
    void SetFlag(bool value);
    bool GetFlag();
    IFlagNode GetFlagNext();
    void SetFlagNext(IFlagNode next);
}
