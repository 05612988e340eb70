/*
 * Stores one option of the property named by Name as a single byte, with eight predefined
 * instances compared and hashed by that byte. TryFromKeyword matches text case-insensitively
 * against table strings in order and returns the first matching option or null.
 */
using System;

internal struct WhiteSpaceValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<WhiteSpaceValue>
{
    public const string Name = "white-space";

    /// <summary>
    /// The only state; two instances holding the same code are equal and hash alike.
    /// </summary>
    private readonly byte value;

    private WhiteSpaceValue(byte value)
    {
        this.value = value;
    }

    public static readonly WhiteSpaceValue WhiteSpaceOption0 = new WhiteSpaceValue(0);

    public static readonly WhiteSpaceValue WhiteSpaceOption1 = new WhiteSpaceValue(1);

    public static readonly WhiteSpaceValue WhiteSpaceOption2 = new WhiteSpaceValue(2);

    public static readonly WhiteSpaceValue WhiteSpaceOption3 = new WhiteSpaceValue(3);

    public static readonly WhiteSpaceValue WhiteSpaceOption4 = new WhiteSpaceValue(4);

    public static readonly WhiteSpaceValue WhiteSpaceOption5 = new WhiteSpaceValue(5);

    public static readonly WhiteSpaceValue WhiteSpaceOption6 = new WhiteSpaceValue(6);

    public static readonly WhiteSpaceValue WhiteSpaceOption7 = new WhiteSpaceValue(7);

    public bool Equals(WhiteSpaceValue other)
    {
        return this.value == other.value;
    }

    public override bool Equals(object obj)
    {
        // Guard.IsNull handles null first; a boxed value of any other type then fails the is-test
        // and compares unequal rather than throwing.
        if (Guard.IsNull(obj))
        {
            return false;
        }
        else
        {
            return obj is WhiteSpaceValue && this.Equals((WhiteSpaceValue)obj);
        }
    }

    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }

    public static bool operator ==(WhiteSpaceValue left, WhiteSpaceValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(WhiteSpaceValue left, WhiteSpaceValue right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Only options 0 through 4 have a keyword branch, so WhiteSpaceOption5, WhiteSpaceOption6 and
    /// WhiteSpaceOption7 never come from here; a null keyword makes every Equals call false and so
    /// returns null.
    /// </summary>
    public static WhiteSpaceValue? TryFromKeyword(string keyword)
    {
        if (StringTable.Lookup(2080163843).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return WhiteSpaceOption0;
        }
        else if (StringTable.Lookup(2080306573).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return WhiteSpaceOption1;
        }
        else if (StringTable.Lookup(2080306590).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return WhiteSpaceOption2;
        }
        else if (StringTable.Lookup(2080306596).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return WhiteSpaceOption3;
        }
        else if (StringTable.Lookup(2080306615).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return WhiteSpaceOption4;
        }
        else
        {
            // Null marks unrecognized text, distinct from WhiteSpaceOption0, which
            // default(WhiteSpaceValue) equals.
            return null;
        }
    }
}
