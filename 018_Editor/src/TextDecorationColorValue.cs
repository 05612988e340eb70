/*
 * Represents one value of a single CSS color property as an immutable struct tagged by a kind
 * byte: 0 for the unset default, 1 for a color held in the color field, and 2 to 4 for keywords.
 * The constructor is private, so callers get values from the static instances or the two
 * factories, and both factories use kind 1. CssText switches on the kind and feeds both Serialize
 * and SerializeTo. Equality and hashing combine the kind with the color.
 */
using System;
using System.IO;

internal struct TextDecorationColorValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TextDecorationColorValue>
{
    public const string Name = "text-decoration-color";

    private readonly PackedColor color;

    private readonly byte kind;

    private TextDecorationColorValue(PackedColor color, byte kind)
    {
        this.color = color;
        this.kind = kind;
    }

    public static readonly TextDecorationColorValue Unset = new TextDecorationColorValue(PackedColor.NamedColors.Empty, 0);

    /// <summary>
    /// None shares kind 1 with concrete colors and holds NamedColors.Empty, so GetColor returns
    /// that empty color for it and CssText serializes it like any other color.
    /// </summary>
    public static readonly TextDecorationColorValue None = new TextDecorationColorValue(PackedColor.NamedColors.Empty, 1);

    public static readonly TextDecorationColorValue CurrentColor = new TextDecorationColorValue(PackedColor.NamedColors.Empty, 2);

    public static readonly TextDecorationColorValue Inherit = new TextDecorationColorValue(PackedColor.NamedColors.Empty, 3);

    public static readonly TextDecorationColorValue Transparent = new TextDecorationColorValue(PackedColor.NamedColors.Empty, 4);

    public string PropertyName()
    {
        return StringResolver.GetString(-1069136685);
    }

    public bool IsSerializable()
    {
        return false;
    }

    public bool IsDefault
    {
        get { return kind == 0; }
    }

    /// <summary>
    /// Kind 0 and kind 1, None included, are not keywords.
    /// </summary>
    public bool IsKeyword()
    {
        return kind >= 2 && kind <= 4;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Color;
    }

    /// <summary>
    /// Only kind 1 carries a color; the unset default and the keywords throw.
    /// </summary>
    public PackedColor GetColor()
    {
        if (kind != 1)
        {
            throw new InvalidOperationException(StringResolver.GetString(-1069117999));
        }
        return color;
    }

    public string CssText()
    {
        switch (kind)
        {
            case 0:
                return StringResolver.GetString(-1069029631);
            case 1:
                return color.SerializeDefault();
            case 2:
                // Kinds 2 to 4 resolve the same three string ids that BorderTopColorValue uses for
                // its keywords 1 to 3.
                return StringResolver.GetString(-1069031508);
            case 3:
                return StringResolver.GetString(-1069031580);
            case 4:
                return StringResolver.GetString(-1069031620);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), kind));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069136685), CssText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069136685), CssText(), options, writer);
    }

    public bool Equals(TextDecorationColorValue other)
    {
        return kind == other.kind && color == other.color;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }
        return obj is TextDecorationColorValue && Equals((TextDecorationColorValue)obj);
    }

    public override int GetHashCode()
    {
        // Example: kind 1 hashes as 1 * 397 = 397, XORed with the color's hash.
        return kind.GetHashCode() * 397 ^ color.GetHashCode();
    }

    public static bool operator ==(TextDecorationColorValue left, TextDecorationColorValue right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TextDecorationColorValue left, TextDecorationColorValue right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// A zero color maps to None instead of a new kind 1 value.
    /// </summary>
    public static TextDecorationColorValue FromColor(PackedColor color)
    {
        if (color.IsZero())
        {
            return None;
        }
        return new TextDecorationColorValue(color, 1);
    }

    /// <summary>
    /// Color.IsEmpty is true only for an uninitialized System.Drawing.Color, so the named
    /// Transparent color still converts through PackedColor.FromColor.
    /// </summary>
    public static TextDecorationColorValue FromDrawingColor(System.Drawing.Color color)
    {
        if (color.IsEmpty)
        {
            return None;
        }
        return new TextDecorationColorValue(PackedColor.FromColor(color), 1);
    }
}
