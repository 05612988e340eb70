/*
 * Draws a predefined-process flowchart box: a rectangle with one vertical bar set in an eighth of
 * the width from each side. The text is confined to the space between the two bars. The fill is
 * skipped when the shape has no fill, and the outline and bars are skipped when it has no line.
 * The text is drawn while antialiasing is still on, and the saved state is then restored.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class FlowchartPredefinedProcessShape2007 : BaseShape
    {
        internal FlowchartPredefinedProcessShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;

            RectangleF rf = new RectangleF(x, y, width, height);
            GraphicsState oldState=_graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(rf);
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gp);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillRectangle(brush, rf);
            }
            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawRectangle(pen, x, y, width, height);
                // The bars sit at 1/8 and 7/8 of the width. For example, a box 160 wide gets bars
                // at x+20 and x+140.
                _graphics.DrawLine(pen, x + width / 8, y, x + width / 8, y + height);
                _graphics.DrawLine(pen, x + 7 * width / 8, y, x + 7 * width / 8, y + height);
            }

            base.DrawText();
            _graphics.Restore(oldState);
            brush.Dispose();
            gp.Dispose();
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // The text area starts at the first bar and is 3/4 of the width, which is exactly the
            // gap between the bars. A 160-wide area starts 20 in and is 120 wide.
            float x = rectangle.X + rectangle.Width / 8;
            float y = rectangle.Y;

            RectangleF rect = new RectangleF(x, y, 3 * rectangle.Width / 4, rectangle.Height);
            // When IsRotation45_135 is set, the width and height are swapped around the same
            // centre. Example: 120×60 centred at (80,30) becomes 60×120, still centred at (80,30).
            if (_shape.IsRotation45_135)
            {
                float p = rect.X + rect.Width / 2;
                float q = rect.Y + rect.Height / 2;

                rect.X = p - rect.Height / 2;
                rect.Y = q - rect.Width / 2;

                float temp = rect.Width;
                rect.Width = rect.Height;
                rect.Height = temp;
            }

            return rect;
        }
    }
}
