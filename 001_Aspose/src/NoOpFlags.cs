/// <summary>
/// Holds a single check, IsDisabled, which always returns false.
/// </summary>
internal static class NoOpFlags
{
    internal static bool IsDisabled()
    {
        return false;
    }
}
