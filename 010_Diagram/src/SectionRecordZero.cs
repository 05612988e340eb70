/// <summary>
/// Passes 0, a string-table name and a fixed code to TextNodeBase.
/// </summary>
internal sealed class SectionRecordZero : TextNodeBase
{
	public SectionRecordZero()
		: base(0, StringTable.GetString2(-231434211), 16459)
	{
	}
}
