/// <summary>
/// Holds one double array, returned and replaced by reference without copying.
/// </summary>
internal sealed class DoubleArrayBox
{
	private double[] values;

	public double[] GetValues()
	{
		return values;
	}

	public void SetValues(double[] values)
	{
		this.values = values;
	}
}
