/// <summary>
/// Integer token with value 1, a fixed label and code 1073741947.
/// </summary>
internal sealed class TypeOneRecord2 : LabeledIntToken
{
	public TypeOneRecord2()
		: base(1, StringTable.GetString2(-231447824), 1073741947)
	{
	}
}
