/*
 * Holds up to four Length values and a PackedColor, together with a flag byte recording which
 * optional parts are present. Create validates the lengths and derives the flags. The getters for
 * optional parts throw when their bit is clear, and SerializeDefault writes only the flagged parts
 * in a fixed order. Equality and hashing cover the flags and every field.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct LengthBox : IEquatable<LengthBox>, IDefaultValue, IEquatable<IDefaultValue>
{
    /// <summary>
    /// Bit 8 is the hasWidth argument of Create, bit 4 a color that is not unitless zero, bit 2 a
    /// backgroundColor that is not unitless zero, and bit 1 a non-default relativeColor; Create
    /// sets no other bits.
    /// </summary>
    private readonly byte flags;
    private readonly Length width;
    private readonly Length style;
    private readonly Length color;
    private readonly Length backgroundColor;
    private readonly PackedColor relativeColor;
    private LengthBox(byte flags, Length width, Length style, Length color, Length backgroundColor, PackedColor relativeColor)
    {
        this.flags = flags;
        this.width = width;
        this.style = style;
        this.color = color;
        this.backgroundColor = backgroundColor;
        this.relativeColor = relativeColor;
    }

    public bool HasLeadingFlag()
    {
        return (flags & 8) == 8;
    }

    public bool HasSecondOptional()
    {
        return (flags & 4) == 4;
    }

    public bool HasThirdOptional()
    {
        return (flags & 2) == 2;
    }

    public bool HasImageSource()
    {
        return (flags & 1) == 1;
    }

    public Length GetFirstLength()
    {
        return width;
    }

    public Length GetSecondLength()
    {
        return style;
    }

    /// <summary>
    /// The color is only present when Create saw a value that was not unitless zero; otherwise the
    /// stored value stays hidden behind this throw.
    /// </summary>
    public Length GetThirdLength()
    {
        if (!HasSecondOptional())
        {
            throw new InvalidOperationException("Property Color doesn't exist on this border");
        }

        return color;
    }

    public Length GetFourthLength()
    {
        if (!HasThirdOptional())
        {
            throw new InvalidOperationException("Property BackgroundColor doesn't exist on this border");
        }

        return backgroundColor;
    }

    public PackedColor GetSource()
    {
        if (!HasImageSource())
        {
            throw new InvalidOperationException("Property RelativeColor doesn't exist on this border");
        }

        return relativeColor;
    }

    /// <summary>
    /// Also needs flags to be 0, so a box created with hasWidth true is never default, even when
    /// every length is default.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return flags == 0
                && width.IsDefault
                && style.IsDefault
                && color.IsDefault
                && backgroundColor.IsDefault
                && relativeColor.IsDefault;
        }
    }

    public string SerializeDefault()
    {
        // Width and style are always written, separated by one space. Example: hasWidth true,
        // lengths serialized as A, B and C, and no other parts gives "true A B C".
        return String.Format("{0}{1} {2}{3}{4}{5}", HasLeadingFlag() ? "true " : string.Empty, width.SerializeDefault(), style.SerializeDefault(), HasSecondOptional() ? " " + color.SerializeDefault() : string.Empty, HasThirdOptional() ? " " + backgroundColor.SerializeDefault() : string.Empty, HasImageSource() ? " " + relativeColor.SerializeDefault() : string.Empty);
    }

    public bool Equals(LengthBox other)
    {
        return flags == other.flags && width == other.width && style == other.style && color == other.color && backgroundColor == other.backgroundColor && relativeColor == other.relativeColor;
    }

    public bool Equals(IDefaultValue other)
    {
        if (other == null)
        {
            return false;
        }

        return other is LengthBox && Equals((LengthBox)other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is LengthBox && Equals((LengthBox)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the six fields in declaration order with multiplier 397, wrapping on overflow
            // inside unchecked.
            var hashCode = flags.GetHashCode();
            hashCode = (hashCode * 397) ^ width.GetHashCode();
            hashCode = (hashCode * 397) ^ style.GetHashCode();
            hashCode = (hashCode * 397) ^ color.GetHashCode();
            hashCode = (hashCode * 397) ^ backgroundColor.GetHashCode();
            hashCode = (hashCode * 397) ^ relativeColor.GetHashCode();
            return hashCode;
        }
    }

    public static bool operator ==(LengthBox left, LengthBox right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(LengthBox left, LengthBox right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// All validation runs before any flag is set, so a failing argument produces no box.
    /// </summary>
    public static LengthBox Create(bool hasWidth, Length width, Length style, Length color, Length backgroundColor, PackedColor relativeColor)
    {
        // Each of the four lengths rejects a bare non-zero number without a unit; a unitless zero
        // is allowed.
        if (width.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("width", width, "Border width must be a length");
        }

        if (style.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("style", style, "Border style must be a length");
        }

        if (color.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("color", color, "Border color must be a length");
        }

        if (backgroundColor.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException("backgroundColor", backgroundColor, "Border background color must be a length");
        }

        // Color also may not be negative unless it is the unitless zero.
        if (!color.IsUnitlessZero && color.IsNegative)
        {
            throw new ArgumentOutOfRangeException("color", color, "Border color must be zero or positive");
        }

        // Example: hasWidth true, color 3px, backgroundColor unitless 0 and a default
        // relativeColor give 8 | 4 = 12.
        byte flag = 0;
        if (hasWidth)
        {
            flag |= 1 << 3;
        }

        if (!color.IsUnitlessZero)
        {
            flag |= 1 << 2;
        }

        if (!backgroundColor.IsUnitlessZero)
        {
            flag |= 1 << 1;
        }

        if (!relativeColor.IsDefault)
        {
            flag |= 1 << 0;
        }

        return new LengthBox(flag, width, style, color, backgroundColor, relativeColor);
    }
}
