/// <summary>
/// Read-only source of enabled, hidden, locked and read-only flags, plus a tag, a name and a data
/// stream.
/// </summary>
internal interface IFlagSource
{
    bool IsEnabled();
    bool IsHidden();
    bool IsLocked();
    bool IsReadOnly();
    object Tag();
    string Name();
    System.IO.Stream Data();
}
