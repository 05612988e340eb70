/// <summary>
/// Sample reader whose ComputeWeightedSum returns the arctangent of the first value and ignores
/// count; HasSample accepts a count of exactly one.
/// </summary>
internal sealed class FunctionLibrary : ISampleReader {
    public FunctionLibrary() {
    }

    public double ComputeWeightedSum(double[] values, int count) {
        return System.Math.Atan(values[0]);
    }

    public bool HasSample(int count) {
        return count == 1;
    }

    public string GetFunctionName() {
        return StringTable.GetString2(-231421103);
    }
}
