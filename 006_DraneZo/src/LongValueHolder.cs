/// <summary>
/// Holds a long that GetValue returns until SetValue replaces it.
/// </summary>
internal sealed class LongValueHolder : ValueHolder25<long>
{
	private long value;

	public void SetValue(long number)
	{
		value = number;
	}

	public override long GetValue()
	{
		return value;
	}
}
