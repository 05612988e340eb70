/// <summary>
/// Declares get and set pairs for hidden, locked and read-only flags.
/// </summary>
internal interface IFlagHolder2
{
    bool IsHidden();
    void SetHidden(bool hidden);
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsReadOnly();
    void SetReadOnly(bool readOnly);
}
