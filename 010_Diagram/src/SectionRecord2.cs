/// <summary>
/// String record with a fixed label and 1073741833, built either from bytes at an offset or empty.
/// </summary>
internal sealed class SectionRecord2 : NamedStringRecord
{
	public SectionRecord2(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231447997), 1073741833)
	{
	}

	public SectionRecord2()
		: base(StringTable.GetString2(-231447997), 1073741833)
	{
	}
}
