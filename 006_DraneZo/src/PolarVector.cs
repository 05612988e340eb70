/*
 * Stores a colour as lightness, chroma and hue in degrees, derived from Lab a and b. It converts
 * back to Cartesian Lab and goes through LabColorSpace to produce its output colour.
 */
using System;

/// <summary>
///     This class represents Lab color space.
/// </summary>
internal sealed class PolarVector : WeightedVector {
    public PolarVector(float[] lab, float scale) : base(scale) {
        // Atan2 gives -180..180 degrees, and negative hues get 360 added so hue lies in 0..360;
        // a=0, b=-1 gives -90, which is stored as 270.
        var num = Math.Atan2(lab[2], lab[1]) * 180.0 / 3.141592653589793;
        // Chroma is the length of (a, b): a=3, b=4 gives 5.
        SetWeights(new[] {
            lab[0],
            (float)Math.Sqrt(Math.Pow(lab[1], 2.0) + Math.Pow(lab[2], 2.0)),
            (float)(num >= 0.0 ? num : num + 360.0)
        });
    }

    public PolarVector(float l, float a, float b, float scale) : base(scale) {
        // Stores the three values as given with no conversion, so they must already be lightness,
        // chroma and hue.
        SetWeights(new[] { l, a, b });
    }

    public override RgbaColor2 GetColorSpace() {
        var array = ToCartesian(__nada32e77c53a4ce181ff14df());
        return new LabColorSpace(array[0], array[1], array[2], GetThreshold()).GetColorSpace();
    }

    protected override string GetPrefix() {
        return "Lab";
    }

    protected override float GetStep(int position)
    {
        // Position 1, the chroma weight, uses 1.5; every other position uses 1.
        switch (position)
        {
            case 1:
                return 1.5f;
            default:
                return 1f;
        }
    }

    protected override ColorSpace2 ReadMode() {
        return ColorSpace2.Lab;
    }

    private static float[] ToCartesian(float[] lab) {
        return new[] {
            lab[0],
            (float)(lab[1] * Math.Cos(lab[2] * 3.141592653589793 / 180.0)),
            (float)(lab[1] * Math.Sin(lab[2] * 3.141592653589793 / 180.0))
        };
    }
}
