/// <summary>
/// Holds a single byte of flags that can be read and set, and can clone itself.
/// </summary>
internal interface IFlagHolder
{
    byte GetFlags();
    void SetFlags(byte flags);
    IFlagHolder Clone();
}
