/*
 * Works out the tick values of a chart value axis and writes the resulting bounds and units back
 * to the axis. GetYScales first repairs degenerate ranges. It then hands the range to
 * CalculateMaxMinValue and the GetYScale overloads, which fill `scales` from the largest value
 * down. Next it measures the tick labels against the axis length and keeps coarsening the step
 * while the labels would overcrowd. GetErrorValueAxis and CheckFixTypeAndValue supply
 * chart-type-tuned slack and extra overflow tests for that loop, and GetFixValue adds a zero
 * offset. The axis object is read and changed throughout, so its MaxValue, MinValue, MajorUnit and
 * MinorUnit end up matching the final ticks whenever at least two ticks result.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {

        /// <summary>
        /// Tick-count threshold shared by the bubble X-axis fit test and the scatter factor choice:
        /// above 10 ticks, those tests use their many-ticks settings.
        /// </summary>
        internal const int PlotBlank = 10;        

        /// <summary>
        /// Get Y Scale
        /// </summary>
        internal static void GetYScales(AbstractGraphics g, AxisRender2007 axis, double maxValue, double minValue, bool yValueIsNull, ArrayList scales, ChartTypeChart chartType, Rectangle rect, bool isDisplayAxisSameAsBar, SeriesCollectionRender2007 nSeries)
        {
            // The first series decides the chart-type rules below (stacked area, column
            // resemblance, axis group), and its type and points are read with no null check.
            SeriesRender2007 firstSeries = nSeries.GetInternalSeries(0);
            // Working copy of the plot area. DiffHeight is removed only when the height exceeds
            // it, so the trimmed height stays above zero.
            Rectangle plotRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
            if (plotRect.Height > axis.Chart.DiffHeight)
            {
                plotRect.Height -= axis.Chart.DiffHeight;
            }
            // Logarithmic axes take a separate path, and none of the tick fitting below applies to
            // them.
            if (axis.IsLogarithmic)
            {
                GetYScalesForLog(g, axis, maxValue, minValue, scales, chartType, plotRect, isDisplayAxisSameAsBar, firstSeries);
            }
            else
            {
                // originalMax and originalMin keep the data range from before any repair. They
                // feed the ratio tests, the minimum tick count and GetYScale, and
                // CalculateMaxMinValue may update them by ref.
                double originalMax = maxValue;
                double originalMin = minValue;
                ChartRender2007 chart = axis.Chart;
                bool isPercent = axis.IsPercent;
                bool isEmptyRange = false;

                // All-zero data gets an axis of 0..1. It gets 0..1.2, flagged as isEmptyRange,
                // when the y values are null, the first series is not stacked area and the axis is
                // not percent. isEmptyRange later makes the fitting loop round the top up to a
                // whole step.
                if (maxValue == minValue && maxValue == 0d)
                {
                    double defaultMax = 1.2;
                    isEmptyRange = true;
                    if (!yValueIsNull || IsStackedAreaChart(firstSeries.Type))
                    {
                        defaultMax = 1d;
                        isEmptyRange = false;
                    }
                    if (isPercent)
                    {
                        defaultMax = 1d;
                        isEmptyRange = false;
                    }
                    axis.MaxValue = defaultMax;
                    maxValue = defaultMax;
                    originalMax = defaultMax;
                    axis.MinValue = 0d;
                }
                else if (maxValue <= minValue)
                {
                    if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                    {
                        double unit;
                        if (axis.IsAutoMajorUnit)
                        {
                            double unusedScale;
                            GetYScale(maxValue, out unit, out unusedScale);
                        }
                        else
                        {
                            unit = axis.MajorUnit;
                        }
                        // Tests the configured axis.MaxValue, not maxValue; any positive
                        // configured maximum puts the minimum at 0.
                        if (axis.MaxValue > 0d)
                        {
                            minValue = 0d;
                        }
                        else if (unit == 0d)
                        {
                            minValue = -1d;
                        }
                        else
                        {
                            minValue = maxValue - Math.Abs(unit) * 10d;
                        }
                    }
                    else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                    {
                        // Mirror case with a fixed minimum and an automatic maximum. A negative
                        // configured minimum gives a maximum of 0. Otherwise the maximum goes ten
                        // units up, capped at one unit above maxValue when the bounds are equal.
                        // Example: min = max = 20 with unit 5 gives 70, capped to 25.
                        double unit;
                        if (axis.IsAutoMajorUnit)
                        {
                            double unusedScale;
                            GetYScale(minValue, out unit, out unusedScale);
                        }
                        else
                        {
                            unit = axis.MajorUnit;
                        }
                        if (axis.MinValue < 0d)
                        {
                            maxValue = 0d;
                        }
                        else if (unit == 0d)
                        {
                            maxValue = 1d;
                        }
                        else
                        {
                            double newMax = minValue + Math.Abs(unit) * 10d;
                            if (newMax > maxValue + unit && maxValue >= minValue)
                            {
                                newMax = maxValue + unit;
                            }
                            maxValue = newMax;
                        }
                    }
                    else if (!axis.IsAutoMaximum && !axis.IsAutoMinimum)
                    {
                        // Both bounds are fixed and equal, so the maximum becomes twice the
                        // minimum. For example, 3 and 3 become 3..6; with 0 the bounds stay equal.
                        if (axis.MaxValue == axis.MinValue)
                        {
                            axis.MaxValue = maxValue = minValue * 2d;
                        }
                    }
                }

                // Snapshots of the auto flags, passed on to every scale builder call below.
                bool isAutoMaximum = axis.IsAutoMaximum;
                bool isAutoMinimum = axis.IsAutoMinimum;
                double step = 0d;
                int direction = 1;
                // On a percent axis, an automatic bound that is already exactly 1 or -1 is pinned
                // on the axis.
                if (isPercent)
                {
                    if (maxValue == 1d && axis.IsAutoMaximum)
                    {
                        axis.MaxValue = 1d;
                    }
                    if (minValue == -1d && axis.IsAutoMinimum)
                    {
                        axis.MinValue = -1d;
                    }
                }

                Rectangle drawRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
                // Radar plots are measured on a square drawing rectangle, so label space is
                // computed from the squared size.
                bool isRadar = chartType == ChartTypeChart.Radar
                    || chartType == ChartTypeChart.RadarFilled
                    || chartType == ChartTypeChart.RadarWithDataMarkers;
                if (isRadar)
                {
                    UtilDrawing.ToSquare(ref drawRect);
                }

                bool isColumnLineOnly = false;
                // Flags charts on the primary axis made only of columns and lines, with more than
                // one series, a visible secondary value axis and data spanning more than a factor
                // of ten. Example: max 500 and min 20 give a ratio of 25; with min 0 the ratio is
                // simply the max.
                if (axis.IsAutoMajorUnit && axis.IsAutoMinimum)
                {
                    double ratio = minValue == 0d ? maxValue : maxValue / minValue;
                    if (firstSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis && nSeries.Count > 1 && chart.Value2Axis.IsVisible && ratio > 10d)
                    {
                        isColumnLineOnly = true;
                        // A single series of any other type clears the flag.
                        foreach (SeriesRender series in firstSeries.NSeries)
                        {
                            if (series.Type != ChartTypeChart.Column && series.Type != ChartTypeChart.Line)
                            {
                                isColumnLineOnly = false;
                                break;
                            }
                        }
                    }
                }

                double maxScale = 0d;
                double minScale = 0d;
                // Fills maxScale, minScale, step and direction, and may adjust the min/max values
                // passed by ref; everything after works on these.
                CalculateMaxMinValue(ref maxScale, ref minScale, ref minValue, ref maxValue, ref step, ref direction, axis, isDisplayAxisSameAsBar, ref originalMax, ref originalMin, isAutoMaximum, isAutoMinimum, firstSeries, drawRect, isColumnLineOnly);

                // With a fixed minor unit, a smaller fixed major unit pulls the minor unit down to
                // it. Otherwise the step is raised so ticks are never closer than the minor unit.
                if (!axis.IsAutoMinorUnit)
                {
                    if (!axis.IsAutoMajorUnit && axis.MajorUnit < axis.MinorUnit)
                    {
                        axis.MinorUnit = axis.MajorUnit;
                    }
                    else if (step < axis.MinorUnit)
                    {
                        step = axis.MinorUnit;
                    }
                }

                // First build of the tick list, with the largest value at index 0 and the smallest
                // last.
                GetYScale(axis, direction, step, minScale, maxScale, scales, originalMax, originalMin, isAutoMaximum, isAutoMinimum, isPercent);

                // The label extent, compared below against the axis length in the same drawing
                // units.
                int tickLabelsLength = GetTickLabelsLength(g, axis, isDisplayAxisSameAsBar, firstSeries, drawRect);
                int plotAreaLength = 0;
                int crossLength = 0;
                // plotAreaLength is the extent along this axis and crossLength the extent across
                // it; isDisplayAxisSameAsBar selects the width as the length along. 3D charts use
                // the wall size instead of drawRect.
                if (axis.Chart.Is3DChart())
                {
                    if (isDisplayAxisSameAsBar)
                    {
                        plotAreaLength = (int)axis.Chart.WallsInternal.Width;
                        crossLength = (int)axis.Chart.WallsInternal.Height;
                    }
                    else
                    {
                        plotAreaLength = (int)axis.Chart.WallsInternal.Height;
                        crossLength = (int)axis.Chart.WallsInternal.Width;
                    }
                }
                else
                {
                    if (isDisplayAxisSameAsBar)
                    {
                        plotAreaLength = drawRect.Width;
                        crossLength = drawRect.Height;
                    }
                    else
                    {
                        plotAreaLength = drawRect.Height;
                        crossLength = drawRect.Width;
                    }
                }

                float bigAxisStep = 1f;
                // The value passed is originalMax/originalMin, or originalMax when the minimum is
                // zero. errorValue is a per-tick slack, and errorLength (ticks × errorValue) is
                // subtracted from the label length in the fit test. Example: Column at length 200
                // gives 290/200 = 1.45; 6 ticks give an errorLength of 8.
                float errorValue = GetErrorValueAxis(plotAreaLength, chartType, originalMin == 0d ? (float)originalMax : (float)(originalMax / originalMin), crossLength, ref bigAxisStep);
                int errorLength = (int)(scales.Count * errorValue);

                // Runs a duplicate-label check for column-like charts with more than three ticks,
                // a top tick reaching the data maximum and an axis longer than 80% of the chart
                // height. Adjacent ticks that format to the same text show the step is too fine
                // for the number format.
                if (scales.Count > 3 && firstSeries.ResembleType == ChartTypeChart.Column && maxScale >= originalMax && plotAreaLength > chart.Position.Height * 0.8)
                {
                    double majorUnit = axis.IsAutoMajorUnit ? step : axis.MajorUnit;
                    majorUnit = axis.IsLogarithmic ? axis.GetLogValue(majorUnit) : majorUnit;
                    double previous = (double)scales[0];
                    int sameLabelCount = 0;
                    for (int index = 1; index < scales.Count; index++)
                    {
                        double current = (double)scales[index];
                        double previousValue = axis.IsLogarithmic ? axis.GetPowerValue(previous) : previous;
                        double currentValue = axis.IsLogarithmic ? axis.GetPowerValue(current) : current;
                        if (!axis.TickLabelsInternal.LinkedSource && firstSeries.PointsInternal.getInternalChartPoint(0) != null)
                        {
                            if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
                            {
                                // Decimal count for rounding: the unit's GetDecuple value is
                                // clamped between those of the first and last ticks, and rounding
                                // is skipped at 15 or more.
                                int firstDecuple = UtilDrawing.GetDecuple((double)scales[0]);
                                int lastDecuple = UtilDrawing.GetDecuple((double)scales[scales.Count - 1]);
                                int decimals = UtilDrawing.GetDecuple(majorUnit);
                                decimals = Math.Max(Math.Min(decimals, firstDecuple), lastDecuple);
                                if (decimals < 15)
                                {
                                    previousValue = UtilDrawing.MathRound(previousValue, decimals);
                                    currentValue = UtilDrawing.MathRound(currentValue, decimals);
                                }
                            }
                            // Labels are compared as formatted text, after the optional rounding
                            // above.
                            string previousLabel = AxisHelperChart2007.FormatScale(axis, previousValue);
                            string currentLabel = AxisHelperChart2007.FormatScale(axis, currentValue);
                            if (previousLabel == currentLabel)
                            {
                                sameLabelCount++;
                            }
                            // previous moves on only when a comparison ran, so with linked labels
                            // or no first point nothing is counted.
                            previous = current;
                        }
                    }
                    // If at least half the ticks repeat (integer half, e.g. 3 of 7), the label
                    // length grows by 25% and the slack is dropped, pushing the loop below toward
                    // a coarser step.
                    if (sameLabelCount >= scales.Count / 2)
                    {
                        tickLabelsLength = (int)(tickLabelsLength * 1.25);
                        errorLength = 0;
                    }
                }

                // Values from the previous round, used to detect a loop that stops making
                // progress.
                double lastStep = step;
                int lastScaleCount = scales.Count;
                int lastTickLabelsLength = tickLabelsLength;
                // Column charts may shrink to two ticks when the step is under twice the data
                // range or the minimum is fixed; other charts keep at least three.
                int minScaleCount = chartType == ChartTypeChart.Column && (step < 2d * (originalMax - originalMin) || !isAutoMinimum) ? 2 : 3;

                // Coarsens an automatic step while more than minScaleCount ticks remain and the
                // labels overflow. Normally that means label length × bigAxisStep − errorLength
                // exceeds the axis length. A bubble X axis needs more than 10 ticks and 4 × label
                // length above the axis length. The chart-specific check can also trigger a round.
                // Example: labels 300, slack 8 and axis 200 give 292 > 200, so another round runs.
                while (axis.IsAutoMajorUnit && scales.Count > minScaleCount
                    && ((!(IsBubble(chartType) && axis.IsX) && tickLabelsLength * bigAxisStep - errorLength > plotAreaLength - GetFixValue(tickLabelsLength) && plotAreaLength != 0)
                        || (IsBubble(chartType) && axis.IsX && scales.Count > PlotBlank && tickLabelsLength * 4f > plotAreaLength && plotAreaLength != 0)
                        || CheckFixTypeAndValue(chartType, axis, scales, tickLabelsLength, plotAreaLength, firstSeries, step)))
                {
                    double unusedScale;
                    // Next candidate step: the unit GetYScale returns for the current step, times
                    // ten.
                    GetYScale(step, out step, out unusedScale);
                    step *= 10d;
                    // Extracts one digit of the new step. A 5, on a column chart with 4 to 8 ticks
                    // whose labels exceed the axis length by more than a third of it, sets
                    // isHalfStep, which the builder receives by ref.
                    double leadingDigit = step / Math.Pow(10d, UtilDrawing.GetSciencePower(step) - 1) % 10d;
                    bool isHalfStep = leadingDigit == 5d && scales.Count > 3 && scales.Count < 9 && chartType == ChartTypeChart.Column && tickLabelsLength - plotAreaLength > plotAreaLength / 3f;
                    // For the zero-data 0..1.2 axis, the top is raised to a whole number of steps.
                    // Example: step 0.5 leaves a remainder of 0.2, so the maximum becomes 1.5 and
                    // is written to the axis.
                    if (isEmptyRange)
                    {
                        double remainder = maxScale - minScale;
                        while (remainder > step)
                        {
                            remainder -= step;
                        }
                        if (remainder != 0d && remainder < step)
                        {
                            maxScale += step - remainder;
                            axis.MaxValue = maxScale;
                        }
                    }
                    // Rebuilds the ticks; the returned step may differ from the one passed in and
                    // replaces it.
                    step = GetYScale(axis, direction, step, minScale, maxScale, scales, originalMax, originalMin, isAutoMaximum, isAutoMinimum, isPercent, ref isHalfStep, minScaleCount);
                    minScaleCount = chartType == ChartTypeChart.Column && ((!isHalfStep && step < 2d * (originalMax - originalMin)) || !isAutoMinimum) ? 2 : 3;
                    tickLabelsLength = GetTickLabelsLength(g, axis, isDisplayAxisSameAsBar, firstSeries, drawRect);
                    // Bounds for the next round are read back from axis.Scales, with the first
                    // entry as the maximum and the last as the minimum.
                    minScale = (double)axis.Scales[axis.Scales.Count - 1];
                    maxScale = (double)axis.Scales[0];
                    errorLength = (int)(scales.Count * errorValue);
                    // If the step, tick count or label length did not change, a changed step is
                    // rolled back and the ticks rebuilt with it. The loop then ends if the minimum
                    // tick count is reached or both step and count repeat.
                    if (lastStep == step || lastScaleCount == scales.Count || lastTickLabelsLength == tickLabelsLength)
                    {
                        if (step != lastStep)
                        {
                            step = lastStep;
                            GetYScale(axis, direction, step, minScale, maxScale, scales, originalMax, originalMin, isAutoMaximum, isAutoMinimum, isPercent);
                            minScaleCount = chartType == ChartTypeChart.Column && ((!isHalfStep && step < 2d * (originalMax - originalMin)) || !isAutoMinimum) ? 2 : 3;
                        }
                        if (scales.Count <= minScaleCount || (lastStep == step && lastScaleCount == scales.Count))
                        {
                            break;
                        }
                    }
                    lastStep = step;
                    lastScaleCount = scales.Count;
                    lastTickLabelsLength = tickLabelsLength;
                }

                // Fewer than two ticks leave the axis settings untouched. Otherwise the outer
                // ticks become the bounds, an automatic major unit takes the final step, and an
                // automatic minor unit is a fifth of the major (20 gives 4).
                if (scales.Count >= 2)
                {
                    axis.MaxValue = (double)scales[0];
                    axis.MinValue = (double)scales[scales.Count - 1];
                    if (axis.IsAutoMajorUnit)
                    {
                        axis.MajorUnit = step;
                    }
                    if (axis.IsAutoMinorUnit)
                    {
                        axis.MinorUnit = axis.MajorUnit / 5d;
                    }
                }
            }
        }

        /// <summary>
        /// Extra overflow test for scatter and bubble axes; every other chart type returns false.
        /// The label length is scaled by a factor and compared with the axis length. Only steps
        /// under 20 with more than 7 ticks (8 for a bubble Y axis) qualify.
        /// </summary>
        private static bool CheckFixTypeAndValue(ChartTypeChart chartType, AxisRender2007 axis, ArrayList scales, int allTickLabelLength, int plotAreaLength, SeriesRender2007 firstSeries, double _step)
        {
            bool needFix = false;
            float factor = 1f;
            ChartPointRender2007 firstPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            switch (chartType)
            {
                // Scatter factor is 1.9 above 10 ticks, 2 above 8, and 2.1 otherwise. Only the X
                // axis is tested, with 0.8 taken off when its values or format are dates. Example:
                // 9 ticks, labels 120 and axis 200 give 240 > 200, so a fix is needed when the
                // step is under 20.
                case ChartTypeChart.Scatter:
                    if (scales.Count > PlotBlank)
                    {
                        factor = 1.9f;
                    }
                    else if (scales.Count > 8)
                    {
                        factor = 2f;
                    }
                    else
                    {
                        factor = 2.1f;
                    }
                    if (axis.IsX)
                    {
                        if ((firstPoint != null && firstPoint.XValueType == CellValueTypeChart.IsDateTime)
                            || axis.Chart.FormatRelInfo.GetFormatter(axis.TickLabelsInternal.Format, false).NumberPatternType == NumberPatternType.DateTime)
                        {
                            factor -= 0.8f;
                        }
                        if (scales.Count > 7 && allTickLabelLength * factor > plotAreaLength && plotAreaLength != 0 && _step < 20d)
                        {
                            needFix = true;
                        }
                    }
                    break;
                // Bubble: the X axis uses factor 1.6 and counts only when shorter than 245; the Y
                // axis uses 1.2 and counts only when shorter than 155. Both checks run if the axis
                // reports both, and either can set the result.
                case ChartTypeChart.Bubble:
                    if (axis.IsX)
                    {
                        if (scales.Count > 7)
                        {
                            factor = 1.6f;
                        }
                        if (scales.Count > 7 && allTickLabelLength * factor > plotAreaLength && plotAreaLength != 0 && _step < 20d && plotAreaLength < 245)
                        {
                            needFix = true;
                        }
                    }
                    if (axis.IsY)
                    {
                        if (scales.Count > 8)
                        {
                            factor = 1.2f;
                        }
                        if (scales.Count > 8 && allTickLabelLength * factor > plotAreaLength && plotAreaLength != 0 && _step < 20d && plotAreaLength < 155)
                        {
                            needFix = true;
                        }
                    }
                    break;
            }
            return needFix;
        }

        /// <summary>
        /// Offset subtracted from the axis length in the fit test; it is always zero, so the
        /// comparison uses the full length.
        /// </summary>
        private static float GetFixValue(int _allTickLabelLength)
        {
            float fixValue = 0f;
            return fixValue;
        }

        /// <summary>
        /// Per-tick slack for the fit test: a factor banded by chart type and length, divided by
        /// the axis length and clamped to -0.8..4.5. _bigAxisStep is written only in a few bands
        /// and otherwise keeps the caller's value. Example: Bar at length 150 gives 290/150 ≈ 1.93.
        /// </summary>
        private static float GetErrorValueAxis(int _areaLength, ChartTypeChart _chartType, float _valueAxis, int _width, ref float _bigAxisStep)
        {
            float minError = -0.8f;
            float maxError = 4.5f;
            float factor = 290f;
            switch (_chartType)
            {
                // 3D area and column types use 140 up to length 60, 170 up to 80, 140 up to 100,
                // then 220; clustered 3D columns also scale the label length by 1.2 there.
                case ChartTypeChart.Area3D:
                case ChartTypeChart.Area3D100PercentStacked:
                case ChartTypeChart.Column3DClustered:
                case ChartTypeChart.Column3DStacked:
                case ChartTypeChart.Column3D100PercentStacked:
                    if (_areaLength <= 60)
                    {
                        factor = 140f;
                    }
                    else if (_areaLength > 60 && _areaLength <= 80)
                    {
                        factor = 170f;
                    }
                    else if (_areaLength > 80 && _areaLength <= 100)
                    {
                        factor = 140f;
                    }
                    else if (_areaLength > 100)
                    {
                        factor = 220f;
                        if (ChartTypeChart.Column3DClustered == _chartType)
                        {
                            _bigAxisStep = 1.2f;
                        }
                    }
                    break;
                case ChartTypeChart.ParetoLine:
                    factor = 175f;
                    _bigAxisStep = 1.027f;
                    break;
                case ChartTypeChart.Bubble:
                    factor = 145f;
                    break;
                case ChartTypeChart.Cylinder:
                    factor = 135f;
                    break;
                case ChartTypeChart.Scatter:
                    // Scatter uses 170 up to length 120 and 200 above that.
                    if (_areaLength <= 120)
                    {
                        factor = 170f;
                    }
                    else if (_areaLength > 120 && _areaLength <= 150)
                    {
                        factor = 200f;
                    }
                    else
                    {
                        factor = 200f;
                    }
                    break;
                // Stacked columns use 90 up to length 100, 120 up to 150, and 150 above. Lengths
                // strictly between 118 and 122 also set a 0.84 label multiplier.
                case ChartTypeChart.ColumnStacked:
                    if (_areaLength <= 100)
                    {
                        factor = 90f;
                    }
                    else if (_areaLength > 100 && _areaLength <= 150)
                    {
                        factor = 120f;
                        if (_areaLength > 118 && _areaLength < 122)
                        {
                            _bigAxisStep = 0.84f;
                        }
                    }
                    else
                    {
                        factor = 150f;
                    }
                    break;
                // Plain columns scale the factor by the max/min ratio in some bands, so slack
                // grows with data spread; a negative ratio makes the factor negative and the
                // result clamps at -0.8. Example: length 70 with ratio 2 gives 120/70 ≈ 1.71, and
                // a width under 222 adds a 1.46 label multiplier.
                case ChartTypeChart.Column:
                    if (_areaLength < 40)
                    {
                        factor = 50f;
                    }
                    else if (_areaLength <= 45)
                    {
                        factor = 90f;
                    }
                    else if (_areaLength > 45 && _areaLength <= 55)
                    {
                        factor = 108f;
                    }
                    else if (_areaLength > 55 && _areaLength <= 65)
                    {
                        factor = 145f;
                    }
                    else if (_areaLength > 65 && _areaLength <= 81)
                    {
                        factor = 60f * _valueAxis;
                        if (_width < 222)
                        {
                            _bigAxisStep = 1.46f;
                        }
                    }
                    else if (_areaLength > 81 && _areaLength <= 87)
                    {
                        factor = 60f * _valueAxis;
                    }
                    else if (_areaLength > 87 && _areaLength <= 90)
                    {
                        factor = 135f;
                    }
                    else if (_areaLength > 90 && _areaLength <= 104)
                    {
                        factor = 115f * _valueAxis;
                    }
                    else if (_areaLength > 104 && _areaLength <= 110)
                    {
                        factor = 150f;
                    }
                    else if (_areaLength > 110 && _areaLength <= 130)
                    {
                        factor = 180f;
                        if (_valueAxis > 500f)
                        {
                            factor = 120f;
                        }
                    }
                    else if (_areaLength > 130 && _areaLength <= 147)
                    {
                        factor = 130f;
                    }
                    else if (_areaLength > 147 && _areaLength <= 160)
                    {
                        factor = 200f;
                    }
                    else if (_areaLength > 160)
                    {
                        factor = 290f;
                        if (_areaLength > 282)
                        {
                            factor = 600f;
                        }
                    }
                    break;
                // Bar uses the same bands as the default case, plus a 0.85 label multiplier above
                // length 455.
                case ChartTypeChart.Bar:
                    if (_areaLength <= 81)
                    {
                        factor = 90f;
                    }
                    else if (_areaLength > 81 && _areaLength <= 84)
                    {
                        factor = 120f;
                    }
                    else if (_areaLength > 84 && _areaLength <= 90)
                    {
                        factor = 140f;
                    }
                    else if (_areaLength > 90 && _areaLength <= 100)
                    {
                        factor = 320f;
                    }
                    else if (_areaLength > 100 && _areaLength <= 120)
                    {
                        factor = 180f;
                    }
                    else if (_areaLength > 120 && _areaLength <= 125)
                    {
                        factor = 125f;
                    }
                    else if (_areaLength > 125 && _areaLength <= 157)
                    {
                        factor = 290f;
                    }
                    else if (_areaLength > 157 && _areaLength <= 160)
                    {
                        factor = 160f;
                    }
                    else if (_areaLength > 160)
                    {
                        factor = 290f;
                        if (_areaLength > 455)
                        {
                            _bigAxisStep = 0.85f;
                        }
                    }
                    break;
                default:
                    if (_areaLength <= 81)
                    {
                        factor = 90f;
                    }
                    else if (_areaLength > 81 && _areaLength <= 84)
                    {
                        factor = 120f;
                    }
                    else if (_areaLength > 84 && _areaLength <= 90)
                    {
                        factor = 140f;
                    }
                    else if (_areaLength > 90 && _areaLength <= 100)
                    {
                        factor = 320f;
                    }
                    else if (_areaLength > 100 && _areaLength <= 120)
                    {
                        factor = 180f;
                    }
                    else if (_areaLength > 120 && _areaLength <= 125)
                    {
                        factor = 125f;
                    }
                    else if (_areaLength > 125 && _areaLength <= 157)
                    {
                        factor = 290f;
                    }
                    else if (_areaLength > 157 && _areaLength <= 160)
                    {
                        factor = 160f;
                    }
                    else if (_areaLength > 160)
                    {
                        factor = 290f;
                    }
                    break;
            }
            // Example: Cylinder at length 30 gives 135/30 = 4.5, exactly the upper clamp, so
            // shorter axes are capped at that value.
            float errorValue = 1f / _areaLength * factor;
            if (errorValue < minError)
            {
                errorValue = minError;
            }
            if (errorValue > maxError)
            {
                errorValue = maxError;
            }
            return errorValue;
        }

        /// <summary>
        /// Returns false only when minScale is at most 50 and minScale/minValue exceeds 1.08. For
        /// example, 10 over 9 gives 1.11, so false; any minScale above 50 gives true.
        /// </summary>
        private static bool NeedAddStep(double minValue, double minScale)
        {
            bool res = true;
            if (minScale > 50)
                return res;
            double temp = minScale / minValue;
            if (temp > 1.08)
            {
                res = false;
            }


            return res;
        }
    }
}
