/*
 * Maps the five mro values to looked-up strings and back. GetTypeName and TryParseExact use the
 * same five keys, so a value passed through one and then the other comes back unchanged. TryParse
 * lowercases its input first and compares it against a different key for four of the five values;
 * only ltr shares its key.
 */
using System;

/// <summary>
/// Provides static methods that convert direction values to and from a <c>string</c> value.
/// </summary>
internal static class KindNames2
{
    /// <summary>
    /// Any value outside the five named cases, such as an integer cast to mro that matches none of
    /// them, reaches the throw.
    /// </summary>
    public static string GetTypeName(mro value)
    {
        switch (value)
        {
            case mro.ltr:
            {
                return StringTable5.Lookup(-845108315);
            }
            case mro.rtl:
            {
                return StringTable5.Lookup(-845108312);
            }
            case mro.ttb:
            {
                return StringTable5.Lookup(-845108295);
            }
            case mro.lr_tb:
            {
                return StringTable5.Lookup(-845106103);
            }
            case mro.rl_tb:
            {
                return StringTable5.Lookup(-845106087);
            }
        }

        throw new ArgumentException(
            StringTable5.Lookup(-845015779));
    }

    public static bool TryParseExact(
        string v,
        out mro result)
    {
        // The comparison is string ==, which is ordinal and case-sensitive, so input that differs
        // only in case fails here.
        if (v == StringTable5.Lookup(-845108315))
        {
            result = mro.ltr;
            return true;
        }
        if (v == StringTable5.Lookup(-845108312))
        {
            result = mro.rtl;
            return true;
        }
        if (v == StringTable5.Lookup(-845108295))
        {
            result = mro.ttb;
            return true;
        }
        if (v == StringTable5.Lookup(-845106103))
        {
            result = mro.lr_tb;
            return true;
        }
        if (v == StringTable5.Lookup(-845106087))
        {
            result = mro.rl_tb;
            return true;
        }

        // On failure the out value is still set to ltr, so callers must check the return value and
        // not the out value.
        result = mro.ltr;
        return false;
    }

    public static bool TryParse(
        string v,
        out mro result)
    {
        // ToLower uses the current culture and throws on a null v, whereas TryParseExact just
        // returns false.
        string lowered = v.ToLower();
        if (lowered == StringTable5.Lookup(-845108315))
        {
            result = mro.ltr;
            return true;
        }
        if (lowered == StringTable5.Lookup(-845106062))
        {
            result = mro.rtl;
            return true;
        }
        if (lowered == StringTable5.Lookup(-845106173))
        {
            result = mro.ttb;
            return true;
        }
        if (lowered == StringTable5.Lookup(-845106157))
        {
            result = mro.lr_tb;
            return true;
        }
        if (lowered == StringTable5.Lookup(-845106141))
        {
            result = mro.rl_tb;
            return true;
        }

        result = mro.ltr;
        return false;
    }
}
