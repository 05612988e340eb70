/*
 * Render context that applies a style resolver and supplies per-element fill and stroke sources,
 * an item renderer and style holders.
 */
#pragma warning disable 1591
internal interface IRenderContext3
{
	void Apply(IStyleResolver resolver);
	ISourceProvider GetFillColor(ContainerElement element);
	ISourceProvider GetStrokeColor(ContainerElement element);
	ContentItem.ItemRenderer GetRenderer();
	IStyleHolder GetPath();
	IStyleHolder GetPathFor(ContainerElement element);
}
