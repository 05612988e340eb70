/*
 * Stores a color as four bytes in alpha, red, green, blue order that share their memory with one
 * 32-bit integer, so a whole color can be compared, hashed or returned as a single int. Colors
 * come in through the static factories or a System.Drawing.Color and go out through ToColor, the
 * byte getters or three text forms; SerializeDefault chooses the text form from the zero and alpha
 * checks. The all-zero value acts as the empty or default color: FromColor maps Color.Empty to it,
 * ToColor maps it back, and IsZero, IsDefault and SerializeDefault treat it as a special case. The
 * nested NamedColors class fills a dictionary once, in its static constructor, pairing keys from
 * StringResolver.bsm with values held in nested static classes. The fields of those classes must
 * already be initialized when the dictionary reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

/// <summary>
/// Defines a packed color value structure.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
internal struct PackedColor : IEquatable<PackedColor>, IDefaultValue, IEquatable<IDefaultValue>
{
    /// <summary>
    /// The alpha component of the color.
    /// </summary>
    [FieldOffset(0)]
    private readonly byte _alpha;

    /// <summary>
    /// The red component of the color.
    /// </summary>
    [FieldOffset(1)]
    private readonly byte _red;

    /// <summary>
    /// The green component of the color.
    /// </summary>
    [FieldOffset(2)]
    private readonly byte _green;

    /// <summary>
    /// The blue component of the color.
    /// </summary>
    [FieldOffset(3)]
    private readonly byte _blue;

    /// <summary>
    /// The packed value of all color components.
    /// </summary>
    [FieldOffset(0)]
    private readonly int _empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="PackedColor"/> structure.
    /// </summary>
    /// <param name="a">The alpha value.</param>
    /// <param name="r">The red value.</param>
    /// <param name="g">The green value.</param>
    /// <param name="b">The blue value.</param>
    private PackedColor(byte a, byte r, byte g, byte b)
    {
        // The int overlays all four component bytes, so it must be written first. A struct
        // constructor has to assign every field, and writing this int after the bytes would reset
        // all four of them to zero. Each byte assignment below then overwrites one byte of this
        // int.
        _empty = default(int);
        // Offsets 0 to 3 hold alpha, red, green and blue. On a little-endian platform the int then
        // has alpha in its lowest byte and blue in its highest, so a=0xFF, r=0x12, g=0x34, b=0x56
        // gives 0x563412FF.
        _alpha = a;
        _red = r;
        _green = g;
        _blue = b;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PackedColor"/> structure.
    /// </summary>
    /// <param name="r">The red value.</param>
    /// <param name="g">The green value.</param>
    /// <param name="b">The blue value.</param>
    private PackedColor(byte r, byte g, byte b)
    {
        // Same ordering rule as the four-byte constructor: the overlaying int is cleared before
        // the bytes are set, or writing it would wipe them.
        _empty = default(int);
        // Alpha is fixed at 255, so every color built here is opaque and never the zero value. All
        // the named color tables below are built with this constructor.
        _alpha = 255;
        _red = r;
        // Blue is written before green here. The order does not matter, because each field owns
        // its own byte and only the overlaying int spans them.
        _blue = b;
        _green = g;
    }

    /// <summary>
    /// Creates a new packed color value.
    /// </summary>
    /// <param name="color">The .NET color value.</param>
    /// <returns>A new packed color value instance.</returns>
    public static PackedColor FromColor(Color color)
    {
        // Color.Empty maps to the all-zero value, and ToColor turns that value back into
        // Color.Empty.
        if (color.IsEmpty)
        {
            return default(PackedColor);
        }

        // A non-empty Color whose four components are all zero, such as Color.FromArgb(0, 0, 0,
        // 0), also produces the all-zero value. After a round trip through ToColor it therefore
        // comes back as Color.Empty.
        return new PackedColor(color.A, color.R, color.G, color.B);
    }

    /// <summary>
    /// Creates a new packed color value.
    /// </summary>
    /// <param name="r">The red component of the color.</param>
    /// <param name="g">The green component of the color.</param>
    /// <param name="b">The blue component of the color.</param>
    /// <param name="a">The alpha component of the color.</param>
    /// <returns>A new packed color value instance.</returns>
    public static PackedColor FromArgb(byte r, byte g, byte b, byte a)
    {
        // Parameters arrive in r, g, b, a order, but the private constructor takes alpha first, so
        // they are reordered here. FromArgb(255, 0, 0, 128) is half-transparent red, not an opaque
        // color with red 128.
        return new PackedColor(a, r, g, b);
    }

    /// <summary>
    /// Creates a new packed color value.
    /// </summary>
    /// <param name="r">The red component of the color.</param>
    /// <param name="g">The green component of the color.</param>
    /// <param name="b">The blue component of the color.</param>
    /// <returns>A new packed color value instance.</returns>
    public static PackedColor FromRgb(byte r, byte g, byte b)
    {
        // Alpha 255 makes the result opaque, so FromRgb(0, 0, 0) is opaque black and not the zero
        // value, and SerializeDefault always writes these results in hex.
        return new PackedColor(255, r, g, b);
    }

    /// <summary>
    /// Creates a new gray packed color value.
    /// </summary>
    /// <param name="gray">The gray color value.</param>
    /// <returns>A new packed color value instance.</returns>
    public static PackedColor FromGray(byte gray)
    {
        // All three channels get the same byte and alpha is 255, so IsGray is true for every
        // result. This includes FromGray(0), which is opaque black rather than the zero value.
        return new PackedColor(255, gray, gray, gray);
    }

    /// <summary>
    /// Gets the packed value of this color.
    /// </summary>
    /// <returns>The packed value.</returns>
    public int ToArgb()
    {
        // Reads the four bytes as one int through the overlapping field. The byte order of the
        // result follows the platform's memory layout, as in the constructor example, and the
        // all-zero value returns 0.
        return _empty;
    }

    /// <summary>
    /// Gets the alpha component of the color.
    /// </summary>
    /// <returns>The byte value between 0 and 255.</returns>
    public byte GetAlpha()
    {
        return _alpha;
    }

    /// <summary>
    /// Gets the alpha component of the color as a fraction.
    /// </summary>
    /// <returns>A value between 0 and 1.0.</returns>
    public double GetAlphaFraction()
    {
        // Dividing by 255.0 gives a floating-point result: 0 gives 0, 255 gives 1, and 128 gives
        // about 0.50196.
        return _alpha / 255.0;
    }

    /// <summary>
    /// Gets the red component of the color.
    /// </summary>
    /// <returns>The byte value between 0 and 255.</returns>
    public byte GetRed()
    {
        return _red;
    }

    /// <summary>
    /// Gets the green component of the color.
    /// </summary>
    /// <returns>The byte value between 0 and 255.</returns>
    public byte GetGreen()
    {
        return _green;
    }

    /// <summary>
    /// Gets the blue component of the color.
    /// </summary>
    /// <returns>The byte value between 0 and 255.</returns>
    public byte GetBlue()
    {
        return _blue;
    }

    /// <summary>
    /// Determines if all components of this color value are zero.
    /// </summary>
    /// <returns><c>true</c> if all components are zero; otherwise <c>false</c>.</returns>
    public bool IsZero()
    {
        // Checks all four bytes, which is the same as the overlapping int being 0. Any color with
        // alpha 0 and black channels counts as zero, whether it came from default(PackedColor),
        // FromArgb(0, 0, 0, 0) or FromColor.
        return _alpha == 0 && _red == 0 && _green == 0 && _blue == 0;
    }

    /// <summary>
    /// Determines if the color is a gray value.
    /// </summary>
    /// <returns><c>true</c> if the color is a gray value; otherwise <c>false</c>.</returns>
    public bool IsGray()
    {
        // Alpha must be above 0, so a transparent color never counts as gray even when its
        // channels match. FromArgb(5, 5, 5, 0) gives false, while FromGray(0x80) and opaque black
        // give true.
        return !IsZero() && _alpha > 0 && _red == _green && _green == _blue;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is the default value.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            // Same test as IsZero, so the default value cannot be told apart from any other
            // all-zero color. NamedColors.Empty and NamedColors.Default both satisfy it.
            return IsZero();
        }
    }

    /// <summary>
    /// Determines if the color is fully transparent.
    /// </summary>
    /// <returns><c>true</c> if the color is transparent; otherwise <c>false</c>.</returns>
    public bool IsTransparent()
    {
        // Only the alpha byte is checked, so a transparent color may still carry non-zero
        // channels. For example, FromArgb(255, 0, 0, 0) is transparent red, which is transparent
        // but not zero.
        return _alpha == 0;
    }

    /// <summary>
    /// Determines if the color is semi-transparent.
    /// </summary>
    /// <returns><c>true</c> if the color is semi-transparent; otherwise <c>false</c>.</returns>
    public bool IsSemiTransparent()
    {
        // True for alpha 1 to 254. Alpha 0 falls to IsTransparent and alpha 255 to IsOpaque, so
        // exactly one of the three checks is true for any value.
        return _alpha > 0 && _alpha < 255;
    }

    /// <summary>
    /// Determines if the color is opaque.
    /// </summary>
    /// <returns><c>true</c> if the color is opaque; otherwise <c>false</c>.</returns>
    public bool IsOpaque()
    {
        // SerializeDefault uses this test to pick the hex form, which carries no alpha.
        return _alpha == 255;
    }

    /// <summary>
    /// Converts this color value to a .NET Color value.
    /// </summary>
    /// <returns>The .NET Color value.</returns>
    public Color ToColor()
    {
        // The zero check comes first, so the all-zero value becomes Color.Empty rather than a
        // transparent black Color. This mirrors the mapping in FromColor.
        if (IsZero())
        {
            return Color.Empty;
        }

        // Each byte widens to int and already lies within 0 to 255, so Color.FromArgb receives
        // in-range arguments for every non-zero value.
        return Color.FromArgb(_alpha, _red, _green, _blue);
    }

    /// <summary>
    /// Converts this value to RGBA serialization.
    /// </summary>
    /// <returns>Returns the RGBA serialization.</returns>
    public string ToRgbaString()
    {
        // Channels are written as decimal integers, and alpha as a fraction rounded to five
        // decimals with midpoints away from zero. The invariant culture keeps a dot as the decimal
        // separator. Alpha 128 gives 0.501960..., which rounds to 0.50196, so half-transparent red
        // prints as rgba(255, 0, 0, 0.50196). Alpha 255 prints as 1 and alpha 0 prints as 0.
        return string.Format(CultureInfo.InvariantCulture, "rgba({0}, {1}, {2}, {3})", _red, _green, _blue, Math.Round(GetAlphaFraction(), 5, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Serializes this value in hexadecimal RGB (ignores the alpha component).
    /// </summary>
    /// <returns>The serialized value.</returns>
    public string ToRgbString()
    {
        // Each channel is written as two uppercase hex digits, so red 0x0A, green 0xFF and blue
        // 0x00 give #0AFF00. Alpha is dropped, so two colors that differ only in alpha produce the
        // same string.
        return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", _red, _green, _blue);
    }

    /// <summary>
    /// Serializes this color value in the default format.
    /// </summary>
    /// <returns>The serialized color value.</returns>
    public string SerializeDefault()
    {
        // The zero value is handled before the alpha tests. Its result comes from the same
        // StringResolver.bsm argument that NamedColors uses as the key of its Default entry.
        if (IsZero())
        {
            return StringResolver.bsm(-1069061323);
        }

        // Opaque colors use the six-digit hex form, since nothing is lost when alpha is 255.
        // BasicColors.Red prints as #FF0000.
        if (IsOpaque())
        {
            return ToRgbString();
        }

        // Every remaining value has alpha below 255. This includes alpha 0 with non-zero channels,
        // which gets the rgba form rather than the zero-value string: FromArgb(255, 0, 0, 0)
        // prints as rgba(255, 0, 0, 0).
        return ToRgbaString();
    }

    /// <summary>
    /// Represents the string value of this color instance.
    /// </summary>
    /// <returns>The string value.</returns>
    public override string ToString()
    {
        // Delegates to SerializeDefault, so string formatting and concatenation of a PackedColor
        // follow the same three-way choice of zero string, hex or rgba.
        return SerializeDefault();
    }

    /// <summary>
    /// Determines equality between two packed color values.
    /// </summary>
    /// <param name="left">The left value.</param>
    /// <param name="right">The right value.</param>
    /// <returns><c>true</c> if the values are equals; otherwise <c>false</c>.</returns>
    private static bool AreEquals(PackedColor left, PackedColor right)
    {
        // Compares the overlapping int, so all four bytes are checked in one comparison. Two
        // colors that print the same hex string but differ in alpha are not equal.
        return left._empty == right._empty;
    }

    /// <summary>
    /// Determines equality between two packed color values.
    /// </summary>
    /// <param name="left">The left value.</param>
    /// <param name="right">The right value.</param>
    /// <returns><c>true</c> if the values are equals; otherwise <c>false</c>.</returns>
    public static bool operator ==(PackedColor left, PackedColor right)
    {
        // Same result as Equals(PackedColor), because both end in AreEquals.
        return AreEquals(left, right);
    }

    /// <summary>
    /// Determines inequality between two packed color values.
    /// </summary>
    /// <param name="left">The left value.</param>
    /// <param name="right">The right value.</param>
    /// <returns><c>false</c> if the values are equals; otherwise <c>true</c>.</returns>
    public static bool operator !=(PackedColor left, PackedColor right)
    {
        // Exact negation of operator ==, so the two operators never disagree.
        return !AreEquals(left, right);
    }

    /// <summary>
    /// Determines equality between two packed color values.
    /// </summary>
    /// <param name="other">The color value to compare with.</param>
    /// <returns><c>true</c> if the values are equals; otherwise <c>false</c>.</returns>
    public bool Equals(PackedColor other)
    {
        // Typed comparison with no boxing. The operators, this method and Equals(object) all end
        // in AreEquals, so they agree with each other and with GetHashCode.
        return AreEquals(this, other);
    }

    /// <summary>
    /// Explicit implementation, reached only through an IEquatable&lt;IDefaultValue&gt; reference.
    /// </summary>
    bool IEquatable<IDefaultValue>.Equals(IDefaultValue other)
    {
        // Casting the interface reference to object is a reference conversion. Equals(object) then
        // returns false for null or any IDefaultValue that is not a boxed PackedColor, and
        // compares the packed ints otherwise.
        return Equals((object)other);
    }

    /// <summary>
    /// Determines equality between two packed color value instances.
    /// </summary>
    /// <param name="obj">The instance to compare with.</param>
    /// <returns><c>true</c> if the values are equal; otherwise <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // A null reference never equals an instance of this value type.
        if (obj == null)
        {
            return false;
        }

        // Requires the exact runtime type, so only a boxed PackedColor passes. Calling GetType on
        // this struct boxes a copy to read its type, which is PackedColor.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        // The type check above guarantees that this unboxing cast succeeds.
        return AreEquals(this, (PackedColor)obj);
    }

    /// <summary>
    /// Returns the hash value of this color value.
    /// </summary>
    /// <returns>The hash code value.</returns>
    public override int GetHashCode()
    {
        // Returns the same int that AreEquals compares, so equal values always share a hash code.
        // The zero value hashes to 0.
        return _empty;
    }

    /// <summary>
    /// Provides the named color values.
    /// </summary>
    internal static class NamedColors
    {
        /// <summary>
        /// The dictionary that holds the well known color values.
        /// </summary>
        private static readonly Dictionary<string, PackedColor> wellKnownColors;

        /// <summary>
        /// The empty color value.
        /// </summary>
        public static readonly PackedColor Empty;

        /// <summary>
        /// The default color value.
        /// </summary>
        public static readonly PackedColor Default;

        /// <summary>
        /// Initializes static members of the <see cref="NamedColors"/> class.
        /// </summary>
        static NamedColors()
        {
            // Empty and Default are both the all-zero value, so they are equal under ==, and both
            // report IsZero and IsDefault.
            Empty = default(PackedColor);
            // As a struct field, Default holds its own copy of Empty's value, not a reference to
            // it.
            Default = Empty;
            // The dictionary uses the default string comparer, so keys match only by exact,
            // case-sensitive ordinal comparison. Add throws ArgumentException on a repeated key.
            // If two StringResolver.bsm calls below returned equal strings, this static
            // constructor would fail, and NamedColors would then throw TypeInitializationException
            // on use.
            wellKnownColors = new Dictionary<string, PackedColor>();

            // Add the color default values.
            wellKnownColors.Add(StringResolver.bsm(-1069061319), Empty);
            // The key comes from the same StringResolver.bsm argument that SerializeDefault
            // returns for the zero value. This entry and the one above both hold the all-zero
            // color, which a Dictionary allows under different keys.
            wellKnownColors.Add(StringResolver.bsm(-1069061323), Default);

            // Basic colors
            wellKnownColors.Add(StringResolver.bsm(-1069061413), BasicColors.Black);
            // The first read of BasicColors runs its static field initializers, so every basic
            // color is already set when it is added. Each Add stores a copy of the struct value.
            wellKnownColors.Add(StringResolver.bsm(-1069061417), BasicColors.Silver);
            // Gray holds 0x80, which is 128, in each channel with alpha 255, so IsGray is true and
            // SerializeDefault gives #808080.
            wellKnownColors.Add(StringResolver.bsm(-1069061406), BasicColors.Gray);
            wellKnownColors.Add(StringResolver.bsm(-1069061377), BasicColors.White);
            wellKnownColors.Add(StringResolver.bsm(-1069061493), BasicColors.Maroon);
            // Red is opaque with only the red byte set, so it serializes as #FF0000.
            wellKnownColors.Add(StringResolver.bsm(-1069061498), BasicColors.Red);
            wellKnownColors.Add(StringResolver.bsm(-1069061476), BasicColors.Purple);
            wellKnownColors.Add(StringResolver.bsm(-1069061457), BasicColors.Fuchsia);
            wellKnownColors.Add(StringResolver.bsm(-1069061447), BasicColors.Green);
            wellKnownColors.Add(StringResolver.bsm(-1069061451), BasicColors.Lime);
            wellKnownColors.Add(StringResolver.bsm(-1069061566), BasicColors.Olive);
            wellKnownColors.Add(StringResolver.bsm(-1069061538), BasicColors.Yellow);
            wellKnownColors.Add(StringResolver.bsm(-1069061527), BasicColors.Navy);
            wellKnownColors.Add(StringResolver.bsm(-1069061530), BasicColors.Blue);
            wellKnownColors.Add(StringResolver.bsm(-1069061517), BasicColors.Teal);
            wellKnownColors.Add(StringResolver.bsm(-1069061624), BasicColors.Aqua);

            // Orange
            wellKnownColors.Add(StringResolver.bsm(-1069061627), OrangeColors.Orange);

            // Web colors
            wellKnownColors.Add(StringResolver.bsm(-1069061616), WebColors.AliceBlue);
            // The first read of WebColors runs its initializers in declaration order. Its aliases
            // of BasicColors values read that class, which is already initialized by this point.
            wellKnownColors.Add(StringResolver.bsm(-1069061600), WebColors.AntiqueWhite);
            wellKnownColors.Add(StringResolver.bsm(-1069061579), WebColors.Aquamarine);
            wellKnownColors.Add(StringResolver.bsm(-1069060668), WebColors.Azure);
            wellKnownColors.Add(StringResolver.bsm(-1069060656), WebColors.Beige);
            wellKnownColors.Add(StringResolver.bsm(-1069060628), WebColors.Bisque);
            wellKnownColors.Add(StringResolver.bsm(-1069060609), WebColors.BlanchedAlmond);
            wellKnownColors.Add(StringResolver.bsm(-1069060734), WebColors.BlueViolet);
            wellKnownColors.Add(StringResolver.bsm(-1069060719), WebColors.Brown);
            wellKnownColors.Add(StringResolver.bsm(-1069060691), WebColors.BurlyWood);
            wellKnownColors.Add(StringResolver.bsm(-1069060675), WebColors.CadetBlue);
            // CadetBlueAlt has the same bytes as CadetBlue, so these two entries hold equal values
            // under different keys.
            wellKnownColors.Add(StringResolver.bsm(-1069060787), WebColors.CadetBlueAlt);
            wellKnownColors.Add(StringResolver.bsm(-1069060772), WebColors.Chocolate);
            wellKnownColors.Add(StringResolver.bsm(-1069060756), WebColors.Coral);
            wellKnownColors.Add(StringResolver.bsm(-1069060744), WebColors.CornflowerBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069060861), WebColors.Cornsilk);
            wellKnownColors.Add(StringResolver.bsm(-1069060836), WebColors.Crimson);
            // WebColors.Cyan is a copy of BasicColors.Aqua, so this entry equals the Aqua entry
            // added earlier.
            wellKnownColors.Add(StringResolver.bsm(-1069060818), WebColors.Cyan);
            wellKnownColors.Add(StringResolver.bsm(-1069060805), WebColors.DarkBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069060812), WebColors.DarkCyan);
            wellKnownColors.Add(StringResolver.bsm(-1069060923), WebColors.DarkGoldenrod);
            wellKnownColors.Add(StringResolver.bsm(-1069060887), WebColors.DarkGray);
            wellKnownColors.Add(StringResolver.bsm(-1069060870), WebColors.DarkGreen);
            // DarkGrey is a copy of DarkGray, so this entry equals the one just above it.
            wellKnownColors.Add(StringResolver.bsm(-1069060982), WebColors.DarkGrey);
            wellKnownColors.Add(StringResolver.bsm(-1069060965), WebColors.DarkKhaki);
            wellKnownColors.Add(StringResolver.bsm(-1069060949), WebColors.DarkMagenta);
            wellKnownColors.Add(StringResolver.bsm(-1069060935), WebColors.DarkOliveGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069061044), WebColors.DarkOrange);
            wellKnownColors.Add(StringResolver.bsm(-1069061037), WebColors.DarkOrchid);
            wellKnownColors.Add(StringResolver.bsm(-1069061022), WebColors.DarkRed);
            wellKnownColors.Add(StringResolver.bsm(-1069060996), WebColors.DarkSalmon);
            wellKnownColors.Add(StringResolver.bsm(-1069061117), WebColors.DarkSeaGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069061104), WebColors.DarkSlateBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069061084), WebColors.DarkSlateGray);
            wellKnownColors.Add(StringResolver.bsm(-1069060152), WebColors.DarkSlateGrey);
            wellKnownColors.Add(StringResolver.bsm(-1069060132), WebColors.DarkTurquoise);
            wellKnownColors.Add(StringResolver.bsm(-1069060128), WebColors.DarkViolet);
            wellKnownColors.Add(StringResolver.bsm(-1069060105), WebColors.DeepPink);
            wellKnownColors.Add(StringResolver.bsm(-1069060224), WebColors.DeepSkyBlue);
            // DeepSkyBlueAlt has the same bytes as DeepSkyBlue, and DeepSkyBlueAlt2 on the next
            // line copies it, so three entries share one value.
            wellKnownColors.Add(StringResolver.bsm(-1069060202), WebColors.DeepSkyBlueAlt);
            wellKnownColors.Add(StringResolver.bsm(-1069060192), WebColors.DeepSkyBlueAlt2);
            wellKnownColors.Add(StringResolver.bsm(-1069060174), WebColors.DodgerBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069060287), WebColors.Firebrick);
            wellKnownColors.Add(StringResolver.bsm(-1069060271), WebColors.FloralWhite);
            wellKnownColors.Add(StringResolver.bsm(-1069060249), WebColors.ForestGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069060235), WebColors.Gainsboro);
            wellKnownColors.Add(StringResolver.bsm(-1069060347), WebColors.GhostWhite);
            wellKnownColors.Add(StringResolver.bsm(-1069060332), WebColors.Gold);
            wellKnownColors.Add(StringResolver.bsm(-1069060319), WebColors.Goldenrod);
            wellKnownColors.Add(StringResolver.bsm(-1069060303), WebColors.GreenYellow);
            // WebColors.Grey copies BasicColors.Gray, so this entry serializes as #808080 like the
            // Gray entry.
            wellKnownColors.Add(StringResolver.bsm(-1069060409), WebColors.Grey);
            wellKnownColors.Add(StringResolver.bsm(-1069060388), WebColors.Honeydew);
            wellKnownColors.Add(StringResolver.bsm(-1069060371), WebColors.HotPink);
            wellKnownColors.Add(StringResolver.bsm(-1069060353), WebColors.IndianRed);
            wellKnownColors.Add(StringResolver.bsm(-1069060465), WebColors.Indigo);
            wellKnownColors.Add(StringResolver.bsm(-1069060454), WebColors.Ivory);
            wellKnownColors.Add(StringResolver.bsm(-1069060458), WebColors.Khaki);
            wellKnownColors.Add(StringResolver.bsm(-1069060446), WebColors.Lavender);
            wellKnownColors.Add(StringResolver.bsm(-1069060429), WebColors.LavenderBlush);
            wellKnownColors.Add(StringResolver.bsm(-1069060537), WebColors.LawnGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069060521), WebColors.LemonChiffon);
            wellKnownColors.Add(StringResolver.bsm(-1069060508), WebColors.LightBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069060492), WebColors.LightCoral);
            wellKnownColors.Add(StringResolver.bsm(-1069060581), WebColors.LightCyan);
            wellKnownColors.Add(StringResolver.bsm(-1069060565), WebColors.LightGoldenrodYellow);
            wellKnownColors.Add(StringResolver.bsm(-1069060560), WebColors.LightGray);
            wellKnownColors.Add(StringResolver.bsm(-1069063744), WebColors.LightGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063721), WebColors.LightGrey);
            wellKnownColors.Add(StringResolver.bsm(-1069063705), WebColors.LightPink);
            wellKnownColors.Add(StringResolver.bsm(-1069063689), WebColors.LightSalmon);
            wellKnownColors.Add(StringResolver.bsm(-1069063803), WebColors.LightSeaGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063767), WebColors.LightSkyBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063746), WebColors.LightSlateGray);
            wellKnownColors.Add(StringResolver.bsm(-1069063871), WebColors.LightSlateGrey);
            wellKnownColors.Add(StringResolver.bsm(-1069063852), WebColors.LightSteelBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063809), WebColors.LightYellow);
            wellKnownColors.Add(StringResolver.bsm(-1069063923), WebColors.LimeGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063907), WebColors.Linen);
            // WebColors.Magenta copies BasicColors.Fuchsia, so both entries hold opaque (255, 0,
            // 255) and serialize as #FF00FF.
            wellKnownColors.Add(StringResolver.bsm(-1069063895), WebColors.Magenta);
            wellKnownColors.Add(StringResolver.bsm(-1069063877), WebColors.MediumAquamarine);
            wellKnownColors.Add(StringResolver.bsm(-1069063988), WebColors.MediumBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063981), WebColors.MediumOrchid);
            wellKnownColors.Add(StringResolver.bsm(-1069063968), WebColors.MediumPurple);
            wellKnownColors.Add(StringResolver.bsm(-1069063947), WebColors.MediumSeaGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069064040), WebColors.MediumSlateBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069064030), WebColors.MediumSpringGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069064118), WebColors.MediumTurquoise);
            wellKnownColors.Add(StringResolver.bsm(-1069064100), WebColors.MediumVioletRed);
            wellKnownColors.Add(StringResolver.bsm(-1069064090), WebColors.MidnightBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069064181), WebColors.MintCream);
            wellKnownColors.Add(StringResolver.bsm(-1069064165), WebColors.MistyRose);
            wellKnownColors.Add(StringResolver.bsm(-1069064149), WebColors.Moccasin);
            wellKnownColors.Add(StringResolver.bsm(-1069064156), WebColors.NavajoWhite);
            wellKnownColors.Add(StringResolver.bsm(-1069063222), WebColors.OldLace);
            wellKnownColors.Add(StringResolver.bsm(-1069063228), WebColors.OliveDrab);
            wellKnownColors.Add(StringResolver.bsm(-1069063212), WebColors.OrangeRed);
            wellKnownColors.Add(StringResolver.bsm(-1069063196), WebColors.Orchid);
            wellKnownColors.Add(StringResolver.bsm(-1069063177), WebColors.PaleGoldenrod);
            wellKnownColors.Add(StringResolver.bsm(-1069063269), WebColors.PaleGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063253), WebColors.PaleTurquoise);
            wellKnownColors.Add(StringResolver.bsm(-1069063233), WebColors.PaleVioletRed);
            wellKnownColors.Add(StringResolver.bsm(-1069063357), WebColors.PapayaWhip);
            wellKnownColors.Add(StringResolver.bsm(-1069063342), WebColors.PeachPuff);
            wellKnownColors.Add(StringResolver.bsm(-1069063326), WebColors.Peru);
            wellKnownColors.Add(StringResolver.bsm(-1069063297), WebColors.Pink);
            wellKnownColors.Add(StringResolver.bsm(-1069063308), WebColors.Plum);
            wellKnownColors.Add(StringResolver.bsm(-1069063423), WebColors.PowderBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063408), WebColors.RosyBrown);
            wellKnownColors.Add(StringResolver.bsm(-1069063392), WebColors.RoyalBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063376), WebColors.SaddleBrown);
            wellKnownColors.Add(StringResolver.bsm(-1069063482), WebColors.Salmon);
            wellKnownColors.Add(StringResolver.bsm(-1069063471), WebColors.SandyBrown);
            wellKnownColors.Add(StringResolver.bsm(-1069063456), WebColors.SeaGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063439), WebColors.SeaShell);
            wellKnownColors.Add(StringResolver.bsm(-1069063550), WebColors.Sienna);
            wellKnownColors.Add(StringResolver.bsm(-1069063523), WebColors.SkyBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063505), WebColors.SlateBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063489), WebColors.SlateGray);
            wellKnownColors.Add(StringResolver.bsm(-1069063601), WebColors.SlateGrey);
            wellKnownColors.Add(StringResolver.bsm(-1069063585), WebColors.Snow);
            wellKnownColors.Add(StringResolver.bsm(-1069063596), WebColors.SpringGreen);
            wellKnownColors.Add(StringResolver.bsm(-1069063558), WebColors.SteelBlue);
            wellKnownColors.Add(StringResolver.bsm(-1069063670), WebColors.Tan);
            wellKnownColors.Add(StringResolver.bsm(-1069063680), WebColors.Thistle);
            wellKnownColors.Add(StringResolver.bsm(-1069063662), WebColors.Tomato);
            wellKnownColors.Add(StringResolver.bsm(-1069063635), WebColors.Turquoise);
            wellKnownColors.Add(StringResolver.bsm(-1069063619), WebColors.Violet);
            wellKnownColors.Add(StringResolver.bsm(-1069062712), WebColors.Wheat);
            wellKnownColors.Add(StringResolver.bsm(-1069062716), WebColors.WhiteSmoke);
            // This is the last web color; the one purple color is added after it, which runs the
            // PurpleColors initializer.
            wellKnownColors.Add(StringResolver.bsm(-1069062677), WebColors.YellowGreen);

            // Purple colors
            wellKnownColors.Add(StringResolver.bsm(-1069062663), PurpleColors.RebeccaPurple);
        }

        /// <summary>
        /// Provides the basic color values.
        /// </summary>
        internal static class BasicColors
        {
            /// <summary>
            /// Every field here uses the three-byte constructor, so alpha is 255 and none of these
            /// values is the zero value. Black is opaque (0, 0, 0, 255) and prints as #000000, not
            /// as the zero-value string.
            /// </summary>
            public static readonly PackedColor Black = new PackedColor(0x00, 0x00, 0x00);

            /// <summary>
            /// 0xC0 is 192 in every channel, so Silver is gray under IsGray and serializes as
            /// #C0C0C0.
            /// </summary>
            public static readonly PackedColor Silver = new PackedColor(0xC0, 0xC0, 0xC0);

            /// <summary>
            /// WebColors.Grey copies this value, and IsGray is true for it.
            /// </summary>
            public static readonly PackedColor Gray = new PackedColor(0x80, 0x80, 0x80);

            public static readonly PackedColor White = new PackedColor(0xFF, 0xFF, 0xFF);

            public static readonly PackedColor Maroon = new PackedColor(0x80, 0x00, 0x00);

            public static readonly PackedColor Red = new PackedColor(0xFF, 0x00, 0x00);

            public static readonly PackedColor Purple = new PackedColor(0x80, 0x00, 0x80);

            /// <summary>
            /// WebColors.Magenta copies this value.
            /// </summary>
            public static readonly PackedColor Fuchsia = new PackedColor(0xFF, 0x00, 0xFF);

            public static readonly PackedColor Green = new PackedColor(0x00, 0x80, 0x00);

            public static readonly PackedColor Lime = new PackedColor(0x00, 0xFF, 0x00);

            public static readonly PackedColor Olive = new PackedColor(0x80, 0x80, 0x00);

            public static readonly PackedColor Yellow = new PackedColor(0xFF, 0xFF, 0x00);

            public static readonly PackedColor Navy = new PackedColor(0x00, 0x00, 0x80);

            public static readonly PackedColor Blue = new PackedColor(0x00, 0x00, 0xFF);

            public static readonly PackedColor Teal = new PackedColor(0x00, 0x80, 0x80);

            /// <summary>
            /// WebColors.Cyan copies this value.
            /// </summary>
            public static readonly PackedColor Aqua = new PackedColor(0x00, 0xFF, 0xFF);
        }

        /// <summary>
        /// Provides the orange color value.
        /// </summary>
        internal static class OrangeColors
        {
            /// <summary>
            /// Red 255, green 165 and blue 0 with alpha 255 give #FFA500.
            /// </summary>
            public static readonly PackedColor Orange = new PackedColor(0xFF, 0xA5, 0x00);
        }

        /// <summary>
        /// Provides the web color values.
        /// </summary>
        internal static class WebColors
        {
            /// <summary>
            /// Static field initializers run in declaration order. An alias such as DarkGrey =
            /// DarkGray gets the right value only because its source is declared above it; moved
            /// above its source, the alias would keep the zero value.
            /// </summary>
            public static readonly PackedColor AliceBlue = new PackedColor(0xF0, 0xF8, 0xFF);

            public static readonly PackedColor AntiqueWhite = new PackedColor(0xFA, 0xEB, 0xD7);

            public static readonly PackedColor Aquamarine = new PackedColor(0x7F, 0xFF, 0xD4);

            public static readonly PackedColor Azure = new PackedColor(0xF0, 0xFF, 0xFF);

            public static readonly PackedColor Beige = new PackedColor(0xF5, 0xF5, 0xDC);

            public static readonly PackedColor Bisque = new PackedColor(0xFF, 0xE4, 0xC4);

            public static readonly PackedColor BlanchedAlmond = new PackedColor(0xFF, 0xEB, 0xCD);

            public static readonly PackedColor BlueViolet = new PackedColor(0x8A, 0x2B, 0xE2);

            public static readonly PackedColor Brown = new PackedColor(0xA5, 0x2A, 0x2A);

            public static readonly PackedColor BurlyWood = new PackedColor(0xDE, 0xB8, 0x87);

            public static readonly PackedColor CadetBlue = new PackedColor(0x5F, 0x9E, 0xA0);

            /// <summary>
            /// Built separately from CadetBlue but with identical bytes, so the two compare equal
            /// under == and share a hash code.
            /// </summary>
            public static readonly PackedColor CadetBlueAlt = new PackedColor(0x5F, 0x9E, 0xA0);

            public static readonly PackedColor Chocolate = new PackedColor(0xD2, 0x69, 0x1E);

            public static readonly PackedColor Coral = new PackedColor(0xFF, 0x7F, 0x50);

            public static readonly PackedColor CornflowerBlue = new PackedColor(0x64, 0x95, 0xED);

            public static readonly PackedColor Cornsilk = new PackedColor(0xFF, 0xF8, 0xDC);

            public static readonly PackedColor Crimson = new PackedColor(0xDC, 0x14, 0x3C);

            /// <summary>
            /// Reading another class's static field runs that class's initializers first, so this
            /// copy does not depend on declaration order within this class.
            /// </summary>
            public static readonly PackedColor Cyan = BasicColors.Aqua;

            public static readonly PackedColor DarkBlue = new PackedColor(0x00, 0x00, 0x8B);

            public static readonly PackedColor DarkCyan = new PackedColor(0x00, 0x8B, 0x8B);

            public static readonly PackedColor DarkGoldenrod = new PackedColor(0xB8, 0x86, 0x0B);

            public static readonly PackedColor DarkGray = new PackedColor(0xA9, 0xA9, 0xA9);

            public static readonly PackedColor DarkGreen = new PackedColor(0x00, 0x64, 0x00);

            /// <summary>
            /// Depends on DarkGray being declared above, as explained for this class's
            /// initializers.
            /// </summary>
            public static readonly PackedColor DarkGrey = DarkGray;

            public static readonly PackedColor DarkKhaki = new PackedColor(0xBD, 0xB7, 0x6B);

            public static readonly PackedColor DarkMagenta = new PackedColor(0x8B, 0x00, 0x8B);

            public static readonly PackedColor DarkOliveGreen = new PackedColor(0x55, 0x6B, 0x2F);

            public static readonly PackedColor DarkOrange = new PackedColor(0xFF, 0x8C, 0x00);

            public static readonly PackedColor DarkOrchid = new PackedColor(0x99, 0x32, 0xCC);

            public static readonly PackedColor DarkRed = new PackedColor(0x8B, 0x00, 0x00);

            public static readonly PackedColor DarkSalmon = new PackedColor(0xE9, 0x96, 0x7A);

            public static readonly PackedColor DarkSeaGreen = new PackedColor(0x8F, 0xBC, 0x8F);

            public static readonly PackedColor DarkSlateBlue = new PackedColor(0x48, 0x3D, 0x8B);

            public static readonly PackedColor DarkSlateGray = new PackedColor(0x2F, 0x4F, 0x4F);

            /// <summary>
            /// Depends on DarkSlateGray being declared above; it holds (0x2F, 0x4F, 0x4F), which is
            /// not gray because the red byte differs.
            /// </summary>
            public static readonly PackedColor DarkSlateGrey = DarkSlateGray;

            public static readonly PackedColor DarkTurquoise = new PackedColor(0x00, 0xCE, 0xD1);

            public static readonly PackedColor DarkViolet = new PackedColor(0x94, 0x00, 0xD3);

            public static readonly PackedColor DeepPink = new PackedColor(0xFF, 0x14, 0x93);

            public static readonly PackedColor DeepSkyBlue = new PackedColor(0x00, 0xBF, 0xFF);

            /// <summary>
            /// Identical bytes to DeepSkyBlue, so it compares equal to it.
            /// </summary>
            public static readonly PackedColor DeepSkyBlueAlt = new PackedColor(0x00, 0xBF, 0xFF);

            /// <summary>
            /// Copies DeepSkyBlueAlt, which must stay declared above this field to be initialized
            /// first.
            /// </summary>
            public static readonly PackedColor DeepSkyBlueAlt2 = DeepSkyBlueAlt;

            public static readonly PackedColor DodgerBlue = new PackedColor(0x1E, 0x90, 0xFF);

            public static readonly PackedColor Firebrick = new PackedColor(0xB2, 0x22, 0x22);

            public static readonly PackedColor FloralWhite = new PackedColor(0xFF, 0xFA, 0xF0);

            public static readonly PackedColor ForestGreen = new PackedColor(0x22, 0x8B, 0x22);

            /// <summary>
            /// 0xDC is 220 in every channel, so Gainsboro is gray and serializes as #DCDCDC.
            /// </summary>
            public static readonly PackedColor Gainsboro = new PackedColor(0xDC, 0xDC, 0xDC);

            public static readonly PackedColor GhostWhite = new PackedColor(0xF8, 0xF8, 0xFF);

            public static readonly PackedColor Gold = new PackedColor(0xFF, 0xD7, 0x00);

            public static readonly PackedColor Goldenrod = new PackedColor(0xDA, 0xA5, 0x20);

            public static readonly PackedColor GreenYellow = new PackedColor(0xAD, 0xFF, 0x2F);

            /// <summary>
            /// Copies BasicColors.Gray; reading BasicColors runs its initializers first, so
            /// declaration order here does not matter.
            /// </summary>
            public static readonly PackedColor Grey = BasicColors.Gray;

            public static readonly PackedColor Honeydew = new PackedColor(0xF0, 0xFF, 0xF0);

            public static readonly PackedColor HotPink = new PackedColor(0xFF, 0x69, 0xB4);

            public static readonly PackedColor IndianRed = new PackedColor(0xCD, 0x5C, 0x5C);

            public static readonly PackedColor Indigo = new PackedColor(0x4B, 0x00, 0x82);

            public static readonly PackedColor Ivory = new PackedColor(0xFF, 0xFF, 0xF0);

            public static readonly PackedColor Khaki = new PackedColor(0xF0, 0xE6, 0x8C);

            public static readonly PackedColor Lavender = new PackedColor(0xE6, 0xE6, 0xFA);

            public static readonly PackedColor LavenderBlush = new PackedColor(0xFF, 0xF0, 0xF5);

            public static readonly PackedColor LawnGreen = new PackedColor(0x7C, 0xFC, 0x00);

            public static readonly PackedColor LemonChiffon = new PackedColor(0xFF, 0xFA, 0xCD);

            public static readonly PackedColor LightBlue = new PackedColor(0xAD, 0xD8, 0xE6);

            public static readonly PackedColor LightCoral = new PackedColor(0xF0, 0x80, 0x80);

            public static readonly PackedColor LightCyan = new PackedColor(0xE0, 0xFF, 0xFF);

            public static readonly PackedColor LightGoldenrodYellow = new PackedColor(0xFA, 0xFA, 0xD2);

            public static readonly PackedColor LightGray = new PackedColor(0xD3, 0xD3, 0xD3);

            public static readonly PackedColor LightGreen = new PackedColor(0x90, 0xEE, 0x90);

            /// <summary>
            /// Depends on LightGray being declared above; both hold 211 in every channel and
            /// serialize as #D3D3D3.
            /// </summary>
            public static readonly PackedColor LightGrey = LightGray;

            public static readonly PackedColor LightPink = new PackedColor(0xFF, 0xB6, 0xC1);

            public static readonly PackedColor LightSalmon = new PackedColor(0xFF, 0xA0, 0x7A);

            public static readonly PackedColor LightSeaGreen = new PackedColor(0x20, 0xB2, 0xAA);

            public static readonly PackedColor LightSkyBlue = new PackedColor(0x87, 0xCE, 0xFA);

            /// <summary>
            /// The channels 0x77, 0x88 and 0x99 differ, so despite its name IsGray is false for
            /// this value.
            /// </summary>
            public static readonly PackedColor LightSlateGray = new PackedColor(0x77, 0x88, 0x99);

            /// <summary>
            /// Depends on LightSlateGray being declared above.
            /// </summary>
            public static readonly PackedColor LightSlateGrey = LightSlateGray;

            public static readonly PackedColor LightSteelBlue = new PackedColor(0xB0, 0xC4, 0xDE);

            public static readonly PackedColor LightYellow = new PackedColor(0xFF, 0xFF, 0xE0);

            public static readonly PackedColor LimeGreen = new PackedColor(0x32, 0xCD, 0x32);

            public static readonly PackedColor Linen = new PackedColor(0xFA, 0xF0, 0xE6);

            /// <summary>
            /// Copies BasicColors.Fuchsia, so it equals that value under ==.
            /// </summary>
            public static readonly PackedColor Magenta = BasicColors.Fuchsia;

            public static readonly PackedColor MediumAquamarine = new PackedColor(0x66, 0xCD, 0xAA);

            public static readonly PackedColor MediumBlue = new PackedColor(0x00, 0x00, 0xCD);

            public static readonly PackedColor MediumOrchid = new PackedColor(0xBA, 0x55, 0xD3);

            public static readonly PackedColor MediumPurple = new PackedColor(0x93, 0x70, 0xDB);

            public static readonly PackedColor MediumSeaGreen = new PackedColor(0x3C, 0xB3, 0x71);

            public static readonly PackedColor MediumSlateBlue = new PackedColor(0x7B, 0x68, 0xEE);

            public static readonly PackedColor MediumSpringGreen = new PackedColor(0x00, 0xFA, 0x9A);

            public static readonly PackedColor MediumTurquoise = new PackedColor(0x48, 0xD1, 0xCC);

            public static readonly PackedColor MediumVioletRed = new PackedColor(0xC7, 0x15, 0x85);

            public static readonly PackedColor MidnightBlue = new PackedColor(0x19, 0x19, 0x70);

            public static readonly PackedColor MintCream = new PackedColor(0xF5, 0xFF, 0xFA);

            public static readonly PackedColor MistyRose = new PackedColor(0xFF, 0xE4, 0xE1);

            public static readonly PackedColor Moccasin = new PackedColor(0xFF, 0xE4, 0xB5);

            public static readonly PackedColor NavajoWhite = new PackedColor(0xFF, 0xDE, 0xAD);

            public static readonly PackedColor OldLace = new PackedColor(0xFD, 0xF5, 0xE6);

            public static readonly PackedColor OliveDrab = new PackedColor(0x6B, 0x8E, 0x23);

            public static readonly PackedColor OrangeRed = new PackedColor(0xFF, 0x45, 0x00);

            public static readonly PackedColor Orchid = new PackedColor(0xDA, 0x70, 0xD6);

            public static readonly PackedColor PaleGoldenrod = new PackedColor(0xEE, 0xE8, 0xAA);

            public static readonly PackedColor PaleGreen = new PackedColor(0x98, 0xFB, 0x98);

            public static readonly PackedColor PaleTurquoise = new PackedColor(0xAF, 0xEE, 0xEE);

            public static readonly PackedColor PaleVioletRed = new PackedColor(0xDB, 0x70, 0x93);

            public static readonly PackedColor PapayaWhip = new PackedColor(0xFF, 0xEF, 0xD5);

            public static readonly PackedColor PeachPuff = new PackedColor(0xFF, 0xDA, 0xB9);

            public static readonly PackedColor Peru = new PackedColor(0xCD, 0x85, 0x3F);

            public static readonly PackedColor Pink = new PackedColor(0xFF, 0xC0, 0xCB);

            public static readonly PackedColor Plum = new PackedColor(0xDD, 0xA0, 0xDD);

            public static readonly PackedColor PowderBlue = new PackedColor(0xB0, 0xE0, 0xE6);

            public static readonly PackedColor RosyBrown = new PackedColor(0xBC, 0x8F, 0x8F);

            public static readonly PackedColor RoyalBlue = new PackedColor(0x41, 0x69, 0xE1);

            public static readonly PackedColor SaddleBrown = new PackedColor(0x8B, 0x45, 0x13);

            public static readonly PackedColor Salmon = new PackedColor(0xFA, 0x80, 0x72);

            public static readonly PackedColor SandyBrown = new PackedColor(0xF4, 0xA4, 0x60);

            public static readonly PackedColor SeaGreen = new PackedColor(0x2E, 0x8B, 0x57);

            public static readonly PackedColor SeaShell = new PackedColor(0xFF, 0xF5, 0xEE);

            public static readonly PackedColor Sienna = new PackedColor(0xA0, 0x52, 0x2D);

            public static readonly PackedColor SkyBlue = new PackedColor(0x87, 0xCE, 0xEB);

            public static readonly PackedColor SlateBlue = new PackedColor(0x6A, 0x5A, 0xCD);

            public static readonly PackedColor SlateGray = new PackedColor(0x70, 0x80, 0x90);

            /// <summary>
            /// Depends on SlateGray being declared above; 0x70, 0x80 and 0x90 differ, so IsGray is
            /// false.
            /// </summary>
            public static readonly PackedColor SlateGrey = SlateGray;

            public static readonly PackedColor Snow = new PackedColor(0xFF, 0xFA, 0xFA);

            public static readonly PackedColor SpringGreen = new PackedColor(0x00, 0xFF, 0x7F);

            public static readonly PackedColor SteelBlue = new PackedColor(0x46, 0x82, 0xB4);

            public static readonly PackedColor Tan = new PackedColor(0xD2, 0xB4, 0x8C);

            public static readonly PackedColor Thistle = new PackedColor(0xD8, 0xBF, 0xD8);

            public static readonly PackedColor Tomato = new PackedColor(0xFF, 0x63, 0x47);

            public static readonly PackedColor Turquoise = new PackedColor(0x40, 0xE0, 0xD0);

            public static readonly PackedColor Violet = new PackedColor(0xEE, 0x82, 0xEE);

            public static readonly PackedColor Wheat = new PackedColor(0xF5, 0xDE, 0xB3);

            /// <summary>
            /// 0xF5 is 245 in every channel, so WhiteSmoke is gray and serializes as #F5F5F5.
            /// </summary>
            public static readonly PackedColor WhiteSmoke = new PackedColor(0xF5, 0xF5, 0xF5);

            public static readonly PackedColor YellowGreen = new PackedColor(0x9A, 0xCD, 0x32);
        }

        /// <summary>
        /// Provides the purple color values.
        /// </summary>
        internal static class PurpleColors
        {
            /// <summary>
            /// Red 102, green 51 and blue 153 with alpha 255 serialize as #663399. This class is
            /// first read by the last Add in the NamedColors static constructor.
            /// </summary>
            public static readonly PackedColor RebeccaPurple = new PackedColor(0x66, 0x33, 0x99);
        }
    }
}
