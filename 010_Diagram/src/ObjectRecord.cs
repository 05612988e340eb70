/// <summary>
/// LabeledIntToken preset with 2, a StringTable label and 1073742060.
/// </summary>
internal sealed class ObjectRecord : LabeledIntToken
{
	public ObjectRecord()
		: base(2, StringTable.GetString2(-231465721), 1073742060)
	{
	}
}
