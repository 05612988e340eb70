/// <summary>
/// Converts SettingsNode2.SortMode2 values to text and back. Ascending and Descending format to
/// decoded strings and parse back from the same strings. None formats to null, but the parsers
/// recognise None only from a separate third decoded string. Any other enum value makes ModeToText
/// throw ArgumentException. When nothing matches, the parsers set mode to Ascending and return
/// false, so the return value, not the out value, tells whether parsing succeeded. The ignore-case
/// variant lowercases the input with the current culture first, so it throws on null text, while
/// TryParseMode just returns false.
/// </summary>
internal static class ModeConverter4 {
    public static string ModeToText(SettingsNode2.SortMode2 mode) {
        switch (mode) {
        case SettingsNode2.SortMode2.Ascending:
            return StringDecoder2.GetString(1580412297);
        case SettingsNode2.SortMode2.Descending:
            return StringDecoder2.GetString(1580412317);
        case SettingsNode2.SortMode2.None:
            return null;
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParseMode(string text, out SettingsNode2.SortMode2 mode) {
        if (text == StringDecoder2.GetString(1580412297)) {
            mode = SettingsNode2.SortMode2.Ascending;
            return true;
        } else if (text == StringDecoder2.GetString(1580412317)) {
            mode = SettingsNode2.SortMode2.Descending;
            return true;
        } else if (text == StringDecoder2.GetString(1580666726)) {
            mode = SettingsNode2.SortMode2.None;
            return true;
        }

        mode = SettingsNode2.SortMode2.Ascending;
        return false;
    }

    public static bool TryParseModeIgnoreCase(string text, out SettingsNode2.SortMode2 mode) {
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580412297)) {
            mode = SettingsNode2.SortMode2.Ascending;
            return true;
        } else if (lower == StringDecoder2.GetString(1580412317)) {
            mode = SettingsNode2.SortMode2.Descending;
            return true;
        } else if (lower == StringDecoder2.GetString(1580666726)) {
            mode = SettingsNode2.SortMode2.None;
            return true;
        }

        mode = SettingsNode2.SortMode2.Ascending;
        return false;
    }
}
