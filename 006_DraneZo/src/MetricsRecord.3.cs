internal sealed class MetricsRecord
{
	public int Id;

	/// <summary>
	/// Offset is long while the other numbers are int, so offsets beyond int.MaxValue still fit.
	/// </summary>
	public long Offset;

	public int Column;

	public int Row;

	public int Size;

	public int Count;

	public int Flags;
}
