/*
 * Wraps a decimal percentage as an IKey with value equality, alongside private named levels from
 * 50 to 200 with Normal at 100.
 */
using System;

internal partial struct RatePercent : IKey, IEquatable<RatePercent>
{
    private readonly decimal value;

    private RatePercent(decimal value)
    {
        this.value = value;
    }

    /// <summary>
    /// The levels step by 12.5 from 50 up to 125, then jump to 150 and 200.
    /// </summary>
    private static readonly decimal UltraCondensed = 50m;
    private static readonly decimal ExtraCondensed = 62.5m;

    private static readonly decimal Condensed = 75m;
    private static readonly decimal SemiCondensed = 87.5m;

    private static readonly decimal Normal = 100m;
    private static readonly decimal SemiExpanded = 112.5m;

    private static readonly decimal Expanded = 125m;

    private static readonly decimal ExtraExpanded = 150m;

    private static readonly decimal UltraExpanded = 200m;

    public bool Equals(RatePercent other)
    {
        // Equality compares ToScaledValue() of both sides, not the stored decimal directly, and
        // both operators route through it.
        return this.ToScaledValue() == other.ToScaledValue();
    }

    public override bool Equals(object obj)
    {
        // Guard.IsNull rejects null up front; any other type fails the is-test and yields false.
        if (Guard.IsNull(obj))
        {
            return false;
        }
        else
        {
            return obj is RatePercent && this.Equals((RatePercent)obj);
        }
    }

    public override int GetHashCode()
    {
        return this.value.GetHashCode();
    }

    public static bool operator ==(RatePercent left, RatePercent right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(RatePercent left, RatePercent right)
    {
        return !left.Equals(right);
    }
}
