/*
 * Renders a placed item from a source surface onto a target surface at a given location and size.
 */
using System.Drawing;

internal interface IShapeRenderer
{
	void Render(DrawingSurface source, DrawingSurface target, IPlacedItem item, PointF location, SizeF size);
}
