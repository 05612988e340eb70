/*
 * Computes e raised to the first input value, ignoring count, and accepts calls with exactly one
 * argument.
 */
using System;

internal sealed class MathFunctions5 : ISampleReader
{

    public double ComputeWeightedSum(double[] values, int count)
    {
        return Math.Exp(values[0]);
    }

    public bool HasSample(int argumentCount)
    {
        return argumentCount == 1;
    }

    public string GetText()
    {
        return StringTable.GetString2(-231451591);
    }
}
