/// <summary>
/// Entry holding an integer fixed at construction, returned by GetIndex.
/// </summary>
internal sealed class IndexedItem7 : Entry
{
	private readonly int index;

	public IndexedItem7(int lineCount)
	{
		index = lineCount;
	}

	internal int GetIndex()
	{
		return index;
	}
}
