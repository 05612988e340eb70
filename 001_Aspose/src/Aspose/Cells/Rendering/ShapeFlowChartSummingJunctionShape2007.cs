/*
 * Draws a summing-junction symbol: an ellipse crossed by two diagonal chords that meet at its
 * centre. The chord endpoints are points on the ellipse at 45°, 135°, 225° and 315°. The sine term
 * is subtracted because screen y grows downward, which puts 45° at the upper right. Text is placed
 * in the rectangle the ellipse helper derives from the box.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class ShapeFlowChartSummingJunctionShape2007 : BaseShape
    {
        internal ShapeFlowChartSummingJunctionShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            GraphicsState oldState=_graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;

            RectangleF rf = new RectangleF(x, y, width, height);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(rf);
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gp);
            if (!_shape.Fill.IsNoFill)
            {
                _graphics.FillEllipse(brush, rf);
            }

            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawEllipse(pen, x, y, width, height);

                // This chord runs from 45° (upper right) to 225° (lower left). For a 100×100 box
                // at the origin, that is (85.36,14.64) to (14.64,85.36).
                _graphics.DrawLine (pen, x+width/2+(float)(width/2*Math.Cos(ShapeMath.ToRadians(45))),
                    y+height/2-(float)(height/2*Math.Sin(ShapeMath.ToRadians(45))) ,
                      x+width/2+(float)(width/2*Math.Cos(ShapeMath.ToRadians(225))),
                     y+height/2-(float)(height/2*Math.Sin(ShapeMath.ToRadians(225))) );

                // The second chord runs from 135° (upper left) to 315° (lower right), crossing the
                // first at the centre.
                _graphics.DrawLine(pen, x+width/2+(float)(width/2*Math.Cos(ShapeMath.ToRadians(135))),
                    y+height/2-(float)(height/2*Math.Sin(ShapeMath.ToRadians(135))) ,
                    x+width/2+(float)(width/2*Math.Cos(ShapeMath.ToRadians(315))) ,
                      y+height/2- (float)(height/2*Math.Sin(ShapeMath.ToRadians(315))) );
            }

            // The text is drawn while antialiasing is still set, and the saved state is then
            // restored.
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
