/// <summary>
/// Pairs a LayoutMetrics with a LayoutElement2; both are fixed at construction, accepted even when
/// null, and returned unchanged.
/// </summary>
internal sealed class FormatEntry
{
	private readonly LayoutMetrics primary;

	private readonly LayoutElement2 secondary;

	public FormatEntry(LayoutMetrics primary, LayoutElement2 secondary)
	{
		this.primary = primary;
		this.secondary = secondary;
	}

	internal LayoutMetrics GetPrimary()
	{
		return this.primary;
	}

	internal LayoutElement2 GetSecondary()
	{
		return this.secondary;
	}
}
