/*
 * Draws an ellipse at the shape's offset with its original width and height, fills and outlines
 * it, and crosses it with two diagonals, then lays text in the ellipse's inner rectangle. The
 * graphics state is saved first and restored last, so the anti-aliasing setting does not outlast
 * this shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowChartSummingJunctionShape2003 : BaseShape
    {
        internal FlowChartSummingJunctionShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override void DrawShapeGraph()
        {
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            float x = _offsetX;
            float y = _offsetY;
            float w = _shape.OriginalRect.Width;
            float h = _shape.OriginalRect.Height;

            RectangleF rect = new RectangleF(x, y, w, h);


            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            GraphicsPath graph = new GraphicsPath();
            graph.AddEllipse(rect);
            Brush brush = (Brush)UtilShape2003.GetFillBrush(_shape.Fill, graph);

            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillEllipse(brush, rect);
            }
            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawEllipse(pen, x, y, w, h);
                // Each end is the ellipse point at that angle: x = cx + w/2·cos a and y = cy −
                // h/2·sin a, with the minus because screen y grows downward. With x = y = 0 and w
                // = h = 100, the 45° and 225° ends are (85.4, 14.6) and (14.6, 85.4), and the
                // 135°/315° line runs from (14.6, 14.6) to (85.4, 85.4).
                _graphics.DrawLine(pen, x + w / 2 + (float)(w / 2 * Math.Cos(ShapeMath.ToRadians(45))), y + h / 2 - (float)(h / 2 * Math.Sin(ShapeMath.ToRadians(45))), x + w / 2 + (float)(w / 2 * Math.Cos(ShapeMath.ToRadians(225))), y + h / 2 - (float)(h / 2 * Math.Sin(ShapeMath.ToRadians(225))));
                _graphics.DrawLine(pen, x + w / 2 + (float)(w / 2 * Math.Cos(ShapeMath.ToRadians(135))), y + h / 2 - (float)(h / 2 * Math.Sin(ShapeMath.ToRadians(135))), x + w / 2 + (float)(w / 2 * Math.Cos(ShapeMath.ToRadians(315))), y + h / 2 - (float)(h / 2 * Math.Sin(ShapeMath.ToRadians(315))));
            }

            DrawText();


            _graphics.Restore(state);
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = ShapeHelperShape2003.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
