/*
 * Represents a CSS height value as a one-byte kind plus a Length. Kind 0 is the unset default,
 * kind 1 holds a caller-supplied length, and kinds 2 to 4 are keyword singletons that all carry
 * Length.UnitlessZero. SerializeValue turns the kind into text, and Serialize and SerializeTo wrap
 * that text as a "height" attribute through MarkupWriter. Equality and hashing use both the kind
 * and the length.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

#nullable enable

internal struct Height : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<Height>
{
    public const string Name = "height";
    /// <summary>
    /// 0 is unset, 1 is a length, and 2 to 4 are keywords; the constructors shown produce no other
    /// value, and SerializeValue throws for any other.
    /// </summary>
    private readonly byte kind;
    private readonly Length lengthValue;

    private Height(byte type)
    {
        this.kind = type;
        this.lengthValue = Length.UnitlessZero;
    }

    private Height(Length value)
    {
        this.kind = (byte) 1;
        this.lengthValue = value;
    }

    public static readonly Height Unset = new Height((byte) 0);
    public static readonly Height MinContent = new Height((byte) 2);
    public static readonly Height MaxContent = new Height((byte) 3);
    public static readonly Height FitContent = new Height((byte) 4);

    public string GetName()
    {
        return "height";
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Height;
    }

    public bool IsDefault => (int) this.kind == 0;

    public bool IsKeyword()
    {
        return (int) this.kind >= 2 && (int) this.kind <= 4;
    }

    public bool IsLength()
    {
        return (int) this.kind == 1;
    }

    /// <summary>
    /// Only kind 1 has a meaningful length; the keyword and unset instances hold UnitlessZero,
    /// which is never handed out here.
    /// </summary>
    public Length GetLength()
    {
        if (this.IsLength())
            return this.lengthValue;
        throw new InvalidOperationException("This instance doesn't have \"Length\" data type.");
    }

    public string SerializeValue()
    {
        switch ((int) this.kind)
        {
            case 0:
                return "inherit";
            case 1:
                return this.lengthValue.SerializeDefault();
            case 2:
                return "auto";
            case 3:
                return "min-content";
            case 4:
                return "max-content";
            default:
                throw new InvalidOperationException(string.Format("Unable to serialize. Height size type is {0}.", (object) this.kind));
        }
    }

    /// <summary>
    /// SerializeValue runs first, so an unknown kind throws before MarkupWriter is called.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute("height", this.SerializeValue(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute("height", this.SerializeValue(), options, writer);
    }

    /// <summary>
    /// Keyword and unset instances all hold the same UnitlessZero length, so for them the kind
    /// alone decides; two length instances must also have equal lengths.
    /// </summary>
    public bool Equals(Height other)
    {
        if ((int) this.kind == (int) other.kind)
            return this.lengthValue == other.lengthValue;
        return false;
    }

    /// <summary>
    /// Goes through the object overload, so this is true only when the other value is a boxed
    /// Height equal to this one.
    /// </summary>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals((object) other);
    }

    public override bool Equals(object obj)
    {
        return obj != null && obj is Height other && this.Equals(other);
    }

    public override int GetHashCode()
    {
        // Mixes both fields so instances that Equals accepts always hash alike.
        return (int) this.kind * 397 ^ this.lengthValue.GetHashCode();
    }

    public static bool operator ==(Height left, Height right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Height left, Height right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// A Length whose UnitType is LengthUnit.None is rejected, so every kind-1 instance carries a
    /// unit; this is the only way to obtain kind 1.
    /// </summary>
    public static Height FromLength(Length value)
    {
        if (value.UnitType == LengthUnit.None)
            throw new ArgumentOutOfRangeException(nameof(value));
        return new Height(value);
    }
}
