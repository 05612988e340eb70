/// <summary>
/// Labelled token with fixed values.
/// </summary>
internal sealed class FallbackRecord2 : LabeledIntToken
{
	/// <summary>
	/// Constructor to assume the given values.
	/// </summary>
	public FallbackRecord2()
		: base(5, StringTable.GetString2(-231465274), 1073741925)
	{
	}
}
