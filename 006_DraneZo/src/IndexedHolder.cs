/// <summary>
/// Holds a settable count, starting at zero, beside a pqn store created once in the constructor.
/// </summary>
internal sealed class IndexedHolder
{
	private int count;

	private pqn store;

	public IndexedHolder()
	{
		store = new pqn();
	}

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	public pqn GetStore()
	{
		return store;
	}
}
