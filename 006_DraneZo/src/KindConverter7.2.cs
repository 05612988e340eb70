/*
 * Converts between ChildNode7.OptionKind values and their text forms. Each lookup goes through
 * string table entries.
 */
using System;

internal static class KindConverter7
{
    public static string KindToString(ChildNode7.OptionKind val)
    {
        // Unset has no text form and yields null. Any value outside the five known members throws
        // ArgumentException.
        switch (val)
        {
        case ChildNode7.OptionKind.Absolute:
            return StringTable5.Lookup(-844725559);
        case ChildNode7.OptionKind.OneCell:
            return StringTable5.Lookup(-844725878);
        case ChildNode7.OptionKind.TwoCell:
            return StringTable5.Lookup(-844725862);
        case ChildNode7.OptionKind.Picture:
            return StringTable5.Lookup(-845099915);
        case ChildNode7.OptionKind.Unset:
            return null;
        default:
            throw new ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    /// <summary>
    /// Compares the input against five table strings in order, using ordinal equality. Unset is
    /// recognised through its own table entry, even though KindToString writes null for it.
    /// </summary>
    public static bool TryParseExact(string str, out ChildNode7.OptionKind val)
    {
        if (str == StringTable5.Lookup(-844725559))
        {
            val = ChildNode7.OptionKind.Absolute;
            return true;
        }
        if (str == StringTable5.Lookup(-844725878))
        {
            val = ChildNode7.OptionKind.OneCell;
            return true;
        }
        if (str == StringTable5.Lookup(-844725862))
        {
            val = ChildNode7.OptionKind.TwoCell;
            return true;
        }
        if (str == StringTable5.Lookup(-845099915))
        {
            val = ChildNode7.OptionKind.Picture;
            return true;
        }
        if (str == StringTable5.Lookup(-844714411))
        {
            val = ChildNode7.OptionKind.Unset;
            return true;
        }
        // On a miss, the out value is set to Absolute as a placeholder. Callers must rely on the
        // false return, not on val.
        val = ChildNode7.OptionKind.Absolute;
        return false;
    }

    /// <summary>
    /// Lower-cases the input before comparing, so a match needs table strings that are already
    /// lower case. A null input throws when ToLower is called.
    /// </summary>
    public static bool TryParseIgnoreCase(string str, out ChildNode7.OptionKind val)
    {
        string a = str.ToLower();
        if (a == StringTable5.Lookup(-844725559))
        {
            val = ChildNode7.OptionKind.Absolute;
            return true;
        }
        if (a == StringTable5.Lookup(-844725878))
        {
            val = ChildNode7.OptionKind.OneCell;
            return true;
        }
        if (a == StringTable5.Lookup(-845100020))
        {
            val = ChildNode7.OptionKind.TwoCell;
            return true;
        }
        if (a == StringTable5.Lookup(-845100000))
        {
            val = ChildNode7.OptionKind.Picture;
            return true;
        }
        if (a == StringTable5.Lookup(-844714411))
        {
            val = ChildNode7.OptionKind.Unset;
            return true;
        }
        // As in the exact parser, a failed match sets Absolute and returns false.
        val = ChildNode7.OptionKind.Absolute;
        return false;
    }
}
