internal sealed class ValueHolder
{
	private double[] values;

	/// <summary>
	/// Returns the stored array itself, so a caller's changes are seen here.
	/// </summary>
	public double[] GetValues()
	{
		return values;
	}

	public void SetValues(double[] newValues)
	{
		values = newValues;
	}
}
