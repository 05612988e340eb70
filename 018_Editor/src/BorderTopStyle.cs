/*
 * Models one border-top-style value as a single byte index: indexes 0 through 9 are the border
 * style kinds that BorderStyle2 converts to and from, and 10, 11 and 12 are the Inherit, Initial
 * and Unset instances. ValueText turns the index back into text, and Serialize and SerializeTo
 * pair that text with the property name for MarkupWriter. Equality and hashing look only at the
 * index.
 */
using System;
using System.IO;

/// <summary>
/// Represents the <c>border-top-style</c> value.
/// </summary>
internal struct BorderTopStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderTopStyle>
{
    /// <summary>
    /// <c>"border-top-style"</c>
    /// </summary>
    public const string Name = "border-top-style";

    /// <summary>
    /// Only the private constructor sets this, so every value comes from FromStyleKind or from one
    /// of the three keyword fields; a default(BorderTopStyle) holds 0.
    /// </summary>
    private readonly byte index;

    private BorderTopStyle(byte index)
    {
        this.index = index;
    }

    public static readonly BorderTopStyle Default = FromStyleKind(BorderStyle2.None);

    public static readonly BorderTopStyle Inherit = new BorderTopStyle(10);

    public static readonly BorderTopStyle Initial = new BorderTopStyle(11);

    public static readonly BorderTopStyle Unset = new BorderTopStyle(12);

    public string PropertyName
    {
        get
        {
            return StringResolver.Resolve(-1069137832);
        }
    }

    public bool IsSerializable
    {
        get
        {
            return false;
        }
    }

    public ValueKind NodeKind
    {
        get
        {
            return ValueKind.Keyword;
        }
    }

    public bool IsDefault
    {
        get
        {
            return index == 0;
        }
    }

    public bool IsValid
    {
        get
        {
            return index > 9;
        }
    }

    public bool IsStyleKind()
    {
        // The index >= 0 test always holds for a byte, so only the upper bound matters: index 9
        // gives true, while 10 (Inherit) gives false.
        return index >= 0 && !(index > 9);
    }

    public BorderStyle2 ToStyleKind()
    {
        // Inherit, Initial and Unset have no style kind, so asking one of them for it throws
        // rather than returning a value.
        if (IsStyleKind())
            return BorderStyle2.FromIndex(index);

        throw new InvalidOperationException(StringResolver.Resolve(-1069121443));
    }

    public string ValueText
    {
        get
        {
            if (index >= 0 && index <= 9)
                return BorderStyle2.FromIndex(index).GetKeyword();

            if (index == 10)
                return StringResolver.Resolve(-1069031508);

            if (index == 11)
                return StringResolver.Resolve(-1069031580);

            if (index == 12)
                return StringResolver.Resolve(-1069031620);

            // Reached only by an index above 12, which can enter through FromStyleKind if GetIndex
            // returns such a number; the index is placed in the message.
            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), index));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137832), ValueText, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137832), ValueText, options, writer);
    }

    public bool Equals(BorderTopStyle other)
    {
        return index == other.index;
    }

    /// <summary>
    /// Boxes the argument and goes through Equals(object), so any IOptionalValue that is not a
    /// BorderTopStyle compares unequal.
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

        return obj is BorderTopStyle && Equals((BorderTopStyle)obj);
    }

    public override int GetHashCode()
    {
        return index.GetHashCode();
    }

    public static bool operator ==(BorderTopStyle left, BorderTopStyle right)
    {
        return left.index == right.index;
    }

    public static bool operator !=(BorderTopStyle left, BorderTopStyle right)
    {
        return !(left.index == right.index);
    }

    public static BorderTopStyle FromStyleKind(BorderStyle2 style)
    {
        // There is no range check here: whatever GetIndex returns becomes the index, and ValueText
        // and ToStyleKind decide later whether it is usable.
        return new BorderTopStyle(style.GetIndex());
    }
}
