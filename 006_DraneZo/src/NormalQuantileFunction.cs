/*
 * Scales the diagonal of a value's pixel bounds by a percentage, divides it by the square root of
 * two, then normalizes the result.
 */
using System;

internal sealed class NormalQuantileFunction : ComputeBase
{
    protected override ComputedValue ComputeQuantile(NumericValue value, double percent)
    {
        double q = percent / 100;

        // For a 3 by 4 pixel box at 50 percent: 0.5 * 5 / 1.414 ≈ 1.77 before normalizing.
        return MathHelper2.Normalize(q * (Math.Sqrt(Math.Pow(value.GetBounds().GetWidth().ToNumber(MeasureKind.Pixel), 2d) + Math.Pow(value.GetBounds().GetHeight().ToNumber(MeasureKind.Pixel), 2d)) / Math.Sqrt(2d)));
    }

}
