/*
 * Fills and strokes the two paths returned by the inherited GetBorderPath, then draws the text,
 * using the base constructor unchanged.
 */
namespace Aspose.Cells.Rendering
{
    using System.Drawing.Drawing2D;
    using System.Drawing;
    using Aspose.Cells.Internal.Rendering;

    internal class AccentCallout2Shape2007 : AccentBorderCallout2Shape2007
    {
        internal AccentCallout2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Index 0 is the fill area and the brush region, and index 1 is stroked with the line
            // pen. The stroke is drawn even when there is no fill.
            GraphicsPath[] path = GetBorderPath(_shape, new RectangleF(_shape.X, _shape.Y, _shape.Width, _shape.Height));
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path[0]);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillPath(brush, path[0]);
            }
            _graphics.DrawPath(pen, path[1]);
            DrawText();
        }
    }
}
