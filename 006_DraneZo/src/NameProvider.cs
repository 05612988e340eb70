/// <summary>
/// Supplies a display name looked up in StringTable2.
/// </summary>
internal sealed class NameProvider : TypeNameBase
{
	public override string GetDisplayName()
	{
		return StringTable2.ezih(935364359);
	}
}
