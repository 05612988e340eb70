/*
 * Enum helpers that list all values of an enum type and parse names leniently.
 */
using System;

internal static class EnumHelper
{
    internal static TEnum[] GetEnumValues<TEnum>() where TEnum : struct
    {
        return (TEnum[]) Enum.GetValues(typeof(TEnum));
    }

    internal static bool TryParseEnum<TEnum>(string text, out TEnum result) where TEnum : struct
    {
        // Only text that starts with a letter and has no comma is parsed, so numeric strings and
        // combined names fail. '-' and '/' become '_', so "top-left" parses as top_left.
        if (text.Length > 0 && char.IsLetter(text[0]) && text.IndexOf(',') < 0)
        {
            text = text.Replace('-', '_');
            text = text.Replace('/', '_');
            return Enum.TryParse<TEnum>(text, out result);
        }
        result = default(TEnum);
        return false;
    }
}
