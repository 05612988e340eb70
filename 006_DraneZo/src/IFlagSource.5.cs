/// <summary>
/// dnl extension with a boolean flag getter, setter and reset.
/// </summary>
internal interface IFlagSource : dnl
{
    void SetFlag(bool value);
    bool GetFlag();
    void ResetFlags();
}
