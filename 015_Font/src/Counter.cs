/// <summary>
/// Holds a single mutable integer, read and written through its getter and setter.
/// </summary>
internal sealed class Counter
{
	private int count;

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}
}
