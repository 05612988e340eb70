/// <summary>
/// Labeled record that passes a fixed label and 16569 to its base; its record flags are always 123.
/// </summary>
internal sealed class CompressedRecord : LabeledRecord
{
	public CompressedRecord(byte[] data, int pos) : base(data, pos, StringTable.GetString2(-231433836), 16569)
	{
	}

	public CompressedRecord() : base(StringTable.GetString2(-231433836), 16569)
	{
	}

	protected override byte GetRecordFlags()
	{
		return 123;
	}
}
