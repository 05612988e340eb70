/// <summary>
/// Holds a column layout as plain public fields: a width, a count and an array of offsets.
/// </summary>
internal sealed class ColumnInfo : FrameInfo
{
	public int Width;

	public int Count;

	public int[] Offsets;
}
