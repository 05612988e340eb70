internal sealed class CodeEntry : NamedStringRecord
{
	/// <summary> Creates the entry from the record data at the given offset.
	/// </summary>
	public CodeEntry(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231447905), 1073742007)
	{
	}
	
	/// <summary> Default constructor.
	/// </summary>
	public CodeEntry() : base(StringTable.GetString2(-231447905), 1073742007)
	{
	}
	
	/// <summary>
	/// Gets the record type of this entry.
	/// </summary>
	/// <value>The record type, 123.</value>
	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetRecordType()
	{
		// Record type 123 replaces the base class value. Both constructors share the label and
		// code 1073742007.
		return (byte) (123);
	}
}
