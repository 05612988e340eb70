/*
 * Provides static string and character checks: exact matches against fixed StringTable entries, a
 * substring search for special symbols, a rename table for legacy names, and conversion between
 * plain character codes and the range 0xF020–0xF0FF.
 */
using System;

sealed class FormatIndexHelper
{
    /// <summary>
    /// Null returns false; otherwise == performs an ordinal, case-sensitive match against seven
    /// fixed entries.
    /// </summary>
    public static bool IsKnownKeyword(string c)
    {
        if (c == null)
        {
            return false;
        }
        return c == StringTable.xjd(-301412881)
            || c == StringTable.xjd(-301415540)
            || c == StringTable.xjd(-301431102)
            || c == StringTable.xjd(-301238422)
            || c == StringTable.xjd(-301238401)
            || c == StringTable.xjd(-301415469)
            || c == StringTable.xjd(-301238437);
    }

    /// <summary>
    /// Follows the same rule as IsKnownKeyword, over fourteen entries.
    /// </summary>
    public static bool IsKnownAlias(string c)
    {
        if (c == null)
        {
            return false;
        }
        return c == StringTable.xjd(-301431106)
            || c == StringTable.xjd(-301432481)
            || c == StringTable.xjd(-301432498)
            || c == StringTable.xjd(-301239112)
            || c == StringTable.xjd(-301239128)
            || c == StringTable.xjd(-301239144)
            || c == StringTable.xjd(-301415476)
            || c == StringTable.xjd(-301239160)
            || c == StringTable.xjd(-301413071)
            || c == StringTable.xjd(-301239041)
            || c == StringTable.xjd(-301431123)
            || c == StringTable.xjd(-301415431)
            || c == StringTable.xjd(-301238443)
            || c == StringTable.xjd(-301239062);
    }

    /// <summary>
    /// String.IndexOf(string) compares using the current culture, and a null argument throws rather
    /// than returning false.
    /// </summary>
    public static bool ContainsSpecialSymbol(string c)
    {
        return 0 <= c.IndexOf(StringTable.xjd(-301239073)) || 0 <= c.IndexOf(StringTable.xjd(-301239094)) || 0 <= c.IndexOf(StringTable.xjd(-301413120)) || !(0 > c.IndexOf(StringTable.xjd(-301239237)));
    }

    /// <summary>
    /// Rewrites five names, two of them to the same result; any other input, including null, comes
    /// back unchanged.
    /// </summary>
    public static string MapLegacyName(string c)
    {
        if (c == StringTable.xjd(-301239244))
        {
            return StringTable.xjd(-301358822);
        }
        if (c == StringTable.xjd(-301239263))
        {
            return StringTable.xjd(-301431080);
        }
        if (c == StringTable.xjd(-301239277))
        {
            return StringTable.xjd(-301431080);
        }
        if (c == StringTable.xjd(-301379464))
        {
            return StringTable.xjd(-301239284);
        }
        if (c == StringTable.xjd(-301239191))
        {
            return StringTable.xjd(-301239205);
        }
        return c;
    }

    /// <summary>
    /// Shifts down only codes in 0xF020–0xF0FF, so 0xF041 becomes 0x41.
    /// </summary>
    public static int FromPrivateUseChar(int c)
    {
        if (!IsPrivateUseChar(c))
        {
            return c;
        }
        return c - 61440;
    }

    public static bool IsPrivateUseChar(int c)
    {
        return c >= 61472 && !(c > 61695);
    }

    /// <summary>
    /// Adds 0xF000 to codes outside the range, so 0x41 becomes 0xF041. However, 0x10 becomes
    /// 0xF010, which FromPrivateUseChar leaves alone, so the pair round-trips only 0x20–0xFF.
    /// </summary>
    public static int ToPrivateUseChar(int c)
    {
        if (!IsPrivateUseChar(c))
        {
            return c + 61440;
        }
        return c;
    }
}
