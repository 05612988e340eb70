/*
 * Builds a ten-pointed star outline whose points lie on an ellipse and whose notches lie on a
 * smaller ellipse sized from the first adjust value. While doing so it records a text box spanning
 * three of the notch vertices. The DrawText override then draws the text in that box, so
 * GenerateRoundedGraph must run first; until then the box is RectangleF.Empty. GetConnectionPoints
 * returns the ten point vertices without rounding.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
    // Represents a ShapePointStar10_2007 
    internal class ShapePointStar10Shape2007 : BaseShape
    {
        private RectangleF _innerRect = RectangleF.Empty;
        internal ShapePointStar10Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            // Both branches end up using the height, because when width > height the minimum is
            // the height, and otherwise the maximum is. So adj1 = height * adjust / Proportion,
            // with 42533 standing in when there is no adjust value.
            float adj1 = 0;
            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {
                    
                    if(width > height)
                    {
                        float min = Math.Min(width, height);
                        adj1 = (min * Convert.ToSingle(this._shape
                            .Geometry.AdjustValues[0]) / Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * Convert.ToSingle(this._shape
                            .Geometry.AdjustValues[0]) / Proportion);
                    }

                }
                else
                {
                    if(width > height)
                    {
                        float min = Math.Min(width, height);
                        adj1 = (min * 42533/ Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max * 42533/ Proportion);
                    }
                }
            }
            else
            {
                if(width > height)
                {
                    float min = Math.Min(width, height);
                    adj1 = (min * 42533/ Proportion);
                }
                else
                {
                    float max = Math.Max(width, height);
                    adj1 = (max * 42533/ Proportion);
                }
                
            }

            // The points sit at 18 + 36i degrees, so the widest reach is only cos 18° of the
            // radius. Dividing the width by cos 18° and moving x left by half the added width
            // keeps the centre fixed and puts the outermost points exactly on the rectangle's left
            // and right sides.
            width = (float)(width / Math.Cos(ShapeMath.ToRadians(18)));
            float adj2 = rectangle.Height / 2 - adj1;
            // adj3 works out to 2 * adj1 and is the inner ellipse's height; adj4 scales it by the
            // widened width over height. For example, height 100 and adj1 20 give adj3 = 40.
            float adj3 = height - 2 * adj2;
            float adj4 = adj3 * width / height;

            x -= (float)(width * (1 - Math.Cos(ShapeMath.ToRadians(18))) / 2);

            GraphicsPath path = new GraphicsPath();
            PointF[] ps = new PointF[3];
            PointF[] innerPs = new PointF[3];
            for (int i = 0; i < 10; i++)
            {
                // Each step adds two edges: from a point vertex, to the notch halfway round at 36
                // + 36i degrees, and on to the next point. The y term is negated so angles run
                // counterclockwise on screen, and coordinates are cut to whole numbers. Step 9
                // ends back at the first point.
                ps[0] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(18 + i * 36)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(18 + i * 36)) * height / 2));
                ps[2] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(18 + (i + 1) * 36)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(18 + (i + 1) * 36)) * height / 2));

                ps[1] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(36 + i * 36)) * adj4 / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(36 + i * 36)) * adj3 / 2));
                path.AddLine(ps[0], ps[1]);
                path.AddLine(ps[1], ps[2]);
                // The notches kept are the ones at 36°, 144° and 216°, which are upper right,
                // upper left and lower left.
                if (i == 0)
                {
                    innerPs[0] = new PointF(ps[1].X, ps[1].Y);
                }
                else if (i == 3)
                {
                    innerPs[1] = new PointF(ps[1].X, ps[1].Y);
                }
                else if (i == 5)
                {
                    innerPs[2] = new PointF(ps[1].X, ps[1].Y);
                }
            }

            // The text box runs from the upper-left notch across to the upper-right one and down
            // to the lower-left one.
            _innerRect.X = innerPs[1].X;
            _innerRect.Y = innerPs[1].Y;
            _innerRect.Width = innerPs[0].X - innerPs[1].X;
            _innerRect.Height = innerPs[2].Y - innerPs[1].Y;
            return path;
        }

        internal override void DrawText()
        {
            base.DrawText(_innerRect);
        }
        /// <summary>
        /// Angles of -18 + 36i with a positive sine give the same ten points as the outline's point
        /// vertices. They are listed clockwise on screen, starting at the upper right, and use the
        /// same widening but no rounding.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float w = r.Width, h = r.Height, x = r.X, y = r.Y, x1 = r.X + w, y1 = r.Y + h;
            w = (float)(w / Math.Cos(ShapeMath.ToRadians(18)));
            x = (float)(x - w * (1 - Math.Cos(ShapeMath.ToRadians(18))) / 2);

            PointF[] ps = new PointF[10];
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i] = new PointF((float)(x + w / 2 + Math.Cos(ShapeMath.ToRadians(-18 + i * 36)) * w / 2),
                    (float)(y + h / 2 + Math.Sin(ShapeMath.ToRadians(-18 + i * 36)) * h / 2));

            }
            return ps;
        }

    }
}
