/// <summary>
/// Token definition passing 8, a fixed label and a fixed code to its base.
/// </summary>
internal sealed class LargeIdEntry : LabeledIntToken
{
	public LargeIdEntry() : base(8, StringTable.GetString2(-231465308), 1073741930)
	{
	}
}
