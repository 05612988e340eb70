/// <summary>
/// Returns the arc cosine of the first value whatever the count, accepts exactly one sample, and
/// reports a fixed label.
/// </summary>
internal sealed class MathFunctions2 : ISampleReader {
    public MathFunctions2() {
    }

    public double ComputeWeightedSum(double[] values, int count) {
        return System.Math.Acos(values[0]);
    }

    public bool HasSample(int count) {
        return count == 1;
    }

    public string GetLabel() {
        return StringTable.GetString2(-231418847);
    }
}
