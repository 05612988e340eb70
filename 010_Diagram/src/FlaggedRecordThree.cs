/// <summary>
/// Passes 3, a StringTable name and 1073742039 to LabeledIntToken, and adds nothing else.
/// </summary>
internal sealed class FlaggedRecordThree : LabeledIntToken
{
	public FlaggedRecordThree()
		: base(3, StringTable.GetString2(-231448110), 1073742039)
	{
	}
}
