/// <summary>
/// ISampleReader whose sum is always 0.0, that reports a sample only at index 2, and whose name
/// comes from the string table.
/// </summary>
internal sealed class NoOpFunction : ISampleReader
{
	public NoOpFunction()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		// values needs at least two entries, or these reads throw.
		double first = values[0];
		double second = values[1];
		return 0.0;
	}

	public bool HasSample(int index)
	{
		return index == 2;
	}

	public string GetDisplayName()
	{
		return StringTable.GetString2(-231407837);
	}
}
