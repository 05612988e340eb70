/// <summary>
/// Passes 4, a string-table name and a fixed code to LabeledIntToken.
/// </summary>
internal sealed class SectionRecordB : LabeledIntToken
{
	public SectionRecordB()
		: base(4, StringTable.GetString2(-231447956), 1073741890)
	{
	}
}
