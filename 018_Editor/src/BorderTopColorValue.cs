using System;

internal sealed class BorderTopColorValue : KeywordValueBase, IEquatable<BorderTopColorValue>
{
    public const string Name = "border-top-color";

    public BorderTopColorValue()
    {
    }

    private BorderTopColorValue(byte keyword)
        : base(keyword)
    {
    }

    private BorderTopColorValue(CssColor color)
        : base(color)
    {
    }

    public static readonly BorderTopColorValue Default = new BorderTopColorValue(CssColor.CurrentColorInstance);

    public static readonly BorderTopColorValue Transparent = new BorderTopColorValue(CssColor.TransparentInstance);

    public static readonly BorderTopColorValue CurrentColor = new BorderTopColorValue((byte)1);

    public static readonly BorderTopColorValue Inherit = new BorderTopColorValue((byte)2);

    public static readonly BorderTopColorValue Initial = new BorderTopColorValue((byte)3);

    public bool Equals(BorderTopColorValue other)
    {
        return KeywordValueBase.dnb(this, other);
    }

    public override bool Equals(object obj)
    {
        return KeywordValueBase.dnb(this, obj);
    }

    public override int GetHashCode()
    {
        return 111 * base.GetHashCode();
    }

    public static bool operator ==(BorderTopColorValue left, BorderTopColorValue right)
    {
        return KeywordValueBase.dnb(left, right);
    }

    public static bool operator !=(BorderTopColorValue left, BorderTopColorValue right)
    {
        return !KeywordValueBase.dnb(left, right);
    }
}
