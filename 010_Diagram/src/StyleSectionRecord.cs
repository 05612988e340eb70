/// <summary>
/// Passes 2, a string-table name and a fixed code to LabeledIntToken.
/// </summary>
internal sealed class StyleSectionRecord : LabeledIntToken
{
	public StyleSectionRecord()
		: base(2, StringTable.GetString2(-231465184), 1073742044)
	{
	}
}
