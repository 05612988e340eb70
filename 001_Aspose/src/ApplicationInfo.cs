/// <summary>
/// Returns five label strings, each fetched from the shared string table by its own fixed key. The
/// class holds no state, so the getters can be called in any order.
/// </summary>
internal sealed class ApplicationInfo {
    public ApplicationInfo() {
    }
    internal static string GetFirstLabel() {
        return StringTable.GetString(-301236770);
    }
    internal static string GetSecondLabel() {
        return StringTable.GetString(-301236790);
    }
    internal static string GetThirdLabel() {
        return StringTable.GetString(-301371149);
    }
    internal static string GetFourthLabel() {
        return StringTable.GetString(-301370541);
    }
    internal static string GetFifthLabel() {
        return StringTable.GetString(-301236935);
    }
}
