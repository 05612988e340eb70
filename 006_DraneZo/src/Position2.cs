/// <summary>
/// Holds an integer index that is set once and only read afterwards.
/// </summary>
internal sealed class Position2
{
	private int index;

	public Position2(int index)
	{
		this.index = index;
	}

	public int GetIndex()
	{
		return this.index;
	}
}
