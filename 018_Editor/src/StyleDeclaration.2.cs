/*
 * Defines immutable value types for style property values. Most of them wrap a single byte code,
 * and each of their public static fields is one fixed value. BackgroundSize and PositionSide also
 * carry CssValue lengths next to a byte flag. Every struct compares and hashes by all of its
 * fields, and its == and != operators go through Equals. The keyword parsers look up candidate
 * strings through StringTable.Lookup by numeric id and return a matching static instance, or null
 * when nothing matches. DeclarationValue builds its text from GetValue and a looked-up suffix.
 */
using System;

/// <summary>
/// The box-sizing property.
/// </summary>
struct BoxSizing : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BoxSizing>
{
    public const string Name = "box-sizing";
    /// <summary>
    /// Holds the code that tells the instances apart. Because default(BoxSizing) has code 0, it
    /// compares equal to ContentBox.
    /// </summary>
    private readonly byte _value;

    private BoxSizing(byte value)
    {
        _value = value;
    }

    public static readonly BoxSizing ContentBox = new BoxSizing(0);
    public static readonly BoxSizing BorderBox = new BoxSizing(1);
    public static readonly BoxSizing PaddingBox = new BoxSizing(2);
    public static readonly BoxSizing Inherit = new BoxSizing(3);
    public static readonly BoxSizing Initial = new BoxSizing(4);

    public bool Equals(BoxSizing other)
    {
        return _value == other._value;
    }

    /// <summary>
    /// The is-check returns false for a boxed value of any other struct, even one with the same
    /// byte code.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is BoxSizing && Equals((BoxSizing)obj);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(BoxSizing left, BoxSizing right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BoxSizing left, BoxSizing right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Converts the box-sizing keyword to a value of the enumeration.
    /// </summary>
    /// <param name="keyword">The keyword to convert.</param>
    /// <returns>The enum value or null.</returns>
    public static BoxSizing? TryFromKeyword(String keyword)
    {
        if (String.Equals(StringTable.Lookup(2080215864), keyword, StringComparison.OrdinalIgnoreCase))
        {
            return ContentBox;
        }

        if (String.Equals(StringTable.Lookup(2080215829), keyword, StringComparison.OrdinalIgnoreCase))
        {
            return BorderBox;
        }

        return null;
    }
}

/// <summary>
/// The FontStretch property as defined in http://www.w3.org/TR/CSS21/fonts.html#font-stretch-prop.
/// </summary>
struct FontStretch : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<FontStretch>
{
    public const string Name = "font-stretch";
    /// <summary>
    /// Codes run from 0 to 11, one per static field. A default FontStretch has code 0 and so equals
    /// Normal.
    /// </summary>
    private readonly byte _value;

    private FontStretch(byte value)
    {
        _value = value;
    }

    public static readonly FontStretch Normal = new FontStretch(0);
    public static readonly FontStretch UltraCondensed = new FontStretch(1);
    public static readonly FontStretch ExtraCondensed = new FontStretch(2);
    public static readonly FontStretch Condensed = new FontStretch(3);
    public static readonly FontStretch SemiCondensed = new FontStretch(4);
    public static readonly FontStretch SemiExpanded = new FontStretch(5);
    public static readonly FontStretch Expanded = new FontStretch(6);
    public static readonly FontStretch ExtraExpanded = new FontStretch(7);
    public static readonly FontStretch UltraExpanded = new FontStretch(8);
    public static readonly FontStretch Narrow = new FontStretch(9);
    public static readonly FontStretch Wide = new FontStretch(10);
    public static readonly FontStretch Wider = new FontStretch(11);

