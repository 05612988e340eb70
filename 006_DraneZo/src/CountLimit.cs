/// <summary>
/// Stores a count fixed at construction and passes 1 and 6 to NameBase3.
/// </summary>
internal sealed class CountLimit : NameBase3
{
	private int count;

	public CountLimit(int value)
		: base(1, 6)
	{
		count = value;
	}

	public int GetCount()
	{
		return count;
	}
}
