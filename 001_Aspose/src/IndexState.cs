/// <summary>
/// A mutable holder for an integer index and a boolean flag, which start at 0 and false.
/// </summary>
internal sealed class IndexState
{
	private int index;

	private bool isFlagged;

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public bool GetIsFlagged()
	{
		return isFlagged;
	}

	public void SetIsFlagged(bool value)
	{
		isFlagged = value;
	}
}
