/// <summary>
/// Averages the first valuesSize values (a size of zero gives NaN), treats any positive child count
/// as a sample, and returns fixed display text.
/// </summary>
internal sealed class DefaultMath : ISampleReader
{
	public DefaultMath()
	{
	}

	public double ComputeWeightedSum(double[] values, int valuesSize)
	{
		double num = 0.0;
		for (int i = 0; i < valuesSize; i++)
		{
			num += values[i];
		}
		return num / (double)valuesSize;
	}

	public bool HasSample(int childElements)
	{
		return childElements > 0;
	}

	public string GetDisplayText()
	{
		return StringTable.GetString2(-231420955);
	}
}
