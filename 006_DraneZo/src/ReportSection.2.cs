using System.Collections.Generic;


/// <summary>
/// Report section that exposes its data sources as named layers
/// </summary>
internal sealed class ReportSection : IMarkupCollections
{
	private DataSource firstSource;
	private DataSource secondSource;
	private DataSource thirdSource;
	private DataSource fourthSource;

	/// <summary>
	/// The section has no filters
	/// </summary>
	public ItemFilter[] GetSections()
	{
		// A new empty array on each call, never null, so callers can iterate without a null check.
		return new ItemFilter[0];
	}

	/// <summary>
	/// One layer for each data source
	/// </summary>
	public LayerItem[] GetLayers()
	{
		List<LayerItem> layers = new List<LayerItem>();
		// Layers are always returned in source order, first to fourth; each cast throws
		// InvalidCastException if a source lacks IMarkupCollections.
		layers.Add(new LayerItem(ResourceStrings.Value(1336903345), (IMarkupCollections)firstSource));
		layers.Add(new LayerItem(ResourceStrings.Value(1336932800), (IMarkupCollections)secondSource));
		layers.Add(new LayerItem(ResourceStrings.Value(1336922259), (IMarkupCollections)thirdSource));
		layers.Add(new LayerItem(ResourceStrings.Value(1336922244), (IMarkupCollections)fourthSource));
		return layers.ToArray();
	}
}
