/// <summary>
/// A LabeledRecord with a fixed label and id 16478, built either from bytes or from the label and
/// id alone.
/// </summary>
internal sealed class LineRecord2 : LabeledRecord
{
	public LineRecord2(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231454622), 16478)
	{
	}

	public LineRecord2() : base(StringTable.GetString2(-231454622), 16478)
	{
	}
}
