/*
 * Represents a border-bottom-width value as a one-byte tag plus a ClipValue. Tag 0 means the
 * ClipValue carries the value, while tags 1 to 3 stand for fixed keywords and keep ClipValue.Auto
 * as filler. The tag decides which accessors succeed and how GetValueText renders the value.
 * Equality compares tag and value together, so two instances match only when both agree.
 */
using System;
using System.IO;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.Resource;

internal struct BorderBottomWidth : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderBottomWidth>
{
    /// <summary>
    /// Zero selects the stored ClipValue; 1, 2 and 3 select the keyword branches of GetValueText.
    /// </summary>
    private readonly byte type;

    private readonly ClipValue value;

    private BorderBottomWidth(byte type)
    {
        this.type = type;
        this.value = ClipValue.Auto;
    }

    private BorderBottomWidth(ClipValue value)
    {
        this.type = 0;
        this.value = value;
    }

    public static readonly BorderBottomWidth Default = new BorderBottomWidth(ClipValue.Auto);

    public static readonly BorderBottomWidth Inherit = new BorderBottomWidth(ClipValue.None);

    public static readonly BorderBottomWidth Unset = new BorderBottomWidth(ClipValue.Initial);

    public static readonly BorderBottomWidth Medium = new BorderBottomWidth((byte)1);

    public static readonly BorderBottomWidth Thick = new BorderBottomWidth((byte)2);

    public static readonly BorderBottomWidth Thin = new BorderBottomWidth((byte)3);

    public const string Name = "border-bottom-width";

    public string GetPropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.InheritableProperty;
    }

    /// <summary>
    /// True only for tag 0 holding an auto ClipValue, which is how Default is built.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return this.type == 0 && this.value.IsAuto();
        }
    }

    public bool IsExplicit()
    {
        return this.type > 0;
    }

    public bool IsLengthValue()
    {
        return this.type == 0;
    }

    /// <summary>
    /// Throws for keyword tags, so callers check IsLengthValue first.
    /// </summary>
    public ClipValue GetValue()
    {
        if (!IsLengthValue())
        {
            throw new InvalidOperationException(Strings.Css_NoLength);
        }

        return this.value;
    }

    /// <summary>
    /// A numeric value needs both tag 0 and a ClipValue that is itself a length; e.g. Default (tag
    /// 0, auto) yields false.
    /// </summary>
    public bool HasNumericValue()
    {
        if (this.type == 0)
        {
            return this.value.IsLength();
        }

        return false;
    }

    public Length GetLength()
    {
        if (HasNumericValue())
        {
            return this.value.GetLength();
        }

        throw new InvalidOperationException(Strings.Css_HasNoVariableLength);
    }

    /// <summary>
    /// Tag 0 defers to the ClipValue's own CSS text, and tags 1, 2 and 3 give Keywords.Inherit,
    /// Keywords.Initial and Keywords.Unset; any other byte throws.
    /// </summary>
    public string GetValueText()
    {
        switch (this.type)
        {
            case 0:
                return this.value.ToCss();
            case 1:
                return Keywords.Inherit;
            case 2:
                return Keywords.Initial;
            case 3:
                return Keywords.Unset;
            default:
                throw new InvalidOperationException(string.Format(Strings.Css_UnexpetedPropertyValue, this.type));
        }
    }

    public string Serialize(ISerializationOptions formatter)
    {
        return MarkupWriter.SerializeAttribute(Name, this.GetValueText(), formatter);
    }

    public void SerializeTo(ISerializationOptions formatter, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(Name, this.GetValueText(), formatter, writer);
    }

    public bool Equals(BorderBottomWidth other)
    {
        return this.type == other.type && this.value == other.value;
    }

    /// <summary>
    /// Boxes the argument and goes through Equals(object), so the result is true only when the
    /// other value is a BorderBottomWidth with the same tag and ClipValue.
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

        return (obj is BorderBottomWidth) && Equals((BorderBottomWidth)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply wrap instead of throwing on overflow; a byte hashes to
        // itself, so tag 2 contributes 794 before the XOR.
        unchecked
        {
            return (this.type.GetHashCode() * 397) ^ this.value.GetHashCode();
        }
    }

    public static bool operator ==(BorderBottomWidth left, BorderBottomWidth right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BorderBottomWidth left, BorderBottomWidth right)
    {
        return !left.Equals(right);
    }

    public static BorderBottomWidth FromValue(ClipValue length)
    {
        return new BorderBottomWidth(length);
    }

    /// <summary>
    /// Negative lengths are rejected here, while FromValue accepts any ClipValue without a check.
    /// </summary>
    public static BorderBottomWidth FromLength(Length length)
    {
        if (length.IsNegative)
        {
            throw new ArgumentOutOfRangeException(Strings.Css_LengthMustBeNonNegative);
        }

        return new BorderBottomWidth(ClipValue.FromLength(length));
    }
}
