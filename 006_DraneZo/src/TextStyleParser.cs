/*
 * Converts between TextStyle values and their names from the string table, in both directions.
 * ToName and TryParseStyle read the same six entries, so a name produced by ToName parses back to
 * the same style.
 */
using System;
using System.Runtime.CompilerServices;
internal static class TextStyleParser
{
    /// <summary>
    /// Any value other than the six listed throws ArgumentException.
    /// </summary>
    public static string ToName(TextStyle a)
    {
        TextStyle b;
        b = a;
        switch (b)
        {
            case TextStyle.Regular:
            {
                return StringTable5.Lookup(-844740309);
            }
            case TextStyle.Bold:
            {
                return StringTable5.Lookup(-844868985);
            }
            case TextStyle.Italic:
            {
                return StringTable5.Lookup(-845107729);
            }
            case TextStyle.BoldItalic:
            {
                return StringTable5.Lookup(-845107718);
            }
            case TextStyle.Underline:
            {
                return StringTable5.Lookup(-844735208);
            }
            case TextStyle.Strikeout:
            {
                return StringTable5.Lookup(-845001662);
            }
            default:
            {
                throw new ArgumentException(StringTable5.Lookup(-845015779));
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive comparison; on no match b is set to Regular and false is returned, so
    /// callers must check the result rather than b.
    /// </summary>
    public static bool TryParseStyle(string a, out TextStyle b)
    {
        if (a == StringTable5.Lookup(-844740309))
        {
            b = TextStyle.Regular;
            return true;
        }
        if (a == StringTable5.Lookup(-844868985))
        {
            b = TextStyle.Bold;
            return true;
        }
        if (a == StringTable5.Lookup(-845107729))
        {
            b = TextStyle.Italic;
            return true;
        }
        if (a == StringTable5.Lookup(-845107718))
        {
            b = TextStyle.BoldItalic;
            return true;
        }
        if (a == StringTable5.Lookup(-844735208))
        {
            b = TextStyle.Underline;
            return true;
        }
        if (a == StringTable5.Lookup(-845001662))
        {
            b = TextStyle.Strikeout;
            return true;
        }
        b = TextStyle.Regular;
        return false;
    }

    /// <summary>
    /// Lowercases the input with the current culture, so a branch can match only if its table entry
    /// is itself lowercase. The italic branch reads a different table entry than TryParseStyle
    /// does. A null input throws from ToLower.
    /// </summary>
    public static bool TryParseStyleIgnoreCase(string a, out TextStyle b)
    {
        string text;
        text = a.ToLower();
        if (text == StringTable5.Lookup(-844740309))
        {
            b = TextStyle.Regular;
            return true;
        }
        if (text == StringTable5.Lookup(-844868985))
        {
            b = TextStyle.Bold;
            return true;
        }
        if (text == StringTable5.Lookup(-845107825))
        {
            b = TextStyle.Italic;
            return true;
        }
        if (text == StringTable5.Lookup(-845107718))
        {
            b = TextStyle.BoldItalic;
            return true;
        }
        if (text == StringTable5.Lookup(-844735208))
        {
            b = TextStyle.Underline;
            return true;
        }
        if (text == StringTable5.Lookup(-845001662))
        {
            b = TextStyle.Strikeout;
            return true;
        }
        b = TextStyle.Regular;
        return false;
    }
}
