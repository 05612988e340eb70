/*
 * Works out value-axis tick lists and category or date labels for chart axes, and checks date-axis
 * settings before use. CalculateTickValues refills a tick list in one of three walks, and in each
 * the finished list runs from the top value down. BuildAxisLabels hands interval and scatter cases
 * to ComputeAxisLayout. Otherwise it calls UpdateAxisType, which can switch the axis to a time
 * scale, and then either builds labels from the canvas category cells or goes on to
 * BuildSeriesLabels. BuildSeriesLabels turns categories into integer serials through
 * TryConvertToInt, writes them onto series points, picks a unit with GetDateUnit and steps date
 * ticks. The shared state is the axis object, its bshk tick list and the category lists taken from
 * the chart canvas, all of which these methods change in place.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

internal partial struct AxisTickCalculator
{
    /// <summary>
    /// Refills ticks in place. When direction is 1 it steps down from maximum, and when it is 2 it
    /// steps up from minimum and then reverses. Any other value starts from zero (or a Bar-specific
    /// start), goes up to maximum, reverses, then appends negative ticks down to minimum. After
    /// each walk an automatic end may lose or gain one tick, based on how close the data extreme
    /// comes to that end. Finally, on linear or fixed-layout charts, an end tick lying a whole step
    /// beyond the data can be dropped.
    /// </summary>
    private static void CalculateTickValues(ChartAxisScale axis, int direction, double step, double minimum, double maximum, ArrayList ticks, double dataMaximum, double dataMinimum, bool autoMaximum, bool autoMinimum, ChartType2 chartType)
    {
        double current;
        double ascending;
        double value;
        double topTick;
        double bottomTick;
        ArrayList previousTicks;
        int digits;
        ChartTitle chart = axis.GetBaseObject();
        bool isLinear = IsLinearKind(chartType);
        HasFixedLayout(axis.GetBaseObject());
        Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        // The old contents are copied before Clear because the Bar branch below reads the previous
        // first and last ticks.
        previousTicks = (ArrayList) ticks.Clone();
        ticks.Clear();
        if (direction == 1)
        {
            current = maximum;
            // Every value is rounded to the digit count derived from step before it is stored, so
            // error from repeated subtraction is not carried into the ticks.
            digits = DrawingUtils.GetSignificantDigits(step);
            // The second condition lets one tick fall just below minimum. Example: maximum 10,
            // minimum 2, step 3 gives 10, 7, 4, 1, and then -2 stops the loop because 2 - (-2) = 4
            // is not less than 3.
            while ((current >= minimum) || ((minimum - current) < step))
            {
                current = DrawingUtils.RoundToPrecision(current, digits);
                // With a fixed minimum, any value under the bsla value is replaced by that value,
                // so the list never goes below it.
                if (!autoMinimum && (current < axis.bsla()))
                {
                    ticks.Add(axis.bsla());
                }
                else
                {
                    ticks.Add(current);
                }
                current -= step;
            }
            if (autoMinimum && (ticks.Count > 0))
            {
                bottomTick = (double) ticks[ticks.Count - 1];
                // The bottom tick lies more than a step below the data. A one-step-higher bottom
                // is tried, and the tick is dropped when the data then fills at most about 0.952
                // of the span from maximum. Example: maximum 100, bottom 20, dataMinimum 35, step
                // 10 gives (35-100)/(30-100) = 0.929, so 20 is removed.
                if ((dataMinimum - bottomTick) > step)
                {
                    if (bottomTick != 0.0)
                    {
                        bottomTick += step;
                        if (((dataMinimum - maximum) / (bottomTick - maximum)) <= 0.95238095238095233)
                        {
                            ticks.RemoveAt(ticks.Count - 1);
                        }
                    }
                }
                else if ((((dataMinimum - maximum) / (bottomTick - maximum)) > 0.95238095238095233) && (bottomTick != 0.0))
                {
                    current = DrawingUtils.RoundToPrecision((bottomTick - step), digits);
                    ticks.Add(current);
                }
            }
        }
        else if (direction == 2)
        {
            ascending = minimum;
            digits = DrawingUtils.GetSignificantDigits(step);
            // Mirrors the descending loop: at most one tick can land just above maximum before the
            // loop ends.
            while ((ascending <= maximum) || (ascending < (maximum + step)))
            {
                ascending = DrawingUtils.RoundToPrecision(ascending, digits);
                // With a fixed maximum, values above the bskw value are replaced by that value.
                if (!autoMaximum && (ascending > axis.bskw()))
                {
                    ticks.Add(axis.bskw());
                }
                else
                {
                    ticks.Add(ascending);
                }
                ascending += step;
            }
            if (autoMaximum)
            {
                // When no tick was produced, topTick keeps -2147483648, which for ordinary data
                // makes the following range test false.
                topTick = -2147483648;
                if (ticks.Count > 0)
                {
                    topTick = (double) ticks[ticks.Count - 1];
                }
                if ((topTick - dataMaximum) > step)
                {
                    if (topTick != 0.0)
                    {
                        topTick -= step;
                        // Example: minimum 0, top 120, dataMaximum 95, step 10. Since 120 - 95 =
                        // 25 > 10, the candidate is 110 and 95/110 = 0.864 is at most 0.952, so
                        // 120 is removed.
                        if (((dataMaximum - minimum) / (topTick - minimum)) <= 0.95238095238095233)
                        {
                            ticks.RemoveAt(ticks.Count - 1);
                        }
                    }
                }
                else if ((((dataMaximum - minimum) / (topTick - minimum)) > 0.95238095238095233) && (topTick != 0.0))
                {
                    ascending = DrawingUtils.RoundToPrecision((topTick + step), digits);
                    ticks.Add(ascending);
                }
            }
            // Reversing puts the largest tick first, the same order the descending walk produces.
            ticks.Reverse();
        }
        else
        {
            // The third walk anchors ticks at zero and spreads them both ways, unless the Bar case
            // below moves the start.
            value = 0.0;
            // For bars, when more than two previous ticks ran top-down, their span moves the
            // start. If all were positive, the walk starts at max(0, last - span) + 2·step. If all
            // were negative, maximum is capped at min(0, first + span) and the walk starts at
            // minimum - step.
            if (chartType == ChartType2.Bar)
            {
                double lastPrevious = (double) previousTicks[previousTicks.Count - 1];
                double firstPrevious = (double) previousTicks[0];
                if ((previousTicks.Count > 2) && (firstPrevious > lastPrevious))
                {
                    double span = Math.Abs(firstPrevious - lastPrevious);
                    if (lastPrevious > 0.0)
                    {
                        // Example: previous ticks 100 … 60 give span 40, so with step 10 the walk
                        // starts at max(0, 20) + 20 = 40.
                        value = Math.Max(0.0, lastPrevious - span) + (2.0 * step);
                    }
                    else if (firstPrevious < 0.0)
                    {
                        maximum = Math.Min(0.0, firstPrevious + span);
                        value = minimum - step;
                    }
                }
            }
            digits = DrawingUtils.GetSignificantDigits(step);
            // Emits ticks up to maximum, plus at most one that lies within a step above it.
            while ((value <= maximum) || (Math.Abs(value - maximum) < step))
            {
                value = DrawingUtils.RoundToPrecision(value, digits);
                ticks.Add(value);
                value += step;
            }
            if (autoMaximum)
            {
                topTick = -2147483648;
                if (ticks.Count > 0)
                {
                    topTick = (double) ticks[ticks.Count - 1];
                }
                if ((topTick - dataMaximum) > step)
                {
                    topTick -= step;
                    // Unlike the ascending walk, this ratio is measured from dataMinimum rather
                    // than minimum, and a zero top tick is not excluded.
                    if (((dataMaximum - dataMinimum) / (topTick - dataMinimum)) <= 0.95238095238095233)
                    {
                        ticks.RemoveAt(ticks.Count - 1);
                    }
                }
                else if (((dataMaximum - dataMinimum) / (topTick - dataMinimum)) > 0.95238095238095233)
                {
                    value = DrawingUtils.RoundToPrecision((topTick + step), digits);
                    ticks.Add(value);
                }
            }
            // After reversal the positive part runs top-down and ends at the start value. The
            // negative ticks appended next start at -step, so the whole list stays in descending
            // order.
            ticks.Reverse();
            value = -step;
            // The break stops the negative walk when maximum is itself below -step. This can
            // happen after the Bar branch lowered it, and it keeps ticks from landing above the
            // maximum.
            while ((value >= minimum) || (Math.Abs(minimum - value) < step))
            {
                if (value > maximum)
                {
                    break;
                }
                value = DrawingUtils.RoundToPrecision(value, digits);
                ticks.Add(value);
                value -= step;
            }
            if (autoMinimum && (ticks.Count > 0))
            {
                bottomTick = (double) ticks[ticks.Count - 1];
                if ((dataMinimum - bottomTick) > step)
                {
                    bottomTick += step;
                    // The same trimming test as above, mirrored for the bottom end and measured
                    // from dataMaximum.
                    if (((dataMinimum - dataMaximum) / (bottomTick - dataMaximum)) <= 0.95238095238095233)
                    {
                        ticks.RemoveAt(ticks.Count - 1);
                    }
                }
                else if (((dataMinimum - dataMaximum) / (bottomTick - dataMaximum)) > 0.95238095238095233)
                {
                    value = DrawingUtils.RoundToPrecision((bottomTick - step), digits);
                    ticks.Add(value);
                }
            }
        }
        // Trimming only happens when the list keeps more than three ticks. The bottom test reads
        // the count again after any top removal. Example: ticks 50, 40, 30, 20, 10 with
        // dataMaximum 38 and step 10 lose 50, because 50 ≥ 48.
        if (ticks.Count >= 2)
        {
            if ((((isLinear || HasFixedLayout(chart)) && (((double) ticks[0]) >= (dataMaximum + step))) && !(((double) ticks[0]) == 0.0)) && (autoMaximum && (ticks.Count > 3)))
            {
                ticks.RemoveAt(0);
            }
            if (((((isLinear || HasFixedLayout(chart)) && (((double) ticks[ticks.Count - 1]) <= (dataMinimum - step))) && !(((double) ticks[ticks.Count - 1]) == 0.0)) && autoMinimum) && (ticks.Count > 3))
            {
                ticks.RemoveAt(ticks.Count - 1);
            }
        }
    }

    /// <summary>
    /// Fills labels for an axis, and along the way can rewrite point angles, axis bounds and the
    /// canvas category list. Interval charts and scatter-only layouts return early through
    /// ComputeAxisLayout. Time-scale axes return through BuildSeriesLabels. All other cases build
    /// labels from category cells or from 1-based indexes, then set the automatic bounds and units.
    /// </summary>
    internal static void BuildAxisLabels(RenderContext context, ChartAxisScale axis, ArrayList labels, Rectangle bounds, ChartType2 chartType, FormatConditionList seriesList, bool layoutFlag)
    {
        ArrayList categories;
        Rectangle plotArea = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        // The free width is taken off only when the rectangle is wider than it, so the width
        // cannot drop to zero or below this way.
        if (plotArea.Width > axis.GetBaseObject().GetFreeWidth())
        {
            plotArea.Width -= axis.GetBaseObject().GetFreeWidth();
        }
        labels.Clear();
        ChartTitle chart = axis.GetBaseObject();
        // The longest series caps how many category labels are produced.
        int pointCount = GetMaxPointCount(seriesList.GetInnerList());
        if (IsIntervalKind(chartType) && !axis.bshz)
        {
            double intervalMinimum;
            double intervalMaximum;
            ComputeStackedRange(seriesList.GetInnerList(), out intervalMinimum, out intervalMaximum, axis);
            for (int i = 0; i < seriesList.Count; i++)
            {
                ChartSeriesNode series = seriesList.GetConditionAt(i);
                double seriesMinimum = 0.0;
                double seriesMaximum = 0.0;
                FormatConditionList singleSeries = new FormatConditionList(chart);
                singleSeries.AddCondition(series);
                // Wrapping one series in its own list makes the range reflect that series alone.
                ComputeStackedRange(singleSeries.GetInnerList(), out seriesMinimum, out seriesMaximum, axis);
                // A series whose own range comes out as 0 to 0 gets its valueless points placed at
                // 1-based positions (as logarithms when bskp is set), so those points still have a
                // coordinate.
                if ((seriesMinimum == 0.0) && (seriesMaximum == 0.0))
                {
                    DataPointCollection points = series.GetSeriesCollection();
                    for (int k = 0; k < points.Count; k++)
                    {
                        ChartElement3 point = series.GetSeriesCollection().opb(k);
                        if (!point.HasValue())
                        {
                            point.SetAngle((double) (k + 1));
                            if (axis.bskp())
                            {
                                point.SetAngle(Math.Log(point.GetAngle(), axis.LogBase()));
                            }
                        }
                    }
                }
            }
            axis.bslf();
            axis.bslg();
            // The range is computed again over all series after the loop, and that result drives
            // the layout.
            bool hasIntervalRange = ComputeStackedRange(seriesList.GetInnerList(), out intervalMinimum, out intervalMaximum, axis);
            ComputeAxisLayout(context, axis, intervalMaximum, intervalMinimum, hasIntervalRange, labels, chartType, plotArea, true, seriesList);
            return;
        }
        FormatConditionList scatterSeries = new FormatConditionList(chart);
        FormatConditionList otherSeries = new FormatConditionList(chart);
        double maximumValue = 0.0;
        // Scatter series are split from the rest. If bslj matches the table string, only the
        // scatter series go to layout. Otherwise the rest continue, and maximumValue keeps the
        // range maximum for the extra labels further down.
        if (axis.bshz)
        {
            foreach (ChartSeriesNode series in seriesList)
            {
                if (series.aqgw() == ChartType2.Scatter)
                {
                    scatterSeries.AddCondition(series);
                    continue;
                }
                otherSeries.AddCondition(series);
            }
            axis.bslf();
            axis.bslg();
            double minimumValue;
            bool hasRange = ComputeStackedRange(seriesList.GetInnerList(), out minimumValue, out maximumValue, axis);
            if (axis.bslj() == StringTable.xjd(-301138627))
            {
                ComputeAxisLayout(context, axis, maximumValue, minimumValue, hasRange, labels, ChartType2.Scatter, plotArea, true, scatterSeries);
                return;
            }
        }
        else
        {
            // Without bshz every series counts as non-scatter, and maximumValue stays 0.
            otherSeries = seriesList;
        }
        // This may switch an automatic axis to a time scale, which the next test checks.
        UpdateAxisType(axis);
        if (axis.bskl() == AxisKind.cTimeScale)
        {
            BuildSeriesLabels(context, axis, plotArea, chartType, otherSeries, layoutFlag);
            return;
        }
        // The source of category cells depends on bskj and the canvas sort flag. BuildSeriesLabels
        // uses the same rule.
        if ((axis.bskj() == cpo.cData) && !chart.GetCanvas().isSorted)
        {
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            categories = chart.GetCanvas().GetReverseItems();
        }
        if (categories.Count > 0)
        {
            // Only when some category is null or text are numeric cells flagged by abdy formatted
            // as dates. Otherwise raw values are used. Labels stop at the smaller of the category
            // count and pointCount.
            bool hasText = ContainsTextValues(categories);
            axis.bidn = ContainsStringCategories(categories);
            for (int i = 0; (i < categories.Count) && (i < pointCount); i++)
            {
                ChildNode2 item = (ChildNode2) categories[i];
                if (item.abdy() && hasText)
                {
                    switch (Type.GetTypeCode(item.abdv().GetType()))
                    {
                        case TypeCode.Boolean:
                        case TypeCode.Int32:
                        case TypeCode.Double:
                        case TypeCode.DateTime:
                            DateTime date = DrawingUtils.FromExcelDate(Convert.ToDouble(item.abdv()), chart.IsEnabledFlag());
                            string text = ValueFormatter.ttb(chart.GetPrintSettings(), date, item.abdx(), chart.IsEnabledFlag());
                            labels.Add(text);
                            continue;
                    }
                    labels.Add(item.abdv());
                    continue;
                }
                labels.Add(item.abdv());
            }
            // Each point's angle becomes its 1-based slot, so the first point sits at 1, the
            // second at 2, and so on.
            for (int j = 0; j < otherSeries.Count; j++)
            {
                ChartSeriesNode series = otherSeries.GetConditionAt(j);
                for (int k = 0; k < series.GetSeriesCollection().Count; k++)
                {
                    series.GetSeriesCollection().opb(k).SetAngle((double) (k + 1));
                }
            }
        }
        else if (chartType == ChartType2.Pie)
        {
            // A pie with no categories gets labels 1 … N, where N comes from the first series, and
            // matching cells are added to the category list.
            for (int n = 1; n <= otherSeries[0].aqfl().Count; n++)
            {
                labels.Add(Convert.ToDouble(n));
                ChildNode2 item = new ChildNode2(null, n);
                categories.Add(item);
            }
        }
        else
        {
            // On an automatic axis with neither bslg nor bslf set, labels span the integer part of
            // bsla through bskw, and 0 is shown as an empty label. Example: -2 to 2 gives -2, -1,
            // "", 1, 2.
            if (!(axis.bslg() || axis.bslf()) && (axis.bskl() == AxisKind.cAutomatic))
            {
                int axisMaximum = (int) axis.bskw();
                int axisMinimum = (int) axis.bsla();
                axis.bshi = true;
                for (int m = axisMinimum; m <= axisMaximum; m++)
                {
                    if (m == 0)
                    {
                        labels.Add(string.Empty);
                        ChildNode2 emptyItem = new ChildNode2(null, string.Empty);
                        categories.Add(emptyItem);
                        continue;
                    }
                    labels.Add(Convert.ToDouble(m));
                    ChildNode2 item = new ChildNode2(null, m);
                    categories.Add(item);
                }
            }
            else
            {
                for (int n = 1; n <= pointCount; n++)
                {
                    labels.Add(Convert.ToDouble(n));
                    ChildNode2 item = new ChildNode2(null, n);
                    categories.Add(item);
                }
            }
            if (axis.bshz)
            {
                // On a bshz axis, labels continue past the points up to the range maximum.
                // Example: pointCount 5 and maximumValue 8 add 6, 7 and 8.
                for (int n = pointCount + 1; n <= maximumValue; n++)
                {
                    labels.Add(Convert.ToDouble(n));
                    ChildNode2 item = new ChildNode2(null, n);
                    categories.Add(item);
                }
            }
            for (int j = 0; j < otherSeries.Count; j++)
            {
                ChartSeriesNode series = otherSeries.GetConditionAt(j);
                for (int k = 0; k < series.GetSeriesCollection().Count; k++)
                {
                    series.GetSeriesCollection().opb(k).SetAngle((double) (k + 1));
                }
            }
        }
        // For each bound whose flag reports true, a value is written: bsjz gets 1, and bsjv gets
        // the larger of pointCount and maximumValue (only pointCount without bshz).
        if (axis.bshz)
        {
            if (axis.bslg())
            {
                axis.bsjz(1.0);
            }
            if (axis.bslf())
            {
                axis.bsjv((double) ((pointCount > maximumValue) ? pointCount : maximumValue));
            }
        }
        else
        {
            if (axis.bslg())
            {
                axis.bsjz(1.0);
            }
            if (axis.bslf())
            {
                axis.bsjv((double) pointCount);
            }
        }
        if (axis.bslh())
        {
            axis.bsju(1.0);
        }
        if (axis.bsli())
        {
            // When bsli is set, bsjy becomes half of bsku. Example: 1 gives 0.5.
            axis.bsjy(axis.bsku() / 2.0);
        }
    }

    /// <summary>
    /// Returns true at the first null or string value. An empty list gives false.
    /// </summary>
    private static bool ContainsTextValues(ArrayList categories)
    {
        for (int i = 0; i < categories.Count; i++)
        {
            ChildNode2 item = (ChildNode2) categories[i];
            if (item.abdv() == null)
            {
                return true;
            }
            if (Type.GetTypeCode(item.abdv().GetType()) == TypeCode.String)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stricter than ContainsTextValues: cells with null values or General or Error codes are
    /// ignored, and only a real string value counts.
    /// </summary>
    private static bool ContainsStringCategories(ArrayList categories)
    {
        for (int i = 0; i < categories.Count; i++)
        {
            ChildNode2 item = (ChildNode2) categories[i];
            if ((item.abea() != CellValueCode.General) && (item.abdv() != null) && (item.abea() != CellValueCode.Error) && (Type.GetTypeCode(item.abdv().GetType()) == TypeCode.String))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Changes the axis kind only when the canvas has no grouped lists and the category list is not
    /// empty. An automatic axis over date-like cells becomes a time scale, and a non-automatic axis
    /// over cells that are not date-like becomes a category axis. Every other case is left
    /// unchanged.
    /// </summary>
    private static void UpdateAxisType(ChartAxisScale axis)
    {
        ChartTitle chart = axis.GetBaseObject();
        ArrayList list;
        ArrayList[] groupedLists;
        if (axis.bskj() == cpo.cData)
        {
            list = chart.GetCanvas().GetOrderedItems();
            groupedLists = chart.GetCanvas().GetGroupedItems();
        }
        else
        {
            list = chart.GetCanvas().GetReverseItems();
            groupedLists = chart.GetCanvas().GetGroupedCopy();
        }
        if (groupedLists == null)
        {
            if (list.Count == 0)
            {
                return;
            }
            bool isDateLike = HasNumericValues(axis.GetBaseObject(), list, axis.bskl());
            if (axis.bskl() == AxisKind.cAutomatic)
            {
                if (isDateLike)
                {
                    axis.bsjs(AxisKind.cTimeScale);
                }
            }
            else if (!isDateLike && (list.Count > 0))
            {
                axis.bsjs(AxisKind.cCategory);
            }
        }
    }

    /// <summary>
    /// Answers the same question as UpdateAxisType without changing the axis. A category kind or
    /// grouped lists give false. An automatic axis gives true only for date-like cells. Any other
    /// kind gives true unless the list is non-empty and not date-like, so for that kind an empty
    /// list gives true.
    /// </summary>
    internal static bool CanUseDateScale(ChartAxisScale axis)
    {
        if (axis.bskl() == AxisKind.cCategory)
        {
            return false;
        }
        ChartTitle chart = axis.GetBaseObject();
        ArrayList list;
        ArrayList[] groupedLists;
        if (axis.bskj() == cpo.cData)
        {
            list = chart.GetCanvas().GetOrderedItems();
            groupedLists = chart.GetCanvas().GetGroupedItems();
        }
        else
        {
            list = chart.GetCanvas().GetReverseItems();
            groupedLists = chart.GetCanvas().GetGroupedCopy();
        }
        if (groupedLists != null)
        {
            return false;
        }
        bool isDateLike = HasNumericValues(chart, list, axis.bskl());
        if (axis.bskl() == AxisKind.cAutomatic)
        {
            if (isDateLike)
            {
                return true;
            }
            return false;
        }
        if (!isDateLike && (list.Count > 0))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only when the cell has one of the listed flags or codes and ttb, given the print
    /// settings, format and value, also returns true.
    /// </summary>
    private static bool IsCellInRange(ChartTitle chart, ChildNode2 cell)
    {
        if (cell.abdz() || cell.abdy() || (cell.abea() == CellValueCode.Error) || (cell.abea() == CellValueCode.Logical))
        {
            if (ValueFormatter.ttb(chart.GetPrintSettings(), cell.abdx(), cell.abdv()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether the cells can form a date axis. The first cell without abdz serves as the
    /// probe, and cells[0] is used if every cell has abdz. The scan only runs if the probe passes
    /// IsCellInRange or the kind is already a time scale. At least one cell must survive the skips
    /// below.
    /// </summary>
    private static bool HasNumericValues(ChartTitle chart, ArrayList cells, AxisKind kind)
    {
        if (cells.Count > 0)
        {
            bool allNumeric;
            TypeCode typeCode;
            int index;
            ChildNode2 first = (ChildNode2) cells[0];
            for (index = 0; index < cells.Count; index++)
            {
                ChildNode2 candidate = (ChildNode2) cells[index];
                if (!candidate.abdz())
                {
                    first = candidate;
                    break;
                }
            }
            if (IsCellInRange(chart, first) || (kind == AxisKind.cTimeScale))
            {
                allNumeric = true;
                bool allEmpty = true;
                for (index = 0; index < cells.Count; index++)
                {
                    ChildNode2 cell = (ChildNode2) cells[index];
                    // Cells with abdz or IsFirstPart, and error cells, are skipped entirely and do
                    // not count toward allEmpty.
                    if (!cell.abdz() && !cell.IsFirstPart() && (cell.abea() != CellValueCode.Error))
                    {
                        allEmpty = false;
                        bool isBlank = false;
                        if (cell.abdv() == null)
                        {
                            isBlank = true;
                        }
                        else if (cell.abdv().Equals(string.Empty))
                        {
                            isBlank = true;
                        }
                        if (!isBlank)
                        {
                            bool isNumber = false;
                            typeCode = Type.GetTypeCode(cell.abdv().GetType());
                            switch (typeCode)
                            {
                                case TypeCode.Boolean:
                                case TypeCode.Int32:
                                case TypeCode.Double:
                                case TypeCode.DateTime:
                                    isNumber = true;
                                    break;
                            }
                            if (!isNumber)
                            {
                                allNumeric = false;
                                break;
                            }
                            // Under an automatic kind, a numeric value must also be flagged by
                            // abdy or pass ttb. Other kinds accept any of the four numeric type
                            // codes.
                            if ((kind != AxisKind.cAutomatic) || cell.abdy() || ValueFormatter.ttb(chart.GetPrintSettings(), cell.abdx(), cell.abdv()))
                            {
                                continue;
                            }
                            allNumeric = false;
                            break;
                        }
                        // Only blank values get here, because non-blank ones have already
                        // continued or left the loop. A blank value is accepted only when abdy is
                        // set.
                        if (!cell.abdy())
                        {
                            allNumeric = false;
                            break;
                        }
                    }
                }
                if (allNumeric && !allEmpty)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles time-scale axes. It turns categories into integer serials, writes them onto series
    /// points as values and angles, picks a unit, sets automatic bounds and runs LayoutLabels. It
    /// then refills the axis tick list bshk by stepping dates, except for the reversed source,
    /// where the serials were already appended to that list directly.
    /// </summary>
    private static void BuildSeriesLabels(RenderContext context, ChartAxisScale axis, Rectangle bounds, ChartType2 chartType, FormatConditionList seriesList, bool layoutFlag)
    {
        ChartTitle chart = axis.GetBaseObject();
        bool isReversed = false;
        ArrayList categories = null;
        ArrayList tickValues = axis.bshk;
        if ((axis.bskj() == cpo.cData) && !chart.GetCanvas().isSorted)
        {
            categories = chart.GetCanvas().GetOrderedItems();
        }
        else
        {
            categories = chart.GetCanvas().GetReverseItems();
            isReversed = true;
        }
        int pointCount = GetMaxPointCount(seriesList.GetInnerList());
        bool useIndexLabels = false;
        if (categories.Count == 0)
        {
            useIndexLabels = true;
        }
        ArrayList serialNumbers = new ArrayList();
        if (categories.Count > 0)
        {
            // Categories beyond the longest series are removed from the list taken from the
            // canvas.
            while (categories.Count > pointCount)
            {
                categories.RemoveAt(categories.Count - 1);
            }
            int index = 0;
            while (index < categories.Count)
            {
                ChildNode2 item = (ChildNode2) categories[index];
                if (!(item.IsFirstPart() || item.IsSecondPart()))
                {
                    if (item.abea() == CellValueCode.Error)
                    {
                        // An error cell is given the value 0 first, so it converts to serial 0 and
                        // is not treated as unconvertible.
                        item.abdt((object) 0);
                    }
                    int serialNumber;
                    if (TryConvertToInt(item.abdv(), axis.GetBaseObject().IsEnabledFlag(), out serialNumber))
                    {
                        serialNumbers.Add(serialNumber);
                        if (isReversed)
                        {
                            tickValues.Add(serialNumber);
                        }
                    }
                    else if (!item.abdz() && (serialNumber <= 2958466))
                    {
                        useIndexLabels = true;
                        serialNumbers.Clear();
                        categories.Clear();
                        break;
                    }
                }
                index++;
            }
        }
        if (useIndexLabels)
        {
            string format;
            // Index labels 1 … pointCount get a format cell chosen by the base unit bskk: one each
            // for days and months, and one for any other unit.
            if (axis.bskk() == AxisScale.cDays)
            {
                format = StringTable.xjd(-301320020);
            }
            else if (axis.bskk() == AxisScale.cMonths)
            {
                format = StringTable.xjd(-301409625);
            }
            else
            {
                format = StringTable.xjd(-301416444);
            }
            int index = 1;
            while (index <= pointCount)
            {
                ChildNode2 item = new ChildNode2(null, index);
                item.abdt(false);
                item.abdt(format);
                categories.Add(item);
                serialNumbers.Add(index);
                index++;
            }
        }
        double maxExtent = 0.0;
        double minExtent = 0.0;
        // Each existing point up to the category count takes the cell value, its code as border
        // style, and the serial as its angle. The bgxr data points then raise maxExtent and
        // minExtent. Both start at 0, so only positive values can widen the bounds.
        for (int index = 0; index < seriesList.Count; index++)
        {
            ChartSeriesNode series = seriesList.GetConditionAt(index);
            for (int pointIndex = 0; pointIndex < categories.Count; pointIndex++)
            {
                ChartElement3 point = series.GetSeriesCollection().opb(pointIndex);
                if (point != null)
                {
                    int serialNumber;
                    ChildNode2 cell = (ChildNode2) categories[pointIndex];
                    TryConvertToInt(cell.abdv(), axis.GetBaseObject().IsEnabledFlag(), out serialNumber);
                    point.SetValue(cell.abdv());
                    point.SetBorderStyle(cell.abea());
                    point.SetAngle((double) serialNumber);
                }
            }
            for (int j = 0; j < series.GetDataPoints().Count; j++)
            {
                DrawingContainer dataPoint = series.GetDataPoints().bbwe(j);
                if (dataPoint.GetFieldSet().bgxr())
                {
                    if (dataPoint.zew() > maxExtent)
                    {
                        maxExtent = dataPoint.zew();
                    }
                    if (dataPoint.zet() > minExtent)
                    {
                        minExtent = dataPoint.zet();
                    }
                }
            }
        }
        ArrayList sortedSerials = new ArrayList();
        sortedSerials.AddRange(serialNumbers);
        // With no serials the method returns before any bounds or layout work.
        if (sortedSerials.Count <= 0)
        {
            return;
        }
        sortedSerials.Sort();
        if (axis.bsks())
        {
            AxisScale unit = GetDateUnit(sortedSerials, chart.IsEnabledFlag());
            axis.bsjs(unit);
        }
        if (axis.bslf())
        {
            // The automatic upper bound is the period start of the latest serial, plus maxExtent
            // converted from days into the bskk unit. The lower bound uses the earliest serial
            // minus minExtent.
            double maxOffset = AxisPainter.AddDateInterval(AxisScale.cDays, axis.bskk(), (int) maxExtent, 0, chart.IsEnabledFlag());
            axis.bsjv(AxisPainter.TruncateToPeriodStart(axis.bskk(), (int) sortedSerials[sortedSerials.Count - 1], chart.IsEnabledFlag()) + maxOffset);
        }
        if (axis.bslg())
        {
            double minOffset = AxisPainter.AddDateInterval(AxisScale.cDays, axis.bskk(), (int) minExtent, 0, chart.IsEnabledFlag());
            axis.bsjz(AxisPainter.TruncateToPeriodStart(axis.bskk(), (int) sortedSerials[0], chart.IsEnabledFlag()) - minOffset);
        }
        LayoutLabels(context, axis, bounds, chartType, layoutFlag, useIndexLabels);
        int firstSerial = (int) axis.bsla();
        int lastSerial = (int) axis.bskw();
        // For month or year units both ends are moved to their period starts before stepping.
        if (axis.bskk() != AxisScale.cDays)
        {
            firstSerial = AxisPainter.TruncateToPeriodStart(axis.bskk(), firstSerial, chart.IsEnabledFlag());
            lastSerial = AxisPainter.TruncateToPeriodStart(axis.bskk(), lastSerial, chart.IsEnabledFlag());
        }
        if (!isReversed)
        {
            int current = firstSerial;
            tickValues.Clear();
            tickValues.Add(firstSerial);
            current = AxisPainter.AddDateInterval(axis.bskk(), axis.bskv(), (int) axis.bsku(), current, chart.IsEnabledFlag());
            // When one bsku step from the start equals 60 and the stepped value came out 61, 60 is
            // used instead. The same rule is applied inside the loop.
            if (((firstSerial + axis.bsku()) == 60.0) && (current == 61))
            {
                current = 60;
            }
            while (current <= lastSerial)
            {
                tickValues.Add(current);
                int previous = current;
                current = AxisPainter.AddDateInterval(axis.bskk(), axis.bskv(), (int) axis.bsku(), current, chart.IsEnabledFlag());
                if (((previous + axis.bsku()) == 60.0) && (current == 61))
                {
                    current = 60;
                }
            }
            // If only the first tick fit and bski is not set, one more tick is added and the upper
            // bound is moved to it. For days this happens only when that tick is the day after the
            // last serial. Example: a single serial 45000 with step 1 adds 45001.
            if ((tickValues.Count == 1) && !axis.bski())
            {
                if ((axis.bskk() != AxisScale.cDays) || ((axis.bskk() == AxisScale.cDays) && (current == (((int) sortedSerials[sortedSerials.Count - 1]) + 1))))
                {
                    tickValues.Add(current);
                    double endOffset = AxisPainter.AddDateInterval(AxisScale.cDays, axis.bskk(), (int) maxExtent, 0, chart.IsEnabledFlag());
                    axis.bsjv(AxisPainter.TruncateToPeriodStart(axis.bskk(), (int) tickValues[tickValues.Count - 1], chart.IsEnabledFlag()) + endOffset);
                }
            }
        }
    }

    /// <summary>
    /// Takes the serials in ascending order and returns days for a single serial. Any consecutive
    /// gap under 28 days sets days, and nothing later changes that. A gap under one year turns
    /// years into months. An empty list, or gaps all of a year or more, gives years.
    /// </summary>
    private static AxisScale GetDateUnit(IList serialNumbers, bool flag)
    {
        if (serialNumbers.Count == 1)
        {
            return AxisScale.cDays;
        }
        AxisScale unit = AxisScale.cYears;
        int monthDays = 28;
        for (int i = 0; i < (serialNumbers.Count - 1); i++)
        {
            DateTime time = AxisPainter.ToDateTime((double) ((int) serialNumbers[i]), flag);
            DateTime nextTime = AxisPainter.ToDateTime((double) ((int) serialNumbers[i + 1]), flag);
            // Example, in a non-leap year: Jan 1 → Feb 1 is over 28 days but under a year, so
            // months. Feb 1 + 28 days equals Mar 1 and is not later, so months stays.
            if (time.AddDays((double) monthDays) > nextTime)
            {
                unit = AxisScale.cDays;
            }
            else if ((time.AddYears(1) > nextTime) && (unit == AxisScale.cYears))
            {
                unit = AxisScale.cMonths;
            }
        }
        return unit;
    }

    [BoolFlag(true)]
    internal static bool TryConvertToInt(object value, bool flag, out int result)
    {
        // On failure the result reports where conversion stopped: -10000 for null, 2147483647 or
        // -2147483648 for doubles out of range, and a non-positive serial for dates.
        result = -10000;
        if (value == null)
        {
            return false;
        }
        switch (Type.GetTypeCode(value.GetType()))
        {
            case TypeCode.Boolean:
            case TypeCode.Int32:
                // Convert.ToInt32 maps true to 1 and false to 0.
                result = Convert.ToInt32(value);
                return true;

            case TypeCode.Double:
                if (Convert.ToDouble(value) <= 2147483647)
                {
                    if (Convert.ToDouble(value) < -2147483648)
                    {
                        result = -2147483648;
                        return false;
                    }
                    // Convert.ToInt32 on a double rounds to the nearest integer, with halves going
                    // to the even one, so 2.5 gives 2 and 3.5 gives 4.
                    result = Convert.ToInt32(value);
                    return true;
                }
                result = 0x7fffffff;
                return false;

            case TypeCode.DateTime:
                // A date succeeds only when its serial from AxisPainter.ToSerialNumber is
                // positive.
                return ((result = AxisPainter.ToSerialNumber((DateTime) value, flag)) > 0);

            case TypeCode.String:
                return DrawingUtils.TryParseInteger(value, ref result);
        }
        return DrawingUtils.TryParseInteger(value, ref result);
    }

    /// <summary>
    /// Throws a chart CellsException for bad date-axis settings. The bounds checks apply only to
    /// bounds whose automatic flag is off. Units are compared by their enum values. The last check
    /// compares one major step with one minor step.
    /// </summary>
    private static void ValidateAxisScale(ChartAxisScale axis)
    {
        if (!axis.bslg())
        {
            // A manual lower bound must not be negative. When the upper bound is manual too, the
            // lower bound must not exceed it.
            if (axis.bsla() < 0.0)
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301182714));
            }
            if (!axis.bslf() && (axis.bsla() > axis.bskw()))
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301182638));
            }
        }
        if (!axis.bslf() && (axis.bskw() < 0.0))
        {
            throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181296));
        }
        // When a positive bsku comes with a bskv unit not below bskk, bska is cleared instead of
        // throwing. The bsky and bskz pair clears bskb the same way.
        if ((axis.bsku() > 0.0) && (axis.bskv() >= axis.bskk()))
        {
            axis.bska(false);
        }
        if ((axis.bsky() > 0.0) && (axis.bskz() >= axis.bskk()))
        {
            axis.bskb(false);
        }
        if (!axis.bslh())
        {
            // A manual step must be positive, and its unit may not be finer than the base unit.
            // Days under a months base, or days or months under a years base, throw.
            if (axis.bsku() <= 0.0)
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181213));
            }
            if ((axis.bskk() == AxisScale.cMonths) && (axis.bskv() == AxisScale.cDays))
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181401));
            }
            if (axis.bskk() == AxisScale.cYears)
            {
                if ((axis.bskv() == AxisScale.cDays) || (axis.bskv() == AxisScale.cMonths))
                {
                    throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181352));
                }
            }
        }
        if (!axis.bsli())
        {
            if (axis.bsky() <= 0.0)
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181048));
            }
            if ((axis.bskk() == AxisScale.cMonths) && (axis.bskz() == AxisScale.cDays))
            {
                throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301180980));
            }
            if (axis.bskk() == AxisScale.cYears)
            {
                if ((axis.bskz() == AxisScale.cDays) || (axis.bskz() == AxisScale.cMonths))
                {
                    throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181179));
                }
            }
        }
        // With both steps manual, the date reached from serial 1 by one bsku step in bskv units
        // must not be earlier than the date reached by one bsky step in bskz units. Otherwise the
        // call throws.
        if (!axis.bslh() && !axis.bsli() && (AxisPainter.AddDateInterval(axis.bskk(), axis.bskv(), (int) axis.bsku(), 1, axis.GetBaseObject().IsEnabledFlag()) < AxisPainter.AddDateInterval(axis.bskk(), axis.bskz(), (int) axis.bsky(), 1, axis.GetBaseObject().IsEnabledFlag())))
        {
            throw new CellsException(ExceptionType.Chart, StringTable.xjd(-301181771));
        }
    }
}
