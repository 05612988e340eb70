using System;
using System.Linq;

/// <summary>
/// Represents a color defined in CIE L*a*b* space.
/// </summary>
internal sealed class LabColorSpace : WeightedVector
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LabColorSpace"/> class with
    /// specified values.
    /// </summary>
    /// <param name="xim">The L* component.</param>
    /// <param name="yim">The a* component.</param>
    /// <param name="zim">The b* component.</param>
    /// <param name="alpha">The alpha component of the colorspace.</param>
    public LabColorSpace(float xim, float yim, float zim, float alpha)
        : base(alpha)
    {
        SetWeights(new[] { xim, yim, zim });
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LabColorSpace"/> class from specified
    /// XYZ values.
    /// </summary>
    /// <param name="whitePoint">The XYZ values.</param>
    /// <param name="radix">The alpha component of the colorspace.</param>
    public LabColorSpace(double[] whitePoint, float radix)
        : base(radix)
    {
        // 0.008856452 is (6/29)^3, the CIE threshold below which the cube root is replaced by a
        // linear segment; it must stay equal to K in Convert.
        float epsilon = 0.008856452f;
        // 903.2963 is (29/3)^3, the CIE kappa; with epsilon it keeps the two branches continuous
        // at the threshold.
        float kappa = 903.2963f;
        Func<double, double> func = l =>
                                        {
                                            if (l > epsilon)
                                            {
                                                return ColorConversion.SignedCubeRoot(l);
                                            }
                                            // Linear branch of f for small ratios, so f(0) gives
                                            // 16/116 instead of the steep cube-root slope near
                                            // zero.
                                            return (kappa*l + 16)/116;
                                        };
        // Each XYZ component is divided by the reference white at the same index, so whitePoint
        // must hold at least three values in X, Y, Z order.
        Func<double, int, double> p = (at, i) => { return at/ColorConversion.ReferenceWhite[i]; };

        // components holds f(X/Xn), f(Y/Yn), f(Z/Zn); L* depends only on the Y term, e.g. Y equal
        // to the white gives f = 1 and L* = 100.
        var components = whitePoint.Select(p).Select(func).ToArray();
        //Convert whitepoint to Lab
        SetWeights(new[]
                          {
                              (float) (116*components[1] - 16),
                              (float) (500*(components[0] - components[1])),
                              (float) (200*(components[1] - components[2]))
                          });
    }

    /// <summary>
    /// Converts the color to RGB.
    /// </summary>
    /// <returns>The converted color.</returns>
    public override RgbaColor2 GetColorSpace()
    {
        // Order matters: Lab to XYZ, then to linear RGB, clamp to range, then apply the sRGB
        // transfer curve; clamping after encoding would let out-of-gamut values through the curve.
        double[] rgb = ColorConversion.EncodeSrgbArray(ColorConversion.ClampArray(ColorConversion.XyzToLinearRgb(Convert(GetWeights()))));
        return new RgbaColor2((float) rgb[0], (float) rgb[1], (float) rgb[2], GetThreshold());
    }

    protected override string GetPrefix()
    {
        return StringDecoder2.GetString(1580338645);
    }

    /// <summary>
    /// Step 0 is L* and gets 1; a* and b* share 1.25 for every other index.
    /// </summary>
    protected override float GetStep(int i)
    {
        switch (i)
        {
            case 0:
                return 1;
        }

        return 1.25f;
    }

    protected override ColorSpace2 ReadMode()
    {
        return ColorSpace2.Lab;
    }

    /// <summary>
    /// Inverse of the Lab formula above; takes L*, a*, b* (despite the parameter name) and returns
    /// XYZ scaled by the reference white.
    /// </summary>
    private static double[] Convert(float[] xyz)
    {
        float whiteMax = 903.2963F;
        float K = 0.008856452F;

        // Compute the f values
        double[] fXYZ = new double[3];
        fXYZ[1] = (xyz[0] + 16)/116;
        fXYZ[0] = xyz[1]/500 + fXYZ[1];
        fXYZ[2] = fXYZ[1] - xyz[2]/200;


        // Convert to XYZ
        var nXYZ = new double[3];
        nXYZ[0] = Math.Pow(fXYZ[0], 3) > K ? Math.Pow(fXYZ[0], 3) : (116*fXYZ[0] - 16)/whiteMax;
        // Y is tested on L* against kappa*epsilon (8.0) rather than on fy cubed; e.g. L* = 50
        // gives ((66)/116)^3 ≈ 0.184.
        nXYZ[1] = xyz[0] > whiteMax*K ? Math.Pow((xyz[0] + 16)/116, 3) : xyz[0]/whiteMax;
        nXYZ[2] = Math.Pow(fXYZ[2], 3) > K ? Math.Pow(fXYZ[2], 3) : (116*fXYZ[2] - 16)/whiteMax;

        Func<double, int, double> func2 = (x1, i) => { return x1*ColorConversion.ReferenceWhite[i]; };
        return
            nXYZ.Select(func2)
                .ToArray();
    }
}
