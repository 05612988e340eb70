/// <summary>
/// A LabeledIntToken fixed to 1, a string-table text and 1073742034.
/// </summary>
internal sealed class ValueRecordOne : LabeledIntToken
{
	public ValueRecordOne()
		: base(1, StringTable.GetString2(-231448308), 1073742034)
	{
	}
}
