/*
 * Maps ExportOptions.ExportFormat values to keyword strings and back. ToKeyword and TryParseStrict
 * use the same five keywords; ToKeyword gives null for Unspecified and throws ArgumentException
 * for a value outside the named members. TryParseKeyword lowercases its input first, and for
 * Legacy and Custom it compares against different keyword strings from the ones ToKeyword emits.
 */
using System;

internal static class KeywordConverter5
{
    public static string ToKeyword(ExportOptions.ExportFormat a)
    {
        switch (a)
        {
            case ExportOptions.ExportFormat.Standard:
                return StringDecoder2.GetString(1580671622);
            case ExportOptions.ExportFormat.Compact:
                return StringDecoder2.GetString(1580579378);
            case ExportOptions.ExportFormat.Extended:
                return StringDecoder2.GetString(1580565835);
            case ExportOptions.ExportFormat.Legacy:
                return StringDecoder2.GetString(1580296644);
            case ExportOptions.ExportFormat.Custom:
                return StringDecoder2.GetString(1580296667);
            case ExportOptions.ExportFormat.Unspecified:
                return null;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive, and a null input matches nothing. Unspecified is
    /// recognised through its own keyword, even though ToKeyword writes no keyword for it.
    /// </summary>
    public static bool TryParseStrict(string a, out ExportOptions.ExportFormat b)
    {
        if (a == StringDecoder2.GetString(1580671622))
        {
            b = ExportOptions.ExportFormat.Standard;
            return true;
        }
        if (a == StringDecoder2.GetString(1580579378))
        {
            b = ExportOptions.ExportFormat.Compact;
            return true;
        }
        if (a == StringDecoder2.GetString(1580565835))
        {
            b = ExportOptions.ExportFormat.Extended;
            return true;
        }
        if (a == StringDecoder2.GetString(1580296644))
        {
            b = ExportOptions.ExportFormat.Legacy;
            return true;
        }
        if (a == StringDecoder2.GetString(1580296667))
        {
            b = ExportOptions.ExportFormat.Custom;
            return true;
        }
        if (a == StringDecoder2.GetString(1580666726))
        {
            b = ExportOptions.ExportFormat.Unspecified;
            return true;
        }
        // On failure the out value is Standard, so callers must check the return value rather than
        // the out value.
        b = ExportOptions.ExportFormat.Standard;
        return false;
    }

    public static bool TryParseKeyword(string a, out ExportOptions.ExportFormat b)
    {
        // A null input throws here because ToLower runs before any comparison; an input of "ABC"
        // is compared as "abc".
        string lowered = a.ToLower();
        if (lowered == StringDecoder2.GetString(1580671622))
        {
            b = ExportOptions.ExportFormat.Standard;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580579378))
        {
            b = ExportOptions.ExportFormat.Compact;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580565835))
        {
            b = ExportOptions.ExportFormat.Extended;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580564800))
        {
            b = ExportOptions.ExportFormat.Legacy;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580566471))
        {
            b = ExportOptions.ExportFormat.Custom;
            return true;
        }
        if (lowered == StringDecoder2.GetString(1580666726))
        {
            b = ExportOptions.ExportFormat.Unspecified;
            return true;
        }
        b = ExportOptions.ExportFormat.Standard;
        return false;
    }
}
