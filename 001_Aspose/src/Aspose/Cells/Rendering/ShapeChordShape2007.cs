/*
 * Renders a chord: an elliptical arc between two angles, closed by the straight line joining its
 * ends, with text fitted inside the ellipse. GetConnectionPoints computes the arc's end points on
 * the ellipse and the chord's midpoint.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeChordShape2007 : BaseShape
    {

        internal ShapeChordShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            :base(g,x,y,shape){}





        /// <summary>
        /// The ellipse sits at the renderer offset, taking only the rectangle's size. Without
        /// geometry or two adjust values the angles default to 38 and 270.
        /// </summary>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = _offsetX;
            float y = _offsetY;
            float width = rectangle.Width;
            float height = rectangle.Height;
            GraphicsPath graphicsPath = new GraphicsPath();
            float angleStart = 0;
            float sweepAngle = 0;

            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Scaled by 1/60000 into the degrees AddArc takes. The second value is the end
                    // angle, not a sweep.
                    angleStart = Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / 60000;
                    sweepAngle = Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / 60000;

                }
                else
                {
                    angleStart = 38;
                    sweepAngle = 270;
                }

            }
            else
            {
                angleStart = 38;
                sweepAngle = 270;
            }

            {
                // The sweep is end minus start, moved forward by 360 when negative. The defaults 38
                // to 270 give 232 degrees. CloseFigure adds the chord line.
                float sweep = sweepAngle - angleStart;
                if (sweep < 0)
                {
                    sweep += 360;
                }
                graphicsPath.AddArc(x, y, width, height, angleStart, sweep);

                graphicsPath.CloseFigure();


                return graphicsPath;
            }
        }

        /// <summary>
        /// Shrinks the base text rectangle to the inner rectangle of the ellipse inscribed in it.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            rectText = base.TextRect(rectText);

            rectText = ShapeHelperShape2007.GetInnerRectOfEllipse(rectText);
            return rectText;
        }

        /// <summary>
        /// Returns the start point, end point and chord midpoint. The angles come from the original
        /// adjust values, scaled by 1/60000 and wrapped into 0 to 360, so -90 becomes 270.
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float x = r.X;
            float y = r.Y;
            float xmid = x + width / 2f;
            float ymid = y + height / 2f;

            float angleStart = 38, sweepAngle = 270;
            if (geometry != null)
            {
                if (geometry.ShapeAdjustValues.Count > 1)
                {
                    angleStart = (float)geometry.ShapeAdjustValues[0].OriginalValue / 60000f;
                    sweepAngle = (float)geometry.ShapeAdjustValues[1].OriginalValue / 60000f;
                    angleStart %= 360;
                    sweepAngle %= 360;
                    if (angleStart < 0)
                    {
                        angleStart += 360;
                    }
                    if (sweepAngle < 0)
                    {
                        sweepAngle += 360;
                    }
                }
            }

            PointF[] poins = new PointF[3];
            float start = (float)ShapeMath.ToRadians(angleStart);
            float sweep = (float)ShapeMath.ToRadians(sweepAngle);

            float galroza = width * width / 4;
            float bry = height * height / 4;
            // x1 is the horizontal distance from the centre to where a ray at the angle meets the
            // ellipse with semi-axes w/2 and h/2, solving x^2/a^2 + (x tan t)^2/b^2 = 1. For a 2
            // by 2 circle at 45 degrees, x1 = sqrt(1/2) = 0.707.
            float x1 = (float)Math.Sqrt(galroza * bry / (bry + galroza * (float)Math.Pow(Math.Tan(start), 2)));

            // The x sign follows the cosine, and y lies below the centre for angles under 180,
            // since screen y grows downward.
            poins[0] = new PointF(xmid + (Math.Cos(start) > 0 ? 1 : -1) * x1,
                ymid + (angleStart < 180 ? 1 : -1) * x1 * (float)Math.Abs(Math.Tan(start)));


            x1 = (float)Math.Sqrt(galroza * bry / (bry + galroza * (float)Math.Pow(Math.Tan(sweep), 2)));


            poins[1] = new PointF(xmid + (Math.Cos(sweep) > 0 ? 1 : -1) * x1,
                ymid + (sweepAngle < 180 ? 1 : -1) * x1 * (float)Math.Abs(Math.Tan(sweep)));

            poins[2] = new PointF(poins[1].X + (poins[0].X - poins[1].X) / 2, poins[1].Y + (poins[0].Y - poins[1].Y) / 2);
            return poins;
        }
    }

}
