/*
 * Positions, measures and draws the data labels of a pie-style series. FindOverlapGroups tests
 * every label rectangle (bvkw) against the others and returns sets of point indices whose
 * rectangles overlap, removing a set when lxx, called on a set at least as large, returns true for
 * it. ArrangeChain takes a chain of indices, sorts each group by bvlh with SortChain and shifts
 * the rectangles vertically in place, adding indices that end past the host's top or bottom to the
 * overflowed list. MeasureDataLabel and DrawDataLabel build label text by the same rules, the
 * first returning a padded size and the second drawing inside a saved graphics state.
 * GetMaxOverflow, ValueToAngle and GetPieBounds are geometry helpers.
 */
using System;
using System.Drawing;

internal partial struct PieChartRenderer
{
    /// <summary>
    /// Recursive: each call takes the head index of chain, calls lxv(0) on the chain, lets
    /// MoveSameKindItems fill the group seeded with that head, adjusts that group, then calls
    /// itself on the chain that remains. Label rectangles are changed in place through bvkw, and
    /// plotRect and chartRect are only passed on to the next call. The head label's bvmw() picks
    /// the direction. Cases 1 and 4 push labels upward, and cases 2 and 3 push them downward. Any
    /// other value moves nothing but still recurses.
    /// </summary>
    static void ArrangeChain(ChartSeriesNode series, IndexList chain, System.Drawing.Rectangle plotRect, System.Drawing.Rectangle chartRect, System.Collections.ArrayList overflowed)
    {
        ChartTitle title;
        IndexList group;
        DataLabel3 current, neighbor;
        float spacing;
        DataPointCollection points;
        int index1, overflowIndex1, index2, overflowIndex2, index3, overflowIndex3, index4, overflowIndex4;
        DataLabel3 label1, label2, label3, label4;

        // The host supplies the Height that serves as the bottom limit in the downward cases.
        title = series.GetHost();

        // Recursion ends here, so the chain must shrink on every call for the method to terminate.
        if (chain.lxt() < 1)
        {
            return;
        }

        // spacing is the gap kept between stacked labels; the same value widens the overlap test
        // in RectanglesOverlap, so labels closer than spacing count as overlapping.
        spacing = defaultSpacing;

        points = series.GetSeriesCollection();

        int firstIndex = chain[0];
        // The head's label alone decides the switch below; its bvmw() value sets the direction for
        // the whole group.
        DataLabel3 first = points.opb(firstIndex).GetLabel2();
        chain.lxv(0);

        group = new IndexList();
        group.lxu(firstIndex);
        // MoveSameKindItems receives both lists and the head label; whatever it leaves in group is
        // what gets sorted and moved, and the chain it leaves behind is what the recursive call
        // works on.
        MoveSameKindItems(series, group, chain, first);

        switch (first.bvmw())
        {
            // Case 1 sorts the group ascending by bvlh and takes the neighbor from the point after
            // group[0]. The labels are then pushed upward.
            case 1:
                if (series.GetSeriesCollection().opb(group[0]).GetLabel2().bvlh >= 0)
                {
                    SortChain(series, group, 0, group.lxt() - 1, true);
                }
                else
                {
                    SortChain(series, group, 0, group.lxt() - 1, true);
                }

                current = series.GetSeriesCollection().opb(group[0]).GetLabel2();
                // The last point wraps to point 0, so the first and last slices are treated as
                // adjacent.
                if (group[0] == points.Count - 1)
                {
                    neighbor = points.opb(0).GetLabel2();
                }
                else
                {
                    neighbor = points.opb(group[0] + 1).GetLabel2();
                }

                float gap1;
                float half1;
                // When the head overlaps its neighbor, the gap between the neighbor's top and the
                // head's bottom, plus spacing, is removed. Take head Y 100 with height 20 (Bottom
                // 120), neighbor Y 110 and spacing 4. Then gap1 is 10 and half1 is 7. With bvlj
                // set, the head moves to Y 93 and the neighbor to 117, leaving 4 between them.
                // Otherwise only the head moves, up by 14 to Y 86.
                if (RectanglesOverlap(current.bvkw, neighbor.bvkw, spacing))
                {
                    gap1 = Math.Abs((float)(neighbor.bvkw.Y - current.bvkw.Bottom));
                    half1 = (float)((gap1 + (double)spacing) / 2);

                    if (neighbor.bvlj)
                    {
                        current.bvkw.Y -= half1;
                        neighbor.bvkw.Y += half1;
                    }
                    else
                    {
                        current.bvkw.Y -= (float)(gap1 + (double)spacing);
                    }
                }
                // Each later label in the sorted group is stacked above the previous one by moving
                // it up |previous top − its bottom| + spacing. Example: previous Y 80, label Y 70
                // with height 20 (Bottom 90) and spacing 4 give distance 10 and a new Y of 56, so
                // its bottom 76 sits 4 above 80. Because of Math.Abs, a label whose bottom is
                // already above the previous top still moves up by the distance plus spacing.
                for (index1 = 1; index1 < group.lxt(); index1++)
                {
                    label1 = series.GetSeriesCollection().opb(group[index1]).GetLabel2();

                    float distance = Math.Abs((float)(current.bvkw.Y - label1.bvkw.Bottom));
                    label1.bvkw.Y -= (float)(distance + (double)spacing);
                    current = label1;
                }
                // Only the last label of the group, the one pushed farthest, is tested; if its top
                // Y is negative, every index of the group goes into overflowed.
                if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).GetLabel2().bvkw.Y < 0f)
                {
                    for (overflowIndex1 = 0; overflowIndex1 < group.lxt(); overflowIndex1++)
                    {
                        overflowed.Add(group[overflowIndex1]);
                    }
                }
                break;
            // Case 2 mirrors case 1: the group is sorted descending by bvlh, the neighbor is the
            // point before group[0] with point 0 wrapping to the last point, and labels are pushed
            // downward.
            case 2:
                SortChain(series, group, 0, group.lxt() - 1, false);

                current = series.GetSeriesCollection().opb(group[0]).GetLabel2();
                if (group[0] == 0)
                {
                    neighbor = points.opb(points.Count - 1).GetLabel2();
                }
                else
                {
                    neighbor = points.opb(group[0] - 1).GetLabel2();
                }

