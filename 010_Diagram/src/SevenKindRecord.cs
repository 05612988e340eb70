/// <summary>
/// Labeled record with a fixed string-table name and code 0x40B7, built from bytes and an int or
/// with no data. GetRecordFlags returns 123.
/// </summary>
internal sealed class SevenKindRecord : LabeledRecord
{
	public SevenKindRecord(byte[] e, int f) : base(e, f, StringTable.GetString2(-231447905), 0x40B7)
	{
	}

	public SevenKindRecord() : base(StringTable.GetString2(-231447905), 0x40B7)
	{
	}

	protected override byte GetRecordFlags()
	{
		return 123;
	}
}
