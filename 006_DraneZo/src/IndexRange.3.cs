/// <summary>
/// Holds two short values and a boolean in public, writable fields that the constructor sets.
/// </summary>
internal sealed class IndexRange
{
	public short Start;

	public short End;

	public bool Flag;

	public IndexRange(short start, short end, bool flag)
	{
		Start = start;
		End = end;
		Flag = flag;
	}
}
