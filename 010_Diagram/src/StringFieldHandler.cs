/// <summary>
/// Adds no behavior; only fixes the LabeledIntToken constructor arguments to constants.
/// </summary>
internal sealed class StringFieldHandler : LabeledIntToken
{
	public StringFieldHandler() : base(1, StringTable.GetString2(-231465370), 1073741874)
	{
	}
}
