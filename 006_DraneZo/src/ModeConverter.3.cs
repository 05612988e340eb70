/// <summary>
/// Converts DisplayMode values to and from names held in the string table. All four modes use the
/// same entry in each direction, so ToName output parses back to the same mode. Values outside the
/// four throw, and parse failures return false with mode set to First.
/// </summary>
internal static class ModeConverter {
    public static string ToName(DisplayMode mode) {
        switch (mode) {
        case DisplayMode.First:
            return StringTable2.GetString(936663617);
        case DisplayMode.Second:
            return StringTable2.GetString(936378589);
        case DisplayMode.Third:
            return StringTable2.GetString(936386549);
        case DisplayMode.Fourth:
            return StringTable2.GetString(936565164);
        default:
            // An undefined DisplayMode value, e.g. one cast from an int, ends here.
            throw new System.ArgumentException(StringTable2.GetString(936403442));
        }
    }
    /// <summary>
    /// Exact, case-sensitive match, with the first entry that matches winning.
    /// </summary>
    public static bool TryParse(string text, out DisplayMode mode) {
        if (text == StringTable2.GetString(936663617)) {
            mode = DisplayMode.First;
            return true;
        }
        if (text == StringTable2.GetString(936378589)) {
            mode = DisplayMode.Second;
            return true;
        }
        if (text == StringTable2.GetString(936386549)) {
            mode = DisplayMode.Third;
            return true;
        }
        if (text == StringTable2.GetString(936565164)) {
            mode = DisplayMode.Fourth;
            return true;
        }
        mode = DisplayMode.First;
        return false;
    }
    public static bool TryParseIgnoreCase(string text, out DisplayMode mode) {
        // A null text throws on ToLower. After lowering, a match happens only when the table entry
        // equals the lowercased input.
        string lower = text.ToLower();
        if (lower == StringTable2.GetString(936663617)) {
            mode = DisplayMode.First;
            return true;
        }
        if (lower == StringTable2.GetString(936378589)) {
            mode = DisplayMode.Second;
            return true;
        }
        if (lower == StringTable2.GetString(936386549)) {
            mode = DisplayMode.Third;
            return true;
        }
        if (lower == StringTable2.GetString(936565164)) {
            mode = DisplayMode.Fourth;
            return true;
        }
        mode = DisplayMode.First;
        return false;
    }
}
