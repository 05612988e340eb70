/// <summary>
/// Converts TagKinds.TagKind values to and from snake-case names. KindToString maps the six named
/// kinds to their strings, returns null for None, and throws ArgumentException for any other value.
/// TryParseKind matches exact strings case-sensitively, and a value equal to what
/// StringTable5.Lookup returns for its fixed key parses as None. Any other input, null included,
/// returns false with kind set to Spacer, so callers must check the return value, not the out
/// value. TryParseKindIgnoreCase lowercases with the current culture before the same matching, and
/// calls ToLower directly on its argument, so null throws NullReferenceException.
/// KindToString(ColumnBreak) gives "column_break", which both parsers turn back into ColumnBreak.
/// </summary>
internal static class KindConverter5
{
    public static string KindToString(TagKinds.TagKind kind)
    {
        switch (kind) {
            case TagKinds.TagKind.Spacer:
                return "spacer";
            case TagKinds.TagKind.ColumnBreak:
                return "column_break";
            case TagKinds.TagKind.ThematicBreak:
                return "thematic_break";
            case TagKinds.TagKind.DiscontinuedChangesBar:
                return "discontinued_changes_bar";
            case TagKinds.TagKind.DiscontinuedText:
                return "discontinued_text";
            case TagKinds.TagKind.InsertionStart:
                return "insertion_start";
            case TagKinds.TagKind.None:
                return null;
        }

        throw new System.ArgumentException("Unreachable!");
    }

    public static bool TryParseKind(string value, out TagKinds.TagKind kind)
    {
        switch (value) {
            case "spacer":
                kind = TagKinds.TagKind.Spacer;
                return true;

            case "column_break":
                kind = TagKinds.TagKind.ColumnBreak;
                return true;

            case "thematic_break":
                kind = TagKinds.TagKind.ThematicBreak;
                return true;
            case "discontinued_changes_bar":
                kind = TagKinds.TagKind.DiscontinuedChangesBar;
                return true;
            case "discontinued_text":
                kind = TagKinds.TagKind.DiscontinuedText;
                return true;
            case "insertion_start":
                kind = TagKinds.TagKind.InsertionStart;
                return true;
        }
        if (value != null && value == StringTable5.Lookup(-844714411)) {
            kind = TagKinds.TagKind.None;
            return true;
        }
        kind = TagKinds.TagKind.Spacer;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string value, out TagKinds.TagKind kind)
    {
        string lower = value.ToLower();
        switch (lower) {
            case "spacer":
                kind = TagKinds.TagKind.Spacer;
                return true;

            case "column_break":
                kind = TagKinds.TagKind.ColumnBreak;
                return true;

            case "thematic_break":
                kind = TagKinds.TagKind.ThematicBreak;
                return true;
            case "discontinued_changes_bar":
                kind = TagKinds.TagKind.DiscontinuedChangesBar;
                return true;
            case "discontinued_text":
                kind = TagKinds.TagKind.DiscontinuedText;
                return true;
            case "insertion_start":
                kind = TagKinds.TagKind.InsertionStart;
                return true;
        }
        if (lower != null && lower == StringTable5.Lookup(-844714411)) {
            kind = TagKinds.TagKind.None;
            return true;
        }
        kind = TagKinds.TagKind.Spacer;
        return false;
    }
}
