/*
 * Scales color channels by the product of the color's alpha and a second alpha, in per-component
 * and Vector4 forms that agree.
 */
using System.Numerics;

internal sealed class ColorScaler : MatrixMath
{
    public override void ComputeBounds(float red, float green, float blue, float alpha, float otherRed, float otherGreen,
        float otherBlue, float otherAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
    {
        // Example: alphas 0.5 and 0.4 give 0.2, so red 0.8 becomes 0.16.
        resultRed = otherAlpha * alpha * red;
        resultGreen = otherAlpha * alpha * green;
        resultBlue = otherAlpha * alpha * blue;
        resultAlpha = alpha * otherAlpha;
    }

    public override System.Numerics.Vector4 Multiply(System.Numerics.Vector4 color, System.Numerics.Vector4 mask)
    {
        float originalAlpha = color.W;
        float maskAlpha = mask.W;

        float finalAlpha = originalAlpha * maskAlpha;

        // A mask W of 0 zeroes the whole result.
        return new System.Numerics.Vector4(new System.Numerics.Vector3(color.X, color.Y, color.Z) * finalAlpha, finalAlpha);
    }
}
