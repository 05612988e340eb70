/// <summary>
/// LabeledIntToken preset with 0, a table label and 1073741868; TypeCode returns 122.
/// </summary>
internal sealed class StyleRecordIdentifier : LabeledIntToken
{
	public StyleRecordIdentifier() : base(0, StringTable.GetString2(-231448293), 1073741868)
	{
	}

	protected override byte TypeCode()
	{
		return 122;
	}
}
