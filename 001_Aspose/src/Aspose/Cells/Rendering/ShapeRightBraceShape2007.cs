/*
 * Draws a right brace directly onto the graphics instead of through one path. Two adjust values
 * set the curl size and the height of the middle point, and LineDrawType chooses whether that
 * point faces right or left. The fill and the outline are built from the same four arcs and two
 * lines, and the text is drawn before the saved graphics state is restored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRightBraceShape2007 : BaseShape
    {
        internal ShapeRightBraceShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            float x = _x;
            float y = _y;
            float width =_shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            float min = Math.Min(width, height);

            // Smoothing is changed inside a saved state, which the Restore call at the end undoes
            // after the text is drawn.
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            RectangleF rect = new RectangleF(x, y, width, height);

            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            float adjust1 = 0;
            float adjust2 = 0;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // adjust1 is the half-height of each curl's arc box, scaled by Proportion*1.2.
                    // adjust2 is the vertical position of the middle point, measured from the top.
                    adjust1 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / (Proportion * 1.2f);
                    // A zero curl becomes 0.1, so every arc box keeps a nonzero height.
                    if (adjust1 == 0)
                    {
                        adjust1 = 0.1f;
                    }
                    adjust2 = height * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                    // When the first adjust value is at least Proportion, both values are kept as
                    // computed. Otherwise a curl larger than the point position is swapped with
                    // it, so adjust1 ends no greater than adjust2.
                    if (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) >= Proportion)
                    {
                    }
                    else if (adjust1 > adjust2)
                    {
                        float temp = adjust1;
                        adjust1 = adjust2;
                        adjust2 = temp;
                    }
                }
                else
                {
                    // By default the curl is a twelfth of the smaller side and the point sits at
                    // half the height, so a 60 by 120 shape gives 5 and 60.
                    adjust1 = min / 12.0f;
                    adjust2 = 3.0f * height / 6.0f;
                }
            }
            else
            {
                adjust1 = min / 12.0f;
                adjust2 = 3.0f * height / 6.0f;
            }
            // Taking absolute values keeps negative adjust values from giving the arc boxes
            // negative heights.
            adjust1 = Math.Abs(adjust1);
            adjust2 = Math.Abs(adjust2);
            // Cases 1 and 2 put the point at the right edge. For a 60 by 120 shape at (x,y) with
            // defaults: the top arc runs from (x,y) to (x+30,y+5), a line goes down to y+55, and
            // an arc reaches the point at (x+60,y+60). An arc then returns to (x+30,y+65), a line
            // goes down to y+115, and the bottom arc ends at (x,y+120).
            switch (_shape.LineDrawType)
            {
                case 1:
                case 2:
                    if (!_shape.Fill.IsNoFill)
                    {
                        GraphicsPath fillPath = new GraphicsPath();
                        fillPath.AddArc(x - width / 2, y, width, 2 * adjust1,
                            270,
                            90);
                        fillPath.AddLine(x + width / 2, y + adjust1, x + width / 2, y + adjust2 - adjust1);
                        fillPath.AddArc(x + width / 2, y + adjust2 - 2 * adjust1, width, 2 * adjust1,
                            180,
                            -90);
                        fillPath.AddArc(x + width / 2, y + adjust2, width, 2 * adjust1,
                            270,
                            -90);
                        fillPath.AddLine(x + width / 2, y + adjust2 + adjust1, x + width / 2, y + height - adjust1);
                        fillPath.AddArc(x - width / 2, y + height - 2 * adjust1, width, 2 * adjust1,
                            0,
                            90);
                        // Closing joins the bottom end (x, y+height) straight back to the start
                        // (x, y), so the filled area lies between the brace and the left edge.
                        fillPath.CloseFigure();

                        Brush b = UtilShape2007.GetFillBrush(_shape.Fill, fillPath);
                        _graphics.FillPath(b, fillPath);
                        // The brush and the fill path are disposed right after filling.
                        b.Dispose();
                        fillPath.Dispose();
                    }
                    // The outline is drawn as separate arcs and lines rather than from the fill
                    // path, so the closing edge is not stroked.
                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawArc(pen, x - width / 2, y, width, 2 * adjust1,
                            270,
                            90);
                        _graphics.DrawArc(pen, x + width / 2, y + adjust2 - 2 * adjust1, width, 2 * adjust1,
                            180,
                            -90);
                        _graphics.DrawArc(pen, x + width / 2, y + adjust2, width, 2 * adjust1,
                            270,
                            -90);
                        _graphics.DrawArc(pen, x - width / 2, y + height - 2 * adjust1, width, 2 * adjust1,
                            0,
                            90);
                        _graphics.DrawLine(pen, x + width / 2, y + adjust1, x + width / 2, y + adjust2 - adjust1);
                        _graphics.DrawLine(pen, x + width / 2, y + adjust2 + adjust1, x + width / 2, y + height - adjust1);
                    }
                    break;
                // Cases 3 and 4 mirror the brace so the point sits on the left edge x. The top and
                // bottom ends are then at x+width, and the fill closes along that right edge.
                case 3:
                case 4:
                    if (!_shape.Fill.IsNoFill)
                    {
                        GraphicsPath fillPath = new GraphicsPath();
                        fillPath.AddArc(x + width / 2, y, width, 2 * adjust1,
                            270,
                            -90);
                        fillPath.AddLine(x + width / 2, y + adjust1, x + width / 2, y + adjust2 - adjust1);
                        fillPath.AddArc(x - width / 2, y + adjust2 - 2 * adjust1, width, 2 * adjust1,
                            0,
                            90);
                        fillPath.AddArc(x - width / 2, y + adjust2, width, 2 * adjust1,
                            270,
                            90);
                        fillPath.AddLine(x + width / 2, y + adjust2 + adjust1, x + width / 2, y + height - adjust1);
                        fillPath.AddArc(x + width / 2, y + height - 2 * adjust1, width, 2 * adjust1,
                            180,
                            -90);
                        fillPath.CloseFigure();

                        Brush b = UtilShape2007.GetFillBrush(_shape.Fill, fillPath);
                        _graphics.FillPath(b, fillPath);
                        b.Dispose();
                        fillPath.Dispose();
                    }

                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawArc(pen, x + width / 2, y, width, 2 * adjust1,
                            270,
                            -90);
                        _graphics.DrawArc(pen, x - width / 2, y + adjust2 - 2 * adjust1, width, 2 * adjust1,
                            0,
                            90);
                        _graphics.DrawArc(pen, x - width / 2, y + adjust2, width, 2 * adjust1,
                            270,
                            90);
                        _graphics.DrawArc(pen, x + width / 2, y + height - 2 * adjust1, width, 2 * adjust1,
                            180,
                            -90);
                        _graphics.DrawLine(pen, x + width / 2, y + adjust1, x + width / 2, y + adjust2 - adjust1);
                        _graphics.DrawLine(pen, x + width / 2, y + adjust2 + adjust1, x + width / 2, y + height - adjust1);
                    }
                    break;
            }

            // Text is drawn while the anti-aliased state is still active. For LineDrawType values
            // other than 1 to 4, the text is the only output.
            base.DrawText();
            _graphics.Restore(state);
            pen.Dispose();
        }
    }
}
