/*
 * Draws a paint item at a location and size, and is also a transform source and a page size
 * holder.
 */
using System.Drawing;

internal interface IPdfPainter : ITransformSource, IPageSizeHolder
{
	void DrawAt(PaintItem item, PointF location, SizeF size);
}
