/// <summary>
/// Holds one boolean, read and written through GetFlag and SetFlag, defaulting to false.
/// </summary>
internal struct FlagState
{
    internal static readonly FlagState Instance;

    private bool flag;

    internal bool GetFlag()
    {
        return flag;
    }

    internal void SetFlag(bool value)
    {
        flag = value;
    }
}
