/*
 * Turns chart series data into pixel geometry for line charts and draws it: straight or smoothed
 * polylines, segments clipped to the plot area, high-low and drop lines, up-down bars and data
 * labels. BuildSeriesPoints is the entry point. It maps each category index and value into the
 * clip rectangle, hands the drawn series' points to DrawSeriesLines, and returns label records
 * that DrawDataLabelBatch later passes one by one to PositionDataLabel. DrawSmoothSeries splits a
 * point run into pieces and draws each through DrawSplineRange, which lowers the curve tension for
 * large coordinate spans. The clipping and duplicate-thinning helpers work only on the PointF
 * values passed to them and share no state.
 */
using System;
using System.Drawing;

#pragma warning disable 1591

internal partial struct ChartGeometry
{
    /// <summary>
    /// Strokes an ordered list of boxed PointF values with the border's fill format, either as one
    /// segment or as a path through all points.
    /// </summary>
    private static void DrawPointPath(RenderContext graphics, System.Collections.ArrayList points, ChartElement3 border)
    {
        // Exactly two points are drawn as a single segment, with no path objects created.
        if (points.Count == 2)
        {
            border.GetFillFormat().Draw((PointF)points[0], (PointF)points[1]);
            return;
        }
        // Longer lists are joined into one open path of straight lines and drawn in a single call.
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        System.Drawing.PointF[] arr = ToPointArray(points);
        path.AddLines(arr);
        System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
        borderPath.AddLines(arr);
        LinePen region = border.GetFillFormat().CreatePen(borderPath);
        border.GetFillFormat().Draw(path);
        // Every disposable created above is released once drawing has finished.
        region.Dispose(); 
        borderPath.Dispose(); 
        path.Dispose();
    }

    /// <summary>
    /// Computes the overlap of two rectangles: the larger left and top edges and the smaller right
    /// and bottom edges. For (0,0,10,10) and (5,5,10,10) the result is (5,5,5,5).
    /// </summary>
    private static RectangleF IntersectRectangles(RectangleF rect1, RectangleF rect2)
    {
        float x1 = rect1.Left;
        float y1 = rect1.Top;
        float x2 = rect1.Right;
        float y2 = rect1.Bottom;
        if (x1 < rect2.X)
        {
            x1 = rect2.X;
        }
        if (y1 < rect2.Y)
        {
            y1 = rect2.Y;
        }
        if (x2 > rect2.Right)
        {
            x2 = rect2.Right;
        }
        if (y2 > rect2.Bottom)
        {
            y2 = rect2.Bottom;
        }
        // When the rectangles do not overlap, the width or height comes out negative; no empty
        // rectangle is substituted.
        return new RectangleF(x1, y1, x2 - x1, y2 - y1);
    }

