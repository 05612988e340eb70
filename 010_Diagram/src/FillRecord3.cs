/// <summary>
/// A LabeledIntToken built with 1, a fixed label and 1073741885.
/// </summary>
internal sealed class FillRecord3 : LabeledIntToken
{
	public FillRecord3() : base(1, StringTable.GetString2(-231447682), 1073741885)
	{
	}
}
