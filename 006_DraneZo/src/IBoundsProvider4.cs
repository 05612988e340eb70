/*
 * Supplies layout-box bounds and element formats, and builds named render elements from a factory.
 */
#pragma warning disable 1591
internal interface IBoundsProvider4
{
	System.Drawing.RectangleF GetBounds(LayoutBox box);
	IRenderBox GetFormat(ContainerElement element);
	RenderElement CreateElement(ElementFactory factory, IRenderBox box, string name);
}
