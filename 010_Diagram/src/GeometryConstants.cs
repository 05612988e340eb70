/// <summary>
/// A sample reader whose weighted sum is always pi whatever the input, and which reports a sample
/// only at index zero.
/// </summary>
internal sealed class GeometryConstants : ISampleReader
{
	public GeometryConstants()
	{
	}

	public double ComputeWeightedSum(double[] e, int f)
	{
		return 3.141592653589793;
	}

	public bool HasSample(int e)
	{
		return e == 0;
	}

	public string GetDisplayName()
	{
		return StringTable.GetString2(-231395626);
	}
}
