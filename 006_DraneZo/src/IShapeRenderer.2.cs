/*
 * Renders a shape with fill and stroke styles at a given location and size.
 */
using System.Drawing;

interface IShapeRenderer
{
    void RenderShape(ShapeStyle fill, ShapeStyle stroke, XfaBuilder builder, PointF location, SizeF size);
}
