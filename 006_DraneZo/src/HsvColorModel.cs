/*
 * Holds a color as hue, saturation and value weights on a WeightedVector with alpha, and converts
 * between HSV and HSL. The array constructor first passes its input through HslColor, then applies
 * the HSL-to-HSV formulas. GetColorSpace reverses them and lets HslColor build the final color,
 * passing the base GetThreshold() as its fourth argument.
 */
using System;

internal sealed class HsvColorModel : WeightedVector
{
    public HsvColorModel(float hue, float saturation, float value, float alpha) : base(alpha)
    {
        SetWeights(new float[]
        {
            hue, saturation, value
        });
    }

    public HsvColorModel(float[] values, float alpha) : base(alpha)
    {
        HslColor hsl = new
        (
            values,
            alpha
        );

        float[] components = hsl.GetValues();
        float hue = components[0];
        float saturation = components[1];
        float lightness = components[2];

        float l = lightness;
        // V = L + S·min(L, 1−L); for example, L 0.5 and S 1 give V 1.
        float value = Math.Min(l, 1f - l) * saturation + l;
        float hsvSaturation;
        // Guards the division below, so black (V 0) gets HSV saturation 0.
        if (value != 0f)
        {
            // For example, L 0.5 and V 1 give 2 − 1 = 1.
            hsvSaturation = 2f - 2f * l / value;
        }
        else
        {
            hsvSaturation = 0f;
        }

        SetWeights(new float[]
        {
            hue, hsvSaturation, value
        });
    }

    public override RgbaColor2 GetColorSpace()
    {
        float hue = GetValues()[0];
        float saturation = GetValues()[1];
        float value = GetValues()[2];
        // Inverse step, L = V(1 − S/2); for example, V 1 and S 1 give L 0.5.
        float lightness = value * (1f - saturation / 2f);
        float hslSaturation;
        // At pure black or white, min(L, 1−L) is 0, so HSL saturation is set to 0 rather than
        // dividing by zero.
        if (lightness != 0f && lightness != 1f)
        {
            hslSaturation = (value - lightness) / Math.Min(lightness, 1f - lightness);
        }
        else
        {
            hslSaturation = 0f;
        }

        return new HslColor(
            hue,
            hslSaturation,
            lightness,
            GetThreshold()).GetColorSpace();
    }

    protected override string GetPrefix()
    {
        return StringDecoder2.DecodeString(1580338487);
    }

    protected override bool IsScaled(int value)
    {
        return value != 0;
    }

    protected override ColorSpace2 ReadMode()
    {
        return ColorSpace2.RGB;
    }
}
