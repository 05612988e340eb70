/*
 * Converts between ColorValue9 RGB colors and a hue, saturation and value form in which all three
 * components use a 0 to 255 scale, hue included; alpha passes through unchanged. FromColor and the
 * static ToColor do the two conversions. Each Adjust method converts, shifts one component, clamps
 * it to 0 to 255 and converts back. The ColorValue9 constructor copies the fields of a FromColor
 * result.
 */
using System;
using System.Linq;

internal partial struct HsvColor
{
    /// <summary>
    /// Hue, saturation and value are clamped to 0 to 255, while alpha is stored as given.
    /// </summary>
    public HsvColor(int alpha, float hue, float saturation, float value)
    {
        this.alpha = alpha;
        this.hue = Math.Min(Math.Max(hue, 0f), 255f);
        this.saturation = Math.Min(Math.Max(saturation, 0f), 255f);
        this.value = Math.Min(Math.Max(value, 0f), 255f);
    }

    public HsvColor(ColorValue9 color)
    {
        HsvColor converted = HsvColor.FromColor(color);
        this.alpha = converted.alpha;
        this.hue = converted.hue;
        this.saturation = converted.saturation;
        this.value = converted.value;
    }

    public float GetHue()
    {
        return this.hue;
    }

    public float GetSaturation()
    {
        return this.saturation;
    }

    public float GetValue()
    {
        return this.value;
    }

    public void SetValue(float value)
    {
        this.value = value;
    }

    public int GetAlpha()
    {
        return this.alpha;
    }

    public ColorValue9 ToColor()
    {
        return HsvColor.ToColor(this);
    }

    public static ColorValue9 AdjustHue(ColorValue9 color, float delta)
    {
        HsvColor hsv = HsvColor.FromColor(color);
        hsv.hue += delta;
        hsv.hue = Math.Min(Math.Max(hsv.hue, 0f), 255f);
        return HsvColor.ToColor(hsv);
    }

    public static ColorValue9 AdjustSaturation(ColorValue9 color, float delta)
    {
        HsvColor hsv = HsvColor.FromColor(color);
        hsv.saturation += delta;
        hsv.saturation = Math.Min(Math.Max(hsv.saturation, 0f), 255f);
        return HsvColor.ToColor(hsv);
    }

    public static ColorValue9 AdjustValue(ColorValue9 color, float delta)
    {
        HsvColor hsv = HsvColor.FromColor(color);
        hsv.value += delta;
        hsv.value = Math.Min(Math.Max(hsv.value, 0f), 255f);
        return HsvColor.ToColor(hsv);
    }

    /// <summary>
    /// Zero saturation gives a gray in which every channel equals value. Otherwise chroma = value *
    /// saturation / 255 and min = value - chroma. The 60-degree sector of the hue then decides
    /// which channel sits at value, which at min and which is interpolated. Example: value 200,
    /// saturation 255 and hue 42.5 give 60 degrees, so red = 60 * 200 / 60 = 200, green = 200 and
    /// blue = 0.
    /// </summary>
    public static ColorValue9 ToColor(HsvColor color)
    {
        float red = color.value;
        float green = color.value;
        float blue = color.value;
        if (color.saturation != 0f)
        {
            float max = color.value;
            float chroma = (color.value * color.saturation) / 255f;
            float min = color.value - chroma;
            // Reverses the 0.7083333 scaling in FromColor, so hue 255 maps back to 360 degrees.
            float degrees = (color.hue * 360f) / 255f;
            if (degrees < 60f)
            {
                red = max;
                green = degrees * chroma / 60f + min;
                blue = min;
            }
            else if (degrees < 120f)
            {
                red = (-(degrees - 120f) * chroma) / 60f + min;
                green = max;
                blue = min;
            }
            else if (degrees < 180f)
            {
                red = min;
                green = max;
                blue = ((degrees - 120f) * chroma) / 60f + min;
            }
            else if (degrees < 240f)
            {
                red = min;
                green = (-(degrees - 240f) * chroma) / 60f + min;
                blue = max;
            }
            else if (degrees < 300f)
            {
                red = ((degrees - 240f) * chroma) / 60f + min;
                green = min;
                blue = max;
            }
            else if (degrees <= 360f)
            {
                red = max;
                green = min;
                blue = (-(degrees - 360f) * chroma) / 60f + min;
            }
            else
            {
                red = 0f;
                green = 0f;
                blue = 0f;
            }
        }
        // Each channel is clamped to 0 to 255 before rounding.
        return new ColorValue9(color.alpha, UtilityHelpers.RoundToInt(Math.Min(Math.Max(red, 0f), 255f)), UtilityHelpers.RoundToInt(Math.Min(Math.Max(green, 0f), 255f)), UtilityHelpers.RoundToInt(Math.Min(Math.Max(blue, 0f), 255f)));
    }

    /// <summary>
    /// Computes hue in degrees from whichever channel is largest, then rescales it. A color whose
    /// largest channel is 0 keeps the zeroed fields, with only alpha copied. Example: green 255
    /// with red and blue 0 gives 120 degrees, hue 85, saturation 255 and value 255.
    /// </summary>
    public static HsvColor FromColor(ColorValue9 color)
    {
        HsvColor hsv = new HsvColor(0f, 0f, 0f);
        hsv.alpha = color.GetAlpha();
        float red = color.GetRed();
        float green = color.GetGreen();
        float blue = color.GetBlue();
        float max = Math.Max(red, Math.Max(green, blue));
        if (max > 0f)
        {
            float min = Math.Min(red, Math.Min(green, blue));
            float delta = max - min;
            // Equal channels (a gray) get hue 0, and saturation comes out 0 because delta is 0.
            if (max > min)
            {
                if (green == max)
                {
                    hsv.hue = (blue - red) / delta * 60f + 120f;
                }
                else if (blue == max)
                {
                    hsv.hue = (red - green) / delta * 60f + 240f;
                }
                else if (blue > green)
                {
                    hsv.hue = (green - blue) / delta * 60f + 360f;
                }
                else
                {
                    hsv.hue = (green - blue) / delta * 60f;
                }
                if (hsv.hue < 0f)
                {
                    hsv.hue += 360f;
                }
            }
            else
            {
                hsv.hue = 0f;
            }
            // Maps 0 to 360 degrees onto 0 to 255, since 255 / 360 is 0.7083333.
            hsv.hue *= 0.7083333f;
            // Saturation is chroma as a share of the largest channel on a 0 to 255 scale, and
            // value is the largest channel itself.
            hsv.saturation = delta / max * 255f;
            hsv.value = max;
        }
        return hsv;
    }

    private float hue;

    private float saturation;

    private float value;

    private int alpha;
}
