/*
 * Builds a sixteen-pointed star outline. Its point vertices lie on an ellipse filling the
 * rectangle and its notch vertices on a smaller ellipse sized from the first adjust value. No text
 * box is set here. GetConnectionPoints returns the sixteen point vertices without rounding.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
    // Represents a ShapePointStar16_2007 
    internal class ShapePointStar16Shape2007 : BaseShape
    {
        internal ShapePointStar16Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g,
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
            // otherwise are both the height. So adj1 = height * adjust / Proportion, with 38542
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
                        adj1 = (min * 38542/ Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * 38542/ Proportion);
                    }
                }
            }
            else
            {
                    if(width > height)
                    {
                        float min = Math.Min(width, height);
                        adj1 = (min * 38542/ Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * 38542/ Proportion);
                    }
            }

            // adj3 reduces to 2 * adj1, the inner ellipse's height, and adj4 scales it by width /
            // height. A 160 by 80 rectangle with adj1 = 20 gives adj3 = 40 and adj4 = 80.
            float adj2 = rectangle.Height / 2 - adj1;
            float adj3 = height - 2 * adj2;
            float adj4 = adj3 * width / height;

            GraphicsPath path = new GraphicsPath();
            PointF[] ps = new PointF[3];
            for (int i = 0; i < 16; i++)
            {
                // Points sit at 22.5i degrees and notches halfway between, at 11.25 + 22.5i. The y
                // term is negated so angles run counterclockwise on screen, and coordinates are
                // cut to whole numbers. The sixteenth step ends back on the 0° point.
                ps[0] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(i * 22.5)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(i * 22.5)) * height / 2));
                ps[2] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 22.5)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 22.5)) * height / 2));

                ps[1] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(11.25 + i * 22.5)) * adj4 / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(11.25 + i * 22.5)) * adj3 / 2));

                path.AddLine(ps[0], ps[1]);
                path.AddLine(ps[1], ps[2]);
            }
            return path;
        }

        /// <summary>
        /// Angles of -45 + 22.5i with a positive sine land on the same sixteen point vertices. They
        /// are listed clockwise on screen from the one 45° above the right-hand point.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float w = r.Width, h = r.Height, x = r.X, y = r.Y, x1 = r.X + w, y1 = r.Y + h;
            PointF[] ps = new PointF[16];
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(-45 + i * 22.5)) * w / 2),
                    (float)(y + h / 2 + Math.Sin(ShapeMath.ToRadians(-45 + i * 22.5)) * h / 2));

            }
            return ps;
        }

    }
}
