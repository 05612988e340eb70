/// <summary>
/// An entry keyed by a code set at construction. Kind, Length and Data stay at their default values
/// until assigned.
/// </summary>
internal class SubEntry
{
	public short Code;

	public EntryKind Kind;

	public ushort Length;

	public byte[] Data;

	public SubEntry(short code)
	{
		Code = code;
	}
}
