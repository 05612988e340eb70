/*
 * Keyword value for border-top-right-radius built on KeywordBase. Its three shared presets differ
 * only by a size byte from 1 to 3, and every Equals overload and operator defers to
 * KeywordBase.AreEqual.
 */
using System;

internal sealed class BorderTopRightRadiusValue : KeywordBase, IEquatable<BorderTopRightRadiusValue>
{
    public BorderTopRightRadiusValue() { }

    /// <summary>
    /// This constructor is private, so only the presets pass a size and a NodePair to the base.
    /// </summary>
    BorderTopRightRadiusValue(byte size, NodePair unit) : base(size, unit) { }

    public static readonly BorderTopRightRadiusValue Primary = new BorderTopRightRadiusValue(1, NodePair.Default);
    public static readonly BorderTopRightRadiusValue Secondary = new BorderTopRightRadiusValue(2, NodePair.Default);
    public static readonly BorderTopRightRadiusValue Tertiary = new BorderTopRightRadiusValue(3, NodePair.Default);

    public const string Name = "border-top-right-radius";

    public bool Equals(BorderTopRightRadiusValue other)
    {
        return KeywordBase.AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return KeywordBase.AreEqual(this, obj);
    }

    public override bool Equals(IKeywordValue2 obj)
    {
        return KeywordBase.AreEqual(this, obj);
    }

    public override int GetHashCode()
    {
        // Scaling the base hash by 888 keeps equal values on equal hashes, provided the base hash
        // agrees with AreEqual.
        return 888 * base.GetHashCode();
    }

    public static bool operator ==(BorderTopRightRadiusValue left, BorderTopRightRadiusValue right)
    {
        return KeywordBase.AreEqual(left, right);
    }

    public static bool operator !=(BorderTopRightRadiusValue left, BorderTopRightRadiusValue right)
    {
        return !KeywordBase.AreEqual(left, right);
    }
}
