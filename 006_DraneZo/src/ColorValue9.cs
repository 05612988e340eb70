/*
 * Represents a color as one packed 32-bit ARGB integer, offered as a fixed set of named instances
 * and through factory methods. Values come in through the raw-integer constructor, the
 * four-component constructor, the FromRgb and FromArgb factories, or conversion from
 * System.Drawing.Color via ArgbColorConverter. They go out through the channel getters, ToArgbInt
 * or ToDrawingColor. Blend mixes two instances into a new opaque color, weighted by the
 * foreground's alpha. Equality, hashing and the == and != operators compare only the packed
 * integer, so two instances holding the same value are interchangeable.
 */
using System;
using System.Drawing;

internal sealed partial class ColorValue9
{
    /// <summary>
    /// Packed channels sit in fixed bit ranges: alpha in bits 24–31, red in 16–23, green in 8–15
    /// and blue in 0–7. Because alpha occupies the sign bit, every color with alpha 255 is a
    /// negative int. The field is readonly, so an instance never changes after construction.
    /// </summary>
    private readonly int argb;

    /// <summary>
    /// Each named color is a separate static instance built once from its signed ARGB value. Every
    /// one from AliceBlue through YellowGreen lies between -16777216 and -1, so its top byte is
    /// 0xFF and it is fully opaque.
    /// </summary>
    public static readonly ColorValue9 AliceBlue = new ColorValue9(-984833);
    public static readonly ColorValue9 AntiqueWhite = new ColorValue9(-332841);
    public static readonly ColorValue9 Aqua = new ColorValue9(-16711681);
    public static readonly ColorValue9 Aquamarine = new ColorValue9(-8388652);
    public static readonly ColorValue9 Azure = new ColorValue9(-983041);
    public static readonly ColorValue9 Beige = new ColorValue9(-657956);
    public static readonly ColorValue9 Bisque = new ColorValue9(-6972);
    public static readonly ColorValue9 Black = new ColorValue9(-16777216);
    public static readonly ColorValue9 BlanchedAlmond = new ColorValue9(-5171);
    public static readonly ColorValue9 Blue = new ColorValue9(-16776961);
    public static readonly ColorValue9 BlueViolet = new ColorValue9(-7722014);
    public static readonly ColorValue9 Brown = new ColorValue9(-5952982);
    public static readonly ColorValue9 BurlyWood = new ColorValue9(-2180985);
    public static readonly ColorValue9 CadetBlue = new ColorValue9(-10510688);
    public static readonly ColorValue9 Chartreuse = new ColorValue9(-8388864);
    public static readonly ColorValue9 Chocolate = new ColorValue9(-2987746);
    public static readonly ColorValue9 Coral = new ColorValue9(-32944);
    public static readonly ColorValue9 CornflowerBlue = new ColorValue9(-10185235);
    public static readonly ColorValue9 Cornsilk = new ColorValue9(-1828);
    public static readonly ColorValue9 Crimson = new ColorValue9(-2354116);
    /// <summary>
    /// Cyan holds the same value as Aqua, so Cyan == Aqua is true even though they are distinct
    /// objects.
    /// </summary>
    public static readonly ColorValue9 Cyan = new ColorValue9(-16711681);
    public static readonly ColorValue9 DarkBlue = new ColorValue9(-16777077);
    public static readonly ColorValue9 DarkCyan = new ColorValue9(-16741493);
    public static readonly ColorValue9 DarkGoldenrod = new ColorValue9(-4684277);
    public static readonly ColorValue9 DarkGray = new ColorValue9(-5658199);
    public static readonly ColorValue9 DarkGreen = new ColorValue9(-16751616);
    public static readonly ColorValue9 DarkKhaki = new ColorValue9(-4343957);
    public static readonly ColorValue9 DarkMagenta = new ColorValue9(-7667573);
    public static readonly ColorValue9 DarkOliveGreen = new ColorValue9(-11179217);
    public static readonly ColorValue9 DarkOrange = new ColorValue9(-29696);
    public static readonly ColorValue9 DarkOrchid = new ColorValue9(-6737204);
    public static readonly ColorValue9 DarkRed = new ColorValue9(-7667712);
    public static readonly ColorValue9 DarkSalmon = new ColorValue9(-1468806);
    public static readonly ColorValue9 DarkSeaGreen = new ColorValue9(-7357301);
    public static readonly ColorValue9 DarkSlateBlue = new ColorValue9(-12042869);
    public static readonly ColorValue9 DarkSlateGray = new ColorValue9(-13676721);
    public static readonly ColorValue9 DarkTurquoise = new ColorValue9(-16724271);
    public static readonly ColorValue9 DarkViolet = new ColorValue9(-7077677);
    public static readonly ColorValue9 DeepPink = new ColorValue9(-60269);
    public static readonly ColorValue9 DeepSkyBlue = new ColorValue9(-16728065);
    public static readonly ColorValue9 DimGray = new ColorValue9(-9868951);
    public static readonly ColorValue9 DodgerBlue = new ColorValue9(-14774017);
    public static readonly ColorValue9 Firebrick = new ColorValue9(-5103070);
    public static readonly ColorValue9 FloralWhite = new ColorValue9(-1296);
    public static readonly ColorValue9 ForestGreen = new ColorValue9(-14513374);
    public static readonly ColorValue9 Fuchsia = new ColorValue9(-65281);
    public static readonly ColorValue9 Gainsboro = new ColorValue9(-2302756);
    public static readonly ColorValue9 GhostWhite = new ColorValue9(-460545);
    public static readonly ColorValue9 Gold = new ColorValue9(-10496);
    public static readonly ColorValue9 Gray = new ColorValue9(-8355712);
    public static readonly ColorValue9 Green = new ColorValue9(-16744448);
    public static readonly ColorValue9 GreenYellow = new ColorValue9(-5374161);
    public static readonly ColorValue9 Goldenrod = new ColorValue9(-2448096);
    public static readonly ColorValue9 Honeydew = new ColorValue9(-983056);
    public static readonly ColorValue9 HotPink = new ColorValue9(-38476);
    public static readonly ColorValue9 IndianRed = new ColorValue9(-3318692);
    public static readonly ColorValue9 Indigo = new ColorValue9(-11861886);
    public static readonly ColorValue9 Ivory = new ColorValue9(-16);
    public static readonly ColorValue9 Khaki = new ColorValue9(-989556);
    public static readonly ColorValue9 Lavender = new ColorValue9(-1644806);
    public static readonly ColorValue9 LavenderBlush = new ColorValue9(-3851);
    public static readonly ColorValue9 LawnGreen = new ColorValue9(-8586240);
    public static readonly ColorValue9 LemonChiffon = new ColorValue9(-1331);
    public static readonly ColorValue9 LightBlue = new ColorValue9(-5383962);
    public static readonly ColorValue9 LightCoral = new ColorValue9(-1015680);
    public static readonly ColorValue9 LightCyan = new ColorValue9(-2031617);
    public static readonly ColorValue9 LightGoldenrodYellow = new ColorValue9(-329006);
    public static readonly ColorValue9 LightGray = new ColorValue9(-2894893);
    public static readonly ColorValue9 LightGreen = new ColorValue9(-7278960);
    public static readonly ColorValue9 LightPink = new ColorValue9(-18751);
    public static readonly ColorValue9 LightSalmon = new ColorValue9(-24454);
    public static readonly ColorValue9 LightSeaGreen = new ColorValue9(-14634326);
    public static readonly ColorValue9 LightSkyBlue = new ColorValue9(-7876870);
    public static readonly ColorValue9 LightSlateGray = new ColorValue9(-8943463);
    public static readonly ColorValue9 LightSteelBlue = new ColorValue9(-5192482);
    public static readonly ColorValue9 LightYellow = new ColorValue9(-32);
    public static readonly ColorValue9 Lime = new ColorValue9(-16711936);
    public static readonly ColorValue9 LimeGreen = new ColorValue9(-13447886);
    public static readonly ColorValue9 Linen = new ColorValue9(-331546);
    /// <summary>
    /// Magenta holds the same value as Fuchsia and compares equal to it.
    /// </summary>
    public static readonly ColorValue9 Magenta = new ColorValue9(-65281);
    public static readonly ColorValue9 Maroon = new ColorValue9(-8388608);
    public static readonly ColorValue9 MediumAquamarine = new ColorValue9(-10039894);
    public static readonly ColorValue9 MediumBlue = new ColorValue9(-16777011);
    public static readonly ColorValue9 MediumOrchid = new ColorValue9(-4565549);
    public static readonly ColorValue9 MediumPurple = new ColorValue9(-7114533);
    public static readonly ColorValue9 MediumSeaGreen = new ColorValue9(-12799119);
    public static readonly ColorValue9 MediumSlateBlue = new ColorValue9(-8689426);
    public static readonly ColorValue9 MediumSpringGreen = new ColorValue9(-16713062);
    public static readonly ColorValue9 MediumTurquoise = new ColorValue9(-12004916);
    public static readonly ColorValue9 MediumVioletRed = new ColorValue9(-3730043);
    public static readonly ColorValue9 MidnightBlue = new ColorValue9(-15132304);
    public static readonly ColorValue9 MintCream = new ColorValue9(-655366);
    public static readonly ColorValue9 MistyRose = new ColorValue9(-6943);
    public static readonly ColorValue9 Moccasin = new ColorValue9(-6987);
    public static readonly ColorValue9 NavajoWhite = new ColorValue9(-8531);
    public static readonly ColorValue9 Navy = new ColorValue9(-16777088);
    public static readonly ColorValue9 OldLace = new ColorValue9(-133658);
    public static readonly ColorValue9 Olive = new ColorValue9(-8355840);
    public static readonly ColorValue9 OliveDrab = new ColorValue9(-9728477);
    public static readonly ColorValue9 Orange = new ColorValue9(-23296);
    public static readonly ColorValue9 OrangeRed = new ColorValue9(-47872);
    public static readonly ColorValue9 Orchid = new ColorValue9(-2461482);
    public static readonly ColorValue9 PaleGoldenrod = new ColorValue9(-1120086);
    public static readonly ColorValue9 PaleGreen = new ColorValue9(-6751336);
    public static readonly ColorValue9 PaleTurquoise = new ColorValue9(-5247250);
    public static readonly ColorValue9 PaleVioletRed = new ColorValue9(-2396013);
    public static readonly ColorValue9 PapayaWhip = new ColorValue9(-4139);
    public static readonly ColorValue9 PeachPuff = new ColorValue9(-9543);
    public static readonly ColorValue9 Peru = new ColorValue9(-3308225);
    public static readonly ColorValue9 Pink = new ColorValue9(-16181);
    public static readonly ColorValue9 Plum = new ColorValue9(-2252579);
    public static readonly ColorValue9 PowderBlue = new ColorValue9(-5185306);
    public static readonly ColorValue9 Purple = new ColorValue9(-8388480);
    /// <summary>
    /// -65536 is 0xFFFF0000, which the getters split into alpha 255, red 255, green 0 and blue 0.
    /// </summary>
    public static readonly ColorValue9 Red = new ColorValue9(-65536);
    public static readonly ColorValue9 RosyBrown = new ColorValue9(-4419697);
    public static readonly ColorValue9 RoyalBlue = new ColorValue9(-12490271);
    public static readonly ColorValue9 SaddleBrown = new ColorValue9(-7650029);
    public static readonly ColorValue9 Salmon = new ColorValue9(-360334);
    public static readonly ColorValue9 SandyBrown = new ColorValue9(-744352);
    public static readonly ColorValue9 SeaGreen = new ColorValue9(-13726889);
    public static readonly ColorValue9 SeaShell = new ColorValue9(-2578);
    public static readonly ColorValue9 Sienna = new ColorValue9(-6270419);
    public static readonly ColorValue9 Silver = new ColorValue9(-4144960);
    public static readonly ColorValue9 SkyBlue = new ColorValue9(-7876885);
    public static readonly ColorValue9 SlateBlue = new ColorValue9(-9807155);
    public static readonly ColorValue9 SlateGray = new ColorValue9(-9404272);
    public static readonly ColorValue9 Snow = new ColorValue9(-1286);
    public static readonly ColorValue9 SpringGreen = new ColorValue9(-16711809);
    public static readonly ColorValue9 SteelBlue = new ColorValue9(-12156236);
    public static readonly ColorValue9 Tan = new ColorValue9(-2968436);
    public static readonly ColorValue9 Teal = new ColorValue9(-16744320);
    public static readonly ColorValue9 Thistle = new ColorValue9(-2572328);
    public static readonly ColorValue9 Tomato = new ColorValue9(-40121);
    public static readonly ColorValue9 Turquoise = new ColorValue9(-12525360);
    public static readonly ColorValue9 Violet = new ColorValue9(-1146130);
    public static readonly ColorValue9 Wheat = new ColorValue9(-663885);
    /// <summary>
    /// -1 has every bit set, so White is alpha 255 with all three color channels at 255.
    /// </summary>
    public static readonly ColorValue9 White = new ColorValue9(-1);
    public static readonly ColorValue9 WhiteSmoke = new ColorValue9(-657931);
    public static readonly ColorValue9 Yellow = new ColorValue9(-256);
    public static readonly ColorValue9 YellowGreen = new ColorValue9(-6632142);
    /// <summary>
    /// 16777215 is 0x00FFFFFF, meaning white channels with alpha 0; unlike Transparent, it is not
    /// reported as empty by IsEmpty.
    /// </summary>
    public static readonly ColorValue9 TransparentWhite = new ColorValue9(16777215);
    /// <summary>
    /// Zero is the only value IsEmpty reports as empty.
    /// </summary>
    public static readonly ColorValue9 Transparent = new ColorValue9(0);

