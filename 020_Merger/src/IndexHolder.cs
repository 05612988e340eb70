/// <summary>
/// Mutable holder for a single int, read and written through GetIndex and SetIndex.
/// </summary>
internal sealed class IndexHolder
{
	private int _index;

	public int GetIndex()
	{
		return _index;
	}

	public void SetIndex(int value)
	{
		_index = value;
	}
}
