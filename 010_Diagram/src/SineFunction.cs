/*
 * Sample reader that returns the sine of a single argument in radians; HasSample accepts only a
 * count of one.
 */
using System;

internal sealed class SineFunction : ISampleReader {
    public SineFunction() {
    }

    /// <summary>
    /// Only args[0] is used and count is ignored.
    /// </summary>
    public double ComputeWeightedSum(double[] args, int count) {
        return Math.Sin(args[0]);
    }

    public bool HasSample(int count) {
        return (count == 1);
    }

    public string GetFunctionName() {
        return StringTable.GetString2(-231279344);
    }
}
