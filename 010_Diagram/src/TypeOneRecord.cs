/// <summary>
/// A LabeledIntToken fixed to code 1, a StringTable name and 1073741845.
/// </summary>
sealed internal class TypeOneRecord : LabeledIntToken
{
	public TypeOneRecord() : base(1, StringTable.GetString2(-231434008), 1073741845)
	{
	}
}
