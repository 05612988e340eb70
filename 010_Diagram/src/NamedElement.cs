/// <summary>
/// Named string record with a table name and id 1073742006, created either from bytes at an offset
/// or empty, with record type 123.
/// </summary>
internal sealed class NamedElement : NamedStringRecord
{
	public NamedElement(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231420997), 1073742006)
	{
	}

	public NamedElement() : base(StringTable.GetString2(-231420997), 1073742006)
	{
	}

	protected override byte GetRecordType()
	{
		return 123;
	}
}
