/*
 * Represents one background-size value as a single byte plus two lengths. Bits 5–7 hold an
 * operation code: 0 is sized, 1 and 2 are cover and contain, and 3–5 are the global keywords. Bit
 * 4 marks a first length and bit 3 marks a second one. The factory methods refuse negative lengths
 * and pick a private constructor that sets the matching bits. CssText reads the bits back to
 * choose keyword text or to serialize each length, and Serialize and SerializeTo wrap that text as
 * an attribute. Equality and hashing use the byte and both lengths together.
 */
using System;
using System.IO;
using V = BackgroundSize;

internal partial struct BackgroundSize : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<BackgroundSize>
{
    public const string Name = "background-size";

    /// <summary>
    /// Bits 5–7 are the operation code, bit 4 the first-length flag and bit 3 the second-length
    /// flag; no accessor here reads bits 0–2.
    /// </summary>
    private readonly byte m_value;
    private readonly GalnoRas.Editor.HtmlCss.Css.DataTypes.Length m_x;
    private readonly GalnoRas.Editor.HtmlCss.Css.DataTypes.Length m_y;

    private BackgroundSize(byte value)
    {
        this.m_value = value;
        // Keyword values fix both lengths to UnitlessZero, so their equality and hashing depend on
        // the byte alone.
        this.m_x = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero;
        this.m_y = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero;
    }

    private BackgroundSize(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length x, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length y)
    {
        this.m_x = x;
        this.m_y = y;
        // 0x18 is 0b00011000: operation 0 (sized) with both the first and the second length flags
        // set.
        this.m_value = 0x18;
    }

    private BackgroundSize(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length a, bool ratio)
    {
        // The flag picks the axis that receives the length; the other axis keeps UnitlessZero and
        // its flag bit stays clear.
        if (ratio)
        {
            this.m_x = a;
            this.m_y = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero;
            // 0x10 sets only bit 4, the first-length flag.
            this.m_value = 0x10;
        }
        else
        {
            this.m_x = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero;
            this.m_y = a;
            // 0x08 sets only bit 3, the second-length flag.
            this.m_value = 0x08;
        }
    }

    #region Values
    public static readonly V Sized = new V(0b00000000); // [default]
    public static readonly V Cover = new V(0b00100000);
    public static readonly V Contain = new V(0b01000000);
    public static readonly V Initial = new V(0b01100000);
    public static readonly V Inherit = new V(0b10000000);
    public static readonly V Unset = new V(0b10100000);
    #endregion

    private int GetOp()
    {
        // Example: Contain is 0b01000000, and shifting right by 5 gives 2; Unset is 0b10100000,
        // which gives 5.
        return (m_value >> 5) & 0b111;
    }

    /// <summary>
    /// Gets whether a horizontal size is set.
    /// </summary>
    private int GetWidthFlag()
    {
        // For 0x18 this yields (0x18 >> 4) & 1 = 1; for 0x08 it yields 0.
        return (m_value >> 4) & 1;
    }

    /// <summary>
    /// Gets whether a vertical size is set.
    /// </summary>
    private int GetHeightFlag()
    {
        // For 0x18 this yields (0x18 >> 3) & 1 = 1; for 0x10 it yields 0.
        return (m_value >> 3) & 1;
    }

    public string PropertyName => StringResolver.bsm(-1069137697);

    public bool IsSerializable => false;

    public ValueKind CssPropertyKind => ValueKind.BackgroundSize;

    public bool IsDefault
    {
        // Only the byte is checked, so any value with all bits clear counts as the default
        // whatever its lengths hold.
        get { return m_value == 0; }
    }

    public bool IsKeyword
    {
        // Codes 3, 4 and 5 are Initial, Inherit and Unset; codes 0–2 (sized, cover, contain) are
        // not keywords here.
        get { return GetOp() >= 3; }
    }

    public SizeKind Kind()
    {
        // The 3-bit code is cast straight to SizeKind, so the result relies on that enum's numeric
        // values matching codes 0–5.
        return (SizeKind)(byte)GetOp();
    }

    public PresenceFlag FirstPresence()
    {
        return (PresenceFlag)(byte)GetWidthFlag();
    }

    public PresenceFlag SecondPresence()
    {
        return (PresenceFlag)(byte)GetHeightFlag();
    }

    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length FirstLength()
    {
        // The length is returned only for a sized value whose first flag reads as Specified; every
        // other case throws InvalidOperationException.
        if (Kind() == SizeKind.Sized &&
            FirstPresence() == PresenceFlag.Specified)
        {
            return this.m_x;
        }

        throw new System.InvalidOperationException(StringResolver.bsm(-1069117467));
    }

