/// <summary>
/// A mutable record: int id, long offset, width and height, left and top position, and int flags.
/// </summary>
internal sealed class MetricsBlock
{
	public int Id;
	
	public long Offset;
	public int Width;
	public int Height;
	public int Left;
	public int Top;
	public int Flags;
}
