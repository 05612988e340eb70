/*
 * Builds a twelve-pointed star as alternating point and notch vertices on two ellipses that share
 * a centre. The outer ellipse fills the rectangle and the inner one is sized from the first adjust
 * value. DrawText does not depend on the path: it places text in a fixed central share of the
 * shape's actual rectangle, then adjusts that box for line weight, alignment and margins.
 * GetConnectionPoints returns the twelve point vertices.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
    // Represents a ShapePointStar12_2007 
    internal class ShapePointStar12Shape2007 : BaseShape
    {
        internal ShapePointStar12Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, 
            x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            // Both branches use the height, since the minimum when width > height and the maximum
            // otherwise are both the height. So adj1 = height * adjust / Proportion, with 38541
            // standing in when there is no adjust value.
            float adj1 = 0;
            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {
                    if(width > height)
                    {
                        float min = Math.Min(width, height);
                        adj1 = (min * Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / Proportion);
                    }
                }
                else
                {
                    if(width > height)
                    {
                        float min = Math.Min(width, height);
                        adj1 = (min * 38541/ Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * 38541/ Proportion);
                    }
                }
            }
            else
            {
                if(width > height)
                {
                    float min = Math.Min(width, height);
                    adj1 = (min * 38541/ Proportion);
                }
                else
                {
                    float max = Math.Max(width, height);
                    adj1 = (max * 38541/ Proportion);
                }
            }
            
            // adj3 reduces to 2 * adj1, the inner ellipse's height, and adj4 is that scaled by
            // width / height. For example, a 200 by 100 rectangle with adj1 = 30 gives adj3 = 60
            // and adj4 = 120.
            float adj2 = rectangle.Height / 2 - adj1;
            float adj3 = height - 2 * adj2;
            float adj4 = adj3 * width / height;
            
            GraphicsPath path = new GraphicsPath();
            PointF[] ps = new PointF[3];
            for (int i = 0; i < 12; i++)
            {
                // Points sit at multiples of 30° and notches at 15 + 30i degrees. The y term is
                // negated so angles run counterclockwise on screen, and coordinates are cut to
                // whole numbers. The last step ends on the 0° point, so the edges close the
                // outline.
                ps[0] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(i * 30)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(i * 30)) * height / 2));
                ps[2] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 30)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 30)) * height / 2));

                ps[1] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(15 + i * 30)) * adj4 / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(15 + i * 30)) * adj3 / 2));

                path.AddLine(ps[0], ps[1]);
                path.AddLine(ps[1], ps[2]);
            }

            return path;
        }

        internal override void DrawText()
        {            
            // The text box is a fixed share of ActualRect: a 100 by 100 rectangle at (0, 0) gives
            // (26, 27, 48, 48).
            RectangleF actRect = new RectangleF(
                _shape.ActualRect.X + _shape.ActualRect.Width * 0.26F,
                _shape.ActualRect.Y + _shape.ActualRect.Height * 0.27F,
                _shape.ActualRect.Width * 0.48F,
                _shape.ActualRect.Height * 0.48F);

            // When a line is drawn, the box shrinks by half the line weight on every side, so
            // weight 2 turns (26, 27, 48, 48) into (27, 28, 46, 46).
            if (!_shape.Line.IsNoLine)
            {
                actRect.Inflate(-(_shape.Line.Weight / 2),
                    -(_shape.Line.Weight / 2));
            }

            // Left or Top alignment moves the box right by the font's offset width. Bottom or
            // Right alignment narrows it by the same amount instead. Any other alignment leaves it
            // alone.
            float offsetWidth = UtilShape2007.GetTextOffSetWidth(_shape.Font);
            if (_shape.TextHorizontalAlignment == Aspose.Cells.TextAlignmentType.Left ||
                _shape.TextHorizontalAlignment ==
                Aspose.Cells.TextAlignmentType.Top)
                actRect.X += offsetWidth;
            else if (_shape.TextHorizontalAlignment ==
                Aspose.Cells.TextAlignmentType.Bottom ||
                _shape.TextHorizontalAlignment ==
                Aspose.Cells.TextAlignmentType.Right)
                actRect.Width -= offsetWidth;
            // The margins move the box right and down without shrinking it.
            actRect.X += _shape.TextFrame.LeftMargin;
            actRect.Y += _shape.TextFrame.TopMargin;
            // A text that is just a single line break draws nothing.
            if (!_shape.Text.Equals("\n"))
            {
                UtilShape2007.DrawText(_graphics,
                    _shape,
                    actRect,
                    _shape.Text,
                    _shape.TextOrientation,
                    _shape.Font,
                    _shape.FontColor,
                    _shape.TextHorizontalAlignment,
                    _shape.TextVerticalAlignment,
                    _shape.TextDirection);
            }
        }

        /// <summary>
        /// Angles of -30 + 30i with a positive sine are the outline's point vertices, listed
        /// clockwise on screen from the one 30° above the right-hand point, with no rounding.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float w = r.Width, h = r.Height, x = r.X, y = r.Y, x1 = r.X + w, y1 = r.Y + h;
            PointF[] ps = new PointF[12];
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(-30 + i * 30)) * w / 2),
                    (float)(y + h / 2 + Math.Sin(ShapeMath.ToRadians(-30 + i * 30)) * h / 2));

            }
            return ps;
        }


    }
}
