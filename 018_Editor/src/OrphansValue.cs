/*
 * Holds the orphans value as a short count. Default is 2, and the negative counts -1, -2 and -3
 * mark the Unlimited, Limited and Strict presets. Equality, hashing and both operators use the
 * count alone.
 */
using System;

internal readonly partial struct OrphansValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<OrphansValue>
{
    readonly short count;

    /// <summary>
    /// This constructor is private, so outside these four presets the only other value is
    /// default(OrphansValue), whose count is 0.
    /// </summary>
    OrphansValue(short value)
    {
        count = value;
    }

    public static readonly OrphansValue Default = new OrphansValue(2);
    public static readonly OrphansValue Unlimited = new OrphansValue(-1);
    public static readonly OrphansValue Limited = new OrphansValue(-2);
    public static readonly OrphansValue Strict = new OrphansValue(-3);

    public const string Name = "orphans";

    public bool Equals(OrphansValue other)
    {
        return count == other.count;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is OrphansValue && Equals((OrphansValue)obj);
    }

    public override int GetHashCode()
    {
        return count.GetHashCode();
    }

    public static bool operator ==(OrphansValue left, OrphansValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(OrphansValue left, OrphansValue right)
    {
        return !left.Equals(right);
    }
}
