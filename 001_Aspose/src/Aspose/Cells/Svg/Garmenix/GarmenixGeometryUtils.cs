/*
 * Converts an SVG elliptical arc into cubic Bezier segments on a GarmenixPathFigure; the arc is
 * given by its end points, radii, rotation and the large-arc and clockwise flags. It also lays out
 * the control points of a whole ellipse and scales a rectangle by resolution over 96. The private
 * ArcToBezier maps the arc onto a unit circle, where GetArcAngle splits it into equal pieces and
 * GetBezierDistance sizes the control arms, and a matrix maps the points back. Degenerate arcs are
 * reported by a flag and drawn as a point or a straight line.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Svg.Model;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
    internal class GarmenixGeometryUtils
    {
        private const float Fuzz = 0.000001f;

        /// <summary>
        /// Both points lie on the unit circle around the arc's centre, so their dot and cross
        /// products are the cosine and sine of the angle between them. A small arc of 90° or less
        /// is one piece, and these values come back unchanged. Otherwise the angle is made positive
        /// for clockwise and negative otherwise, then split into 2, 3 or 4 equal pieces so that
        /// none exceeds 90°. Example: 120° in the sweep direction gives two pieces of 60°.
        /// </summary>
        private static void GetArcAngle(System.Drawing.PointF startPoint, System.Drawing.PointF endPoint, bool isLargeArc, bool isClockwise, out float cosArcAngle, out float sinArcAngle, out int pieces)
        {
            cosArcAngle = startPoint.X * endPoint.X + startPoint.Y * endPoint.Y;
            sinArcAngle = startPoint.X * endPoint.Y - startPoint.Y * endPoint.X;
            if (cosArcAngle >= 0)
            {
                if (isLargeArc)
                {
                    pieces = 4;
                }
                else
                {
                    pieces = 1;
                    return;
                }
            }
            else
            {
                pieces = isLargeArc ? 3 : 2;
            }

            float arcAngle = (float)Math.Atan2(sinArcAngle, cosArcAngle);
            if (isClockwise)
            {
                if (arcAngle < 0)
                {
                    arcAngle += (float)(2 * Math.PI);
                }
            }
            else
            {
                if (arcAngle > 0)
                {
                    arcAngle -= (float)(2 * Math.PI);
                }
            }

            arcAngle /= pieces;
            cosArcAngle = (float)Math.Cos(arcAngle);
            sinArcAngle = (float)Math.Sin(arcAngle);
            return;
        }


        /// <summary>
        /// With radius 1, for a piece of angle θ, xyr is cos²(θ/2) and the next value is sin²(θ/2).
        /// The result is the control-arm length 4(1 − cos(θ/2)) / (3 sin(θ/2)). For a 90° piece
        /// (dot 0), both roots are 0.7071 and the result is about 0.5523. A zero-angle piece or a
        /// negligible arm gives 0.
        /// </summary>
        private static float GetBezierDistance(float dot, float radius)
        {
            float r2 = radius * radius;
            float value = 0;
            float xyr = (r2 + dot) / 2;
            if (xyr < 0)
            {
                return value;
            }

            float cosArcAngle = r2 - xyr;
            if (cosArcAngle <= 0)
            {
                return value;
            }

            cosArcAngle = (float)Math.Sqrt(cosArcAngle);
            xyr = (float)Math.Sqrt(xyr);
            value = 4 * (radius - xyr) / 3;
            if (value <= cosArcAngle * Fuzz)
            {
                value = 0;
            }
            else
            {
                value = 4 * (radius - xyr) / cosArcAngle / 3;
            }

            return value;
        }

        /// <summary>
        /// The private overload reports −1 for coincident end points, drawn as a zero-length
        /// polyline at startPoint, and 0 for an unusable radius, drawn as a straight line.
        /// Otherwise its list holds three points per piece: first control, second control, end.
        /// Each segment starts at the end of the previous triple.
        /// </summary>
        internal static void ArcToBezier(System.Drawing.PointF startPoint, System.Drawing.PointF endPoint, System.Drawing.SizeF size, float rotationAngle, bool isLargeArc, bool isClockwise, GarmenixPathFigure pathFigure)
        {
            var pointArray = ArcToBezier(startPoint.X, startPoint.Y, size.Width, size.Height, rotationAngle, isLargeArc, isClockwise, endPoint.X, endPoint.Y, out var num);
            if (num == -1)
            {
                GarmenixPolyLineSegment polySegment = new GarmenixPolyLineSegment(new System.Drawing.PointF[] { startPoint, startPoint });
                pathFigure.Add((polySegment));
                return;
            }

            if (num == 0)
            {
                GarmenixPolyLineSegment polySegment = new GarmenixPolyLineSegment(new System.Drawing.PointF[] { startPoint, endPoint });
                pathFigure.Add((polySegment));
                return;
            }

            for (int i = 0; i < pointArray.Count; i += 3)
            {
                GarmenixBezierSegment pathSegment = new GarmenixBezierSegment(i == 0 ? startPoint : (System.Drawing.PointF)pointArray[i - 1],
                    (System.Drawing.PointF)pointArray[i],
                    (System.Drawing.PointF)pointArray[i + 1],
                    (System.Drawing.PointF)pointArray[i + 2]);
                pathFigure.Add(pathSegment);
            }
        }

        /// <summary>
        /// Accepts a radius larger than a millionth of the half-chord length. An accepted negative
        /// radius is replaced by its absolute value.
        /// </summary>
        private static bool AcceptRadius(float halfChord2, float fuzz2, ref float radius)
        {
            bool accept = radius * radius > halfChord2 * fuzz2;
            if (accept)
            {
                if (radius < 0)
                {
                    radius = -radius;
                }
            }

            return accept;
        }

        /// <summary>
        /// Rotates the half-chord into the ellipse's own axes and divides it by the radii, so the
        /// ellipse becomes a unit circle. It then finds the centre there, cuts the arc into pieces
        /// and maps every control point back through one matrix.
        /// </summary>
        private static ArrayList ArcToBezier(float xStart, float yStart, float xRadius, float yRadius, float rotationAngle, bool isLargeArc, bool isClockwise, float xEnd, float yEnd, out int pieces)
        {
            float cosArcAngle, sinArcAngle, yAddition, xAddition;
            bool turnRadius = false;

            pieces = -1;
            float xChord = (xEnd - xStart) / 2;
            float yChord = (yEnd - yStart) / 2;
            float r2 = xChord * xChord + yChord * yChord;
            // A half-chord shorter than 1e-6 counts as coincident end points.
            if (r2 < 0.000000000001f)
            {
                return null;
            }
            
            const float factor = 0.000000000001f;
            if (!AcceptRadius(r2, factor, ref xRadius) || !AcceptRadius(r2, factor, ref yRadius))
            {
                pieces = 0;
                return null;
            }

            if (xRadius == 0 || yRadius == 0)
            {
                pieces = 0;
                return null;
            }

            // Despite the names, sinRotationAngle holds the cosine and cosRotationAngle holds the
            // sine of the negated angle, in radians.
            rotationAngle = -rotationAngle * (float)(Math.PI / 180);
            float sinRotationAngle = (float)Math.Cos(rotationAngle);
            float cosRotationAngle = (float)Math.Sin(rotationAngle);
            float xTmp = xChord * sinRotationAngle - yChord * cosRotationAngle;
            yChord = xChord * cosRotationAngle + yChord * sinRotationAngle;
            xChord = xTmp;

            xChord /= xRadius;
            yChord /= yRadius;
            r2 = xChord * xChord + yChord * yChord;

            // An r2 above 1 means the radii cannot reach both end points. They are scaled up by
            // √r2 until the chord is a diameter and the centre is its midpoint. Example: radii 1
            // and 1 with end points (0, 0) and (4, 0) give r2 = 4, radii of 2 and a normalized
            // half-chord of (1, 0).
            if (r2 > 1)
            {
                xTmp = (float)Math.Sqrt(r2);
                xRadius *= xTmp;
                yRadius *= xTmp;
                yAddition = xAddition = 0;
                turnRadius = true;
                xChord /= xTmp;
                yChord /= xTmp;
            }
            else
            {
                // Otherwise the centre lies on the chord's perpendicular, at distance √(1 − r2)
                // from its midpoint. The two flags choose the side, and so which of the two
                // possible circles is used.
                xTmp = (float)Math.Sqrt((1 - r2) / r2);
                if (isLargeArc != isClockwise)
                {
                    yAddition = -xTmp * yChord;
                    xAddition = xTmp * xChord;
                }
                else
                {
                    yAddition = xTmp * yChord;
                    xAddition = -xTmp * xChord;
                }
            }

            System.Drawing.PointF startPoint = new System.Drawing.PointF(-xChord - yAddition, -yChord - xAddition);
            System.Drawing.PointF endPoint = new System.Drawing.PointF(xChord - yAddition, yChord - xAddition);
            // Maps unit-circle points back by scaling by the radii, rotating by the original angle
            // and moving to the chord midpoint. The prepended translation first adds the centre's
            // offset (yAddition, xAddition).
            Matrix matrix = new Matrix(sinRotationAngle * xRadius, -cosRotationAngle * xRadius, cosRotationAngle * yRadius, sinRotationAngle * yRadius, (xEnd + xStart) / 2, (yEnd + yStart) / 2);
            if (!turnRadius)
            {
                matrix.Translate(yAddition, xAddition, MatrixOrder.Prepend);
            }

            GetArcAngle(startPoint, endPoint, isLargeArc, isClockwise, out cosArcAngle, out sinArcAngle, out pieces);
            // All pieces span the same angle, so one arm length serves every piece. It is negated
            // for a counter-clockwise sweep, which turns the arms around.
            float bezierDistance = GetBezierDistance(cosArcAngle, 1);
            if (!isClockwise)
            {
                bezierDistance = -bezierDistance;
            }

            float xAdd, ySub;
            // For a point p on the unit circle the tangent is (−p.Y, p.X). A piece's first control
            // point is its start plus bezierDistance times that tangent, and its second control
            // point is its end minus it.
            float xSub = -bezierDistance * startPoint.Y;
            float yAdd = bezierDistance * startPoint.X;
            ArrayList pointArray = new ArrayList();
            for (int i = 1; i < pieces; i++)
            {
                System.Drawing.PointF cPoint = new System.Drawing.PointF(startPoint.X * cosArcAngle - startPoint.Y * sinArcAngle,
                    startPoint.X * sinArcAngle + startPoint.Y * cosArcAngle);
                xAdd = -bezierDistance * cPoint.Y;
                ySub = bezierDistance * cPoint.X;
                System.Drawing.PointF[] pt = new System.Drawing.PointF[]{
                    new System.Drawing.PointF(startPoint.X + xSub, startPoint.Y + yAdd),
                    new System.Drawing.PointF(cPoint.X - xAdd, cPoint.Y - ySub),
                    new System.Drawing.PointF(cPoint.X, cPoint.Y)};
                matrix.TransformPoints(pt);
                pointArray.Add(pt[0]);
                pointArray.Add(pt[1]);
                pointArray.Add(pt[2]);
                startPoint = cPoint;
                xSub = xAdd;
                yAdd = ySub;
            }

            xAdd = -bezierDistance * endPoint.Y;
            ySub = bezierDistance * endPoint.X;
            System.Drawing.PointF[] points = new System.Drawing.PointF[]{
                new System.Drawing.PointF(startPoint.X + xSub, startPoint.Y + yAdd),
                new System.Drawing.PointF(endPoint.X - xAdd, endPoint.Y - ySub)};
            matrix.TransformPoints(points);
            matrix.Dispose();
            pointArray.Add(points[0]);
            pointArray.Add(points[1]);
            // The final end point is the requested end itself rather than a transformed value, so
            // the arc finishes exactly there.
            pointArray.Add(new System.Drawing.PointF(xEnd, yEnd));
            return pointArray;
        }

        /// <summary>
        /// Writes 13 points into cCtlPt in place, so it needs at least 13 entries. The shared end
        /// points at indices 0, 3, 6, 9 and 12 run from the left middle to the top, right, bottom
        /// and back. 0.276142375 times the full width or height equals 0.5523 times the half-axis,
        /// the arm length that GetBezierDistance gives for 90°. For r = (0, 0, 100, 50), point 2 is
        /// (22.39, 0).
        /// </summary>
        internal static void EllipseToBezier(System.Drawing.RectangleF r, System.Drawing.PointF[] cCtlPt)
        {
            var sizeF = new System.Drawing.SizeF(r.Width * 0.276142375f, r.Height * 0.276142375f);
            var centerPoint = new System.Drawing.PointF((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2);
            cCtlPt[0].X = r.Left;
            cCtlPt[1].X = r.Left;
            cCtlPt[11].X = r.Left;
            cCtlPt[12].X = r.Left;
            cCtlPt[5].X = r.Right;
            cCtlPt[6].X = r.Right;
            cCtlPt[7].X = r.Right;
            cCtlPt[2].X = centerPoint.X - sizeF.Width;
            cCtlPt[10].X = centerPoint.X - sizeF.Width;
            cCtlPt[4].X = centerPoint.X + sizeF.Width;
            cCtlPt[8].X = centerPoint.X + sizeF.Width;
            cCtlPt[3].X = centerPoint.X;
            cCtlPt[9].X = centerPoint.X;
            cCtlPt[2].Y = r.Top;
            cCtlPt[3].Y = r.Top;
            cCtlPt[4].Y = r.Top;
            cCtlPt[8].Y = r.Bottom;
            cCtlPt[9].Y = r.Bottom;
            cCtlPt[10].Y = r.Bottom;
            cCtlPt[7].Y = centerPoint.Y + sizeF.Height;
            cCtlPt[11].Y = centerPoint.Y + sizeF.Height;
            cCtlPt[1].Y = centerPoint.Y - sizeF.Height;
            cCtlPt[5].Y = centerPoint.Y - sizeF.Height;
            cCtlPt[0].Y = centerPoint.Y;
            cCtlPt[12].Y = centerPoint.Y;
            cCtlPt[6].Y = centerPoint.Y;
        }

        /// <summary>
        /// Scales each edge of viewbox by resolution / 96, horizontally and vertically on their
        /// own. At 72, a width of 96 becomes 72; at 96, the rectangle stays unchanged.
        /// </summary>
        internal static RectangleF UnitsToPoints(float horizontalImageResolution, float verticalImageResolution,RectangleF viewbox)
        {
            return new RectangleF(
                horizontalImageResolution * viewbox.Left / 96,
                verticalImageResolution * viewbox.Top / 96,
                horizontalImageResolution * viewbox.Width / 96,
                verticalImageResolution * viewbox.Height / 96);
        }
    }
}
