/*
 * Represents one value of a single CSS color property as an immutable struct that is either a
 * keyword, stored as a nonzero byte, or a color held in an OptionalValue when the byte is 0. Both
 * constructors are private, so callers get values from the static instances or the two factories,
 * which always build the color form. GetColor and GetColorRaw check the byte first and throw for
 * keyword forms. CssText feeds both Serialize and SerializeTo, so the two serialization paths emit
 * the same value text.
 */
using System;
using System.IO;

internal struct BorderTopColorValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderTopColorValue>
{
    public const string Name = "border-top-color";

    /// <summary>
    /// CssText handles 1, 2 and 3 as keywords and throws for any other nonzero byte.
    /// </summary>
    private readonly byte keyword;

    /// <summary>
    /// Keyword constructors fix this at OptionalValue.Empty, because Equals and GetHashCode compare
    /// it even for keyword forms.
    /// </summary>
    private readonly OptionalValue color;

    private BorderTopColorValue(byte keyword)
    {
        this.keyword = keyword;
        color = OptionalValue.Empty;
    }

    private BorderTopColorValue(OptionalValue color)
    {
        keyword = 0;
        this.color = color;
    }

    /// <summary>
    /// Initial and Inherit are both color-form instances that differ only in the OptionalValue they
    /// wrap, so that value decides which of IsDefault, IsTransparentColor and IsConcreteColor holds
    /// for them.
    /// </summary>
    public static readonly BorderTopColorValue Initial = new BorderTopColorValue(OptionalValue.Empty);

    public static readonly BorderTopColorValue Inherit = new BorderTopColorValue(OptionalValue.Explicit);

    /// <summary>
    /// The byte casts select the keyword constructor instead of the OptionalValue one.
    /// </summary>
    public static readonly BorderTopColorValue CurrentColor = new BorderTopColorValue((byte)1);

    public static readonly BorderTopColorValue Transparent = new BorderTopColorValue((byte)2);

    public static readonly BorderTopColorValue Unspecified = new BorderTopColorValue((byte)3);

    public string PropertyName()
    {
        return StringResolver.GetString(-1069136970);
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Color;
    }

    public bool IsDefault
    {
        get
        {
            if (keyword == 0)
            {
                return color.IsEmpty();
            }
            return false;
        }
    }

    public bool IsKeyword()
    {
        return keyword > 0;
    }

    /// <summary>
    /// Keyword forms, Transparent among them, return false here; only a flagged OptionalValue in
    /// the color form counts.
    /// </summary>
    public bool IsTransparentColor()
    {
        if (keyword == 0)
        {
            return color.IsFlagged();
        }
        return false;
    }

    public bool IsConcreteColor()
    {
        if (keyword == 0)
        {
            return !color.IsEmpty();
        }
        return false;
    }

    /// <summary>
    /// Throws for every keyword form and for an empty color, so test IsConcreteColor first.
    /// </summary>
    public PackedColor GetColor()
    {
        if (IsConcreteColor())
        {
            return color.GetValue();
        }
        throw new InvalidOperationException(StringResolver.GetString(-1069117999));
    }

    /// <summary>
    /// Unlike GetColor, this returns an empty OptionalValue too, throwing only for keyword forms.
    /// </summary>
    public OptionalValue GetColorRaw()
    {
        if (keyword == 0)
        {
            return color;
        }
        throw new InvalidOperationException(StringResolver.GetString(-1069121388));
    }

    public string CssText()
    {
        switch (keyword)
        {
            case 0:
                return color.Serialize();
            case 1:
                return StringResolver.GetString(-1069031508);
            case 2:
                return StringResolver.GetString(-1069031580);
            case 3:
                return StringResolver.GetString(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), keyword));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069136970), CssText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069136970), CssText(), options, writer);
    }

    public bool Equals(BorderTopColorValue other)
    {
        return keyword == other.keyword && color == other.color;
    }

    /// <summary>
    /// Boxes the argument through Equals(object), so only another BorderTopColorValue can compare
    /// equal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj is BorderTopColorValue && Equals((BorderTopColorValue)obj);
    }

    /// <summary>
    /// Example: keyword 2 hashes as 2 * 397 = 794, XORed with the color's hash.
    /// </summary>
    public override int GetHashCode()
    {
        return keyword.GetHashCode() * 397 ^ color.GetHashCode();
    }

    public static bool operator ==(BorderTopColorValue left, BorderTopColorValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BorderTopColorValue left, BorderTopColorValue right)
    {
        return !left.Equals(right);
    }

    public static BorderTopColorValue FromColor(OptionalValue color)
    {
        return new BorderTopColorValue(color);
    }

    public static BorderTopColorValue FromCssColor(PackedColor color)
    {
        return new BorderTopColorValue(OptionalValue.Of(color));
    }
}
