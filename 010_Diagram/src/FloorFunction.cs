/*
 * Sample reader that floors a single argument; HasSample accepts only a count of one.
 */
using System;

internal sealed class FloorFunction : ISampleReader {
    public FloorFunction() {
    }

    /// <summary>
    /// Only args[0] is used and count is ignored; for example, -2.3 gives -3.
    /// </summary>
    public double ComputeWeightedSum(double[] args, int count) {
        return Math.Floor(args[0]);
    }

    public bool HasSample(int count) {
        return (count == 1);
    }

    public string GetFunctionName() {
        return StringTable.GetString2(-231446251);
    }
}
