/*
 * A sized shape style that paints itself into a context at a PointF location with a SizeF size.
 */
using System.Drawing;

internal interface IPaintable : IShapeStyle, ISizeHolder
{
    void Paint(PaintContext context, PointF location, SizeF size);
}
