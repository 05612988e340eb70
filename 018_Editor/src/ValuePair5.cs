/*
 * A readonly pair of two CSS values that also serves as an IBorder. It compares by value and
 * prints both values around a separator string from the string table. Two pairs are equal only
 * when both halves match in order.
 */
using System;

// Value made of two CSS values.
readonly struct ValuePair5 : IEquatable<ValuePair5>, IBorder, IEquatable<IBorder>
{
    private readonly CssValue mFirst;
    private readonly CssValue mSecond;

    // Initializes instance of ValuePair5 with the specified values.
    private ValuePair5(CssValue first, CssValue second)
    {
        mFirst = first;
        mSecond = second;
    }

    // Pair of two empty values.
    public static readonly ValuePair5 Zero = new ValuePair5(CssValue.Empty, CssValue.Empty);

    public override string ToString()
    {
        return mFirst.ToString() + StringTable.Lookup(2080126760) + mSecond.ToString();
    }


    public bool Equals(ValuePair5 other)
    {
        if (!this.mFirst.Equals(other.mFirst))
            return false;
        return this.mSecond.Equals(other.mSecond);
    }

    public bool Equals(IBorder other)
    {
        if (other == null)
            return false;
        // An IBorder holding a boxed ValuePair5 is unboxed and compared field by field; any other
        // IBorder implementation is never equal.
        return other is ValuePair5 && Equals((ValuePair5)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        return obj is ValuePair5 && Equals((ValuePair5)obj);
    }

    public override int GetHashCode()
    {
        // Multiplying the first hash by 397 mixes order into the result, so swapped halves usually
        // hash differently; e.g. hashes 1 and 2 give 397 ^ 2 = 399.
        return (mFirst.GetHashCode() * 397) ^ mSecond.GetHashCode();
    }

    public static bool operator ==(ValuePair5 a, ValuePair5 b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(ValuePair5 a, ValuePair5 b)
    {
        return !a.Equals(b);
    }
}
