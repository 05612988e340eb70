/*
 * Converts FooterBlock.ModeKind values to and from text labels stored in StringTable5. ToLabel and
 * both parsers use the same table entries for the five named modes. None has its own entry that
 * only the parsers read, because ToLabel gives null for None. The case-insensitive parser
 * lowercases its input before an exact comparison, so it can only match table entries that are
 * themselves lowercase.
 */
using System;

internal static class ModeConverter5
{
    public static string ToLabel(FooterBlock.ModeKind a)
    {
        // Example: None returns null, and TryParseMode on that null gives false with Auto, so None
        // does not round-trip through these two methods.
        switch (a)
        {
            case FooterBlock.ModeKind.Auto:
                {
                    return StringTable5.Lookup(-844748791);
                }
            case FooterBlock.ModeKind.Left:
                {
                    return StringTable5.Lookup(-844727839);
                }
            case FooterBlock.ModeKind.Center:
                {
                    return StringTable5.Lookup(-844750239);
                }
            case FooterBlock.ModeKind.Right:
                {
                    return StringTable5.Lookup(-844726677);
                }
            case FooterBlock.ModeKind.Justified:
                {
                    return StringTable5.Lookup(-844740210);
                }
            case FooterBlock.ModeKind.None:
                {
                    return null;
                }
        }
        // Reached only for values outside the six named members, such as an integer cast to
        // ModeKind.
        throw new ArgumentException(StringTable5.Lookup(-845015779));
    }

    public static bool TryParseMode(string a, out FooterBlock.ModeKind b)
    {
        string str = a;
        // A null input skips every comparison and ends as false.
        if (str != null)
        {
            if (str == StringTable5.Lookup(-844748791))
            {
                b = FooterBlock.ModeKind.Auto;
                return true;
            }
            else if (str == StringTable5.Lookup(-844727839))
            {
                b = FooterBlock.ModeKind.Left;
                return true;
            }
            else if (str == StringTable5.Lookup(-844750239))
            {
                b = FooterBlock.ModeKind.Center;
                return true;
            }
            else if (str == StringTable5.Lookup(-844726677))
            {
                b = FooterBlock.ModeKind.Right;
                return true;
            }
            else if (str == StringTable5.Lookup(-844740210))
            {
                b = FooterBlock.ModeKind.Justified;
                return true;
            }
            else if (str == StringTable5.Lookup(-844714411))
            {
                b = FooterBlock.ModeKind.None;
                return true;
            }
        }
        // On failure b is still set to Auto, the same value a successful Auto match gives, so
        // callers must check the return value.
        b = FooterBlock.ModeKind.Auto;
        return false;
    }

    public static bool TryParseModeIgnoreCase(string a, out FooterBlock.ModeKind b)
    {
        // ToLower uses the current culture's casing rules, and a null input throws
        // NullReferenceException here instead of returning false as TryParseMode does.
        string lower = a.ToLower();
        if (lower == StringTable5.Lookup(-844748791))
        {
            b = FooterBlock.ModeKind.Auto;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844727839))
        {
            b = FooterBlock.ModeKind.Left;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844750239))
        {
            b = FooterBlock.ModeKind.Center;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844726677))
        {
            b = FooterBlock.ModeKind.Right;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844740210))
        {
            b = FooterBlock.ModeKind.Justified;
            return true;
        }
        else if (lower == StringTable5.Lookup(-844714411))
        {
            b = FooterBlock.ModeKind.None;
            return true;
        }
        b = FooterBlock.ModeKind.Auto;
        return false;
    }
}
