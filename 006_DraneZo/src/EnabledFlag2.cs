/// <summary>
/// Holds a single boolean that IsEnabled reads and SetEnabled writes.
/// </summary>
internal sealed class EnabledFlag2 : BaseOffset
{
    bool enabled;

    internal bool IsEnabled()
    {
        bool result = enabled;
        return result;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }
}
