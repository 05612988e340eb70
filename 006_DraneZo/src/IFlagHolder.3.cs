/// <summary>
/// Reads and writes a single boolean flag.
/// </summary>
internal interface IFlagHolder
{
    bool GetFlag();

    void SetFlag(bool value);
}
