/// <summary>
/// Record of an id, an offset, a count and a length.
/// </summary>
internal class TableRecord
{
	public int Id;

	public long Offset;

	public int Count;

	public long Length;
}
