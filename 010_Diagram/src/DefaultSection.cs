/// <summary>
/// Labeled integer token built from 1, a fixed label and 1073741865.
/// </summary>
internal sealed class DefaultSection : LabeledIntToken
{
	public DefaultSection() : base(1, StringTable.GetString2(-231448425), 1073741865)
	{
	}
}
