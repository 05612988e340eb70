/// <summary>
/// Labeled record with a fixed string-table name and code 0x40E6, built from bytes and an int or
/// with no data.
/// </summary>
internal sealed class NineKindRecord : LabeledRecord
{
	public NineKindRecord(byte[] e, int f) : base(e, f, StringTable.GetString2(-231450872), 0x40E6)
	{
	}

	public NineKindRecord() : base(StringTable.GetString2(-231450872), 0x40E6)
	{
	}
}
