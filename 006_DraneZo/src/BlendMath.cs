/// <summary>
/// Blend functions for 0–255 integer color channels, done entirely in integer arithmetic. The
/// separable modes take one backdrop channel and one source channel and return one channel.
/// MultiplyByte is the shared rounded a*b/255 product behind Screen, Overlay, SoftLight and
/// Exclusion, and HardLight reuses Overlay with its arguments swapped. The whole-color modes work
/// through SetLuminosity and SetSaturation, which write results through ref parameters. Both use
/// luminance weights 77/151/28, which sum to 256, and 16.16 fixed-point scales that pull channels
/// toward the luminance when one leaves 0–255.
/// </summary>
internal sealed class BlendMath
{
    /// <summary>
    /// Ignores the backdrop and returns the source unchanged.
    /// </summary>
    internal static int SelectSecond(int backdrop, int source)
    {
        return source;
    }

    /// <summary>
    /// Rounded a*b/255 with no division: adding 128 and then the value's own high byte before the
    /// last shift stands in for dividing by 255. Example 255*255: 65025+128=65153, plus
    /// 65153&gt;&gt;8=254 gives 65407, and &gt;&gt;8 gives 255.
    /// </summary>
    internal static int MultiplyByte(int a, int b)
    {
        b *= a; b += 128;
        b += b >> 8;
        return b >> 8;
    }

    internal static int Screen(int backdrop, int source)
    {
        return backdrop + source - MultiplyByte(backdrop, source);
    }

    internal static int Darken(int backdrop, int source)
    {
        return System.Math.Min(backdrop, source);
    }

    internal static int Lighten(int backdrop, int source)
    {
        return System.Math.Max(backdrop, source);
    }

    /// <summary>
    /// A black backdrop returns 0 first, even when the source is 255. Otherwise, with s' = 255 -
    /// source, the result saturates to 255 once backdrop &gt;= s', else it is the rounded
    /// 255*backdrop/s'. Example: backdrop 50, source 155 gives s' = 100, and (25500+100)/200 = 128.
    /// </summary>
    internal static int ColorDodge(int backdrop, int source)
    {
        if (backdrop == 0)
        {
            return 0;
        }
        source = 255 - source;
        if (backdrop >= source)
        {
            return 255;
        }
        return (510 * backdrop + source) / (source << 1);
    }

    /// <summary>
    /// Works on the inverted backdrop b' = 255 - backdrop. A white backdrop gives 255, and b' &gt;=
    /// source (including source 0) gives 0. Otherwise the result is 255 minus the rounded
    /// 255*b'/source. Example: backdrop 205, source 100 gives b' = 50, 25600/200 = 128, result 127.
    /// </summary>
    internal static int ColorBurn(int backdrop, int source)
    {
        backdrop = 255 - backdrop;
        if (backdrop == 0)
        {
            return 255;
        }
        if (backdrop >= source)
        {
            return 0;
        }
        return 255 - (510 * backdrop + source) / (source << 1);
    }

    /// <summary>
    /// The second argument picks the branch: up to 127 it multiplies by twice that value, above 127
    /// it screens with 2*value-255, so 128 screens with 1.
    /// </summary>
    internal static int Overlay(int backdrop, int source)
    {
        int doubled = source << 1;
        if (source <= 127)
        {
            return MultiplyByte(backdrop, doubled);
        }
        return Screen(backdrop, doubled - 255);
    }

    /// <summary>
    /// Swapping the arguments makes the backdrop choose the Overlay branch.
    /// </summary>
    internal static int HardLight(int backdrop, int source)
    {
        return Overlay(source, backdrop);
    }

    /// <summary>
    /// Below 128 it darkens by backdrop*(255-2s)*(255-backdrop), with each product rounded by
    /// MultiplyByte. From 128 up it moves backdrop toward SoftLightBase(backdrop) by the fraction
    /// (2s-255)/255, so source 255 returns the base value itself.
    /// </summary>
    internal static int SoftLight(int backdrop, int source)
    {
        if (source < 128)
        {
            return backdrop - MultiplyByte(MultiplyByte(255 - (source << 1), backdrop), 255 - backdrop);
        }
        int baseValue = SoftLightBase(backdrop);
        return backdrop + MultiplyByte((source << 1) - 255, baseValue - backdrop);
    }

    /// <summary>
    /// A cubic polynomial in byte units below 64, and the square root of 255*value from 64 up. For
    /// example, 128 gives (int)sqrt(32640) = 180, truncated rather than rounded.
    /// </summary>
    internal static int SoftLightBase(int value)
    {
        if (value < 64)
        {
            return MultiplyByte(MultiplyByte((value << 4) - 3060, value) + 1020, value);
        }
        return (int)System.Math.Sqrt(255 * value);
    }

    internal static int Difference(int backdrop, int source)
    {
        return System.Math.Abs(backdrop - source);
    }

    /// <summary>
    /// Computes b + s - 2*b*s/255: two inputs of 255 give 0.
    /// </summary>
    internal static int Exclusion(int backdrop, int source)
    {
        return backdrop + source - (MultiplyByte(backdrop, source) << 1);
    }

