/// <summary>
/// Converts ContentItem.ItemKind values to and from names held in the string table. ToName and
/// TryParse use the same entries for the first three kinds. Fourth has no name going out (null) but
/// is still recognised on parsing. On failure, parsing reports false and sets kind to First.
/// </summary>
internal static class KindConverter {
    /// <summary>
    /// Any value other than the four listed throws ArgumentException.
    /// </summary>
    public static string ToName(ContentItem.ItemKind kind) {
        switch (kind) {
        case ContentItem.ItemKind.First:
            return StringTable2.GetString(936656227);
        case ContentItem.ItemKind.Second:
            return StringTable2.GetString(936504473);
        case ContentItem.ItemKind.Third:
            return StringTable2.GetString(936556692);
        case ContentItem.ItemKind.Fourth:
            // Fourth maps to null, so passing ToName's output back to TryParse does not recover
            // Fourth.
            return null;
        default:
            throw new System.ArgumentException(StringTable2.GetString(936403442));
        }
    }
    /// <summary>
    /// Exact, case-sensitive comparison against each table entry in turn.
    /// </summary>
    public static bool TryParse(string text, out ContentItem.ItemKind kind) {
        if (text == StringTable2.GetString(936656227)) {
            kind = ContentItem.ItemKind.First;
            return true;
        }
        if (text == StringTable2.GetString(936504473)) {
            kind = ContentItem.ItemKind.Second;
            return true;
        }
        if (text == StringTable2.GetString(936556692)) {
            kind = ContentItem.ItemKind.Third;
            return true;
        }
        if (text == StringTable2.GetString(936696122)) {
            kind = ContentItem.ItemKind.Fourth;
            return true;
        }
        kind = ContentItem.ItemKind.First;
        return false;
    }
    public static bool TryParseIgnoreCase(string text, out ContentItem.ItemKind kind) {
        // Calling ToLower on a null text throws before any comparison is made.
        string lower = text.ToLower();
        if (lower == StringTable2.GetString(936656227)) {
            kind = ContentItem.ItemKind.First;
            return true;
        }
        if (lower == StringTable2.GetString(936504473)) {
            kind = ContentItem.ItemKind.Second;
            return true;
        }
        // Third is matched against a different entry here than in TryParse and ToName.
        if (lower == StringTable2.GetString(936556710)) {
            kind = ContentItem.ItemKind.Third;
            return true;
        }
        if (lower == StringTable2.GetString(936696122)) {
            kind = ContentItem.ItemKind.Fourth;
            return true;
        }
        kind = ContentItem.ItemKind.First;
        return false;
    }
}
