/*
 * Converts SettingsNode2.DisplayMode values to text and back, with one formatter and two parsers
 * that compare against strings decoded by id. KindToText has no text for Inherit, yet both parsers
 * recognise a separate string id as Inherit, so Inherit does not round-trip through text. On
 * failure both parsers still set the out value to Visible.
 */
using System;

internal static class KindNames5
{
    public static string KindToText(SettingsNode2.DisplayMode mode)
    {
        switch (mode)
        {
            case SettingsNode2.DisplayMode.Visible:
                return StringDecoder2.GetString(1580719449);
            case SettingsNode2.DisplayMode.Hidden:
                return StringDecoder2.GetString(1580669769);
            case SettingsNode2.DisplayMode.Inherit:
                // Callers receive null for Inherit rather than a string.
                return null;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    public static bool TryParseKind(string text, out SettingsNode2.DisplayMode mode)
    {
        if (text == StringDecoder2.GetString(1580719449))
        {
            mode = SettingsNode2.DisplayMode.Visible;
            return true;
        }
        if (text == StringDecoder2.GetString(1580669769))
        {
            mode = SettingsNode2.DisplayMode.Hidden;
            return true;
        }
        if (text == StringDecoder2.GetString(1580666726))
        {
            mode = SettingsNode2.DisplayMode.Inherit;
            return true;
        }
        // The out value must be assigned even on failure, so it is Visible here; callers have to
        // check the return value, not the mode.
        mode = SettingsNode2.DisplayMode.Visible;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string text, out SettingsNode2.DisplayMode mode)
    {
        // ToLower uses the current culture, and a null text throws here, whereas TryParseKind
        // never dereferences text and just returns false.
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580719449))
        {
            mode = SettingsNode2.DisplayMode.Visible;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580669769))
        {
            mode = SettingsNode2.DisplayMode.Hidden;
            return true;
        }
        if (lower == StringDecoder2.GetString(1580666726))
        {
            mode = SettingsNode2.DisplayMode.Inherit;
            return true;
        }
        mode = SettingsNode2.DisplayMode.Visible;
        return false;
    }
}
