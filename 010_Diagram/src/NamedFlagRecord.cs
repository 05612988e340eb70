/// <summary>
/// Named string record with a fixed string-table name and code 1073742015, read from a buffer or
/// built new; its record type is 0x7b.
/// </summary>
internal sealed class NamedFlagRecord : NamedStringRecord
{
    public NamedFlagRecord(byte[] buff, int pos) :
        base(buff, pos, StringTable.GetString2(-231465194), 1073742015)
    {
	}
    public NamedFlagRecord() :
        base(StringTable.GetString2(-231465194), 1073742015)
    {
    }

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetRecordType()
	{
		return 0x7b;
	}
}
