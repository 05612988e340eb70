/*
 * Converts ItemKind values to and from looked-up strings, with one parser that needs an exact
 * match and another that lowercases its input first.
 */
#pragma warning disable 1591

using System;

internal static class KindConverter
{
    public static string KindToString(ItemKind kind)
    {
        switch (kind)
        {
            case ItemKind.Standard:
                return StringTable5.Lookup(-844754321);
            case ItemKind.Compact:
                return StringTable5.Lookup(-844726804);
            case ItemKind.Extended:
                return StringTable5.Lookup(-844726787);
            // Unspecified yields null here, while both parsers recognize Unspecified from a
            // separate table string.
            case ItemKind.Unspecified:
                return null;
            // Any value outside the four listed members, such as an undefined integer cast to
            // ItemKind, throws ArgumentException.
            default:
                throw new ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    public static bool TryParseKind(string text, out ItemKind kind)
    {
        if (text == StringTable5.Lookup(-844754321))
        {
            kind = ItemKind.Standard;
            return true;
        }
        else if (text == StringTable5.Lookup(-844726804))
        {
            kind = ItemKind.Compact;
            return true;
        }
        else if (text == StringTable5.Lookup(-844726787))
        {
            kind = ItemKind.Extended;
            return true;
        }
        else if (text == StringTable5.Lookup(-844714411))
        {
            kind = ItemKind.Unspecified;
            return true;
        }
        else
        {
            // On failure kind is still set to Standard, because out parameters must be assigned,
            // so callers must check the return value rather than kind.
            kind = ItemKind.Standard;
            return false;
        }
    }

    public static bool TryParseKindIgnoreCase(string text, out ItemKind kind)
    {
        // Only the input is lowercased, using the current culture; a null text throws
        // NullReferenceException here instead of returning false.
        string lower = text.ToLower();
        if (lower == StringTable5.Lookup(-844754321))
        {
            kind = ItemKind.Standard;
            return true;
        }
        else if (lower == StringTable5.Lookup(-845099668))
        {
            kind = ItemKind.Compact;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844726787))
        {
            kind = ItemKind.Extended;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844714411))
        {
            kind = ItemKind.Unspecified;
            return true;
        }
        else
        {
            kind = ItemKind.Standard;
            return false;
        }
    }
}
