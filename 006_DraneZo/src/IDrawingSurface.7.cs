/*
 * Drawing surface that paints an mdq image at a location and size.
 */
using System.Drawing;

internal interface IDrawingSurface : qdf, ISizeHolder
{
	void DrawImage(mdq image, PointF location, SizeF size);
}
