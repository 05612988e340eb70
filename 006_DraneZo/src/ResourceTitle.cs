/// <summary>
/// Supplies this operator's display name from the shared string table.
/// </summary>
internal sealed class ResourceTitle : OperatorBase3
{
	protected override string GetDisplayName()
	{
		return StringTable5.Lookup(-844726677);
	}
}
