/*
 * Draws itself onto a surface at a given location and size.
 */
using System.Drawing;

internal interface IPlacedDrawable : IMetricsSource, ISizeHolder
{
    void Draw(DrawingSurface surface, PointF location, SizeF size);
}
