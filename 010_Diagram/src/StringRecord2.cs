/// <summary>
/// Token with fixed base arguments 1, a table string and 1073741844.
/// </summary>
internal sealed class StringRecord2 : LabeledIntToken
{
	public StringRecord2() : base(1, StringTable.GetString2(-231453831), 1073741844)
	{
	}
}
