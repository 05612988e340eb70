/// <summary>
/// Wraps one mutable int, starting at zero, read through Index() and replaced through Index(int).
/// </summary>
internal sealed class IndexHolder
{
	private int index;

	public IndexHolder()
	{
	}

	public int Index()
	{
		return index;
	}

	public void Index(int value)
	{
		index = value;
	}
}
