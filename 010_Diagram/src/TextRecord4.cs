/// <summary>
/// A LabeledRecord with a fixed label and id 16530, built either from bytes or from the label and
/// id alone.
/// </summary>
internal sealed class TextRecord4 : LabeledRecord
{
	public TextRecord4(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231465025), 16530)
	{
	}

	public TextRecord4() : base(StringTable.GetString2(-231465025), 16530)
	{
	}
}
