/*
 * Represents one border-left-style value as a single byte: 0 to 9 are BorderStyle2 indices, and
 * 10, 11 and 12 are the Inherit, Initial and Unset fields. Keyword turns the byte into text,
 * either through BorderStyle2 or a resolved string, and Serialize and SerializeTo pair that text
 * with the property name. Equality, hashing and both operators compare only this byte.
 */
using System;
using System.IO;

internal struct BorderLeftStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderLeftStyle>
{
    public const string Name = "border-left-style";

    /// <summary>
    /// Bytes above 12 make Keyword, and with it both serialize methods, throw.
    /// </summary>
    private readonly byte _value;

    private BorderLeftStyle(byte borderLeftStyle)
    {
        _value = borderLeftStyle;
    }

    public static readonly BorderLeftStyle BaseStyle = FromStyleKind(BorderStyle2.None);

    public static readonly BorderLeftStyle Inherit = new BorderLeftStyle(10);

    public static readonly BorderLeftStyle Initial = new BorderLeftStyle(11);

    public static readonly BorderLeftStyle Unset = new BorderLeftStyle(12);

    public string CssName
    {
        get { return StringResolver.Resolve(-1069137898); }
    }

    public bool IsSerializable
    {
        get { return false; }
    }

    public ValueKind Kind
    {
        get { return ValueKind.Keyword; }
    }

    public bool IsDefault
    {
        get { return _value == 0; }
    }

    /// <summary>
    /// True only for bytes 10, 11 and 12, which are read from the three static fields.
    /// </summary>
    public bool IsGlobalKeyword
    {
        get
        {
            return
                _value == Inherit._value ||
                _value == Initial._value ||
                _value == Unset._value;
        }
    }

    /// <summary>
    /// Accepts the range 0 to 9 inclusive; the lower bound always holds for a byte.
    /// </summary>
    public bool IsKeywordValue()
    {
        return _value >= 0 && _value < 10;
    }

    /// <summary>
    /// Calling this on a global keyword value such as Inherit throws InvalidOperationException
    /// instead of returning a style.
    /// </summary>
    public BorderStyle2 GetStyleKind()
    {
        if (IsKeywordValue())
        {
            return BorderStyle2.FromIndex(_value);
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069121443));
    }

    public string Keyword
    {
        get
        {
            // For example, a byte of 3 yields BorderStyle2.FromIndex(3).GetKeyword().
            if (_value >= 0 && _value < 10)
            {
                return BorderStyle2.FromIndex(_value).GetKeyword();
            }

            if (_value == 10)
            {
                return StringResolver.Resolve(-1069031508);
            }

            if (_value == 11)
            {
                return StringResolver.Resolve(-1069031580);
            }

            if (_value == 12)
            {
                return StringResolver.Resolve(-1069031620);
            }

            throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), _value));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        // Uses the same resolved name as CssName, and because Keyword is read, an out-of-range
        // byte throws here as well.
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069137898), Keyword, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069137898), Keyword, options, writer);
    }
    
    public bool Equals(BorderLeftStyle other)
    {
        return _value == other._value;
    }
    
    /// <summary>
    /// Goes through Equals(object), so only a boxed BorderLeftStyle with the same byte compares
    /// equal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }
    
    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        return other is BorderLeftStyle && Equals((BorderLeftStyle)other);
    }
    
    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(BorderLeftStyle styleA, BorderLeftStyle styleB)
    {
        return styleA._value == styleB._value;
    }

    public static bool operator !=(BorderLeftStyle styleA, BorderLeftStyle styleB)
    {
        return styleA._value != styleB._value;
    }
    
    /// <summary>
    /// The index is stored without a range check, so it must be in 0 to 9 for IsKeywordValue and
    /// GetStyleKind to treat it as a style; 10 to 12 would read as a global keyword.
    /// </summary>
    public static BorderLeftStyle FromStyleKind(BorderStyle2 value)
    {
        return new BorderLeftStyle(value.GetIndex());
    }
}
