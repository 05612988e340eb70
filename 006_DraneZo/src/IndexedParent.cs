/// <summary>
/// Pairs an integer index with a StructRecord parent, both set in the constructor and only read
/// back afterwards.
/// </summary>
internal sealed class IndexedParent
{
	private int index;

	private StructRecord parent;

	internal IndexedParent(int index, StructRecord parent)
	{
		this.index = index;
		this.parent = parent;
	}

	public int GetIndex()
	{
		int result = index;
		return result;
	}

	public StructRecord GetParent()
	{
		StructRecord result = parent;
		return result;
	}
}
