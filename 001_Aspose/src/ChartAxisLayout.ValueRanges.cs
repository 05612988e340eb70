/*
 * Sizes chart geometry and derives axis value ranges. It shrinks the plot rectangle for pie-style
 * series, extends an axis tick list so error bars fit, picks each axis's side and tick-mark style,
 * and builds chart items for series, points and trendline parts. GetSeriesValueRange and
 * GetRangeOfGroups split series with GroupSeriesByStacking, measure each group with GetStackRange,
 * and merge the results. GetStackRange relies on CountMaxPoints and ClassifySeriesSign. The range
 * methods let an axis's own ends replace the computed min or max when bslg or bslf is false, using
 * log10 of those ends on a log axis. Item builders reuse the font, color and layout of an existing
 * unlinked label entry, and skip linked ones.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed partial class ChartAxisLayout
{
    /// <summary>
    /// Shrinks bounds in place for a pair of pie-style series. When either series reports aqhg, it
    /// fits a pie-of-pie or bar-of-pie layout and returns, or else squares the rectangle. When
    /// either reports aqhi, it reserves room for axis labels, then squares the rectangle and
    /// enforces a minimum size. When neither flag holds, bounds is left unchanged.
    /// </summary>
    private static void LayoutPieSeriesBounds(RenderContext context, ChartContext2 chart, ChartSeries firstSeries, ChartSeries secondSeries, ref Rectangle bounds)
    {
        double secondSize, gapWidth;
        int maxLabelHeight;
        double pieRadius, barRadius, secondRadius, barSecondRadius;
        int maxLabelWidth;
        ChartType2 firstType = firstSeries.aqfp();
        ChartType2 secondType = secondSeries.aqfp();
        int firstOffset, firstIndex, secondIndex, minSize, secondOffset;
        bool showFirstLabels, showSecondLabels;
        if (firstSeries.aqhg() || secondSeries.aqhg())
        {
            secondSize = 75d;
            gapWidth = 100d;
            PieChartRenderer2.InsetPlotArea(chart, ref bounds, firstSeries);
            PieChartRenderer2.InsetPlotArea(chart, ref bounds, secondSeries);
            if (firstType == ChartType2.PieOfPie || secondType == ChartType2.PieOfPie)
            {
                // If both series are PieOfPie, the second series is checked last, so its secondary
                // size and gap replace the first's.
                if (firstType == ChartType2.PieOfPie)
                {
                    secondSize = firstSeries.aqgj();
                    gapWidth = firstSeries.aqfu();
                }
                if (secondType == ChartType2.PieOfPie)
                {
                    secondSize = secondSeries.aqgj();
                    gapWidth = secondSeries.aqfu();
                }
                // Solves width = 2r + 2r·size/100 + r·gap/100 for the main radius r. Example:
                // width 500, size 75, gap 100 gives r = 500 / 4.5 ≈ 111.1.
                pieRadius = bounds.Width / (2d + 2d * secondSize / 100d + gapWidth / 100d);
                int shrinkWidth, shrinkHeight;
                // With the secondary pie no larger than the main one, the main pie's diameter
                // limits the height, so r is clamped to half the height.
                if (secondSize <= 100d)
                {
                    if (pieRadius > bounds.Height / 2d)
                    {
                        pieRadius = bounds.Height / 2d;
                    }
                    // Left gets the main radius, Top the secondary radius and Order the gap, each
                    // rounded. In the example above they are 111, 83 and 111.
                    chart.SetLeft(DrawingUtils.RoundToInt(pieRadius));
                    chart.SetTop(DrawingUtils.RoundToInt(pieRadius * secondSize / 100d));
                    chart.SetOrder(DrawingUtils.RoundToInt(pieRadius * gapWidth / 100d));
                    // The width still unused after laying out both diameters and the gap. In the
                    // example, 500 − (222 + 111 + 166) = 1.
                    shrinkWidth = bounds.Width - (2 * chart.GetLeft() + chart.GetOrder() + 2 * chart.GetTop());
                    shrinkHeight = bounds.Height - 2 * chart.GetLeft();
                    // A negative Inflate trims that amount from every side, so half of the
                    // leftover is removed from each edge and the content stays centred. Integer
                    // division drops an odd pixel: a leftover of 1 trims nothing.
                    bounds.Inflate(-shrinkWidth / 2, -shrinkHeight / 2);
                    return;
                }
                // A secondary pie larger than the main one limits the height instead. Its radius
                // is clamped to half the height first, and the main radius and gap are derived
                // back from it. Example: width 600, size 150, gap 100 gives r = 100 and a
                // secondary radius of 150. A height of 200 clamps that to 100, so Left =
                // round(66.7) = 67 and Order = 67.
                secondRadius = secondSize * pieRadius / 100d;
                if (secondRadius > bounds.Height / 2d)
                {
                    secondRadius = bounds.Height / 2d;
                }
                chart.SetTop(DrawingUtils.RoundToInt(secondRadius));
                chart.SetLeft(DrawingUtils.RoundToInt(secondRadius * 100d / secondSize));
                chart.SetOrder(DrawingUtils.RoundToInt(secondRadius * 100d / secondSize * gapWidth / 100d));
                shrinkWidth = bounds.Width - (2 * chart.GetLeft() + chart.GetOrder() + 2 * chart.GetTop());
                // Height leftover here is measured against the secondary diameter, because that is
                // the taller shape.
                shrinkHeight = bounds.Height - 2 * chart.GetTop();
                bounds.Inflate(-shrinkWidth / 2, -shrinkHeight / 2);
                return;
            }
            // The bar-of-pie branch mirrors the pie-of-pie one, with two differences. The gap is
            // half of aqfu, and the secondary shape adds its size to the width only once, not as a
            // diameter.
            if (firstType == ChartType2.BarOfPie || secondType == ChartType2.BarOfPie)
            {
                if (firstType == ChartType2.BarOfPie)
                {
                    secondSize = firstSeries.aqgj();
                    gapWidth = firstSeries.aqfu() / 2d;
                }
                if (secondType == ChartType2.BarOfPie)
                {
                    secondSize = secondSeries.aqgj();
                    gapWidth = secondSeries.aqfu() / 2d;
                }
                // Solves width = 2r + r·size/100 + r·gap/100. Example: width 400, size 100, aqfu
                // 100 (gap 50) gives r = 400 / 3.5 ≈ 114.3.
                barRadius = bounds.Width / (2d + secondSize / 100d + gapWidth / 100d);
                int shrinkWidth, shrinkHeight;
                if (secondSize <= 100d)
                {
                    if (barRadius > bounds.Height / 2d)
                    {
                        barRadius = bounds.Height / 2d;
                    }
                    chart.SetLeft(DrawingUtils.RoundToInt(barRadius));
                    chart.SetTop(DrawingUtils.RoundToInt(barRadius * secondSize / 100d));
                    chart.SetOrder(DrawingUtils.RoundToInt(barRadius * gapWidth / 100d));
                    // Top counts once here, because the bar's size enters the width a single time,
                    // unlike the second pie's diameter.
                    shrinkWidth = bounds.Width - (2 * chart.GetLeft() + chart.GetOrder() + chart.GetTop());
                    shrinkHeight = bounds.Height - 2 * chart.GetLeft();
                    bounds.Inflate(-shrinkWidth / 2, -shrinkHeight / 2);
                    return;
                }
                // With size above 100 the bar is taller than the pie. Its extent is clamped to
                // half the height, and the pie radius and gap are derived from it.
                barSecondRadius = secondSize * barRadius / 100d;
                if (barSecondRadius > bounds.Height / 2d)
                {
                    barSecondRadius = bounds.Height / 2d;
                }
                chart.SetTop(DrawingUtils.RoundToInt(barSecondRadius));
                chart.SetLeft(DrawingUtils.RoundToInt(barSecondRadius * 100d / secondSize));
                chart.SetOrder(DrawingUtils.RoundToInt(barSecondRadius * 100d / secondSize * gapWidth / 100d));
                shrinkWidth = bounds.Width - (2 * chart.GetLeft() + chart.GetOrder() + chart.GetTop());
                shrinkHeight = bounds.Height - 2 * chart.GetTop();
                bounds.Inflate(-shrinkWidth / 2, -shrinkHeight / 2);
                return;
            }
            // aqhg is set but neither series is pie-of-pie or bar-of-pie, so the rectangle is only
            // made square.
            DrawingUtils.MakeSquareRectangle(ref bounds);
            return;
        }
        if (firstSeries.aqhi() || secondSeries.aqhi())
        {
            // Caps each label's measured area at 30% of the chart width and the full chart height.
            SizeF maxLabelSize = new SizeF(chart.Width * 0.3f, (float)chart.Height);
            showFirstLabels = chart.bldd().bslb() != LabelPosition.None;
            showSecondLabels = chart.blde().bslb() != LabelPosition.None;
            // Only when bldk().aofb() holds are labels measured and the rectangle shrunk for them.
            // Otherwise just the caps are recorded on the axes that show labels.
            if (chart.bldk().aofb())
            {
                // A fixed 13-pixel inset on every side comes before any label margin.
                bounds.Inflate(-13, -13);
                maxLabelWidth = 0;
                maxLabelHeight = 0;
                firstOffset = 0;
                secondOffset = 0;
                string text;
                Font font;
                int fontSize;
                if (firstSeries.aqhi() && showFirstLabels)
                {
                    // Measures a fixed sample string in the axis font. Half its width goes to
                    // bpco, and bpcp is read back as this axis's label offset.
                    Size sampleSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), chart.bldd().GetSortState().adwp());
                    chart.bldd().GetSortState().bpco((float)(sampleSize.Width / 2));
                    firstOffset = (int)chart.bldd().GetSortState().bpcp();
                    // Finds the widest and tallest label over every entry in the axis's bshk list.
                    // The maxima are shared with the second axis's loop, so they cover both axes.
                    for (firstIndex = 0; firstIndex < chart.bldd().bshk.Count; firstIndex++)
                    {
                        text = chart.bldd().bshk[firstIndex].ToString();
                        font = chart.bldd().GetSortState().adwp();
                        fontSize = chart.bldd().GetSortState().adww();
                        Size labelSize = TextMeasurer2.MeasureText(chart.Mode(), text, fontSize, font, maxLabelSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
                        if (labelSize.Width > maxLabelWidth)
                        {
                            maxLabelWidth = labelSize.Width;
                        }
                        if (labelSize.Height > maxLabelHeight)
                        {
                            maxLabelHeight = labelSize.Height;
                        }
                    }
                    // Stores the caps, not the measured maxima, as the axis's bsho and bshp.
                    chart.bldd().bsho = maxLabelSize.Width;
                    chart.bldd().bshp = maxLabelSize.Height;
                }
                if (secondSeries.aqhi() && showSecondLabels)
                {
                    Size sampleSize = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), chart.blde().GetSortState().adwp());
                    chart.blde().GetSortState().bpco((float)(sampleSize.Width / 2));
                    secondOffset = (int)chart.blde().GetSortState().bpcp();
                    for (secondIndex = 0; secondIndex < chart.blde().bshk.Count; secondIndex++)
                    {
                        text = chart.blde().bshk[secondIndex].ToString();
                        font = chart.blde().GetSortState().adwp();
                        fontSize = chart.blde().GetSortState().adww();
                        Size labelSize = TextMeasurer2.MeasureText(chart.Mode(), text, fontSize, font, maxLabelSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
                        if (labelSize.Width > maxLabelWidth)
                        {
                            maxLabelWidth = labelSize.Width;
                        }
                        if (labelSize.Height > maxLabelHeight)
                        {
                            maxLabelHeight = labelSize.Height;
                        }
                    }
                    chart.blde().bsho = maxLabelSize.Width;
                    chart.blde().bshp = maxLabelSize.Height;
                }
                // The larger of the two axis offsets is added only when some label had height.
                // Example: tallest label 14 with offsets 6 and 9 gives 23.
                if (maxLabelHeight > 0)
                {
                    if (firstOffset < secondOffset)
                    {
                        firstOffset = secondOffset;
                    }
                    maxLabelHeight += firstOffset;
                }
                // Shrinks each side by the widest label width and the tallest label height plus
                // offset, so each dimension loses twice that amount.
                bounds.Inflate(-maxLabelWidth, -maxLabelHeight);
            }
            else
            {
                if (firstSeries.aqhi() && showFirstLabels)
                {
                    chart.bldd().bsho = maxLabelSize.Width;
                    chart.bldd().bshp = maxLabelSize.Height;
                }
                if (secondSeries.aqhi() && showSecondLabels)
                {
                    chart.blde().bsho = maxLabelSize.Width;
                    chart.blde().bshp = maxLabelSize.Height;
                }
            }
            DrawingUtils.MakeSquareRectangle(ref bounds);
            // After squaring, neither dimension is allowed below 15 pixels.
            minSize = 15;
            if (bounds.Width < minSize)
            {
                bounds.Width = minSize;
            }
            if (bounds.Height < minSize)
            {
                bounds.Height = minSize;
            }
        }
    }

    /// <summary>
    /// Grows an axis's tick list, bshk, so that the error bars of every series fit. Ticks are added
    /// one step, bsku, at a time beyond the current upper end, bskw, or lower end, bsla. The new
    /// end is then stored through bsjv or bsjz. Higher ticks go to the front of the list and lower
    /// ticks to the back, so the first and last entries are always the current ends.
    /// </summary>
    private static void ExtendAxisRange(SheetComponentSet axis, SeriesCollection2 seriesCollection)
    {
        DataLabel4 errorBars;
        double value, minusError;
        int pointIndex;
        double plusError;
        ArrayList values = axis.bshk;
        IList seriesList;
        int seriesIndex;
        bool isValueAxis;
        // Value and SecondaryValue axes use each point's GetMargin and the series' azba error
        // bars. Any other axis uses GetAngle and azbb.
        if (axis.bskj() == AxisKind5.Value || axis.bskj() == AxisKind5.SecondaryValue)
        {
            isValueAxis = true;
        }
        else
        {
            isValueAxis = false;
        }
        seriesList = seriesCollection.bqav();
        for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
        {
            ChartSeries series = (ChartSeries)seriesList[seriesIndex];
            ChartType2 groupType = series.aqgw();
            if (isValueAxis)
            {
                errorBars = series.azba();
            }
            else
            {
                errorBars = series.azbb();
            }
            // Series with no error bars, or whose direction is Alignment.None, are skipped.
            if (errorBars != null && errorBars.vgc() != Alignment.None)
            {
                for (pointIndex = 0; pointIndex < series.azbe().Count; pointIndex++)
                {
                    ChartBuilder point = series.azbe().ItemAt(pointIndex);
                    value = 0d;
                    if (isValueAxis)
                    {
                        value = point.GetMargin();
                    }
                    else
                    {
                        value = point.GetAngle();
                    }
                    minusError = 0d;
                    plusError = 0d;
                    // FixedValue uses one constant on both sides. Percentage scales by the point's
                    // value: 10% of 50 gives 5 each way. Custom reads per-point entries from vgd
                    // (minus) and vge (plus), and uses 0 when a list is shorter than the point
                    // index.
                    switch (errorBars.vgf())
                    {
                        case LabelValueMode.FixedValue:
                            minusError = errorBars.vgb();
                            plusError = minusError;
                            break;
                        case LabelValueMode.Percentage:
                            minusError = errorBars.vgb() * value / 100d;
                            plusError = minusError;
                            break;
                        case LabelValueMode.Custom:
                            minusError = errorBars.vgd().Count > pointIndex ? errorBars.vfx(errorBars.vgd()[pointIndex]) : 0d;
                            plusError = errorBars.vge().Count > pointIndex ? errorBars.vfx(errorBars.vge()[pointIndex]) : 0d;
                            break;
                    }
                    if (isValueAxis)
                    {
                        // On stacked columns or bars, an error bar sits at the top of its stack.
                        // So the same point's values from earlier series are added when they share
                        // the current value's sign. Example: earlier 3, 4 and −2 with current 5
                        // gives 12.
                        if (groupType == ChartType2.ColumnStacked || groupType == ChartType2.BarStacked)
                        {
                            double stacked = value;
                            for (int previous = 0; previous < seriesIndex; previous++)
                            {
                                ChartBuilder previousPoint = ((ChartSeries)seriesList[previous]).azbe().ItemAt(pointIndex);
                                if (previousPoint != null)
                                {
                                    double previousValue = previousPoint.GetMargin();
                                    if (previousValue > 0d && value > 0d)
                                    {
                                        stacked += previousValue;
                                    }
                                    if (previousValue <= 0d && value <= 0d)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                            value = stacked;
                        }
                        else if (groupType == ChartType2.Column100PercentStacked || groupType == ChartType2.Bar100PercentStacked)
                        {
                            double stacked = value;
                            double total = 0d;
                            for (int previous = 0; previous < seriesIndex; previous++)
                            {
                                ChartBuilder previousPoint = ((ChartSeries)seriesList[previous]).azbe().ItemAt(pointIndex);
                                if (previousPoint != null)
                                {
                                    double previousValue = previousPoint.GetMargin();
                                    if (previousValue > 0d && value > 0d)
                                    {
                                        stacked += previousValue;
                                    }
                                    if (previousValue <= 0d && value <= 0d)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                            for (int other = 0; other < seriesList.Count; other++)
                            {
                                ChartBuilder otherPoint = ((ChartSeries)seriesList[other]).azbe().ItemAt(pointIndex);
                                if (otherPoint != null)
                                {
                                    double otherValue = otherPoint.GetMargin();
                                    total += Math.Abs(otherValue);
                                }
                            }
                            value = stacked * 100d / total;
                            plusError = plusError * 100d / total;
                            minusError = minusError * 100d / total;
                        }
                    }
                    // The upper error end reaches or passes the top, so ticks are added above
                    // until the last one is at least the end. Example: top 100, step 20, value 90,
                    // plus error 25. The end is 115, so the loop inserts 120, stops at 140 (past
                    // 135), and 120 becomes the new top.
                    if (plusError > 0d && plusError + value >= axis.bskw())
                    {
                        if (errorBars.vgc() == Alignment.Both || errorBars.vgc() == Alignment.Plus)
                        {
                            // Each pass starts from the top already updated by earlier points, so
                            // the same tick is never inserted twice.
                            for (double tick = axis.bskw() + axis.bsku(); tick <= plusError + value + axis.bsku(); tick += axis.bsku())
                            {
                                values.Insert(0, tick);
                            }
                            axis.bsjv((double)values[0]);
                        }
                    }
                    // Handles a negative minus error that points upward, with the same growth rule
                    // as the plus side. It applies only when the direction includes Minus.
                    if (minusError < 0d && -minusError + value >= axis.bskw())
                    {
                        if (errorBars.vgc() == Alignment.Both || errorBars.vgc() == Alignment.Minus)
                        {
                            for (double tick = axis.bskw() + axis.bsku(); tick <= -minusError + value + axis.bsku(); tick += axis.bsku())
                            {
                                values.Insert(0, tick);
                            }
                            axis.bsjv((double)values[0]);
                        }
                    }
                    // The lower error end reaches or passes the bottom, so ticks are appended
                    // below. Example: bottom 0, step 20, value 10, minus error 15. The end is −5,
                    // so −20 is appended, −40 is below −25 and stops the loop, and −20 becomes the
                    // new bottom.
                    if (minusError > 0d && value - minusError <= axis.bsla())
                    {
                        if (errorBars.vgc() == Alignment.Both || errorBars.vgc() == Alignment.Minus)
                        {
                            for (double tick = axis.bsla() - axis.bsku(); tick >= value - minusError - axis.bsku(); tick -= axis.bsku())
                            {
                                values.Add(tick);
                            }
                            axis.bsjz((double)values[values.Count - 1]);
                        }
                    }
                    // Handles a negative plus error that points downward, extending the bottom
                    // when the direction includes Plus.
                    if (plusError < 0d && value + plusError <= axis.bsla())
                    {
                        if (errorBars.vgc() == Alignment.Both || errorBars.vgc() == Alignment.Plus)
                        {
                            for (double tick = axis.bsla() - axis.bsku(); tick >= value + plusError - axis.bsku(); tick -= axis.bsku())
                            {
                                values.Add(tick);
                            }
                            axis.bsjz((double)values[values.Count - 1]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// bldd and bldl take the primary swap flag, and blde and bldm take the secondary one.
    /// </summary>
    private static void UpdateAllAxisModes(ChartContext2 chart, bool swapPrimary, bool swapSecondary)
    {
        UpdateAxisPlacement(chart.bldd(), swapPrimary);
        UpdateAxisPlacement(chart.blde(), swapSecondary);
        UpdateAxisPlacement(chart.bldl(), swapPrimary);
        UpdateAxisPlacement(chart.bldm(), swapSecondary);
    }

    /// <summary>
    /// Sets which edge an axis is drawn on, from the axis it crosses. The far edge (Top or Right)
    /// is used when exactly one of these holds: the crossing axis's bskn is Maximum, or its bskq is
    /// set. When both or neither hold, the near edge (Bottom or Left) is used. bske picks the
    /// horizontal edge, and swapAxes exchanges horizontal and vertical. Labels set to High then
    /// move the axis to the opposite edge. Example: cross at Maximum, bskq false, bske true, no
    /// swap gives Top, and High labels turn that into Bottom. When there is no crossing axis,
    /// nothing changes.
    /// </summary>
    internal static void UpdateAxisPlacement(SheetComponentSet axis, bool swapAxes)
    {
        SheetComponentSet crossAxis = AxisRenderer.SelectAxis(axis);
        if (crossAxis == null)
        {
            return;
        }
        if (crossAxis.bskn() == AxisKind3.Maximum && !crossAxis.bskq())
        {
            if (!swapAxes)
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Top);
                }
                else
                {
                    axis.bsjs(AxisRef.Right);
                }
            }
            else
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Right);
                }
                else
                {
                    axis.bsjs(AxisRef.Top);
                }
            }
        }
        else if (crossAxis.bskn() != AxisKind3.Maximum && crossAxis.bskq())
        {
            if (!swapAxes)
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Top);
                }
                else
                {
                    axis.bsjs(AxisRef.Right);
                }
            }
            else
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Right);
                }
                else
                {
                    axis.bsjs(AxisRef.Top);
                }
            }
        }
        else
        {
            if (!swapAxes)
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Bottom);
                }
                else
                {
                    axis.bsjs(AxisRef.Left);
                }
            }
            else
            {
                if (axis.bske())
                {
                    axis.bsjs(AxisRef.Left);
                }
                else
                {
                    axis.bsjs(AxisRef.Bottom);
                }
            }
        }
        // The flip runs after the edge is chosen, because it reads the edge just stored through
        // bskd.
        if (axis.bslb() == LabelPosition.High)
        {
            switch (axis.bskd())
            {
                case AxisRef.Bottom:
                    axis.bsjs(AxisRef.Top);
                    return;
                case AxisRef.Top:
                    axis.bsjs(AxisRef.Bottom);
                    return;
                case AxisRef.Left:
                    axis.bsjs(AxisRef.Right);
                    return;
                case AxisRef.Right:
                    axis.bsjs(AxisRef.Left);
                    return;
            }
        }
    }

    /// <summary>
    /// Applies tick-mark defaults to all four axes. It reads each axis's stored edge, so placement
    /// must already be set.
    /// </summary>
    private static void ResetAllAxisTicks(ChartContext2 chart)
    {
        ResetAxisTickMark(chart.bldd());
        ResetAxisTickMark(chart.blde());
        ResetAxisTickMark(chart.bldl());
        ResetAxisTickMark(chart.bldm());
    }

    /// <summary>
    /// Vertical edges (Left and Right) get Cross when bshm is set and Inside otherwise. Horizontal
    /// edges (Bottom and Top) get Outside or None.
    /// </summary>
    private static void ResetAxisTickMark(SheetComponentSet axis)
    {
        if (axis.bskd() == AxisRef.Left)
        {
            if (axis.bshm)
            {
                axis.bsjs(AxisMarkKind.Cross);
            }
            else
            {
                axis.bsjs(AxisMarkKind.Inside);
            }
        }
        if (axis.bskd() == AxisRef.Right)
        {
            if (axis.bshm)
            {
                axis.bsjs(AxisMarkKind.Cross);
            }
            else
            {
                axis.bsjs(AxisMarkKind.Inside);
            }
        }
        if (axis.bskd() == AxisRef.Bottom)
        {
            if (axis.bshm)
            {
                axis.bsjs(AxisMarkKind.Outside);
            }
            else
            {
                axis.bsjs(AxisMarkKind.None);
            }
        }
        if (axis.bskd() == AxisRef.Top)
        {
            if (axis.bshm)
            {
                axis.bsjs(AxisMarkKind.Outside);
            }
            else
            {
                axis.bsjs(AxisMarkKind.None);
            }
        }
    }

    /// <summary>
    /// Adds one Series item per series from bldj().bqav() to bldg().bkht(). Each item's index is
    /// the series' position in that list and its label comes from aqfd.
    /// </summary>
    internal static void AddSeriesItems(ChartContext2 chart)
    {
        int index;
        ChartItem item;
        ArrayList seriesList = chart.bldj().bqav();
        ChartSeries series;
        ItemCollection3 items = chart.bldg().bkht();
        for (index = 0; index < seriesList.Count; index++)
        {
            series = (ChartSeries)seriesList[index];
            item = new ChartItem(chart, chart.GetAxes(), index);
            item.SetLabel(series.aqfd());
            item.SetMode(ItemRole.Series);
            item.ttw(series);
            items.aumw(item);
        }
    }

    /// <summary>
    /// Fills the layout's point collection with one Series item per series, then one Trendline item
    /// per chart part. The item index of a series comes from aqgz. With no existing label entry, a
    /// new item takes the layout's default from GetSeries().aoff(). An existing unlinked entry
    /// passes on its font, color and layout. A linked entry means no item is made.
    /// </summary>
    internal static void BuildDataItems(ChartContext2 chart)
    {
        MarkerLayout layout;
        ChartSeries series;
        ChartItem partItem, updatedItem;
        ItemCollection3 points;
        ArrayList parts;
        int seriesIndex;
        TextStyleBase existing;
        ChartItem newItem;
        TextStyleBase existingPart;
        bool stopAdding;
        ArrayList seriesList = chart.bldj().bqav();
        layout = chart.bldi();
        int itemIndex, partIndex;
        ItemCollection3 labels = layout.GetLabels();
        points = layout.GetPoints();
        bool seriesFirst = true;
        stopAdding = false;
        for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
        {
            series = (ChartSeries)seriesList[seriesIndex];
            // When the first series reports aqfk, later parts are ordered with bqaz before bqax.
            if (seriesIndex == 0 && series.aqfk())
            {
                seriesFirst = false;
            }
            itemIndex = series.aqgz();
            existing = labels.aumv(itemIndex);
            if (existing == null)
            {
                newItem = new ChartItem(chart, layout, itemIndex);
                newItem.SetLabel(series.aqfd());
                newItem.SetMode(ItemRole.Series);
                newItem.ttw(series);
                SolidPen.bemh(layout.GetSeries().aoff(), newItem.GetLayout());
                // After the first Pie series, items for later series are still built but not
                // added, so only series up to and including that pie appear.
                if (!stopAdding)
                {
                    points.aumw(newItem);
                }
                if (series.aqfa(ChartType2.Pie))
                {
                    stopAdding = true;
                }
            }
            else if (!existing.IsLinked())
            {
                updatedItem = new ChartItem(chart, layout, itemIndex);
                updatedItem.SetLabel(series.aqfd());
                updatedItem.SetMode(ItemRole.Series);
                updatedItem.ttw(series);
                updatedItem.SetFont(existing.GetFont());
                updatedItem.SetColor(existing.GetColor());
                SolidPen.bemh(existing.GetLayout(), updatedItem.GetLayout());
                if (!stopAdding)
                {
                    points.aumw(updatedItem);
                }
                if (series.aqfa(ChartType2.Pie))
                {
                    stopAdding = true;
                }
            }
        }
        parts = new ArrayList();
        if (seriesFirst)
        {
            parts.AddRange(chart.bldj().bqax());
            parts.AddRange(chart.bldj().bqaz());
        }
        else
        {
            parts.AddRange(chart.bldj().bqaz());
            parts.AddRange(chart.bldj().bqax());
        }
        // Part items are placed by depth, starting from the last series item. Example: three
        // series items give a start of 2, and an empty collection gives 0.
        int startIndex = points.Count > 0 ? points.Count - 1 : 0;
        foreach (SeriesChartPart part in parts)
        {
            // Part indices follow the series indices. Example: with 3 series and zfh 1, the part's
            // index is 4.
            partIndex = seriesList.Count + part.zfh();
            existingPart = labels.aumv(partIndex);
            if (existingPart == null)
            {
                partItem = new ChartItem(chart, layout, partIndex);
                partItem.SetLabel(part.zfa());
                partItem.SetMode(ItemRole.Trendline);
                // ttw is called twice: first with the part's sheet object from nks, then with the
                // part itself.
                partItem.ttw(part.GetSheet().nks());
                partItem.ttw(part);
                SolidPen.bemh(layout.GetSeries().aoff(), partItem.GetLayout());
                InsertItemSorted(partItem, points, startIndex);
            }
            else if (!existingPart.IsLinked())
            {
                updatedItem = new ChartItem(chart, layout, partIndex);
                updatedItem.SetLabel(part.zfa());
                updatedItem.SetMode(ItemRole.Trendline);
                updatedItem.ttw(part.GetSheet().nks());
                updatedItem.ttw(part);
                updatedItem.SetFont(existingPart.GetFont());
                updatedItem.SetColor(existingPart.GetColor());
                SolidPen.bemh(existingPart.GetLayout(), updatedItem.GetLayout());
                InsertItemSorted(updatedItem, points, startIndex);
            }
        }
    }

    /// <summary>
    /// Inserts an item before the first entry, at or after startIndex, whose GetDepth is greater.
    /// If there is none, the item is appended. Equal depths keep arrival order. Example: depths [1,
    /// 2, 5], start 1, new depth 3 goes in at index 2.
    /// </summary>
    private static void InsertItemSorted(ChartItem item, ItemCollection3 items, int startIndex)
    {
        if (items.Count == 0)
        {
            items.aumw(item);
            return;
        }
        bool inserted = false;
        for (int index = startIndex; index < items.Count; index++)
        {
            if (items[index].GetDepth() > item.GetDepth())
            {
                items.aumw(index, item);
                inserted = true;
                break;
            }
        }
        if (!inserted)
        {
            items.aumw(item);
        }
    }

    /// <summary>
    /// Adds one Series item per point of a single series, with the point's position as the item
    /// index. The label is the matching category's formatted text. Secondary-group series use bqao
    /// categories and others use bqap. Points beyond the category list get their 1-based number
    /// from NumberFormatter.aped.
    /// </summary>
    internal static void AddPointItems(ChartContext2 chart, ChartSeries series)
    {
        int pointIndex;
        ChartItem updatedItem;
        MarkerLayout layout = chart.bldi();
        TextStyleBase existing;
        ChartItem newItem;
        ArrayList categories;
        int itemIndex;
        string label;
        ItemCollection3 points;
        ItemCollection3 labels = layout.GetLabels();
        points = layout.GetPoints();
        if (series.aqgv() == AxisGroup.Secondary)
        {
            categories = chart.bldj().bqao();
        }
        else
        {
            categories = chart.bldj().bqap();
        }
        for (pointIndex = 0; pointIndex < series.azbe().Count; pointIndex++)
        {
            series.azbe().ItemAt(pointIndex);
            itemIndex = pointIndex;
            existing = labels.aumv(itemIndex);
            label = NumberFormatter.aped(pointIndex + 1);
            if (categories.Count > pointIndex)
            {
                CategoryItem category = (CategoryItem)categories[pointIndex];
                label = SeriesPainter2.FormatCellText(chart, category, chart.IsEnabledFlag());
            }
            if (existing == null)
            {
                newItem = new ChartItem(chart, layout, itemIndex);
                newItem.SetLabel(label);
                newItem.SetMode(ItemRole.Series);
                newItem.ttw(series);
                SolidPen.bemh(layout.GetSeries().aoff(), newItem.GetLayout());
                points.aumw(newItem);
            }
            else if (!existing.IsLinked())
            {
                updatedItem = new ChartItem(chart, layout, itemIndex);
                updatedItem.SetLabel(label);
                updatedItem.SetMode(ItemRole.Series);
                updatedItem.ttw(series);
                updatedItem.SetFont(existing.GetFont());
                updatedItem.SetColor(existing.GetColor());
                SolidPen.bemh(existing.GetLayout(), updatedItem.GetLayout());
                points.aumw(updatedItem);
            }
        }
    }

    /// <summary>
    /// Returns the largest point count among the series, taken as the last entry after sorting, or
    /// 0 for an empty list. Example: counts 3, 7, 5 give 7.
    /// </summary>
    internal static int CountMaxPoints(IList seriesList)
    {
        ArrayList counts = new ArrayList();
        for (int index = 0; index < seriesList.Count; index++)
        {
            counts.Add(((ChartSeries)seriesList[index]).azbe().Count);
        }
        counts.Sort();
        if (counts.Count == 0)
        {
            return 0;
        }
        else
        {
            return (int)counts[counts.Count - 1];
        }
    }

    /// <summary>
    /// Merges the stack ranges of the groups from GroupSeriesByStacking. Leading groups that
    /// GetStackRange reports as having no values are skipped, and the first group with values seeds
    /// min and max. Later groups are merged whatever their result. The return value is
    /// AllSeriesQualify for the list, not whether values were found. The list must hold at least
    /// one series.
    /// </summary>
    internal static bool GetSeriesValueRange(IList seriesList, out double min, out double max, SheetComponentSet axis)
    {
        ArrayList groups = GroupSeriesByStacking(seriesList);
        min = 0d;
        max = 0d;
        int firstGroup = 0;
        for (int index = 0; index < groups.Count; index++)
        {
            double groupMin, groupMax;
            bool hasValues = GetStackRange((ArrayList)groups[index], out groupMin, out groupMax, axis);
            if (index == firstGroup && !hasValues)
            {
                firstGroup++;
                continue;
            }
            else if (index == firstGroup)
            {
                min = groupMin;
                max = groupMax;
            }
            else
            {
                if (groupMin < min)
                {
                    min = groupMin;
                }
                if (groupMax > max)
                {
                    max = groupMax;
                }
            }
        }
        // An axis whose bslg is false keeps its own lower end bsla as min. On a log axis (bskp)
        // its log10 is used instead, so 100 gives 2. The same applies to max with bslf and bskw.
        if (!axis.bslg())
        {
            min = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
        }
        if (!axis.bslf())
        {
            max = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
        }
        return AllSeriesQualify(seriesList);
    }

    /// <summary>
    /// Splits series into at most three groups, keeping order within each. The first group holds
    /// series matching the first series' aqfp type through aqff. The second holds series matching
    /// the first leftover series. All remaining series form a third group, whatever their types.
    /// </summary>
    private static ArrayList GroupSeriesByStacking(IList seriesList)
    {
        ArrayList remaining, groups;
        ChartSeries reference = (ChartSeries)seriesList[0];
        groups = new ArrayList();
        remaining = new ArrayList();
        ArrayList firstGroup = new ArrayList();
        foreach (ChartSeries series in seriesList)
        {
            if (series.aqff(reference.aqfp()))
            {
                firstGroup.Add(series);
            }
            else
            {
                remaining.Add(series);
            }
        }
        if (firstGroup.Count > 0)
        {
            groups.Add(firstGroup);
        }
        ArrayList secondGroup = new ArrayList();
        if (remaining.Count > 0)
        {
            reference = (ChartSeries)remaining[0];
            ArrayList pending = new ArrayList();
            pending.AddRange(remaining);
            remaining.Clear();
            foreach (ChartSeries series in pending)
            {
                if (series.aqff(reference.aqfp()))
                {
                    secondGroup.Add(series);
                }
                else
                {
                    remaining.Add(series);
                }
            }
        }
        if (secondGroup.Count > 0)
        {
            groups.Add(secondGroup);
        }
        if (remaining.Count > 0)
        {
            groups.Add(remaining);
        }
        return groups;
    }

    /// <summary>
    /// Computes one group's value range and reports whether it found values. The group is sorted in
    /// place with SeriesComparer first, so the caller's list is reordered. aqhb groups are stacked
    /// sums, aqhe groups are percentages, and others give plain min and max. For each point, the
    /// stacked and percentage loops stop at the first series that lacks the group's flag.
    /// </summary>
    private static bool GetStackRange(ArrayList seriesGroup, out double min, out double max, SheetComponentSet axis)
    {
        ChartSeries firstSeries;
        bool hasValues = false;
        SeriesComparer comparer = new SeriesComparer();
        seriesGroup.Sort(comparer);
        min = 0d;
        max = 0d;
        firstSeries = (ChartSeries)seriesGroup[0];
        if (firstSeries.aqhb())
        {
            hasValues = true;
            // With aqhd or aqhc, the running sum across series at each point is tracked, and every
            // partial sum can set min or max. Example: 2, 3, −1 at one point gives partial sums 2,
            // 5, 4, so min 2 and max 5.
            if (firstSeries.aqhd() || firstSeries.aqhc())
            {
                int pointCount = CountMaxPoints(seriesGroup);
                for (int point = 0; point < pointCount; point++)
                {
                    double sum = 0d;
                    for (int index = 0; index < seriesGroup.Count; index++)
                    {
                        ChartSeries series = (ChartSeries)seriesGroup[index];
                        if (!series.aqhb())
                        {
                            break;
                        }
                        ChartBuilder item = series.azbe().ItemAt(point);
                        if (item != null)
                        {
                            // A log axis reads GetOffsetY2 instead of GetMargin, here and in the
                            // other stacked loops.
                            double value = axis.bskp() ? item.GetOffsetY2() : item.GetMargin();
                            if (firstSeries.aqfp() == ChartType2.Area3DStacked)
                            {
                                value = Math.Abs(value);
                            }
                            sum += value;
                            if (index == 0 && point == 0)
                            {
                                min = sum;
                                max = sum;
                            }
                            else
                            {
                                if (sum < min)
                                {
                                    min = sum;
                                }
                                if (sum > max)
                                {
                                    max = sum;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Otherwise positive and negative values are summed separately per point. The sign
                // class decides whether the first series seeds min (1, all positive) or max (2,
                // all negative), which moves that end away from 0.
                int sign = ClassifySeriesSign(seriesGroup, axis);
                int pointCount = CountMaxPoints(seriesGroup);
                for (int point = 0; point < pointCount; point++)
                {
                    double positiveSum = 0d;
                    double negativeSum = 0d;
                    bool hasPositive = false;
                    bool hasNegative = false;
                    for (int index = 0; index < seriesGroup.Count; index++)
                    {
                        ChartSeries series = (ChartSeries)seriesGroup[index];
                        if (!series.aqhb())
                        {
                            break;
                        }
                        ChartBuilder item = series.azbe().ItemAt(point);
                        if (item != null)
                        {
                            double value = axis.bskp() ? item.GetOffsetY2() : item.GetMargin();
                            // Example for sign 1: series A at 5 and 8 with series B at 2 and 3. A
                            // sets min to 5. The positive sums 7 and 11 raise max, giving a range
                            // of 5 to 11.
                            if (index == 0 && point == 0)
                            {
                                if (sign == 1)
                                {
                                    min = value;
                                }
                                else if (sign == 2)
                                {
                                    max = value;
                                }
                            }
                            else if (index == 0)
                            {
                                if (sign == 1 && value < min)
                                {
                                    min = value;
                                }
                                else if (sign == 2 && value > max)
                                {
                                    max = value;
                                }
                            }
                            if (value < 0d)
                            {
                                hasNegative = true;
                                negativeSum += value;
                            }
                            if (value > 0d)
                            {
                                hasPositive = true;
                                positiveSum += value;
                            }
                        }
                    }
                    // A point's negative sum can only lower min, and its positive sum can only
                    // raise max.
                    if (hasNegative && negativeSum < min)
                    {
                        min = negativeSum;
                    }
                    if (hasPositive && positiveSum > max)
                    {
                        max = positiveSum;
                    }
                }
            }
            // Log scaling is applied to the final ends after summing, not to each value.
            if (axis.bskp())
            {
                max = DrawingUtils.Log10Safe(max);
                min = DrawingUtils.Log10Safe(min);
            }
        }
        else if (firstSeries.aqhe())
        {
            hasValues = true;
            // With aqhf, the running sum's lowest and highest values, both starting at 0, become
            // percentages of the point's absolute total. Casting to int truncates toward zero.
            // Example: 30, −10, 40 give sums 30, 20, 60 and a total of 80, so this point's range
            // is 0 to 75.
            if (firstSeries.aqhf())
            {
                int pointCount = CountMaxPoints(seriesGroup);
                for (int point = 0; point < pointCount; point++)
                {
                    double sum = 0d;
                    double total = 0d;
                    double lowest = 0d;
                    double highest = 0d;
                    for (int index = 0; index < seriesGroup.Count; index++)
                    {
                        ChartSeries series = (ChartSeries)seriesGroup[index];
                        if (!series.aqhe())
                        {
                            break;
                        }
                        ChartBuilder item = series.azbe().ItemAt(point);
                        if (item != null)
                        {
                            double value = item.GetMargin();
                            if (firstSeries.aqfp() == ChartType2.Area3D100PercentStacked)
                            {
                                value = Math.Abs(value);
                            }
                            sum += value;
                            total += Math.Abs(value);
                            if (sum < lowest)
                            {
                                lowest = sum;
                            }
                            if (sum > highest)
                            {
                                highest = sum;
                            }
                        }
                    }
                    // A point whose total is 0 (all values zero or absent) adds nothing, so no
                    // division by zero happens.
                    if (total != 0d)
                    {
                        int percent = (int)(100d * lowest / total);
                        if (percent < min)
                        {
                            min = percent;
                        }
                        percent = (int)(100d * highest / total);
                        if (percent > max)
                        {
                            max = percent;
                        }
                    }
                }
            }
            else
            {
                // Otherwise the negative and positive sums are each taken as a percentage of the
                // absolute total. Example: 30, −10, 40 give −10 and 70 of 80, so −12 (truncated
                // from −12.5) and 87.
                int pointCount = CountMaxPoints(seriesGroup);
                for (int point = 0; point < pointCount; point++)
                {
                    double total = 0d;
                    double positiveSum = 0d;
                    double negativeSum = 0d;
                    for (int index = 0; index < seriesGroup.Count; index++)
                    {
                        ChartSeries series = (ChartSeries)seriesGroup[index];
                        if (!series.aqhe())
                        {
                            break;
                        }
                        ChartBuilder item = series.azbe().ItemAt(point);
                        if (item != null)
                        {
                            double value = item.GetMargin();
                            total += Math.Abs(value);
                            if (value < 0d)
                            {
                                negativeSum += value;
                            }
                            if (value > 0d)
                            {
                                positiveSum += value;
                            }
                        }
                    }
                    if (total != 0d)
                    {
                        if ((int)(100d * negativeSum / total) < min)
                        {
                            min = (int)(100d * negativeSum / total);
                        }
                        if ((int)(100d * positiveSum / total) > max)
                        {
                            max = (int)(100d * positiveSum / total);
                        }
                    }
                }
            }
        }
        else
        {
            // Plain range: locked points are skipped. Enabled points only mark that values exist.
            // Null points count as 0, and every other point's GetMargin can set min or max, with
            // the first such value seeding both.
            bool first = true;
            for (int index = 0; index < seriesGroup.Count; index++)
            {
                EntryCollection9 points = ((ChartSeries)seriesGroup[index]).azbe();
                for (int point = 0; point < points.Count; point++)
                {
                    if (points[point] == null || !points[point].GetLocked())
                    {
                        if (points[point] != null && points[point].GetEnabled())
                        {
                            hasValues = true;
                        }
                        else
                        {
                            double value = points[point] == null ? 0d : points[point].GetMargin();
                            if (first)
                            {
                                min = value;
                                max = value;
                                hasValues = true;
                                first = false;
                            }
                            else
                            {
                                if (value < min)
                                {
                                    min = value;
                                }
                                if (value > max)
                                {
                                    max = value;
                                }
                            }
                        }
                    }
                }
            }
        }
        return hasValues;
    }

    /// <summary>
    /// Scans every non-null point of every series. It returns 1 when only positive values occur and
    /// 2 when only negative values occur. It returns 3 when both signs occur or when every value is
    /// zero or missing.
    /// </summary>
    internal static int ClassifySeriesSign(ArrayList seriesGroup, SheetComponentSet axis)
    {
        int seriesIndex, pointIndex;
        bool hasPositive = false;
        bool hasNegative = false;
        for (seriesIndex = 0; seriesIndex < seriesGroup.Count; seriesIndex++)
        {
            ChartBuilder point;
            EntryCollection9 points = ((ChartSeries)seriesGroup[seriesIndex]).azbe();
            for (pointIndex = 0; pointIndex < points.Count; pointIndex++)
            {
                point = points.ItemAt(pointIndex);
                if (point != null)
                {
                    double value = axis.bskp() ? point.GetOffsetY2() : point.GetMargin();
                    if (value > 0d)
                    {
                        hasPositive = true;
                    }
                    else if (value < 0d)
                    {
                        hasNegative = true;
                    }
                }
            }
        }
        if (hasPositive && !hasNegative)
        {
            return 1;
        }
        else if (!hasPositive && hasNegative)
        {
            return 2;
        }
        else
        {
            return 3;
        }
    }

    /// <summary>
    /// For each series, takes the min and max of GetAngle over non-null points whose GetVisible is
    /// false. It then widens them by the largest zew (upward) and zet (downward) among parts whose
    /// chart reports bgxr. Example: values from 2 to 10 with zew 1.5 and zet 0.5 give 1.5 to 11.5.
    /// A series with no such points starts at 0 to 0 before widening. The return is true only when
    /// every series passes aqgt.
    /// </summary>
    private static bool GetClusterRange(IList seriesList, out double min, out double max, SheetComponentSet axis)
    {
        min = 0d;
        max = 0d;
        double seriesMin, seriesMax;
        int pointIndex;
        double value;
        SeriesChartPart part;
        int seriesIndex;
        EntryCollection9 points;
        int partIndex;
        ChartSeries series;
        double plusExtent, minusExtent;
        bool firstSeries = true;
        for (seriesIndex = 0; seriesIndex < seriesList.Count; seriesIndex++)
        {
            series = (ChartSeries)seriesList[seriesIndex];
            points = series.azbe();
            seriesMin = 0d;
            seriesMax = 0d;
            bool firstPoint = true;
            for (pointIndex = 0; pointIndex < points.Count; pointIndex++)
            {
                if (points[pointIndex] != null && !points[pointIndex].GetVisible())
                {
                    value = points[pointIndex].GetAngle();
                    if (firstPoint)
                    {
                        seriesMin = value;
                        seriesMax = value;
                        firstPoint = false;
                    }
                    if (value < seriesMin)
                    {
                        seriesMin = value;
                    }
                    if (value > seriesMax)
                    {
                        seriesMax = value;
                    }
                }
            }
            plusExtent = 0d;
            minusExtent = 0d;
            for (partIndex = 0; partIndex < series.azbf().Count; partIndex++)
            {
                part = series.azbf().nkr(partIndex);
                if (part.GetChart().bgxr())
                {
                    if (part.zew() > plusExtent)
                    {
                        plusExtent = part.zew();
                    }
                    if (part.zet() > minusExtent)
                    {
                        minusExtent = part.zet();
                    }
                }
            }
            seriesMin -= minusExtent;
            seriesMax += plusExtent;
            if (firstSeries)
            {
                min = seriesMin;
                max = seriesMax;
                firstSeries = false;
            }
            if (seriesMin < min)
            {
                min = seriesMin;
            }
            if (seriesMax > max)
            {
                max = seriesMax;
            }
        }
        if (!axis.bslg())
        {
            min = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
        }
        if (!axis.bslf())
        {
            max = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
        }
        return AnySeriesQualify(seriesList);
    }

    /// <summary>
    /// Returns true only when both lists are non-empty and their first series share a family. The
    /// families are Column (including its stacked, 100% and RensaViotended forms), Bar (including
    /// stacked and 100%), or BarExtended alone. At least one of bldl and bldm must also have bskr
    /// false. Any other primary type gives false.
    /// </summary>
    private static bool AreSeriesCompatible(ChartContext2 chart, IList primarySeries, IList secondarySeries)
    {
        if (secondarySeries.Count <= 0 || primarySeries.Count <= 0)
        {
            return false;
        }
        SheetComponentSet primaryAxis = chart.bldl();
        SheetComponentSet secondaryAxis = chart.bldm();
        ChartSeries primary = (ChartSeries)primarySeries[0];
        ChartSeries secondary = (ChartSeries)secondarySeries[0];
        if (primary.aqgw() == ChartType2.Column || primary.aqgw() == ChartType2.ColumnStacked || primary.aqgw() == ChartType2.Column100PercentStacked || primary.aqgw() == ChartType2.RensaViotended)
        {
            if (secondary.aqgw() != ChartType2.Column && secondary.aqgw() != ChartType2.ColumnStacked && secondary.aqgw() != ChartType2.Column100PercentStacked && secondary.aqgw() != ChartType2.RensaViotended)
            {
                return false;
            }
        }
        else if (primary.aqgw() == ChartType2.Bar || primary.aqgw() == ChartType2.BarStacked || primary.aqgw() == ChartType2.Bar100PercentStacked)
        {
            if (secondary.aqgw() != ChartType2.Bar && secondary.aqgw() != ChartType2.BarStacked && secondary.aqgw() != ChartType2.Bar100PercentStacked)
            {
                return false;
            }
        }
        else if (primary.aqgw() == ChartType2.BarExtended)
        {
            if (secondary.aqgw() != ChartType2.BarExtended)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
        if (!primaryAxis.bskr() || !secondaryAxis.bskr())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Swaps in bldm only when bldl lacks bskr and bldm has it. SelectSecondaryAxis uses the mirror
    /// test, so the two always return different axes.
    /// </summary>
    private static SheetComponentSet SelectPrimaryAxis(ChartContext2 chart)
    {
        SheetComponentSet primaryAxis = chart.bldl();
        SheetComponentSet secondaryAxis = chart.bldm();
        if (!primaryAxis.bskr() && secondaryAxis.bskr())
        {
            return secondaryAxis;
        }
        else
        {
            return primaryAxis;
        }
    }

    private static SheetComponentSet SelectSecondaryAxis(ChartContext2 chart)
    {
        SheetComponentSet primaryAxis = chart.bldl();
        SheetComponentSet secondaryAxis = chart.bldm();
        if (!primaryAxis.bskr() && secondaryAxis.bskr())
        {
            return primaryAxis;
        }
        else
        {
            return secondaryAxis;
        }
    }

    /// <summary>
    /// Takes the lower of the two lists' group minima and the higher of their maxima. Axis ends
    /// then replace either bound as in GetSeriesValueRange. The return is true only when every
    /// series in both lists passes aqgu. Unlike GetSeriesValueRange, groups without values are not
    /// skipped here.
    /// </summary>
    internal static bool GetCombinedRange(IList firstList, IList secondList, out double min, out double max, SheetComponentSet axis)
    {
        double firstMin, firstMax;
        GetRangeOfGroups(firstList, out firstMin, out firstMax, axis);
        double secondMin, secondMax;
        GetRangeOfGroups(secondList, out secondMin, out secondMax, axis);
        if (firstMin < secondMin)
        {
            min = firstMin;
        }
        else
        {
            min = secondMin;
        }
        if (firstMax < secondMax)
        {
            max = secondMax;
        }
        else
        {
            max = firstMax;
        }
        if (!axis.bslg())
        {
            min = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
        }
        if (!axis.bslf())
        {
            max = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
        }
        return AllSeriesQualify(firstList) && AllSeriesQualify(secondList);
    }

    /// <summary>
    /// Merges GetStackRange over every group from GroupSeriesByStacking. The first group seeds min
    /// and max even if it reported no values, and the flag GetStackRange returns is ignored.
    /// </summary>
    internal static void GetRangeOfGroups(IList seriesList, out double min, out double max, SheetComponentSet axis)
    {
        ArrayList groups = GroupSeriesByStacking(seriesList);
        min = 0d;
        max = 0d;
        for (int index = 0; index < groups.Count; index++)
        {
            double groupMin, groupMax;
            GetStackRange((ArrayList)groups[index], out groupMin, out groupMax, axis);
            if (index == 0)
            {
                min = groupMin;
                max = groupMax;
            }
            else
            {
                if (groupMin < min)
                {
                    min = groupMin;
                }
                if (groupMax > max)
                {
                    max = groupMax;
                }
            }
        }
    }

    /// <summary>
    /// The tick list is shared by reference, so later inserts on either axis, such as
    /// ExtendAxisRange, show up on both. The ends, the step and the remaining values are copied
    /// through their getter and setter pairs.
    /// </summary>
    private static void CopyAxisSettings(SheetComponentSet target, SheetComponentSet source)
    {
        target.bshk = source.bshk;
        target.bsjv(source.bskw());
        target.bsjz(source.bsla());
        target.bskc(source.bskv());
        target.bsju(source.bsku());
        target.bsjt(source.bskz());
        target.bsjy(source.bsky());
    }

    /// <summary>
    /// Snapshots the tick list, the upper and lower ends, the step and bsky into the bshu to bshy
    /// fields. The list is the same object, so later changes to it show through the snapshot.
    /// </summary>
    private static void SaveAxisState(SheetComponentSet axis)
    {
        axis.bshu = axis.bshk;
        axis.bshv = axis.bskw();
        axis.bshw = axis.bsla();
        axis.bshx = axis.bsku();
        axis.bshy = axis.bsky();
    }

    /// <summary>
    /// Visits every series without stopping early. It returns false if any series fails aqgu, and
    /// true for an empty list.
    /// </summary>
    private static bool AllSeriesQualify(IList seriesList)
    {
        bool result = true;
        foreach (object series in seriesList)
        {
            if (!((ChartSeries)series).aqgu())
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns false as soon as any series fails aqgt, but keeps looping. It is true only when all
    /// pass, or when the list is empty.
    /// </summary>
    private static bool AnySeriesQualify(IList seriesList)
    {
        bool result = true;
        foreach (object series in seriesList)
        {
            if (!((ChartSeries)series).aqgt())
            {
                result = false;
            }
        }
        return result;
    }
}
