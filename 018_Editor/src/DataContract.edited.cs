using System;
using System.Runtime.InteropServices;

/// <summary>
/// Element rule whose text form is its key followed by a fixed suffix; construction is passed
/// straight to ElementRuleBase.
/// </summary>
internal sealed class ValueWithSuffix : ElementRuleBase
{
    public ValueWithSuffix(DocumentContext context, string key) : base(context, key) { }
    public override string ToString() => GetKey() + ":replaceNestedIn";
}

/// <summary>
/// Counterpart of ValueWithSuffix whose text form puts the fixed marker before the key instead of
/// after it.
/// </summary>
internal sealed class ValueWithPrefix : ElementRuleBase
{
    public ValueWithPrefix(DocumentContext context, string key) : base(context, key) { }
    public override string ToString() => "replaceAnyNestedIn:" + GetKey();
}

internal partial struct TextAlignLastKeyword : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<TextAlignLastKeyword>
{
    /// <summary>
    /// Property name this keyword set belongs to.
    /// </summary>
    public const string Name = "text-align-last";
    
    /// <summary>
    /// Single byte that identifies the keyword; equality, operators and hashing all compare only
    /// this byte.
    /// </summary>
    private readonly byte _value;

    private TextAlignLastKeyword(byte value)
    {
        _value = value;
    }

    /// <summary>
    /// Each instance has its own byte, 0 through 9, so no two fields compare equal.
    /// </summary>
    public static readonly TextAlignLastKeyword Auto = new TextAlignLastKeyword(0);
    public static readonly TextAlignLastKeyword Start = new TextAlignLastKeyword(1);
    public static readonly TextAlignLastKeyword End = new TextAlignLastKeyword(2);
    public static readonly TextAlignLastKeyword Left = new TextAlignLastKeyword(3);
    public static readonly TextAlignLastKeyword Right = new TextAlignLastKeyword(4);
    public static readonly TextAlignLastKeyword Center = new TextAlignLastKeyword(5);
    public static readonly TextAlignLastKeyword Justify = new TextAlignLastKeyword(6);
    public static readonly TextAlignLastKeyword MatchParent = new TextAlignLastKeyword(7);
    public static readonly TextAlignLastKeyword JustifyAll = new TextAlignLastKeyword(8);
    /// <summary>
    /// TryFromKeyword maps no text to JustifyAll or Initial, so these two come only from these
    /// fields.
    /// </summary>
    public static readonly TextAlignLastKeyword Initial = new TextAlignLastKeyword(9);

    public bool Equals(TextAlignLastKeyword other) => _value == other._value;
    
    public override bool Equals(object obj) => obj is TextAlignLastKeyword other && Equals(other);
    
    /// <summary>
    /// Hashing the same byte that Equals compares keeps equal keywords in the same hash bucket.
    /// </summary>
    public override int GetHashCode() => _value.GetHashCode();
    
    public static bool operator ==(TextAlignLastKeyword left, TextAlignLastKeyword right) => left.Equals(right);
    
    public static bool operator !=(TextAlignLastKeyword left, TextAlignLastKeyword right) => !left.Equals(right);

