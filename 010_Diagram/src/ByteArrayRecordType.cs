/// <summary>
/// NamedStringRecord with a fixed string-table name and number, built from bytes at an offset or
/// empty; its record type is 0x7b.
/// </summary>
internal sealed class ByteArrayRecordType : NamedStringRecord
{
	public ByteArrayRecordType(byte[] bytes, int offset) : base(bytes, offset, StringTable.GetString2(-231465575), 1073742069)
	{
	}

	public ByteArrayRecordType() : base(StringTable.GetString2(-231465575), 1073742069)
	{
	}

	protected override byte GetRecordType()
	{
		return 0x7b;
	}
}
