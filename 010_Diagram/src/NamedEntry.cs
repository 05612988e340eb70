/// <summary>
/// A LabeledIntToken whose constructor passes only fixed arguments to its base.
/// </summary>
internal sealed class NamedEntry : LabeledIntToken
{
	public NamedEntry()
		: base(1, StringTable.GetString2(-231447836), 1073741855)
	{
	}
}
