/*
 * Pairs a Color with a ratio in [0, 1] and a highlight flag, and FromColor derives both from a
 * color's weighted brightness. It also builds grayscale and black/white variants, averages two
 * colors, looks up the palette and makes a complementary shade. Both constructors assign the
 * fields and then validate the ratio, throwing ArgumentException when it is out of range.
 */
using System;
using System.Drawing;

internal sealed class ColorShade
{
    /// <summary>
    /// GetPaletteColor indexes this array, so its 13 entries make 0 to 12 the only accepted modes.
    /// </summary>
    protected internal static Color[] Palette = new Color[13]
    {
        Color.Red,
        Color.Green,
        Color.Blue,
        Color.Cyan,
        Color.Magenta,
        Color.Yellow,
        Color.Orange,
        Color.Pink,
        Color.White,
        Color.LightGray,
        Color.Gray,
        Color.DarkGray,
        Color.Black
    };
    protected internal float Ratio;
    protected internal bool Highlight;
    protected internal Color Color;
    public ColorShade(float r, float g, float b, float alpha, float lum, bool isBlackAndWhite)
    {
        // Channel inputs are fractions scaled by 255 and truncated, so 0.5 gives 127; values
        // outside 0 to 1 make Color.FromArgb throw.
        Color = Color.FromArgb((int)(alpha * 255f), (int)(r * 255f), (int)(g * 255f), (int)(b * 255f));
        Ratio = lum;
        Highlight = isBlackAndWhite;
        ValidateRatio(lum);
    }
    public ColorShade(Color c, float lum, bool isBlackAndWhite)
    {
        Color = Color.FromArgb(c.A, c.R, c.G, c.B);
        Ratio = lum;
        Highlight = isBlackAndWhite;
        ValidateRatio(lum);
    }
    /// <summary>
    /// The range is inclusive, so 0 and 1 both pass; the message is assembled from StringTable5
    /// entries.
    /// </summary>
    private static void ValidateRatio(float lum)
    {
        bool flag = false;
        string text = string.Empty;
        if (lum < 0f || lum > 1f)
        {
            flag = true;
            text += StringTable5.Lookup(-845043299);
        }

        if (flag)
        {
            throw new ArgumentException(StringTable5.Lookup(-845043281) + text);
        }
    }
    public float GetRatio()
    {
        return Ratio;
    }
    public bool IsHighlighted()
    {
        return Highlight;
    }
    /// <summary>
    /// Mode 0 returns this same instance, 1 a gray whose three channels all equal the ratio with
    /// alpha kept, and 2 black when highlighted or white otherwise; the ratio and flag carry over.
    /// </summary>
    public ColorShade GetVariant(int mode)
    {
        switch (mode)
        {
        case 0:
            return this;
        case 1:
            return new ColorShade(GetRatio(), GetRatio(), GetRatio(), (float)Color.A / 255f, GetRatio(), IsHighlighted());
        case 2:
            if (IsHighlighted())
            {
                return new ColorShade(Color.Black, GetRatio(), IsHighlighted());
            }

            return new ColorShade(Color.White, GetRatio(), IsHighlighted());
        default:
            throw new ArgumentException(StringTable5.Lookup(-845043111) + mode);
        }
    }
    public static ColorShade Wrap(ColorShade color)
    {
        return color;
    }
    public static ColorShade FromColor(Color color)
    {
        // Weights 0.3, 0.59 and 0.11 are divided by 256: white gives 255/256, about 0.996, and
        // pure black gives 0, which is then swapped to 1.
        float num = ((float)color.R * 0.3f + (float)color.G * 0.59f + (float)color.B * 0.11f) / 256f;
        if (num == 0f)
        {
            num = 1f;
        }
        else if (num == 1f)
        {
            num = 0f;
        }

        // Color.Equals also compares whether a color is named, so only the named Color.Black
        // clears the flag; an ARGB-equal black built with FromArgb counts as highlighted.
        return new ColorShade(color, num, !color.Equals(Color.Black));
    }
    public static Color GetPaletteColor(int mode)
    {
        if (mode < 0 || mode >= Palette.Length)
        {
            throw new ArgumentException(StringTable5.Lookup(-845043188) + mode);
        }

        return FromColor(Palette[mode]).Color;
    }
    public static Color Blend(Color color1, Color color2)
    {
        // Integer division truncates, so red 255 and 0 give 127; alpha is always 255.
        int num2 = (color1.R + color2.R) / 2;
        int num3 = (color1.G + color2.G) / 2;
        int num4 = (color1.B + color2.B) / 2;
        return Color.FromArgb(255, num2, num3, num4);
    }
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
    public override bool Equals(object obj)
    {
        // base.Equals is object reference equality, so only the same instance gets past this
        // check.
        if (!base.Equals(obj))
        {
            return false;
        }

        if (!(obj is ColorShade))
        {
            return false;
        }

        if (((ColorShade)obj).Ratio == Ratio)
        {
            return ((ColorShade)obj).Highlight == Highlight;
        }

        return false;
    }
    public override string ToString()
    {
        string[] array = new string[5];
        array[0] = base.ToString();
        array[1] = StringTable5.Lookup(-845042999);
        array[2] = Ratio.ToString();
        array[3] = StringTable5.Lookup(-845042984);
        array[4] = Highlight.ToString();
        return string.Concat(array);
    }
    public static ColorShade GetComplement(Color color)
    {
        ColorShade obj = FromColor(color);
        // XOR with 8421504 toggles the top bit of R, G and B and leaves alpha: red (255,0,0)
        // becomes (127,128,128). The ratio moves by half modulo 1, so 0.3 becomes 0.8, and the
        // flag inverts.
        return new ColorShade(Color.FromArgb(obj.Color.ToArgb() ^ 8421504), (obj.GetRatio() + 0.5f) % 1f, !obj.IsHighlighted());
    }
}