    /// <summary>
    /// Stores the packed value exactly as given; no channel is checked or masked.
    /// </summary>
    public ColorValue9(int value)
    {
        argb = value;
    }

    /// <summary>
    /// Builds the packed value from separate channels. Each argument is cut to its low 8 bits, so
    /// out-of-range input wraps instead of failing: red 300 becomes 300 &amp; 0xFF = 44, and -1
    /// becomes 255.
    /// </summary>
    public ColorValue9(int alpha, int red, int green, int blue)
    {
        alpha = (alpha & 0xFF) << 24;
        red = (red & 0xFF) << 16;
        green = (green & 0xFF) << 8;
        blue &= 0xFF;
        // The shifted channels occupy separate bytes, so OR-ing them cannot carry from one channel
        // into another. Alpha 255 shifted by 24 lands in the sign bit and yields a negative
        // result.
        argb = (alpha | red | green | blue);
    }

    /// <summary>
    /// Conversion to System.Drawing.Color is handled by ArgbColorConverter; FromDrawingColor below
    /// goes the other way.
    /// </summary>
    public Color ToDrawingColor()
    {
        ColorValue9 color = this;
        return ArgbColorConverter.ToColor(color);
    }

    public static ColorValue9 FromDrawingColor(Color drawingColor)
    {
        Color color = drawingColor;
        return ArgbColorConverter.FromColor(color);
    }

