/// <summary>
/// String tests for parsing: the pair checks need exactly two characters, and the word checks
/// compare against fixed table strings. None of the methods accept a null value.
/// </summary>
internal static class StringChecks {
    public static bool IsLetterPair(string value) {
        // Any length other than 2 fails before CharRules is consulted.
        if (value.Length != 2) {
            return false;
        }
        return CharRules.dgqy(value[0], value[1]);
    }
    public static bool IsDigitPair(string value) {
        if (value.Length != 2) {
            return false;
        }
        return CharRules.dgra(value[0], value[1]);
    }
    public static bool IsKnownFlag(string value) {
        // string.Equals here is ordinal and case-sensitive, so a differently cased word does not
        // match any of the three entries.
        return value.Equals(StringTable.bbaj(1815084439))
            || value.Equals(StringTable.bbaj(1814717297))
            || value.Equals(StringTable.bbaj(1814717255));
    }
    public static bool IsReservedWord(string value) {
        // Same exact, case-sensitive comparison as IsKnownFlag, against seven table strings.
        return value.Equals(StringTable.bbaj(1815080072))
            || value.Equals(StringTable.bbaj(1814717261))
            || value.Equals(StringTable.bbaj(1814717264))
            || value.Equals(StringTable.bbaj(1814717223))
            || value.Equals(StringTable.bbaj(1814717226))
            || value.Equals(StringTable.bbaj(1814717233))
            || value.Equals(StringTable.bbaj(1814717186));
    }
    /// <summary>
    /// Ordinal, case-insensitive membership test that stops at the first match. An empty array
    /// returns false, and a null array throws.
    /// </summary>
    public static bool ContainsIgnoreCase(string value, string[] candidates) {
        foreach (string candidate in candidates) {
            if (value.Equals(candidate, System.StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
        }
        return false;
    }
}
