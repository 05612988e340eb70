/// <summary>
/// Fixed token that passes 10, a table label and 1073741931 to its base.
/// </summary>
internal sealed class TrailerRecord : LabeledIntToken
{
	public TrailerRecord()
		: base(10, StringTable.GetString2(-231465225), 1073741931)
	{
	}
}