    public GalnoRas.Editor.HtmlCss.Css.DataTypes.Length SecondLength()
    {
        if (Kind() == SizeKind.Sized &&
            SecondPresence() == PresenceFlag.Specified)
        {
            return this.m_y;
        }

        throw new System.InvalidOperationException(StringResolver.bsm(-1069117467));
    }

    public string CssText
    {
        get
        {
            // Codes 6 and 7 land in the default branch and throw, reporting the raw byte.
            switch (GetOp())
            {
                case 1: // cover
                    return StringResolver.bsm(-1069088255);
                case 2: // contain
                    return StringResolver.bsm(-1069117513);
                case 3: // initial
                    return StringResolver.bsm(-1069031508);
                case 4: // inherit
                    return StringResolver.bsm(-1069031580);
                case 5: // unset
                    return StringResolver.bsm(-1069031620);
                default:
                    throw new System.InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), m_value));

                case 0: // sized
                {
                    // When both axes read as Auto, the result is a single keyword instead of a
                    // pair.
                    if ((this.FirstPresence() == PresenceFlag.Auto) &&
                        (this.SecondPresence() == PresenceFlag.Auto))
                    {
                        return StringResolver.bsm(-1069072309);
                    }

                    string x;
                    // Each axis is rendered on its own: Auto uses the same text as the
                    // single-keyword case, Specified serializes the stored length, and any other
                    // flag value throws.
                    switch (this.FirstPresence())
                    {
                        case PresenceFlag.Auto:
                            x = StringResolver.bsm(-1069072309);
                            break;
                        case PresenceFlag.Specified:
                            x = this.m_x.SerializeDefault();
                            break;
                        default:
                            throw new System.InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), this.GetWidthFlag()));
                    }

                    string y;
                    switch (this.SecondPresence())
                    {
                        case PresenceFlag.Auto:
                            y = StringResolver.bsm(-1069072309);
                            break;
                        case PresenceFlag.Specified:
                            y = this.m_y.SerializeDefault();
                            break;
                        default:
                            throw new System.InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), this.GetHeightFlag()));
                    }

                    // Example: Create(a, b) sets both flags, so when they read as Specified the
                    // text is a's serialization, then the resolved separator, then b's.
                    return x + StringResolver.bsm(-1069069169) + y;
                }
            }
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069137697), this.CssText, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter destination)
    {
        // CssText is evaluated before WriteAttribute runs, so an invalid code throws without
        // writing anything to destination.
        MarkupWriter.WriteAttribute(StringResolver.bsm(-1069137697), this.CssText, options, destination);
    }

    public bool Equals(V other)
    {
        // All three fields take part, so FromFirst(l) and FromSecond(l) differ both in their bytes
        // and in which field holds l.
        return this.m_value == other.m_value
               && this.m_x == other.m_x
               && this.m_y == other.m_y;
    }

    /// <summary>
    /// The argument is boxed and passed to Equals(object), so any IOptionalValue that is not a
    /// BackgroundSize compares unequal.
    /// </summary>
    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals((object)other);

    public override bool Equals(object that)
    {
        if (ValueValidator2.IsNull(that))
        {
            return false;
        }
        return that is V v && this.Equals(v);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply-and-xor wrap on overflow instead of throwing; it hashes the
        // same fields Equals compares, so equal values hash alike.
        unchecked
        {
            int hashCode = this.m_value.GetHashCode();
            hashCode = (hashCode * 397) ^ this.m_x.GetHashCode();
            hashCode = (hashCode * 397) ^ this.m_y.GetHashCode();
            return hashCode;
        }
    }

    public static bool operator ==(V lhs, V rhs) => lhs.Equals(rhs);

    public static bool operator !=(V lhs, V rhs) => !lhs.Equals(rhs);

    public static V FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length size)
    {
        // A negative size is refused here, and Create then checks it again for each axis.
        if (size.IsNegative)
        {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069117631));
        }

        // Passing the same length for both axes gives byte 0x18 with m_x equal to m_y.
        return Create(size, size);
    }

    public static V Create(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length a, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length size1)
    {
        // The first argument is checked before the second, so when both are negative the first
        // check's exception is the one thrown.
        if (a.IsNegative)
        {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069117602));
        }

        if (size1.IsNegative)
        {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069117589));
        }

        return new V(a, size1);
    }

    public static V FromFirst(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length width)
    {
        if (width.IsNegative)
        {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069117600));
        }

        // true selects the first-axis branch, giving byte 0x10 with the second axis at
        // UnitlessZero.
        return new V(width, true);
    }

    public static V FromSecond(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length a)
    {
        if (a.IsNegative)
        {
            throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069117571));
        }

        // false selects the second-axis branch, giving byte 0x08 with the first axis at
        // UnitlessZero.
        return new V(a, false);
    }
}