    /// <summary>
    /// First carries the source color to the backdrop's luminance, then rescales that color's
    /// channel spread to the backdrop's max-min spread, so the hue comes from the source.
    /// </summary>
    internal static void BlendSaturation(ref int red, ref int green, ref int blue, int backdropRed, int backdropGreen, int backdropBlue, int sourceRed, int sourceGreen, int sourceBlue)
    {
        int lumRed = 0; int lumGreen = 0; int lumBlue = 0;
        SetLuminosity(ref lumRed, ref lumGreen, ref lumBlue, sourceRed, sourceGreen, sourceBlue, backdropRed, backdropGreen, backdropBlue);
        SetSaturation(ref red, ref green, ref blue, lumRed, lumGreen, lumBlue, backdropRed, backdropGreen, backdropBlue);
    }

    /// <summary>
    /// Rescales colorRGB around its own luminance so its max-min spread matches that of otherRGB.
    /// Example: a color spread of 100 and an other spread of 50 give scale 32768 (0.5), halving
    /// each channel's distance from the luminance.
    /// </summary>
    internal static void SetSaturation(ref int red, ref int green, ref int blue, int colorRed, int colorGreen, int colorBlue, int otherRed, int otherGreen, int otherBlue)
    {
        int luminance, scale, newRed, newGreen, newBlue;
        int colorMax = System.Math.Max(colorRed, System.Math.Max(colorGreen, colorBlue));
        int colorMin = System.Math.Min(colorRed, System.Math.Min(colorGreen, colorBlue));
        if (colorMin == colorMax)
        {
            // A gray color has no hue to scale; all three channels are equal, so any one of them
            // is copied.
            red = colorGreen; green = colorGreen; blue = colorGreen; return;
        }
        int lowest, highest, lowScale, highScale;
        int otherMin = System.Math.Min(otherRed, System.Math.Min(otherGreen, otherBlue));
        int otherMax = System.Math.Max(otherRed, System.Math.Max(otherGreen, otherBlue));
        scale = ((otherMax - otherMin) << 16) / (colorMax - colorMin);
        luminance = colorRed * 77 + colorGreen * 151 + colorBlue * 28 + 128 >> 8;
        newRed = luminance + ((colorRed - luminance) * scale + 32768 >> 16);
        newGreen = luminance + ((colorGreen - luminance) * scale + 32768 >> 16);
        newBlue = luminance + ((colorBlue - luminance) * scale + 32768 >> 16);
        lowest = System.Math.Min(newRed, System.Math.Min(newGreen, newBlue));
        highest = System.Math.Max(newRed, System.Math.Max(newGreen, newBlue));
        // If scaling pushed a channel outside 0–255, the smaller of the two correction factors is
        // applied to all three. This brings the lowest channel up to at least 0 and the highest
        // down to at most 255 while keeping the luminance fixed.
        if (lowest < 0)
        {
            lowScale = (luminance << 16) / (luminance - lowest);
        }
        else
        {
            lowScale = 65536;
        }
        if (highest > 255)
        {
            highScale = ((255 - luminance) << 16) / (highest - luminance);
        }
        else
        {
            highScale = 65536;
        }
        scale = System.Math.Min(lowScale, highScale);
        newRed = luminance + ((newRed - luminance) * scale + 32768 >> 16);
        newGreen = luminance + ((newGreen - luminance) * scale + 32768 >> 16);
        newBlue = luminance + ((newBlue - luminance) * scale + 32768 >> 16);
        red = newRed; green = newGreen; blue = newBlue;
    }

    /// <summary>
    /// The result is the source color carried to the backdrop's luminance.
    /// </summary>
    internal static void BlendLuminosity(ref int red, ref int green, ref int blue, int backdropRed, int backdropGreen, int backdropBlue, int sourceRed, int sourceGreen, int sourceBlue)
    {
        SetLuminosity(ref red, ref green, ref blue, sourceRed, sourceGreen, sourceBlue, backdropRed, backdropGreen, backdropBlue);
    }

    /// <summary>
    /// Shifts every channel by the rounded luminance difference to other. Then, on the side the
    /// shift went, it compresses channels toward other's luminance so the extreme one lands on 255
    /// or 0. Example: color (250,200,100) with a white other gives delta 51 and (301,251,151); the
    /// luminance is 255, the scale is 0, and all channels become 255.
    /// </summary>
    internal static void SetLuminosity(ref int red, ref int green, ref int blue, int colorRed, int colorGreen, int colorBlue, int otherRed, int otherGreen, int otherBlue)
    {
        int luminance, newRed, newGreen, newBlue;
        int delta = ((otherRed - colorRed) * 77 + (otherGreen - colorGreen) * 151 + (otherBlue - colorBlue) * 28 + 128 >> 8);
        newRed = colorRed + delta;
        newGreen = colorGreen + delta;
        newBlue = colorBlue + delta;
        luminance = otherRed * 77 + otherGreen * 151 + otherBlue * 28 + 128 >> 8;
        int scale;
        // Only the side the shift moved toward is checked; for input channels in 0–255, a positive
        // delta cannot push any channel below 0.
        if (delta > 0)
        {
            int highest = System.Math.Max(newRed, System.Math.Max(newGreen, newBlue));
            scale = highest > 255 ? ((255 - luminance) << 16) / (highest - luminance) : 65536;
        }
        else
        {
            int lowest = System.Math.Min(newRed, System.Math.Min(newGreen, newBlue));
            scale = lowest < 0 ? (luminance << 16) / (luminance - lowest) : 65536;
        }
        newRed = luminance + ((newRed - luminance) * scale + 32768 >> 16);
        newGreen = luminance + ((newGreen - luminance) * scale + 32768 >> 16);
        newBlue = luminance + ((newBlue - luminance) * scale + 32768 >> 16);
        red = newRed; green = newGreen; blue = newBlue;
    }
}
