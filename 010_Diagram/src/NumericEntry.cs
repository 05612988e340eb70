/// <summary>
/// Every instance gets the same fixed base arguments; nothing is configurable here.
/// </summary>
internal sealed class NumericEntry : LabeledIntToken
{
	/// <summary>
	/// Required Constructor.
	/// </summary>
	public NumericEntry() : base(8, StringTable.GetString2(-231465285), 1073741932)
	{
	}
}