    /// <summary>
    /// Only the three color channels are passed here; no alpha argument is supplied.
    /// </summary>
    public static ColorValue9 FromRgb(int red, int green, int blue)
    {
        int r = red;
        int g = green;
        int b = blue;
        return new ColorValue9(r, g, b);
    }

    /// <summary>
    /// Behaves like the four-component constructor, including the 8-bit wrap of each argument.
    /// </summary>
    public static ColorValue9 FromArgb(int alpha, int red, int green, int blue)
    {
        int a = alpha;
        int r = red;
        int g = green;
        int b = blue;
        return new ColorValue9(a, r, g, b);
    }

    /// <summary>
    /// Composites foreground over background using only the foreground's alpha as the weight. The
    /// background's alpha is ignored, and the result is always fully opaque.
    /// </summary>
    public static ColorValue9 Blend(ColorValue9 foreground, ColorValue9 background)
    {
        // The weight runs from 0 to 1. At alpha 0 the result equals the background channels; at
        // alpha 255 it equals the foreground channels.
        double weight = (double)foreground.GetAlpha() / 255.0;
        double inverse = 1.0 - weight;
        // Each channel is a weighted average of two 0–255 values, so it stays within 0–255. For
        // example, foreground red 255 at alpha 128 over background red 0 gives 255 × 128/255 =
        // 128. Math.Round with no mode rounds midpoints to the even neighbor.
        int red = (int)Math.Round((double)foreground.GetRed() * weight + (double)background.GetRed() * inverse);
        int green = (int)Math.Round((double)foreground.GetGreen() * weight + (double)background.GetGreen() * inverse);
        int blue = (int)Math.Round((double)foreground.GetBlue() * weight + (double)background.GetBlue() * inverse);
        return new ColorValue9(255, red, green, blue);
    }

