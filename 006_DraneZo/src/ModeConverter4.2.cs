/*
 * Converts between ParseMode values and StringTable5 strings in the same way as the kind
 * converter. ModeToString gives each CCITT mode its table string and gives None null. Both parsers
 * try the table strings in order and leave CcittK in the out value when nothing matches.
 */
using System;

internal static class ModeConverter4
{
    /// <summary>
    /// Unnamed enum values throw ArgumentException, while null is returned only for None.
    /// </summary>
    public static string ModeToString(ParseMode mode)
    {
        switch (mode)
        {
            case ParseMode.CcittK:
                return StringTable5.Lookup(-844729412);
            case ParseMode.CcittT6:
                return StringTable5.Lookup(-844725359);
            case ParseMode.CcittT4:
                return StringTable5.Lookup(-845102325);
            case ParseMode.None:
                return null;
            default:
                throw new ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    public static bool TryParseMode(string value, out ParseMode mode)
    {
        if (value == StringTable5.Lookup(-844729412))
        {
            mode = ParseMode.CcittK;
            return true;
        }

        if (value == StringTable5.Lookup(-844725359))
        {
            mode = ParseMode.CcittT6;
            return true;
        }

        if (value == StringTable5.Lookup(-845102325))
        {
            mode = ParseMode.CcittT4;
            return true;
        }

        if (value == StringTable5.Lookup(-844714411))
        {
            mode = ParseMode.None;
            return true;
        }

        // A failed parse yields CcittK, identical to a real CcittK match, so the bool return is
        // the only signal.
        mode = ParseMode.CcittK;
        return false;
    }

    public static bool TryParseModeIgnoreCase(string value, out ParseMode mode)
    {
        // Lowercases with the current culture before comparing, and null input throws here; the
        // CcittT4 branch looks up a different key from TryParseMode.
        string text = value.ToLower();
        if (text == StringTable5.Lookup(-844729412))
        {
            mode = ParseMode.CcittK;
            return true;
        }

        if (text == StringTable5.Lookup(-844725359))
        {
            mode = ParseMode.CcittT6;
            return true;
        }

        if (text == StringTable5.Lookup(-845102312))
        {
            mode = ParseMode.CcittT4;
            return true;
        }

        if (text == StringTable5.Lookup(-844714411))
        {
            mode = ParseMode.None;
            return true;
        }

        mode = ParseMode.CcittK;
        return false;
    }
}