    public bool Equals(FontStretch other)
    {
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return obj is FontStretch && Equals((FontStretch)obj);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(FontStretch left, FontStretch right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(FontStretch left, FontStretch right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Converts the keyword to an enum value.
    /// </summary>
    /// <param name="keyword">The keyword to convert.</param>
    /// <returns>The resulting enum value or null.</returns>
    public static FontStretch? TryFromKeyword(String keyword)
    {
        // Null or empty input gives null before any indexing, so the lkw[0] and lkw[2] reads below
        // always have characters to read.
        if (StringUtil.IsNullOrEmpty(keyword))
        {
            return null;
        }

        // The input is lowercased with the invariant culture and trimmed, and the comparisons
        // below use ordinal ==. The looked-up strings must therefore be lowercase to ever match.
        // For example, "  ABCDEFGHI " becomes "abcdefghi", length 9, and is compared only with
        // lookup 2080307244.
        String lkw = keyword.ToLowerInvariant().Trim();
        var length = lkw.Length;

        switch (length)
        {
            case 15:
                // For length 15, only a first character of 'u' or 'e' leads to a comparison. Any
                // other character breaks out, and the method returns null.
                switch (lkw[0])
                {
                    case 'u':
                        if (lkw == StringTable.Lookup(2080307200))
                        {
                            return UltraCondensed;
                        }

                        break;

                    case 'e':
                        if (lkw == StringTable.Lookup(2080307226))
                        {
                            return ExtraCondensed;
                        }

                        break;
                }

                break;

            case 14:
                switch (lkw[0])
                {
                    case 's':
                        if (lkw == StringTable.Lookup(2080307260))
                        {
                            return SemiCondensed;
                        }

                        break;

                    case 'e':
                        if (lkw == StringTable.Lookup(2080307316))
                        {
                            return ExtraExpanded;
                        }

                        break;

                    case 'u':
                        if (lkw == StringTable.Lookup(2080307337))
                        {
                            return UltraExpanded;
                        }

                        break;
                }

                break;

            case 7:
                // For length 7, the third character, not the first, picks which looked-up string
                // to compare against.
                switch (lkw[2])
                {
                    case 'h':
                        if (lkw == StringTable.Lookup(2080190613))
                        {
                            return Narrow;
                        }

                        break;

                    case 'i':
                        if (lkw == StringTable.Lookup(2080190631))
                        {
                            return Wide;
                        }

                        break;
                }

                break;

            case 6:
                if (lkw == StringTable.Lookup(2080163843))
                {
                    return Normal;
                }
                break;

            case 9:
                if (lkw == StringTable.Lookup(2080307244))
                {
                    return Condensed;
                }

                break;

            case 13:
                if (lkw == StringTable.Lookup(2080307281))
                {
                    return SemiExpanded;
                }
                break;

            case 8:
                if (lkw == StringTable.Lookup(2080307301))
                {
                    return Expanded;
                }
                break;

            case 5:
                if (lkw == StringTable.Lookup(2080190673))
                {
                    return Wider;
                }
                break;
        }

        // Reached when the length has no case, the selecting character has no case, or the one
        // comparison fails.
        return null;
    }
}

/// <summary>
/// The Background-Size property as defined in http://www.w3.org/TR/css3-background/#the-background-size.
/// </summary>
struct BackgroundSize : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BackgroundSize>
{
    public const string Name = "background-size";
    /// <summary>
    /// Encodes the kind of size. Keyword instances use 0 or multiples of 32 (32 to 160). Explicit
    /// sizes use 16 for width only, 8 for height only, and 24 (16 | 8) for both, so the low bits
    /// mark which lengths are set.
    /// </summary>
    private readonly byte _flag;
    private readonly CssValue _x;
    private readonly CssValue _y;

    /// <summary>
    /// Keyword instances zero both lengths, so two keyword values are equal exactly when their
    /// flags match.
    /// </summary>
    private BackgroundSize(byte flag)
    {
        _flag = flag;
        _x = CssValue.Zero;
        _y = CssValue.Zero;
    }

    private BackgroundSize(CssValue x, CssValue y)
    {
        _x = x;
        _y = y;
        _flag = 24;
    }

    /// <summary>
    /// Stores a single length on the side chosen by isX and sets the other side to CssValue.Zero.
    /// For example, isX true gives flag 16 with _y zero.
    /// </summary>
    private BackgroundSize(CssValue value, Boolean isX)
    {
        if (isX)
        {
            _x = value;
            _y = CssValue.Zero;
            _flag = 16;
        }
        else
        {
            _x = CssValue.Zero;
            _y = value;
            _flag = 8;
        }
    }

    /// <summary>
    /// Initial value.
    /// </summary>
    public static readonly BackgroundSize Auto = new BackgroundSize(0);
    public static readonly BackgroundSize Contain = new BackgroundSize(32);
    public static readonly BackgroundSize Cover = new BackgroundSize(64);
    public static readonly BackgroundSize Stretch = new BackgroundSize(96);
    public static readonly BackgroundSize FixedSize = new BackgroundSize(128);
    public static readonly BackgroundSize Inherit = new BackgroundSize(160);

    public bool Equals(BackgroundSize other)
    {
        // All three fields must match. A width-only value (flag 16) and a both-lengths value (flag
        // 24) with the same lengths are still unequal.
        return _flag == other._flag && _x == other._x && _y == other._y;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return obj is BackgroundSize && Equals((BackgroundSize)obj);
    }

    public override int GetHashCode()
    {
        // The multiply-and-xor may overflow int. unchecked lets it wrap silently instead of
        // throwing, even in a checked build. Each step shifts the previous hash by 397 before
        // mixing in the next field, so the field order affects the result.
        unchecked
        {
            var hashCode = _flag.GetHashCode();
            hashCode = (hashCode * 397) ^ _x.GetHashCode();
            hashCode = (hashCode * 397) ^ _y.GetHashCode();
            return hashCode;
        }
    }

    public static bool operator ==(BackgroundSize left, BackgroundSize right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(BackgroundSize left, BackgroundSize right)
    {
        return !left.Equals(right);
    }
}

/// <summary>
/// A declaration value that prints its content.
/// </summary>
sealed class DeclarationValue : StyleElementBase
{
    public DeclarationValue(ContextBase context, DocumentContext document)
        : base(context, document)
    {
    }

    /// <summary>
    /// Concatenates the string form of GetValue() with a string looked up by id. GetValue() must
    /// return a non-null object, or the ToString call throws.
    /// </summary>
    public override string ToString()
    {
        return this.GetValue().ToString() + StringTable.Lookup(2080141630);
    }
}

/// <summary>
/// The WritingMode property as defined in http://www.w3.org/TR/css3-writing-modes/#propdef-writing-mode.
/// </summary>
struct WritingMode : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<WritingMode>
{
    public const string Name = "writing-mode";
    /// <summary>
    /// Codes run from 0 to 7. A default WritingMode has code 0 and equals HorizontalTb.
    /// </summary>
    private readonly byte _value;

    private WritingMode(byte value)
    {
        _value = value;
    }

    public static readonly WritingMode HorizontalTb = new WritingMode(0);
    public static readonly WritingMode VerticalRl = new WritingMode(1);
    public static readonly WritingMode VerticalLr = new WritingMode(2);
    public static readonly WritingMode SidewaysRl = new WritingMode(3);
    public static readonly WritingMode SidewaysLr = new WritingMode(4);
    public static readonly WritingMode Initial = new WritingMode(5);
    public static readonly WritingMode Inherit = new WritingMode(6);
    public static readonly WritingMode Unset = new WritingMode(7);

    public bool Equals(WritingMode other)
    {
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return obj is WritingMode && Equals((WritingMode)obj);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public static bool operator ==(WritingMode left, WritingMode right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(WritingMode left, WritingMode right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Converts a keyword to a value of this type.
    /// </summary>
    /// <param name="keyword">The keyword to convert.</param>
    /// <returns>The enum value or null.</returns>
    public static WritingMode? TryFromKeyword(String keyword)
    {
        if ("horizontal-tb".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return HorizontalTb;
        }

        if ("vertical-rl".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return VerticalRl;
        }

        if ("vertical-lr".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return VerticalLr;
        }

        if ("sideways-rl".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return SidewaysRl;
        }

        if ("sideways-lr".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return SidewaysLr;
        }

        return null;
    }
}

/// <summary>
/// Represents a separating coordinate-pair.
/// </summary>
struct ValuePair3 : IKey, IEquatable<ValuePair3>
{
    /// <summary>
    /// Compared with the == operator of ValueHandle2, both in Equals here and in the pair's
    /// equality.
    /// </summary>
    private readonly ValueHandle2 _x;
    private readonly ValueHandle2 _y;
    /// <summary>
    /// Never assigned, so it holds default(ValuePair3), with both handles at their default values.
    /// </summary>
    public static readonly ValuePair3 Default;

    private ValuePair3(ValueHandle2 x, ValueHandle2 y)
    {
        _x = x;
        _y = y;
    }

    public bool Equals(ValuePair3 other)
    {
        return _x == other._x && _y == other._y;
    }

    public override bool Equals(object obj)
    {
        if (Guard.IsNull(obj))
        {
            return false;
        }

        return obj is ValuePair3 && Equals((ValuePair3)obj);
    }

    public static bool operator ==(ValuePair3 left, ValuePair3 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ValuePair3 left, ValuePair3 right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// XOR makes the hash symmetric, so the pair (a, b) hashes the same as (b, a). Equals still
    /// tells them apart because it compares _x with _x and _y with _y.
    /// </summary>
    public override int GetHashCode()
    {
        return _x.GetHashCode() ^ _y.GetHashCode();
    }
}

/// <summary>
/// The Right property as defined in http://www.w3.org/TR/CSS21/visuren.html#position-props.
/// </summary>
struct PositionSide : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<PositionSide>
{
    public const string Name = "right";
    /// <summary>
    /// Flag 1 marks an explicit length, set only by the CssValue constructor. Flags 0, 2, 3 and 4
    /// are the keyword instances, so the two kinds can never compare equal.
    /// </summary>
    private readonly byte _flag;
    private readonly CssValue _length;

    /// <summary>
    /// Keyword instances fix _length to CssValue.Zero. Equality between them therefore depends only
    /// on the flag.
    /// </summary>
    private PositionSide(byte flag)
    {
        _flag = flag;
        _length = CssValue.Zero;
    }

    /// <summary>
    /// Sets flag 1 for every length. Two length values are then equal exactly when their CssValue
    /// lengths compare equal.
    /// </summary>
    private PositionSide(CssValue length)
    {
        _flag = 1;
        _length = length;
    }

    /// <summary>
    /// The (byte) casts are needed because a bare int literal would not match the byte constructor.
    /// Without the casts these calls would not compile against either constructor.
    /// </summary>
    public static readonly PositionSide Start = new PositionSide((byte)0);
    public static readonly PositionSide Center = new PositionSide((byte)2);
    public static readonly PositionSide End = new PositionSide((byte)3);
    public static readonly PositionSide Fixed = new PositionSide((byte)4);

    public bool Equals(PositionSide other)
    {
        return _flag == other._flag && _length == other._length;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is PositionSide && Equals((PositionSide)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply by 397 wrap silently instead of throwing in a checked build.
        // The multiply also keeps the flag and the length hash from cancelling each other out
        // under xor.
        unchecked
        {
            return (_flag.GetHashCode() * 397) ^ _length.GetHashCode();
        }
    }

    public static bool operator ==(PositionSide left, PositionSide right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(PositionSide left, PositionSide right)
    {
        return !left.Equals(right);
    }
}
