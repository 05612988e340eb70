/// <summary>
/// Mutable record of two ints, a long size, a rank and entries.
/// </summary>
internal sealed class EntryBlock
{
	public int FirstValue;

	public int SecondValue;

	public long Size;

	public int Rank;

	public int[] Entries;
}
