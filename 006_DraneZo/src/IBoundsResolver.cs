/// <summary>
/// Turns elements into float bounds and link targets, and builds bound nodes from a spec, a target
/// and a name.
/// </summary>
internal interface IBoundsResolver
{
	System.Drawing.RectangleF GetBounds(ElementRef element);

	ILinkTarget ResolveElement(ElementNode element);

	IBoundNode CreateNode(ElementSpec spec, ILinkTarget target, string name);
}
