/// <summary>
/// Holds a count and an enabled flag that callers read and set freely, with no checks.
/// </summary>
internal sealed class CounterState
{
	int count;

	bool enabled;

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}
	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}
}
