/*
 * Converts between AttributeList4.ValueKind values and strings fetched from StringTable5, in both
 * directions. KindToString turns each named kind into its table string and None into null. The two
 * parsers compare the input with table strings in a fixed order and stop at the first match. When
 * nothing matches, both parsers set the out value to Flate, so callers must rely on the returned
 * bool rather than the kind.
 */
using System;

internal static class KindConverter6
{
    /// <summary>
    /// Any value outside the six named kinds, such as an integer cast to the enum, reaches the
    /// default branch and throws ArgumentException.
    /// </summary>
    public static string KindToString(AttributeList4.ValueKind kind)
    {
        switch (kind)
        {
            case AttributeList4.ValueKind.Flate:
                return StringTable5.Lookup(-844725259);
            case AttributeList4.ValueKind.Lzw:
                return StringTable5.Lookup(-844882275);
            case AttributeList4.ValueKind.Rle:
                return StringTable5.Lookup(-844882138);
            case AttributeList4.ValueKind.Jpx:
                return StringTable5.Lookup(-845102283);
            case AttributeList4.ValueKind.Dct:
                return StringTable5.Lookup(-845102280);
            // None has no string form on output, yet both parsers accept one table entry as None,
            // so parsing is not a plain inverse of this method.
            case AttributeList4.ValueKind.None:
                return null;
            default:
                throw new ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    /// <summary>
    /// Uses string equality, so the comparison is ordinal and case-sensitive.
    /// </summary>
    public static bool TryParseKind(string value, out AttributeList4.ValueKind kind)
    {
        if (value == StringTable5.Lookup(-844725259))
        {
            kind = AttributeList4.ValueKind.Flate;
            return true;
        }

        if (value == StringTable5.Lookup(-844882275))
        {
            kind = AttributeList4.ValueKind.Lzw;
            return true;
        }

        if (value == StringTable5.Lookup(-844882138))
        {
            kind = AttributeList4.ValueKind.Rle;
            return true;
        }

        if (value == StringTable5.Lookup(-845102283))
        {
            kind = AttributeList4.ValueKind.Jpx;
            return true;
        }

        if (value == StringTable5.Lookup(-845102280))
        {
            kind = AttributeList4.ValueKind.Dct;
            return true;
        }

        if (value == StringTable5.Lookup(-844714411))
        {
            kind = AttributeList4.ValueKind.None;
            return true;
        }

        // A failed parse leaves kind as Flate, the same as a real Flate match, so only the false
        // return tells the two apart.
        kind = AttributeList4.ValueKind.Flate;
        return false;
    }

    public static bool TryParseKindIgnoreCase(string value, out AttributeList4.ValueKind kind)
    {
        // Lowercasing once, with the current culture, lets every check below use the lowered text;
        // a null value throws NullReferenceException here.
        string text = value.ToLower();
        if (text == StringTable5.Lookup(-844725259))
        {
            kind = AttributeList4.ValueKind.Flate;
            return true;
        }

        if (text == StringTable5.Lookup(-844882275))
        {
            kind = AttributeList4.ValueKind.Lzw;
            return true;
        }

        if (text == StringTable5.Lookup(-844882138))
        {
            kind = AttributeList4.ValueKind.Rle;
            return true;
        }

        // The Jpx and Dct branches here look up keys that differ from those used in TryParseKind.
        if (text == StringTable5.Lookup(-844883137))
        {
            kind = AttributeList4.ValueKind.Jpx;
            return true;
        }

        if (text == StringTable5.Lookup(-844883550))
        {
            kind = AttributeList4.ValueKind.Dct;
            return true;
        }

        if (text == StringTable5.Lookup(-844714411))
        {
            kind = AttributeList4.ValueKind.None;
            return true;
        }

        kind = AttributeList4.ValueKind.Flate;
        return false;
    }
}
