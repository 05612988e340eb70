/*
 * Defines a keyword type for the CSS border-top-left-radius property, with three shared preset
 * instances built from byte codes 1, 2 and 3. Every equality check, both the Equals overloads and
 * the operators, goes through KeywordBase.enh.
 */
using System;

internal sealed class BorderTopLeftRadius : KeywordBase, IEquatable<BorderTopLeftRadius>
{
    public const string Name = "border-top-left-radius";

    public BorderTopLeftRadius()
    {
    }

    private BorderTopLeftRadius(byte value, NodePair pair)
        : base(value, pair)
    {
    }

    /// <summary>
    /// Static presets, each pairing its byte with NodePair.Default, created once when the type is
    /// initialized.
    /// </summary>
    public static readonly BorderTopLeftRadius ValueOne = new BorderTopLeftRadius(1, NodePair.Default);
    public static readonly BorderTopLeftRadius ValueTwo = new BorderTopLeftRadius(2, NodePair.Default);
    public static readonly BorderTopLeftRadius ValueThree = new BorderTopLeftRadius(3, NodePair.Default);

    public bool Equals(BorderTopLeftRadius other)
    {
        return KeywordBase.enh(this, other);
    }

    public override bool Equals(object obj)
    {
        return KeywordBase.enh(this, obj);
    }

    public override bool Equals(IKeywordValue2 other)
    {
        return KeywordBase.enh(this, (object)other);
    }

    /// <summary>
    /// Multiplies the base hash by 333. Instances that share a base hash therefore still share this
    /// hash.
    /// </summary>
    public override int GetHashCode()
    {
        return 333 * base.GetHashCode();
    }

    public static bool operator ==(BorderTopLeftRadius left, BorderTopLeftRadius right)
    {
        return KeywordBase.enh(left, right);
    }

    public static bool operator !=(BorderTopLeftRadius left, BorderTopLeftRadius right)
    {
        return !KeywordBase.enh(left, right);
    }
}
