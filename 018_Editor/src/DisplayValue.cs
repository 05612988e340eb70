/*
 * Represents one option of the property named by Name as a single byte, with twenty predefined
 * instances that are equal whenever their bytes match. TryFromKeyword turns text into an instance
 * by testing it against table strings case-insensitively, top to bottom, and returns the first
 * match or null.
 */
using System;

internal struct DisplayValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<DisplayValue>
{
    public const string Name = "display";

    /// <summary>
    /// The only state: equality and hashing read just this byte, so any two instances holding the
    /// same code are interchangeable.
    /// </summary>
    private readonly byte value;

    private DisplayValue(byte value)
    {
        this.value = value;
    }

    /// <summary>
    /// The private constructor limits values to these twenty codes, 0 through 19;
    /// default(DisplayValue) also holds 0 and so equals DisplayOption0.
    /// </summary>
    public static readonly DisplayValue DisplayOption0 = new DisplayValue(0);

    public static readonly DisplayValue DisplayOption1 = new DisplayValue(1);

    public static readonly DisplayValue DisplayOption2 = new DisplayValue(2);

    public static readonly DisplayValue DisplayOption3 = new DisplayValue(3);

    public static readonly DisplayValue DisplayOption4 = new DisplayValue(4);

    public static readonly DisplayValue DisplayOption5 = new DisplayValue(5);

    public static readonly DisplayValue DisplayOption6 = new DisplayValue(6);

    public static readonly DisplayValue DisplayOption7 = new DisplayValue(7);

    public static readonly DisplayValue DisplayOption8 = new DisplayValue(8);

    public static readonly DisplayValue DisplayOption9 = new DisplayValue(9);

    public static readonly DisplayValue DisplayOption10 = new DisplayValue(10);

    public static readonly DisplayValue DisplayOption11 = new DisplayValue(11);

    public static readonly DisplayValue DisplayOption12 = new DisplayValue(12);

    public static readonly DisplayValue DisplayOption13 = new DisplayValue(13);

    public static readonly DisplayValue DisplayOption14 = new DisplayValue(14);

    public static readonly DisplayValue DisplayOption15 = new DisplayValue(15);

    public static readonly DisplayValue DisplayOption16 = new DisplayValue(16);

    public static readonly DisplayValue DisplayOption17 = new DisplayValue(17);

    public static readonly DisplayValue DisplayOption18 = new DisplayValue(18);

    public static readonly DisplayValue DisplayOption19 = new DisplayValue(19);

    public bool Equals(DisplayValue other)
    {
        return this.value == other.value;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        else
        {
            // The is-test before unboxing turns a boxed value of any other type, even another
            // IKeywordValue2, into a plain false instead of a cast exception.
            return obj is DisplayValue && this.Equals((DisplayValue)obj);
        }
    }

    public override int GetHashCode()
    {
        // Hashing the same byte that Equals compares keeps equal instances in the same hash
        // bucket.
        return this.value.GetHashCode();
    }

    public static bool operator ==(DisplayValue left, DisplayValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(DisplayValue left, DisplayValue right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// A null keyword matches nothing, because string.Equals with a null argument returns false, so
    /// it falls through every branch to the null result.
    /// </summary>
    public static DisplayValue? TryFromKeyword(string keyword)
    {
        // Order matters: the first table string that matches wins, so a keyword equal to two
        // entries ignoring case would always yield the earlier option.
        if (StringTable.Lookup(2080278101).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption0;
        }
        else if (StringTable.Lookup(2080141810).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption1;
        }
        else if (StringTable.Lookup(2080278118).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption2;
        }
        else if (StringTable.Lookup(2080278130).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption3;
        }
        else if (StringTable.Lookup(2080278146).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption4;
        }
        else if (StringTable.Lookup(2080278161).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption5;
        }
        else if (StringTable.Lookup(2080278180).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption6;
        }
        else if (StringTable.Lookup(2080278192).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption7;
        }
        else if (StringTable.Lookup(2080278212).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption8;
        }
        else if (StringTable.Lookup(2080278229).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption9;
        }
        else if (StringTable.Lookup(2080278248).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption10;
        }
        else if (StringTable.Lookup(2080307457).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption11;
        }
        else if (StringTable.Lookup(2080307486).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption12;
        }
        else if (StringTable.Lookup(2080307511).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption13;
        }
        else if (StringTable.Lookup(2080307527).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption14;
        }
        else if (StringTable.Lookup(2080307545).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption15;
        }
        else if (StringTable.Lookup(2080307556).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return DisplayOption16;
        }
        else
        {
            // Returning null rather than a default option lets callers tell unrecognized text
            // apart from DisplayOption0, which default(DisplayValue) would equal.
            return null;
        }
    }
}
