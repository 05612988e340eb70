/// <summary>
/// A single boolean flag that callers read and replace with get and set.
/// </summary>
internal interface IToggleable
{
    bool GetFlag();

    void SetFlag(bool p0);
}
