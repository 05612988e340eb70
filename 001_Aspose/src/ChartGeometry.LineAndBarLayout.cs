/*
 * Lays out stacked line series and 100-percent stacked column series in pixel space inside a plot
 * rectangle. LayoutLineSeries and LayoutStackedBars2 are the entry points, and each hands off to a
 * date-based variant when the category axis is a time scale; for lines that variant is
 * LayoutBarSeries in this file. Each layout maps category positions to X and cumulative stack
 * totals to Y around a zero line derived from the value axis range. Along the way it records error
 * bar anchors and, depending on the layout, draws the series lines, high-low lines, drop lines,
 * up/down bars or series connector lines. The returned ArrayList holds object arrays that describe
 * where data labels go; the line layouts return null in chart automation mode.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct ChartGeometry
{
    /// <summary>
    /// Computes pixel positions for one stacked line series in category mode. It walks every
    /// stacked line series of the same axis group so that each point's Y includes the values of the
    /// series stacked below it. Only the passed series has its lines drawn, its error bar anchors
    /// and marker positions recorded, and its label items returned. The other series are kept only
    /// to build high-low lines, drop lines and up/down bars. Returns null when isChartAutomation is
    /// set.
    /// </summary>
    internal static ArrayList LayoutLineSeries(RenderContext g2, ChartSeriesNode series, Rectangle rc, float centerYInDiag, int catCount, bool isChartAutomation)
    {
        ChartTitle chart = series.GetHost();
        // Plain stacked lines and stacked lines with markers share one stack, so this kind list
        // selects the stack members and sets their stack order.
        ChartType2[] stackedLineTypes = new ChartType2[] { ChartType2.LineStacked, ChartType2.LineStackedWithDataMarkers };
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        // The primary group pairs the primary axis with the title axis as value axis. The
        // secondary group uses the secondary and value axes, and falls back to the title axis when
        // the value axis is not active.
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            if (!chart.GetValueAxis().IsActive())
            {
                valueAxis = chart.GetTitleAxis();
            }
        }
        // Time-scale category axes place points by date, so the whole layout is delegated;
        // catCount is not passed because the date variant derives its own point count.
        if (categoryAxis.GetCategoryType() == AxisKind.TimeScale)
        {
            return LayoutBarSeries(g2, series, rc, centerYInDiag, isChartAutomation);
        }
        float zeroY = 0f;
        // Pixel Y of the value zero, measured from the top (or from the bottom on a reversed axis)
        // by the share of the range lying above zero. Example: minimum -50, maximum 150, rc.Y 10
        // and height 200 give 10 + 150/200*200 = 160.
        zeroY = ((!valueAxis.IsReversed()) ? ((float)rc.Y + 1f * (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height) : ((float)rc.Bottom - 1f * (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height));
        FormatConditionList axesSet = chart.GetCanvas();
        // A percentage read from the series, used later as the gap ratio when sizing up/down bars.
        float gapRatio = series.GetOpacity() / 100f;
        double minValue = valueAxis.GetMinimum();
        double maxValue = valueAxis.GetMaximum();
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLines = series.GetDropLines();
        LineStyle highLowLines = series.GetHighLowLines();
        ChartLabelElement firstBarStyle = series.GetCategoryAxis();
        ChartLabelElement secondBarStyle = series.GetValueAxis();
        ArrayList labelItems = new ArrayList();
        float intervalCount = 0f;
        // A fixed category axis maximum overrides the category count used for spacing, though the
        // point loop below still runs over catCount.
        int categoryTotal = catCount;
        if (categoryAxis.IsMaximumFixed)
        {
            categoryTotal = (int)categoryAxis.GetMaximum();
        }
        // Between-category placement (or the legend flag) splits the width into one slot per
        // category. Otherwise points sit on tick marks, so there is one interval fewer, at least
        // one, plus half a step when the axis asks for it. Example: 5 categories on ticks over a
        // width of 400 give 4 intervals of 100 pixels, or 4.5 intervals of about 88.9 pixels with
        // the half step.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
        {
            intervalCount = categoryTotal;
        }
        else
        {
            intervalCount = categoryTotal - 1;
            if (intervalCount == 0f)
            {
                intervalCount = 1f;
            }
            if (categoryAxis.HasHalfStep)
            {
                intervalCount += 0.5f;
            }
        }
        double categoryWidth = (double)rc.Width / (double)intervalCount;
        ArrayList seriesPoints = new ArrayList();
        ArrayList currentPoints = new ArrayList();
        // Stack order for the totals comes from IndexOfWithKinds, not from the loop counter. The
        // previous-value loops read stackedSeries directly, so skipping series below does not
        // change the stacked sums.
        IList stackedSeries = axesSet.SelectByKinds(axisGroup, stackedLineTypes);
        for (int i = 0; i < stackedSeries.Count; i++)
        {
            ChartSeriesNode current = (ChartSeriesNode)stackedSeries[i];
            int stackIndex = axesSet.IndexOfWithKinds(current, axisGroup, stackedLineTypes);
            int seriesIndex = current.GetIndex();
            // When IsClipped2 is set, only the passed series is laid out, so seriesPoints then
            // holds a single list.
            if (chart.IsClipped2() && !current.Equals(series))
            {
                continue;
            }
            ArrayList linePoints = new ArrayList();
            IndexList indices = new IndexList();
            DataPointCollection points = current.GetSeriesCollection();
            // linePoints gets exactly one entry per category (null for gaps), so the high-low pass
            // can index it by category number. indices records the category of each entry for
            // DrawSeriesLines.
            for (int j = 0; j < catCount; j++)
            {
                ChartElement3 point = points.GetPoint(j);
                // Missing points, and locked points unless the passed series is plain LineStacked,
                // leave a null gap in the line and in the current series' marker list.
                if (point == null || (point.GetLocked() && series.GetChartType() != ChartType2.LineStacked))
                {
                    linePoints.Add(null);
                    indices.Add(j);
                    if (current.Equals(series))
                    {
                        currentPoints.Add(null);
                    }
                    continue;
                }
                // X is the start of the category's slot, shifted by half a slot when points sit
                // between categories, then mirrored from the right edge on a reversed category
                // axis. Example: slot width 100, category 2, between categories and rc.X 20 give
                // 20 + 200 + 50 = 270.
                double pointX = (float)categoryWidth * j;
                if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
                {
                    pointX += (float)(categoryWidth / 2.0);
                }
                pointX = ((!categoryAxis.IsReversed()) ? ((double)rc.X + pointX) : ((double)rc.X + (double)rc.Width - pointX));
                // The stacked total adds the values of every series earlier in the stack at the
                // same category, skipping series with no point there.
                double value = point.GetMargin();
                double total = value;
                if (value >= 0.0)
                {
                    for (int k = 0; k < stackIndex; k++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)stackedSeries[k]).GetSeriesCollection().GetPoint(j);
                        if (previous != null)
                        {
                            double previousValue = previous.GetMargin();
                            total += previousValue;
                        }
                    }
                }
                else
                {
                    for (int l = 0; l < stackIndex; l++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)stackedSeries[l]).GetSeriesCollection().GetPoint(j);
                        if (previous != null)
                        {
                            double previousValue = previous.GetMargin();
                            total += previousValue;
                        }
                    }
                }
                // Pixel distance from the zero line to the stacked total, scaled by the full axis
                // range; its direction is applied later from the sign and the axis reversal.
                float pointY = (float)((double)Math.Abs(total) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (double)rc.Height);
                DataLabel errorBars = series.GetFillFormat();
                // Error bar anchors are collected only for the passed series and only for points
                // whose GetEnabled is false. The anchor starts on the zero line and is moved by
                // pointY so it lands on the plotted point.
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.NoneData && current.Equals(series) && !point.GetEnabled())
                {
                    PointF anchor = new PointF((float)pointX, zeroY);
                    double minusValue = 0.0;
                    double plusValue = 0.0;
                    float minusHeight = 0f;
                    float plusHeight = 0f;
                    if (errorBars != null)
                    {
                        // ComputeValueRange fills the minus and plus amounts in axis units. They
                        // are converted to pixel lengths with the same pixels-per-unit as the
                        // point itself.
                        ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, j, series.GetSeriesCollection(), catCount, ref minusValue, ref plusValue);
                        minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                        plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                        if (!valueAxis.IsReversed())
                        {
                            if (total < 0.0)
                            {
                                anchor.Y += pointY;
                            }
                            else
                            {
                                anchor.Y -= pointY;
                            }
                        }
                        else if (total < 0.0)
                        {
                            anchor.Y -= pointY;
                        }
                        else
                        {
                            anchor.Y += pointY;
                        }
                    }
                    if (current.Equals(series))
                    {
                        errorBars.AddPoint(anchor, minusHeight, plusHeight);
                    }
                }
                // In automation mode, the error bar anchors above are the only output: no points
                // are stored and the method returns null.
                if (isChartAutomation)
                {
                    continue;
                }
                // Positive totals go up from the zero line and negative ones go down, inverted on
                // a reversed value axis. Example: zeroY 160 and pointY 60 give 100 for a positive
                // total and 220 for a negative one.
                pointY = ((!valueAxis.IsReversed()) ? ((!(total < 0.0)) ? (zeroY - pointY) : (zeroY + pointY)) : ((!(total < 0.0)) ? (zeroY + pointY) : (zeroY - pointY)));
                PointF location = new PointF((float)pointX, pointY);
                linePoints.Add(location);
                indices.Add(j);
                if (current.Equals(series))
                {
                    currentPoints.Add(location);
                    // A label item holds the series index, category index, point location and
                    // category axis. Points outside the axis value range get no label.
                    object[] item = new object[4] { seriesIndex, j, location, categoryAxis };
                    if (IsWithinValueRange(point, maxValue, minValue))
                    {
                        labelItems.Add(item);
                    }
                }
            }
            // Lines are drawn only for the passed series, but every processed series' points are
            // kept for the per-category pass below.
            if (current.Equals(series))
            {
                DrawSeriesLines(g2, series, linePoints, indices, rc);
            }
            seriesPoints.Add(linePoints);
        }
        if (isChartAutomation)
        {
            return null;
        }
        // Marker positions are updated from currentPoints, which holds one entry per category for
        // the passed series.
        if (!chart.IsClipped2())
        {
            LinePlotter.UpdatePointPositions(g2, series, currentPoints, rc);
        }
        if (!chart.IsClipped2())
        {
            // For each category, scans all kept series to find the extreme pixel Ys and the Ys of
            // the first and last series. Points for which GetPrintable or IsTagMatch is true are
            // left out of this scan.
            if (series.HasHighLowLines() || series.HasDropLines() || series.HasUpDownBars())
            {
                for (int m = 0; m < catCount; m++)
                {
                    bool hasValue = false;
                    bool hasSecondValue = false;
                    float maxY = 0f;
                    float minY = 0f;
                    float x = 0f;
                    bool hasFirst = false;
                    bool hasLast = false;
                    float firstY = 0f;
                    float lastY = 0f;
                    for (int n = 0; n < seriesPoints.Count; n++)
                    {
                        ArrayList linePoints = (ArrayList)seriesPoints[n];
                        ChartElement3 point = ((ChartSeriesNode)stackedSeries[n]).GetSeriesCollection().GetPoint(m);
                        if (point != null && (point.GetPrintable() || point.IsTagMatch()))
                        {
                            continue;
                        }
                        if (linePoints.Count > m && linePoints[m] != null)
                        {
                            PointF location = (PointF)linePoints[m];
                            x = location.X;
                            // The first valid Y seeds both extremes, the second sorts them, and
                            // later ones only widen them. maxY is the largest pixel Y (lowest on
                            // screen) and minY the smallest.
                            if (!hasValue)
                            {
                                maxY = location.Y;
                                minY = location.Y;
                                hasValue = true;
                            }
                            else if (!hasSecondValue)
                            {
                                if (maxY < location.Y)
                                {
                                    minY = maxY;
                                    maxY = location.Y;
                                    hasSecondValue = true;
                                }
                                else
                                {
                                    minY = location.Y;
                                    hasSecondValue = true;
                                }
                            }
                            else
                            {
                                if (maxY < location.Y)
                                {
                                    maxY = location.Y;
                                }
                                if (minY > location.Y)
                                {
                                    minY = location.Y;
                                }
                            }
                            // firstY comes only from the first kept series and lastY only from the
                            // last. With a single kept series, n 0 takes the first branch, so
                            // hasLast stays false and no up/down bar is drawn.
                            if (n == 0)
                            {
                                firstY = location.Y;
                                hasFirst = true;
                            }
                            else if (n == seriesPoints.Count - 1)
                            {
                                lastY = location.Y;
                                hasLast = true;
                            }
                        }
                    }
                    // High-low and drop lines are added once per category, only while laying out
                    // the last series of the stack. A high-low line needs two values; otherwise a
                    // drop line runs from the topmost point to centerYInDiag.
                    if (series.Equals(stackedSeries[stackedSeries.Count - 1]))
                    {
                        if (series.HasHighLowLines() & hasValue & hasSecondValue)
                        {
                            highLowLines.AddLine(x, maxY, x, minY);
                        }
                        else if (hasDropLines & hasValue)
                        {
                            dropLines.AddLine(x, minY, x, centerYInDiag);
                        }
                    }
                    if (series.HasUpDownBars() && hasFirst & hasLast)
                    {
                        // Bar width is the category width divided by one plus the gap ratio.
                        // Example: a width of 100 and a ratio of 1.5 give 40 pixels, centred on
                        // the category's X.
                        int barWidth = (int)(categoryWidth / (1f + gapRatio));
                        RectangleF bar;
                        // The bar spans the gap between the first and last series' Ys. Its style
                        // depends on whether the first series' point is higher on screen (firstY
                        // <= lastY) or lower.
                        if (firstY <= lastY)
                        {
                            bar = new RectangleF
                            {
                                Width = barWidth
                            };
                            bar.Height = lastY - firstY;
                            bar.X = x - bar.Width / 2f;
                            bar.Y = firstY;
                            ApplyPlotAreaBounds(g2, secondBarStyle, bar);
                        }
                        else
                        {
                            bar = new RectangleF
                            {
                                Width = barWidth
                            };
                            bar.Height = firstY - lastY;
                            bar.X = x - bar.Width / 2f;
                            bar.Y = lastY;
                            ApplyPlotAreaBounds(g2, firstBarStyle, bar);
                        }
                    }
                }
            }
        }
        return labelItems;
    }

    /// <summary>
    /// Date-axis counterpart of LayoutLineSeries. Each point's X comes from the distance between
    /// its date and the axis minimum in base units, and points are inserted in X order instead of
    /// appended. The number of points comes from the collected date indices rather than from a
    /// category count.
    /// </summary>
    private static ArrayList LayoutBarSeries(RenderContext g2, ChartSeriesNode series, Rectangle rc, float centerYInDiag, bool isChartAutomation)
    {
        ChartTitle chart = series.GetHost();
        ChartType2[] stackedLineTypes = new ChartType2[] { ChartType2.LineStacked, ChartType2.LineStackedWithDataMarkers };
        AxisGroup axisGroup = series.GetAxisGroup();
        FormatConditionList axesSet = chart.GetCanvas();
        float gapRatio = series.GetOpacity() / 100f;
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        IndexList dateIndices;
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            // The date list is collected from the canvas items, in forward order for the primary
            // group and reverse order for the secondary group; its count drives the point loop.
            dateIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetOrderedItems(), chart.IsEnabledFlag());
        }
        else
        {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            dateIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().GetReverseItems(), chart.IsEnabledFlag());
        }
        // Same zero-line computation as in LayoutLineSeries. Unlike there, the secondary group
        // does not fall back to the title axis.
        float zeroY = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroY = rc.Y + 1f * (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
        }
        else
        {
            zeroY = (float)rc.Bottom - 1f * (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
        }
        double minValue = valueAxis.GetMinimum();
        double maxValue = valueAxis.GetMaximum();
        bool hasDropLines = series.HasDropLines();
        LineStyle dropLines = series.GetDropLines();
        LineStyle highLowLines = series.GetHighLowLines();
        ChartLabelElement firstBarStyle = series.GetCategoryAxis();
        ChartLabelElement secondBarStyle = series.GetValueAxis();
        int pointCount = dateIndices.GetCount();
        AxisScale baseUnit = categoryAxis.GetBaseUnit();
        int minDate = (int)categoryAxis.GetMinimum();
        int maxDate = (int)categoryAxis.GetMaximum();
        float intervalCount = 0f;
        // The interval count is the DateDifference in base units between the axis maximum and
        // minimum. Between-category placement adds one slot; otherwise the count is at least one,
        // plus half a step when the axis asks for it. Example: if DateDifference returns 10, there
        // are 11 slots between categories or 10 intervals on ticks.
        if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
        {
            intervalCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag()) + 1;
        }
        else
        {
            intervalCount = AxisPainter.DateDifference(baseUnit, maxDate, minDate, chart.IsEnabledFlag());
            if (intervalCount == 0f)
            {
                intervalCount = 1f;
            }
            if (categoryAxis.HasHalfStep)
            {
                intervalCount += 0.5f;
            }
        }
        double unitWidth = (double)rc.Width / (double)intervalCount;
        float barSpan = 0f;
        ArrayList labelItems = new ArrayList();
        ArrayList seriesPoints = new ArrayList();
        ArrayList currentPoints = new ArrayList();
        IList stackedSeries = axesSet.SelectByKinds(axisGroup, stackedLineTypes);
        for (int i = 0; i < stackedSeries.Count; i++)
        {
            ChartSeriesNode current = (ChartSeriesNode)stackedSeries[i];
            // With IsClipped2, only the passed series is processed; stack totals still read every
            // earlier series from stackedSeries.
            if (chart.IsClipped2() && !current.Equals(series))
            {
                continue;
            }
            int stackIndex = axesSet.IndexOfWithKinds(current, axisGroup, stackedLineTypes);
            int seriesIndex = current.GetIndex();
            ArrayList linePoints = new ArrayList();
            IndexList indices = new IndexList();
            // Locked points are still positioned and inserted so their neighbours keep their
            // order; their entries are removed after the loop by ClearRemovedEntries.
            IndexList removedIndices = new IndexList();
            for (int j = 0; j < pointCount; j++)
            {
                ChartElement3 point = current.GetSeriesCollection().GetPoint(j);
                if (point != null)
                {
                    int date = dateIndices[j];
                    int rawDate = date;
                    // The point's date is truncated to the start of its base-unit period before
                    // its offset from the axis minimum is measured, so points within one period
                    // share an X.
                    date = AxisPainter.TruncateToPeriodStart(baseUnit, date, chart.IsEnabledFlag());
                    int unitOffset = AxisPainter.DateDifference(baseUnit, date, minDate, chart.IsEnabledFlag());
                    float offsetX = (float)(unitWidth * (double)unitOffset);
                    // barSpan is the pixel width of one major unit starting at this date. It is
                    // overwritten for each non-null point, so the up/down bars use the value from
                    // the last such point.
                    barSpan = (float)(unitWidth * (double)AxisPainter.DateDifference(baseUnit, AxisPainter.AddDateInterval(categoryAxis.GetBaseUnit(), categoryAxis.GetMajorUnitScale(), (int)categoryAxis.GetMajorUnit(), date, chart.IsEnabledFlag()), date, chart.IsEnabledFlag()));
                    if (categoryAxis.IsBetweenCategories() || chart.IsLegendVisible())
                    {
                        offsetX += (float)(unitWidth / 2.0);
                    }
                    float pointX = 0f;
                    pointX = ((!categoryAxis.IsReversed()) ? (rc.X + offsetX) : ((float)rc.X + (float)rc.Width - offsetX));
                    double value = point.GetMargin();
                    // Unlike the category layout, this sum adds every earlier series' value in one
                    // loop, whatever the sign.
                    double total = value;
                    for (int k = 0; k < stackIndex; k++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)stackedSeries[k]).GetSeriesCollection().GetPoint(j);
                        if (previous != null)
                        {
                            double previousValue = previous.GetMargin();
                            total += previousValue;
                        }
                    }
                    float pointY = (float)((double)Math.Abs(total) / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (double)rc.Height);
                    DataLabel errorBars = series.GetFillFormat();
                    // In addition to the conditions of the category layout, locked points get no
                    // error bar anchor here.
                    if (errorBars != null && errorBars.GetDisplayType() != Alignment.NoneData && current.Equals(series) && !point.GetEnabled() && !point.GetLocked())
                    {
                        PointF anchor = new PointF(pointX, zeroY);
                        double minusValue = 0.0;
                        double plusValue = 0.0;
                        float minusHeight = 0f;
                        float plusHeight = 0f;
                        if (errorBars != null)
                        {
                            ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, j, series.GetSeriesCollection(), pointCount, ref minusValue, ref plusValue);
                            minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                            plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                            if (!valueAxis.IsReversed())
                            {
                                if (total < 0.0)
                                {
                                    anchor.Y += pointY;
                                }
                                else
                                {
                                    anchor.Y -= pointY;
                                }
                            }
                            else if (total < 0.0)
                            {
                                anchor.Y -= pointY;
                            }
                            else
                            {
                                anchor.Y += pointY;
                            }
                        }
                        if (current.Equals(series))
                        {
                            errorBars.AddPoint(anchor, minusHeight, plusHeight);
                        }
                    }
                    if (isChartAutomation)
                    {
                        continue;
                    }
                    if (!valueAxis.IsReversed())
                    {
                        if (total < 0.0)
                        {
                            pointY = zeroY + pointY;
                        }
                        else
                        {
                            pointY = zeroY - pointY;
                        }
                    }
                    else if (total < 0.0)
                    {
                        pointY = zeroY - pointY;
                    }
                    else
                    {
                        pointY = zeroY + pointY;
                    }
                    PointF location = new PointF(pointX, pointY);
                    if (point.GetLocked())
                    {
                        removedIndices.Add(j);
                    }
                    // The point is placed into linePoints and indices in position order, with the
                    // ordering direction following the category axis reversal.
                    GeometryHelpers.InsertPointOrdered(location, linePoints, indices, j, categoryAxis.IsReversed());
                    // Locked points and the points of other series stop here, after being placed
                    // in the line.
                    if (!current.Equals(series) || point.GetLocked())
                    {
                        continue;
                    }
                    currentPoints.Add(location);
                    object[] item = new object[4] { seriesIndex, j, location, categoryAxis };
                    // Labels also require the raw date to be at or after the axis minimum and the
                    // truncated date to be at or before the maximum.
                    if (IsWithinValueRange(point, maxValue, minValue) && rawDate >= minDate && date <= maxDate)
                    {
                        labelItems.Add(item);
                    }
                }
                else
                {
                    // A missing point leaves a null gap, placed first on a reversed category axis
                    // and last otherwise.
                    if (categoryAxis.IsReversed())
                    {
                        linePoints.Insert(0, null);
                        indices.Insert(0, j);
                    }
                    else
                    {
                        linePoints.Add(null);
                        indices.Add(j);
                    }
                    if (current.Equals(series))
                    {
                        currentPoints.Add(null);
                    }
                }
            }
            // Locked entries are removed before drawing and before the list is kept for the
            // per-category pass.
            GeometryHelpers.ClearRemovedEntries(linePoints, indices, removedIndices);
            if (current.Equals(series))
            {
                DrawSeriesLines(g2, current, linePoints, indices, rc);
            }
            seriesPoints.Add(linePoints);
        }
        if (isChartAutomation)
        {
            return null;
        }
        if (!chart.IsClipped2())
        {
            LinePlotter.UpdatePointPositions(g2, series, currentPoints, rc);
        }
        // Same per-category scan as in LayoutLineSeries, but run over pointCount, indexing each
        // kept list by the loop counter.
        if (!chart.IsClipped2() && (series.HasHighLowLines() || series.HasDropLines() || series.HasUpDownBars()))
        {
            for (int m = 0; m < pointCount; m++)
            {
                bool hasValue = false;
                bool hasSecondValue = false;
                float maxY = 0f;
                float minY = 0f;
                float x = 0f;
                bool hasFirst = false;
                bool hasLast = false;
                float firstY = 0f;
                float lastY = 0f;
                for (int k = 0; k < seriesPoints.Count; k++)
                {
                    ArrayList linePoints = (ArrayList)seriesPoints[k];
                    ChartElement3 point = ((ChartSeriesNode)stackedSeries[k]).GetSeriesCollection().GetPoint(m);
                    if (point != null && (point.GetPrintable() || point.IsTagMatch()))
                    {
                        continue;
                    }
                    if (linePoints.Count > m && linePoints[m] != null)
                    {
                        PointF location = (PointF)linePoints[m];
                        x = location.X;
                        if (!hasValue)
                        {
                            maxY = location.Y;
                            minY = location.Y;
                            hasValue = true;
                        }
                        else if (!hasSecondValue)
                        {
                            if (maxY < location.Y)
                            {
                                minY = maxY;
                                maxY = location.Y;
                                hasSecondValue = true;
                            }
                            else
                            {
                                minY = location.Y;
                                hasSecondValue = true;
                            }
                        }
                        else
                        {
                            if (maxY < location.Y)
                            {
                                maxY = location.Y;
                            }
                            if (minY > location.Y)
                            {
                                minY = location.Y;
                            }
                        }
                        if (k == 0)
                        {
                            firstY = location.Y;
                            hasFirst = true;
                        }
                        else if (k == seriesPoints.Count - 1)
                        {
                            lastY = location.Y;
                            hasLast = true;
                        }
                    }
                }
                if (series.Equals(stackedSeries[stackedSeries.Count - 1]))
                {
                    if (series.HasHighLowLines() & hasValue & hasSecondValue)
                    {
                        highLowLines.AddLine(x, maxY, x, minY);
                    }
                    else if (hasDropLines & hasValue)
                    {
                        dropLines.AddLine(x, minY, x, centerYInDiag);
                    }
                }
                if (!series.HasUpDownBars() || !(hasFirst & hasLast))
                {
                    continue;
                }
                // Up/down bar width uses barSpan, one major unit wide, divided by one plus the gap
                // ratio. barSpan stays 0 if no point was present, which gives zero-width bars.
                int barWidth = (int)(barSpan / (1f + gapRatio));
                RectangleF bar;
                if (firstY <= lastY)
                {
                    bar = new RectangleF
                    {
                        Width = barWidth
                    };
                    bar.Height = lastY - firstY;
                    bar.X = x - bar.Width / 2f;
                    bar.Y = firstY;
                    ApplyPlotAreaBounds(g2, secondBarStyle, bar);
                }
                else
                {
                    bar = new RectangleF
                    {
                        Width = barWidth
                    };
                    bar.Height = firstY - lastY;
                    bar.X = x - bar.Width / 2f;
                    bar.Y = lastY;
                    ApplyPlotAreaBounds(g2, firstBarStyle, bar);
                }
            }
        }
        return labelItems;
    }

    /// <summary>
    /// Lays out the passed series of a 100-percent stacked column group in category mode. Each
    /// bar's height is its share of the category's absolute sum, and it sits on top of earlier
    /// series of the same sign. Bars are shifted sideways by the stack index times the bar width
    /// minus the overlap. The method draws labels through DrawLeaderAndLabel, collects error bar
    /// anchors and series connector lines, and returns label items holding the series index,
    /// category index, clipped rectangle, category axis and an above-zero flag.
    /// </summary>
    internal static ArrayList LayoutStackedBars2(RenderContext g2, ChartSeriesNode series, Rectangle rc, int catCount)
    {
        ChartTitle axes = series.GetHost();
        AxisGroup axisGroup = series.GetAxisGroup();
        ChartType2 chartType = ChartType2.Column100PercentStacked;
        FormatConditionList axesSet = axes.GetCanvas();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int stackCount;
        if (axisGroup == AxisGroup.Primary)
        {
            categoryAxis = axes.GetPrimaryAxis();
            valueAxis = axes.GetTitleAxis();
            // stackCount is the number of series of this chart type in the axis group; it sets how
            // many bar widths share a category.
            stackCount = axesSet.CountByKind(AxisGroup.Primary, chartType);
        }
        else
        {
            categoryAxis = axes.GetSecondaryAxis();
            valueAxis = axes.GetValueAxis();
            stackCount = axesSet.CountByKind(AxisGroup.Secondary, chartType);
        }
        if (categoryAxis.GetCategoryType() == AxisKind.TimeScale)
        {
            // Time-scale category axes are laid out by date instead.
            return LayoutStackedBarsByDate(g2, series, rc);
        }
        float zeroY = 0f;
        if (!valueAxis.IsReversed())
        {
            zeroY = rc.Y + (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * rc.Height;
        }
        else
        {
            zeroY = rc.Bottom - (float)valueAxis.GetMaximum() / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * rc.Height;
        }
        // Both ratios are percentages: GetBarGap feeds the overlap between bars and GetOpacity the
        // gap between categories, each measured in bar widths.
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;
        ArrayList labelItems = new ArrayList();
        float intervalCount = 0f;
        int categoryTotal = catCount;
        if (categoryAxis.IsMaximumFixed)
        {
            categoryTotal = (int)categoryAxis.GetMaximum();
        }
        if (categoryAxis.IsBetweenCategories() || axes.IsLegendVisible())
        {
            intervalCount = categoryTotal;
        }
        else
        {
            intervalCount = categoryTotal - 1;
            if (intervalCount == 0f)
            {
                intervalCount = 1f;
            }
            if (categoryAxis.HasHalfStep)
            {
                intervalCount += 0.5f;
            }
        }
        double categoryWidth = (double)rc.Width / (double)intervalCount;
        float stackOffset = 0f;
        IList stackedSeries = axesSet.SelectByKind(axisGroup, chartType);
        // A series that is not in the selected group has no slot and produces no labels.
        int stackIndex = axesSet.IndexOfWithKind(series, axisGroup, chartType);
        if (stackIndex == -1)
        {
            return labelItems;
        }
        int seriesIndex = series.GetIndex();
        DataPointCollection points = series.GetSeriesCollection();
        ArrayList previousBars = new ArrayList();
        for (int j = 0; j < points.Count; j++)
        {
            ChartElement3 point = points.GetPoint(j);
            // Each category fits stackCount bars overlapped by overlapRatio, plus one gap.
            // Example: category width 120, two series, overlap 0.5 and gap 1.5 give 120 / (2 - 0.5
            // + 1.5) = 40 pixels per bar and a 60 pixel gap. Stack index 1 then starts at 120*j +
            // 30 + 20.
            float barWidth = (float)categoryWidth / (stackCount - overlapRatio * (stackCount - 1) + gapRatio);
            float overlapWidth = barWidth * overlapRatio;
            float gapWidth = barWidth * gapRatio;
            stackOffset = stackIndex * (barWidth - overlapWidth);
            float left = (float)categoryWidth * j + gapWidth / 2f + stackOffset;
            // With tick-mark placement, each category is centred on its tick, so the slot starts
            // half a category earlier. A reversed axis mirrors the bar's left edge from the right
            // side.
            if (!categoryAxis.IsBetweenCategories() && !axes.IsLegendVisible())
            {
                left -= (float)(categoryWidth / 2.0);
            }
            if (categoryAxis.IsReversed())
            {
                left = rc.X + rc.Width - left - barWidth;
            }
            else
            {
                left = rc.X + left;
            }
            ArrayList currentBars = new ArrayList();
            if (point != null)
            {
                double value = point.GetMargin();
                double stackTotal = value;
                double absoluteSum = 0.0;
                // Positive values stack on earlier positive values and negative ones on earlier
                // non-positive ones, so each sign builds its own pile out from the zero line.
                if (value >= 0.0)
                {
                    for (int k = 0; k < stackIndex; k++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)stackedSeries[k]).GetSeriesCollection().GetPoint(j);
                        if (previous != null)
                        {
                            double previousValue = previous.GetMargin();
                            if (previousValue > 0.0)
                            {
                                stackTotal += previousValue;
                            }
                        }
                    }
                }
                else
                {
                    for (int l = 0; l < stackIndex; l++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)stackedSeries[l]).GetSeriesCollection().GetPoint(j);
                        if (previous != null)
                        {
                            double previousValue = previous.GetMargin();
                            if (previousValue <= 0.0)
                            {
                                stackTotal += previousValue;
                            }
                        }
                    }
                }
                // The divisor is the sum of the absolute values of every series in the group at
                // this category, so each bar shows its share of the whole.
                for (int m = 0; m < stackedSeries.Count; m++)
                {
                    ChartElement3 other = ((ChartSeriesNode)stackedSeries[m]).GetSeriesCollection().GetPoint(j);
                    if (other != null)
                    {
                        double otherValue = other.GetMargin();
                        absoluteSum += Math.Abs(otherValue);
                    }
                }
                float barHeight = 0f;
                float stackHeight = 0f;
                // Heights stay 0 when all values are zero or missing. Example: value 30, earlier
                // positives of 20, an absolute sum of 100, an axis range of 0 to 1 and a height of
                // 200 give barHeight 60 and stackHeight 100.
                if (absoluteSum != 0.0)
                {
                    barHeight = (float)(Math.Abs(value) / absoluteSum / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (double)rc.Height);
                    stackHeight = (float)(Math.Abs(stackTotal) / absoluteSum / (valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (double)rc.Height);
                }
                bool isEmpty = false;
                // A zero-height bar is flagged empty: it still gets a rectangle, but
                // DrawLeaderAndLabel is not called for it.
                if (barHeight == 0f)
                {
                    isEmpty = true;
                }
                DataLabel errorBars = series.GetFillFormat();
                // The anchor starts at the bar's horizontal centre on the zero line and moves by
                // the full stack height toward the bar's outer end. Error amounts are divided by
                // the absolute sum to match the percentage scale.
                if (errorBars != null && errorBars.GetDisplayType() != Alignment.NoneData && !point.GetEnabled())
                {
                    PointF anchor = new PointF(left + barWidth / 2f, zeroY);
                    double minusValue = 0.0;
                    double plusValue = 0.0;
                    float minusHeight = 0f;
                    float plusHeight = 0f;
                    if (errorBars != null)
                    {
                        ErrorBarDrawer.ComputeValueRange(valueAxis, errorBars, value, j, series.GetSeriesCollection(), catCount, ref minusValue, ref plusValue);
                        if (absoluteSum != 0.0)
                        {
                            plusValue /= absoluteSum;
                            minusValue /= absoluteSum;
                        }
                        else
                        {
                            plusValue = 0.0;
                            minusValue = 0.0;
                        }
                        minusHeight = (float)minusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                        plusHeight = (float)plusValue / (float)(valueAxis.GetMaximum() - valueAxis.GetMinimum()) * (float)rc.Height;
                        if (!valueAxis.IsReversed())
                        {
                            if (value < 0.0)
                            {
                                anchor.Y += stackHeight;
                            }
                            else
                            {
                                anchor.Y -= stackHeight;
                            }
                        }
                        else if (value < 0.0)
                        {
                            anchor.Y -= stackHeight;
                        }
                        else
                        {
                            anchor.Y += stackHeight;
                        }
                    }
                    errorBars.AddPoint(anchor, minusHeight, plusHeight);
                }
                // The top is the outer end of the pile for positive values and the inner end for
                // negative ones, flipped on a reversed axis. Example: zeroY 210, stackHeight 100
                // and barHeight 60 put a positive bar's top at 110, so it covers 110 to 170.
                float top;
                if (!valueAxis.IsReversed())
                {
                    top = ((value < 0.0) ? (zeroY + stackHeight - barHeight) : (zeroY - stackHeight));
                }
                else
                {
                    top = ((value < 0.0) ? (zeroY - stackHeight) : (zeroY + stackHeight - barHeight));
                }
                RectangleF barRect = new RectangleF(left, top, barWidth, barHeight);
                // The unclipped copy is kept for the label visibility test. The drawn rectangle is
                // clipped to rc vertically, with one pixel of tolerance at the bottom.
                RectangleF unclippedRect = new RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
                if (barRect.Y < rc.Y)
                {
                    barRect.Height -= rc.Y - barRect.Y;
                    barRect.Y = rc.Y;
                }
                if (barRect.Bottom > rc.Bottom + 1)
                {
                    barRect.Height -= barRect.Bottom - rc.Bottom;
                }
                // Horizontal clipping and everything after it happen only when the bar overlaps
                // rc; bars lying entirely left or right of rc produce no label item or connector.
                if (barRect.Right >= rc.X && barRect.Left <= rc.Right)
                {
                    if (barRect.X < rc.X)
                    {
                        barRect.Width -= rc.X - barRect.X;
                        barRect.X = rc.X;
                    }
                    else if (barRect.Right > rc.Right)
                    {
                        barRect.Width -= barRect.Right - rc.Right;
                    }
                    // Bars clipped narrower than about a third of their width are skipped.
                    // Example: a barWidth of 40 needs a clipped width of at least 12.
                    if (barRect.Width + 1f >= (barWidth - 1f) / 3f)
                    {
                        if (!isEmpty)
                        {
                            DrawLeaderAndLabel(g2, point, barRect, zeroY, valueAxis, rc);
                        }
                        // isAbove is true when the bar's centre lies above the zero line. A zero
                        // value on a non-reversed axis also counts as above.
                        bool isAbove;
                        if (barRect.Y + barRect.Height / 2f < zeroY)
                        {
                            isAbove = true;
                        }
                        else if (value != 0.0)
                        {
                            isAbove = false;
                        }
                        else if (valueAxis.IsReversed())
                        {
                            isAbove = false;
                        }
                        else
                        {
                            isAbove = true;
                        }
                        object[] item = new object[5] { seriesIndex, j, barRect, categoryAxis, isAbove };
                        // Locked points and bars that fail IsLabelVisible still take part in
                        // series lines but add no label item.
                        if (!point.GetLocked() && IsLabelVisible(unclippedRect, rc, point.GetLabel2(), isEmpty))
                        {
                            labelItems.Add(item);
                        }
                        // For series lines, the clipped rectangle and its isAbove flag are stored
                        // as a two-entry list for DrawConnector.
                        if (series.HasSeriesLines())
                        {
                            currentBars.Add(barRect);
                            currentBars.Add(isAbove);
                        }
                    }
                }
            }
            // Called for every category, even one without a bar, so DrawConnector can carry the
            // last bar across gaps.
            DrawConnector(g2, series, ref previousBars, currentBars);
        }
        return labelItems;
    }

    /// <summary>
    /// Adds one series line between the bars of two neighbouring categories. Each list holds a
    /// rectangle followed by its above-zero flag. The line joins the facing edges, at the top for
    /// bars above zero and at the bottom otherwise.
    /// </summary>
    private static void DrawConnector(RenderContext g2, ChartSeriesNode series, ref ArrayList preBars, ArrayList curBars)
    {
        if (preBars.Count > 0 && curBars.Count > 0 && series.HasSeriesLines())
        {
            RectangleF previousBar = (RectangleF)preBars[0];
            bool previousAbove = (bool)preBars[1];
            RectangleF currentBar = (RectangleF)curBars[0];
            bool currentAbove = (bool)curBars[1];
            PointF previousPoint;
            PointF currentPoint;
            // Whichever bar lies further left supplies its right edge and the other bar its left
            // edge, which also covers reversed axes.
            if (previousBar.X < currentBar.X)
            {
                previousPoint = ((!previousAbove) ? new PointF(previousBar.Right, previousBar.Bottom) : new PointF(previousBar.Right, previousBar.Top));
                currentPoint = ((!currentAbove) ? new PointF(currentBar.Left, currentBar.Bottom) : new PointF(currentBar.Left, currentBar.Top));
            }
            else
            {
                previousPoint = ((!previousAbove) ? new PointF(previousBar.Left, previousBar.Bottom) : new PointF(previousBar.Left, previousBar.Top));
                currentPoint = ((!currentAbove) ? new PointF(currentBar.Right, currentBar.Bottom) : new PointF(currentBar.Right, currentBar.Top));
            }
            series.GetSeriesLines().AddLine(currentPoint, previousPoint);
        }
        // The previous list is replaced only by a non-empty one, so a category without a bar is
        // bridged and the next line connects to the last drawn bar.
        if (curBars.Count > 0)
        {
            preBars = curBars;
        }
    }
}
