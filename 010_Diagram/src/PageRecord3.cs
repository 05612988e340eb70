/// <summary>
/// LabeledIntToken preset with 1, a StringTable label and 1073742037.
/// </summary>
internal sealed class PageRecord3 : LabeledIntToken
{
	public PageRecord3()
		: base(1, StringTable.GetString2(-231421031), 1073742037)
	{
	}
}
