/*
 * Provides static transforms on System.Drawing.Color, working either per channel in linear light
 * or in HSL. Channel methods decode each 0–255 byte with ToLinear, change the linear value, and
 * re-encode with FromLinear, which clamps to 0..1 and rounds half away from zero. HSL methods
 * convert with ToHsl, change hue, saturation or lightness on an HsvColor2, and rebuild with
 * FromHsl. Most results come from three-argument Color.FromArgb, so alpha becomes 255; the
 * WithOpacity methods instead set alpha and keep RGB.
 */
using System;
using System.Drawing;

internal sealed class ColorMath {
    public ColorMath() : base() {
    }
    internal static Color AdjustLinearBrightness(Color color, double lumFactor) {
        int[] array = new int[3];
        array[0] = (int)color.R;
        array[1] = (int)color.G;
        array[2] = (int)color.B;
        for (int i = 0; i < 3; i++) {
            double num = ColorMath.ToLinear(array[i]);
            // For lumFactor at or below 0 the linear value is multiplied by 2 - lumFactor. Above 0
            // it becomes linear * lumFactor + (1 - lumFactor), so 0.75 turns 0.2 into 0.4 and 1
            // leaves it unchanged.
            double num2 = num * (1.0 + (1.0 - lumFactor));
            if (lumFactor > 0.0) {
                num2 = num * (1.0 - (1.0 - lumFactor)) + (1.0 - lumFactor);
            }
            array[i] = ColorMath.FromLinear(num2);
        }
        return Color.FromArgb(array[0], array[1], array[2]);
    }
    internal static Color ScaleLinear(Color color, double lumFactor) {
        int[] array = new int[3];
        array[0] = (int)color.R;
        array[1] = (int)color.G;
        array[2] = (int)color.B;
        for (int i = 0; i < 3; i++) {
            double num = ColorMath.ToLinear(array[i]);
            double num2 = num * lumFactor;
            // Clamped before FromLinear. A channel of 255 scaled by 0.5 gives linear 0.5, which
            // encodes to 188.
            num2 = Math.Min(num2, 1.0);
            num2 = Math.Max(num2, 0.0);
            array[i] = ColorMath.FromLinear(num2);
        }
        return Color.FromArgb(array[0], array[1], array[2]);
    }
    /// <summary>
    /// Zero returns the input untouched, alpha included. Negative factors scale lightness down: 0.4
    /// with -0.5 gives 0.2. Positive factors move it toward 1: 0.4 with 0.5 gives 0.7.
    /// </summary>
    internal static Color AdjustLightness(Color color, double lumFactor) {
        if (lumFactor == 0.0) {
            return color;
        }
        HsvColor2 hsl = ColorMath.ToHsl(color);
        if (lumFactor < 0.0) {
            hsl.SetBrightness(hsl.GetBrightness() * (1.0 + lumFactor));
        } else if (lumFactor > 0.0) {
            hsl.SetBrightness(hsl.GetBrightness() * (1.0 - lumFactor) + lumFactor);
        }
        return ColorMath.FromHsl(hsl);
    }
    /// <summary>
    /// a is the fraction removed from full alpha: 0 gives 255, 1 gives 0, 0.25 gives 191.
    /// </summary>
    internal static Color WithOpacity(Color color, double a) {
        int alpha = (int)Math.Round(255.0 * (1.0 - a), 0, MidpointRounding.AwayFromZero);
        return Color.FromArgb(alpha, color);
    }
    /// <summary>
    /// Scales the existing transparency by a: an opaque color stays 255 for any a, while alpha 0
    /// with a = 0.5 gives 128.
    /// </summary>
    internal static Color WithOpacityBlended(Color color, double a) {
        int alpha = (int)Math.Round(255.0 * (1.0 - (1.0 - (double)color.A / 255.0) * a), 0, MidpointRounding.AwayFromZero);
        return Color.FromArgb(alpha, color);
    }
    /// <summary>
    /// Works out to A - 255a, so alpha 255 with a = 0.2 gives 204. A result below 0 makes
    /// Color.FromArgb throw ArgumentException.
    /// </summary>
    internal static Color WithOpacityComplement(Color color, double a) {
        int alpha = (int)Math.Round(255.0 * (1.0 - (1.0 - (double)color.A / 255.0) - a), 0, MidpointRounding.AwayFromZero);
        return Color.FromArgb(alpha, color);
    }
    /// <summary>
    /// Starts from full red (linear 1.0) rather than the color's own red, so the new red depends
    /// only on factor: 0.5 gives 188. The Green and Blue variants below behave the same.
    /// </summary>
    internal static Color ScaleRedMax(Color color, double factor) {
        double num = ColorMath.ToLinear(255);
        num *= factor;
        int b = ColorMath.FromLinear(num);
        return Color.FromArgb(b, (int)color.G, (int)color.B);
    }
    internal static Color ScaleRed(Color color, double factor) {
        double num = ColorMath.ToLinear((int)color.R);
        num *= factor;
        int r = ColorMath.FromLinear(num);
        return Color.FromArgb(r, (int)color.G, (int)color.B);
    }
    /// <summary>
    /// The offset is added in linear light; FromLinear clamps, so the new red stays within 0..255.
    /// </summary>
    internal static Color OffsetRed(Color color, double offset) {
        double num = ColorMath.ToLinear((int)color.R);
        num += offset;
        int r = ColorMath.FromLinear(num);
        return Color.FromArgb(r, (int)color.G, (int)color.B);
    }
    internal static Color ScaleGreenMax(Color color, double factor) {
        double num = ColorMath.ToLinear(255);
        num *= factor;
        int g = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, g, (int)color.B);
    }
    internal static Color ScaleGreen(Color color, double factor) {
        double num = ColorMath.ToLinear((int)color.G);
        num *= factor;
        int g = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, g, (int)color.B);
    }
    internal static Color OffsetGreen(Color color, double offset) {
        double num = ColorMath.ToLinear((int)color.G);
        num += offset;
        int g = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, g, (int)color.B);
    }
    internal static Color ScaleBlueMax(Color color, double factor) {
        double num = ColorMath.ToLinear(255);
        num *= factor;
        int b = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, (int)color.G, b);
    }
    internal static Color ScaleBlue(Color color, double factor) {
        double num = ColorMath.ToLinear((int)color.B);
        num *= factor;
        int b = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, (int)color.G, b);
    }
    internal static Color OffsetBlue(Color color, double offset) {
        double num = ColorMath.ToLinear((int)color.B);
        num += offset;
        int b = ColorMath.FromLinear(num);
        return Color.FromArgb((int)color.R, (int)color.G, b);
    }
    /// <summary>
    /// Rotates hue by 180 degrees while staying within 0..360: 90 becomes 270, and 200 becomes 20.
    /// </summary>
    internal static Color ComplementaryHue(Color color) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        if (hsl.GetHue() < 180.0) {
            hsl.SetHue(hsl.GetHue() + 180.0);
        } else {
            hsl.SetHue(hsl.GetHue() - 180.0);
        }
        return ColorMath.FromHsl(hsl);
    }
    /// <summary>
    /// Inverts in linear light rather than as 255 minus the byte: 0 becomes 255, but 128 (linear
    /// about 0.216) becomes 229.
    /// </summary>
    internal static Color InvertColor(Color color) {
        int[] array = new int[3];
        array[0] = (int)color.R;
        array[1] = (int)color.G;
        array[2] = (int)color.B;
        for (int i = 0; i < 3; i++) {
            double num = 1.0 - ColorMath.ToLinear(array[i]);
            array[i] = ColorMath.FromLinear(num);
        }
        return Color.FromArgb(array[0], array[1], array[2]);
    }
    /// <summary>
    /// sRGB decoding: at or below 0.04045 the value is divided by 12.92, above it the power 2.4
    /// curve applies. Inputs below 0 or above 255 clamp to 0 or 1.
    /// </summary>
    internal static double ToLinear(int colorbyte) {
        double num = (double)colorbyte / 255.0;
        double result = 0.0;
        if (num < 0.0) {
            result = 0.0;
        } else if (num <= 0.04045) {
            result = num / 12.92;
        } else if (num <= 1.0) {
            result = Math.Pow((num + 0.055) / 1.055, 2.4);
        } else {
            result = 1.0;
        }
        return result;
    }
    /// <summary>
    /// Inverse of ToLinear, with exponent 1/2.4; values outside 0..1 are clamped, so the byte
    /// result is always 0..255.
    /// </summary>
    internal static int FromLinear(double colorfloat) {
        double num = 0.0;
        if (colorfloat < 0.0) {
            num = 0.0;
        } else if (colorfloat <= 0.0031308) {
            num = colorfloat * 12.92;
        } else if (colorfloat < 1.0) {
            num = 1.055 * Math.Pow(colorfloat, 0.4166666666666667) - 0.055;
        } else {
            num = 1.0;
        }
        return (int)Math.Round(num * 255.0, 0, MidpointRounding.AwayFromZero);
    }
    internal static Color SetHue(Color color, double value) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetHue(value);
        return ColorMath.FromHsl(hsl);
    }
    /// <summary>
    /// Scaled or offset hues can leave 0..360; FromHsl wraps each channel's hue position only once.
    /// </summary>
    internal static Color ScaleHue(Color color, double factor) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetHue(hsl.GetHue() * factor);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color OffsetHue(Color color, double offset) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetHue(hsl.GetHue() + offset);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color SetSaturation(Color color, double value) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetSaturation(value);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color ScaleSaturation(Color color, double factor) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetSaturation(hsl.GetSaturation() * factor);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color OffsetSaturation(Color color, double offset) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetSaturation(hsl.GetSaturation() + offset);
        return ColorMath.FromHsl(hsl);
    }
    /// <summary>
    /// Lightness outside 0..1 can push channels outside 0..255, for example a gray at 1.5 gives
    /// 383, and Color.FromArgb then throws ArgumentException.
    /// </summary>
    internal static Color SetLightness(Color color, double value) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetBrightness(value);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color ScaleLightness(Color color, double factor) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetBrightness(hsl.GetBrightness() * factor);
        return ColorMath.FromHsl(hsl);
    }
    internal static Color OffsetLightness(Color color, double offset) {
        HsvColor2 hsl = ColorMath.ToHsl(color);
        hsl.SetBrightness(hsl.GetBrightness() + offset);
        return ColorMath.FromHsl(hsl);
    }
    /// <summary>
    /// Applies exponent 1/2.2, adds 0.5, caps at 255, then rounds half away from zero: 0 becomes 1,
    /// and 255 stays 255.
    /// </summary>
    internal static Color GammaCorrect(Color oldcolor) {
        int[] array = new int[3];
        array[0] = (int)oldcolor.R;
        array[1] = (int)oldcolor.G;
        array[2] = (int)oldcolor.B;
        for (int i = 0; i < 3; i++) {
            array[i] = (int)Math.Round(Math.Min(255.0, 255.0 * Math.Pow((double)array[i] / 255.0, 0.45454545454545453) + 0.5), 0, MidpointRounding.AwayFromZero);
        }
        return Color.FromArgb(array[0], array[1], array[2]);
    }
    /// <summary>
    /// Plain power 2.2 with no sRGB segment: 128 becomes 56.
    /// </summary>
    internal static Color GammaExpand(Color color) {
        int[] array = new int[3];
        array[0] = (int)color.R;
        array[1] = (int)color.G;
        array[2] = (int)color.B;
        for (int i = 0; i < 3; i++) {
            array[i] = (int)Math.Round(255.0 * Math.Pow((double)array[i] / 255.0, 2.2), 0, MidpointRounding.AwayFromZero);
        }
        return Color.FromArgb(array[0], array[1], array[2]);
    }
    /// <summary>
    /// Weights sum to 1, so white stays 255; they are applied to the encoded bytes, so pure red
    /// gives 54.
    /// </summary>
    internal static Color Grayscale(Color color) {
        int num = (int)Math.Round((double)color.R * 0.2126 + (double)color.G * 0.7152 + (double)color.B * 0.0722, 0, MidpointRounding.AwayFromZero);
        return Color.FromArgb(num, num, num);
    }
    /// <summary>
    /// Hue follows the largest channel. When red is largest and green is below blue, 360 is added
    /// to keep hue non-negative. (255,0,0) gives hue 0, saturation 1 and lightness 0.5; (0,0,255)
    /// gives hue 240.
    /// </summary>
    internal static HsvColor2 ToHsl(Color color) {
        double num = 0.0;
        double num2 = 0.0;
        double num3 = 0.0;
        double num4 = 0.0;
        double num5 = 0.0;
        double num6 = 0.0;
        double num7 = 0.0;
        double num8 = 0.0;
        num4 = (double)color.R / 255.0;
        num5 = (double)color.G / 255.0;
        num6 = (double)color.B / 255.0;
        num = Math.Max(num4, Math.Max(num5, num6));
        num2 = Math.Min(num4, Math.Min(num5, num6));
        if (num == num2) {
            num3 = 0.0;
        } else if (num == num4 && num5 >= num6) {
            num3 = 60.0 * (num5 - num6) / (num - num2);
        } else if (num == num4 && num5 < num6) {
            num3 = 60.0 * (num5 - num6) / (num - num2) + 360.0;
        } else if (num == num5) {
            num3 = 60.0 * (num6 - num4) / (num - num2) + 120.0;
        } else if (num == num6) {
            num3 = 60.0 * (num4 - num5) / (num - num2) + 240.0;
        }
        num7 = (num + num2) / 2.0;
        // Gray and black inputs get saturation 0; the divisor depends on whether lightness is
        // above 0.5.
        if (num7 == 0.0 || num == num2) {
            num8 = 0.0;
        } else if (0.0 < num7 && num7 <= 0.5) {
            num8 = (num - num2) / (num + num2);
        } else if (num7 > 0.5) {
            num8 = (num - num2) / (2.0 - (num + num2));
        }
        return new HsvColor2(num3, num8, num7);
    }
    /// <summary>
    /// Saturation 0 yields a gray from lightness alone. Otherwise q and p are derived from
    /// lightness and saturation, and each channel samples hue offset by +1/3, 0 and -1/3. Hue 240
    /// at full saturation and lightness 0.5 gives (0,0,255).
    /// </summary>
    internal static Color FromHsl(HsvColor2 color) {
        Color result;
        if (color.GetSaturation() == 0.0) {
            int num = (int)Math.Round(color.GetBrightness() * 255.0, 0, MidpointRounding.AwayFromZero);
            result = Color.FromArgb(num, num, num);
        } else {
            double num2;
            if (color.GetBrightness() < 0.5) {
                num2 = color.GetBrightness() * (1.0 + color.GetSaturation());
            } else {
                num2 = color.GetBrightness() + color.GetSaturation() - color.GetBrightness() * color.GetSaturation();
            }
            double num3 = 2.0 * color.GetBrightness() - num2;
            double num4 = color.GetHue() / 360.0;
            double[] array = new double[3];
            array[0] = num4 + 0.3333333333333333;
            array[1] = num4;
            array[2] = num4 - 0.3333333333333333;
            for (int i = 0; i < 3; i++) {
                // A single wrap each way suffices only for hue positions between -1 and 2;
                // anything further falls through to the final branch and takes p.
                if (array[i] < 0.0) {
                    array[i] += 1.0;
                }
                if (array[i] > 1.0) {
                    array[i] -= 1.0;
                }
                if (array[i] * 6.0 < 1.0) {
                    array[i] = num3 + (num2 - num3) * 6.0 * array[i];
                } else if (array[i] * 2.0 < 1.0) {
                    array[i] = num2;
                } else if (array[i] * 3.0 < 2.0) {
                    array[i] = num3 + (num2 - num3) * (0.6666666666666666 - array[i]) * 6.0;
                } else {
                    array[i] = num3;
                }
            }
            result = Color.FromArgb((int)Math.Round(array[0] * 255.0, 0, MidpointRounding.AwayFromZero), (int)Math.Round(array[1] * 255.0, 0, MidpointRounding.AwayFromZero), (int)Math.Round(array[2] * 255.0, 0, MidpointRounding.AwayFromZero));
        }
        return result;
    }
}
