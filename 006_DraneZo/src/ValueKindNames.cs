/*
 * Maps ValueKind members to decoded name strings and back again. ToKindName gives each named kind
 * its string, gives null for NotSet and throws for anything else. TryParseKind compares the input
 * exactly against strings in a fixed order. TryParseKindIgnoreCase lowercases the input first and,
 * for the Dark kinds and LightGray, compares against its own set of strings.
 */
using ValueKind = EnumPropertyProvider.ValueKind;

internal static class ValueKindNames
{
    /// <summary>
    /// Sixteen color kinds plus None map to strings; NotSet maps to null, so callers must handle a
    /// null result.
    /// </summary>
    public static string ToKindName(ValueKind kind)
    {
        switch (kind)
        {
            case ValueKind.Black:
                return StringDecoder2.GetString(1580718449);
            case ValueKind.Blue:
                return StringDecoder2.GetString(1580718341);
            case ValueKind.Cyan:
                return StringDecoder2.GetString(1580682334);
            case ValueKind.Green:
                return StringDecoder2.GetString(1580682037);
            case ValueKind.Magenta:
                return StringDecoder2.GetString(1580682886);
            case ValueKind.Red:
                return StringDecoder2.GetString(1580718384);
            case ValueKind.Yellow:
                return StringDecoder2.GetString(1580718538);
            case ValueKind.White:
                return StringDecoder2.GetString(1580718553);
            case ValueKind.DarkBlue:
                return StringDecoder2.GetString(1580296446);
            case ValueKind.DarkCyan:
                return StringDecoder2.GetString(1580296335);
            case ValueKind.DarkGreen:
                return StringDecoder2.GetString(1580296348);
            case ValueKind.DarkMagenta:
                return StringDecoder2.GetString(1580296364);
            case ValueKind.DarkRed:
                return StringDecoder2.GetString(1580296382);
            case ValueKind.DarkYellow:
                return StringDecoder2.GetString(1580297036);
            case ValueKind.DarkGray:
                return StringDecoder2.GetString(1580297055);
            case ValueKind.LightGray:
                return StringDecoder2.GetString(1580297068);
            case ValueKind.None:
                return StringDecoder2.GetString(1580699529);
            case ValueKind.NotSet:
                return null;
            // A value outside the listed members, such as an integer cast to ValueKind that the
            // enum does not define, ends in ArgumentException.
            default:
                throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }


    /// <summary>
    /// Uses ordinal, case-sensitive string equality in a fixed order, and the first match wins.
    /// </summary>
    public static bool TryParseKind(string text, out ValueKind kind)
    {
        if (text == StringDecoder2.GetString(1580718449)) { kind = ValueKind.Black; return true; }
        if (text == StringDecoder2.GetString(1580718341)) { kind = ValueKind.Blue; return true; }
        if (text == StringDecoder2.GetString(1580682334)) { kind = ValueKind.Cyan; return true; }
        if (text == StringDecoder2.GetString(1580682037)) { kind = ValueKind.Green; return true; }
        if (text == StringDecoder2.GetString(1580682886)) { kind = ValueKind.Magenta; return true; }
        if (text == StringDecoder2.GetString(1580718384)) { kind = ValueKind.Red; return true; }
        if (text == StringDecoder2.GetString(1580718538)) { kind = ValueKind.Yellow; return true; }
        if (text == StringDecoder2.GetString(1580718553)) { kind = ValueKind.White; return true; }
        if (text == StringDecoder2.GetString(1580296446)) { kind = ValueKind.DarkBlue; return true; }
        if (text == StringDecoder2.GetString(1580296335)) { kind = ValueKind.DarkCyan; return true; }
        if (text == StringDecoder2.GetString(1580296348)) { kind = ValueKind.DarkGreen; return true; }
        if (text == StringDecoder2.GetString(1580296364)) { kind = ValueKind.DarkMagenta; return true; }
        if (text == StringDecoder2.GetString(1580296382)) { kind = ValueKind.DarkRed; return true; }
        if (text == StringDecoder2.GetString(1580297036)) { kind = ValueKind.DarkYellow; return true; }
        if (text == StringDecoder2.GetString(1580297055)) { kind = ValueKind.DarkGray; return true; }
        if (text == StringDecoder2.GetString(1580297068)) { kind = ValueKind.LightGray; return true; }
        if (text == StringDecoder2.GetString(1580699529)) { kind = ValueKind.None; return true; }
        // NotSet is parsed from its own string, while ToKindName returns null for it, so
        // formatting and then parsing cannot give back NotSet.
        if (text == StringDecoder2.GetString(1580666726)) { kind = ValueKind.NotSet; return true; }

        // On failure the out value is Black, which is also a valid result, so callers must check
        // the return value rather than the kind.
        kind = ValueKind.Black;
        return false;
    }


    public static bool TryParseKindIgnoreCase(string text, out ValueKind kind)
    {
        // ToLower uses the current culture, and null text throws here before any comparison is
        // made.
        string lower = text.ToLower();
        // A match needs the compared string itself to be lowercase, since only the input is
        // lowered.
        if (lower == StringDecoder2.GetString(1580718449)) { kind = ValueKind.Black; return true; }
        if (lower == StringDecoder2.GetString(1580718341)) { kind = ValueKind.Blue; return true; }
        if (lower == StringDecoder2.GetString(1580682334)) { kind = ValueKind.Cyan; return true; }
        if (lower == StringDecoder2.GetString(1580682037)) { kind = ValueKind.Green; return true; }
        if (lower == StringDecoder2.GetString(1580682886)) { kind = ValueKind.Magenta; return true; }
        if (lower == StringDecoder2.GetString(1580718384)) { kind = ValueKind.Red; return true; }
        if (lower == StringDecoder2.GetString(1580718538)) { kind = ValueKind.Yellow; return true; }
        if (lower == StringDecoder2.GetString(1580718553)) { kind = ValueKind.White; return true; }
        // From DarkBlue through LightGray, the strings come from different decoded ids than those
        // ToKindName and TryParseKind use.
        if (lower == StringDecoder2.GetString(1580682323)) { kind = ValueKind.DarkBlue; return true; }
        if (lower == StringDecoder2.GetString(1580682336)) { kind = ValueKind.DarkCyan; return true; }
        if (lower == StringDecoder2.GetString(1580682258)) { kind = ValueKind.DarkGreen; return true; }
        if (lower == StringDecoder2.GetString(1580682435)) { kind = ValueKind.DarkMagenta; return true; }
        if (lower == StringDecoder2.GetString(1580682394)) { kind = ValueKind.DarkRed; return true; }
        if (lower == StringDecoder2.GetString(1580297084)) { kind = ValueKind.DarkYellow; return true; }
        if (lower == StringDecoder2.GetString(1580682269)) { kind = ValueKind.DarkGray; return true; }
        if (lower == StringDecoder2.GetString(1580681783)) { kind = ValueKind.LightGray; return true; }
        if (lower == StringDecoder2.GetString(1580699529)) { kind = ValueKind.None; return true; }
        if (lower == StringDecoder2.GetString(1580666726)) { kind = ValueKind.NotSet; return true; }

        // As in TryParseKind, failure returns false with Black in the out value.
        kind = ValueKind.Black;
        return false;
    }
}
