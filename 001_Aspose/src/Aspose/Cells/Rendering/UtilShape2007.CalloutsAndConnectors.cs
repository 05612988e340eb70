/*
 * Computes the bounding rectangles a renderer needs for callouts, connectors, rotated shapes and
 * right arrows, along with the small geometry helpers they share. Adjust values are read as
 * fractions scaled by 100000, multiplied by the shape's width or height, and compared with the
 * shape box to find how far the drawing spills outside it. The connector methods build paths with
 * shape-specific generators, take the bounds of the first path, and may merge them with another
 * range through GetRectFromPoints. None of the methods keeps state between calls. SetLineTopPoints
 * writes the shape's start and end points, and ArrayListToArray removes nulls from the list it is
 * given; the other methods return new values.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Porting;
    using System;
    using System.Collections;
    using System.Drawing;

    internal partial struct UtilShape2007
    {
        /// <summary>
        /// Returns a box covering the callout body and its three-segment leader line: the shape
        /// size is grown by however far any leader point lies beyond the left/right or top/bottom
        /// edges, and then by the line weight. The origin stays at shape.X/shape.Y, so growth to
        /// the left or top only widens the box; GetAccentBorderCallout3sp is the variant that also
        /// moves the origin.
        /// </summary>
        internal static RectangleF GetAccentBorderCallout3(ShapeShape2007 shape)
        {
            float x = 0f;
            float y = 0f;
            float adj2X = 0f;
            float adj2Y = 0f;
            float adj3X = 0f;
            float adj3Y = 0f;
            float adj4X = 0f;
            float adj4Y = 0f;
            // Odd adjust indices hold X fractions and even ones hold Y fractions, so with a
            // geometry present AdjustValues needs at least eight entries.
            if (shape.Geometry != null)
            {
                x = (Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000f) * shape.Width;
                y = (Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000f) * shape.Height;
                adj2X = (Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000f) * shape.Width;
                adj2Y = (Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000f) * shape.Height;
                adj3X = (Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000f) * shape.Width;
                adj3Y = (Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000f) * shape.Height;
                adj4X = (Convert.ToSingle(shape.Geometry.AdjustValues[7]) / 100000f) * shape.Width;
                adj4Y = (Convert.ToSingle(shape.Geometry.AdjustValues[6]) / 100000f) * shape.Height;
            }
            else
            {
                // Fallback leader points used when the shape has no geometry: the first two sit
                // left of the body at 18.75% of the height, and the last two end below the body.
                x = (-0.08333f) * shape.Width;
                y = (0.1875f) * shape.Height;
                adj2X = (-0.08333f) * shape.Width;
                adj2Y = (0.1875f) * shape.Height;
                adj3X = (-0.16667f) * shape.Width;
                adj3Y = (1f) * shape.Height;
                adj4X = (-0.08918f) * shape.Width;
                adj4Y = (1.12963f) * shape.Height;
            }
            float borderWidth = 0f;
            float adjX = x;
            float adjX2 = adj2X;
            float adjX3 = adj3X;
            float adjX4 = adj4X;
            float minX = adjX3 > (adjX > adjX2 ? adjX2 : adjX) ? (adjX > adjX2 ? adjX2 : adjX) : adjX3;
            minX = adjX4 > minX ? minX : adjX4;
            float maxX = adjX3 < (adjX < adjX2 ? adjX2 : adjX) ? (adjX < adjX2 ? adjX2 : adjX) : adjX3;
            maxX = adjX4 < maxX ? maxX : adjX4;
            // A negative X lies left of the body, so its distance is added to the width.
            if (minX < 0)
            {
                borderWidth += (-minX);
            }
            // Worked example with defaults, width 100 and height 80: X values are -8.333, -8.333,
            // -16.667 and -8.918, so minX is -16.667 and borderWidth becomes 16.667, while maxX
            // stays inside and adds nothing; Y values reach 90.37, which adds 10.37 to the height.
            if (maxX > shape.Width)
            {
                borderWidth += maxX - shape.Width;
            }
            float borderHeight = 0f;
            float adjY = y;
            float adjY2 = adj2Y;
            float adjY3 = adj3Y;
            float adjY4 = adj4Y;
            float minY = adjY3 > (adjY > adjY2 ? adjY2 : adjY) ? (adjY > adjY2 ? adjY2 : adjY) : adjY3;
            minY = adjY4 > minY ? minY : adjY4;
            float maxY = adjY3 < (adjY < adjY2 ? adjY2 : adjY) ? (adjY < adjY2 ? adjY2 : adjY) : adjY3;
            maxY = adjY4 < maxY ? maxY : adjY4;
            if (minY < 0)
            {
                borderHeight += (-minY);
            }
            if (maxY > shape.Height)
            {
                borderHeight += maxY - shape.Height;
            }
            RectangleF rect = new RectangleF(shape.X, shape.Y, shape.Width + borderWidth, shape.Height + borderHeight);
            // Inflate moves each edge outward by half the line weight, so the total width and
            // height each grow by one full weight and the stroke is included.
            rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
            return rect;
        }

        /// <summary>
        /// Same leader-point computation as GetAccentBorderCallout3, but the returned box also
        /// moves its left or top edge to the most negative leader point, so the box covers points
        /// that lie left of or above the body.
        /// </summary>
        internal static RectangleF GetAccentBorderCallout3sp(ShapeShape2007 shape)
        {
            float x = 0f;
            float y = 0f;
            float adj2X = 0f;
            float adj2Y = 0f;
            float adj3X = 0f;
            float adj3Y = 0f;
            float adj4X = 0f;
            float adj4Y = 0f;
            // Origin starts at the shape position with zero size; X/Y change only for a negative
            // overhang, and width/height are set after each axis is measured.
            RectangleF result = new RectangleF(shape.X, shape.Y, 0f, 0f);
            if (shape.Geometry != null)
            {
                x = (Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000f) * shape.Width;
                y = (Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000f) * shape.Height;
                adj2X = (Convert.ToSingle(shape.Geometry.AdjustValues[3]) / 100000f) * shape.Width;
                adj2Y = (Convert.ToSingle(shape.Geometry.AdjustValues[2]) / 100000f) * shape.Height;
                adj3X = (Convert.ToSingle(shape.Geometry.AdjustValues[5]) / 100000f) * shape.Width;
                adj3Y = (Convert.ToSingle(shape.Geometry.AdjustValues[4]) / 100000f) * shape.Height;
                adj4X = (Convert.ToSingle(shape.Geometry.AdjustValues[7]) / 100000f) * shape.Width;
                adj4Y = (Convert.ToSingle(shape.Geometry.AdjustValues[6]) / 100000f) * shape.Height;
            }
            else
            {
                x = (-0.08333f) * shape.Width;
                y = (0.1875f) * shape.Height;
                adj2X = (-0.08333f) * shape.Width;
                adj2Y = (0.1875f) * shape.Height;
                adj3X = (-0.16667f) * shape.Width;
                adj3Y = (1f) * shape.Height;
                adj4X = (-0.08918f) * shape.Width;
                adj4Y = (1.12963f) * shape.Height;
            }
            float borderWidth = 0f;
            float adjX = x;
            float adjX2 = adj2X;
            float adjX3 = adj3X;
            float adjX4 = adj4X;
            float minX = adjX3 > (adjX > adjX2 ? adjX2 : adjX) ? (adjX > adjX2 ? adjX2 : adjX) : adjX3;
            minX = adjX4 > minX ? minX : adjX4;
            float maxX = adjX3 < (adjX < adjX2 ? adjX2 : adjX) ? (adjX < adjX2 ? adjX2 : adjX) : adjX3;
            maxX = adjX4 < maxX ? maxX : adjX4;
            if (minX < 0)
            {
                borderWidth += (-minX);
                // minX is relative to the shape, so adding shape.X gives the absolute left edge of
                // the leader line.
                result.X = minX + shape.X;
            }
            if (maxX > shape.Width)
            {
                borderWidth += maxX - shape.Width;
            }
            result.Width = shape.Width + borderWidth;
            float borderHeight = 0f;
            float adjY = y;
            float adjY2 = adj2Y;
            float adjY3 = adj3Y;
            float adjY4 = adj4Y;
            float minY = adjY3 > (adjY > adjY2 ? adjY2 : adjY) ? (adjY > adjY2 ? adjY2 : adjY) : adjY3;
            minY = adjY4 > minY ? minY : adjY4;
            float maxY = adjY3 < (adjY < adjY2 ? adjY2 : adjY) ? (adjY < adjY2 ? adjY2 : adjY) : adjY3;
            maxY = adjY4 < maxY ? maxY : adjY4;
            if (minY < 0)
            {
                borderHeight += (-minY);
                result.Y = minY + shape.Y;
            }
            if (maxY > shape.Height)
            {
                borderHeight += maxY - shape.Height;
            }
            result.Height = shape.Height + borderHeight;
            result.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
            return result;
        }

        /// <summary>
        /// Returns the bounds of a cloud callout including its tail: the tail offset comes from the
        /// first two adjust values (or defaults), and the box grows only when the tail reaches past
        /// the body's half-extent on an axis.
        /// </summary>
        internal static RectangleF GetCloudCallout(ShapeShape2007 shape)
        {
            float adjX = shape.Width;
            float adjY = shape.Height;
            float adjX1 = 0f;
            float adjY1 = 0f;
            float borderWidth = 0f;
            float borderHeight = 0f;
            if (shape.Geometry != null)
            {
                adjX1 = (Convert.ToSingle(shape.Geometry.AdjustValues[0]) / 100000f) * adjX;
                adjY1 = (Convert.ToSingle(shape.Geometry.AdjustValues[1]) / 100000f) * adjY;
            }
            else
            {
                adjX1 = (-0.20833f) * adjX;
                adjY1 = (0.625f) * adjY;
            }
            // The comparison with half the width treats the offset as measured from the centre;
            // the extra width/36 adds margin around the tail's end. Example: height 80 with the
            // default 0.625 gives 50, which exceeds 40, so borderHeight = 50 - 40 + 2.222 =
            // 12.222.
            if (Math.Abs(adjX1) > adjX / 2)
            {
                borderWidth = Math.Abs(adjX1) - adjX / 2 + adjX / 36;
            }
            else
            {
                borderWidth = 0;
            }
            if (Math.Abs(adjY1) > adjY / 2)
            {
                borderHeight = Math.Abs(adjY1) - adjY / 2 + adjY / 36;
            }
            else
            {
                borderHeight = 0;
            }
            float left = 0f;
            // A negative offset puts the tail left of the body, so the left edge moves by the
            // added width; a positive offset keeps shape.X and grows only to the right.
            if (0 > adjX1)
            {
                left = shape.X - borderWidth;
            }
            else
            {
                left = shape.X;
            }
            float top = 0f;
            if (0 > adjY1)
            {
                top = shape.Y - borderHeight;
            }
            else
            {
                top = shape.Y;
            }
            RectangleF rect = new RectangleF(left, top, shape.Width + borderWidth, shape.Height + borderHeight);
            rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
            return rect;
        }

        /// <summary>
        /// Returns two points at distance d/2 on either side of a point (x2, y2), across the
        /// direction of the line from (x1, y1) to (x3, y3).
        /// </summary>
        private static PointF[] GetArrowTopPoint(double x1, double y1, double x2, double y2, double d, double x3, double y3, double l)
        {
            // A line with less than one unit of vertical change counts as horizontal, so the pair
            // is placed straight above and below; this also avoids a near-zero slope whose
            // negative reciprocal is huge.
            if (Math.Abs(y3 - y1) < 1)
            {
                return new PointF[] { new PointF((float)x2, (float)(y2 - d / 2)), new PointF((float)x2, (float)(y2 + d / 2)) };
            }
            // Likewise a line with less than one unit of horizontal change counts as vertical,
            // which keeps the slope below from dividing by nearly zero.
            if (Math.Abs(x3 - x1) < 1)
            {
                return new PointF[] { new PointF((float)(x2 - d / 2), (float)y2), new PointF((float)(x2 + d / 2), (float)y2) };
            }
            // k and b describe the line; k2 is the perpendicular slope and b2 the intercept of the
            // perpendicular through (x2, y2).
            double k = (y3 - y1) / (x3 - x1);
            double b = y1 - k * x1;
            double k2 = -1 / k;
            double b2 = y2 - k2 * x2;
            double xa = 0, ya = 0, xb = 0, yb = 0;
            // With l zero, the pair is where the perpendicular through (x2, y2) meets a circle of
            // radius d/2 centred there.
            if (l == 0)
            {
                double[] ary = GetIntersectionOfLineAndCircle(k2, b2, x2, y2, d / 2);
                xa = ary[0];
                ya = ary[1];
                xb = ary[2];
                yb = ary[3];
            }
            else
            {
                // Otherwise it first finds the two points on the line at distance d/2 from (x2,
                // y2), keeps the one inside the segment's range, and builds the perpendicular pair
                // around that point instead.
                double[] ary = GetIntersectionOfLineAndCircle(k, b, x2, y2, d / 2);
                xa = ary[0];
                ya = ary[1];
                xb = ary[2];
                yb = ary[3];
                // X and Y are each checked against their own range, so x may come from one
                // intersection and y from the other.
                double x = CheckValueInRange(xa, x1, x3) ? xa : xb;
                double y = CheckValueInRange(ya, y1, y3) ? ya : yb;
                double newB = y - k2 * x;
                ary = GetIntersectionOfLineAndCircle(k2, newB, x, y, d / 2);
                xa = ary[0];
                ya = ary[1];
                xb = ary[2];
                yb = ary[3];
            }
            return new PointF[] { new PointF((float)xa, (float)ya), new PointF((float)xb, (float)yb) };
        }

        /// <summary>
        /// Inclusive range test in which the order of the two bounds does not matter; a NaN value
        /// passes, because both comparisons are false.
        /// </summary>
        internal static bool CheckValueInRange(double val, double v1, double v2)
        {
            double min = Math.Min(v1, v2);
            double max = Math.Max(v1, v2);
            if (val < min || val > max)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Solves for where y = kx + b meets the circle of radius r centred at (oa, ob):
        /// substituting the line into the circle equation gives the quadratic a·x² + bb·x + c = 0
        /// built below.
        /// </summary>
        internal static double[] GetIntersectionOfLineAndCircle(double k, double b, double oa, double ob, double r)
        {
            double a = 1 + k * k;
            double bb = 2 * k * b - 2 * oa - 2 * ob * k;
            double c = oa * oa + ob * ob + b * b - r * r - 2 * ob * b;

            // Because a is always positive, xa is the smaller root. A negative discriminant,
            // meaning the line misses the circle, makes Math.Sqrt return NaN, so all four results
            // become NaN. Example: k = 0, b = 0, centre (0, 0), r = 1 gives x = -1 and 1.
            double xa = (-bb - Math.Sqrt(bb * bb - 4 * a * c)) / (2 * a);
            double xb = (-bb + Math.Sqrt(bb * bb - 4 * a * c)) / (2 * a);
            double ya = k * xa + b;
            double yb = k * xb + b;
            return new double[] { xa, ya, xb, yb };
        }

        /// <summary>
        /// Returns the axis-aligned box around the points, keeping the exact left/top but rounding
        /// width and height up to whole units, with each at least 1.
        /// </summary>
        internal static RectangleF GetRectFromPoints(PointF[] points)
        {
            float l = 0;
            float r = 0;
            float t = 0;
            float b = 0;

            // An empty array leaves every bound at 0, which gives a 1×1 box at the origin.
            if (points.Length > 0)
            {
                l = points[0].X;
                r = points[0].X;
                t = points[0].Y;
                b = points[0].Y;
            }
            for (int i = 1; i < points.Length; i++)
            {
                PointF point = points[i];
                if (point.X < l)
                {
                    l = point.X;
                }
                if (point.X > r)
                {
                    r = point.X;
                }
                if (point.Y < t)
                {
                    t = point.Y;
                }
                if (point.Y > b)
                {
                    b = point.Y;
                }
            }
            float x = l;
            float y = t;
            // Subtracting 0.00001 before the ceiling keeps an exact span from rounding up because
            // of float noise: a span of 10 stays 10, while 10.3 becomes 11.
            float width = (float)Math.Ceiling(r - x - 0.00001);
            // A zero span gives Math.Ceiling(-0.00001), which is -0 and equals 0f, so degenerate
            // boxes get a minimal size of 1.
            if (width == 0f)
            {
                width = 1f;
            }
            float height = (float)Math.Ceiling(b - y - 0.00001);
            if (height == 0f)
            {
                height = 1f;
            }
            return new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// Copies the list's PointF entries into an array after removing null entries from the list
        /// passed in, which changes the caller's list.
        /// </summary>
        internal static PointF[] ArrayListToArray(ArrayList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null)
                {
                    list.RemoveAt(i);
                    // Stepping i back re-checks the element that shifted into the removed slot, so
                    // consecutive nulls are all removed.
                    i--;
                }
            }
            PointF[] ret = new PointF[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                // Unboxing with a cast throws InvalidCastException for any remaining element that
                // is not a PointF.
                ret[i] = (PointF)list[i];
            }
            return ret;
        }

        /// <summary>
        /// Sets the shape's StartPoint and EndPoint at opposite corners of ActualRect, pulled
        /// inward by half the line weight or by the arrowhead length when that end has a head; with
        /// no visible line both points are left unchanged.
        /// </summary>
        internal static void SetLineTopPoints(ShapeShape2007 shape)
        {
            ShapeLineFormat lineFormat = shape.Line;
            if (!lineFormat.IsNoLine)
            {
                float ls = (float)lineFormat.Weight;
                // lineAngle is the angle of the rectangle's diagonal; x1 and y1 split half the
                // line weight by its sine and cosine. A zero-size rectangle makes these values
                // NaN.
                double lineAngle = Math.Atan(shape.ActualRect.Height / shape.ActualRect.Width);
                double xyDst = Math.Sqrt(Math.Pow(shape.ActualRect.Width, 2) + Math.Pow(shape.ActualRect.Height, 2));
                double x1 = ls / 2f * Math.Sin(lineAngle);
                double y1 = ls / 2f * Math.Cos(lineAngle);

                double x, y;
                double headHeightWidth = 0;
                // Head length for the start: the same as the weight for arrow, stealth, open and
                // diamond heads, and √2 times the weight for oval; other styles add none.
                switch (lineFormat.BeginheadStyle)
                {
                    case ArrowheadStyleType.Arrow:
                    case ArrowheadStyleType.ArrowStealth:
                    case ArrowheadStyleType.ArrowOpen:
                        headHeightWidth = ls;
                        break;
                    case ArrowheadStyleType.ArrowOval:
                        headHeightWidth = Math.Sqrt(2) * ls;
                        break;
                    case ArrowheadStyleType.ArrowDiamond:
                        headHeightWidth = ls;
                        break;
                    default:
                        break;
                }
                // Scaling by width/diagonal and height/diagonal moves the head length along the
                // diagonal. Example: a 30×40 rectangle with weight 2 gives a diagonal of 50,
                // arrowWidth 1.2 and arrowHeight 1.6, with x1 = 0.8 and y1 = 0.6.
                double arrowWidth = shape.ActualRect.Width * headHeightWidth / xyDst;
                double arrowHeight = shape.ActualRect.Height * headHeightWidth / xyDst;
                double tempx;
                // LineDrawType picks the start corner: types 1 and 2 start at the left and 1 and 4
                // at the top, so 1 is top-left, 2 bottom-left, 3 bottom-right and 4 top-right.
                if (shape.LineDrawType == 1 || shape.LineDrawType == 2)
                {
                    x = shape.ActualRect.X + x1;
                    tempx = shape.ActualRect.X + arrowWidth;
                }
                else
                {
                    x = shape.ActualRect.Right - x1;
                    tempx = shape.ActualRect.Right - arrowWidth;
                }
                double tempy;
                if (shape.LineDrawType == 1 || shape.LineDrawType == 4)
                {
                    y = shape.ActualRect.Y + y1;
                    tempy = shape.ActualRect.Y + arrowHeight;
                }
                else
                {
                    y = shape.ActualRect.Bottom - y1;
                    tempy = shape.ActualRect.Bottom - arrowHeight;
                }
                // Without a start head the line ends at the weight-offset point; with one it is
                // pulled in along the diagonal so the head drawn there is not cut off.
                if (lineFormat.BeginheadStyle == ArrowheadStyleType.None)
                {
                    shape.StartPoint = new PointF((float)x, (float)y);
                }
                else
                {
                    shape.StartPoint = new PointF((float)tempx, (float)tempy);
                }

                // The end uses the mirrored corner tests, so each draw type ends at the corner
                // opposite its start; the 30×40 example with an arrow end for type 1 gives (28.8,
                // 38.4).
                headHeightWidth = 0;
                switch (lineFormat.EndheadStyle)
                {
                    case ArrowheadStyleType.Arrow:
                    case ArrowheadStyleType.ArrowStealth:
                    case ArrowheadStyleType.ArrowOpen:
                        headHeightWidth = ls;
                        break;
                    case ArrowheadStyleType.ArrowOval:
                        headHeightWidth = Math.Sqrt(2) * ls;
                        break;
                    case ArrowheadStyleType.ArrowDiamond:
                        headHeightWidth = ls;
                        break;
                    default:
                        break;
                }
                arrowWidth = shape.ActualRect.Width * headHeightWidth / xyDst;
                arrowHeight = shape.ActualRect.Height * headHeightWidth / xyDst;
                // tempx and tempy are reused here for the end-head position; their start values
                // were already stored in StartPoint.
                double tempx2;
                if (shape.LineDrawType == 3 || shape.LineDrawType == 4)
                {
                    tempx2 = shape.ActualRect.X + x1;
                    tempx = shape.ActualRect.X + arrowWidth;
                }
                else
                {
                    tempx2 = shape.ActualRect.Right - x1;
                    tempx = shape.ActualRect.Right - arrowWidth;
                }
                double tempy2;
                if (shape.LineDrawType == 3 || shape.LineDrawType == 2)
                {
                    tempy2 = shape.ActualRect.Y + y1;
                    tempy = shape.ActualRect.Y + arrowHeight;
                }
                else
                {
                    tempy2 = shape.ActualRect.Bottom - y1;
                    tempy = shape.ActualRect.Bottom - arrowHeight;
                }
                if (lineFormat.EndheadStyle == ArrowheadStyleType.None)
                {
                    shape.EndPoint = new PointF((float)tempx2, (float)tempy2);
                }
                else
                {
                    shape.EndPoint = new PointF((float)tempx, (float)tempy);
                }
            }
        }

        /// <summary>
        /// Bounds of a two-segment bent connector: a box at the shape position with the original
        /// size is passed to the generator, and the bounds of its first path are returned without
        /// adding line weight. The generator must return at least one path.
        /// </summary>
        internal static RectangleF GetBentConnector2(ShapeShape2007 _shape)
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeBentConnector2Shape2007.GenerateGraphs(_shape, rect);
            int len = paths.Length;
            RectangleF bendRect = PalDrawingUtil.GetGraphicsPathBounds(paths[0]);
            return bendRect;
        }

        /// <summary>
        /// Elbow connector bounds, computed the same way as GetBentConnector2.
        /// </summary>
        internal static RectangleF GetElbowConnector(ShapeShape2007 _shape)
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            // A zero original width is replaced by the width taken from the source shape's client
            // anchor, so the generator gets a non-zero width.
            if (width == 0)
            {
                width = (float)GetShapeWidthOrHeightFromClientAnchor(_shape.SourceShape, true);
            }
            RectangleF rect = new RectangleF(x, y, width, height);
            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeElbowConnectorShape2007.GenerateGraphs(_shape, rect);
            int len = paths.Length;
            RectangleF bendRect = PalDrawingUtil.GetGraphicsPathBounds(paths[0]);
            return bendRect;
        }

        /// <summary>
        /// Bounds of a five-segment bent connector, computed the same way as GetBentConnector2.
        /// </summary>
        internal static RectangleF GetBentConnector5(ShapeShape2007 _shape)
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeBentConnector5Shape2007.GenerateGraphs(_shape, rect);
            int len = paths.Length;
            RectangleF bendRect = PalDrawingUtil.GetGraphicsPathBounds(paths[0]);
            return bendRect;
        }

        /// <summary>
        /// Bounds of a curved connector: the generated path bounds, grown by the line weight, are
        /// merged with GetLineActualRange and rounded through GetRectFromPoints.
        /// </summary>
        internal static RectangleF GetCurvedConnector(ShapeShape2007 shape)
        {
            System.Drawing.Drawing2D.GraphicsPath[] paths = null;
            RectangleF originalRect = new RectangleF(shape.OriginalRect.X, shape.OriginalRect.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
            // Unlike the bent connectors, the generators here receive OriginalRect including its
            // own X/Y. CurvedConnector5 and any other type produce no paths.
            switch (shape.AutoShapeType)
            {
                case (AutoShapeType.CurvedConnector):
                    paths = ShapeCurvedConnectorShape2007.GenerateGraphs(shape, originalRect);
                    break;
                case (AutoShapeType.CurvedConnector2):
                    paths = ShapeCurvedConnector2Shape2007.GenerateGraphs(shape, originalRect);
                    break;
                case (AutoShapeType.CurvedConnector4):
                    paths = ShapeCurvedConnector4Shape2007.GenerateGraphs(shape, originalRect);
                    break;
                case AutoShapeType.CurvedConnector5:
                    break;
                default:
                    break;
            }
            RectangleF rect;
            // Without paths the original rectangle is used, so an unsupported type still yields a
            // box.
            if (paths != null && paths.Length > 0)
            {
                rect = PalDrawingUtil.GetGraphicsPathBounds(paths[0]);
            }
            else
            {
                rect = new RectangleF(shape.OriginalRect.X, shape.OriginalRect.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);
            }
            rect.Inflate(shape.Line.Weight / 2, shape.Line.Weight / 2);
            RectangleF actualrect = GetLineActualRange(shape);

            PointF[] point = new PointF[8];
            point[0] = new PointF(rect.Left, rect.Top);
            point[1] = new PointF(rect.Right, rect.Top);
            point[2] = new PointF(rect.Left, rect.Bottom);
            point[3] = new PointF(rect.Right, rect.Bottom);
            // For a CurvedConnector taller than wide whose source shape is under one unit wide,
            // the actual-range corners are replaced by copies of a path corner, so only the path
            // bounds count.
            if ((shape.AutoShapeType == AutoShapeType.CurvedConnector) && ((shape.Width < shape.Height) && (shape.SourceShape.Width < 1)))
            {
                point[4] = point[3];
                point[5] = point[3];
                point[6] = point[3];
                point[7] = point[3];
            }
            else
            {
                point[4] = new PointF(actualrect.Left, actualrect.Top);
                point[5] = new PointF(actualrect.Right, actualrect.Top);
                point[6] = new PointF(actualrect.Left, actualrect.Bottom);
                point[7] = new PointF(actualrect.Right, actualrect.Bottom);
            }
            // Combining the eight corners gives the union of both boxes, with width and height
            // rounded up.
            RectangleF retRect = GetRectFromPoints(point);
            return retRect;
        }

        /// <summary>
        /// True only for the elbow connector and the four curved connector types; bent connectors
        /// return false.
        /// </summary>
        private static bool IsConnectorLines(BaseShapeDrawing shape)
        {
            switch (shape.AutoShapeType)
            {
                case AutoShapeType.ElbowConnector:
                case AutoShapeType.CurvedConnector:
                case AutoShapeType.CurvedConnector2:
                case AutoShapeType.CurvedConnector4:
                case AutoShapeType.CurvedConnector5:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Bounds of a four-segment bent connector: path bounds from the shape position and
        /// original size, grown by the line weight and merged with the range returned for that path
        /// box.
        /// </summary>
        internal static RectangleF GetbentConnector4(BaseShapeDrawing _shape)
        {
            float x = _shape.X;
            float y = _shape.Y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            System.Drawing.Drawing2D.GraphicsPath[] paths = ShapeBentConnector4Shape2007.GenerateGraphs(_shape, rect);
            RectangleF bendRect = PalDrawingUtil.GetGraphicsPathBounds(paths[0]);
            bendRect.Inflate(_shape.Line.Weight / 2, _shape.Line.Weight / 2);

            // The range is computed from the already inflated path box, so the line weight is
            // included before the merge.
            RectangleF actualrect = GetLineActualRangeOfBentConnector4(_shape, bendRect);
            PointF[] point = new PointF[8];
            point[0] = new PointF(bendRect.Left, bendRect.Top);
            point[1] = new PointF(bendRect.Right, bendRect.Top);
            point[2] = new PointF(bendRect.Left, bendRect.Bottom);
            point[3] = new PointF(bendRect.Right, bendRect.Bottom);
            point[4] = new PointF(actualrect.Left, actualrect.Top);
            point[5] = new PointF(actualrect.Right, actualrect.Top);
            point[6] = new PointF(actualrect.Left, actualrect.Bottom);
            point[7] = new PointF(actualrect.Right, actualrect.Bottom);
            RectangleF retRect = GetRectFromPoints(point);
            return retRect;
        }

        /// <summary>
        /// Returns, at the origin, the width and height of the axis-aligned box around the shape's
        /// original rectangle after rotation by the given degrees.
        /// </summary>
        internal static RectangleF GetShapeRotationSize(ShapeShape2007 _shape)
        {
            RectangleF r = _shape.OriginalRect;
            float rotation = _shape.Rotation;
            double w = r.Width;
            double h = r.Height;
            double diagonal = Math.Sqrt(w * w + h * h);
            double init = ShapeMath.ToDegrees(Math.Atan((double)r.Height / r.Width));
            double dis = Math.Sqrt(w / 2 *
                (w / 2) + h / 2 * (h / 2));
            // outerAngle and the true-y value are intermediate; after the steps below the diagonal
            // angle init cancels out, although a rectangle that is zero in both directions still
            // makes it NaN and spoils the result.
            double outerAngle = init + rotation;
            double y = dis * Math.Sin(ShapeMath.ToRadians(outerAngle));//true y

            // maxY is the top of the rotation's 90-degree quadrant; anything above 270, including
            // values past 360, falls into the last branch.
            double maxY;
            if (rotation <= 90)
            {
                maxY = 90;
            }
            else if (rotation > 90 && rotation <= 180)
            {
                maxY = 180;
            }
            else if (rotation > 180 && rotation <= 270)
            {
                maxY = 270;
            }
            else
            {
                maxY = 360;//(rotation <= 360)
            }
            double innerAngle = maxY - outerAngle;
            // Working through the algebra, cosAngle = rotation + 90 - maxY, so the rotation is
            // brought into the range (0, 90] of its quadrant; a negative rotation stays negative
            // and shrinks the result.
            double cosAngle = 90 - init - innerAngle;
            double dw, dh;
            // In the second and fourth quadrants the sides are swapped, because a rotation past 90
            // degrees turns the width into the vertical extent.
            if (rotation <= 90)
            {
                dw = w;
                dh = h;
            }
            else if (rotation > 90 && rotation <= 180)
            {
                dw = h;
                dh = w;
            }
            else if (rotation > 180 && rotation <= 270)
            {
                dw = w;
                dh = h;
            }
            else//(rotation <= 360)
            {
                dw = h;
                dh = w;
            }
            // With θ = cosAngle, the height is w·sinθ + h·cosθ and the width is w·cosθ + h·sinθ.
            // Example: 40×20 at 30 degrees gives a width of 44.64 and a height of 37.32; at 0
            // degrees it stays 40×20.
            double kx = dw * Math.Sin(ShapeMath.ToRadians(cosAngle));
            double ky = dh * Math.Cos(ShapeMath.ToRadians(cosAngle));

            double x1 = kx + ky;//true height
            double ssin = dw * Math.Cos(ShapeMath.ToRadians(cosAngle));
            double cos = dh * Math.Sin(ShapeMath.ToRadians(cosAngle));

            double y1 = ssin + cos;//true width

            RectangleF f = new RectangleF(0, 0, (float)y1, (float)x1);
            return f;
        }

        /// <summary>
        /// Builds the outline of a right-arrow shape inside rectangle, then returns the bounds of
        /// those points after rotation about the rectangle's centre.
        /// </summary>
        internal static RectangleF GetRightArrowRotationRect(RectangleF rectangle, ShapeGeometry geometry, int lineDrawType, int rotation)
        {
            float divisor = 100000;
            float lefty = 1;
            float igap = 1;
            ArrayList pointList = new ArrayList();
            // length is the aspect ratio, forced to 1 for tall shapes, so the head length below
            // scales with the height for wide shapes and with the width otherwise. A geometry with
            // adjust values needs at least two entries.
            float length = rectangle.Width / rectangle.Height;
            if (geometry != null)
            {
                if (geometry.AdjustValues.Count > 0)
                {
                    lefty = rectangle.Height * (float)Convert.ToSingle(geometry.AdjustValues[0]) / divisor;
                    if (rectangle.Width < (rectangle.Height))
                    {
                        length = 1;
                    }
                    // lefty is the shaft thickness and igap the X offset where the head starts.
                    // Example with defaults and a 200×100 box: length 2, lefty 50, and igap 200 ×
                    // (1 - 0.25) = 150, so the head spans the last 50 units.
                    igap = rectangle.Width * ((1 - (float)Convert.ToSingle(geometry.AdjustValues[1]) / (divisor * length)));
                }
                else
                {
                    lefty = rectangle.Height * (50000 / divisor);
                    if (rectangle.Width < (rectangle.Height))
                    {
                        length = 1;
                    }
                    igap = rectangle.Width * ((1 - (float)50000 / (divisor * length)));
                }
            }
            else
            {
                lefty = rectangle.Height * (50000 / divisor);
                if (rectangle.Width < (rectangle.Height))
                {
                    length = 1;
                }
                igap = rectangle.Width * ((1 - (float)50000 / (divisor * length)));
            }
            // With no shaft thickness and no head length the outline collapses to a left-midpoint
            // spike against the right edge; with no shaft and a head filling the whole width, the
            // next branch gives a triangle.
            if (lefty <= 0 && igap == rectangle.Width)
            {
                pointList.Add(new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y));
                pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Y));
                pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y));
                pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y));
            }
            else if (lefty <= 0 && igap <= 0)
            {
                pointList.Add(new PointF(rectangle.X, rectangle.Y));
                pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y));
                pointList.Add(new PointF(rectangle.X, rectangle.Height + rectangle.Y));
            }
            else
            {
                // Draw types 1 and 2 give the same outline, with the head on the right; 3 and 4
                // mirror it so the head is on the left, ending at width - igap.
                switch (lineDrawType)
                {
                    case 1:
                        pointList.Add(new PointF(rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Height + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        break;
                    case 2:
                        pointList.Add(new PointF(rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Height + rectangle.Y));
                        pointList.Add(new PointF(igap + rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        break;
                    case 3:
                        pointList.Add(new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - lefty) / 2 + lefty + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Height + rectangle.Y));
                        break;
                    case 4:
                        pointList.Add(new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width + rectangle.X, (rectangle.Height - lefty) / 2 + lefty + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Height - (rectangle.Height - lefty) / 2 + rectangle.Y));
                        pointList.Add(new PointF(rectangle.Width - igap + rectangle.X, rectangle.Height + rectangle.Y));
                        break;
                    // Any other draw type adds no points, so an empty array is passed to the
                    // rotation step.
                    default:
                        break;
                }
            }
            // The UtilShape2003 helpers are used here for the array conversion and for computing
            // the rotated bounds.
            PointF[] points = UtilShape2003.ArrayListToArray(pointList);
            PointF center = new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
            return UtilShape2003.GetRotationRectFromOriginPathPoints(points, center, rotation);
        }
    }
}
