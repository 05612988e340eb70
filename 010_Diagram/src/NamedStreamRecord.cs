internal sealed class NamedStreamRecord : NamedStringRecord
{
	/// <summary>
	/// Raw data constructor
	/// </summary>
	/// <param name="data"></param>
	/// <param name="offset"> </param>
	public NamedStreamRecord(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231421780), 0x4000009B)
	{
	}

	/// <summary>
	/// Default constructor
	/// </summary>
	public NamedStreamRecord() : base(StringTable.GetString2(-231421780), 0x4000009B)
	{
	}
}
