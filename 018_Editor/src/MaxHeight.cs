/*
 * An immutable max-height value packed into a kind byte and a Length: 0 is None, 1 is a length,
 * and 2 to 4 are the FitContent, MinContent and MaxContent keywords. Keyword kinds store
 * Length.UnitlessZero, so two values of the same keyword compare equal. Lengths come in only
 * through FromLength, which refuses unitless ones. SerializeValue turns the kind into text, and
 * both Serialize methods wrap that text as an attribute through MarkupWriter.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct MaxHeight : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<MaxHeight>
{
    public const string Name = "max-height";
    /// <summary>
    /// The constructors only produce the values 0 to 4, and SerializeValue throws for any other.
    /// </summary>
    private readonly byte kind;
    private readonly Length length;

    private MaxHeight(byte other)
    {
        this.kind = other;
        this.length = Length.UnitlessZero;
    }

    private MaxHeight(Length cssValue)
    {
        this.kind = 1;
        this.length = cssValue;
    }

    public static readonly MaxHeight None = new MaxHeight(0);
    public static readonly MaxHeight FitContent = new MaxHeight(2);
    public static readonly MaxHeight MinContent = new MaxHeight(3);
    public static readonly MaxHeight MaxContent = new MaxHeight(4);


    public string PropertyName()
    {
        return StringResolver.bsm(-1069046498);
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind PropertyId()
    {
        return ValueKind.MaxHeight;
    }

    public bool IsDefault
    {
        get { return this.kind == 0; }
    }

    /// <summary>
    /// IsDefault, IsLength and IsKeyword cover kinds 0, 1 and 2 to 4 without overlap.
    /// </summary>
    public bool IsKeyword()
    {
        return this.kind >= 2 && this.kind <= 4;
    }

    public bool IsLength()
    {
        return this.kind == 1;
    }

    public Length GetLength()
    {
        if (this.IsLength()) { return this.length; }
        throw new InvalidOperationException(StringResolver.bsm(-1069121487));
    }

    public string SerializeValue()
    {
        switch (this.kind)
        {
            case 0: return StringResolver.bsm(-1069024623);
            case 1: return this.length.SerializeDefault();
            case 2: return StringResolver.bsm(-1069031508);
            case 3: return StringResolver.bsm(-1069031580);
            case 4: return StringResolver.bsm(-1069031620);
            default:
            {
                throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), this.kind));
            }
        }
    }

    public string Serialize(ISerializationOptions formatting)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069046498), this.SerializeValue(), formatting);
    }

    public void SerializeTo(ISerializationOptions formatting, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069046498), this.SerializeValue(), formatting, writer);
    }

    public bool Equals(MaxHeight other)
    {
        return this.kind == other.kind && this.length == other.length;
    }

    #region IEquatable<IOptionalValue>

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        // Routes through the object overload, so only a boxed MaxHeight with equal kind and length
        // matches; any other IOptionalValue gives false.
        return this.Equals((object)other);
    }

    #endregion

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        return obj is MaxHeight && this.Equals((MaxHeight)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // unchecked lets the multiplication wrap instead of throwing in checked builds, and
            // 397 spreads the kind before the XOR with the length hash.
            return (this.kind.GetHashCode() * 397) ^ (this.length.GetHashCode());
        }
    }


    public static bool operator ==(MaxHeight value1, MaxHeight value2)
    {
        return value1.Equals(value2);
    }

    public static bool operator !=(MaxHeight value1, MaxHeight value2)
    {
        return !(value1.Equals(value2));
    }

    public static MaxHeight FromLength(Length length)
    {
        // Refusing unitless lengths, such as Length.UnitlessZero, keeps a length-kind value apart
        // from the placeholder that keyword kinds store.
        if (length.UnitType == Length.Unit.Unitless)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069106399));
        }
        return new MaxHeight(length);
    }
}
