/// <summary>
/// Labeled record that passes a fixed label and 16475 to its base.
/// </summary>
internal sealed class NamedRecord12 : LabeledRecord
{
	public NamedRecord12(byte[] data, int pos) : base(data, pos, StringTable.GetString2(-231448347), 16475)
	{
	}

	public NamedRecord12() : base(StringTable.GetString2(-231448347), 16475)
	{
	}
}
