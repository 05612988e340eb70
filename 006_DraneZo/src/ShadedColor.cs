/*
 * Pairs a color with a brightness between 0 and 1 and a flag that chooses a dark or a light
 * contrast color. Both constructors check the brightness and throw ArgumentException outside that
 * range. Create derives brightness from a weighted luminance of a Color. WithVariant turns an
 * instance into a grey, black or white copy, and GetInverted and Blend build new colors from
 * existing ones.
 */
using System;
using System.Drawing;

internal sealed class ShadedColor
{
    protected internal float brightness;
    protected internal bool contrastDark;
    protected internal Color color;

    public ShadedColor(float red, float green, float blue, float alpha, float brightness, bool contrastDark)
    {
        // Channels are scaled by 255 and truncated, so 0.5 gives 127; a channel outside 0 to 1
        // makes Color.FromArgb throw.
        color = Color.FromArgb((int)(alpha * 255f), (int)(red * 255f), (int)(green * 255f), (int)(blue * 255f));
        this.brightness = brightness;
        this.contrastDark = contrastDark;
        ValidateBrightness(brightness);
    }

    public ShadedColor(Color baseColor, float brightness, bool contrastDark)
    {
        color = Color.FromArgb(baseColor.A, baseColor.R, baseColor.G, baseColor.B);
        this.brightness = brightness;
        this.contrastDark = contrastDark;
        ValidateBrightness(brightness);
    }

    protected internal static Color[] basicColors = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Cyan, Color.Magenta, Color.Yellow, Color.Orange, Color.Pink, Color.White, Color.LightGray, Color.Gray, Color.DarkGray, Color.Black };

    /// <summary>
    /// The bounds are inclusive, so both 0 and 1 pass.
    /// </summary>
    private static void ValidateBrightness(float value)
    {
        bool invalid = false;
        string details = string.Empty;
        if (value < 0f || value > 1f)
        {
            invalid = true;
            details += StringDecoder2.GetString(1580209684);
        }
        if (invalid)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580209706) + details);
        }
    }

    public float Brightness()
    {
        float result = brightness;
        return result;
    }

    public bool IsContrastDark()
    {
        bool result = contrastDark;
        return result;
    }

    /// <summary>
    /// Variant 0 returns this instance. Variant 1 returns a grey whose three channels equal the
    /// brightness, with alpha kept; 0.4 gives 102 for each. Variant 2 returns black when
    /// contrastDark is set and white otherwise, and any other value throws.
    /// </summary>
    public ShadedColor WithVariant(int variant)
    {
        ShadedColor result;
        switch (variant)
        {
            case 0:
                result = this;
                break;
            case 1:
                result = new ShadedColor(Brightness(), Brightness(), Brightness(), color.A / 255f, Brightness(), IsContrastDark());
                break;
            case 2:
                if (IsContrastDark())
                {
                    result = new ShadedColor(Color.Black, Brightness(), IsContrastDark());
                }
                else
                {
                    result = new ShadedColor(Color.White, Brightness(), IsContrastDark());
                }
                break;
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580209872) + variant.ToString());
        }
        return result;
    }

    /// <summary>
    /// Returns the same reference, not a copy.
    /// </summary>
    public static ShadedColor Create(ShadedColor source)
    {
        ShadedColor result = source;
        return result;
    }

    public static ShadedColor Create(Color source)
    {
        // The weights 0.3, 0.59 and 0.11 sum to 1 and the divisor is 256, so red (255, 0, 0) gives
        // about 0.299. Black gives 0, which is turned into 1.
        float level = (source.R * 0.3f + source.G * 0.59f + source.B * 0.11f) / 256f;
        if (level == 0f)
        {
            level = 1f;
        }
        else if (level == 1f)
        {
            level = 0f;
        }
        ShadedColor result = new ShadedColor(source, level, !source.Equals(Color.Black));
        return result;
    }

    public static Color GetBasicColor(int index)
    {
        // Valid indexes are 0 to 12, one for each entry of basicColors.
        if (index < 0 || index >= basicColors.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580209799) + index.ToString());
        }
        Color result = Create(basicColors[index]).color;
        return result;
    }

    public static Color Blend(Color first, Color second)
    {
        // Channels are averaged with truncation and alpha is forced to 255, so (255, 0, 0) and (0,
        // 0, 255) give (127, 0, 127).
        int red = (first.R + second.R) / 2;
        int green = (first.G + second.G) / 2;
        int blue = (first.B + second.B) / 2;
        Color result = Color.FromArgb(255, red, green, blue);
        return result;
    }

    public override int GetHashCode()
    {
        int result = base.GetHashCode();
        return result;
    }

    public override bool Equals(object obj)
    {
        bool result = base.Equals(obj) && obj is ShadedColor && ((ShadedColor)obj).brightness == brightness && ((ShadedColor)obj).contrastDark == contrastDark;
        return result;
    }

    public override string ToString()
    {
        string result = base.ToString() + StringDecoder2.GetString(1580208448) + brightness.ToString() + StringDecoder2.GetString(1580208467) + contrastDark.ToString();
        return result;
    }

    public static ShadedColor GetInverted(Color source)
    {
        ShadedColor shaded = Create(source);
        // XOR with 0x808080 flips the top bit of each RGB channel and leaves alpha alone, so red
        // (255, 0, 0) becomes (127, 128, 128). Brightness moves by half modulo 1, for example 0.3
        // to 0.8 and 0.7 to 0.2, and the contrast flag is negated.
        ShadedColor result = new ShadedColor(Color.FromArgb(shaded.color.ToArgb() ^ 8421504), (shaded.Brightness() + 0.5f) % 1f, !shaded.IsContrastDark());
        return result;
    }
}
