/*
 * Builds a twenty-four-pointed star outline from point vertices on an ellipse that fills the
 * rectangle and notch vertices on a smaller ellipse sized from the first adjust value. Only the
 * outline is defined here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.Rendering
{
    // Represents a ShapePointStar24_2007 
    internal class ShapePointStar24Shape2007 : BaseShape
    {
        internal ShapePointStar24Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) 
            : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;

            // Both branches use the height, so adj1 = height * adjust / Proportion, with 38542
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
                        adj1 = (min* 38542 / Proportion);
                    }
                    else
                    {
                        float max = Math.Max(width, height);
                        adj1 = (max* 38542 / Proportion);
                    }
                }
            }
            else
            {
                if(width > height)
                {
                    float min = Math.Min(width, height);
                    adj1 = (min* 38542 / Proportion);
                }
                else
                {
                    float max = Math.Max(width, height);
                    adj1 = (max* 38542 / Proportion);
                }
            }

            // adj3 reduces to 2 * adj1, the inner ellipse's height, and adj4 scales it by width /
            // height. Height 100 with adj1 = 40 gives adj3 = 80.
            float adj2 = rectangle.Height / 2 - adj1;
            float adj3 = height - 2 * adj2;
            float adj4 = adj3 * width / height;

            GraphicsPath path = new GraphicsPath();
            PointF[] ps = new PointF[3];
            for (int i = 0; i < 24; i++)
            {
                // Points sit at 15i degrees and notches at 7.5 + 15i. The y term is negated so
                // angles run counterclockwise on screen, and coordinates are cut to whole numbers.
                // The twenty-fourth step returns to the 0° point and closes the outline.
                ps[0] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(i * 15)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(i * 15)) * height / 2));
                ps[2] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians((i + 1) * 15)) * width / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians((i + 1) * 15)) * height / 2));

                ps[1] = new PointF((float)(int)(x + width / 2 + Math.Cos(ShapeMath.ToRadians(7.5 + i * 15)) * adj4 / 2),
                    (float)(int)(y + height / 2 + -Math.Sin(ShapeMath.ToRadians(7.5 + i * 15)) * adj3 / 2));

                path.AddLine(ps[0], ps[1]);
                path.AddLine(ps[1], ps[2]);
            }
            return path;
        }
    }
}
