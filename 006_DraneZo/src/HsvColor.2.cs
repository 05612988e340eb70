/*
 * Represents a colour as hue, saturation and value, which it turns to and from RGB through
 * HslColor conversions, with alpha passed on as the weight.
 */
using System;

internal sealed class HsvColor : ParametricFunction
{
    public HsvColor(float r, float g, float b, float alpha) : base(alpha)
    {
        SetCoefficients(new[] {r, g, b});
    }

    public HsvColor(float[] rgb, float alpha) : base(alpha)
    {
        var hsl = new HslColor(rgb, alpha).GetComponents();
        var h = hsl[0];
        var s = hsl[1];
        var l = hsl[2];
        // Value is lightness plus s times min(l, 1−l), and saturation is 2 − 2l/value, so HSL (h,
        // 1, 0.5) becomes value 1 and saturation 1.
        var scaledSaturationL = s * Math.Min(l, 1 - l) + l;
        SetCoefficients(new[] {h, scaledSaturationL == 0f ? 0f : 2 - 2 * l / scaledSaturationL, scaledSaturationL});
    }

    public override RgbColor3 ToRgb()
    {
        var h = GetComponents()[0];
        var l = GetComponents()[1];
        var s = GetComponents()[2];
        // Component 1 is the stored saturation and component 2 the value; this gives HSL
        // lightness, and HSL saturation is forced to 0 at lightness 0 or 1.
        var scaledSaturationL = s * (1 - l / 2);
        var scaledSaturation = scaledSaturationL == 0f || scaledSaturationL == 1f ? 0f : (s - scaledSaturationL) / Math.Min(scaledSaturationL, 1 - scaledSaturationL);

        return new HslColor(h, scaledSaturation, scaledSaturationL, GetWeight()).ToRgb();
    }

    protected override string GetOperatorName()
    {
        return StringTable5.Lookup(-844912892);
    }

    protected override bool ShouldScale(int value)
    {
        // Every component index except 0, the hue, is scaled.
        return value != 0;
    }

    protected override ColorSpace3 CreateEvaluator()
    {
        return ColorSpace3.Hsv;
    }
}
