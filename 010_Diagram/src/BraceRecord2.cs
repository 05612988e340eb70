/// <summary>
/// LabeledRecord preset with a StringTable label and 16523, built empty or parsed from bytes; flags
/// 123.
/// </summary>
internal sealed class BraceRecord2 : LabeledRecord
{
	public BraceRecord2(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231465001), 16523)
	{
	}
	public BraceRecord2()
		: base(StringTable.GetString2(-231465001), 16523)
	{
	}
	protected override byte GetRecordFlags()
	{
		return 123;
	}
}
