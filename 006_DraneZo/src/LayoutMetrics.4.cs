/// <summary>
/// Holds public mutable layout fields: run index, level, long offsets, four margins, duration, and
/// column, row, page and item counts.
/// </summary>
internal sealed class LayoutMetrics
{
	public int RunIndex;

	public long StartOffset;

	public int Level;

	public long ByteOffset;

	public long LeftMargin;

	public long RightMargin;

	public long TopMargin;

	public long BottomMargin;

	public long Duration;

	public int Columns;

	public int Rows;

	public int PageCount;

	public int ItemCount;
}
