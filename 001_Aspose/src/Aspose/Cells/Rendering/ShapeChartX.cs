/*
 * Draws a rectangle crossed by both of its diagonals. GenerateRoundedGraph returns a plain
 * rectangle path. DrawBorder first lets the base class draw its border, then strokes the two
 * diagonals with the line's pen, measured from _x and _y using the original size.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class ShapeChartX : BaseShape
    {
        internal ShapeChartX(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawBorder()
        {
            base.DrawBorder();

            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            // The first diagonal runs from the top-left corner to the bottom-right corner, and the
            // second from the bottom-left corner to the top-right corner.
            _graphics.DrawLine(pen, new PointF(_x, _y), new PointF(_x + _shape.OriginalRect.Width, _y + _shape.OriginalRect.Height));
            _graphics.DrawLine(pen, new PointF(_x, _y + _shape.OriginalRect.Height), new PointF(_x + _shape.OriginalRect.Width, _y));
        }


        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath major = new GraphicsPath();
            major.AddRectangle(rectangle);
            return major;
        }
    }
}
