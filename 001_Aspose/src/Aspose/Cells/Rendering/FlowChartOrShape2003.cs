/*
 * Draws an ellipse crossed by a horizontal and a vertical line through its centre, filling and
 * outlining it, with text kept to a rectangle inside the ellipse. All drawing happens between a
 * save and a restore of the graphics state, so the anti-aliasing switch stays local to this shape.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowChartOrShape2003 : BaseShape
    {
        internal FlowChartOrShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override void DrawShapeGraph()
        {
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            RectangleF rect = new RectangleF(_x, _y, _shape.Width, _shape.Height);
            if (!_shape.Fill.IsNoFill)
            {
                using (GraphicsPath graph = new GraphicsPath())
                {
                    // The brush is made from a path holding the same ellipse that is filled.
                    graph.AddEllipse(rect);
                    using (Brush brush = (Brush)UtilShape2003.GetFillBrush(_shape.Fill, graph))
                    {
                        _graphics.FillEllipse(brush, rect);
                    }
                }
            }
            if (!_shape.Line.IsNoLine)
            {
                // These are the ends of the two diameters. For rect (10, 20, 100, 60) they are
                // (10, 50), (60, 20), (110, 50) and (60, 80), which gives a horizontal line at y
                // 50 and a vertical one at x 60.
                PointF[] pts = new PointF[4];
                pts[0] = new PointF(rect.X, rect.Y + rect.Height / 2);
                pts[1] = new PointF(rect.X + rect.Width / 2, rect.Y);
                pts[2] = new PointF(rect.Right, rect.Y + rect.Height / 2);
                pts[3] = new PointF(rect.X + rect.Width / 2, rect.Bottom);
                _graphics.DrawEllipse(pen, rect);
                _graphics.DrawLine(pen, pts[0], pts[2]);
                _graphics.DrawLine(pen, pts[1], pts[3]);
            }
            DrawText();
            _graphics.Restore(state);
        }
        internal override void DrawText(RectangleF rectText)
        {
            // Text goes in the rectangle inside the ellipse, not in its bounding box.
            rectText = ShapeHelperShape2003.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
