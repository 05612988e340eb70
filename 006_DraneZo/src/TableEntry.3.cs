/// <summary>
/// Mutable record of two integers, a long offset, flags and an integer array.
/// </summary>
internal sealed class TableEntry
{
	public int Value1;

	public int Value2;

	public long Offset;

	public int Flags;

	public int[] Items;
}
