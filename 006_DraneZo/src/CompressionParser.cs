/*
 * Converts between the three compression kinds and their names, taking every name from the same
 * string table so both directions stay in step. ToName throws for any other kind, while the two
 * parse methods report false and set None for a name they do not recognise.
 */
using System;
using System.Linq;

internal static class CompressionParser
{
    public static string ToName(CompressionKind2 kind)
    {
        switch (kind)
        {
            case CompressionKind2.None:
                return StringTable5.Lookup(-844990739);
            case CompressionKind2.Flate:
                return StringTable5.Lookup(-844990844);
            case CompressionKind2.Lzw:
                return StringTable5.Lookup(-844991064);
            default:
                throw new ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    public static bool TryParseExact(string name, out CompressionKind2 result)
    {
        // Exact, case-sensitive comparison in None, Flate, Lzw order; the first match wins.
        if (name == StringTable5.Lookup(-844990739))
        {
            result = CompressionKind2.None;
            return true;
        }
        if (name == StringTable5.Lookup(-844990844))
        {
            result = CompressionKind2.Flate;
            return true;
        }
        if (name == StringTable5.Lookup(-844991064))
        {
            result = CompressionKind2.Lzw;
            return true;
        }
        result = CompressionKind2.None;
        return false;
    }

    public static bool TryParse(string name, out CompressionKind2 result)
    {
        // Only the input is lowercased, using the current culture; a null name throws here before
        // any comparison.
        string lower = name.ToLower();
        if (lower == StringTable5.Lookup(-844990739))
        {
            result = CompressionKind2.None;
            return true;
        }
        if (lower == StringTable5.Lookup(-844990844))
        {
            result = CompressionKind2.Flate;
            return true;
        }
        if (lower == StringTable5.Lookup(-844991064))
        {
            result = CompressionKind2.Lzw;
            return true;
        }
        // An unrecognised name still sets result to None, so callers must check the return value.
        result = CompressionKind2.None;
        return false;
    }

}
