/// <summary>
/// Finds the minimum value among the given values.
/// </summary>
internal sealed class NumericHelpers : ISampleReader
{
	public NumericHelpers()
	{
	}

	/// <summary>
	/// Returns the smallest of the first length values, or double.MinValue when length is zero; for
	/// example, 3, 1, 2 gives 1.
	/// </summary>
	public double ComputeWeightedSum(double[] args, int length) 
	{
		if (length == 0)
			return double.MinValue;
		
		double min = double.MaxValue;
		
		for (int i = 0; i < length; i++) 
		{
			if (args[i] < min) 
			{
				min = args[i];
			}
		}
		
		return min;
	}

	public bool HasSample(int values) 
	{
		// Zero counts as a valid sample; only negative values are rejected.
		return values >= 0;
	}

	public string GetName() 
	{
		return StringTable.GetString2(-231383923);
	}
}
