/*
 * Draws the flowchart "or" symbol: an ellipse filling the shape's box, crossed by a horizontal and
 * a vertical diameter. The box is built from _x, _y and the shape's Width and Height. The fill is
 * skipped when the shape has no fill, and the ellipse and lines are skipped when it has no line.
 * Text goes into the rectangle the ellipse helper derives from the box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class ShapeFlowChartOrShape2007 : BaseShape
    {
        internal ShapeFlowChartOrShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            //Save and reset graphics object
            GraphicsState oldState=_graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            RectangleF rf = new RectangleF(_x, _y, _shape.Width, _shape.Height);
            if (!_shape.Fill.IsNoFill)
            {
                // This path exists only to give the brush the bounds of the box. The path and the
                // brush are both disposed right after the fill.
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rf);
                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gp);
                _graphics.FillEllipse(brush, rf);
                brush.Dispose();
                gp.Dispose();
            }

            if (!_shape.Line.IsNoLine)
            {
                // These are the midpoints of the left, top, right and bottom sides. Example: a
                // 100×60 box at (10,20) gives (10,50), (60,20), (110,50) and (60,80). Points 0–2
                // form the horizontal line and points 1–3 the vertical line.
                PointF[] points = {
                    new PointF(rf.X, rf.Y + rf.Height/2),
                    new PointF(rf.X + rf.Width/2, rf.Y),
                    new PointF(rf.Right, rf.Y + rf.Height/2),
                    new PointF(rf.X + rf.Width/2, rf.Bottom)
                                  };

                _graphics.DrawEllipse(pen, rf);
                _graphics.DrawLine(pen, points[0], points[2]);
                _graphics.DrawLine(pen, points[1], points[3]);
            }

            // The text is drawn before the state is restored, so it keeps antialiasing.
            base.DrawText();
            _graphics.Restore(oldState);
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = ShapeHelperShape2007.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
