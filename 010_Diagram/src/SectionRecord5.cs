/// <summary>
/// A LabeledRecord with a fixed label and code 16618, reporting flags 123; built empty or from data
/// at an offset.
/// </summary>
internal sealed class SectionRecord5 : LabeledRecord
{
	protected override byte GetRecordFlags()
	{
		return 123;
	}

	public SectionRecord5(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231421375), 16618)
	{
	}

	public SectionRecord5()
		: base(StringTable.GetString2(-231421375), 16618)
	{
	}
}
