/// <summary>
/// Returns the remainder of the first value divided by the second, whatever the method name says;
/// HasSample is true only for a count of two.
/// </summary>
internal sealed class ArithmeticFunctions : ISampleReader
{
    public string GetLabel()
    {
        return "adjust(VALUE,MODVALUE)";
    }

    public double ComputeWeightedSum(double[] values, int count)
    {
        return values[0] % values[1];
    }

    public bool HasSample(int count)
    {
        return count == 2;
    }
}
