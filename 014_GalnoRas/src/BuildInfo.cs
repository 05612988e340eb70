/// <summary>
/// Builds a display string from the current build source's product name and version, and keeps a
/// process-wide test-mode flag that can only be turned on.
/// </summary>
internal sealed class BuildInfo
{
    private static bool gTestMode;

    public static string GetBuildString()
    {
        BuildSource source = BuildSource.GetCurrent();
        // If GetCurrent returns null, both calls yield null, and string concatenation treats null
        // as empty, so only the separator string is left.
        return source?.GetProductName() + ResourceStrings.GetString(1061110911) + source?.GetVersion();
    }

    internal static void EnableTestMode()
    {
        gTestMode = true;
    }

    internal static bool IsTestMode()
    {
        return gTestMode;
    }
}
