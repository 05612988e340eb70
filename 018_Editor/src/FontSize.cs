/*
 * Holds a CSS font-size value as a byte tag plus a Length, and the Length matters only when the
 * tag is 9. Static fields cover tags 0 to 8 and 10 to 12, and FromLength builds tag 9.
 * GetValueString turns the tag into text, which Serialize and SerializeTo pass on with the
 * property name, and TryFromKeyword maps nine keywords back to tags. Equality and hashing combine
 * the tag and the length.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct FontSize
    : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<FontSize>
{
    public const string Name = "font-size";

    private readonly byte type;
    private readonly Length value;

    /// <summary>
    /// Every keyword value stores Length.UnitlessZero, so two keyword instances with the same tag
    /// compare equal.
    /// </summary>
    private FontSize(byte type)
    {
        this.type = type;
        this.value = Length.UnitlessZero;
    }

    private FontSize(Length value)
    {
        this.type = 9;
        this.value = value;
    }

    public static readonly FontSize Unspecified = new FontSize((byte)0);

    public static readonly FontSize XxSmall = new FontSize((byte)1);

    public static readonly FontSize XSmall = new FontSize((byte)2);

    public static readonly FontSize Small = new FontSize((byte)3);

    public static readonly FontSize Medium = new FontSize((byte)4);

    public static readonly FontSize Large = new FontSize((byte)5);

    public static readonly FontSize XLarge = new FontSize((byte)6);

    public static readonly FontSize Larger = new FontSize((byte)7);

    public static readonly FontSize Smaller = new FontSize((byte)8);

    public static readonly FontSize Inherit = new FontSize((byte)10);

    public static readonly FontSize Initial = new FontSize((byte)11);

    public static readonly FontSize Unset = new FontSize((byte)12);

    public string PropertyName()
    {
        return Name;
    }

    public bool IsSerializable()
    {
        return true;
    }

    public ValueKind GetValueKind()
    {
        return ValueKind.Keyword;
    }

    /// <summary>
    /// True only for tag 0, the Unspecified field.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return this.type == 0;
        }
    }

    /// <summary>
    /// Tags 10, 11 and 12 are the Inherit, Initial and Unset fields.
    /// </summary>
    public bool IsGlobalKeyword()
    {
        return this.type >= 10 && this.type <= 12;
    }

    /// <summary>
    /// Each of the nine keywords round-trips: TryFromKeyword("smaller") gives Larger, tag 7, and
    /// tag 7 returns "smaller" here. Tag 9 defers to the stored length's SerializeDefault.
    /// </summary>
    public string GetValueString()
    {
        switch (this.type)
        {
            case 0:
                return "xx-small";
            case 1:
                return "x-small";
            case 2:
                return "small";
            case 3:
                return "medium";
            case 4:
                return "large";
            case 5:
                return "x-large";
            case 6:
                return "xx-large";
            case 7:
                return "smaller";
            case 8:
                return "larger";
            case 9:
                return this.value.SerializeDefault();
            case 10:
                return "exactly";
            case 11:
                return "at-least";
            case 12:
                return "auto";
        }

        // Only a tag above 12 reaches this line.
        throw new InvalidOperationException(string.Format("Unknown enum value: {0}", this.type));
    }

    public bool IsLength()
    {
        return this.type == 9;
    }

    /// <summary>
    /// Throws for every keyword tag, so check IsLength first.
    /// </summary>
    public Length GetLength()
    {
        if (this.IsLength())
        {
            return this.value;
        }

        throw new InvalidOperationException("The style does not define an absolute length value.");
    }

    /// <summary>
    /// The test is type &lt;= 6, so it counts tags 0 through 6, Unspecified included.
    /// </summary>
    public bool IsAbsoluteSize()
    {
        return this.type <= 6;
    }

    public bool IsRelativeSize()
    {
        return this.type == 7 || this.type == 8;
    }

    public string Serialize(ISerializationOptions provider)
    {
        return MarkupWriter.SerializeAttribute("font-size", this.GetValueString(), provider);
    }

    public void SerializeTo(ISerializationOptions provider, TextWriter writer)
    {
        MarkupWriter.WriteAttribute("font-size", this.GetValueString(), provider, writer);
    }

    public bool Equals(FontSize other)
    {
        return this.type == other.type && this.value == other.value;
    }

    /// <summary>
    /// Routes through Equals(object), so only an IOptionalValue that is a FontSize can compare
    /// equal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return this.Equals((object)other);
    }

    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
            return false;

        return obj is FontSize && this.Equals((FontSize)obj);
    }

    public override int GetHashCode()
    {
        // For tag 9 and a length whose hash is h, the result is 9*397 ^ h = 3573 ^ h. Keyword tags
        // all share the UnitlessZero hash.
        return this.type.GetHashCode()*397 ^ this.value.GetHashCode();
    }

    public static bool operator ==(FontSize a, FontSize b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(FontSize a, FontSize b)
    {
        return !a.Equals(b);
    }

    /// <summary>
    /// Only NotSpecified is rejected, and the result is always tag 9.
    /// </summary>
    public static FontSize FromLength(Length value)
    {
        if (value.UnitType == Length.Unit.NotSpecified)
        {
            throw new ArgumentOutOfRangeException("value", value,
                    "Length as Not Specified is not permitted.");
        }

        return new FontSize(value);
    }

    /// <summary>
    /// Matching is ordinal and ignores case, so "X-Large" matches. Anything else, null included,
    /// returns null rather than throwing.
    /// </summary>
    public static FontSize? TryFromKeyword(string value)
    {
        if ("xx-small".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Unspecified;

        if ("x-small".Equals(value, StringComparison.OrdinalIgnoreCase))
            return XxSmall;

        if ("small".Equals(value, StringComparison.OrdinalIgnoreCase))
            return XSmall;

        if ("medium".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Small;

        if ("large".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Medium;

        if ("x-large".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Large;

        if ("xx-large".Equals(value, StringComparison.OrdinalIgnoreCase))
            return XLarge;

        if ("smaller".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Larger;

        if ("larger".Equals(value, StringComparison.OrdinalIgnoreCase))
            return Smaller;

        return null;
    }
}
