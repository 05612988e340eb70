/// <summary>
/// LabeledIntToken preset with 1, a string-table name and 1073741949.
/// </summary>
internal sealed class OneCodeRecord : LabeledIntToken
{
	public OneCodeRecord() : base(1, StringTable.GetString2(-231421805), 1073741949)
	{
	}
}
