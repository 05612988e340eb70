/*
 * An immutable scale and order pair with value equality. Two values are equal only when both
 * fields match, and the hash code combines the same fields.
 */
using System;

struct Measurement4 : IEquatable<Measurement4>
{
    readonly float scale;
    readonly int order;

    public Measurement4(float scale, int order)
    {
        this.scale = scale;
        this.order = order;
    }
    internal float GetScale()
    {
        return scale;
    }

    internal int GetOrder()
    {
        return order;
    }
    #region IEquatable<Measurement4> members

    public bool Equals(Measurement4 other)
    {
        // float.Equals treats NaN as equal to NaN, so two NaN scales with the same order compare
        // equal.
        return scale.Equals(other.scale) && order == other.order;
    }

    #endregion

    #region comparison

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(obj, null))
        {
            return false;
        }
        return obj is Measurement4 && Equals((Measurement4)obj);
    }

    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so this computes (scale hash × 397) ^ order.
        return scale.GetHashCode() * 397 ^ order;
    }

    #endregion
}
