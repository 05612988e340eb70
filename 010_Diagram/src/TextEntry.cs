/// <summary>
/// Both constructors pass the same label and code 16535; keep them matched.
/// </summary>
internal sealed class TextEntry : LabeledRecord
{
	/// <summary> Creates the entry from the record data at the given offset.
	/// </summary>
	public TextEntry(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231422192), 16535)
	{
	}
	
	/// <summary> Default constructor.
	/// </summary>
	public TextEntry() : base(StringTable.GetString2(-231422192), 16535)
	{
	}
}