                float gap2;
                float half2;
                // Downward form of the overlap step: gap2 runs from the neighbor's bottom to the
                // head's top, and the head moves down by half of gap2 + spacing (the neighbor up
                // by the same half when bvlj is set) or by the full amount otherwise.
                if (RectanglesOverlap(current.bvkw, neighbor.bvkw, spacing))
                {
                    gap2 = Math.Abs((float)(neighbor.bvkw.Bottom - current.bvkw.Y));
                    half2 = (float)((gap2 + (double)spacing) / 2);

                    if (neighbor.bvlj)
                    {
                        current.bvkw.Y += half2;
                        neighbor.bvkw.Y -= half2;
                    }
                    else
                    {
                        current.bvkw.Y += (float)(gap2 + (double)spacing);
                    }
                }
                // Each later label is pushed below the previous one by |previous bottom − its top|
                // + spacing; when its top started above the previous bottom, the two end exactly
                // spacing apart, e.g. previous bottom 120, top 110, spacing 4 gives a new top of
                // 124.
                for (index2 = 1; index2 < group.lxt(); index2++)
                {
                    label2 = series.GetSeriesCollection().opb(group[index2]).GetLabel2();

                    float distance = Math.Abs((float)(current.bvkw.Bottom - label2.bvkw.Y));
                    label2.bvkw.Y += (float)(distance + (double)spacing);
                    current = label2;
                }

