/// <summary>
/// Supplies a display name fetched from the shared string table.
/// </summary>
internal sealed class DisplayNameProvider2 : NameProviderBase
{
	protected override string GetDisplayName()
	{
		return StringTable5.Lookup(-844676664);
	}
}
