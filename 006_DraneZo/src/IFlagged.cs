/// <summary>
/// Reports whether one boolean is set and lets callers set it.
/// </summary>
internal interface IFlagged
{
    bool IsSet();

    void SetValue(bool value);
}
