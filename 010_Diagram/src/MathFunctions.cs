/// <summary>
/// Computes a logarithm: with one value, the base-10 log of the first value; otherwise the log of
/// the first value in the base of the second. For example, {8, 2} gives 3. HasSample accepts only
/// one or two arguments.
/// </summary>
internal sealed class MathFunctions : ISampleReader
{
	public MathFunctions()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		return count != 1 ? System.Math.Log(values[0]) / System.Math.Log(values[1]) : System.Math.Log(values[0]) / System.Math.Log(10.0);
	}

	public bool HasSample(int count)
	{
		return count == 1 || count == 2;
	}

	public string GetDisplayName()
	{
		return StringTable.GetString2(-231361777);
	}
}
