/// <summary>
/// Labeled record with a table label and id 16531, created either from bytes at an offset or empty.
/// </summary>
internal sealed class StringDataBlock : LabeledRecord
{
	public StringDataBlock(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448060), 16531)
	{
	}

	public StringDataBlock() : base(StringTable.GetString2(-231448060), 16531)
	{
	}
}
