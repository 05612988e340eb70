/*
 * Holds a color as three coefficients, with alpha passed to the base as its weight. It reports the
 * RGB color space and converts back to RgbColor3 from the stored values.
 */
using System;

sealed internal class RgbColor : ParametricFunction
{
    public RgbColor(float red, float green, float blue, float alpha)
        : base(alpha)
    {
        SetCoefficients(new float[] { red, green, blue });
    }

    protected override float GetScaleFactor(int value)
    {
        return 0.39215687f; // 100 / 255
    }

    protected override float TransformValue(float vector)
    {
        // Scales a 0..1 value to 0..255, clamps, rounds half to even and returns the byte as a
        // float; e.g. 0.5 gives 127.5, rounded to 128.
        return (byte)Math.Round(Math.Min(255, Math.Max(0, vector * 255)));
    }

    protected override string GetOperatorName()
    {
        return StringTable5.Lookup(-844953451);
    }

    protected override ColorSpace3 CreateEvaluator()
    {
        return ColorSpace3.Rgb;
    }

    public override RgbColor3 ToRgb()
    {
        return new RgbColor3(GetCoefficients()[0], GetCoefficients()[1], GetCoefficients()[2], GetWeight());
    }
}
