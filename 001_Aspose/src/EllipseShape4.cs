/*
 * Supplies an ellipse outline for a shape renderer: CreatePath returns a fresh path holding one
 * ellipse inscribed in the given bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class EllipseShape4 : ShapeBase
{
    internal EllipseShape4(RenderContext context, float x, float y, ShapeRenderer2 shape) : base(context, x, y, shape)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        var graphicsPath = new GraphicsPath();
        graphicsPath.AddEllipse(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        return graphicsPath;
    }
}
