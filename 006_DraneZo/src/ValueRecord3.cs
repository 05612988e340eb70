/*
 * Seventeen CssValue fields compared and hashed as one value. The copy constructor copies them
 * field by field, and equality and the hash both visit all seventeen in order. Two records are
 * therefore equal only when each matching pair of fields is equal.
 */
using System;

internal struct ValueRecord3 : IEquatable<ValueRecord3>
{
    public CssValue Value01;
    public CssValue Value02;
    public CssValue Value03;
    public CssValue Value04;
    public CssValue Value05;
    public CssValue Value06;
    public CssValue Value07;
    public CssValue Value08;
    public CssValue Value09;
    public CssValue Value10;
    public CssValue Value11;
    public CssValue Value12;
    public CssValue Value13;
    public CssValue Value14;
    public CssValue Value15;
    public CssValue Value16;
    public CssValue Value17;

    public ValueRecord3(ValueRecord3 other)
    {
        Value01 = other.Value01;
        Value02 = other.Value02;
        Value03 = other.Value03;
        Value04 = other.Value04;
        Value05 = other.Value05;
        Value06 = other.Value06;
        Value07 = other.Value07;
        Value08 = other.Value08;
        Value09 = other.Value09;
        Value10 = other.Value10;
        Value11 = other.Value11;
        Value12 = other.Value12;
        Value13 = other.Value13;
        Value14 = other.Value14;
        Value15 = other.Value15;
        Value16 = other.Value16;
        Value17 = other.Value17;
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running hash by 397 and XORs in the next field, so earlier
        // fields are mixed in more times and order matters. For field hashes 1 and 2 in the first
        // two places, the first step gives 1*397 ^ 2 = 399; swapping them gives 2*397 ^ 1 = 795.
        return (((((((((((((((Value01.GetHashCode() * 397 ^ Value02.GetHashCode()) * 397 ^ Value03.GetHashCode()) * 397 ^ Value04.GetHashCode()) * 397 ^ Value05.GetHashCode())
               * 397 ^ Value06.GetHashCode()) * 397 ^ Value07.GetHashCode()) * 397 ^ Value08.GetHashCode()) * 397 ^ Value09.GetHashCode()) * 397 ^ Value10.GetHashCode())
               * 397 ^ Value11.GetHashCode()) * 397 ^ Value12.GetHashCode()) * 397 ^ Value13.GetHashCode()) * 397 ^ Value14.GetHashCode()) * 397 ^ Value15.GetHashCode())
               * 397 ^ Value16.GetHashCode()) * 397 ^ Value17.GetHashCode();
    }

    public bool Equals(ValueRecord3 other)
    {
        // The && chain checks from Value01 to Value17 and stops at the first pair that differs.
        if (Value01.Equals(other.Value01) && Value02.Equals(other.Value02) && Value03.Equals(other.Value03) && Value04.Equals(other.Value04) && Value05.Equals(other.Value05) && Value06.Equals(other.Value06)
            && Value07.Equals(other.Value07) && Value08.Equals(other.Value08) && Value09.Equals(other.Value09) && Value10.Equals(other.Value10) && Value11.Equals(other.Value11) && Value12.Equals(other.Value12)
            && Value13.Equals(other.Value13) && Value14.Equals(other.Value14) && Value15.Equals(other.Value15) && Value16.Equals(other.Value16) && Value17.Equals(other.Value17))
        {
            return true;
        }

        return false;
    }
}