    /// <summary>
    /// Compares ordinally and ignoring case, so "Match-Parent" yields MatchParent. A null or
    /// unknown keyword fails every test and returns null.
    /// </summary>
    public static TextAlignLastKeyword? TryFromKeyword(string keyword)
    {
        if ("auto".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Auto;
        if ("start".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Start;
        if ("end".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return End;
        if ("left".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Left;
        if ("right".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Right;
        if ("center".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Center;
        if ("justify".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Justify;
        if ("match-parent".Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return MatchParent;
        return null;
    }
}

/// <summary>
/// Byte 0 holds the header, and the three payload fields all start at byte 1, so they are
/// overlapping views of the same memory.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
internal struct CssColor : IEquatable<CssColor>
{
    /// <summary>
    /// Stored in the low bits of _packed, below the flag in bit 7.
    /// </summary>
    internal enum ColorKind : byte
    {
        CurrentColor = 0,
        Transparent = 1,
        NamedColor = 2,
        SystemColor = 3,
        HexColor = 4,
        ColorFunction = 5
    }

    /// <summary>
    /// Bit 7 is set when the color is not specified, and the low bits hold the ColorKind. A
    /// specified HexColor packs to 0x04, an unspecified one to 0x84.
    /// </summary>
    [FieldOffset(0)]
    private readonly byte _packed;
    
    [FieldOffset(1)]
    private readonly FlagValue _systemColor;
    
    [FieldOffset(1)]
    private readonly Color2 _namedColor;
    
    /// <summary>
    /// Writing any one of these three fields overwrites the bytes the other two read.
    /// </summary>
    [FieldOffset(1)]
    private readonly PackedBytes _rgba;

    private CssColor(ColorKind kind, bool isSpecified, FlagValue color)
    {
        // Shifts the inverted isSpecified flag into bit 7 and ORs in the kind; the kind values fit
        // in the low bits.
        _packed = (byte)((!isSpecified ? 1 : 0) << 7 | (byte)kind);
        _rgba = PackedBytes.Default;
        _namedColor = Color2.ColorNames.BasicColors.Black;
        // The payload is assigned last because it shares offset 1 with the defaults above;
        // assigning it earlier would let those defaults overwrite it.
        _systemColor = color;
    }

    private CssColor(ColorKind kind, bool isSpecified, Color2 color)
    {
        _packed = (byte)((!isSpecified ? 1 : 0) << 7 | (byte)kind);
        _systemColor = FlagValue.Code1;
        _rgba = PackedBytes.Default;
        _namedColor = color;
    }

    private CssColor(ColorKind kind, bool isSpecified, PackedBytes rgba)
    {
        _packed = (byte)((!isSpecified ? 1 : 0) << 7 | (byte)kind);
        _namedColor = Color2.ColorNames.BasicColors.Black;
        _systemColor = FlagValue.Code1;
        _rgba = rgba;
    }

    /// <summary>
    /// Both shared instances are specified and carry default rgba bytes as their payload.
    /// </summary>
    public static readonly CssColor CurrentColorInstance = new CssColor(ColorKind.CurrentColor, true, PackedBytes.Default);
    public static readonly CssColor TransparentInstance = new CssColor(ColorKind.Transparent, true,  PackedBytes.Default);

    public override string ToString()
    {
        ColorKind kind = GetKind();
        switch (kind)
        {
            case ColorKind.CurrentColor:
                return "currentcolor";
            case ColorKind.Transparent:
                return "transparent";
            case ColorKind.SystemColor:
            {
                FlagValue color = _systemColor;
                return color.ToCssString();
            }
            // A named color whose value has no registered name throws rather than producing text.
            case ColorKind.NamedColor:
            {
                string name;
                if (!Color2.ColorNames.TryGetName(_namedColor, out name))
                    throw new InvalidOperationException(string.Format("Unknown named color: {0}", _namedColor.ToString()));
                return name;
            }
            // Function and hex colors read their payload through the rgba view or the named view,
            // as IsRgba decides.
            case ColorKind.ColorFunction:
                if (IsRgba())
                    return _rgba.ToString();
                return _namedColor.ToString();
            case ColorKind.HexColor:
                if (IsRgba())
                    return _rgba.ToHexString();
                return _namedColor.ToHexString();
            default:
                throw new InvalidOperationException("Unexpected Color kind: " + GetKind().ToString());
        }
    }

    public bool Equals(CssColor other)
    {
        // The first test compares the shared bytes through the rgba view, whatever the kind. Two
        // system colors compare equal here only when they hold the same color.
        if ((GetKind() == other.GetKind() && _rgba == other._rgba) ||
            (IsSystem() && other.IsSystem() && _systemColor.Equals(other._systemColor)))
            return true;

        // Only these four kinds fall back to comparing pixel values, so a named color and a hex
        // color can be equal when GetPixelValue agrees. CurrentColor and system colors never reach
        // this comparison.
        bool thisIsConvertibleToRgba = GetKind() == ColorKind.Transparent ||
            GetKind() == ColorKind.NamedColor || GetKind() == ColorKind.HexColor ||
            GetKind() == ColorKind.ColorFunction;
        bool otherIsConvertibleToRgba = other.GetKind() == ColorKind.Transparent ||
            other.GetKind() == ColorKind.NamedColor || other.GetKind() == ColorKind.HexColor ||
            other.GetKind() == ColorKind.ColorFunction;

        return thisIsConvertibleToRgba && otherIsConvertibleToRgba &&
            GetPixelValue() == other.GetPixelValue();
    }
    
    /// <summary>
    /// Both operators delegate to Equals(CssColor), so they follow the same cross-kind rules.
    /// </summary>
    public static bool operator ==(CssColor left, CssColor right) => left.Equals(right);
    
    public static bool operator !=(CssColor left, CssColor right) => !left.Equals(right);

    /// <summary>
    /// A boxed value of any other type is never equal, even if it represents the same color.
    /// </summary>
    public override bool Equals(object? obj) => obj is CssColor other && Equals(other);
    
    /// <summary>
    /// Mixes the header byte with the payload bytes read through the rgba view.
    /// </summary>
    public override int GetHashCode() => _packed.GetHashCode() ^ _rgba.GetHashCode();
}
