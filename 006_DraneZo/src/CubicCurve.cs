/*
 * Holds three weights from the constructor plus a fourth value passed to the base, and turns them
 * into an RgbaColor2 whose alpha comes from GetThreshold.
 */
using System.Linq;

/// <summary>
/// Represents a three-component color that is converted to RGB.
/// </summary>
internal sealed partial class CubicCurve : WeightedVector
{
    public CubicCurve(float c, float m, float y, float k) : base(k)
    {
        this.SetWeights(new float[] { c, m, y });
    }

    public override RgbaColor2 GetColorSpace()
    {
        float[] values = __nada32e77c53a4ce181ff14df();
        // The inherited float values are widened to double, passed through ggvc and then espc, and
        // encoded; the first three results become red, green and blue.
        double[] rgb = ColorConversion.EncodeSrgbArray(ColorConversion.espc(this.ggvc(values.Select(a => (double)a).ToArray())));
        RgbaColor2 color = new RgbaColor2((float)rgb[0], (float)rgb[1], (float)rgb[2], GetThreshold());

        return color;
    }

    protected override string GetPrefix() => StringDecoder2.GetString(1580338569);

    /// <summary>
    /// Returns 0.01 for index 0 and 0.004 for any other index.
    /// </summary>
    protected override float GetStep(int index) => index == 0 ? 0.01f : 0.004f;

    protected override ColorSpace2 ReadMode() => ColorSpace2.Sep;
}
