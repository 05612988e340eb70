/*
 * Rectangle shape whose outline is a path holding only the bounds rectangle; before the base fill
 * runs, the flip transform for those bounds is applied to the render context.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RectangleShape3 : ShapeBase
{
    internal RectangleShape3(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject)options) {
    }
    
    internal override GraphicsPath CreateOutline(RectangleF bounds) {
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(bounds);
        return graphicsPath;
    }
    
    internal override void DrawFill(RectangleF bounds) {
        ShapeGeometryHelper.ApplyFlipTransform(this.renderContext, bounds, this.shape);
        base.DrawFill(bounds);
    }
}
