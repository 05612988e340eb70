/// <summary>
/// Flag tested with IsSet and restored with Reset.
/// </summary>
internal interface IToggle2
{
    bool IsSet();
    void Reset();
}
