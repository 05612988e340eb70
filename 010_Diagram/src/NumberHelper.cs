/// <summary>
/// Implements ISampleReader. ComputeWeightedSum returns the largest of the first count values, or
/// double.MaxValue when count is zero. HasSample accepts any non-negative index.
/// </summary>
internal sealed class NumberHelper : ISampleReader
{
	public NumberHelper()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		if (count == 0)
			return double.MaxValue;
		double max = double.MinValue;
		for (int index = 0; index < count; index++)
			if (values[index] > max)
				max = values[index];
		return max;
	}

	public bool HasSample(int index)
	{
		return index >= 0;
	}

	public string GetLabel()
	{
		return StringTable.GetString2(-231365359);
	}
}
