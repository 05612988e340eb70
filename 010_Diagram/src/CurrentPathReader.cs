/// <summary>
/// Both constructors pass the same label and code 1073742054; keep them in step.
/// </summary>
internal sealed class CurrentPathReader : NamedStringRecord
{
	/// <summary> Creates the entry from the record data at the given offset.
	/// </summary>
	public CurrentPathReader(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231450872), 1073742054)
	{
	}
	
	/// <summary> Default constructor.
	/// </summary>
	public CurrentPathReader() : base(StringTable.GetString2(-231450872), 1073742054)
	{
	}
}
