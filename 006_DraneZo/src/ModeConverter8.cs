/*
 * Converts SettingsNode2.FilterMode2 values to and from stored texts fetched through
 * StringDecoder2.GetString. ToText and TryParse share ids for Default, Alternate and Extended. All
 * is written as null but parsed from a separate id, the same one CaseConverter uses for its All.
 */
using System;

internal static class ModeConverter8
{
    public static string ToText(SettingsNode2.FilterMode2 mode)
    {
        switch (mode)
        {
        default:
            // Values outside the four named members throw ArgumentException.
            throw new ArgumentException(StringDecoder2.GetString(1580446610));
        case SettingsNode2.FilterMode2.Default:
            return StringDecoder2.GetString(1580301627);
        case SettingsNode2.FilterMode2.Alternate:
            return StringDecoder2.GetString(1580301768);
        case SettingsNode2.FilterMode2.Extended:
            return StringDecoder2.GetString(1580301784);
        case SettingsNode2.FilterMode2.All:
            return null;
        }
    }

    /// <summary>
    /// The match is ordinal and case-sensitive. On failure the out value is Default and the result
    /// is false.
    /// </summary>
    public static bool TryParse(string value, out SettingsNode2.FilterMode2 result)
    {
        if (value == StringDecoder2.GetString(1580301627))
        {
            result = SettingsNode2.FilterMode2.Default;
            return true;
        }
        if (value == StringDecoder2.GetString(1580301768))
        {
            result = SettingsNode2.FilterMode2.Alternate;
            return true;
        }
        if (value == StringDecoder2.GetString(1580301784))
        {
            result = SettingsNode2.FilterMode2.Extended;
            return true;
        }
        if (value == StringDecoder2.GetString(1580666726))
        {
            result = SettingsNode2.FilterMode2.All;
            return true;
        }
        result = SettingsNode2.FilterMode2.Default;
        return false;
    }

    public static bool TryParseIgnoreCase(string value, out SettingsNode2.FilterMode2 result)
    {
        // Lowers the input with the current culture, throwing on null. The first three members are
        // compared with a separate set of ids, not those ToText writes; only the id for All is
        // shared with TryParse.
        string lower = value.ToLower();
        if (lower == StringDecoder2.GetString(1580301797))
        {
            result = SettingsNode2.FilterMode2.Default;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301818))
        {
            result = SettingsNode2.FilterMode2.Alternate;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580301706))
        {
            result = SettingsNode2.FilterMode2.Extended;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            result = SettingsNode2.FilterMode2.All;
            return true;
        }
        result = SettingsNode2.FilterMode2.Default;
        return false;
    }
}
