/// <summary>
/// Processes a list of layout items within a context under the given options.
/// </summary>
internal interface ILayoutProcessor
{
	void Process(LayoutContext context, LayoutOptions options, System.Collections.Generic.List<LayoutItem> items);
}
