/*
 * Draws a rectangle at the shape's offset with its original size, fills and outlines it, and adds
 * two vertical lines an eighth of the width in from each side, keeping text between those lines.
 * The graphics state is restored before the brush and its path are disposed.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartPredefinedProcessShape2003 : BaseShape
    {
        internal FlowchartPredefinedProcessShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override void DrawShapeGraph()
        {
            float x = _offsetX;
            float y = _offsetY;
            float w = _shape.OriginalRect.Width;
            float h = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, w, h);

            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GraphicsPath graph = new GraphicsPath();
            graph.AddRectangle(rect);
            Brush brush = (Brush)UtilShape2003.GetFillBrush(_shape.Fill, graph);

            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillRectangle(brush, rect);
            }
            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawRectangle(pen, x, y, w, h);
                // For w = 80 the lines sit at x + 10 and x + 70.
                _graphics.DrawLine(pen, x + w / 8, y, x + w / 8, y + h);
                _graphics.DrawLine(pen, x + 7 * w / 8, y, x + 7 * w / 8, y + h);
            }

            DrawText();

            _graphics.Restore(state);
            brush.Dispose();
            graph.Dispose();
        }


        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // Matches the band between the drawn lines: x moves in by w/8 and the width becomes
            // 3w/4, so w = 80 gives x + 10 and width 60. Height is kept.
            float x = rectangle.X + rectangle.Width / 8;
            float y = rectangle.Y;
            RectangleF rect1 = new RectangleF(x, y, 3 * rectangle.Width / 4, rectangle.Height);
            return rect1;
        }
    }
}
