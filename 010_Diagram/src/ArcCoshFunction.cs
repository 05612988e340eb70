/*
 * Evaluates the inverse hyperbolic cosine of one argument as 2·ln(√((x+1)/2) + √((x−1)/2)). It
 * accepts only a sample count of one.
 */
using System;
using Aspose.Diagram;

sealed class ArcCoshFunction : ISampleReader
{
    public ArcCoshFunction()
    {
    }
    public double ComputeWeightedSum(double[] values, int count)
    {
        // Only values[0] is read; count plays no part. For x = 1: plus = 1, minus = 0, result =
        // 2·ln 1 = 0. Below 1, Math.Sqrt gives NaN.
        double plus = System.Math.Sqrt((values[0] + 1d) / 2d);
        double minus = System.Math.Sqrt((values[0] - 1d) / 2d);
        return (2d * System.Math.Log(plus + minus));
    }
    public bool HasSample(int count)
    {
        return count == 1;
    }
    public string GetLabel()
    {
        return StringTable.GetString2(-231418825);
    }
}