                // The downward cases record the group when the last label's top Y exceeds the
                // host's Height, reached through the cast to ChartElement.
                if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).GetLabel2().bvkw.Y > ((ChartElement)title).Height)
                {
                    for (overflowIndex2 = 0; overflowIndex2 < group.lxt(); overflowIndex2++)
                    {
                        overflowed.Add(group[overflowIndex2]);
                    }
                }

                break;
            // Case 3 moves labels down like case 2 but sorts ascending and takes its neighbor from
            // the point after group[0], wrapping to point 0.
            case 3:
                SortChain(series, group, 0, group.lxt() - 1, true);

                current = series.GetSeriesCollection().opb(group[0]).GetLabel2();
                if (group[0] == points.Count - 1)
                {
                    neighbor = points.opb(0).GetLabel2();
                }
                else
                {
                    neighbor = points.opb(group[0] + 1).GetLabel2();
                }

                float gap3;
                float half3;
                if (RectanglesOverlap(current.bvkw, neighbor.bvkw, spacing))
                {
                    gap3 = Math.Abs((float)(neighbor.bvkw.Bottom - current.bvkw.Y));
                    half3 = (float)((gap3 + (double)spacing) / 2);
                    if (neighbor.bvlj)
                    {
                        current.bvkw.Y += half3;
                        neighbor.bvkw.Y -= half3;
                    }
                    else
                    {
                        current.bvkw.Y += (float)(gap3 + (double)spacing);
                    }
                }
                for (index3 = 1; index3 < group.lxt(); index3++)
                {
                    label3 = series.GetSeriesCollection().opb(group[index3]).GetLabel2();
                    float distance = Math.Abs((float)(current.bvkw.Bottom - label3.bvkw.Y));
                    label3.bvkw.Y += (float)(distance + (double)spacing);
                    current = label3;
                }
                if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).GetLabel2().bvkw.Y > ((ChartElement)title).Height)
                {
                    for (overflowIndex3 = 0; overflowIndex3 < group.lxt(); overflowIndex3++)
                    {
                        overflowed.Add(group[overflowIndex3]);
                    }
                }
                break;
            // Case 4 moves labels up like case 1 but sorts descending and takes its neighbor from
            // the point before group[0], wrapping to the last point.
            case 4:
                SortChain(series, group, 0, group.lxt() - 1, false);

                current = series.GetSeriesCollection().opb(group[0]).GetLabel2();
                if (group[0] == 0)
                {
                    neighbor = points.opb(points.Count - 1).GetLabel2();
                }
                else
                {
                    neighbor = points.opb(group[0] - 1).GetLabel2();
                }

                float gap4;
                float half4;
                if (RectanglesOverlap(current.bvkw, neighbor.bvkw, spacing))
                {
                    gap4 = Math.Abs((float)(neighbor.bvkw.Y - current.bvkw.Bottom));
                    half4 = (float)((gap4 + (double)spacing) / 2);

                    if (neighbor.bvlj)
                    {
                        current.bvkw.Y -= half4;
                        neighbor.bvkw.Y += half4;
                    }
                    else
                    {
                        current.bvkw.Y -= (float)(gap4 + (double)spacing);
                    }
                }
                for (index4 = 1; index4 < group.lxt(); index4++)
                {
                    label4 = series.GetSeriesCollection().opb(group[index4]).GetLabel2();

                    float distance = Math.Abs((float)(current.bvkw.Y - label4.bvkw.Bottom));
                    label4.bvkw.Y -= (float)(distance + (double)spacing);
                    current = label4;
                }

                // As in case 1, a negative top on the last label marks the whole group as
                // overflowed.
                if (series.GetSeriesCollection().opb(group[group.lxt() - 1]).GetLabel2().bvkw.Y < 0f)
                {
                    for (overflowIndex4 = 0; overflowIndex4 < group.lxt(); overflowIndex4++)
                    {
                        overflowed.Add(group[overflowIndex4]);
                    }
                }
                break;
        }
        // overflowed keeps accumulating across all recursive calls, one group per call.
        ArrangeChain(series, chain, plotRect, chartRect, overflowed);
    }

    /// <summary>
    /// Recursive partition sort of positions first..last of chain by the bvlh of each point's
    /// label, ascending or descending. The label at position first is the pivot. Every later label
    /// that sorts before it is passed to lxt(first, …), then lxv(index + 1) is called, and moved
    /// counts them. The recursion then covers first..first+moved−1 and first+moved+1..last, leaving
    /// position first+moved for the pivot. Example: first 0, last 3 and two smaller labels give
    /// sub-ranges 0..1 and 3..3.
    /// </summary>
    static void SortChain(ChartSeriesNode series, IndexList chain, int first, int last, bool ascending)
    {
        // Ranges reaching past the list or holding fewer than two positions end the recursion;
        // this also covers the empty range produced when moved is 0.
        if (last >= chain.lxt() || first >= chain.lxt() || last <= first)
        {
            return;
        }

        DataLabel3 pivot = series.GetSeriesCollection().opb(chain[first]).GetLabel2();
        int moved = 0;
        for (int index = first + 1; index <= last; index++)
        {
            DataLabel3 label = series.GetSeriesCollection().opb(chain[index]).GetLabel2();
            if (ascending)
            {
                if (label.bvlh < pivot.bvlh)
                {
                    chain.lxt(first, chain[index]);
                    chain.lxv(index + 1);
                    moved++;
                }
            }
            else if (label.bvlh > pivot.bvlh)
            {
                chain.lxt(first, chain[index]);
                chain.lxv(index + 1);
                moved++;
            }
        }
        SortChain(series, chain, first, first + moved - 1, ascending);
        SortChain(series, chain, first + moved + 1, last, ascending);
    }

    /// <summary>
    /// Returns whether two label rectangles come within spacing of each other. A rectangle with
    /// zero width or height never overlaps. Each rectangle grows by spacing/2 on every side, so a
    /// gap up to spacing still counts: with spacing 4, a Bottom of 100 and a Top of 103 become 102
    /// and 101 and overlap. A negative spacing shrinks both, so with −4 the rectangles must overlap
    /// by at least 4 units on each axis.
    /// </summary>
    static bool RectanglesOverlap(System.Drawing.RectangleF first, System.Drawing.RectangleF second, float spacing)
    {
        first = new System.Drawing.RectangleF(first.X, first.Y, first.Width, first.Height);
        second = new System.Drawing.RectangleF(second.X, second.Y, second.Width, second.Height);
        if (first.Width == 0f || first.Height == 0f || second.Width == 0f || second.Height == 0f)
        {
            return false;
        }
        first.Inflate(spacing / 2f, spacing / 2f);
        second.Inflate(spacing / 2f, spacing / 2f);
        // Tests whether the ranges of first and second meet on both axes. Touching edges count
        // because the comparisons are inclusive.
        if (second.Left <= first.Right && second.Right >= first.Left)
        {
            if (second.Top <= first.Bottom && second.Bottom >= first.Top)
            {
                return true;
            }
        }
        // The swapped test checks whether an edge of one rectangle lies within the other's range
        // on each axis.
        System.Drawing.RectangleF swap = first;
        first = second;
        second = swap;
        if ((second.Left >= first.Left && second.Left <= first.Right) || (second.Right >= first.Left && second.Right <= first.Right))
        {
            if ((second.Bottom >= first.Top && second.Bottom <= first.Bottom) || (second.Top >= first.Top && second.Top <= first.Bottom))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts the integer bounds with DrawingUtils.ToRectangleF and forwards to the RectangleF
    /// overload.
    /// </summary>
    internal static System.Collections.ArrayList FindOverlapGroups(ChartSeriesNode series, System.Drawing.Rectangle bounds, LabelPosition2 position)
    {
        return PieChartRenderer.FindOverlapGroups(series, DrawingUtils.ToRectangleF(bounds), position);
    }

    /// <summary>
    /// Uses LabelPosition2.Center as the position filter.
    /// </summary>
    internal static System.Collections.ArrayList FindOverlapGroups(ChartSeriesNode series, System.Drawing.Rectangle bounds)
    {
        return PieChartRenderer.FindOverlapGroups(series, DrawingUtils.ToRectangleF(bounds), LabelPosition2.Center);
    }

    /// <summary>
    /// Builds one index set per label that overlaps others. A label takes part when bvmm() equals
    /// position or bvna() is true, and its rectangle has non-zero width and height. Each such label
    /// is tested with RectanglesOverlap against every other taking part. The set holds the indices
    /// hit plus the label's own index, and lxz() is called on it before it is stored. A second pass
    /// removes sets that lxx matches against a set at least as large. The result may be empty.
    /// </summary>
    internal static System.Collections.ArrayList FindOverlapGroups(ChartSeriesNode series, System.Drawing.RectangleF bounds, LabelPosition2 position)
    {
        System.Collections.ArrayList groups;
        int outer;
        int inner;
        int index;
        DataLabel3 label;
        int otherIndex;
        DataLabel3 other;
        DataPointCollection points;
        IndexList group;

        float spacing = defaultSpacing;
        points = series.GetSeriesCollection();
        groups = new System.Collections.ArrayList();
        for (index = 0; index < points.Count; index++)
        {
            label = points.opb(index).GetLabel2();
            if (label.bvmm() == position || label.bvna())
            {
                if (label.bvkw.Width != 0f && label.bvkw.Height != 0f)
                {
                    group = new IndexList();
                    bool overlaps = false;
                    for (otherIndex = 0; otherIndex < points.Count; otherIndex++)
                    {
                        other = points.opb(otherIndex).GetLabel2();
                        if (other.bvmm() == position || other.bvna())
                        {
                            if (other.bvkw.Width != 0f && other.bvkw.Height != 0f && index != otherIndex)
                            {
                                // The spacing depends on bgxr() from the label's bepg().aebs():
                                // defaultSpacing when true, otherwise −4, which counts only
                                // rectangles overlapping by at least 4 units; it is reassigned per
                                // pair because the variable is shared across iterations.
                                if (label.bepg().aebs().bgxr())
                                {
                                    spacing = defaultSpacing;
                                }
                                else
                                {
                                    spacing = -4f;
                                }
                                if (PieChartRenderer.RectanglesOverlap(label.bvkw, other.bvkw, spacing))
                                {
                                    overlaps = true;
                                    group.lxu(otherIndex);
                                }
                            }
                        }
                    }
                    // The label's own index is added only once an overlap was found, so every
                    // stored set holds at least two indices.
                    if (overlaps)
                    {
                        group.lxu(index);
                        group.lxz();
                        groups.Add(group);
                    }
                }
            }
        }
        // Removal pass: for each pair, lxx is called on the set that is at least as large with the
        // smaller as argument, and the smaller is removed when it returns true. Overlap is tested
        // from each member's side, so the same set can be built once per member; equal-size sets
        // take the first branch, where the earlier one is removed.
        for (outer = 0; outer < groups.Count; outer++)
        {
            var outerGroup = (IndexList)groups[outer];
            for (inner = outer + 1; inner < groups.Count; inner++)
            {
                var innerGroup = (IndexList)groups[inner];
                if (outerGroup.lxt() <= innerGroup.lxt())
                {
                    if (!innerGroup.lxx(outerGroup))
                    {
                        continue;
                    }
                    // After removing the outer set, outer is decremented and the inner loop left,
                    // so the outer increment returns to the same position, which now holds the
                    // next set.
                    groups.RemoveAt(outer);
                    outer--;
                    break;
                }
                else if (outerGroup.lxx(innerGroup))
                {
                    // Decrementing inner keeps the set that shifted into this position from being
                    // skipped.
                    groups.RemoveAt(inner);
                    inner--;
                }
            }
        }
        return groups;
    }

    /// <summary>
    /// Converts the integer bounds with DrawingUtils.ToRectangleF and forwards to the RectangleF
    /// overload.
    /// </summary>
    static void GetMaxOverflow(System.Drawing.Rectangle bounds, System.Drawing.RectangleF rect, ref float overflow)
    {
        GetMaxOverflow(DrawingUtils.ToRectangleF(bounds), rect, ref overflow);
    }

    /// <summary>
    /// Raises overflow to the largest distance rect extends past any side of bounds and never
    /// lowers it, so one running value can be passed across several rectangles. Example: bounds
    /// from X 0 to 100 and rect from −5 to 110 give 5 on the left and 10 on the right, so overflow
    /// becomes 10 unless it was already larger. A rect fully inside leaves overflow unchanged.
    /// </summary>
    static void GetMaxOverflow(System.Drawing.RectangleF bounds, System.Drawing.RectangleF rect, ref float overflow)
    {
        if (rect.Left < bounds.Left)        //X
        {
            float left = bounds.Left - rect.Left;
            if (left > overflow)
            {
                overflow = left;
            }
        }
        if (rect.Top < bounds.Top)      //Y
        {
            float top = bounds.Top - rect.Top;
            if (top > overflow)
            {
                overflow = top;
            }
        }
        if (rect.Right > bounds.Right)      //Right
        {
            float right = rect.Right - bounds.Right;
            if (right > overflow)
            {
                overflow = right;
            }
        }
        if (rect.Bottom > bounds.Bottom)        //Bottom
        {
            float bottom = rect.Bottom - bounds.Bottom;
            if (bottom > overflow)
            {
                overflow = bottom;
            }
        }
    }

    /// <summary>
    /// Converts a slice value to degrees of a full circle by its magnitude: 25 of a total of 100
    /// gives 90, and −25 also gives 90. A zero total returns 0 instead of dividing by zero; total
    /// itself is used as given.
    /// </summary>
    static double ValueToAngle(double value, double total)
    {
        if (total == 0d)
        {
            return 0.0;
        }
        return Math.Abs(value) / total * 360.0;
    }

    /// <summary>
    /// Converts the integer rectangle to RectangleF and forwards to the float overload.
    /// </summary>
    internal static System.Drawing.RectangleF GetPieBounds(System.Drawing.Rectangle rect, double startAngle, double sweepAngle)
    {
        return PieChartRenderer.GetPieBounds(new System.Drawing.RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height), startAngle, sweepAngle);
    }

    /// <summary>
    /// Returns the bounds of a pie slice including its outline: the path from GraphicsPath.AddPie,
    /// with angles in degrees, is widened by a 1-unit pen before RectangleHelper.vca takes its
    /// bounds, so the result reaches past the geometric slice by the stroke. The pen is disposed
    /// after Widen and the path by the using block.
    /// </summary>
    internal static System.Drawing.RectangleF GetPieBounds(System.Drawing.RectangleF rect, double startAngle, double sweepAngle)
    {
        using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
        {
            graphicsPath.AddPie(rect.X, rect.Y, rect.Width, rect.Height, (float)startAngle, (float)sweepAngle);
            LinePen pen = new LinePen(System.Drawing.Color.Black, 1f);
            graphicsPath.Widen(pen.aums());
            pen.Dispose();
            return RectangleHelper.vca(graphicsPath);
        }
    }

    /// <summary>
    /// A point is treated as hidden when it is null, when IsTagMatch() is true, or when its fill
    /// mode is CellValueCode.IsNull and GetLocked() is true; hidden points get no label size and no
    /// drawing.
    /// </summary>
    internal static bool IsHiddenPoint(ChartElement3 point)
    {
        return (point == null) || point.IsTagMatch() || ((point.GetFillMode() == CellValueCode.IsNull) && point.GetLocked());
    }

    /// <summary>
    /// Returns the size a data label needs, building its text by the same rules DrawDataLabel uses
    /// and then adding padding. A missing point falls back to the series' GetChart() element. A
    /// hidden point or empty custom text gives 0×0. pointIndex −1 formats the passed value instead
    /// of the point's own. maxWidth bounds wrapping unless bvmr() is false, the height limit is
    /// half the chart bounds' height, and sizes are rounded to whole units before padding.
    /// </summary>
    internal static System.Drawing.SizeF MeasureDataLabel(RenderContext context, FormatConditionList seriesList, int seriesIndex, int pointIndex, double percent, float maxWidth, float reserved, double value)
    {
        DataLabel3 label;

        ChartSeriesNode series;
        series = seriesList.GetConditionAt(seriesIndex);
        string seriesName;
        ChartTitle chart;
        chart = series.GetHost();
        string categoryText;
        string valueText;

        ChartElement3 point;
        point = series.GetSeriesCollection().opb(pointIndex);
        if (point == null)
        {
            point = series.GetChart();
        }
        else if (PieChartRenderer.IsHiddenPoint(point))
        {
            return new System.Drawing.SizeF(0f, 0f);
        }

        ChartAxisScale axis;
        System.Collections.ArrayList categories;
        // The series' axis group picks the axis whose bshk list supplies category values and the
        // matching category list from the canvas; both are indexed by pointIndex.
        if (series.aqgv() == AxisGroup.Primary)
        {
            axis = chart.GetPrimaryAxis();
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            axis = chart.GetSecondaryAxis();
            categories = chart.GetCanvas().GetReverseItems();
        }
        label = point.GetLabel2();

        seriesName = series.GetSeriesName();

        // Source formatting applies when bvmk() or bvmb() is set; with bvmb() set, the label's own
        // format bvmj() is ignored and the format is empty.
        bool useSourceFormat = label.bvmk();
        if (label.bvmb())
        {
            useSourceFormat = true;
        }
        string format = label.bvmb() ? string.Empty : label.bvmj();
        if (useSourceFormat)
        {
            // Under source formatting, the category's own format and flag come from its ChildNode2
            // entry, with an empty format and false for indices outside the list; an index outside
            // axis.bshk yields the chart description instead of a formatted category.
            format = pointIndex >= 0 && pointIndex < categories.Count ? ((ChildNode2)categories[pointIndex]).abdx() : string.Empty;
            bool categoryFlag = pointIndex >= 0 && pointIndex < categories.Count ? ((ChildNode2)categories[pointIndex]).abdw() : false;
            categoryText = (pointIndex < 0 || pointIndex >= axis.bshk.Count) ? chart.GetDescription() : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.bshk[pointIndex], format, categoryFlag, chart.IsEnabledFlag());
        }
        else
        {
            categoryText = (pointIndex < 0 || pointIndex >= axis.bshk.Count) ? chart.GetDescription() : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.bshk[pointIndex], format, label.bvlz(), chart.IsEnabledFlag());
        }
        bool useSourceValueFormat = label.bvmk();
        if (label.bvmb())
        {
            useSourceValueFormat = true;
        }
        string valueFormat = label.bvmb() ? string.Empty : label.bvmj();

        if (useSourceValueFormat)
        {
            // pointIndex −1 formats the passed value; otherwise the point's GetMargin() is
            // formatted, with the point's caption format and flag under source formatting, or the
            // label's format and bvml() otherwise.
            valueText = (pointIndex == -1) ? DataLabelRenderer.FormatValue(chart.GetPrintSettings(), value, valueFormat, label.bvml(), chart.IsEnabledFlag()) : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
        }
        else
        {
            valueText = (pointIndex == -1) ? DataLabelRenderer.FormatValue(chart.GetPrintSettings(), value, valueFormat, label.bvml(), chart.IsEnabledFlag()) : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), valueFormat, label.bvml(), chart.IsEnabledFlag());
        }
        string percentText;
        // The percent uses the fixed "#[CSERIES]" format when bvmk() is set, when bvmj() is empty
        // or when it equals "#[SerCat]"; otherwise the label's format and bvml() apply.
        if (label.bvmk() || label.bvmj() == string.Empty || label.bvmj() == "#[SerCat]")
        {
            percentText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent, "#[CSERIES]", false, chart.IsEnabledFlag());
        }
        else
        {
            string percentFormat = (label.bvmj() == string.Empty) ? "#[CSERIES]" : label.bvmj();
            percentText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent, percentFormat, label.bvml(), chart.IsEnabledFlag());
        }
        string separator = label.bvmn();
        System.Drawing.Font font = label.bepg().aebt();
        label.bvnb();
        TextAlignment horizontal = label.bvnc();
        TextAlignment vertical = label.bvnd();
        System.Drawing.SizeF legendKeySize;
        legendKeySize = new System.Drawing.SizeF((float)label.bvlu(), (float)label.bvlw());
        // When bvmr() is false, maxWidth is raised to 10000 so the caller's width does not wrap
        // the text.
        if (!label.bvmr())
        {
            maxWidth = 10000f;
        }
        string text = string.Empty;
        System.Drawing.Size size = System.Drawing.Size.Empty;
        // When bvmy() is missing or its ccfe flag is off, bvls(null) is called before bvlx() is
        // checked below.
        if (label.bvmy() == null || !label.bvmy().ccfe)
        {
            label.bvls(null);
        }
        // Automatic text joins the enabled parts in the order series name, category, value,
        // percent, adding separator only after non-empty text. Example: "Sales", "North", "40" and
        // "25%" with ", " give "Sales, North, 40, 25%". With only value and percent on, the result
        // is "40, 25%".
        if (label.bvlx() == null)
        {
            if (label.bvme())
            {
                text += seriesName;
            }
            if (label.bvlz())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                string categoryPart = string.Empty;

                if (pointIndex >= 0)
                {
                    // For a real point the category may be expanded by BuildCategoryText;
                    // pointIndex below 0 uses the formatted category text alone.
                    categoryPart = PieChartRenderer.BuildCategoryText(chart, pointIndex, categoryText, separator);
                    text += categoryPart;
                }
                else
                {
                    text += categoryText;
                }
            }
            if (label.bvmd())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += valueText;
            }
            if (label.bvmb())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += percentText;
            }
            label.bvls(text);
            // bvmo() is cleared and given one plain run of the text in the label's font and
            // colours so CharacterClass measures exactly that run.
            label.bvmo().Clear();
            label.bvmo().vdu(text, label.bepg().aebt(), label.bepg().aebw(), label.bepg().aoff(), TextFormatKind.Plain, 0.0);
            PenStyle textFormat = new PenStyle();
            textFormat.xkp(TextLayout.ToStringAlignment(horizontal));
            textFormat.xkq(TextLayout.ToStringAlignment(vertical));
            float left = 0f;
            float top = 0f;
            float width = maxWidth;
            System.Drawing.Rectangle chartBounds = chart.GetBounds2();
            // The measuring box starts at 0,0, is maxWidth wide and half the chart's height tall;
            // bhph and bhpl are set from the label and chart before bhpn runs.
            RectangleF measured = new CharacterClass(new System.Drawing.RectangleF(left, top, width, (float)chartBounds.Height * 0.5f), textFormat, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(text), true)
            {
                bhph = label.bvnj(),
                bhpl = chart.zui().WarningCallback
            }.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());
            // Adding 0.5 before truncation rounds non-negative sizes to the nearest whole unit:
            // 12.4 becomes 12 and 12.5 becomes 13.
            size = new System.Drawing.Size((int)(measured.Width + 0.5), (int)(measured.Height + 0.5));
            // Clearing removes the temporary run so it does not stay in the label's run list.
            label.bvmo().Clear();
        }
        else if (label.bvmq())
        {
            string richText = string.Empty;
            int runIndex;
            for (runIndex = 0; runIndex < label.bvmo().Count; runIndex++)
            {
                ITextStyle run = label.bvmo()[runIndex];
                if (run.Title().IndexOf("#[SerName]") >= 0)
                {
                    run.Title(run.Title().Replace("#[SerName]", seriesName));
                }
                else if (run.Title().IndexOf("#[CatName]") >= 0)
                {
                    run.Title(run.Title().Replace("#[CatName]", categoryText));
                }
                else if (run.Title().IndexOf("#[ValName]") >= 0)
                {
                    run.Title(run.Title().Replace("#[ValName]", valueText));
                }
                else if (run.Title().IndexOf("#[CSERIES]") >= 0)
                {
                    run.Title(run.Title().Replace("#[CSERIES]", percentText));
                }
                richText += run.Title();
            }
            PenStyle textFormat = new PenStyle();
            textFormat.xkp(TextLayout.ToStringAlignment(horizontal));
            textFormat.xkq(TextLayout.ToStringAlignment(vertical));
            float left = 0f;
            float top = 0f;
            float width = maxWidth;
            System.Drawing.Rectangle chartBounds = chart.GetBounds2();
            RectangleF measured = new CharacterClass(new System.Drawing.RectangleF(left, top, width, (float)chartBounds.Height * 0.5f), textFormat, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(richText), true)
            {
                bhph = label.bvnj(),
                bhpl = chart.zui().WarningCallback
            }.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());
            size = new System.Drawing.Size((int)(measured.Width + 0.5), (int)(measured.Height + 0.5));
        }
        else
        {
            // Custom text from bvlx(): empty text measures 0×0, and as with rich runs only the
            // first placeholder kind found is replaced.
            text = label.bvlx();
            if (text == string.Empty)
            {
                return new System.Drawing.SizeF(0f, 0f);
            }
            if (text.IndexOf("#[SerName]") >= 0)
            {
                text = text.Replace("#[SerName]", seriesName);
            }
            else if (text.IndexOf("#[CatName]") >= 0)
            {
                text = text.Replace("#[CatName]", categoryText);
            }
            else if (text.IndexOf("#[ValName]") >= 0)
            {
                text = text.Replace("#[ValName]", valueText);
            }
            else if (text.IndexOf("#[CatNameVery]") >= 0)
            {
                text = text.Replace("#[CatNameVery]", categoryText);
            }
            else if (text.IndexOf("#[ValVery]") >= 0)
            {
                text = text.Replace("#[ValVery]", valueText);
            }
            float width = maxWidth;
            RectangleF chartBounds = chart.GetBounds2();
            // TextLayout.MeasureText measures the plain string with the label font in a box
            // maxWidth wide and half the chart's height tall.
            size = TextLayout.MeasureText(context, text, 0, font, new System.Drawing.SizeF(width, (float)chartBounds.Height * 0.5f), horizontal, vertical, chart.IsEnabled());

            // Text containing '%' or '.' gets one extra unit of width.
            if (text.IndexOfAny(new System.Char[] { '%', '.' }) >= 0)
            {
                size.Width++;
            }
        }
        System.Drawing.SizeF result;
        // With bvma() set, room for the legend key is added as its width plus 2 ×
        // DefaultLevelCount; the height stays that of the text.
        if (label.bvma())
        {
            result = new System.Drawing.SizeF(size.Width + legendKeySize.Width, (float)size.Height);
            result.Width += 2 * PieChartRenderer.DefaultLevelCount;
        }
        else
        {
            result = new System.Drawing.SizeF((float)size.Width, (float)size.Height);
        }
        // Padding depends on chart type. Sunburst adds bvnk()+bvnl() to width and bvnm()+bvnn() to
        // height. Treemap adds 2 × DefaultLevelCount to width only. Every other type adds it to
        // both, e.g. with DefaultLevelCount d a 50×12 text becomes (50+2d)×(12+2d).
        if (series.GetChartType() == ChartType2.Sunburst)
        {
            result.Width += label.bvnk() + label.bvnl();
            result.Height += label.bvnm() + label.bvnn();
        }
        else if (series.GetChartType() == ChartType2.Treemap)
        {
            result.Width += 2 * PieChartRenderer.DefaultLevelCount;
        }
        else
        {
            result.Width += 2 * PieChartRenderer.DefaultLevelCount;
            result.Height += 2 * PieChartRenderer.DefaultLevelCount;
        }
        return result;
    }

    /// <summary>
    /// Draws one data label into bounds: the box or background first, then the optional legend key,
    /// then the text built as in MeasureDataLabel. Graphics state is saved after the hidden-point
    /// check and restored at the end, so the hinting and rotation set here stay local. pointIndex
    /// −1 formats the passed value rather than the point's.
    /// </summary>
    internal static void DrawDataLabel(RenderContext context, ChartTitle chart, int seriesIndex, int pointIndex, double percent, System.Drawing.RectangleF bounds, double value)
    {
        DataLabel3 label;
        string text;
        ChartElement3 point;
        ChartSeriesNode series = chart.GetCanvas().GetConditionAt(seriesIndex);
        point = series.GetSeriesCollection().opb(pointIndex);
        if (point == null)
        {
            point = series.GetChart();
        }
        else if (PieChartRenderer.IsHiddenPoint(point))
        {
            return;
        }
        label = point.GetLabel2();

        ChartAxisScale axis;
        System.Collections.ArrayList categories;
        float marginLeft = 0f;
        float marginRight = 0f;
        float marginTop = 0f;
        float marginBottom = 0f;
        // Inner margins come from bvmy() in EMUs and are converted to pixels by
        // UnitConverter3.EmuToPixelsScaled; without bvmy() all four stay 0.
        if (label.bvmy() != null)
        {
            marginLeft = (float)UnitConverter3.EmuToPixelsScaled(label.bvmy().ccez);
            marginRight = (float)UnitConverter3.EmuToPixelsScaled(label.bvmy().ccfa);
            marginTop = (float)UnitConverter3.EmuToPixelsScaled(label.bvmy().ccfb);
            marginBottom = (float)UnitConverter3.EmuToPixelsScaled(label.bvmy().ccfc);
        }

        System.Drawing.RectangleF labelBounds = new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        // The copy is what ClampBounds receives by ref and what all later drawing uses; bounds
        // itself is left as passed.
        chart.ClampBounds(ref labelBounds);
        // No return follows this line, so every path reaches the RestoreState at the end.
        System.Drawing.Drawing2D.GraphicsState state = context.Save();
        // Anti-aliased text hinting is forced only for labels at LabelPosition2.Above or Moved,
        // and only when both acqb() checks pass.
        if (label.bepg().aebq().GetPlotArea().aebr().acqb() && label.bepg().aebr().acqb())
        {
            if (label.bvmm() == LabelPosition2.Above || label.bvmm() == LabelPosition2.Moved)
            {
                if (context.TextHint() != System.Drawing.Text.TextRenderingHint.AntiAlias)
                {
                    context.ApplyTextHinting(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
                }
            }
        }

        float centerX = labelBounds.X + labelBounds.Width / 2.0f;
        float centerY = labelBounds.Y + labelBounds.Height / 2.0f;
        bool rotated = false;
        // A non-zero bvnb() rotates the label about its centre: the origin moves to the centre and
        // turns by −bvnb() degrees, so the rectangles below are shifted by the truncated centre to
        // be drawn around the new origin, e.g. X 100 with centre X 150 becomes −50.
        if (label.bvnb() != 0)
        {
            rotated = true;
            context.TranslateTransform(centerX, centerY);
            context.RotateTransform(-label.bvnb());
        }

        if (series.aqgv() == AxisGroup.Primary)
        {
            axis = chart.GetPrimaryAxis();
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            axis = chart.GetSecondaryAxis();
            categories = chart.GetCanvas().GetReverseItems();
        }

        string seriesName = series.GetSeriesName();
        // categoryNegative and valueNegative only affect custom text, where either one turns the
        // colour red.
        bool categoryNegative = false;
        string categoryFormat = ((pointIndex >= 0 && pointIndex < categories.Count) ? ((ChildNode2)categories[pointIndex]).abdx() : string.Empty);
        bool categoryFlag = pointIndex >= 0 && pointIndex < categories.Count && ((ChildNode2)categories[pointIndex]).abdw();
        string categoryText = ((pointIndex < 0 || pointIndex >= axis.bshk.Count) ? chart.GetDescription() : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.bshk[pointIndex], categoryFormat, categoryFlag, chart.IsEnabledFlag()));
        if (pointIndex >= 0 && pointIndex < axis.bshk.Count)
        {
            categoryNegative = DataLabelRenderer.IsNegativeValue(axis.bshk[pointIndex], categoryFormat);
        }

        bool useSourceFormat = label.bvmk();
        if (label.bvmb())
        {
            useSourceFormat = true;
        }
        string valueFormat = (label.bvmb() ? string.Empty : label.bvmj());

        bool valueNegative = false;
        string valueText;
        if (useSourceFormat)
        {
            valueText = (pointIndex == -1) ? DataLabelRenderer.FormatValue(chart.GetPrintSettings(), value, valueFormat, label.bvml(), chart.IsEnabledFlag()) : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
            if (pointIndex != -1)
            {
                valueNegative = DataLabelRenderer.IsNegativeValue(point.GetMargin(), point.GetCaption());
            }
        }
        else
        {
            valueText = (pointIndex == -1) ? DataLabelRenderer.FormatValue(chart.GetPrintSettings(), value, valueFormat, label.bvml(), chart.IsEnabledFlag()) : DataLabelRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), valueFormat, label.bvml(), chart.IsEnabledFlag());
        }
        // The label's bvln is added to percent before it is formatted.
        percent += label.bvln;
        string percentText;
        if (label.bvmk() || label.bvmj() == string.Empty || label.bvmj() == "#[SerCat]")
        {
            percentText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent, "#[CSERIES]", false, chart.IsEnabledFlag());
        }
        else
        {
            string percentFormat = (label.bvmj() == string.Empty) ? "#[CSERIES]" : label.bvmj();
            percentText = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), percent, percentFormat, label.bvml(), chart.IsEnabledFlag());
        }
        string separator = label.bvmn();
        System.Drawing.Font font = label.bepg().aebt();
        System.Drawing.Color color = label.bepg().aebw();
        label.bvnb();
        TextAlignment horizontal = label.bvnc();
        TextAlignment vertical = label.bvnd();
        System.Drawing.SizeF legendKeySize;
        legendKeySize = new System.Drawing.SizeF((float)label.bvlu(), (float)label.bvlw());
        // The label box is stored in aoec in whole units, truncating any fractional part.
        label.bepg().aoec = new System.Drawing.Rectangle((int)labelBounds.X, (int)labelBounds.Y, (int)labelBounds.Width, (int)labelBounds.Height);
        if (label.bepg().aoec.Width > 0 && label.bepg().aoec.Height > 0)
        {
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(label.bepg().aoec.X, label.bepg().aoec.Y, label.bepg().aoec.Width, label.bepg().aoec.Height);
            if (label.bvma())
            {
                // With a legend key, the background rectangle starts after the key and its 2 ×
                // DefaultLevelCount gap.
                rectangle.X += (int)(legendKeySize.Width + 2 * PieChartRenderer.DefaultLevelCount);
                rectangle.Width -= (int)(legendKeySize.Width + 2 * PieChartRenderer.DefaultLevelCount);
            }
            if (rotated)
            {
                rectangle.X -= (int)centerX;
                rectangle.Y -= (int)centerY;
            }
            // bvms() of 0 draws the box through aebr().bxdv and aebs().aohy; any other value goes
            // to DataLabelRenderer.RenderLabel.
            if ((int)label.bvms() == 0)
            {
                label.bepg().aebr().bxdv(rectangle);
                label.bepg().aebs().aohy(rectangle);
            }
            else
            {
                DataLabelRenderer.RenderLabel(context, label, rectangle);
            }
        }
        if (rotated)
        {
            labelBounds.X -= (int)centerX;
            labelBounds.Y -= (int)centerY;
        }

        float textX;
        float textY;
        float textWidth;
        float textHeight;
        // Text area: Sunburst insets by the four converted margins; other types inset by
        // DefaultLevelCount on every side.
        if (series.GetChartType() == ChartType2.Sunburst)
        {
            textX = labelBounds.X + marginLeft;
            textY = labelBounds.Y + marginTop;
            textWidth = labelBounds.Width - marginLeft - marginRight;
            textHeight = labelBounds.Height - marginTop - marginBottom;
        }
        else
        {
            textX = labelBounds.X + PieChartRenderer.DefaultLevelCount;
            textY = labelBounds.Y + PieChartRenderer.DefaultLevelCount;
            textWidth = labelBounds.Width - 2 * PieChartRenderer.DefaultLevelCount;
            textHeight = labelBounds.Height - 2 * PieChartRenderer.DefaultLevelCount;
        }

        if (label.bvma())
        {
            // The legend key is drawn at the top-left inset by LegendLayout.awnw, and the text
            // area moves right and narrows by the key width plus 2 × DefaultLevelCount.
            System.Drawing.RectangleF keyBounds = new System.Drawing.RectangleF(labelBounds.X + PieChartRenderer.DefaultLevelCount, labelBounds.Y + PieChartRenderer.DefaultLevelCount, legendKeySize.Width, legendKeySize.Height);
            LegendLayout.awnw(context, keyBounds, series, pointIndex);
            textX += legendKeySize.Width + 2 * PieChartRenderer.DefaultLevelCount;
            textWidth -= legendKeySize.Width + 2 * PieChartRenderer.DefaultLevelCount;
        }
        // The text box is also offset by half the margin differences for every chart type:
        // marginLeft 6 and marginRight 2 move it 2 units right, and equal margins leave it in
        // place.
        RectangleF chartLabelRect = new RectangleF(textX + (marginLeft - marginRight) / 2f, textY + (marginTop - marginBottom) / 2f, textWidth, textHeight);
        text = string.Empty;
        if (label.bvmy() == null || !label.bvmy().ccfe)
        {
            label.bvls(null);
        }
        if (label.bvlx() == null)
        {
            if (label.bvme())
            {
                text += seriesName;
            }
            if (label.bvlz())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                string categoryPart = string.Empty;
                if (pointIndex >= 0)
                {
                    categoryPart = PieChartRenderer.BuildCategoryText(chart, pointIndex, categoryText, separator);
                    text += categoryPart;
                }
                else
                {
                    text += categoryText;
                }
            }
            if (label.bvmd())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += valueText;
            }
            if (label.bvmb())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += percentText;
            }
            label.bvls(text);
            // The right-to-left flag is taken from the built text before it is drawn.
            bool rightToLeft = DrawingUtils.ContainsRightToLeft(text);
            label.bvmo().Clear();
            label.bvmo().vdu(text, label.bepg().aebt(), label.bepg().aebw(), label.bepg().aoff(), TextFormatKind.Plain, 0.0);
            PenStyle textFormat = new PenStyle();
            textFormat.xkp(TextLayout.ToStringAlignment(label.bvnc()));
            textFormat.xkq(TextLayout.ToStringAlignment(label.bvnd()));
            // CharacterClass.bhpo draws the single run into chartLabelRect with the label's
            // alignments, and bvmo() is cleared afterwards.
            new CharacterClass(chartLabelRect, textFormat, label.bvmo(), label.bepg().aebt(), rightToLeft, true)
            {
                bhph = label.bvnj(),
                bhpl = chart.zui().WarningCallback
            }.bhpo(context, chart.IsEnabled());
            label.bvmo().Clear();
        }
        else if (label.bvmq())
        {
            PenStyle richFormat = new PenStyle();
            richFormat.xkp(TextLayout.ToStringAlignment(label.bvnc()));
            richFormat.xkq(TextLayout.ToStringAlignment(label.bvnd()));
            // Rich runs are drawn as stored in bvmo(), with the right-to-left flag from bvmp();
            // this branch does no placeholder substitution itself.
            new CharacterClass(chartLabelRect, richFormat, label.bvmo(), label.bepg().aebt(), label.bvmp(), true)
            {
                bhph = label.bvnj(),
                bhpl = chart.zui().WarningCallback
            }.bhpo(context, chart.IsEnabled());
        }
        else
        {
            text = label.bvlx();
            // Empty custom text draws no text, while the box and key drawn above remain.
            if (text != string.Empty)
            {
                if (text.IndexOf("#[SerName]") >= 0)
                {
                    text = text.Replace("#[SerName]", seriesName);
                }
                else if (text.IndexOf("#[CatName]") >= 0)
                {
                    text = text.Replace("#[CatName]", categoryText);
                }
                else if (text.IndexOf("#[ValName]") >= 0)
                {
                    text = text.Replace("#[ValName]", valueText);
                }
                else if (text.IndexOf("#[CatNameVery]") >= 0)
                {
                    text = text.Replace("#[CatNameVery]", categoryText);
                }
                else if (text.IndexOf("#[ValVery]") >= 0)
                {
                    text = text.Replace("#[ValVery]", valueText);
                }
                // A negative category or value, as judged by DataLabelRenderer.IsNegativeValue,
                // draws the text in red instead of the label colour; valueNegative is only set
                // under source formatting for a real point.
                if (categoryNegative | valueNegative)
                {
                    color = System.Drawing.Color.Red;
                }
                System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
                stringFormat.Alignment = TextLayout.ToStringAlignment(horizontal);
                stringFormat.LineAlignment = TextLayout.ToStringAlignment(vertical);
                System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
                context.DrawString(text, font, brush, chartLabelRect, stringFormat);
                // The brush and the string format are disposed right after the single DrawString
                // call.
                brush.Dispose();
                stringFormat.Dispose();
            }
        }
        context.RestoreState(state);
    }

    /// <summary>
    /// Returns the category text to show, combined with parent text when the target chart's cbvz()
    /// is true; otherwise categoryText comes back unchanged.
    /// </summary>
    static string BuildCategoryText(ChartTitle chart, int index, string categoryText, string separator)
    {
        if (!chart.GetTargetChart().cbvz())
        {
            return categoryText;
        }
        string result;
        string parentText = string.Empty;
        result = string.Empty;
        // For an index inside the primary item list with a non-null item, an item with entries in
        // abdt() yields its own abdv text plus a space and its first entry's abdv text when that
        // is not empty, so "North" and "East" give "North East"; an item with no entries yields
        // categoryText.
        if (chart.GetCanvas().GetPrimaryItems().Count > index && chart.GetCanvas().GetPrimaryItems()[index] != null)
        {
            CategoryLabel category = chart.GetCanvas().GetPrimaryItems()[index];
            if (category.abdt().Count > 0)
            {
                parentText = (string)category.abdv();
                string combined = parentText;
                // The loop runs for level 0 only, so at most one child text is appended.
                for (int level = 0; level < 1; level++)
                {
                    string childText = (string)category.abdt()[level].abdv();
                    if (!string.IsNullOrEmpty(childText))
                    {
                        combined = combined + " " + childText;
                    }
                }
                result += combined;
            }
            else
            {
                result += categoryText;
            }
        }
        else if (chart.GetCanvas().GetPrimaryItems().Count > 0)
        {
            // An index past the list or a null item, with a non-empty list, takes the last item's
            // abdv text and the separator as a prefix, so "North", ", " and "Q1" give "North, Q1";
            // an empty text adds no prefix.
            parentText = (string)chart.GetCanvas().GetPrimaryItems()[chart.GetCanvas().GetPrimaryItems().Count - 1].abdv();
            if (!string.IsNullOrEmpty(parentText))
            {
                result += parentText;
                result += separator;
            }
            result += categoryText;
        }
        else
        {
            // An empty primary list leaves categoryText unchanged.
            result += categoryText;
        }
        return result;
    }

    /// <summary>
    /// Widens the integer bounds to RectangleF and forwards every argument to the RectangleF
    /// overload.
    /// </summary>
    public static void DrawRotatedText(RenderContext context, DataLabel3 label, System.Drawing.Rectangle bounds, string text, int rotation, System.Drawing.Font font, System.Drawing.Color color, TextAlignment horizontal, TextAlignment vertical)
    {
        System.Drawing.RectangleF boundsF;
        boundsF = new System.Drawing.RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
        PieChartRenderer.DrawRotatedText(context, label, boundsF, text, rotation, font, color, horizontal, vertical);
    }
}
