/*
 * Value type for line-height made of a byte kind and a CSS value. Instances built from a byte
 * carry CssValue.Empty, and the CssValue constructor always sets kind 1. Equality compares both
 * fields, and the operators forward to Equals.
 */
using System;

internal struct LineHeightValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<LineHeightValue>
{
    public const string Name = "line-height";

    private readonly byte kind;
    private readonly CssValue value;

    private LineHeightValue(byte kind)
    {
        this.kind = kind;
        value = CssValue.Empty;
    }

    private LineHeightValue(CssValue value)
    {
        kind = 1;
        this.value = value;
    }

    /// <summary>
    /// The shared instances use kinds 0, 2, 3 and 4. Kind 1 is used only by values built from a
    /// CssValue.
    /// </summary>
    public static readonly LineHeightValue Default = new LineHeightValue((byte)0);
    public static readonly LineHeightValue Number = new LineHeightValue((byte)2);
    public static readonly LineHeightValue Length = new LineHeightValue((byte)3);
    public static readonly LineHeightValue Percentage = new LineHeightValue((byte)4);

    public bool Equals(LineHeightValue other)
    {
        return kind == other.kind && value == other.value;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }
        return obj is LineHeightValue && Equals((LineHeightValue)obj);
    }

    public override int GetHashCode()
    {
        // Multiplying the kind hash by 397 before the XOR spreads the two fields apart. For
        // example, kind 2 contributes 794 before the value hash is mixed in.
        return kind.GetHashCode() * 397 ^ value.GetHashCode();
    }

    public static bool operator ==(LineHeightValue a, LineHeightValue b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(LineHeightValue a, LineHeightValue b)
    {
        return !a.Equals(b);
    }
}
