/// <summary>
/// A DataSegment that also carries an integer index, set through the constructor's first argument.
/// </summary>
internal sealed class IndexedSegment : DataSegment
{
	private int index;

	public IndexedSegment(int a, int b, int c, byte[] d)
		: base(b, c, d)
	{
		index = a;
	}

	internal int GetIndex()
	{
		return index;
	}
}
