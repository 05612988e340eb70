/*
 * Draws the line-chart series of a 2003-style chart and everything placed on it: the polyline or
 * smoothed curve, drop lines, error-bar geometry, high-low lines, up/down bars, markers and data
 * labels. RenderLines is the entry point. It maps each point's value to a pixel position, collects
 * one point list per series, draws the series line, and then walks the category indexes across all
 * collected series for the high-low lines and up/down bars. It returns label parameters, which
 * RenderDataLabelAsLine later turns into positioned labels. The curve helpers split a curve into
 * groups around points outside the plot rectangle so that their tension can be reduced, and the
 * straight-line helpers break a polyline at sharp turns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        #region Bézier curve

        /// <summary>
        /// Draws a smoothed curve through list, splitting it into groups where it leaves or
        /// re-enters rect so that the affected parts can get a reduced tension. startIndex and
        /// endIndex track the series-point indexes covered by the current group, skipping indexes
        /// found in igoreList, so that varied-colour drawing can pick each point's own border.
        /// </summary>
        private static void DrawCurveByGroup(AbstractGraphics g, Internal.Rendering.GarmenixPen pen, IList list,
            Rectangle rect, int startIndex, int endIndex, ArrayList igoreList, SeriesRender2003 aSeries)
        {
            // gTension is used for groups routed through DrawCurve, which may reduce it further.
            // gRtension is used for groups drawn directly.
            const float gTension = 0.3f;
            const float gRtension = 0.5f;
            const int gMinpointcount = 3;

            // With fewer than three points there is nothing to split, so the list is drawn in one
            // call and the method returns.
            if (list.Count < gMinpointcount)
            {
                PointF[] points = ArrayListToPointArray(list);
                if (!aSeries.IsColorVaried)
                {
                    if (points.Length <= 2)
                    {
                        g.DrawLines(pen, points);
                    }
                    else
                    {
                        g.DrawCurve(pen, points, gRtension);
                    }
                }
                else
                {
                    DrawCurveByColorVaried(g, aSeries.PointsInternal, points, gRtension, 
                        startIndex, endIndex, igoreList);
                }
                return;
            }
            // arrayList is the group being built. pointsIsVisible becomes true after a point
            // outside rect is seen, and haveNoVisiblePoint becomes true after a point inside rect
            // is seen. Both are reset whenever a group is flushed.
            ArrayList arrayList = new ArrayList();
            bool pointsIsVisible = false;
            bool haveNoVisiblePoint = false;
            // endIndex restarts at startIndex and is advanced once for every point after the first
            // of a group, jumping over ignored series indexes. For example, with startIndex 3 and
            // igoreList {5}, the second and third points map to indexes 4 and 6.
            endIndex = startIndex;
            for (int i = 0; i < list.Count; i++)
            {
                PointF aPoint = (PointF)list[i];
                arrayList.Add(aPoint);

                // The first point of a new group fixes the group's start index at the current end
                // index.
                if (arrayList.Count == 1)
                {
                    startIndex = endIndex;
                }
                else
                {
                    endIndex++;
                    while (igoreList.Contains(endIndex))
                    {
                        endIndex++;
                    }
                }

                // Once a group has three points, the rest of the iteration is skipped unless the
                // latest segment is steep (absolute slope of at least 2) and its vertical change
                // is at least 8 times that of the previous segment. Only such jumps reach the
                // inside/outside handling below, and the flag updates at the bottom are skipped as
                // well.
                if (arrayList.Count >= 3)  //To judge the first three line
                {
                    PointF tempPointTwoFront = (PointF)arrayList[arrayList.Count - 3];  //The former pointTwo 
                    PointF formerPoint = (PointF)arrayList[arrayList.Count - 2];
                    float rearSlope = (aPoint.Y - formerPoint.Y) / (aPoint.X - formerPoint.X);

                    float rearLengthY = formerPoint.Y - tempPointTwoFront.Y;
                    float formerLengthY = aPoint.Y - formerPoint.Y;

                    // A vertical latest segment gives an infinite slope. A flat previous segment
                    // gives a division by zero in the ratio, which follows IEEE float rules rather
                    // than throwing.
                    if (Math.Abs(rearSlope) < 2 || formerLengthY / rearLengthY < 8)
                    {
                        continue;
                    }
                }

                // The group is flushed when a point's inside/outside state differs from one
                // already seen in the group, so each drawn piece mixes at most one transition.
                bool notInTheRect = LineHelperChart2003.IsNotInRectangle(aPoint, rect);
                if (notInTheRect)
                {
                    // An outside point follows an inside one. The following consecutive outside
                    // points are absorbed into the group, and the scan stops at the first inside
                    // point.
                    if (haveNoVisiblePoint)
                    {
                        PointF ptWillDeal;
                        // itemToDraw is the index of the point just before the current one. Points
                        // 0..itemToDraw are drawn as an ordinary curve, and the tail from
                        // itemToDraw onward goes through DrawCurve.
                        int itemToDraw = arrayList.Count - 1 - 1;
                        // This loop reuses the outer counter i, so the outer loop resumes from
                        // where the absorbed run ends.
                        for (i = i + 1; i < list.Count; i++)
                        {
                            ptWillDeal = (PointF)list[i];
                            bool willDealNotInRect = LineHelperChart2003.IsNotInRectangle(ptWillDeal, rect);
                            if (willDealNotInRect)
                            {
                                arrayList.Add(ptWillDeal);
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Stepping i back one place lets the outer loop's increment land on the
                        // first inside point that stopped the scan, so that point is processed
                        // normally.
                        i = i - 1;
                        // When the group holds only the transition pair, or the transition is at
                        // the group's second point, the whole group goes through DrawCurve. The
                        // group then restarts from the current point.
                        if (arrayList.Count == 2 || itemToDraw == 0)
                        {
                            DrawCurve(g, pen, ArrayListToPointArray(arrayList), gTension, startIndex, endIndex,
                                igoreList, aSeries);
                            arrayList.Clear();
                            arrayList.Add(aPoint);
                            startIndex = endIndex;
                            pointsIsVisible = false;
                            haveNoVisiblePoint = false;
                        }
                        else if (arrayList.Count > 2)
                        {
                            // The inside part and the transition tail share the point at
                            // itemToDraw, so the two drawn pieces meet there without a gap.
                            PointF[] normalPath = ArrayListToPointArray(arrayList, 0, itemToDraw);
                            if (!aSeries.IsColorVaried)
                            {
                                if (normalPath.Length <= 2)
                                {
                                    g.DrawLines(pen, normalPath);
                                }
                                else
                                {
                                    g.DrawCurve(pen, normalPath, gRtension);
                                }
                            }
                            else
                            {
                                DrawCurveByColorVaried(g, aSeries.PointsInternal, normalPath, gRtension,
                                    startIndex, startIndex + itemToDraw, igoreList);
                            }
                            // The tail's starting series index is offset by itemToDraw from the
                            // group start, keeping the index range aligned with the sub-array
                            // passed in.
                            DrawCurve(g, pen, ArrayListToPointArray(arrayList, itemToDraw, arrayList.Count - 1),
                                gTension, startIndex + itemToDraw, endIndex, igoreList, aSeries);
                            // Each flush restarts the group with the current point, so consecutive
                            // groups share an endpoint and the curve stays connected.
                            arrayList.Clear();
                            arrayList.Add(aPoint);
                            startIndex = endIndex;
                            pointsIsVisible = false;
                            haveNoVisiblePoint = false;
                        }
                    }
                }
                else
                {
                    // An inside point arrives after an outside point has been seen, so the
                    // accumulated group is flushed through DrawCurve.
                    if (pointsIsVisible)
                    {
                        DrawCurve(g, pen, ArrayListToPointArray(arrayList), gTension, startIndex, endIndex,
                            igoreList, aSeries);
                        arrayList.Clear();
                        arrayList.Add(aPoint);
                        startIndex = endIndex;
                        pointsIsVisible = false;
                        haveNoVisiblePoint = false;
                    }
                }

                // The flags are updated after the flush checks, so a point's own state only
                // affects decisions for later points.
                if (notInTheRect)
                {
                    pointsIsVisible = true;
                }
                else
                {
                    haveNoVisiblePoint = true;
                }
            }

            // to deal with the rest of point
            if (arrayList.Count > 1)
            {
                // The leftover group goes through DrawCurve only if it contains an outside point.
                // Otherwise it is drawn at the fixed tension gRtension.
                if (pointsIsVisible)
                {
                    DrawCurve(g, pen, ArrayListToPointArray(arrayList), gTension, startIndex, endIndex, igoreList,
                        aSeries);
                }
                else
                {
                    PointF[] normalPath = ArrayListToPointArray(arrayList);
                    if (!aSeries.IsColorVaried)
                    {
                        if (normalPath.Length <= 2)
                        {
                            g.DrawLines(pen, normalPath);
                        }
                        else
                        {
                            g.DrawCurve(pen, normalPath, gRtension);
                        }
                    }
                    else
                    {
                        DrawCurveByColorVaried(g, aSeries.PointsInternal, normalPath, gRtension, 
                            startIndex, endIndex, igoreList);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one group of points. When the group spans a large range, the tension is scaled
        /// down first. With colour variation off, two or fewer points are drawn as straight lines
        /// and more points as a cardinal curve; with it on, each segment is drawn with its own
        /// point's pen.
        /// </summary>
        private static void DrawCurve(AbstractGraphics g, Internal.Rendering.GarmenixPen pen, PointF[] points,
            float tension, int startIndex, int endIndex, ArrayList igoreList, SeriesRender2003 aSeries)
        {
            // Computes the bounding box of the points. For an empty array all four extremes stay
            // 0.
            float maxX = 0;
            float minX = 0;
            float maxY = 0;
            float minY = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (i == 0)
                {
                    maxX = points[i].X;
                    minX = maxX;
                    maxY = points[i].Y;
                    minY = maxY;
                }
                else
                {
                    if (points[i].X < minX) minX = points[i].X;
                    if (points[i].X > maxX) maxX = points[i].X;
                    if (points[i].Y < minY) minY = points[i].Y;
                    if (points[i].Y > maxY) maxY = points[i].Y;
                }
            }
            // The larger of the two GetSciencePower results decides the scaling. When it exceeds
            // 4, the tension is multiplied by 10^(4 − maxPow). For example, maxPow 6 turns 0.3
            // into 0.003, which flattens the curve toward straight segments over very large spans.
            int powerX = UtilDrawing.GetSciencePower(maxX - minX);
            int powerY = UtilDrawing.GetSciencePower(maxY - minY);
            int maxPow = powerX > powerY ? powerX : powerY;
            if (maxPow > 4)
            {
                tension *= (float)Math.Pow(10, 4 - maxPow);
            }

            // This branching matches DrawCurveByGroup's direct-drawing path, so every route
            // through the curve code handles colour variation in the same way.
            if (!aSeries.IsColorVaried)
            {
                if (points.Length <= 2)
                {
                    g.DrawLines(pen, points);
                }
                else
                {
                    g.DrawCurve(pen, points, tension);
                }
            }
            else
            {
                DrawCurveByColorVaried(g, aSeries.PointsInternal, points, tension, 
                    startIndex, endIndex, igoreList);
            }
        }

        /// <summary>
        /// Colours each curve segment with the border of the series point at that segment's end.
        /// Series indexes startIndex+1..endIndex are walked, and index counts only the points
        /// actually reached, so the k-th usable point colours segment k of points.
        /// </summary>
        private static void DrawCurveByColorVaried(AbstractGraphics g, ChartPointCollectionRender2003 chartPoints, 
            PointF[] points, float tension, int startIndex, int endIndex, ArrayList igoreList)
        {
            int index = 0;
            // The loop starts after startIndex because the first point of a group begins a segment
            // rather than ending one.
            for (int i = startIndex + 1; i <= endIndex; i++)
            {
                // Ignored, out-of-range and null chart points are skipped without advancing index,
                // so no pen is created for them and segments are not shifted by them.
                if (igoreList.Contains(i)) continue;
                ChartPointRender2003 chartPoint;
                if (i < chartPoints.Count)
                    chartPoint = chartPoints.getInternalChartPoint(i);
                else
                    continue;
                if (chartPoint == null)
                    continue;
                using (Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    // Once index reaches the last point there is no segment left to draw, but the
                    // index is still advanced.
                    if (index < points.Length - 1)
                    {
                        if (points.Length <= 2)
                        {
                            g.DrawLines(pen, points);
                        }
                        else
                        {
                            // Passes index as the offset and 1 as the segment count, so only one
                            // piece of the curve is drawn with this point's pen, while the full
                            // point array still shapes the curve.
                            g.DrawCurve(pen, points, index, 1, tension);
                        }
                    }
                    // index advances even when nothing was drawn, so with two or fewer points the
                    // polyline is drawn only on the first pass.
                    index++;
                }
            }
        }

        /// <summary>
        /// Copies every PointF of an IList into a new array of the same length. The list must
        /// contain only boxed PointF values; a null or other type fails the cast.
        /// </summary>
        private static PointF[] ArrayListToPointArray(IList list)
        {
            PointF[] pointPathOne = new PointF[list.Count];
            UtilDrawing.InitPointFArray(pointPathOne);
            for (int i = 0; i < list.Count; i++)
            {
                pointPathOne[i] = (PointF)list[i];
            }
            return pointPathOne;
        }

        /// <summary>
        /// Copies the inclusive range startIndex..endIndex, so the result has endIndex − startIndex
        /// + 1 points. For example, the range 2..4 gives 3 points.
        /// </summary>
        private static PointF[] ArrayListToPointArray(IList list, int startIndex, int endIndex)
        {
            PointF[] pointPath = new PointF[endIndex - startIndex + 1];
            UtilDrawing.InitPointFArray(pointPath);
            for (int i = startIndex; i <= endIndex; i++)
            {
                pointPath[i - startIndex] = (PointF)list[i];
            }
            return pointPath;
        }
        #endregion

        /// <summary>
        /// Draws a straight-line path with one chart point's border. A two-point segment is clipped
        /// vertically to visibleClipBounds. Longer paths have near-duplicate points removed and are
        /// split wherever the turn at a point is sharper than 30 degrees.
        /// </summary>
        private static void DrawsLines(AbstractGraphics g, PointF[] points, ChartPointRender2003 chartPoint, Rectangle visibleClipBounds)
        {
            // This branch reads points[0] and points[1], so it expects exactly two points.
            if (points.Length < 3)
            {
                PointF pointFirst = points[0];
                PointF pointSecond = points[1];
                // When the clip helper returns false, as it does for a vertical segment that
                // crosses the top or bottom bound, nothing is drawn.
                if (FormatPointForGraphicsBound(visibleClipBounds, ref pointFirst, ref pointSecond))
                {
                    LineHelperChart2003.RenderLine(g, pointFirst, pointSecond, chartPoint.BorderInternal);
                }
            }
            else
            {
                // RemoveNotNeedPoint leaves at least two points when it starts with three or more,
                // so points[1] below is always present.
                points = RemoveNotNeedPoint(points);

                ArrayList pointsArrayList = new ArrayList();
                PointF firstPoint = points[0];
                PointF secondPoint = points[1];
                pointsArrayList.Add(firstPoint);
                pointsArrayList.Add(secondPoint);
                // firstPoint and secondPoint always hold the last two accepted points, so each new
                // point is judged by the angle it forms at secondPoint.
                for (int i = 2; i < points.Length; i++)
                {
                    PointF thirdPoint = points[i];
                    // The angle is measured at secondPoint between the incoming and outgoing
                    // segments. 180 degrees means straight on, and values near 0 mean the line
                    // doubles back.
                    double angle = CalculateAngleOfTwoLine(firstPoint, secondPoint, thirdPoint);
                    // Converts radians to degrees (the constant is π).
                    angle = angle * 180 / 3.1415926535897932384626433832795;
                    // At a turn sharper than 30 degrees, the path so far is drawn, the sharp
                    // segment is drawn on its own, and a new path starts from that segment. This
                    // keeps the sharp corner out of a single path.
                    if (angle < 30)
                    {
                        DrawLines(g, pointsArrayList, chartPoint);
                        LineHelperChart2003.RenderLine(g, secondPoint, thirdPoint, chartPoint.BorderInternal);
                        firstPoint = secondPoint;
                        secondPoint = thirdPoint;
                        pointsArrayList.Clear();
                        pointsArrayList.Add(firstPoint);
                        pointsArrayList.Add(secondPoint);
                    }
                    else
                    {
                        // A NaN angle, for example from a zero-length segment, also fails the < 30
                        // test and lands here, so such points simply extend the path.
                        pointsArrayList.Add(thirdPoint);
                        firstPoint = secondPoint;
                        secondPoint = thirdPoint;
                    }
                }
                // Draws whatever remains after the last split. This holds at least the final two
                // points.
                if (pointsArrayList.Count > 1)
                {
                    DrawLines(g, pointsArrayList, chartPoint);
                }
            }
        }

        /// <summary>
        /// Returns the angle at p2, in radians, between segments p2→p1 and p2→p3, using the law of
        /// cosines. For example, (0,0), (1,0), (2,0) give AB=1, BC=1, AC=2, so cosB = (1+1−4)/2 =
        /// −1 and the angle is π.
        /// </summary>
        private static double CalculateAngleOfTwoLine(PointF p1, PointF p2, PointF p3)
        {
            double AB = Math.Sqrt(Math.Pow((p2.Y - p1.Y), 2) + Math.Pow((p2.X - p1.X), 2));
            double BC = Math.Sqrt(Math.Pow((p3.Y - p2.Y), 2) + Math.Pow((p3.X - p2.X), 2));
            double AC = Math.Sqrt(Math.Pow((p3.Y - p1.Y), 2) + Math.Pow((p3.X - p1.X), 2));

            // If AB or BC is zero the denominator is zero. Then cosB, and the angle returned by
            // Math.Acos, is NaN.
            double cosB =
                (Math.Pow(AB, 2) + Math.Pow(BC, 2) - Math.Pow(AC, 2))
                /
                (2 * AB * BC);

            return Math.Acos(cosB);
        }

        /// <summary>
        /// Two points are drawn as one line with the border's own rendering. More points are joined
        /// into a GraphicsPath and stroked once, so their joins are drawn as one connected path
        /// rather than separate segments.
        /// </summary>
        private static void DrawLines(AbstractGraphics g, ArrayList points, ChartPointRender2003 chartPoint)
        {
            if (points.Count == 2)
            {
                LineHelperChart2003.RenderLine(g, (PointF)points[0], (PointF)points[1], chartPoint.BorderInternal);
            }
            else
            {
                // The path and pen are disposed here after drawing, since both are created
                // locally.
                GraphicsPath linePath = new GraphicsPath();
                PointF[] linePoints = ArrayListToPointArray(points);
                linePath.AddLines(linePoints);
                using (Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    g.DrawPath(pen, linePath);
                    pen.Dispose();
                }
                linePath.Dispose();
            }
        }

        /// <summary>
        /// Clips a segment to the top and bottom of visibleClipBounds by sliding out-of-range
        /// endpoints along the segment's line y = slope·x + intercept. X is not clipped. It returns
        /// false only for a vertical segment that needs vertical clipping.
        /// </summary>
        private static bool FormatPointForGraphicsBound(Rectangle visibleClipBounds, ref PointF point1, ref PointF point2)
        {
            // The y-intercept of the line through both points, (y1·x2 − x1·y2)/(x2 − x1). For
            // example, (10,0) and (20,20) give (0 − 200)/10 = −20.
            float intercept = (point1.Y * point2.X - point1.X * point2.Y) / (point2.X - point1.X);
            // The slope is derived from the intercept. For the example above it is (0 + 20)/10 =
            // 2. point1.X equal to 0 makes this a division by zero.
            float slope = (point1.Y - intercept) / point1.X;
            // A horizontal segment cannot be moved along its own line to a new Y, so it is
            // returned unchanged.
            if (Math.Abs(slope - 0) < 0.0001f)
            {
                return true;
            }

            // Each endpoint outside the vertical range is moved onto the violated bound, and its X
            // is recomputed from the line. For example, with a top bound of 5 the point (10,0)
            // above becomes (12.5, 5).
            if (point1.Y < visibleClipBounds.Y)
            {
                // A vertical segment has no usable slope, so it cannot be clipped this way and the
                // caller skips it.
                if (point2.X == point1.X)
                {
                    return false;
                }
                point1.Y = visibleClipBounds.Y;
                point1.X = (point1.Y - intercept) / slope;
            }

            if (point1.Y > visibleClipBounds.Bottom)
            {
                if (point2.X == point1.X)
                {
                    return false;
                }
                point1.Y = visibleClipBounds.Bottom;
                point1.X = (point1.Y - intercept) / slope;
            }

            if (point2.Y < visibleClipBounds.Y)
            {
                if (point2.X == point1.X)
                {
                    return false;
                }
                point2.Y = visibleClipBounds.Y;
                point2.X = (point2.Y - intercept) / slope;
            }

            if (point2.Y > visibleClipBounds.Bottom)
            {
                if (point2.X == point1.X)
                {
                    return false;
                }
                point2.Y = visibleClipBounds.Bottom;
                point2.X = (point2.Y - intercept) / slope;
            }
            return true;
        }

        /// <summary>
        /// Removes points, in place, that lie less than 1 unit in both X and Y from the last kept
        /// point. It stops once two points remain. Comparison is against the last kept point, so a
        /// run of tiny steps collapses onto its first point.
        /// </summary>
        private static void RemoveNotNeedPoint(ArrayList list)
        {
            PointF firstPoint = PointF.Empty;
            if (list.Count > 0)
                firstPoint = (PointF)list[0];
            for (int i = 1; i < list.Count; i++)
            {
                PointF curPoint = (PointF)list[i];
                if (list.Count <= 2)
                    break;

                // Both coordinates must be within 1 unit. A point close in X but far in Y is kept.
                if (Math.Abs(firstPoint.X - curPoint.X) < 1 && Math.Abs(firstPoint.Y - curPoint.Y) < 1)
                {
                    list.RemoveAt(i);
                    i--;
                }
                else
                {
                    // Only a kept point becomes the new reference for later comparisons.
                    firstPoint = (PointF)list[i];
                }
            }
        }
        /// <summary>
        /// Array version of the same filter. Dropped entries are overwritten with PointF.Empty in
        /// the input array and then compacted into a new, shorter array. When nothing is dropped,
        /// the same array instance is returned.
        /// </summary>
        private static PointF[] RemoveNotNeedPoint(PointF[] list)
        {
            PointF firstPoint = PointF.Empty;
            if (list.Length > 0)
                firstPoint = list[0];
            int deleted = 0;
            for (int i = 1; i < list.Length; i++)
            {
                PointF curPoint = list[i];
                //RemoveNotNeedPoint要求最后Length必须大于等于2，
                //所以这里如果只剩2了，就不再继续。
                if (list.Length - deleted <= 2)
                    break;

                if (Math.Abs(firstPoint.X - curPoint.X) < 1 && Math.Abs(firstPoint.Y - curPoint.Y) < 1)
                {
                    // This marks the entry in the caller's array itself, so the input is changed
                    // whenever any point is removed.
                    list[i] = PointF.Empty;
                    deleted++;
                }
                else
                {
                    firstPoint = list[i];
                }
            }
            // The result length is the input length minus the dropped count. For example, five
            // points with one removed give four.
            if (deleted > 0)
            {
                PointF[] result = new PointF[list.Length - deleted];
                int index = 0;
                for (int i = 0; i < list.Length; i++)
                {
                    // Compaction copies, in order, the entries whose IsEmpty is false.
                    if (!list[i].IsEmpty)
                    {
                        result[index] = list[i];
                        index++;
                    }
                }
                return result;
            }
            return list;
        }

        /// <summary>
        /// Draws the markers for a list of pixel positions. The list position is used as the chart
        /// point index, and null entries are skipped. A marker is drawn only when its point lies
        /// within the plot area widened by one pixel on each side and the point's marker is
        /// visible.
        /// </summary>
        internal static void RenderMarkerByPointList(AbstractGraphics g, 
            SeriesRender2003 aSeries, IList list, Rectangle plotArea)
        {
            // The rectangle is copied and then inflated. Inflate(1,1) widens it by 1 on every
            // side, so a point exactly on the plot border still gets its marker.
            plotArea = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
            plotArea.Inflate(1, 1);
            for (int i = 0; i < list.Count; i++)
            {
                // The as-cast turns null placeholders, and any entry that is not a PointF, into
                // null.
                var point = list[i] as PointF?;
                if (point == null)
                {
                    continue;
                }
                ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(i);
                var pointF = (PointF) point;
                // The bounds test is inclusive on all four sides of the widened rectangle.
                if (pointF.X >= plotArea.X && 
                    pointF.Y >= plotArea.Y && 
                    pointF.X <= plotArea.Right &&
                    pointF.Y <= plotArea.Bottom)
                {
                    if (chartPoint.MarkerInternal.IsVisible)
                        LegendHelperChart2003.RenderMarker(
                            g,
                            pointF.X,
                            pointF.Y,
                            chartPoint.MarkerInternal, chartPoint.MarkerInternal.MarkerSize, false);
                    
                }
            }
        }

        /// <summary>
        /// Return the paramOfDataLabels
        /// </summary>
        internal static ArrayList RenderLines(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect,
            float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            // Each entry added here is an object[] of {seriesIndex, pointIndex, pixel PointF,
            // category axis}, in the layout that RenderDataLabelAsLine unpacks.
            ArrayList paramOfDataLabels = new ArrayList();
            ChartRender2003 Chart = aSeries.Chart;
            ChartTypeChart[] chartTypeArr = new ChartTypeChart[] { ChartTypeChart.Line, ChartTypeChart.LineWithDataMarkers };
            AxisRender2003 axisX, axisY;

            // The series' axis group selects the primary or secondary pair of category and value
            // axes. All scaling below uses that pair.
            AxisGroupTypeChart axisType = aSeries.AxisGroup;
            if (axisType == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = Chart.CategoryAxisInternal;
                axisY = Chart.ValueAxisInternal;
            }
            else
            {
                axisX = Chart.Category2AxisInternal;
                axisY = Chart.Value2AxisInternal;
            }

            // A time-scale category axis is handed off entirely, so none of the category-slot
            // logic below applies to it.
            if (axisX.CategoryType == CategoryTypeChart.TimeScale)
                return RenderTimeScaleLines(g, aSeries, rect, categoryAxisY, (float)categoryAxisCrossAt);

            SeriesCollectionRender2003 seriesCollection = Chart.NSeriesInternal;

            // The gap width is a percentage; it is only used later to size up/down bars.
            float preWidth = aSeries.GapWidth / 100f;
            // On a logarithmic value axis the axis limits and the crossing value are converted
            // with GetLogValue, so the height ratio below is computed in that scale.
            double maxValue = axisY.IsLogarithmic ? UtilDrawing.GetLogValue(axisY.MaxValue) : axisY.MaxValue;
            double minValue = axisY.IsLogarithmic ? UtilDrawing.GetLogValue(axisY.MinValue) : axisY.MinValue;

            categoryAxisCrossAt = axisY.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLine = aSeries.DropLinesInternal;
            LineRender highLowLine = aSeries.HighLowLinesInternal;
            ChartFrameRender2003 upbars = aSeries.UpBarsInternal;
            ChartFrameRender2003 downbars = aSeries.DownBarsInternal;

            //根据displayPointCount计算标尺数量
            int densityCount = 0;
            // For an axis combined with a scatter chart, the number of category slots comes from
            // the axis maximum rather than from the point count.
            int displayPointCount = maxPointsCount;
            if (axisX.IsCombineScatter)
            {
                displayPointCount = (int)axisX.MaxValue;
            }
            // When points sit between tick marks, or a data table is shown, each point owns a full
            // slot. Otherwise points sit on the slot boundaries, so n points span n − 1 gaps. A
            // single point is kept at one gap to avoid dividing by zero.
            if (axisX.AxisBetweenCategories || Chart.IsDataTableShown)
            {
                densityCount = displayPointCount;
            }
            else
            {
                densityCount = displayPointCount - 1;
                if (densityCount == 0) densityCount = 1;
            }

            // The pixel width per slot. For example, a width of 600 with 5 points on boundaries
            // gives 600/4 = 150.
            double density = (double)rect.Width / (double)densityCount;

            //do this to reserve arrayLists for higher low lines.
            ArrayList seriesPointLocationCollection = new ArrayList();
            // pointsOfLineChart collects the positions that receive markers for aSeries only.
            // seriesPointLocationCollection keeps one point list per processed series, for the
            // high-low and up/down-bar pass.
            ArrayList pointsOfLineChart = new ArrayList();
            //To draw the  line to every series
            IList list = seriesCollection.GetSpecifiedSeriesListByOrder(axisType, chartTypeArr);
            // Series are taken in their display order. The first and last lists in that order
            // become the bottom and top values of the up/down bars.
            for (int j = 0; j < list.Count; j++)
            {
                SeriesRender2003 item = (SeriesRender2003)list[j];

                // While the chart is calculating, only aSeries is processed.
                if (Chart.IsCalculating && !item.Equals(aSeries))
                    continue;

                // suppose only one group of line, but now we still deal with when has more group
                if (!aSeries.HasUpDownBars && !aSeries.HasHighLowLines && !item.Equals(aSeries))
                    continue;

                int seriesIndex = item.Index;

                //To draw every dot of one series
                ArrayList pointsInOneEntry = new ArrayList();
                // Each category index gets an entry in both lists, either a PointF or a null
                // placeholder, so position i in pointsInOneEntry always corresponds to category i.
                Collections.IntArrayList validIndexList = new Collections.IntArrayList();

                ChartPointCollectionRender2003 chartPointCollection = item.PointsInternal;
                // Point positions are computed for every category up to maxPointsCount, for each
                // series that is processed.
                for (int i = 0; i < maxPointsCount; ++i)
                {
                    ChartPointRender2003 chartPoint = chartPointCollection.getInternalChartPoint(i);
                    // Added chartPoint.YValueIsErrorNA to skip drawing NA points.
                    if (chartPoint != null)
                    {

                        // Points that are not plotted, or whose value is #N/A, become null
                        // placeholders, leaving a gap in the line.
                        if (!chartPoint.NotPlotted && !chartPoint.YValueIsErrorNA)
                        {
                            // X is the slot offset plus 1 pixel, moved to the slot centre when
                            // points sit between tick marks. For example, with density 150, i=2
                            // gives 301, and with density 120 between ticks it gives 241 + 60 =
                            // 301.
                            double x = (float)density * i + 1;
                            //boxLine center along the whole width space, code here in the middle of the bin
                            if (axisX.AxisBetweenCategories || Chart.IsDataTableShown)
                                x += (float)(density / 2);

                            // negative is set when the point lies more than the plot height above
                            // the crossing line. Such a point gets a clipped drop line and no
                            // marker.
                            bool negative = false;
                            if (axisX.IsPlotOrderReversed)
                            {
                                x = rect.X + rect.Width - x;
                            }
                            else
                            {
                                x = rect.X + x;
                            }

                            double y = categoryAxisY;

                            //Compute the column height based on the chart point value
                            double chartPointValue = chartPoint.YValue;
                            double distanceHeight = 0;

                            // Converts the value to a pixel offset from the category axis line.
                            // For example, min 0, max 100, cross 0 and height 400 give a value of
                            // 25 an offset of 100 pixels.
                            distanceHeight = (chartPointValue - categoryAxisCrossAt) / (maxValue - minValue) * (rect.Height);

                            //if the point is over the maximum,don't render the error bar

                            if (distanceHeight > rect.Height)
                                negative = true;

                            //to draw error bar
                            ErrorBarRender2003 errorBar = aSeries.YErrorBarInternal;

                            // Error bars are taken from aSeries for every series processed, but
                            // their geometry is recorded only when the current series is aSeries.
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None)
                            {
                                PointF middleLinePointForErrorBar = new PointF((float)x, categoryAxisY);

                                double plusValue = 0;
                                double minusValue = 0;
                                float plusDistance = 0f;
                                float minusDistance = 0f;

                                if (errorBar != null)
                                {
                                    // FixedValue uses Amount directly, and Percent uses Amount
                                    // percent of the point's value. Custom reads per-point entries
                                    // by index i and falls back to 0 when a list is shorter.
                                    switch (errorBar.Type)
                                    {
                                        case ErrorBarTypeChart.FixedValue:
                                            plusValue = errorBar.Amount;
                                            minusValue = plusValue;
                                            break;
                                        case ErrorBarTypeChart.Percent:
                                            plusValue = errorBar.Amount * chartPointValue / 100;
                                            minusValue = plusValue;
                                            break;
                                        case ErrorBarTypeChart.Custom:
                                            double tempValue;

                                            tempValue = errorBar.MinusValue.Count > i ? errorBar.ConvertObjectToDouble(errorBar.MinusValue[i]) : 0;
                                            plusValue = tempValue;

                                            tempValue = errorBar.PlusValue.Count > i ? errorBar.ConvertObjectToDouble(errorBar.PlusValue[i]) : 0;
                                            minusValue = tempValue;
                                            break;
                                    }

                                    // The error amounts are scaled with the same pixels-per-unit
                                    // factor as the point height, so they line up with the plotted
                                    // point.
                                    plusDistance = (float)plusValue / (float)(maxValue - minValue) * rect.Height;
                                    minusDistance = (float)minusValue / (float)(maxValue - minValue) * rect.Height;

                                    // The error bar's anchor is moved from the axis line to the
                                    // point's own height. It goes up on screen unless the value
                                    // axis is reversed.
                                    if (!axisY.IsPlotOrderReversed)
                                    {
                                        middleLinePointForErrorBar.Y -= (float)distanceHeight;
                                    }
                                    else
                                    {
                                        middleLinePointForErrorBar.Y += (float)distanceHeight;
                                    }
                                }

                                //Have to do this. when to compare different charttype, one series of bar chart always need group
                                if (item.Equals(aSeries))
                                    errorBar.AddErrorBarInfo(middleLinePointForErrorBar, plusDistance, minusDistance);
                            }

                            // Screen Y grows downward, so a positive offset moves the point up
                            // unless the value axis is reversed.
                            if (!axisY.IsPlotOrderReversed)
                            {
                                y -= distanceHeight;
                            }
                            else
                            {
                                y += distanceHeight;
                            }

                            // The pixel position used for the line, the marker and the data label.
                            PointF pointF = new PointF((float)x, (float)y);

                            // Every category index is recorded in validIndexList, whether the
                            // entry is a point or a null placeholder.
                            pointsInOneEntry.Add(pointF);
                            validIndexList.Add(i);
                            if (item.Equals(aSeries))
                            {
                                // Drop lines, markers and data labels are produced only for
                                // aSeries. Other series are processed only to feed the high-low
                                // and up/down-bar pass.
                                if (hasDropLines)
                                {

                                    // A drop line runs straight from the point down to the
                                    // category axis line.
                                    if (!negative)
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)x, (float)y,
                                            (float)x, categoryAxisY, dropLine);
                                    }
                                    else
                                    {
                                        // For an over-range point, the drop line starts at
                                        // categoryAxisY minus the plot height, since y +
                                        // distanceHeight − rect.Height reduces to that. So it
                                        // spans exactly one plot height.
                                        float newHeightPoint;

                                        if (!axisY.IsPlotOrderReversed)
                                        {
                                            newHeightPoint = (float)(y + distanceHeight - rect.Height);
                                        }
                                        else
                                        {
                                            newHeightPoint = (float)(y - distanceHeight + rect.Height);
                                        }

                                        LineHelperChart2003.RenderLine(g, (float)x, newHeightPoint,
                                            (float)x, categoryAxisY, dropLine);
                                    }
                                }

                                // Over-range points are left out of the marker list.
                                if (!negative)
                                {
                                    pointsOfLineChart.Add(pointF);
                                }

                                object[] objArr = new object[] { seriesIndex, i, pointF, axisX };
                                // Labels are queued only for values within the axis range. Drawing
                                // is deferred to RenderDataLabelAsLine.
                                if (IsLineDataLabelShown(chartPoint, maxValue, minValue))
                                {
                                    paramOfDataLabels.Add(objArr);
                                }
                            }
                        }
                        else
                        {
                            // Keeps index alignment for points that are not plotted or are #N/A.
                            // The marker list gets a null too, which RenderMarkerByPointList
                            // skips.
                            pointsInOneEntry.Add(null);
                            validIndexList.Add(i);
                            if (item.Equals(aSeries))
                            {
                                pointsOfLineChart.Add(null);
                            }
                        }
                    }
                    else
                    {
                        pointsInOneEntry.Add(null);
                        validIndexList.Add(i);
                        if (item.Equals(aSeries))
                        {
                            pointsOfLineChart.Add(null);
                        }
                    }
                }

                // Only aSeries's own line is stroked here, using the pen built from its line
                // format, which is disposed after drawing.
                if (item.Equals(aSeries))
                {
                    using (Internal.Rendering.GarmenixPen aPen = LineHelperChart2003.GetLinePen(item.LineInternal))
                    {
                        RenderLineByPointList(g, aSeries, pointsInOneEntry, validIndexList, aPen, rect);
                    }
                }

                // Every processed series contributes its list, including aSeries, in processing
                // order.
                seriesPointLocationCollection.Add(pointsInOneEntry);
            }

            //過個index, the point location would be each series
            for (int i = 0; i < maxPointsCount; i++)
            {
                // Per category: the Inited flags track whether at least two series have a point
                // there. The far values hold the smallest and largest screen Y. The line values
                // hold the Y of the first and the last series, when they have points there.
                bool lineUpDownBarTopInited = false;
                bool lineUpDownBarBottomInited = false;
                float heightOfFarTop = 0, heightOfFarBottom = 0;
                float middleOfHighLowLine = 0;
                bool lineUpDownNeedDrawTop = false, lineUpDownNeedDrawBottom = false;
                float valueOfLineTop = 0, valueOfLineBottom = 0;

                //To get the related max or/and min value of one of group. and, if needs, LineUpDownBars could be got
                for (int j = 0; j < seriesPointLocationCollection.Count; j++)
                {
                    ArrayList pointsInOneEntry = (ArrayList)seriesPointLocationCollection[j];

                    // Series that are shorter, or that have a null at this index, are left out of
                    // this category.
                    if (pointsInOneEntry.Count > i && pointsInOneEntry[i] != null)
                    {
                        PointF point = (PointF)pointsInOneEntry[i];
                        // The X of the last series with a point here is used for the high-low line
                        // and for centring the bar. Series share X per category, so any one of
                        // them serves.
                        middleOfHighLowLine = point.X;
                        // The first point seeds heightOfFarBottom. The second point decides which
                        // of the two is top and which is bottom. Later points only widen the
                        // range.
                        if (!lineUpDownBarTopInited)
                        {
                            heightOfFarBottom = point.Y;
                            lineUpDownBarTopInited = true;
                        }
                        else
                        {
                            if (!lineUpDownBarBottomInited)
                            {
                                if (heightOfFarBottom < point.Y)
                                {
                                    heightOfFarTop = heightOfFarBottom;
                                    heightOfFarBottom = point.Y;

                                    lineUpDownBarBottomInited = true;
                                }
                                else
                                {
                                    heightOfFarTop = point.Y;

                                    lineUpDownBarBottomInited = true;
                                }

                            }
                            else
                            {
                                if (heightOfFarBottom < point.Y)
                                    heightOfFarBottom = point.Y;
                                if (heightOfFarTop > point.Y)
                                    heightOfFarTop = point.Y;
                            }
                        }

                        // With a single series, j == 0 is also the last index, but only the bottom
                        // branch runs. So up/down bars need at least two series lists.
                        if (j == 0)
                        {
                            valueOfLineBottom = point.Y;
                            lineUpDownNeedDrawBottom = true;
                        }
                        else if (j == seriesPointLocationCollection.Count - 1)
                        {
                            valueOfLineTop = point.Y;
                            lineUpDownNeedDrawTop = true;
                        }
                    }
                }

                // To draw high low lines
                if (aSeries.HasHighLowLines
                    & lineUpDownBarTopInited
                    & lineUpDownBarBottomInited)
                {
                    // The same X is passed for both ends. ReviseLineByPlotArea may clamp the Y
                    // ends to just outside the plot, or return false when the whole line lies
                    // beyond one side, in which case nothing is drawn.
                    if (ReviseLineByPlotArea(axisY.MajorTickLength, rect, ref middleOfHighLowLine, ref heightOfFarBottom,
                        ref middleOfHighLowLine, ref heightOfFarTop))
                        LineHelperChart2003.RenderLine(g, middleOfHighLowLine, heightOfFarBottom, middleOfHighLowLine, heightOfFarTop, highLowLine);
                }

                //To Draw up downbars
                if (aSeries.HasUpDownBars)
                {
                    if (lineUpDownNeedDrawTop & lineUpDownNeedDrawBottom)
                    {
                        // Bar width is the slot width divided by 1 + gap/100. For example, density
                        // 150 and gap width 150 give 150/2.5 = 60.
                        int width = (int)(density / (1 + preWidth));
                        RectangleF rectangle = new RectangleF();
                        // A smaller or equal screen Y for the first series means its point is
                        // drawn at or above the last series' point, and that case uses the
                        // down-bar format. Otherwise the up-bar format is used, with the rectangle
                        // spanning the two Y values.
                        if (valueOfLineBottom <= valueOfLineTop)
                        {
                            rectangle.Width = width;
                            rectangle.Height = valueOfLineTop - valueOfLineBottom;
                            rectangle.X = middleOfHighLowLine - rectangle.Width / 2.0f;
                            rectangle.Y = valueOfLineBottom;
                            RenderUpDownBar(g, downbars, rectangle);
                        }
                        else
                        {
                            rectangle.Width = width;
                            rectangle.Height = valueOfLineBottom - valueOfLineTop;
                            rectangle.X = middleOfHighLowLine - rectangle.Width / 2.0f;
                            rectangle.Y = valueOfLineTop;
                            RenderUpDownBar(g, upbars, rectangle);
                        }
                    }
                }
            }

            //Draw markers
            RenderMarkerByPointList(g, aSeries, pointsOfLineChart, rect);

            // Markers are drawn after the line, drop lines, high-low lines and bars, so they are
            // painted over them.
            return paramOfDataLabels;
        }

        /// <summary>
        /// A label is shown only for a numeric value within the inclusive range [minValue,
        /// maxValue]. For example, with a maximum of 100, a value of exactly 100 is labelled and
        /// 100.5 is not.
        /// </summary>
        private static bool IsLineDataLabelShown(ChartPointRender2003 point,
            double maxValue, double minValue)
        {
            if (point.YValueIsErrorNA)
            {
                return false;
            }

            if (point.YValue > maxValue)
            {
                return false;
            }
            if (point.YValue < minValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps a line's ends within a margin of 1.5 major tick lengths around the plot area. It
        /// returns false when both ends lie beyond that margin on the same side, and otherwise
        /// clamps each coordinate to the margin. For example, with tick length 5 the margin is 7.5,
        /// so with plot top 50, y = 10 becomes 42.5.
        /// </summary>
        private static bool ReviseLineByPlotArea(int majorTickLength, Rectangle plotArea, ref float x1, ref float y1, ref float x2, ref float y2)
        {
            float dis = majorTickLength * 1.5f;//Experience data

            // The reject test uses <= and >=, so a line whose ends both lie exactly on the margin
            // is rejected. The clamps below use strict comparisons.
            if ((x1 + dis <= plotArea.X && x2 + dis <= plotArea.X) || (x1 - dis >= plotArea.Right && x2 - dis >= plotArea.Right))
            {
                return false;
            }
            if ((y1 + dis <= plotArea.Y && y2 + dis <= plotArea.Y) || (y1 - dis >= plotArea.Bottom && y2 - dis >= plotArea.Bottom))
            {
                return false;
            }
            if (x1 + dis < plotArea.X)
            {
                x1 = plotArea.X - dis;
            }
            if (x1 - dis > plotArea.Right)
            {
                x1 = plotArea.Right + dis;
            }
            if (x2 + dis < plotArea.X)
            {
                x2 = plotArea.X - dis;
            }
            if (x2 - dis > plotArea.Right)
            {
                x2 = plotArea.Right + dis;
            }
            if (y1 + dis < plotArea.Y)
            {
                y1 = plotArea.Y - dis;
            }
            if (y1 - dis > plotArea.Bottom)
            {
                y1 = plotArea.Bottom + dis;
            }
            if (y2 + dis < plotArea.Y)
            {
                y2 = plotArea.Y - dis;
            }
            if (y2 - dis > plotArea.Bottom)
            {
                y2 = plotArea.Bottom + dis;
            }
            return true;
        }

        /// <summary>
        /// Draws the labels queued by RenderLines. Each entry's object[] is unpacked in the order
        /// RenderLines built it.
        /// </summary>
        internal static void RenderDataLabelAsLine(AbstractGraphics g, ChartRender2003 chart,
                                          ArrayList paramOfDataLabels)
        {
            for (int i = 0; i < paramOfDataLabels.Count; i++)
            {
                object[] objs = (object[])paramOfDataLabels[i];

                int seriesIndex = (int)objs[0];
                int chartPointIndex = (int)objs[1];
                PointF pointF = (PointF)objs[2];
                AxisRender2003 axisX = (AxisRender2003)objs[3];
                // Label text is allowed up to 20% of the chart width when its size is measured.
                int scaleWidth = (int)(chart.Width * 0.2f);
                // The point's label settings are passed to the chart before the label is measured
                // and drawn.
                DataLabelsHelperChart2003.SetSourceDataLabels(chart, seriesIndex, chartPointIndex);
                RenderDataLabelsForLine(g, axisX, seriesIndex, chartPointIndex, pointF, scaleWidth);
            }
        }

        /// <summary>
        /// Places a single data label around its point's pixel position according to the label
        /// position, keeping it clear of the point's marker or bubble. It then stores the frame
        /// rectangle and renders the label.
        /// </summary>
        internal static void RenderDataLabelsForLine(AbstractGraphics g,
            AxisRender2003 axisX, int seriesIndex, int chartPointIndex, PointF pointF, int scaleWidth)
        {
            SeriesCollectionRender2003 seriesCollection = axisX.Chart.NSeriesInternal;
            SeriesRender2003 aSeries = seriesCollection.GetInternalSeries(seriesIndex);
            ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
            DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;

            SizeF size = DataLabelsHelperChart2003.GetDataLabelsSize(g, axisX, seriesCollection,
                seriesIndex, chartPointIndex, scaleWidth);
            float x = 0;
            float y = 0;

            // blank is the gap between the point and the label: 4 pixels plus half the bubble size
            // for bubble series, or plus half the marker size, truncated, when a marker style is
            // set. For example, marker size 7 gives 4 + 3 = 7.
            float blank = 4;

            if (aSeries.Type == ChartTypeChart.Bubble || aSeries.Type == ChartTypeChart.Bubble3D)
            {
                blank += chartPoint.BubbleSizePixel / 2f;
            }
            else
            {
                if (chartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.None)
                    blank += (int)(chartPoint.MarkerInternal.MarkerSize / 2f);
            }

            LabelPositionTypeChart position = dataLabels.LabelPosition;
            // A custom position is replaced by the automatic position for the series type, so the
            // switch always sees a concrete placement.
            if (position == LabelPositionTypeChart.Custom)
                position = DataLabelsHelperChart2003.GetAutoLabelPosition(seriesCollection[seriesIndex].Type);
            switch (position)
            {
                case LabelPositionTypeChart.Center:
                    x = pointF.X - size.Width / 2;
                    y = pointF.Y - size.Height / 2;
                    break;
                // Above places the label centred over the point, offset by its height, the gap and
                // the frame margin. For example, a 40×12 label at (100,200) with blank 7 starts at
                // x = 80, y = 181 − FrameBlank.
                case LabelPositionTypeChart.Above:
                    x = pointF.X - size.Width / 2;
                    y = pointF.Y - size.Height - blank;
                    y -= DataLabelsHelperChart2003.FrameBlank;
                    break;
                case LabelPositionTypeChart.Below:
                    x = pointF.X - size.Width / 2;
                    y = pointF.Y + blank;
                    y += DataLabelsHelperChart2003.FrameBlank;
                    break;
                case LabelPositionTypeChart.Left:
                    x = pointF.X - size.Width - blank;
                    y = pointF.Y - size.Height / 2;
                    if (dataLabels.IsLegendKeyShown)
                    {
                        x -= DataLabelsHelperChart2003.FrameBlank;
                    }
                    break;
                // Every position not handled above, including Right, places the label to the right
                // of the point and centres it vertically. The frame margin is added when a legend
                // key is shown.
                default:
                    x = pointF.X + blank;
                    y = pointF.Y - size.Height / 2;
                    if (dataLabels.IsLegendKeyShown)
                    {
                        x += DataLabelsHelperChart2003.FrameBlank;
                    }
                    break;
            }

            // The position is rounded with ToGeneralInt and the size is rounded up with
            // ToCeilingInt. DefaultRect is assigned before SetActualRect is called, and ActualRect
            // is what is then passed to RenderDataLabels.
            dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(
                UtilDrawing.ToGeneralInt(x), UtilDrawing.ToGeneralInt(y), UtilDrawing.ToCeilingInt(size.Width), UtilDrawing.ToCeilingInt(size.Height));
            dataLabels.ChartFrameInternal.SetActualRect();

            //Transfer sorceDataLabels to Chart
            DataLabelsHelperChart2003.SetSourceDataLabels(aSeries.Chart, seriesIndex, chartPointIndex);
            //Do RenderDataLabels
            DataLabelsHelperChart2003.RenderDataLabels(g, axisX, seriesCollection,
                seriesIndex, chartPointIndex, dataLabels.ChartFrameInternal.ActualRect);
        }
    }
}
