/*
 * Represents a colour as lightness, chroma and hue weights, built either from Lab components or
 * directly, and converts back through Lab to an RGBA colour via CubicCurve.
 */
using System;

internal sealed class LchColorSpace : WeightedVector
{
    public LchColorSpace(float[] floatArr, float alpha) : base(alpha)
    {
        // Hue is the angle of (a, b) in degrees, shifted by 360 when negative so it lies in [0,
        // 360): a = 0, b = -1 gives -90, stored as 270; chroma for a = 3, b = 4 is 5.
        double num = Math.Atan2((double)floatArr[2], (double)floatArr[1]) * 180.0 / 3.1415926535897931;
        base.SetWeights(new float[]
        {
            floatArr[0],
            (float)Math.Sqrt(Math.Pow((double)floatArr[1], 2.0) + Math.Pow((double)floatArr[2], 2.0)),
            (float)((num >= 0.0) ? num : (num + 360.0))
        });
    }

    public LchColorSpace(float lightness, float a, float b, float alpha) : base(alpha)
    {
        // Stores the three values unchanged as weights, with none of the conversion the array
        // constructor applies.
        base.SetWeights(new float[]
        {
            lightness,
            a,
            b
        });
    }

    public override RgbaColor2 GetColorSpace()
    {
        float[] array = LchColorSpace.ToLab(this.GetWeights());
        return new CubicCurve(array[0], array[1], array[2], this.GetThreshold()).GetColorSpace();
    }

    protected override string GetPrefix()
    {
        return StringDecoder2.GetString(1580338589);
    }

    protected override float GetStep(int componentIndex)
    {
        if (componentIndex == 0)
        {
            return 0.01f;
        }
        if (componentIndex != 1)
        {
            return 1f;
        }
        return 0.004f;
    }

    protected override ColorSpace2 ReadMode()
    {
        return ColorSpace2.Lch;
    }

    /// <summary>
    /// Inverts the array constructor: chroma times the cosine and sine of the hue, taken in
    /// radians, gives a and b back, and lightness is copied.
    /// </summary>
    private static float[] ToLab(float[] sizes)
    {
        return new float[]
        {
            sizes[0],
            (float)((double)sizes[1] * Math.Cos((double)sizes[2] * 3.1415926535897931 / 180.0)),
            (float)((double)sizes[1] * Math.Sin((double)sizes[2] * 3.1415926535897931 / 180.0))
        };
    }
}
