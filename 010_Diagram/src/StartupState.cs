/// <summary>
/// Holds a private process-wide flag that only MarkInitialized sets. Nothing resets it, so once set
/// it stays true. The class also provides a fixed string-table label.
/// </summary>
internal sealed class StartupState {
    private static bool initialized;

    public static string GetLabel() {
        return StringTable.GetString2(-231295456);
    }

    internal static void MarkInitialized() {
        StartupState.initialized = true;
    }

    internal static bool IsInitialized() {
        return StartupState.initialized;
    }
}
