/// <summary>
/// Two feature checks, both of which always return false.
/// </summary>
internal static class FeatureFlags5
{
    internal static bool IsLegacyMode()
    {
        return false;
    }

    internal static bool IsCompactMode()
    {
        return false;
    }
}
