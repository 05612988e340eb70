/*
 * Static helpers for font names and character codes: a substring test for four fixed tokens, two
 * exact-match name maps, conversions using a 0xF000 offset, and a check on one entry of a metrics
 * origin list.
 */
#nullable enable

internal static class FontNameHelper
{
    /// <summary>
    /// IndexOf(string) with no StringComparison matches by the current culture's rules; any one of
    /// the four tokens gives true.
    /// </summary>
    public static bool HasKnownToken(string name)
    {
        if (name.IndexOf(StringDecoder2.GetString(1580719029)) >= 0 || name.IndexOf(StringDecoder2.GetString(1580498404)) >= 0 || name.IndexOf(StringDecoder2.GetString(1580498421)) >= 0)
        {
            return true;
        }

        return name.IndexOf(StringDecoder2.GetString(1580498309)) >= 0;
    }

    /// <summary>
    /// Exact ordinal matches only; an unmatched name comes back unchanged, and the second and third
    /// inputs map to the same result.
    /// </summary>
    public static string NormalizeFontName(string name)
    {
        if (name == StringDecoder2.GetString(1580498330))
        {
            return StringDecoder2.GetString(1580728209);
        }

        if (name == StringDecoder2.GetString(1580498351))
        {
            return StringDecoder2.GetString(1580727311);
        }

        if (name == StringDecoder2.GetString(1580498365))
        {
            return StringDecoder2.GetString(1580727311);
        }

        if (name == StringDecoder2.GetString(1580498354))
        {
            return StringDecoder2.GetString(1580728229);
        }

        if (name == StringDecoder2.GetString(1580498014))
        {
            return StringDecoder2.GetString(1580727886);
        }

        return name;
    }

    /// <summary>
    /// Subtracts 0xF000 from a private-use code, so 0xF041 (61505) becomes 0x41 (65); other codes
    /// return as given.
    /// </summary>
    public static int RemovePrivateUseOffset(int code)
    {
        if (IsPrivateUseCode(code))
        {
            return code - 61440;
        }

        return code;
    }

    /// <summary>
    /// The three inclusive ranges are the Unicode private use areas 0xE000–0xF8FF, 0xF0000–0xFFFFD
    /// and 0x100000–0x10FFFD.
    /// </summary>
    public static bool IsPrivateUseCode(int code)
    {
        if (code >= 57344 && code <= 63743)
        {
            return true;
        }

        if (code >= 983040 && code <= 1048573)
        {
            return true;
        }

        if (code >= 1048576)
        {
            return code <= 1114109;
        }

        return false;
    }

    /// <summary>
    /// Adds 0xF000 with no range check, so 0x41 becomes 0xF041.
    /// </summary>
    public static int AddPrivateUseOffset(int code)
    {
        return code + 61440;
    }

    /// <summary>
    /// Unlike NormalizeFontName, returns null when the name matches none of the five fixed names.
    /// </summary>
    public static string? GetStandardAlias(string name)
    {
        if (name == StringDecoder2.GetString(1580463081))
        {
            return StringDecoder2.GetString(1580728209);
        }

        if (name == StringDecoder2.GetString(1580463097))
        {
            return StringDecoder2.GetString(1580462996);
        }

        if (name == StringDecoder2.GetString(1580649147))
        {
            return StringDecoder2.GetString(1580463013);
        }

        if (name == StringDecoder2.GetString(1580462989))
        {
            return StringDecoder2.GetString(1580463032);
        }

        if (name == StringDecoder2.GetString(1580462976))
        {
            return StringDecoder2.GetString(1580462664);
        }

        return null;
    }

    /// <summary>
    /// False when the entry at index is null. With embedded data the entry counts only if its
    /// __n084659a3caeee90d4cc2fb0c value differs from the first entry's; without it, any non-null
    /// entry counts.
    /// </summary>
    public static bool HasDistinctEntry(IFontMetrics metrics, int index)
    {
        if (metrics.GetOrigin()[index] == null)
        {
            return false;
        }

        if (metrics.HasEmbeddedData())
        {
            return !(metrics.GetOrigin()[index].__n084659a3caeee90d4cc2fb0c() == metrics.GetOrigin().GetFirst().__n084659a3caeee90d4cc2fb0c());
        }

        return true;
    }
}
