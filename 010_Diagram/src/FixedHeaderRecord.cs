/// <summary>
/// Labeled record with a fixed label and number 16414, either read from bytes or newly created.
/// </summary>
internal sealed class FixedHeaderRecord : LabeledRecord
{
	public FixedHeaderRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231453884), 16414)
	{
	}

	public FixedHeaderRecord()
		: base(StringTable.GetString2(-231453884), 16414)
	{
	}
}