    /// <summary>
    /// Returns the part of the segment point1–point2 that lies inside rect as a two-element array,
    /// or null when nothing of it remains. Rectangle edges count as inside.
    /// </summary>
    private static PointF[] ClipSegmentToRectangle(Rectangle rect, PointF point1, PointF point2)
    {
        bool flag = true;
        // A vertical segment inside the horizontal span has its Y values clamped to the rectangle.
        // If both land on the same edge, as (10,-20)–(10,-5) against (0,0,100,50) clamping both to
        // 0, the segment lay wholly outside and null is returned.
        if (point1.X == point2.X)
        {
            if (rect.X <= point1.X && point1.X <= rect.Right)
            {
                point1.Y = ClampValue(point1.Y, rect.Y, rect.Bottom);
                point2.Y = ClampValue(point2.Y, rect.Y, rect.Bottom);
                if (point1.Y == point2.Y)
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else if (point1.Y == point2.Y)
        {
            // A horizontal segment is handled the same way, with X clamped to the rectangle's left
            // and right edges.
            if (rect.Y <= point1.Y && point1.Y <= rect.Bottom)
            {
                point1.X = ClampValue(point1.X, rect.X, rect.Right);
                point2.X = ClampValue(point2.X, rect.X, rect.Right);
                if (point1.X == point2.X)
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
        }
        else
        {
            // For a sloped segment, each endpoint is tested for containment. When both are inside,
            // p stays null and the endpoints are returned unchanged.
            bool flag1 = false;
            if (rect.X <= point1.X && point1.X <= rect.Right
                && rect.Y <= point1.Y && point1.Y <= rect.Bottom)
            {
                flag1 = true;
            }
            bool flag2 = false;
            if (rect.X <= point2.X && point2.X <= rect.Right
                && rect.Y <= point2.Y && point2.Y <= rect.Bottom)
            {
                flag2 = true;
            }
            System.Drawing.PointF[] p = null;
            // ComputeClipIntersection receives the inside endpoint first, so that point can become
            // the first point of the clipped segment.
            if (flag1 && !flag2)
            {
                p = ComputeClipIntersection(rect, point1, point2, false);
            }
            else if (!flag1 && flag2)
            {
                p = ComputeClipIntersection(rect, point2, point1, false);
            }
            else if (!flag1 && !flag2)
            {
                // With neither endpoint inside, the call passes true for the last argument, and a
                // null result means the line misses the rectangle.
                p = ComputeClipIntersection(rect, point2, point1, true);
            }
            if (!flag1 || !flag2)
            {
                if (p != null)
                {
                    point1 = p[0];
                    point2 = p[1];
                }
                else
                {
                    flag = false;
                }
            }
        }
        if (flag)
        {
            return new System.Drawing.PointF[2] { point1, point2 };
        }
        return null;
    }

    /// <summary>
    /// Clips a sloped segment against rect using the line equation y = k·x + b, where x here holds
    /// b. point3X and point4X are where the line crosses the top and bottom edges. Example: (10,20)
    /// and (30,60) give b = (600−600)/20 = 0 and k = 20/10 = 2. Against (0,0,100,50), point3X = 0
    /// and point4X = 25. Only point4X lies within [10,30], so the result is (10,20)–(25,50).
    /// </summary>
    private static PointF[] ComputeClipIntersection(Rectangle rect, PointF point1, PointF point2, bool sorteable)
    {
        // The y-intercept comes from the two-point form; a vertical segment would divide by zero
        // here, which is why ClipSegmentToRectangle handles those separately.
        float x = (point1.Y * point2.X - point1.X * point2.Y) / (point2.X - point1.X);
        float k = (point1.Y - x) / point1.X;
        float point3X = (rect.Y - x) / k;
        float point4X = (rect.Bottom - x) / k;
        float minX=point1.X;
        float maxX=point2.X;
        if(point1.X>point2.X)
        {
            minX=point2.X;
            maxX=point1.X;
        }
        PointF[] p = new PointF[2];
        for(int i=0;i<p.Length;i++)
        {
            p[i]=PointF.Empty;
        }
        bool flag1 = true;
        float d = 0;
        // Both edge crossings fall within the segment's X range, so the segment passes through
        // both the top and the bottom edges.
        if (minX <= point3X && point3X <= maxX && minX <= point4X && point4X <= maxX)
        {
            if (rect.X <= point3X && point3X <= rect.Right && rect.X <= point4X && point4X <= rect.Right)
            {
                p[0].X = point3X;
                p[0].Y = rect.Y;
                p[1].X = point4X;
                p[1].Y = rect.Bottom;
            }
            else if (rect.X <= point3X && point3X <= rect.Right)
            {
                p[0].X = point3X;
                p[0].Y = rect.Y;
                d = point4X;
            }
            else if (rect.X <= point4X && point4X <= rect.Right)
            {
                p[0].X = point4X;
                p[0].Y = rect.Bottom;
                d = point3X;
            }
            else
            {
                flag1 = false;
            }
        }
        else if (minX <= point3X && point3X <= maxX)
        {
            // Only the top crossing is on the segment, so point1 is kept and the crossing, when it
            // is inside the horizontal span, becomes the second point.
            p[0] = point1;
            if (rect.X <= point3X && point3X <= rect.Right)
            {
                p[1].X = point3X;
                p[1].Y = rect.Y;
            }
            else
            {
                d = point3X;
            }
        }
        else if (point4X <= maxX)
        {
            // Branches keyed on the bottom crossing, point4X, keep point1 as the start. A crossing
            // outside the left-right span leaves its X in d, to be clamped and re-projected below.
            if (minX <= point4X)
            {
                p[0] = point1;
                if (rect.X <= point4X && point4X <= rect.Right)
                {
                    p[1].X = point4X;
                    p[1].Y = rect.Bottom;
                }
                else
                {
                    d = point4X;
                }
            }
            else
            {
                // Here the bottom crossing lies left of the segment's range. A clamped X from d,
                // or the right edge when the segment runs past it, is used instead.
                p[0] = point1;
                if (rect.X <= point4X - 0.1 && point4X <= rect.Right)
                {
                    p[1].X = point4X;
                    p[1].Y = rect.Bottom;
                }
                else if (maxX <= rect.Right)
                {
                    d = point4X;
                }
                else
                {
                    d = rect.Right;
                }
            }
        }
        else if (minX <= point4X)
        {
            // A bottom crossing to the right of the segment either gives no usable end point, or
            // forces the end X to the left or right edge.
            if (point4X <= maxX)
            {
                flag1 = false;
            }
            else
            {
                p[0] = point1;
                if (rect.X <= point4X && (int)point4X <= rect.Right)
                {
                    d = rect.X;
                }
                else if (maxX <= rect.Right)
                {
                    flag1 = false;
                }
                else
                {
                    d = rect.Right;
                }
            }
        }
        else
        {
            flag1 = false;
        }
        // d doubles as a marker: zero means no second point is derived. Otherwise its X is clamped
        // into [rect.X, rect.Right] and Y is recomputed from the line as k·X + b.
        if (d != 0)
        {
            p[1].X = ClampValue(d,rect.X,rect.Right);
            p[1].Y = (k * p[1].X + x);
        }
        if (flag1)
        {
            return p;
        }
        return null;
    }

    /// <summary>
    /// Clamps value into [minValue, maxValue]. The lower bound is checked first, so if minValue
    /// exceeds maxValue, a value below minValue returns minValue.
    /// </summary>
    private static float ClampValue(float value, float minValue, float maxValue)
    {
        if (value < minValue)
        {
            value = minValue;
        }
        else if (value > maxValue)
        {
            value = maxValue;
        }
        return value;
    }

    /// <summary>
    /// Removes, in place, each point that lies within one pixel in both X and Y of the last point
    /// kept. A run of tiny steps therefore collapses until the drift reaches one pixel.
    /// </summary>
    private static void RemoveDuplicateListPoints(System.Collections.ArrayList points)
    {
        PointF priorPoint = PointF.Empty;
        if (points.Count > 0)
        {
            priorPoint = (PointF)points[0];
        }
        // Example: (0,0),(0.5,0.5),(0.9,0.9),(1.5,1.5). The next two points are both removed
        // against (0,0), leaving (0,0),(1.5,1.5).
        for (int i = 1; i < points.Count; i++)
        {
            PointF point = (PointF)points[i];
            // Thinning stops as soon as two or fewer points remain, so a line is never reduced
            // below its two end points.
            if (points.Count <= 2)
                break;
            if (Math.Abs(priorPoint.X - point.X) < 1 &&
                Math.Abs(priorPoint.Y - point.Y) < 1)
            {
                // After RemoveAt, the later points shift down, and i-- makes the loop examine the
                // same index again.
                points.RemoveAt(i);
                i--;
            }
            else
            {
                priorPoint = (PointF)points[i];
            }
        }
    }

    /// <summary>
    /// Does the same one-pixel thinning as RemoveDuplicateListPoints without changing the input.
    /// Removed slots are flagged in removed and compacted afterwards.
    /// </summary>
    private static PointF[] RemoveDuplicateArrayPoints(PointF[] points)
    {
        PointF priorPoint = PointF.Empty;
        if (points.Length != 0)
        {
            priorPoint = points[0];
        }
        int num = 0;
        bool[] removed = new bool[points.Length];
        for (int i = 1; i < points.Length; i++)
        {
            PointF point = points[i];
            // num counts the points removed so far, so the loop stops once the points left would
            // number two or fewer.
            if (points.Length - num <= 2)
                break;
            if (Math.Abs(priorPoint.X - point.X) < 1 &&
                Math.Abs(priorPoint.Y - point.Y) < 1)
            {
                // Removed slots are flagged in removed and compacted below. When nothing was
                // removed, the same array instance is returned.
                removed[i] = true;
                ++num;
            }
            else
            {
                priorPoint = points[i];
            }
        }
        if (num > 0)
        {
            System.Drawing.PointF[] emptied = new PointF[points.Length - num];
            int newCount = 0;
            for (int i = 0; i < points.Length; i++)
            {
                if (removed[i] == false)
                {
                    emptied[newCount] = points[i];
                    newCount++;
                }
            }
            return emptied;
        }
        return points;
    }

    /// <summary>
    /// Copies a list of boxed PointF values into a new array of the same length and order. Every
    /// entry must be a PointF, because the unboxing cast of a null entry throws.
    /// </summary>
    internal static PointF[] ToPointArray(System.Collections.IList values)
    {
        PointF[] points = new PointF[values.Count];
        DrawingUtils.ProcessPoints(points);
        for (int i = 0; i < values.Count; i++)
        {
            // DrawingUtils.ProcessPoints has already been applied to the new array; each slot is
            // then overwritten with the list value.
            points[i] = (PointF)values[i];
        }
        return points;
    }

    /// <summary>
    /// Draws points as a smoothed curve. The range being smoothed is the last flags.Count entries
    /// of points: missnum is that range's starting offset into arr, and clausenum is its segment
    /// count. Each piece drawn separately advances missnum and lowers clausenum by the same segment
    /// count, so the final call covers only the rest.
    /// </summary>
    private static void DrawSmoothSeries(RenderContext graphics, ChartElement3 border, System.Collections.ArrayList flags, System.Collections.ArrayList points, Rectangle rect)
    {
        System.Collections.ArrayList subflags;
        LinePen region = null;
        System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
        System.Drawing.PointF[] arr = ToPointArray(points);
        // With fewer than two points there is nothing to curve, so the method returns before
        // creating a pen.
        if (arr.Length > 1)
        {
            borderPath.AddCurve(arr);
            region = border.GetFillFormat().CreatePen(borderPath);
        }
        else
        {
            borderPath.Dispose();
            return;
        }
        // edgeRate is the tension for pieces that cross the clip rectangle, and rd is the tension
        // used elsewhere.
        float edgeRate = 0.3f;
        float rd = 0.5f;
        int missnum = points.Count - flags.Count;
        int clausenum = flags.Count - 1;

        // With fewer than three flagged points, the whole range is drawn in one call: straight
        // lines for two points, otherwise a curve from offset missnum.
        if (flags.Count < 3)
        {
            if (arr.Length <= 2)
            {
                graphics.DrawLines(region, arr);
            }
            else
            {
                graphics.DrawCurve(region, arr, missnum, clausenum, rd);
            }
        }
        else
        {
            subflags = new System.Collections.ArrayList();

            bool clause = false;
            bool cutedge = false;
            bool onlyOuter = false;
            // Walks the flagged points and builds runs in subflags. A run is flushed whenever it
            // turns very steep or crosses the clip rectangle's boundary, and the next run starts
            // at the current point.
            for (int i = 0; i < flags.Count; i++)
            {
                PointF point = (PointF)flags[i];
                if(i>0)
                {
                    PointF point0 = (PointF)flags[i-1];
                    // A point within half a pixel of the previous flag, not of the last kept
                    // point, is skipped.
                    if (Math.Abs(point.X - point0.X) < 0.5 &&
                        Math.Abs(point.Y - point0.Y) < 0.5)
                    {
                        continue;
                    }
                }
                subflags.Add(point);
                if (subflags.Count >= 3)
                {
                    PointF p1, p2, p3;
                    p1 = (PointF)subflags[subflags.Count - 3];
                    p2 = (PointF)subflags[subflags.Count - 2];
                    p3 = point;
                    // k2 is the slope of the newest segment, and h1 and h2 are the vertical rises
                    // of the last two segments. A vertical segment gives an infinite slope under
                    // float division.
                    float k2 = (p3.Y - p2.Y) / (p3.X - p2.X);
                    float h1 = (p2.Y - p1.Y);
                    float h2 = (p3.Y - p2.Y);
                    // A slope steeper than 10 flushes the run. Example: k2 = 20 gives tension 2/20
                    // = 0.1 for its last three points, which keeps a steep jump from overshooting.
                    if (Math.Abs(k2) > 10)
                    {
                        // Runs of six or more points draw everything up to the third-last point at
                        // normal tension. The closing three points share one point with that part,
                        // so the curve stays joined.
                        if (subflags.Count >= 6)
                        {
                            PointF[] subarr = CopyPointRange(subflags, 0, subflags.Count - 3);
                            DrawSplineSegments(graphics, region, subarr, rd);
                            float subRate = 2.0f / (float)Math.Abs(k2);
                            subarr = CopyPointRange(subflags, subflags.Count - 3, subflags.Count - 1);
                            DrawSplineSegments(graphics, region, subarr, subRate);
                        }
                        else
                        {
                            float subRate = 2.0f / (float)Math.Abs(k2);
                            DrawSplineSegments(graphics, region, ToPointArray(subflags), subRate);
                        }
                        missnum += subflags.Count - 1;
                        clausenum -= subflags.Count - 1;
                        subflags.Clear();
                        subflags.Add(point);
                        clause = false;
                        cutedge = false;
                        // The new run starts at the current point. If that point is outside rect,
                        // the run is marked as outer-only for the final draw.
                        if (IsPointOutside(point, rect))
                        {
                            clause = true;
                            onlyOuter = true;
                        }
                    }
                    // Flat segments, or ones that do not rise at least eight times faster than the
                    // segment before, skip the boundary handling below.
                    if (Math.Abs(k2) < 2 || h2 / h1 < 8)
                    {
                        continue;
                    }
                }
                // inner is true when the point lies outside rect.
                bool inner = IsPointOutside(point, rect);
                if (inner)
                {
                    // An outside point that follows an inside one (cutedge) gathers every
                    // following outside point into the same run.
                    if (cutedge)
                    {
                        // originalCount is the index in subflags of the last inside point before
                        // the crossing.
                        int originalCount = subflags.Count - 1 - 1;
                        i++;
                        for (; i < flags.Count; i++)
                        {
                            PointF point2 = (PointF)flags[i];
                            if (IsPointOutside(point2, rect) == false)
                                break;
                            subflags.Add(point2);
                        }
                        // i steps back one, so the for loop's increment lands on the first inside
                        // point after the gathered outside points.
                        i--;
                        // A two-point run, or one with no inside points before the crossing, is
                        // drawn entirely at edge tension.
                        if (subflags.Count == 2 || originalCount == 0)
                        {
                            missnum += subflags.Count - 1;
                            clausenum -= subflags.Count - 1;
                            DrawSplineSegments(graphics, region, ToPointArray(subflags), edgeRate);
                            subflags.Clear();
                            subflags.Add(point);
                            clause = false;
                            cutedge = false;
                        }
                        else if (subflags.Count > 2)
                        {
                            missnum += subflags.Count - 1;
                            clausenum -= subflags.Count - 1;
                            // The inside part up to the crossing is drawn at normal tension and
                            // the outside part at edge tension. The two pieces share the crossing
                            // point.
                            graphics.DrawCurve(region, CopyPointRange(subflags, 0, originalCount), rd);
                            DrawSplineSegments(graphics, region, CopyPointRange(subflags, originalCount, subflags.Count - 1), edgeRate);
                            subflags.Clear();
                            subflags.Add(point);
                            clause = false;
                            cutedge = false;
                        }
                    }
                }
                else if (clause)
                {
                    // An inside point following outside ones closes the outer run, which is drawn
                    // at edge tension.
                    missnum += subflags.Count - 1;
                    clausenum -= subflags.Count - 1;
                    DrawSplineSegments(graphics, region, ToPointArray(subflags), edgeRate);
                    subflags.Clear();
                    subflags.Add(point);
                    clause = false;
                    cutedge = false;
                }
                // clause records that the last point was outside and cutedge that it was inside.
                // The next boundary crossing reads these flags.
                if (inner)
                {
                    clause = true;
                }
                else
                {
                    cutedge = true;
                }
            }
            // A leftover run of two or more points is drawn. One point alone has no segment to
            // draw.
            if (subflags.Count > 1)
            {
                System.Drawing.PointF[] subArr = ToPointArray(subflags);
                // A run that began outside after a steep break is drawn by itself at edge tension.
                if (onlyOuter)
                {
                    DrawSplineSegments(graphics, region, subArr, edgeRate);
                }
                else if (clause)
                {
                    // When the last point was outside, the remaining range of the full array is
                    // drawn from offset missnum at edge tension.
                    DrawSplineRange(graphics, region, arr, missnum, clausenum, edgeRate);
                }
                else
                {
                    // If nothing has been split off, or the segment count equals the run length,
                    // the full array is used instead of the run.
                    if (missnum == 0 || clausenum == subArr.Length)
                    {
                        subArr = arr;
                    }
                    else if (subArr.Length > 10)
                    {
                        // A run of more than ten points is drawn on its own from its start, with
                        // offset zero.
                        missnum = 0;
                    }
                    if (missnum == 0)
                    {
                        if (subArr.Length <= 2)
                        {
                            graphics.DrawLines(region, subArr);
                        }
                        else
                        {
                            graphics.DrawCurve(region, subArr, 0, clausenum, rd);
                        }
                    }
                    else
                    {
                        if (arr.Length <= 2)
                        {
                            graphics.DrawLines(region, arr);
                        }
                        else
                        {
                            graphics.DrawCurve(region, arr, missnum, clausenum, rd);
                        }
                    }
                }
            }
        }
        if (region != null)
            region.Dispose();
        borderPath.Dispose();
    }

    /// <summary>
    /// Draws every segment of arr, from offset 0 with Length−1 segments, through DrawSplineRange.
    /// </summary>
    private static void DrawSplineSegments(RenderContext graphics, LinePen region, PointF[] arr, float rate)
    {
        DrawSplineRange(graphics, region, arr, 0, arr.Length - 1, rate);
    }

    /// <summary>
    /// Draws clause segments of arr starting at offset miss. The tension is scaled down for large
    /// coordinate spans, taking the bounding box over all of arr and not only the drawn range.
    /// </summary>
    private static void DrawSplineRange(RenderContext graphics, LinePen region, PointF[] arr, int miss, int clause, float rate)
    {
        int i;
        float minX = 0;
        float maxX = 0;
        float minY, maxY;
        minY = 0;
        maxY = 0;
        // The first point seeds the bounds, and later points widen them.
        for (i = 0; i < arr.Length; i++)
        {
            if (i == 0)
            {
                minX = arr[i].X;
                maxX = minX;
                minY = arr[i].Y;
                maxY = minY;
            }
            else
            {
                if (arr[i].X < minX)
                {
                    minX = arr[i].X;
                }
                if (arr[i].X > maxX)
                {
                    maxX = arr[i].X;
                }
                if (arr[i].Y < minY)
                {
                    minY = arr[i].Y;
                }
                if (arr[i].Y > maxY)
                {
                    maxY = arr[i].Y;
                }
            }
        }
        // The larger of the two orders of magnitude returned by DrawingUtils.GetOrderOfMagnitude
        // controls the scaling.
        int detaXBitCount = DrawingUtils.GetOrderOfMagnitude(maxX - minX);
        int detaYBitCount = DrawingUtils.GetOrderOfMagnitude(maxY - minY);
        int bitCount = detaXBitCount > detaYBitCount ? detaXBitCount : detaYBitCount;
        // Above 4, the tension shrinks tenfold per extra step. A magnitude of 6 multiplies rate by
        // 10^(4−6) = 0.01.
        if (bitCount > 4)
        {
            rate *= (float)Math.Pow(10, (4 - bitCount));
        }
        // Two or fewer points are joined with straight lines, and miss and clause are not used.
        if (arr.Length <= 2)
        {
            graphics.DrawLines(region, arr);
            return;
        }
        graphics.DrawCurve(region, arr, miss, clause, rate);
    }

    /// <summary>
    /// Copies values[beginIndex..endIndex], both ends inclusive, into a new array. Indices
    /// 0..Count−3 of a six-point list give four points.
    /// </summary>
    private static System.Drawing.PointF[] CopyPointRange(System.Collections.IList values, int beginIndex, int endIndex)
    {
        PointF[] points = new PointF[endIndex - beginIndex + 1];
        DrawingUtils.ProcessPoints(points);
        for (int i = beginIndex; i <= endIndex; i++)
        {
            points[i - beginIndex] = (PointF)values[i];
        }
        return points;
    }

    private static bool IsPointOutside(System.Drawing.PointF p, System.Drawing.Rectangle clipRect)
    {
        // The integer rectangle is widened to float so the containment test uses the same
        // inclusive edges as IsPointOutsideRect.
        System.Drawing.RectangleF clipRectF = new RectangleF(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height);
        return IsPointOutsideRect(p, clipRectF);
    }

    private static bool IsPointOutsideRect(System.Drawing.PointF p, System.Drawing.RectangleF clipRect)
    {
        // Points on the right or bottom edge count as inside.
        if (p.X < clipRect.X || p.X > clipRect.Right || p.Y < clipRect.Y || p.Y > clipRect.Bottom)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lays out one line series in pixel space. Every line series on the same axis group is mapped
    /// so that high-low, drop and up-down elements can compare points per category. It returns
    /// label records {series index, category index, point, category axis} for the drawn series, or
    /// null when axisOnly is set.
    /// </summary>
    internal static System.Collections.ArrayList BuildSeriesPoints(
        RenderContext graphics,
        ChartSeriesNode line, 
        System.Drawing.Rectangle clipRect, 
        float pos, 
        double min, 
        int catNum,
        bool axisOnly)
    {
        ChartAxisScale vaxis;
        ChartAxisScale yaxis;
        ChartTitle p = line.GetHost();
        AxisGroup axisGroup = line.GetAxisGroup();
        // vaxis supplies horizontal placement and yaxis the value scale. Which axis objects fill
        // those roles depends on the series' axis group.
        if (axisGroup == AxisGroup.Primary)
        {
            if (p.GetCanvas().UseSecondaryCategoryAxis)
                vaxis = p.GetSecondaryAxis();
            else
                vaxis = p.GetPrimaryAxis();
            yaxis = p.GetTitleAxis();
        }
        else
        {
            vaxis = p.GetSecondaryAxis();
            yaxis = p.GetValueAxis();
        }
        // A date category axis is laid out by LayoutStackedSeries, and that result is returned.
        if (vaxis.GetAxisKind() == AxisKind.Date)
        {
            return LayoutStackedSeries(graphics, line, clipRect, pos, min, axisOnly);
        }

        FormatConditionList canvas = p.GetCanvas();
        float gapRatio = line.GetGapWidth() / 100f;
        // On a logarithmic value axis, the bounds and the baseline value min are converted to log
        // space before scaling.
        double max = yaxis.IsLogScale() ? yaxis.ConvertToLog(yaxis.GetMaximum()) : yaxis.GetMaximum();
        double axisMin = yaxis.IsLogScale() ? yaxis.ConvertToLog(yaxis.GetMinimum()) : yaxis.GetMinimum();
        min = yaxis.IsLogScale() ? yaxis.ConvertToLog(min) : min;
        bool overlap = line.HasDropLines();
        LineStyle dropLineStyle = line.GetDropLineStyle();
        LineStyle highLowStyle = line.GetHighLowLineStyle();
        ChartLabelElement downBar = line.GetCategoryAxis();
        ChartLabelElement upBar = line.GetValueAxis();

        System.Collections.ArrayList result = new System.Collections.ArrayList();

        float xstep = 0;

        // A fixed axis maximum replaces the category count when sizing the slots.
        int count;
        if (vaxis.HasFixedMaximum)
            count = (int)vaxis.GetMaximum();
        else
            count = catNum;
        // Between-category placement uses count slots, with points at slot centres. Otherwise
        // points sit on count−1 intervals, at least 1, plus half a slot when HasHalfOffset is set.
        if (vaxis.IsBetweenCategories() || p.IsLegendVisible())
        {
            xstep = (count);
        }
        else
        {
            xstep = (count - 1);
            if (xstep == 0)
                xstep = 1;
            if (vaxis.HasHalfOffset)
            {
                xstep += 0.5f;
            }
        }
        // Example: a 400-pixel width with 5 categories gives 100 per step on ticks, so category 2
        // sits at X+200. Between categories it gives 80 per slot, and category 2 sits at X+160+40
        // = X+200.
        double width = (double)clipRect.Width / xstep;

        System.Collections.ArrayList al = new System.Collections.ArrayList();
        System.Collections.ArrayList flagArray = new System.Collections.ArrayList();

        // The loop maps every Line or LineWithDataMarkers series on the axis group, not just the
        // one being drawn.
        ChartType2[] lineTypes = new ChartType2[2] { ChartType2.Line, ChartType2.LineWithDataMarkers };
        System.Collections.IList subseries = canvas.GetSeriesByType(axisGroup, lineTypes);
        for (int disnum = 0; disnum < subseries.Count; disnum++)
        {
            ChartSeriesNode lineTemp = (ChartSeriesNode)subseries[disnum];
            
            // When IsClipped2 holds, only the drawn series is mapped.
            if (p.IsClipped2() && !lineTemp.Equals(line))
            {
                continue;
            }

            int seriesIndex = lineTemp.GetSeriesIndex();

            System.Collections.ArrayList points = new System.Collections.ArrayList();
            IndexList flag = new IndexList();

            DataPointCollection values = lineTemp.GetSeriesCollection();

            for (int i = 0; i < catNum; i++)
            {
                ChartElement3 cell = values.GetPointAt(i);

                // A missing or null cell adds a null placeholder, so indices in points and
                // flagArray stay aligned with category indices.
                if (cell == null)
                {
                    points.Add(null);
                    flag.Add(i);
                    if (lineTemp.Equals(line))
                    {
                        flagArray.Add(null);
                    }
                    continue;
                }
                else
                {
                    if (cell.IsNull())
                    {
                        points.Add(null);
                        flag.Add(i);
                        if (lineTemp.Equals(line))
                        {
                            flagArray.Add(null);
                        }
                        continue;
                    }
                }

                double cx = (float)width * i;
                if (vaxis.IsBetweenCategories() || p.IsLegendVisible())
                {
                    cx += (float)(width / 2);
                }
                // On a reversed category axis, X is measured leftward from the right edge.
                if (vaxis.IsReversed())
                {
                    cx = (clipRect.X + clipRect.Width - cx);
                }
                else
                {
                    cx = (clipRect.X + cx);
                }

                double y = pos;
                double cy = cell.GetValue();
                // The value becomes a pixel offset from the baseline pos. With min 0, bounds
                // 0..100 and height 300, a value of 25 gives r = 75, so y = pos − 75 on a
                // non-reversed axis.
                double r = ((cy - min) / (max - axisMin)) * clipRect.Height;

                // The offset is limited to ten plot heights either way, so values far off scale
                // still give bounded coordinates.
                if (r > 10 * clipRect.Height)
                    r = 10 * clipRect.Height;
                if (r < -10 * clipRect.Height)
                    r = -10 * clipRect.Height;

                // For the drawn series, a non-Center alignment of this object adds an error bar at
                // the point's pixel position. The bar's extents come from
                // ErrorBarDrawer.ComputeValueRange, scaled by the same pixels-per-unit ratio.
                DataLabel trendArea = line.GetFillFormat();

                if (
                    trendArea != null &&
                    lineTemp.Equals(line)
                    && (trendArea.GetAlignment() != Alignment.Center)
                    && !cell.IsNotPlotted()
                    )
                {
                    System.Drawing.PointF heightWidth = new PointF((float)cx, pos);
                    double target = 0;
                    double widInPath = 0;
                    float syn = 0;
                    float kas = 0;
                    ErrorBarDrawer.ComputeValueRange(yaxis, trendArea, cy, i, line.GetSeriesCollection(), catNum, ref target, ref widInPath);
                    if (!yaxis.IsLogScale())
                    {
                        syn = (float)target / (float)(max - axisMin) * clipRect.Height;
                        kas = (float)widInPath / (float)(max - axisMin) * clipRect.Height;
                    }
                    else
                    {
                        // On a log axis, both extents are measured relative to the point's own
                        // scaled height dh.
                        float dh = (float)cy / (float)(max - axisMin) * clipRect.Height;
                        syn = dh - (float)target / (float)(max - axisMin) * clipRect.Height;
                        kas = (float)widInPath / (float)(max - axisMin) * clipRect.Height - dh;
                    }
                    if (!yaxis.IsReversed())
                        heightWidth.Y -= (float)r;
                    else
                        heightWidth.Y += (float)r;
                    trendArea.AddErrorBar(heightWidth, syn, kas);
                }
                // With axisOnly set, no points are produced; only the error-bar side effects above
                // take place.
                if (!axisOnly)
                {
                    if (!yaxis.IsReversed())
                        y -= r;
                    else
                        y += r;

                    System.Drawing.PointF p1 = new PointF((float)cx, (float)y);
                    points.Add(p1);
                    flag.Add(i);
                    if (lineTemp.Equals(line))
                    {
                        flagArray.Add(p1);
                        // Label records use this element order, and DrawDataLabelBatch unpacks
                        // them in the same order. Values outside the axis bounds get no record.
                        object[] table = new object[4] {
                                                        seriesIndex, 
                                                        i, 
                                                        p1, 
                                                        vaxis
                                                    };
                        if (IsValueInRange(cell, max, axisMin))
                            result.Add(table);
                    }
                }
            }
            // Only the drawn series' lines are stroked here, but every series' points go into al
            // for the per-category comparisons below.
            if (!axisOnly)
            {
                if (lineTemp.Equals(line))
                {
                    DrawSeriesLines(graphics, line, points, flag, clipRect);
                }
                al.Add(points);
            }
        }

        if (axisOnly)
        {
            return null;
        }

        // Marker positions are updated through LinePlotter when the series has markers; otherwise
        // the points are stored in ExtraItems.
        if (!p.IsClipped2())
        {
            if (line.HasSeriesWithMarkers())
            {
                LinePlotter.UpdatePointPositions(graphics, line, flagArray, clipRect);
            }
            else
            {
                line.ExtraItems = flagArray;
            }
        }
        
        if (!p.IsClipped2())
        {
            if (line.HasHighLowLines() || line.HasDropLines() || line.HasUpDownBars())
            {
                // For up-down bars, series without them are removed from al and subseries
                // together. Removing in reverse keeps the lower indices valid, and the two lists
                // stay parallel because no series was skipped when IsClipped2 is false.
                if (line.HasUpDownBars())
                {
                    for (int y = al.Count - 1; y >= 0; y--)
                    {
                        if (!((ChartSeriesNode)subseries[y]).HasUpDownBars())
                        {
                            al.RemoveAt(y);
                            subseries.RemoveAt(y);
                        }
                    }
                }
                // For each category, num1Y tracks the largest pixel Y, num2Y the smallest, frst
                // the first series' Y and lastvalue the last series' Y.
                for (int i = 0; i < catNum; i++)
                {
                    bool suc = false;
                    bool numto = false;
                    float num1X = 0;
                    float num1Y = 0;
                    float num2Y = 0;
                    bool preccs = false;
                    bool prevb = false;
                    float frst=0;
                    float lastvalue = 0;
                    for (int az = 0; az < al.Count; az++)
                    {
                        System.Collections.ArrayList subpoints = (System.Collections.ArrayList)al[az];
                
                        ChartElement3 xCell = ((ChartSeriesNode)subseries[az]).GetSeriesCollection().GetPointAt(i);
                        // Blank or error cells are left out. A null cell has a null point and is
                        // skipped by the next test.
                        if (xCell == null || !xCell.IsBlank() && !xCell.IsError())
                        {
                            if (subpoints.Count > i && i < subpoints.Count && subpoints[i] != null)
                            {
                                System.Drawing.PointF tempPoint = (System.Drawing.PointF)subpoints[i];
                                num1X = tempPoint.X;
                                // The first value fills both extremes. numto becomes true once a
                                // second value exists, which high-low lines need.
                                if (!suc)
                                {
                                    num1Y = tempPoint.Y;
                                    num2Y = tempPoint.Y;
                                    suc = true;
                                }
                                else if (!numto)
                                {
                                    if (num1Y < tempPoint.Y)
                                    {
                                        num2Y = num1Y;
                                        num1Y = tempPoint.Y;
                                        numto = true;
                                    }
                                    else
                                    {
                                        num2Y = tempPoint.Y;
                                        numto = true;
                                    }
                                }
                                else
                                {
                                    if (num1Y < tempPoint.Y)
                                        num1Y = tempPoint.Y;
                                    if (num2Y > tempPoint.Y)
                                        num2Y = tempPoint.Y;
                                }
                                // With a single series, the first-series branch wins, so prevb
                                // stays false and no bar is drawn.
                                if (az == 0)
                                {
                                    frst = tempPoint.Y;
                                    preccs = true;
                                }
                                else if (az == al.Count - 1)
                                {
                                    lastvalue = tempPoint.Y;
                                    prevb = true;
                                }
                            }
                        }
                    }
                    // Lines are drawn only when the current series is the last in subseries, so
                    // each category gets them once.
                    if (subseries.Count > 0 && line.Equals(subseries[subseries.Count - 1]))
                    {
                        // High-low lines take priority. A drop line otherwise runs from the
                        // topmost point down to the baseline pos.
                        if (line.HasHighLowLines() & suc & numto)
                        {
                            highLowStyle.Draw(num1X, num1Y, num1X, num2Y);
                        }
                        else if (overlap & suc)
                        {
                            // This is the drop-line case: HasDropLines is true and at least one
                            // point exists for the category.
                            dropLineStyle.Draw(num1X, num2Y, num1X, pos);
                        }
                    }
                    // Bar width is the slot width divided by 1 + gap/100. A 100-pixel slot with
                    // gap 150 gives (int)(100/2.5) = 40.
                    if (line.HasUpDownBars() && preccs & prevb)
                    {
                        int xatt = (int)(width / (1 + gapRatio));
                        System.Drawing.RectangleF shape = new RectangleF();
                        // The element from line.GetValueAxis() is used when the first series'
                        // point is at or above the last one on screen. Otherwise the element from
                        // GetCategoryAxis() is used.
                        if (frst <= lastvalue)
                        {
                            shape.Width = xatt;
                            shape.Height = lastvalue - frst;
                            shape.X = num1X - shape.Width / 2;
                            shape.Y = frst;
                            ApplyPlotAreaBounds(graphics, upBar, shape);
                        }
                        else
                        {
                            shape.Width = xatt;
                            shape.Height = frst - lastvalue;
                            shape.X = num1X - shape.Width / 2;
                            shape.Y = lastvalue;
                            ApplyPlotAreaBounds(graphics, downBar, shape);
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Error cells are out of range. The other values are compared after rounding, so
    /// 100.0000000000001 rounds to 100 and passes against a maximum of 100.
    /// </summary>
    private static bool IsValueInRange(ChartElement3 cell, double max, double min)
    {
        if (cell.IsError())
            return false;
        double value = RoundToTwelveDigits(cell.GetValue());
        double maxValue = RoundToTwelveDigits(max);
        double minValue = RoundToTwelveDigits(min);
        if (value > maxValue)
            return false;
        if (value < minValue)
            return false;
        return true;
    }

    private static double RoundToTwelveDigits(double num)
    {
        return System.Math.Round(num, 12);
    }


    /// <summary>
    /// Measures a point's data label, places it beside the point according to its position setting,
    /// then draws the label and, if enabled, its leader line. Labels with the Line shape type are
    /// skipped.
    /// </summary>
    internal static void PositionDataLabel(RenderContext graphics, ChartAxisScale axis, int seriesIndex, int pointIndex, System.Drawing.PointF point, int dLblSz)
    {
        DataLabel3 dLbl;
        float x1, y1, w;
        FormatConditionList canvas = axis.GetBaseObject().GetCanvas();
        ChartSeriesNode series = canvas.GetConditionAt(seriesIndex);
        ChartElement3 dataPoint = series.GetSeriesCollection().GetPointAt(pointIndex);
        dLbl = dataPoint.GetLabel2();
        if (dLbl.GetShapeType() == Aspose.Cells.Drawing.DataLabelShapeType.Line)
        {
            return;
        }
        bool notresize;
        System.Drawing.SizeF size = DataLabelRenderer.MeasureLabel(graphics, axis, canvas, seriesIndex, pointIndex, dLblSz, 0);
        x1 = 0;
        y1 = 0;
        // w is the gap between point and label: 4 pixels plus half the bubble size or half the
        // marker size. A marker size of 7 truncates to 3, so w is 7.
        w = 4;
        // The anchor point is recorded only for series that are not area, stacked or
        // percent-stacked.
        if (series.GetChartType() != ChartType2.Area && !series.IsStacked() && !series.IsPercentStacked())
        {
            dLbl.AnchorPoint = DrawingUtils.ClonePoint(point);
        }
        if (series.GetChartType() == ChartType2.Bubble || series.GetChartType() == ChartType2.Bubble3D)
        {
            w += dataPoint.BubbleSize / 2f;
        }
        else if (dataPoint.GetTextFormat().GetMarkerShape() != MarkerShape.None)
        {
            w += (int)(dataPoint.GetTextFormat().GetMarkerSize() / 2f);
        }
        LabelPosition2 dLblPos = dLbl.GetPosition();
        // BestFit is replaced by the default position for the series' chart type before placement.
        if (dLblPos == LabelPosition2.BestFit)
        {
            dLblPos = DataLabelRenderer.GetPositionGroup(canvas.GetConditionAt(seriesIndex).GetChartType());
        }
        switch (dLblPos)
        {
            case LabelPosition2.Center:
                x1 = point.X - size.Width / 2;
                y1 = point.Y - size.Height / 2;
                break;
            // Above and Below always add LabelMargin beyond w. Left and the default right side add
            // it only when the label is offset.
            case LabelPosition2.Above:
                x1 = point.X - size.Width / 2;
                y1 = point.Y - size.Height - w;
                y1 -= DataLabelRenderer.LabelMargin;
                break;
            case LabelPosition2.Below:
                x1 = point.X - size.Width / 2;
                y1 = point.Y + w;
                y1 += DataLabelRenderer.LabelMargin;
                break;
            case LabelPosition2.Left:
                x1 = point.X - size.Width - w;
                y1 = point.Y - size.Height / 2;
                if (dLbl.IsOffset())
                {
                    x1 -= DataLabelRenderer.LabelMargin;
                }
                break;
            default:
                x1 = point.X +  w;
                y1 = point.Y - size.Height / 2;
                if (dLbl.IsOffset())
                {
                    x1 += DataLabelRenderer.LabelMargin;
                }
                break;
        }
        // This is read before Bounds is overwritten. A label with both custom position and custom
        // size gets no leader line.
        notresize = (dLbl.GetShape2().IsCustomPosition() && dLbl.GetShape2().IsCustomSize());

        // The origin is rounded, while width and height are rounded up so the box is never smaller
        // than the measured text.
        dLbl.GetShape2().Bounds = new Rectangle(DrawingUtils.RoundToInt((double)x1), 
            DrawingUtils.RoundToInt((double)y1), 
            DrawingUtils.CeilingToInt((double)size.Width), 
            DrawingUtils.CeilingToInt((double)size.Height));
        // PositionLabel and AlignToAnchor run after Bounds is set, and the label is then drawn at
        // DisplayBounds, not at Bounds.
        dLbl.GetShape2().PositionLabel();

        dLbl.GetShape2().AlignToAnchor(point,dLblPos,w,dLbl.IsOffset());
        DataLabelRenderer.DrawLabel(graphics, axis, canvas, seriesIndex, pointIndex, dLbl.GetShape2().DisplayBounds);
        if (series.HasLeaderLines() && !notresize)
        {
            DataLabelRenderer.DrawConnector(graphics, series.GetLeaderLineStyle(), dLbl.GetShape2().DisplayBounds, point, 4f, new RectangleF(point,new SizeF(0.1f,0.1f)), 0);
        }
    }

    /// <summary>
    /// Draws the labels for the records produced by BuildSeriesPoints. Each object[] holds series
    /// index, category index, point and axis, in that order.
    /// </summary>
    internal static void DrawDataLabelBatch(RenderContext graphics, ChartTitle chart, System.Collections.ArrayList t, bool jiajiade)
    {
        for (int i = 0; i < t.Count; i++)
        {
            object[] tg=(object[])t[i];
            int seriesIndex=(int)tg[0];
            int cell= (int)tg[1] ;
            PointF p = (PointF)tg[2];
            ChartAxisScale axis = (ChartAxisScale)tg[3];

            // The size limit passed on as dLblSz is 20% of the chart width, truncated to an
            // integer.
            int w = (int)(((ChartElement)chart).Width * 0.2f);
            
            // Labels are attached for each record before PositionDataLabel reads and places them.
            // jiajiade is passed through unchanged.
            DataLabelRenderer.AttachDataLabels(chart,seriesIndex,cell,jiajiade);
            PositionDataLabel(graphics, axis, seriesIndex, cell,p, w);
        }
    }
}
