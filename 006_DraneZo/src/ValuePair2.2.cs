/// <summary>
/// Holds an immutable pair of ComparableValue items with value equality. ==, != and Equals all go
/// through Matches, which compares first and then second using their own Equals. GetIdentifier,
/// which also serves as GetHashCode, combines the two hashes so that equal pairs hash alike.
/// IsValid holds only when both values are defined, and Empty pairs two ComparableValue.None
/// values.
/// </summary>
internal struct ValuePair2 : IIdentifierSource
{
    private readonly ComparableValue first;
    private readonly ComparableValue second;

    public ValuePair2(ComparableValue first, ComparableValue second)
    {
        this.first = first;
        this.second = second;
    }

    public static readonly ValuePair2 Empty = new ValuePair2(ComparableValue.None, ComparableValue.None);

    internal ComparableValue First()
    {
        return this.first;
    }

    internal ComparableValue Second()
    {
        return this.second;
    }

    internal bool IsValid()
    {
        if (first.IsDefined())
            return second.IsDefined();
        return false;
    }

    public static bool operator !=(ValuePair2 left, ValuePair2 right)
    {
        return !(left == right);
    }

    public static bool operator ==(ValuePair2 left, ValuePair2 right)
    {
        return left.Matches(right);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // Only a boxed ValuePair2 can compare equal; an object of any other type is unequal.
        if (!(obj is ValuePair2))
            return false;
        return Matches((ValuePair2) obj);
    }

    public bool Matches(ValuePair2 other)
    {
        if (first.Equals(other.first))
            return second.Equals(other.second);
        return false;
    }

    public int GetIdentifier()
    {
        // The hash is (391 + h1) * 23 + h2; for example, hashes 1 and 2 give 392 * 23 + 2 = 9018.
        // The order of the values affects the result, so swapping them generally gives a different
        // hash.
        int hash = (391 + first.GetHashCode()) * 23;
        return hash + second.GetHashCode();
    }

    public override int GetHashCode()
    {
        return GetIdentifier();
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-845094274), (object) first, (object) second);
    }
}
