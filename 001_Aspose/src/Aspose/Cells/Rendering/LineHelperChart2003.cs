/*
 * Draws chart lines and tests whether points lie inside rectangles for the 2003-style chart
 * renderer. GetLinePen turns a LineRender's color, width and dash style into a GarmenixPen. The
 * RenderLine overloads draw with that pen only when the line is visible and dispose it after the
 * single DrawLine call. The Point and integer Rectangle overloads convert their arguments to float
 * types and forward, so the drawing and containment logic each live in one place.
 */
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal struct LineHelperChart2003
    {
        /// <summary>
        /// An invisible line draws nothing. A new pen is built on every call and disposed by the
        /// using block, so callers do no cleanup.
        /// </summary>
        public static void RenderLine(AbstractGraphics g,
            float x1, float y1, float x2, float y2, LineRender line)
        {
            if (line.IsVisible)
            {
                using (var linePen = GetLinePen(line))
                {
                    g.DrawLine(linePen, x1, y1, x2, y2);
                }
            }
        }

        public static void RenderLine(AbstractGraphics g,
            PointF pt1, PointF pt2, LineRender line)
        {
            RenderLine(g, pt1.X, pt1.Y, pt2.X, pt2.Y, line);
        }

        /// <summary>
        /// The bounds are inclusive: a point exactly on the Right or Bottom edge counts as inside
        /// and gives false. Only a coordinate strictly beyond an edge returns true.
        /// </summary>
        public static bool IsNotInRectangle(PointF point, RectangleF rect)
        {
            if (point.X < rect.X || point.X > rect.Right
                || point.Y < rect.Y || point.Y > rect.Bottom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new pen that the caller owns and must dispose, as RenderLine does. The width
        /// comes from LineStyle.Width, but the sub-1pt dash case reads WeightPt. Any dash style not
        /// matched below gets a solid pen.
        /// </summary>
        public static Aspose.Cells.Internal.Rendering.GarmenixPen GetLinePen(LineRender line)
        {
            float lw = (float)line.LineStyle.Width;
            double weightPt = line.LineStyle.WeightPt;
            Aspose.Cells.Internal.Rendering.GarmenixPen res =
                new Aspose.Cells.Internal.Rendering.GarmenixPen(line.Color, lw);

            if (line.LineStyle.DashStyle == LineDashStyleTypeChart.Solid)
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.Dash)
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

                // The pattern is {on + 1, on}. For example, WeightPt 0.25 gives on = 1, which is
                // below 1.1 and so is bumped to 2, giving {3, 2}. WeightPt 0.75 gives on = 3 and
                // the pattern {4, 3}.
                if (weightPt > 0 && weightPt < 1)
                {
                    // 如果weight小于1pt，则按照0.25pt一个单位逆推
                    double on = line.LineStyle.WeightPt / 0.25;
                    if (on < 1.1f)
                    {
                        on++;
                    }
                    res.DashPattern = new float[] { (float)((on + 1) * 2 / 2), (float)(on * 2 / 2) };
                }
                else
                {
                    // Zero or negative WeightPt, and weights of 1pt or more, land here and pick
                    // one of two fixed patterns by pen width alone.
                    if (lw < 2)
                    {
                        res.DashPattern = new float[] { 19, 5 };
                    }
                    else
                    {
                        res.DashPattern = new float[] { 7, 4 };
                    }
                }
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.Dot)
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

                if (lw < 2)
                {
                    // The dot pattern scales with the width only for PDF output with a width below
                    // 1.25; for example, lw 1 gives {3, 1.2}. Other thin lines use the fixed {3,
                    // 1}.
                    if (line.Chart.IsCallByPdf && lw < 1.25f)
                    {
                        res.DashPattern = new float[] { 3 * lw, 1.2f * lw };
                    }
                    else
                    {
                        res.DashPattern = new float[] { 3, 1 };
                    }
                }
                else
                {
                    res.DashPattern = new float[] { 2, 4 };
                }
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.DashDot)
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

                if (lw < 2)
                {
                    res.DashPattern = new float[] { 9, 6, 3, 6 };
                }
                else
                {
                    res.DashPattern = new float[] { 7, 4, 2, 4 };
                }
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.DashDotDot)
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

                if (lw < 2)
                {
                    res.DashPattern = new float[] { 9, 3, 3, 3, 3, 3 };
                }
                else
                {
                    res.DashPattern = new float[] { 7, 4, 2, 4, 2, 4 };
                }
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.DarkGray)
            {
                // The three gray styles discard the colored pen and build one of the same width
                // from a black-on-white hatch brush (Percent70 here, Percent50 and Percent25
                // below), so line.Color does not apply to them. The brush is disposed once the pen
                // holding it has been built.
                System.Drawing.Color foreColor = System.Drawing.Color.Black;
                System.Drawing.Color backColor = System.Drawing.Color.White;
                System.Drawing.Brush brush = new Cells.Internal.Rendering.GarmenixHatchBrush(
                    System.Drawing.Drawing2D.HatchStyle.Percent70, foreColor, backColor);
                res.Dispose();
                res = new Cells.Internal.Rendering.GarmenixPen(brush, lw);
                brush.Dispose();
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.MediumGray)
            {
                System.Drawing.Color foreColor = System.Drawing.Color.Black;
                System.Drawing.Color backColor = System.Drawing.Color.White;
                System.Drawing.Brush brush = new Cells.Internal.Rendering.GarmenixHatchBrush(
                    System.Drawing.Drawing2D.HatchStyle.Percent50, foreColor, backColor);
                res.Dispose();
                res = new Cells.Internal.Rendering.GarmenixPen(brush, lw);
                brush.Dispose();
            }
            else if (line.LineStyle.DashStyle == LineDashStyleTypeChart.LightGray)
            {
                System.Drawing.Color foreColor = System.Drawing.Color.Black;
                System.Drawing.Color backColor = System.Drawing.Color.White;
                System.Drawing.Brush brush = new Cells.Internal.Rendering.GarmenixHatchBrush(
                    System.Drawing.Drawing2D.HatchStyle.Percent25, foreColor, backColor);
                res.Dispose();
                res = new Cells.Internal.Rendering.GarmenixPen(brush, lw);
                brush.Dispose();
            }
            else
            {
                res.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }
            return res;
        }

        /// <summary>
        /// The integer overloads share the float versions' drawing and inclusive-bounds rules.
        /// </summary>
        public static void RenderLine(AbstractGraphics g,
            Point pt1, Point pt2, LineRender line)
        {
            PointF pointF1 = new PointF(pt1.X, pt1.Y);
            PointF pointF2 = new PointF(pt2.X, pt2.Y);
            RenderLine(g, pointF1, pointF2, line);
        }

        public static bool IsNotInRectangle(Point point, Rectangle rect)
        {
            PointF pointF = new PointF(point.X, point.Y);
            RectangleF rectF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            return IsNotInRectangle(pointF, rectF);
        }

        public static bool IsNotInRectangle(PointF pointF, Rectangle rect)
        {
            RectangleF rectF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            return IsNotInRectangle(pointF, rectF);
        }

        public static bool IsNotInRectangle(Point point, RectangleF rectF)
        {
            PointF pointF = new PointF(point.X, point.Y);
            return IsNotInRectangle(pointF, rectF);
        }
    }
}
