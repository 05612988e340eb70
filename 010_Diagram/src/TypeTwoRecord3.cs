/// <summary>
/// Integer token with value 2, a fixed label and code 1073741926.
/// </summary>
internal sealed class TypeTwoRecord3 : LabeledIntToken
{
	public TypeTwoRecord3()
		: base(2, StringTable.GetString2(-231465334), 1073741926)
	{
	}
}
