/// <summary>
/// Maps string-table tokens to LogicalOperator, FileTimeKind and ComparisonOperator2 values and
/// back, and formats ValueFlag. Each Parse method compares the text with the same table entries
/// that its Format counterpart returns, so a formatted value parses back to itself. Unmatched text
/// falls back to a default value instead of throwing.
/// </summary>
internal sealed class EnumConverter {
    public EnumConverter() {
    }
    internal static LogicalOperator ParseOperator(string text, bool ignoreCase) {
        // Upper-casing only helps if the stored operator tokens are upper case; without ignoreCase
        // the text must match them exactly.
        if (ignoreCase) {
            text = text.ToUpper();
        }
        if (text == StringTable2.fmp(1901447401)) {
            return LogicalOperator.AND;
        }
        if (text == StringTable2.fmp(1901567801)) {
            return LogicalOperator.NONE;
        }
        if (text == StringTable2.fmp(1901447315)) {
            return LogicalOperator.OR;
        }
        if (text == StringTable2.fmp(1901447322)) {
            return LogicalOperator.XOR;
        }
        // Unknown text yields NONE, which is the same result as the NONE token itself.
        return LogicalOperator.NONE;
    }
    internal static string FormatOperator(LogicalOperator value) {
        switch (value) {
        case LogicalOperator.AND:
            return StringTable2.fmp(1901447401);
        case LogicalOperator.NONE:
            return StringTable2.fmp(1901567801);
        case LogicalOperator.OR:
            return StringTable2.fmp(1901447315);
        case LogicalOperator.XOR:
            return StringTable2.fmp(1901447322);
        default:
            return StringTable2.fmp(1901567801);
        }
    }
    /// <summary>
    /// Only ValueFlag.Enabled gets the first token; every other value gets the second.
    /// </summary>
    internal static string FormatFlag(ValueFlag value) {
        if (value == ValueFlag.Enabled) {
            return StringTable2.fmp(1901447300);
        }
        return StringTable2.fmp(1901553925);
    }
    internal static FileTimeKind ParseTimeKind(string text, bool ignoreCase) {
        // Here the text is lower-cased, unlike ParseOperator, which upper-cases it.
        if (ignoreCase) {
            text = text.ToLower();
        }
        if (text == StringTable2.fmp(1901447069)) {
            return FileTimeKind.atime;
        }
        if (text == StringTable2.fmp(1901447049)) {
            return FileTimeKind.ctime;
        }
        if (text == StringTable2.fmp(1901447093)) {
            return FileTimeKind.mtime;
        }
        // Unmatched text yields atime, so a misspelt token cannot be told apart from the atime
        // token.
        return FileTimeKind.atime;
    }
    internal static string FormatTimeKind(FileTimeKind value) {
        switch (value) {
        case FileTimeKind.atime:
            return StringTable2.fmp(1901447069);
        case FileTimeKind.ctime:
            return StringTable2.fmp(1901447049);
        case FileTimeKind.mtime:
            return StringTable2.fmp(1901447093);
        default:
            return StringTable2.fmp(1901447069);
        }
    }
    /// <summary>
    /// Matching is exact and case-sensitive, and this method has no ignoreCase option.
    /// </summary>
    internal static ComparisonOperator2 ParseComparison(string text) {
        if (text == StringTable2.fmp(1901556998)) {
            return ComparisonOperator2.GreaterThan;
        }
        if (text == StringTable2.fmp(1901557049)) {
            return ComparisonOperator2.GreaterThanOrEqualTo;
        }
        if (text == StringTable2.fmp(1901557022)) {
            return ComparisonOperator2.LesserThan;
        }
        if (text == StringTable2.fmp(1901557006)) {
            return ComparisonOperator2.LesserThanOrEqualTo;
        }
        if (text == StringTable2.fmp(1901557014)) {
            return ComparisonOperator2.EqualTo;
        }
        if (text == StringTable2.fmp(1901447346)) {
            return ComparisonOperator2.NotEqualTo;
        }
        // Unmatched text yields NotEqualTo, the same result as the NotEqualTo token.
        return ComparisonOperator2.NotEqualTo;
    }
}
