/*
 * Keyword value for border-right-width with six shared instances: auto, thin, medium, thick,
 * inherit and initial. Equality and both operators delegate to KeywordValueBase.AreEqual, and the
 * hash is derived from the base hash.
 */
using System;

internal sealed class BorderRightWidthValue : KeywordValueBase, IEquatable<BorderRightWidthValue>
{
    public const string Name = "border-right-width";

    public BorderRightWidthValue()
    {
    }

    private BorderRightWidthValue(byte kind) : base(kind)
    {
    }

    private BorderRightWidthValue(ValueMode mode) : base(mode)
    {
    }

    /// <summary>
    /// Auto, Thin and Medium are built from ValueMode values, and the remaining three from byte
    /// kinds 1 to 3.
    /// </summary>
    public static readonly BorderRightWidthValue Auto = new BorderRightWidthValue(ValueMode.Default);
    public static readonly BorderRightWidthValue Thin = new BorderRightWidthValue(ValueMode.Flag);
    public static readonly BorderRightWidthValue Medium = new BorderRightWidthValue(ValueMode.Marker);
    public static readonly BorderRightWidthValue Thick = new BorderRightWidthValue((byte)1);
    public static readonly BorderRightWidthValue Inherit = new BorderRightWidthValue((byte)2);
    public static readonly BorderRightWidthValue Initial = new BorderRightWidthValue((byte)3);

    public bool Equals(BorderRightWidthValue other)
    {
        return KeywordValueBase.AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return KeywordValueBase.AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
        // Equal values share a base hash, so scaling it by the constant 222 still gives equal
        // instances the same hash.
        return 222 * base.GetHashCode();
    }

    public static bool operator ==(BorderRightWidthValue a, BorderRightWidthValue b)
    {
        return KeywordValueBase.AreEqual(a, b);
    }

    public static bool operator !=(BorderRightWidthValue a, BorderRightWidthValue b)
    {
        return !KeywordValueBase.AreEqual(a, b);
    }
}