    /// <summary>
    /// Formats the raw packed integer with ValueConverter5.FormatIntShort, inserted into the string
    /// returned by StringDecoder2.
    /// </summary>
    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580494448), ValueConverter5.FormatIntShort(argb));
    }

    /// <summary>
    /// The shift on the signed field copies the sign bit downward, so the &amp; 0xFF mask is what
    /// keeps alpha within 0–255. Shift binds tighter than &amp;. For Red (0xFFFF0000), argb
    /// &gt;&gt; 24 is -1, and masking gives 255.
    /// </summary>
    public int GetAlpha()
    {
        ColorValue9 color = this;
        return color.argb >> 24 & 0xFF;
    }

    /// <summary>
    /// For Red (0xFFFF0000), argb &gt;&gt; 16 is also -1, and masking gives 255.
    /// </summary>
    public int GetRed()
    {
        ColorValue9 color = this;
        return color.argb >> 16 & 0xFF;
    }

    /// <summary>
    /// The mask keeps only bits 8–15, whatever the sign of the packed value.
    /// </summary>
    public int GetGreen()
    {
        ColorValue9 color = this;
        return color.argb >> 8 & 0xFF;
    }

    /// <summary>
    /// Blue sits in the lowest byte, so it needs only the mask and no shift.
    /// </summary>
    public int GetBlue()
    {
        ColorValue9 color = this;
        return color.argb & 0xFF;
    }

    /// <summary>
    /// True only when argb is 0, as for Transparent. TransparentWhite also has alpha 0 but is not
    /// empty.
    /// </summary>
    public bool IsEmpty()
    {
        ColorValue9 color = this;
        return color.argb == 0;
    }

    /// <summary>
    /// Returns the packed value unchanged, in the same form the int constructor accepts, so new
    /// ColorValue9(c.ToArgbInt()) equals c.
    /// </summary>
    public int ToArgbInt()
    {
        ColorValue9 color = this;
        return color.argb;
    }

    /// <summary>
    /// Uses the packed value as the hash, which matches Equals since Equals compares that value
    /// alone.
    /// </summary>
    public override int GetHashCode()
    {
        ColorValue9 color = this;
        return color.argb;
    }

    /// <summary>
    /// A null argument, or any object that is not a ColorValue9, makes the as-cast yield null and
    /// the result false.
    /// </summary>
    public override bool Equals(object obj)
    {
        ColorValue9 other = obj as ColorValue9;
        return other != null && ValueEquals(this, other);
    }

    /// <summary>
    /// Null-aware value comparison shared by Equals and both operators.
    /// </summary>
    public static bool ValueEquals(ColorValue9 a, ColorValue9 b)
    {
        ColorValue9 left = a;
        ColorValue9 right = b;
        // Casting to object forces a reference comparison, because == on this type would call the
        // overloaded operator and recurse back here. This check also makes two nulls equal.
        if ((object)left == (object)right)
        {
            return true;
        }

        ColorValue9 first = a;
        // Reaching this point with one side null means the other is not, so the two differ.
        if ((object)first == null)
        {
            return false;
        }

        if ((object)b == null)
        {
            return false;
        }

        // With both sides present, they are equal exactly when their packed integers match,
        // regardless of which instances they are.
        return a.argb == b.argb;
    }

    /// <summary>
    /// Compares by value, not by reference: Aqua == Cyan is true, and null == null is true.
    /// </summary>
    public static bool operator ==(ColorValue9 a, ColorValue9 b)
    {
        ColorValue9 left = a;
        ColorValue9 right = b;
        return ValueEquals(left, right);
    }

    /// <summary>
    /// Exact negation of ValueEquals, so it follows the same null rules.
    /// </summary>
    public static bool operator !=(ColorValue9 a, ColorValue9 b)
    {
        ColorValue9 left = a;
        ColorValue9 right = b;
        return !ValueEquals(left, right);
    }
}
