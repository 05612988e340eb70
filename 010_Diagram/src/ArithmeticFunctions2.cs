/// <summary>
/// Implements ISampleReader with an unweighted sum over an array prefix, a count check and a label
/// from the string table.
/// </summary>
internal sealed class ArithmeticFunctions2 : ISampleReader
{
    public ArithmeticFunctions2()
    {
    }

    public double ComputeWeightedSum(double[] values, int count)
    {
        double result = 0.0;
        for (int i = 0; i < count; i++)
        {
            result += values[i];
        }

        return result;
    }

    public bool HasSample(int count)
    {
        // Zero or negative counts report no sample.
        return count > 0;
    }

    public string GetLabel()
    {
        return StringTable.GetString2(-231280583);
    }
}
