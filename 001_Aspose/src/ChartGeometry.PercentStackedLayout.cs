internal partial struct ChartGeometry
{
    /// <summary>
    /// Lays out one series of a 100%-stacked column chart on a date-based category axis. Each point
    /// is placed in a slot by its date offset from the axis minimum. Its value is stacked on
    /// earlier series' same-sign values and scaled by the sum of absolute values across the group.
    /// The bar is then clipped to the plot area, and its label and connector are drawn. The method
    /// returns object[5] entries {series number, point index, clipped rectangle, category axis,
    /// above flag} for points whose labels qualify.
    /// </summary>
    private static System.Collections.ArrayList LayoutStackedColumns(RenderContext context, ChartSeriesNode series, System.Drawing.Rectangle plotArea)
    {
        ChartTitle chart = series.GetHost();
        AxisGroup group = series.aqgv();
        // The type is fixed here. The group list, the series count and this series' stack position
        // are all filtered by it, so only columns of this same type in the same axis group take
        // part in stacking and in the side-by-side offsets.
        ChartType2 chartType = ChartType2.Column100PercentStacked;
        FormatConditionList seriesList = chart.GetCanvas();
        // Both settings arrive as whole percentages and are turned into fractions, so 150 becomes
        // 1.5. Together with the slot width they set the bar width, and they later give gapWidth =
        // barWidth * barGap and overlapWidth = barWidth * opacity.
        float barGap = series.GetBarGap() / 100f;
        float opacity = series.GetOpacity() / 100f;
        IndexList labelIndices;
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        int seriesCount;
        // The axis group picks the category/value axis pair, the number of series of this type in
        // that group, and which canvas index source the label indices are collected from.
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            seriesCount = seriesList.bqam(AxisGroup.Primary, chartType);
            labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().bqao(), chart.ztr());
        }
        else
        {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            seriesCount = seriesList.bqam(AxisGroup.Secondary, chartType);
            labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().bqap(), chart.ztr());
        }

        float axisZero = 0;
        if (!valueAxis.bskq())
        {
            // axisZero is the pixel Y of value zero. With bskw()=1, bsla()=0, plotArea.Y=10 and
            // Height=200, it is 10 + 1/1*200 = 210, the bottom edge. With a range of -1..1 it is
            // 10 + 1/2*200 = 110, the middle. When bskq() is true it is measured up from the
            // bottom instead, so the 0..1 case gives 210 - 200 = 10.
            axisZero = plotArea.Y + (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }
        else
        {
            axisZero = plotArea.Bottom - (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }

        // Collects the label entries returned to the caller. It stays empty if the series is not
        // found in its group.
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        int pointCount = labelIndices.Length();
        AxisScale unit = categoryAxis.bskk();
        int minValue = (int)categoryAxis.bsla();
        int maxValue = (int)categoryAxis.bskw();
        float slotCount = 0;
        // When categoryAxis.bski() or chart.zsx() holds, every unit from minimum to maximum gets a
        // full slot, so a 6-day span gives 7 slots. Otherwise the span itself is the slot count,
        // raised to 1 when zero so the width division below cannot divide by zero, plus half a
        // slot when bidk is set.
        if (categoryAxis.bski() || chart.zsx())
        {
            slotCount = AxisPainter.DateDifference(unit, maxValue, minValue, chart.ztr()) + 1;
        }
        else
        {
            slotCount = AxisPainter.DateDifference(unit, maxValue, minValue, chart.ztr());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
            if (categoryAxis.bidk)
            {
                slotCount += 0.5f;
            }
        }

        // This is the pixel width of one slot. A 700-pixel plot with 7 slots gives 100 per slot.
        double slotWidth = (double)plotArea.Width / (double)slotCount;
        // Shared across all points and passed by ref to DrawConnector, so state from one point's
        // call is available to the next.
        System.Collections.ArrayList connectorState = new System.Collections.ArrayList();
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
        {
            ChartElement3 point = series.GetSeriesCollection().GetPointAt(pointIndex);
            // The bar width depends only on values fixed before the loop, so it is the same for
            // every point.
            float barWidth = ComputeStep(slotWidth, seriesCount, barGap, opacity);
            float gapWidth = barWidth * barGap;
            float overlapWidth = barWidth * opacity;
            // rawCategory keeps the untruncated value for the lower-bound label test. The
            // truncated category gives the slot offset: a category 3 units after minValue with
            // 100-pixel slots sits at position 300.
            int category = labelIndices[pointIndex];
            int rawCategory = category;
            category = AxisPainter.TruncateToPeriodStart(unit, category, chart.ztr());
            int offset = AxisPainter.DateDifference(unit, category, minValue, chart.ztr());
            float position = (float)(slotWidth * offset);
            // When the axis is not in the between-style mode chosen above, the position moves back
            // half a slot. With 100-pixel slots, 300 becomes 250.
            if (!categoryAxis.bski() && !chart.zsx())
            {
                position -= (float)(slotWidth / 2);
            }

            float left = 0;
            // When bskq() is true, x runs leftward from the right edge, so the full barWidth is
            // subtracted to get the left edge. In both branches a one-pixel inset and half the
            // overlap width shift the bar inward.
            if (categoryAxis.bskq())
            {
                left = plotArea.X + plotArea.Width - position - overlapWidth / 2 - barWidth - 1;
            }
            else
            {
                left = plotArea.X + position + overlapWidth / 2 + 1;
            }

            System.Collections.IList groupSeries = seriesList.bqan(group, chartType);
            // The series' position within the ordered same-type group list drives both the
            // horizontal offset and which earlier series are stacked beneath it. A value of -1
            // means it is not a member, and whatever labels exist so far are returned.
            int seriesIndex = seriesList.bqam(series, group, chartType);
            if (seriesIndex == -1)
            {
                return labels;
            }

            int seriesNumber = series.GetIndex();
            // Each later series in the group shifts by (barWidth - gapWidth). With barWidth 20 and
            // gapWidth 5, series 2 moves 30 pixels, mirrored leftward when bskq() is true.
            if (categoryAxis.bskq())
            {
                left -= seriesIndex * (barWidth - gapWidth);
            }
            else
            {
                left += seriesIndex * (barWidth - gapWidth);
            }

            System.Collections.ArrayList connectorPoints = new System.Collections.ArrayList();
            // A null point produces no bar and no label, but DrawConnector below is still called
            // for it with an empty point list.
            if (point != null)
            {
                double value = point.bcio();
                double stacked = value;
                double total = 0;
                // The stack base adds only earlier series whose values share the sign: positives
                // add earlier values above 0, negatives add earlier values at or below 0. With
                // values 3, -2, 5 and the current series third, stacked = 5 + 3 = 8.
                if (value >= 0)
                {
                    for (int previousIndex = 0; previousIndex < seriesIndex; previousIndex++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                        if (previous != null)
                        {
                            double previousValue = previous.bcio();
                            if (previousValue > 0)
                            {
                                stacked += previousValue;
                            }
                        }
                    }
                }
                else
                {
                    for (int previousIndex = 0; previousIndex < seriesIndex; previousIndex++)
                    {
                        ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                        if (previous != null)
                        {
                            double previousValue = previous.bcio();
                            if (previousValue <= 0)
                            {
                                stacked += previousValue;
                            }
                        }
                    }
                }

                // total sums absolute values over every series in the group, including the current
                // one and later ones. For 3, -2 and 5 that is 10, so the three bars take 30%, 20%
                // and 50% of the span.
                for (int memberIndex = 0; memberIndex < groupSeries.Count; memberIndex++)
                {
                    ChartElement3 member = ((ChartSeriesNode)groupSeries[memberIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                    if (member != null)
                    {
                        double memberValue = member.bcio();
                        total += System.Math.Abs(memberValue);
                    }
                }

                float barHeight = 0;
                float stackedHeight = 0;
                // Heights are the value's share of total, divided by the value-axis span and
                // scaled to the plot height. With total 10, value 5, stacked 8, span 1 and height
                // 200, barHeight is 100 and stackedHeight is 160. A zero total leaves both at 0.
                if (total != 0)
                {
                    barHeight = (float)(System.Math.Abs(value) / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height);
                    stackedHeight = (float)(System.Math.Abs(stacked) / total / (valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height);
                }

                // A zero height, from a zero value or a zero total, counts as empty. Empty bars
                // skip the leader and label drawing, and the flag is also passed to
                // IsLabelVisible.
                bool isEmpty = false;
                if (barHeight == 0)
                {
                    isEmpty = true;
                }

                DataLabel dataLabel = series.GetFillFormat();
                // When the series supplies a DataLabel whose vgc() is not Alignment.None and
                // point.bcif() is false, its anchor and lower/upper pixel extents are computed and
                // handed to vfx.
                if (dataLabel != null && dataLabel.vgc() != Alignment.None && !point.bcif())
                {
                    System.Drawing.PointF anchor = new System.Drawing.PointF(left + barWidth / 2, axisZero);
                    double lower = 0;
                    double upper = 0;
                    float lowerHeight = 0;
                    float upperHeight = 0;
                    // ComputeValueRange returns lower and upper in value units. They are divided
                    // by total so they are fractions on the same scale as the bar heights, and a
                    // zero total zeroes them.
                    ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, pointIndex, series.GetSeriesCollection(), pointCount, ref lower, ref upper);
                    if (total != 0)
                    {
                        upper = upper / total;
                        lower = lower / total;
                    }
                    else
                    {
                        upper = 0;
                        lower = 0;
                    }
                    lowerHeight = (float)lower / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                    upperHeight = (float)upper / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                    // The anchor moves from axisZero by the full stacked height, so it sits at the
                    // outer end of the cumulative stack. Positives move up and negatives down when
                    // bskq() is false, and the directions swap when it is true.
                    if (!valueAxis.bskq())
                    {
                        if (value < 0)
                        {
                            anchor.Y += stackedHeight;
                        }
                        else
                        {
                            anchor.Y -= stackedHeight;
                        }
                    }
                    else if (value < 0)
                    {
                        anchor.Y -= stackedHeight;
                    }
                    else
                    {
                        anchor.Y += stackedHeight;
                    }

                    dataLabel.vfx(anchor, lowerHeight, upperHeight);
                }

                // Positive bars hang down from the stack end. With axisZero 210, stackedHeight 160
                // and barHeight 100, top is 50, so the bar spans 50..150, directly above the
                // 60-pixel share of the earlier series at 150..210. Negative bars end at the stack
                // end instead.
                float top;
                if (!valueAxis.bskq())
                {
                    if (value < 0)
                    {
                        top = axisZero + stackedHeight - barHeight;
                    }
                    else
                    {
                        top = axisZero - stackedHeight;
                    }
                }
                else if (value < 0)
                {
                    top = axisZero - stackedHeight;
                }
                else
                {
                    top = axisZero + stackedHeight - barHeight;
                }

                System.Drawing.RectangleF bar = new System.Drawing.RectangleF(left, top, barWidth, barHeight);
                // Kept before clipping because IsLabelVisible is given the full rectangle, while
                // the clipped one goes into the entry and connector.
                System.Drawing.RectangleF unclipped = new System.Drawing.RectangleF(bar.X, bar.Y, bar.Width, bar.Height);
                // Trims whatever rises above the plot's top edge. The bottom is trimmed only when
                // it overshoots by more than one pixel, and it is then cut back to exactly
                // plotArea.Bottom.
                if (bar.Y < plotArea.Y)
                {
                    bar.Height -= plotArea.Y - bar.Y;
                    bar.Y = plotArea.Y;
                }

                if (bar.Bottom > plotArea.Bottom + 1)
                {
                    bar.Height -= bar.Bottom - plotArea.Bottom;
                }

                // Bars lying wholly outside the plot horizontally are skipped entirely: no leader,
                // label entry or connector point. Partly visible ones are trimmed on the side that
                // overhangs.
                if (bar.Right >= plotArea.X && bar.Left <= plotArea.Right)
                {
                    if (bar.X < plotArea.X)
                    {
                        bar.Width -= plotArea.X - bar.X;
                        bar.X = plotArea.X;
                    }
                    else if (bar.Right > plotArea.Right)
                    {
                        bar.Width -= bar.Right - plotArea.Right;
                    }

                    // Bars clipped to under about a third of their full width are dropped. With
                    // barWidth 31 the threshold is 10, so a clipped width of 9 or more survives.
                    if (bar.Width + 1f >= (barWidth - 1) / (float)3)
                    {
                        if (!isEmpty)
                        {
                            DrawLeaderAndLabel(context, point, bar, axisZero, valueAxis, plotArea);
                        }

                        object[] entry = new object[5];
                        bool above;
                        // above is true when the clipped bar's vertical centre lies above
                        // axisZero. A centre at or below it gives false for a nonzero value. For a
                        // zero value, the result depends on bskq(): false when it is true,
                        // otherwise true.
                        if (bar.Y + bar.Height / (float)2 < axisZero)
                        {
                            above = true;
                        }
                        else if (value != 0)
                        {
                            above = false;
                        }
                        else if (valueAxis.bskq())
                        {
                            above = false;
                        }
                        else
                        {
                            above = true;
                        }

                        entry[0] = seriesNumber;
                        entry[1] = pointIndex;
                        entry[2] = bar;
                        entry[3] = categoryAxis;
                        entry[4] = above;
                        // An entry is kept only when point.bcib() is false, IsLabelVisible accepts
                        // the unclipped bar, and the category lies within the axis. The lower
                        // bound is tested on the raw category and the upper bound on the truncated
                        // one.
                        if (!point.bcib() && IsLabelVisible(unclipped, plotArea, point.GetLabel2(), isEmpty) && rawCategory >= minValue && category <= maxValue)
                        {
                            labels.Add(entry);
                        }

                        // When series.aqgk() is true, the clipped bar and its above flag are
                        // appended as a pair for DrawConnector to consume.
                        if (series.aqgk())
                        {
                            connectorPoints.Add(bar);
                            connectorPoints.Add(above);
                        }
                    }
                }
            }

            // This runs for every point, including null or skipped ones, which pass an empty list.
            // connectorState carries across calls.
            DrawConnector(context, series, ref connectorState, connectorPoints);
        }

        return labels;
    }

    /// <summary>
    /// Places the points of a 100%-stacked line series, with or without markers, on an evenly
    /// spaced category axis. Date axes are delegated to LayoutPointSeries. Each point's Y is the
    /// outer end of its cumulative percentage stack. Only the series being laid out has its lines
    /// drawn and returns label entries. The other group members are positioned to draw high-low
    /// lines, drop lines and the bars between the first and last series. With measureOnly, only
    /// data-label extents are computed and null is returned.
    /// </summary>
    internal static System.Collections.ArrayList LayoutClusteredBars(RenderContext context, ChartSeriesNode series, System.Drawing.Rectangle plotArea, float baselineY, int pointCount, bool measureOnly)
    {
        ChartTitle chart = series.GetHost();
        ChartType2[] lineTypes = new ChartType2[2] { ChartType2.Line100PercentStacked, ChartType2.Line100PercentStackedWithDataMarkers };
        AxisGroup group = series.aqgv();
        ChartAxisScale categoryAxis;
        ChartAxisScale valueAxis;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
        }
        else
        {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
        }

        // Date axes go to LayoutPointSeries, which takes its point count from the axis label
        // indices rather than the pointCount argument.
        if (categoryAxis.bskl() == AxisKind.Date)
        {
            return LayoutPointSeries(context, series, plotArea, baselineY, measureOnly);
        }

        float axisZero = 0;
        if (!valueAxis.bskq())
        {
            // Same zero-line derivation as in the column layout: with a 0..1 span, zero sits on
            // the bottom edge, or on the top when bskq() is true.
            axisZero = plotArea.Y + (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }
        else
        {
            axisZero = plotArea.Bottom - (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }

        FormatConditionList seriesList = chart.GetCanvas();
        float opacity = series.GetOpacity() / 100f;
        // These bounds are later multiplied by 100 for the label range test in IsValueInRange.
        double minimum = valueAxis.bsla();
        double maximum = valueAxis.bskw();
        bool hasDropLines = series.aqfw();
        LineStyle dropLines = series.aqfz();
        LineStyle highLowLines = series.aqgb();
        ChartLabelElement categoryElement = series.GetCategoryAxis();
        ChartLabelElement valueElement = series.GetValueAxis();
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        float slotCount = 0;
        // The slot count normally comes from the point count. When bshz is set, it comes instead
        // from the category axis's bskw() value, truncated to an integer.
        int categoryCount = pointCount;
        if (categoryAxis.bshz)
        {
            categoryCount = (int)categoryAxis.bskw();
        }

        // In the between-style mode, each category owns a slot. Otherwise points sit on the
        // boundaries: categoryCount - 1 intervals, never fewer than 1, plus half a slot with bidk.
        // Five points on 400 pixels give 80-pixel slots centred at 40, 120 and so on, or 100-pixel
        // intervals at 0 through 400.
        if (categoryAxis.bski() || chart.zsx())
        {
            slotCount = categoryCount;
        }
        else
        {
            slotCount = categoryCount - 1;
            if (slotCount == 0)
            {
                slotCount = 1;
            }
            if (categoryAxis.bidk)
            {
                slotCount += 0.5f;
            }
        }

        double slotWidth = (double)plotArea.Width / (double)slotCount;
        System.Collections.ArrayList seriesPoints = new System.Collections.ArrayList();
        System.Collections.ArrayList ownPoints = new System.Collections.ArrayList();
        // The ordered list of same-type series in this axis group. Its order defines stacking and
        // the first and last series for the bars between them.
        System.Collections.IList groupSeries = seriesList.bqam(group, lineTypes);
        for (int seriesPosition = 0; seriesPosition < groupSeries.Count; seriesPosition++)
        {
            ChartSeriesNode current = (ChartSeriesNode)groupSeries[seriesPosition];
            // When chart.zuh() is true, only this series is processed, so seriesPoints ends up
            // with a single list.
            if (!chart.zuh() || current.Equals(series))
            {
                int stackIndex = seriesList.bqam(current, group, lineTypes);
                int seriesNumber = current.GetIndex();
                System.Collections.ArrayList points = new System.Collections.ArrayList();
                IndexList pointIndices = new IndexList();
                DataPointCollection dataPoints = current.GetSeriesCollection();
                for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
                {
                    ChartElement3 point = dataPoints.GetPointAt(pointIndex);
                    // Null points and points with bcib() become null placeholders in both lists.
                    // This keeps each list position equal to the point index, which the second
                    // pass relies on.
                    if (point != null && !point.bcib())
                    {
                        // pointX is the slot start, plus half a slot in between-style mode. It is
                        // measured from the right edge when bskq() is true. With 80-pixel slots,
                        // index 2 gives 160 + 40 = 200 before adding plotArea.X.
                        double pointX = (float)slotWidth * pointIndex;
                        if (categoryAxis.bski() || chart.zsx())
                        {
                            pointX += (float)(slotWidth / 2);
                        }

                        if (categoryAxis.bskq())
                        {
                            pointX = plotArea.X + plotArea.Width - pointX;
                        }
                        else
                        {
                            pointX = plotArea.X + pointX;
                        }

                        // Same-sign stacking as in the column layout: with values 3, -2 and 5 and
                        // this series third, stacked is 8. total below is the sum of absolute
                        // values, 10.
                        double value = point.bcio();
                        double stacked = value;
                        double total = 0;
                        if (value >= 0)
                        {
                            for (int previousIndex = 0; previousIndex < stackIndex; previousIndex++)
                            {
                                ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                                if (previous != null)
                                {
                                    double previousValue = previous.bcio();
                                    if (previousValue > 0)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int previousIndex = 0; previousIndex < stackIndex; previousIndex++)
                            {
                                ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                                if (previous != null)
                                {
                                    double previousValue = previous.bcio();
                                    if (previousValue <= 0)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                        }

                        for (int memberIndex = 0; memberIndex < groupSeries.Count; memberIndex++)
                        {
                            ChartElement3 member = ((ChartSeriesNode)groupSeries[memberIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                            if (member != null)
                            {
                                double memberValue = member.bcio();
                                total += System.Math.Abs(memberValue);
                            }
                        }

                        // The outer end of the stack as a share of total over the axis span. A
                        // zero total puts the point on axisZero.
                        float stackedHeight;
                        if (total == 0)
                        {
                            stackedHeight = 0;
                        }
                        else
                        {
                            stackedHeight = (float)System.Math.Abs(stacked) / (float)total / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                        }

                        DataLabel dataLabel = series.GetFillFormat();
                        // Data-label extents are computed only for the series being laid out. The
                        // range is multiplied by 100 before division by total, then scaled by the
                        // axis span like the heights.
                        if (dataLabel != null && dataLabel.vgc() != Alignment.None && current.Equals(series) && !point.bcif())
                        {
                            System.Drawing.PointF anchor = new System.Drawing.PointF((float)pointX, axisZero);
                            double lower = 0;
                            double upper = 0;
                            float lowerHeight = 0;
                            float upperHeight = 0;
                            ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, pointIndex, series.GetSeriesCollection(), pointCount, ref lower, ref upper);
                            upper = upper * 100 / total;
                            lower = lower * 100 / total;
                            lowerHeight = (float)lower / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                            upperHeight = (float)upper / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                            // The anchor sits at the stack's outer end: above axisZero for
                            // positives and below for negatives when bskq() is false, and reversed
                            // when it is true.
                            if (!valueAxis.bskq())
                            {
                                if (value < 0)
                                {
                                    anchor.Y += stackedHeight;
                                }
                                else
                                {
                                    anchor.Y -= stackedHeight;
                                }
                            }
                            else if (value < 0)
                            {
                                anchor.Y -= stackedHeight;
                            }
                            else
                            {
                                anchor.Y += stackedHeight;
                            }

                            dataLabel.vfx(anchor, lowerHeight, upperHeight);
                        }

                        // Measuring stops here. Positions, placeholders for visible points and
                        // label entries are built only for a real layout.
                        if (!measureOnly)
                        {
                            float pointY;
                            // Example: axisZero 210 and stackedHeight 160 give pointY 50 for a
                            // positive value when bskq() is false.
                            if (!valueAxis.bskq())
                            {
                                if (value < 0)
                                {
                                    pointY = axisZero + stackedHeight;
                                }
                                else
                                {
                                    pointY = axisZero - stackedHeight;
                                }
                            }
                            else if (value < 0)
                            {
                                pointY = axisZero - stackedHeight;
                            }
                            else
                            {
                                pointY = axisZero + stackedHeight;
                            }

                            System.Drawing.PointF location = new System.Drawing.PointF((float)pointX, pointY);
                            points.Add(location);
                            pointIndices.Add(pointIndex);
                            // ownPoints feeds UpdatePointPositions. Label entries are object[4]
                            // {series number, point index, location, category axis}, kept when the
                            // value passes IsValueInRange against the axis bounds times 100.
                            if (current.Equals(series))
                            {
                                ownPoints.Add(location);
                                object[] entry = new object[4] { seriesNumber, pointIndex, location, categoryAxis };
                                if (IsValueInRange(point, maximum * 100, minimum * 100))
                                {
                                    labels.Add(entry);
                                }
                            }
                        }
                    }
                    else
                    {
                        points.Add(null);
                        pointIndices.Add(pointIndex);
                        if (current.Equals(series))
                        {
                            ownPoints.Add(null);
                        }
                    }
                }

                // Lines are drawn only for this series. Other members' points serve only the
                // cross-series lines and bars below.
                if (current.Equals(series))
                {
                    DrawSeriesLines(context, current, points, pointIndices, plotArea);
                }

                // One list per processed series, in groupSeries order, so a series' position in
                // groupSeries also indexes seriesPoints.
                seriesPoints.Add(points);
            }
        }

        if (measureOnly)
        {
            return null;
        }

        // UpdatePointPositions runs only when every group member was processed. With chart.zuh()
        // true, the method stops here because seriesPoints holds just this series.
        if (!chart.zuh())
        {
            LinePlotter.UpdatePointPositions(context, series, ownPoints, plotArea);
        }

        if (chart.zuh())
        {
            return labels;
        }

        // Nothing more is drawn unless aqfx(), aqfw() or aqfy() is set on the series.
        if (!series.aqfx() && !series.aqfw() && !series.aqfy())
        {
            return labels;
        }

        // For each category, the loop scans every series' point, skipping those with bcie() or
        // bciz(). The first point sets both high and low. The second sets hasRange. Later ones
        // widen the range. high is the largest Y, so Ys 50, 150 and 120 give high 150 and low 50.
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
        {
            bool found = false;
            bool hasRange = false;
            float high = 0;
            float low = 0;
            float lineX = 0;
            bool hasFirst = false;
            bool hasLast = false;
            float first = 0;
            float last = 0;
            for (int seriesPosition = 0; seriesPosition < seriesPoints.Count; seriesPosition++)
            {
                System.Collections.ArrayList points = (System.Collections.ArrayList)seriesPoints[seriesPosition];
                ChartElement3 point = ((ChartSeriesNode)groupSeries[seriesPosition]).GetSeriesCollection().GetPointAt(pointIndex);
                if (point != null && (point.bcie() || point.bciz()))
                {
                    continue;
                }

                if (points.Count > pointIndex && points[pointIndex] != null)
                {
                    System.Drawing.PointF location = (System.Drawing.PointF)points[pointIndex];
                    lineX = location.X;
                    if (!found)
                    {
                        high = location.Y;
                        low = location.Y;
                        found = true;
                    }
                    else if (!hasRange)
                    {
                        if (high < location.Y)
                        {
                            low = high;
                            high = location.Y;
                            hasRange = true;
                        }
                        else
                        {
                            low = location.Y;
                            hasRange = true;
                        }
                    }
                    else
                    {
                        if (high < location.Y)
                        {
                            high = location.Y;
                        }

                        if (low > location.Y)
                        {
                            low = location.Y;
                        }
                    }

                    // first comes only from the group's first series and last only from its final
                    // one. A single-series group never sets hasLast.
                    if (seriesPosition == 0)
                    {
                        first = location.Y;
                        hasFirst = true;
                    }
                    else if (seriesPosition == seriesPoints.Count - 1)
                    {
                        last = location.Y;
                        hasLast = true;
                    }
                }
            }

            // Lines are drawn only while laying out the last series in the group, so each category
            // gets them once. High-low lines need at least two points. Otherwise a drop line runs
            // from low, the smallest Y, down to baselineY.
            if (series.Equals(groupSeries[groupSeries.Count - 1]))
            {
                if (series.aqfx() & found & hasRange)
                {
                    highLowLines.aohy(lineX, high, lineX, low);
                }
                else if (hasDropLines & found)
                {
                    dropLines.aohy(lineX, low, lineX, baselineY);
                }
            }

            // The bar spans the first and last series' Ys and is centred on lineX. Its width is
            // slotWidth / (1 + opacity), truncated, so 100 and 0.5 give 66. When first <= last,
            // valueElement is used, otherwise categoryElement.
            if (series.aqfy() && hasFirst & hasLast)
            {
                int barWidth = (int)(slotWidth / (1f + opacity));
                System.Drawing.RectangleF bar = default(System.Drawing.RectangleF);
                if (first <= last)
                {
                    bar.Width = barWidth;
                    bar.Height = last - first;
                    bar.X = lineX - bar.Width / (float)2;
                    bar.Y = first;
                    ApplyPlotAreaBounds(context, valueElement, bar);
                }
                else
                {
                    bar.Width = barWidth;
                    bar.Height = first - last;
                    bar.X = lineX - bar.Width / (float)2;
                    bar.Y = last;
                    ApplyPlotAreaBounds(context, categoryElement, bar);
                }
            }
        }

        return labels;
    }

    /// <summary>
    /// Date-axis counterpart of LayoutClusteredBars. Points are placed by each label index's date
    /// offset from the axis minimum, and pointCount comes from those indices. Points are inserted
    /// in axis order by InsertPointOrdered. Hidden points are recorded and passed to
    /// ClearRemovedEntries. The first-to-last bars take their width from the date interval length
    /// rather than the slot width.
    /// </summary>
    private static System.Collections.ArrayList LayoutPointSeries(RenderContext context, ChartSeriesNode series, System.Drawing.Rectangle plotArea, float baselineY, bool measureOnly)
    {
        ChartTitle chart = series.GetHost();
        ChartType2[] lineTypes = new ChartType2[2] { ChartType2.Line100PercentStacked, ChartType2.Line100PercentStackedWithDataMarkers };
        AxisGroup group = series.aqgv();
        FormatConditionList seriesList = chart.GetCanvas();
        float opacity = series.GetOpacity() / 100f;
        ChartAxisScale valueAxis;
        ChartAxisScale categoryAxis;
        IndexList labelIndices;
        if (group == AxisGroup.Primary)
        {
            categoryAxis = chart.GetPrimaryAxis();
            valueAxis = chart.GetTitleAxis();
            // The label indices hold one category value per point. Their count sets how many
            // points are laid out.
            labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().bqao(), chart.ztr());
        }
        else
        {
            categoryAxis = chart.GetSecondaryAxis();
            valueAxis = chart.GetValueAxis();
            labelIndices = AxisTickCalculator.CollectLabelIndices(chart.GetCanvas().bqap(), chart.ztr());
        }

        float axisZero = 0;
        // Zero line as in the other layouts: plotArea.Y plus the share bskw()/(bskw() - bsla()) of
        // the height, or measured up from the bottom when bskq() is true.
        if (!valueAxis.bskq())
        {
            axisZero = plotArea.Y + (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }
        else
        {
            axisZero = plotArea.Bottom - (float)valueAxis.bskw() / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
        }

        double minimum = valueAxis.bsla();
        double maximum = valueAxis.bskw();
        bool hasDropLines = series.aqfw();
        LineStyle dropLines = series.aqfz();
        LineStyle highLowLines = series.aqgb();
        ChartLabelElement categoryElement = series.GetCategoryAxis();
        ChartLabelElement valueElement = series.GetValueAxis();
        int pointCount = labelIndices.Length();
        AxisScale unit = categoryAxis.bskk();
        int minValue = (int)categoryAxis.bsla();
        int maxValue = (int)categoryAxis.bskw();
        float slotCount = 0;
        // Same slot counting as the column layout: units from minimum to maximum plus one in
        // between-style mode, otherwise the span, at least 1, plus half a slot with bidk.
        if (categoryAxis.bski() || chart.zsx())
        {
            slotCount = AxisPainter.DateDifference(unit, maxValue, minValue, chart.ztr()) + 1;
        }
        else
        {
            slotCount = AxisPainter.DateDifference(unit, maxValue, minValue, chart.ztr());
            if (slotCount == 0)
            {
                slotCount = 1;
            }
            if (categoryAxis.bidk)
            {
                slotCount += 0.5f;
            }
        }

        double slotWidth = (double)plotArea.Width / (double)slotCount;
        float periodWidth = 0;
        System.Collections.IList groupSeries;
        groupSeries = seriesList.bqam(group, lineTypes);
        System.Collections.ArrayList labels = new System.Collections.ArrayList();
        System.Collections.ArrayList seriesPoints = new System.Collections.ArrayList();
        System.Collections.ArrayList ownPoints = new System.Collections.ArrayList();
        for (int seriesPosition = 0; seriesPosition < groupSeries.Count; seriesPosition++)
        {
            ChartSeriesNode current = (ChartSeriesNode)groupSeries[seriesPosition];
            if (!chart.zuh() || current.Equals(series))
            {
                int stackIndex = seriesList.bqam(current, group, lineTypes);
                int seriesNumber = current.GetIndex();
                System.Collections.ArrayList points = new System.Collections.ArrayList();
                IndexList pointIndices = new IndexList();
                IndexList hiddenIndices = new IndexList();
                for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
                {
                    ChartElement3 point = current.GetSeriesCollection().GetPointAt(pointIndex);
                    if (point != null)
                    {
                        // The category is truncated to its period start before taking the offset.
                        // rawCategory keeps the original for the lower-bound label test.
                        int category = labelIndices[pointIndex];
                        int rawCategory = category;
                        category = AxisPainter.TruncateToPeriodStart(unit, category, chart.ztr());
                        int offset = AxisPainter.DateDifference(unit, category, minValue, chart.ztr());
                        float position;
                        position = (float)(slotWidth * offset);
                        // periodWidth is the pixel width of one axis interval starting at this
                        // category. With a day unit, a 7-day interval and 10-pixel slots, it is
                        // 70. It is overwritten on each non-null point, so the bars below use the
                        // last one computed.
                        periodWidth = (float)(slotWidth * AxisPainter.DateDifference(unit, AxisPainter.AddDateInterval(categoryAxis.bskk(), categoryAxis.bskv(), (int)categoryAxis.bsku(), category, chart.ztr()), category, chart.ztr()));
                        // In between-style mode the point is centred in its slot. Otherwise it
                        // sits on the slot boundary.
                        if (categoryAxis.bski() || chart.zsx())
                        {
                            position += (float)(slotWidth / 2);
                        }

                        float pointX = 0;
                        // When bskq() is true, positions run leftward from the right edge.
                        if (categoryAxis.bskq())
                        {
                            pointX = plotArea.X + plotArea.Width - position;
                        }
                        else
                        {
                            pointX = plotArea.X + position;
                        }

                        double value = point.bcio();
                        double stacked = value;
                        double total = 0;
                        // Stacking and the absolute-value total follow the same rules as above,
                        // giving a stack end of 8 out of 10 for the sample values 3, -2 and 5.
                        if (value >= 0)
                        {
                            for (int previousIndex = 0; previousIndex < stackIndex; previousIndex++)
                            {
                                ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                                if (previous != null)
                                {
                                    double previousValue = previous.bcio();
                                    if (previousValue > 0)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int previousIndex = 0; previousIndex < stackIndex; previousIndex++)
                            {
                                ChartElement3 previous = ((ChartSeriesNode)groupSeries[previousIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                                if (previous != null)
                                {
                                    double previousValue = previous.bcio();
                                    if (previousValue <= 0)
                                    {
                                        stacked += previousValue;
                                    }
                                }
                            }
                        }

                        for (int memberIndex = 0; memberIndex < groupSeries.Count; memberIndex++)
                        {
                            ChartElement3 member = ((ChartSeriesNode)groupSeries[memberIndex]).GetSeriesCollection().GetPointAt(pointIndex);
                            if (member != null)
                            {
                                double memberValue = member.bcio();
                                total += System.Math.Abs(memberValue);
                            }
                        }

                        float stackedHeight;
                        if (total == 0)
                        {
                            stackedHeight = 0;
                        }
                        else
                        {
                            stackedHeight = (float)System.Math.Abs(stacked) / (float)total / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                        }

                        DataLabel dataLabel = series.GetFillFormat();
                        // Unlike the evenly spaced layout, points with bcib() also get no
                        // data-label extents here.
                        if (dataLabel != null && dataLabel.vgc() != Alignment.None && current.Equals(series) && !point.bcif() && !point.bcib())
                        {
                            System.Drawing.PointF anchor = new System.Drawing.PointF(pointX, axisZero);
                            double lower = 0;
                            double upper = 0;
                            float lowerHeight = 0;
                            float upperHeight = 0;
                            ErrorBarDrawer.ComputeValueRange(valueAxis, dataLabel, value, pointIndex, series.GetSeriesCollection(), pointCount, ref lower, ref upper);
                            upper = upper * 100 / total;
                            lower = lower * 100 / total;
                            lowerHeight = (float)lower / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                            upperHeight = (float)upper / (float)(valueAxis.bskw() - valueAxis.bsla()) * plotArea.Height;
                            if (!valueAxis.bskq())
                            {
                                if (value < 0)
                                {
                                    anchor.Y += stackedHeight;
                                }
                                else
                                {
                                    anchor.Y -= stackedHeight;
                                }
                            }
                            else if (value < 0)
                            {
                                anchor.Y -= stackedHeight;
                            }
                            else
                            {
                                anchor.Y += stackedHeight;
                            }

                            dataLabel.vfx(anchor, lowerHeight, upperHeight);
                        }

                        if (!measureOnly)
                        {
                            float pointY;
                            if (!valueAxis.bskq())
                            {
                                if (value < 0)
                                {
                                    pointY = axisZero + stackedHeight;
                                }
                                else
                                {
                                    pointY = axisZero - stackedHeight;
                                }
                            }
                            else if (value < 0)
                            {
                                pointY = axisZero - stackedHeight;
                            }
                            else
                            {
                                pointY = axisZero + stackedHeight;
                            }

                            System.Drawing.PointF location = new System.Drawing.PointF(pointX, pointY);
                            // Hidden points are still inserted, so their neighbours' ordering is
                            // computed with them present. Their indices go into hiddenIndices,
                            // which is handed to ClearRemovedEntries with the lists after the
                            // loop.
                            if (point.bcib())
                            {
                                hiddenIndices.Add(pointIndex);
                            }

                            // The location and its point index are inserted into the parallel
                            // lists by InsertPointOrdered, with bskq() passed in so the order can
                            // follow the axis direction.
                            GeometryHelpers.InsertPointOrdered(location, points, pointIndices, pointIndex, categoryAxis.bskq());
                            if (current.Equals(series) && !point.bcib())
                            {
                                ownPoints.Add(location);
                                object[] entry = new object[4] { seriesNumber, pointIndex, location, categoryAxis };
                                if (IsValueInRange(point, maximum * 100, minimum * 100) && rawCategory >= minValue && category <= maxValue)
                                {
                                    labels.Add(entry);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Null placeholders go at the front when bskq() is true and at the end
                        // otherwise, matching the direction the ordered lists grow.
                        if (categoryAxis.bskq())
                        {
                            points.Insert(0, null);
                            pointIndices.Insert(0, pointIndex);
                        }
                        else
                        {
                            points.Add(null);
                            pointIndices.Add(pointIndex);
                        }

                        if (current.Equals(series))
                        {
                            ownPoints.Add(null);
                        }
                    }
                }

                // Runs before DrawSeriesLines, so the drawn lines come from the lists after
                // hiddenIndices has been applied.
                GeometryHelpers.ClearRemovedEntries(points, pointIndices, hiddenIndices);
                if (current.Equals(series))
                {
                    DrawSeriesLines(context, current, points, pointIndices, plotArea);
                }

                seriesPoints.Add(points);
            }
        }

        if (measureOnly)
        {
            return null;
        }

        // As in the evenly spaced layout, UpdatePointPositions and the cross-series drawing need
        // all group members. With chart.zuh() true, only labels are returned.
        if (!chart.zuh())
        {
            LinePlotter.UpdatePointPositions(context, series, ownPoints, plotArea);
        }

        if (chart.zuh())
        {
            return labels;
        }

        if (!series.aqfx() && !series.aqfw() && !series.aqfy())
        {
            return labels;
        }

        // For each category, the loop tracks the highest and lowest Y among the series' points,
        // skipping those with bcie() or bciz(). It also tracks the first and last series' Ys. The
        // inclusion test here is the positive form of the skip used in LayoutClusteredBars.
        for (int pointIndex = 0; pointIndex < pointCount; pointIndex++)
        {
            bool found = false;
            bool hasRange = false;
            float high = 0;
            float low = 0;
            float lineX = 0;
            bool hasFirst = false;
            bool hasLast = false;
            float first = 0;
            float last = 0;
            for (int seriesPosition = 0; seriesPosition < seriesPoints.Count; seriesPosition++)
            {
                System.Collections.ArrayList points = (System.Collections.ArrayList)seriesPoints[seriesPosition];
                ChartElement3 point = ((ChartSeriesNode)groupSeries[seriesPosition]).GetSeriesCollection().GetPointAt(pointIndex);
                if (point == null || !point.bcie() && !point.bciz())
                {
                    if (points.Count > pointIndex && points[pointIndex] != null)
                    {
                        System.Drawing.PointF location = (System.Drawing.PointF)points[pointIndex];
                        lineX = location.X;
                        if (!found)
                        {
                            high = location.Y;
                            low = location.Y;
                            found = true;
                        }
                        else if (!hasRange)
                        {
                            if (high < location.Y)
                            {
                                low = high;
                                high = location.Y;
                                hasRange = true;
                            }
                            else
                            {
                                low = location.Y;
                                hasRange = true;
                            }
                        }
                        else
                        {
                            if (high < location.Y)
                            {
                                high = location.Y;
                            }

                            if (low > location.Y)
                            {
                                low = location.Y;
                            }
                        }

                        if (seriesPosition == 0)
                        {
                            first = location.Y;
                            hasFirst = true;
                        }
                        else if (seriesPosition == seriesPoints.Count - 1)
                        {
                            last = location.Y;
                            hasLast = true;
                        }
                    }
                }
            }

            // Drawn only while laying out the group's last series. High-low lines need two or more
            // points. Otherwise a drop line runs from the smallest Y down to baselineY.
            if (series.Equals(groupSeries[groupSeries.Count - 1]))
            {
                if (series.aqfx() & found & hasRange)
                {
                    highLowLines.aohy(lineX, high, lineX, low);
                }
                else if (hasDropLines & found)
                {
                    dropLines.aohy(lineX, low, lineX, baselineY);
                }
            }

            if (series.aqfy() && hasFirst & hasLast)
            {
                // The bar width comes from periodWidth, so 70 pixels and 0.5 give 46, centred on
                // lineX. When first <= last, valueElement is used, otherwise categoryElement.
                int barWidth = (int)(periodWidth / (1f + opacity));
                System.Drawing.RectangleF bar = default(System.Drawing.RectangleF);
                if (first <= last)
                {
                    bar.Width = barWidth;
                    bar.Height = last - first;
                    bar.X = lineX - bar.Width / (float)2;
                    bar.Y = first;
                    ApplyPlotAreaBounds(context, valueElement, bar);
                }
                else
                {
                    bar.Width = barWidth;
                    bar.Height = first - last;
                    bar.X = lineX - bar.Width / (float)2;
                    bar.Y = last;
                    ApplyPlotAreaBounds(context, categoryElement, bar);
                }
            }
        }

        return labels;
    }
}
