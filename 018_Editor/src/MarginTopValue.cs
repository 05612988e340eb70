/*
 * Value for margin-top built on ValueBase, with five shared instances. Four come from byte kinds 0
 * to 3, and Inherit comes from DimensionValue.Full. Equality and both operators delegate to
 * ValueBase.AreEqual.
 */
using System;

internal sealed class MarginTopValue : ValueBase, IEquatable<MarginTopValue>
{
    public const string Name = "margin-top";

    public MarginTopValue()
    {
    }

    private MarginTopValue(byte kind) : base(kind)
    {
    }

    private MarginTopValue(DimensionValue dimension) : base(dimension)
    {
    }

    public static readonly MarginTopValue Auto = new MarginTopValue((byte)0);
    public static readonly MarginTopValue Inherit = new MarginTopValue(DimensionValue.Full);
    public static readonly MarginTopValue Zero = new MarginTopValue((byte)1);
    public static readonly MarginTopValue Small = new MarginTopValue((byte)2);
    public static readonly MarginTopValue Large = new MarginTopValue((byte)3);

    public bool Equals(MarginTopValue other)
    {
        return ValueBase.AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return ValueBase.AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
        // Equal values share a base hash, so scaling it by 555 still gives them the same hash.
        return 555 * base.GetHashCode();
    }

    public static bool operator ==(MarginTopValue a, MarginTopValue b)
    {
        return ValueBase.AreEqual(a, b);
    }

    public static bool operator !=(MarginTopValue a, MarginTopValue b)
    {
        return !ValueBase.AreEqual(a, b);
    }
}
