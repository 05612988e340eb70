/*
 * Converts between the two OptionMode values and their text forms. ToText returns a string for
 * Default and null for Alternate, and throws ArgumentException for any other value. TryParse and
 * TryParseIgnoreCase each accept two strings; when neither matches, they set mode to Default and
 * return false.
 */
using System;

// ReSharper disable once CheckNamespace
internal static class ZamTextConverter
{
    public static string ToText(DocumentOptions4.OptionMode mode)
    {
        if (mode == DocumentOptions4.OptionMode.Default)
            return StringDecoder2.GetString(1580666329);
        // Alternate maps to null, while the parsers recognise a separate string for it, so this
        // output does not parse back to Alternate.
        if (mode == DocumentOptions4.OptionMode.Alternate)
            return null;
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParse(string text, out DocumentOptions4.OptionMode mode)
    {
        if (text == StringDecoder2.GetString(1580666329))
        {
            mode = DocumentOptions4.OptionMode.Default;
            return true;
        }

        if (text == StringDecoder2.GetString(1580666726))
        {
            mode = DocumentOptions4.OptionMode.Alternate;
            return true;
        }

        mode = DocumentOptions4.OptionMode.Default;
        return false;
    }

    public static bool TryParseIgnoreCase(string text, out DocumentOptions4.OptionMode mode)
    {
        // Only the input is lowercased, using the current culture. Null text throws
        // NullReferenceException here, whereas TryParse simply returns false.
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580666329))
        {
            mode = DocumentOptions4.OptionMode.Default;
            return true;
        }

        if (lower == StringDecoder2.GetString(1580666726))
        {
            mode = DocumentOptions4.OptionMode.Alternate;
            return true;
        }

        mode = DocumentOptions4.OptionMode.Default;
        return false;
    }
}
