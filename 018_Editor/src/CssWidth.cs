/*
 * Holds a width value as an immutable struct with a kind byte and a length. Kind 0 is the unset
 * default, 1 a length, and 2 to 4 the keywords exposed as Auto, MinContent and MaxContent. CssText
 * maps each kind to its text, which the Serialize methods write as a markup attribute under a
 * resolved name. FromLength is the only public way to build a length value.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct CssWidth : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<CssWidth>
{
    public const string Name = "width";

    private readonly byte kind;
    private readonly Length length;

    private CssWidth(byte kind)
    {
        this.kind = kind;
        // Non-length kinds carry UnitlessZero, so equality and hashing see the same length for
        // every value of one kind.
        this.length = Length.UnitlessZero;
    }

    private CssWidth(Length length)
    {
        this.kind = 1;
        this.length = length;
    }

    public static readonly CssWidth Unset = new CssWidth((byte)0);
    public static readonly CssWidth Auto = new CssWidth((byte)2);
    public static readonly CssWidth MinContent = new CssWidth((byte)3);
    public static readonly CssWidth MaxContent = new CssWidth((byte)4);

    public string PropertyName()
    {
        return StringResolver.bsm(-1069045917);
    }

    public bool IsSerializable()
    {
        return false;
    }

    public ValueKind Kind()
    {
        return ValueKind.Width;
    }

    public bool IsDefault
    {
        get { return this.kind == 0; }
    }

    public bool IsKeyword()
    {
        return this.kind >= 2 && this.kind <= 4;
    }

    public bool IsLength()
    {
        return this.kind == 1;
    }

    /// <summary>
    /// Throws for the unset and keyword kinds, so IsLength must be true before calling.
    /// </summary>
    public Length GetLength()
    {
        if (this.IsLength())
        {
            return this.length;
        }

        throw new InvalidOperationException(StringResolver.bsm(-1069121487));
    }

    public string CssText()
    {
        switch (this.kind)
        {
            case 0:
                return StringResolver.bsm(-1069072309);
            case 1:
                return this.length.SerializeDefault();
            case 2:
                return StringResolver.bsm(-1069031508);
            case 3:
                return StringResolver.bsm(-1069031580);
            case 4:
                return StringResolver.bsm(-1069031620);
            default:
                // Reached only for a kind outside 0 to 4, which neither the static fields nor
                // FromLength produce.
                throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), this.kind));
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069045917), this.CssText(), options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069045917), this.CssText(), options, writer);
    }

    /// <summary>
    /// Compares kind and length. For example, Auto and MinContent share UnitlessZero but differ in
    /// kind, 2 against 3.
    /// </summary>
    public bool Equals(CssWidth other)
    {
        return this.kind == other.kind && this.length == other.length;
    }

    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is CssWidth && this.Equals((CssWidth)obj);
    }

    public override int GetHashCode()
    {
        return (this.kind.GetHashCode() * 397) ^ this.length.GetHashCode();
    }

    public static bool operator ==(CssWidth left, CssWidth right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CssWidth left, CssWidth right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// A length with unit None is rejected, so every length-kind value carries a unit.
    /// </summary>
    public static CssWidth FromLength(Length length)
    {
        if (length.UnitType == Length.Unit.None)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069106499));
        }

        return new CssWidth(length);
    }
}
