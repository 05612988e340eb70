/*
 * Computes the value ranges and tick scales of the value axes for 2003-style chart rendering.
 * GetMinMaxValuesInList splits a series list into groups with SeperateSeries and asks
 * GetOneListMinMaxValue for each group's bounds, treating stacked, percent and plain series
 * differently; GetSameMinMaxValues merges two such lists and lets fixed axis bounds override them.
 * GetYScales turns a minimum and maximum into a step and anchor direction through
 * CalculateMaxMinValue, fills the scales list, and multiplies the step by ten while tick labels do
 * not fit. It then writes the final bounds and units back onto the axis. The axis object is
 * mutated at several points on this path, so later steps read values that earlier steps stored.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Drawing;


namespace Aspose.Cells.Rendering
{
    internal partial class Chart2DHelperChart2003
    {
        /// <summary>
        /// Multiplier used when a connected scatter minimum above 10 is rounded down to a multiple
        /// of ten, e.g. 43 becomes (int)(4.3) * 10 = 40.
        /// </summary>
        public const int PlotBlank = 10;

        /// <summary>
        /// Finds the value range of one group of series and returns true when the group is stacked
        /// or percent, or when at least one point was counted or had a Y error. The group is sorted
        /// in place first, and the type of the first series after sorting picks the mode. The list
        /// must not be empty, because list[0] is read without a check.
        /// </summary>
        private static bool GetOneListMinMaxValue(ArrayList list, out double minValue, out double maxValue, AxisRender2003 axis)
        {
            bool flag = false;
            SeriesComparerChart comparer = new SeriesComparerChart();

            // Sorting changes the order of the caller's list. The inner loops stop at the first
            // series that does not match the mode, so only the leading run of matching series
            // after sorting is summed.
            list.Sort(comparer);

            // These seeds matter: stacked column and percent modes only widen the range from here,
            // so in those modes zero stays inside the range unless a first-series value replaces a
            // seed.
            minValue = 0;
            maxValue = 0;
            SeriesRender2003 series = (SeriesRender2003)list[0];
            if (series.IsStatckedSeries)
            {
                flag = true;
                if (series.IsAreaStatckedSeries || series.IsLineStatckedSeries)
                {
                    // Stacked line and area series are drawn at their running totals, so every
                    // partial sum counts. Example: values 3, -5 and 4 in one category give partial
                    // sums 3, -2 and 2, which makes the minimum -2 and the maximum 3.
                    int maxCount = GetMaxPointsCount(list);

                    // Categories run up to the longest series; a series without a point at index j
                    // is skipped for that category and does not change the running sum.
                    for (int j = 0; j < maxCount; j++)
                    {
                        double pointValue = 0;

                        for (int i = 0; i < list.Count; i++)
                        {
                            SeriesRender2003 seriesI = (SeriesRender2003)list[i];
                            if (!seriesI.IsStatckedSeries)
                            {
                                break;
                            }
                            ChartPointRender2003 pointI = seriesI.PointsInternal.getInternalChartPoint(j);
                            if (pointI != null)
                            {
                                // On a logarithmic axis TempYValue is summed instead of YValue,
                                // and the finished bounds are converted by GetLogValue after all
                                // categories are done.
                                double tmpY = axis.IsLogarithmic ? pointI.TempYValue : pointI.YValue;

                                //100% stacked area 3d charts use the absolute value of the z axis, 100% stacked column 3d charts use the actual value of the z axis
                                if (series.Type == ChartTypeChart.Area3DStacked) tmpY = Math.Abs(tmpY);
                                pointValue += tmpY;

                                // Only the point of series 0 in category 0 seeds the bounds. If
                                // that point is missing, the bounds keep their seed of 0, so zero
                                // stays in the range.
                                if (i == 0 && j == 0)
                                {
                                    minValue = pointValue;
                                    maxValue = pointValue;

                                    continue;
                                }

                                if (pointValue < minValue) minValue = pointValue;
                                if (pointValue > maxValue) maxValue = pointValue;

                            }



                        }
                    }
                }
                else
                {
                    // Stacked column and bar series stack positive and negative values separately:
                    // the positive sum is the top of a category and the negative sum its bottom.
                    // The sign type decides which bound follows the first series' own values.
                    // Example with type 1 and two series whose categories hold (2, 3) and (5, 1):
                    // first-series values 2 and 5 give minimum 2, and the sums 5 and 6 give
                    // maximum 6.
                    int type = GetPointValueType(list, axis);

                    int maxCount = GetMaxPointsCount(list);
                    for (int j = 0; j < maxCount; j++)
                    {
                        double plusTopY = 0;
                        double minusBottomY = 0;
                        bool plusContained = false;
                        bool minusContained = false;
                        for (int i = 0; i < list.Count; i++)
                        {
                            SeriesRender2003 serie = (SeriesRender2003)list[i];
                            // Only stacked chart series should be processed
                            if (!serie.IsStatckedSeries)
                            {
                                break;
                            }

                            ChartPointRender2003 point = serie.PointsInternal.getInternalChartPoint(j);
                            if (point != null)
                            {
                                double value = axis.IsLogarithmic ? point.TempYValue : point.YValue;
                                // With type 3 (mixed signs or no nonzero values) neither bound is
                                // seeded here, so both start at zero and grow only from the sums
                                // below.
                                if (i == 0 && j == 0)
                                {
                                    if (type == 1)
                                    {
                                        minValue = value;
                                    }
                                    else if (type == 2)
                                    {
                                        maxValue = value;
                                    }
                                }
                                else if (i == 0)//Step between stock columns, columns large negative number overlapping a column of its appropriate position
                                {
                                    // Later categories of the first series can only widen the
                                    // bound that matches the sign type, lower for all-positive
                                    // data and upper for all-negative data.
                                    if (type == 1 && value < minValue)
                                    {
                                        minValue = value;
                                    }
                                    else if (type == 2 && value > maxValue)
                                    {
                                        maxValue = value;
                                    }
                                }



                                // A zero value joins neither sum and sets neither flag.
                                if (value < 0)
                                {
                                    minusContained = true;
                                    minusBottomY += value;
                                }
                                if (value > 0)
                                {
                                    plusContained = true;
                                    plusTopY += value;
                                }
                            }
                        }
                        // The flags keep an empty sum of 0 from pulling the bound to zero. In an
                        // all-positive group minusBottomY stays 0, which would otherwise replace a
                        // positive minimum taken from the first series.
                        if (minusContained && minusBottomY < minValue)
                        {
                            minValue = minusBottomY;
                        }
                        if (plusContained && plusTopY > maxValue)
                        {
                            maxValue = plusTopY;
                        }
                    }

                }
                // The log conversion runs once, on the finished bounds, and only in stacked mode;
                // the percent and plain modes never convert.
                if (axis.IsLogarithmic)
                {
                    maxValue = UtilDrawing.GetLogValue(maxValue);
                    minValue = UtilDrawing.GetLogValue(minValue);
                }
            }
            else if (series.IsPercentSeries)
            {
                // Percent bounds are whole percentages of the category's total absolute value.
                // Because minValue and maxValue start at 0 and only widen, zero always stays
                // inside the range.
                flag = true;
                if (series.IsAreaPercentSeries)
                {
                    // Percent area series follow the running total. topY is the highest running
                    // total and minusBottomY the lowest, both measured against a start of 0.
                    // Example: 30, -10 and 20 give running totals 30, 20 and 40 and an absolute
                    // total of 60, so the top is (int)66.7 = 66 and the bottom stays 0.
                    int maxCount = GetMaxPointsCount(list);
                    for (int j = 0; j < maxCount; j++)
                    {
                        double plusTopY = 0;
                        double totalPlusMinus = 0;
                        double minusBottomY = 0;
                        double topY = 0;
                        for (int i = 0; i < list.Count; i++)
                        {
                            SeriesRender2003 serie = (SeriesRender2003)list[i];
                            if (!serie.IsPercentSeries)
                            {
                                break;
                            }

                            ChartPointRender2003 point = serie.PointsInternal.getInternalChartPoint(j);
                            if (point != null)
                            {
                                double val = point.YValue;

                                //100%堆积3D面积图使用前值y轴的绝对值，而100%堆积3D柱状图使用前值y轴的实际值
                                if (series.Type == ChartTypeChart.Area3D100PercentStacked) val = Math.Abs(val);
                                plusTopY += val;
                                totalPlusMinus += Math.Abs(val);
                                if (plusTopY < minusBottomY)
                                {
                                    minusBottomY = plusTopY;
                                }
                                if (plusTopY > topY)
                                {
                                    topY = plusTopY;
                                }
                            }
                        }
                        // A category whose values are all zero or missing has a total of 0 and is
                        // skipped, which avoids a division by zero.
                        if (totalPlusMinus != 0)
                        {
                            // The int cast truncates toward zero, so -16.7 becomes -16 and 66.7
                            // becomes 66.
                            int percentage = (int)(100 * minusBottomY / totalPlusMinus);
                            if (percentage < minValue)
                            {
                                minValue = percentage;
                            }
                            percentage = (int)(100 * topY / totalPlusMinus);
                            if (percentage > maxValue)
                            {
                                maxValue = percentage;
                            }
                        }
                    }

                }
                else
                {
                    // Percent column and bar series sum positives and negatives apart and divide
                    // each by the total absolute value. Example: 30, -10 and 20 give a plus sum of
                    // 50 and a minus sum of -10 over 60, which yields 83 and -16.
                    int maxCount = GetMaxPointsCount(list);
                    for (int j = 0; j < maxCount; j++)
                    {
                        double totalPlusMinus = 0;
                        double plusTopY = 0;
                        double minusBottomY = 0;
                        for (int i = 0; i < list.Count; i++)
                        {
                            SeriesRender2003 serie = (SeriesRender2003)list[i];
                            if (!serie.IsPercentSeries)
                            {
                                break;
                            }

                            ChartPointRender2003 point = serie.PointsInternal.getInternalChartPoint(j);
                            if (point != null)
                            {
                                double value = point.YValue;
                                totalPlusMinus += Math.Abs(value);
                                if (value < 0)
                                {
                                    minusBottomY += value;
                                }
                                if (value > 0)
                                {
                                    plusTopY += value;
                                }
                            }
                        }
                        if (totalPlusMinus != 0)
                        {
                            if ((int)(100 * minusBottomY / totalPlusMinus) < minValue)
                            {
                                minValue = (int)(100 * minusBottomY / totalPlusMinus);
                            }
                            if ((int)(100 * plusTopY / totalPlusMinus) > maxValue)
                            {
                                maxValue = (int)(100 * plusTopY / totalPlusMinus);
                            }
                        }
                    }
                }
            }
            else
            {
                // Plain series take the range of the individual Y values across all series.
                // notFirst stays true until the first counted value seeds both bounds.
                bool notFirst = true;

                for (int i = 0; i < list.Count; i++)
                {
                    ChartPointCollectionRender2003 points = ((SeriesRender2003)list[i]).PointsInternal;
                    for (int j = 0; j < points.Count; j++)
                    {
                        // Points marked NotPlotted are ignored entirely and do not set the return
                        // flag.
                        if (points[j] != null && points[j].NotPlotted)
                        {
                            continue;
                        }
                        // A point with a Y error is left out of the range but still makes the
                        // method return true.
                        if (points[j] != null && points[j].IsYValueError)
                        {
                            flag = true;
                            continue;
                        }
                        // A missing point counts as zero, which pulls zero into the range.
                        double value = points[j] == null ? 0 : points[j].YValue;
                        if (notFirst)
                        {
                            minValue = value;
                            maxValue = value;

                            flag = true;
                            notFirst = false;
                            continue;
                        }
                        if (value < minValue)
                        {
                            minValue = value;
                        }
                        if (value > maxValue)
                        {
                            maxValue = value;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Classifies the sign of every point in every series of the list: 1 when there is at least
        /// one positive and no negative value, 2 when there is at least one negative and no
        /// positive value, and 3 when both signs appear or all values are zero or missing. On a
        /// logarithmic axis it reads TempYValue, as the stacked sums do.
        /// </summary>
        internal static int GetPointValueType(ArrayList list, AxisRender2003 axis)
        {
            bool plusContained = false;
            bool minusContained = false;
            for (int i = 0; i < list.Count; i++)
            {
                ChartPointCollectionRender2003 points = ((SeriesRender2003)list[i]).PointsInternal;
                for (int j = 0; j < points.Count; j++)
                {
                    ChartPointRender2003 point = points.getInternalChartPoint(j);
                    if (point == null)
                    {
                        continue;
                    }
                    double value = axis.IsLogarithmic ? point.TempYValue : point.YValue;
                    if (value > 0)
                    {
                        plusContained = true;
                    }
                    else if (value < 0)
                    {
                        minusContained = true;
                    }
                }
            }

            if (plusContained && !minusContained)
            {
                return 1;
            }
            else if (!plusContained && minusContained)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }

        /// <summary>
        /// Gets the minimum and maximum values in all series lists
        /// </summary>
        private static bool GetMinMaxXValues(IList list, out double minValue, out double maxValue, AxisRender2003 axis)
        {
            minValue = 0;
            maxValue = 0;

            bool notFirst = true;
            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2003 series = (SeriesRender2003)list[i];
                ChartPointCollectionRender2003 points = series.PointsInternal;
                double tmpMinValue = 0;
                double tmpMaxValue = 0;
                bool firstPoint = true;
                for (int j = 0; j < points.Count; j++)
                {
                    if (points[j] == null || points[j].XNotPlotted)
                    {
                        continue;
                    }
                    double value = points[j].XValue;
                    // The first point seeds the series bounds; the comparisons right after it
                    // change nothing for that point.
                    if (firstPoint)
                    {
                        tmpMinValue = value;
                        tmpMaxValue = value;
                        firstPoint = false;
                    }
                    if (value < tmpMinValue)
                    {
                        tmpMinValue = value;
                    }
                    if (value > tmpMaxValue)
                    {
                        tmpMaxValue = value;
                    }
                }

                double forward = 0;
                double backward = 0;
                // Hidden trendlines are skipped, and the largest extension among the visible ones
                // wins; the extensions are not added together.
                for (int k = 0; k < series.TrendlinesInternal.Count; k++)
                {
                    TrendlineRender2003 trendline = series.TrendlinesInternal.getInternalTrendline(k);
                    if (!trendline.BorderInternal.IsVisible)
                    {
                        continue;
                    }
                    if (trendline.Forward > forward)
                    {
                        forward = trendline.Forward;
                    }
                    if (trendline.Backward > backward)
                    {
                        backward = trendline.Backward;
                    }
                }
                tmpMinValue -= backward;
                tmpMaxValue += forward;

                // The first series seeds the overall bounds; later series can only widen them.
                if (notFirst)
                {
                    minValue = tmpMinValue;
                    maxValue = tmpMaxValue;

                    notFirst = false;
                }

                if (tmpMinValue < minValue)
                {
                    minValue = tmpMinValue;
                }
                if (tmpMaxValue > maxValue)
                {
                    maxValue = tmpMaxValue;
                }
            }

            // A fixed axis bound replaces the data bound, passed through GetLogValue on a
            // logarithmic axis; computed X bounds are used without that conversion.
            if (!axis.IsAutoMinimum)
            {
                minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            }
            if (!axis.IsAutoMaximum)
            {
                maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            }

            // Returns true only when every series reports PointsXValueIsNull, and also for an
            // empty list.
            return XValueIsNull(list);
        }

        /// <summary>
        /// If the two serieses are using the same value axis
        /// </summary>
        private static bool IsUsingSameValueAxis(ChartRender2003 c, IList primarySeries, IList secondarySeries)
        {
            if (!(secondarySeries.Count > 0 && primarySeries.Count > 0))
            {
                return false;
            }
            AxisRender2003 axis1 = c.ValueAxisInternal;
            AxisRender2003 axis2 = c.Value2AxisInternal;

            SeriesRender2003 series1 = (SeriesRender2003)primarySeries[0];
            SeriesRender2003 series2 = (SeriesRender2003)secondarySeries[0];
            if (series1.ResembleType == ChartTypeChart.Column || series1.ResembleType == ChartTypeChart.ColumnStacked || series1.ResembleType == ChartTypeChart.Column100PercentStacked || series1.ResembleType == ChartTypeChart.Scatter)
            {
                if (!(series2.ResembleType == ChartTypeChart.Column || series2.ResembleType == ChartTypeChart.ColumnStacked || series2.ResembleType == ChartTypeChart.Column100PercentStacked || series2.ResembleType == ChartTypeChart.Scatter))
                {
                    return false;
                }
            }
            else if (series1.ResembleType == ChartTypeChart.Bar || series1.ResembleType == ChartTypeChart.BarStacked || series1.ResembleType == ChartTypeChart.Bar100PercentStacked)
            {
                if (!(series2.ResembleType == ChartTypeChart.Bar || series2.ResembleType == ChartTypeChart.BarStacked || series2.ResembleType == ChartTypeChart.Bar100PercentStacked))
                {
                    return false;
                }
            }
            else if (series1.ResembleType == ChartTypeChart.Radar)
            {
                if (series2.ResembleType != ChartTypeChart.Radar) return false;
            }
            else
            {
                return false;
            }

            // 当主次坐标轴，只有一个Visible为True的时候，表明两个系列
            if (!axis1.IsVisible || !axis2.IsVisible)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the secondary value axis only when the primary one is hidden and the secondary
        /// one visible, and the primary axis in every other case. GetNotVisibleValueAxis is its
        /// exact complement, so together they always name two different axes.
        /// </summary>
        private static AxisRender2003 GetSameValueAxis(ChartRender2003 c)
        {
            AxisRender2003 axis1 = c.ValueAxisInternal;
            AxisRender2003 axis2 = c.Value2AxisInternal;

            if (!axis1.IsVisible && axis2.IsVisible)
            {
                return axis2;
            }
            else
            {
                return axis1;
            }
        }

        /// <summary>
        /// Counterpart of GetSameValueAxis: it returns the primary axis only when that axis is
        /// hidden and the secondary one is visible, and the secondary axis otherwise.
        /// </summary>
        private static AxisRender2003 GetNotVisibleValueAxis(ChartRender2003 c)
        {
            AxisRender2003 axis1 = c.ValueAxisInternal;
            AxisRender2003 axis2 = c.Value2AxisInternal;

            if (!axis1.IsVisible && axis2.IsVisible)
            {
                return axis1;
            }
            else
            {
                return axis2;
            }
        }

        /// <summary>
        /// Used for stacked column/bar/line/area and percent chart
        /// </summary>
        internal static bool GetSameMinMaxValues(IList primarySeries, IList secondarySeries, out double minValue, out double maxValue, AxisRender2003 axis)
        {
            double minValueBoth;
            double maxValueBoth;
            GetMinMaxValuesInList(primarySeries, out minValueBoth, out maxValueBoth, axis);
            double minValueAnother;
            double maxValueAnother;
            GetMinMaxValuesInList(secondarySeries, out minValueAnother, out maxValueAnother, axis);
            // Equal minimums fall through to the secondary value, which is the same number.
            if (minValueBoth < minValueAnother)
            {
                minValue = minValueBoth;
            }
            else
                minValue = minValueAnother;

            if (maxValueBoth < maxValueAnother)
            {
                maxValue = maxValueAnother;
            }
            else
            {
                maxValue = maxValueBoth;
            }

            if (!axis.IsAutoMinimum)
            {
                minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            }
            if (!axis.IsAutoMaximum)
            {
                maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            }
            return YValueIsNull(primarySeries) && YValueIsNull(secondarySeries);
        }

        /// <summary>
        /// Used for stacked column/bar/line/area and percent chart
        /// </summary>
        internal static void GetMinMaxValuesInList(IList list, out double minValue, out double maxValue, AxisRender2003 axis)
        {
            // SeperateSeries yields a list of ArrayList groups, and each group is measured on its
            // own. Because stacks do not add across groups, the overall range is the widest of the
            // group ranges. With no groups both bounds stay 0.
            ArrayList tmpStackedSeriesList = SeperateSeries(list);

            minValue = 0;
            maxValue = 0;
            for (int i = 0; i < tmpStackedSeriesList.Count; i++)
            {
                double tmpMinValue;
                double tmpMaxValue;
                // The returned flag is not used here; GetOneListMinMaxValue also sorts each group
                // in place.
                GetOneListMinMaxValue((ArrayList)tmpStackedSeriesList[i], out tmpMinValue, out tmpMaxValue, axis);
                // The first group seeds the bounds so that its values are taken as they are
                // instead of being compared with the 0 initial values.
                if (i == 0)
                {
                    minValue = tmpMinValue;
                    maxValue = tmpMaxValue;
                }
                else
                {
                    if (tmpMinValue < minValue) minValue = tmpMinValue;
                    if (tmpMaxValue > maxValue) maxValue = tmpMaxValue;
                }
            }
        }

        /// <summary>
        /// Copies the scale values (scales, bounds, major and minor units and their unit scales)
        /// from the shared axis, so a hidden axis uses the same ticks as the visible one. Auto
        /// flags and every other setting of the target axis are left as they are.
        /// </summary>
        private static void SetValueAxisAsSame(AxisRender2003 axis, AxisRender2003 sameAxis)
        {
            axis.Scales = sameAxis.Scales;
            axis.MaxValue = sameAxis.MaxValue;
            axis.MinValue = sameAxis.MinValue;
            axis.MajorUnitScale = sameAxis.MajorUnitScale;
            axis.MajorUnit = sameAxis.MajorUnit;
            axis.MinorUnitScale = sameAxis.MinorUnitScale;
            axis.MinorUnit = sameAxis.MinorUnit;
        }

        /// <summary>
        /// Stores the axis's current scales, bounds and major and minor units in its Original
        /// fields, so they can be read again after later code changes the live values.
        /// </summary>
        private static void SetOriginalValueAxis(AxisRender2003 axis)
        {
            axis.OriginalScales = axis.Scales;
            axis.OriginalMaxValue = axis.MaxValue;
            axis.OriginalMinValue = axis.MinValue;
            axis.OriginalMajorUnit = axis.MajorUnit;
            axis.OriginalMinorUnit = axis.MinorUnit;
        }

        /// <summary>
        /// True when every series reports PointsYValueIsNull, and also for an empty list; every
        /// series is checked with no early exit.
        /// </summary>
        private static bool YValueIsNull(IList list)
        {

            bool notHaveData = true;
            foreach (SeriesRender2003 series in list)
            {
                if (!series.PointsYValueIsNull)
                {
                    notHaveData = false;
                }
            }
            return notHaveData;
        }

        private static bool XValueIsNull(IList list)
        {
            bool notHaveData = true;
            foreach (SeriesRender2003 series in list)
            {
                if (!series.PointsXValueIsNull)
                {
                    notHaveData = false;
                }
            }
            return notHaveData;
        }

        /// <summary>
        /// Builds the tick values of a value axis into scales and stores the final bounds and units
        /// on the axis. Logarithmic axes are handed off to GetYScalesForLog in full. Otherwise the
        /// steps are: fix degenerate ranges, compute step and direction, fill scales, grow the step
        /// while the labels do not fit, then write back. scales is filled from the top value down
        /// to the bottom value.
        /// </summary>
        internal static void GetYScales(AbstractGraphics g, AxisRender2003 axis, double maxValue, double minValue, bool yValueIsNull, ArrayList scales, ChartTypeChart chartType, Rectangle rect, bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries)
        {
            if (axis.IsLogarithmic)
            {
                GetYScalesForLog(g, axis, maxValue, minValue, scales, chartType, rect, isDisplayAxisSameAsBar, firstSeries);
                return;
            }

            // The range as it was before any adjustment is passed on to the scale builders next to
            // the adjusted bounds.
            double originalMaxValue = maxValue;
            double originalMinValue = minValue;
            // Some bar chart configurations should be done with $isDisplayAxisSameAsBar if necessary
            ChartRender2003 chart = axis.Chart;
            bool isPercentChart = axis.IsPercent;

            // An all-zero range gets the axis 0 to 1.2 only for a plain chart whose Y data is
            // entirely null; stacked, percent, 3D and radar charts, or any chart with Y data, get
            // 0 to 1 instead.
            if ((maxValue == minValue) && (maxValue == 0))
            {
                double tempMaxValue = 1.2;
                if ((IsStackedChart(chartType) || isPercentChart || axis.Chart.Is3DChart() || IsRadar(chartType) || yValueIsNull == false))
                {
                    tempMaxValue = 1;
                }
                axis.MaxValue = tempMaxValue;
                maxValue = tempMaxValue;
                originalMaxValue = tempMaxValue;
                axis.MinValue = 0;
                // A percent axis with an empty number format gets a percentage format and stops
                // taking its format from the source data.
                if (isPercentChart && axis.TickLabels.Format == "")
                {
                    axis.TickLabels.Format = "0.00%";
                    axis.TickLabels.LinkedSource = false;
                }
            }
            else if (maxValue <= minValue)
            {
                // Fixed maximum with an auto minimum on a degenerate range. The minimum becomes 0
                // when the fixed maximum is positive; otherwise it is set ten major units below
                // the maximum, e.g. maximum -3 with unit 2 gives -23. The unit comes from
                // GetYScale when the major unit is auto and is the user's unit otherwise; a zero
                // unit gives -1.
                if (axis.IsAutoMaximum == false && axis.IsAutoMinimum == true)
                {
                    double leftTmp;

                    if (axis.IsAutoMajorUnit)
                    {
                        double tmp2;
                        GetYScale(maxValue, out leftTmp, out tmp2);
                    }
                    else
                    {
                        leftTmp = axis.MajorUnit;
                    }

                    if (axis.MaxValue > 0)
                    {
                        minValue = 0;
                    }
                    else
                    {
                        if (leftTmp == 0)
                        {
                            minValue = -1;
                        }
                        else
                        {
                            minValue = maxValue - Math.Abs(leftTmp) * 10;
                        }

                    }
                }
                else if (axis.IsAutoMaximum == true && axis.IsAutoMinimum == false)
                {
                    // Mirror of the previous case: with a fixed minimum and an auto maximum, the
                    // maximum becomes 0 when the fixed minimum is negative, ten units above the
                    // minimum otherwise, or 1 when the unit is zero.
                    double rightTmp;

                    if (axis.IsAutoMajorUnit)
                    {
                        double tmp;
                        GetYScale(minValue, out rightTmp, out tmp);
                    }
                    else
                    {
                        rightTmp = axis.MajorUnit;
                    }

                    if (axis.MinValue < 0)
                    {
                        maxValue = 0;
                    }
                    else
                    {
                        if (rightTmp == 0)
                        {
                            maxValue = 1;
                        }
                        else
                        {
                            maxValue = minValue + Math.Abs(rightTmp) * 10;
                        }

                    }
                }
                else if (axis.IsAutoMaximum == false && axis.IsAutoMinimum == false)
                {
                    // Two equal fixed nonzero bounds are pulled apart by doubling, e.g. 5 and 5
                    // become 5 to 10. Equal nonzero bounds with both bounds auto pass through
                    // unchanged and are handled in CalculateMaxMinValue.
                    if (axis.MaxValue == axis.MinValue && axis.MaxValue != 0)
                    {
                        axis.MaxValue = maxValue = minValue * 2;
                    }
                }
            }

            bool originalIsAutoMax = axis.IsAutoMaximum;
            bool originalIsAutoMin = axis.IsAutoMinimum;

            // If percent is problem
            double step = 0;
            int direction = 1;

            // On a percent axis, data that reaches exactly 100 or -100 on an auto bound fixes the
            // axis bound at that value before the step is computed.
            if (isPercentChart)
            {
                if (maxValue == 100 && axis.IsAutoMaximum)
                {
                    axis.MaxValue = 100;
                }
                if (minValue == -100 && axis.IsAutoMinimum)
                {
                    axis.MinValue = -100;
                }
            }

            double calculateMaxValue = 0;
            double calculateMinValue = 0;

            // Fills the working bounds, step and direction. It can also change minValue, maxValue
            // and the axis bounds, all of which are passed by reference.
            CalculateMaxMinValue(ref calculateMaxValue, ref calculateMinValue, ref minValue,
                  ref maxValue, ref step, ref direction, axis, isDisplayAxisSameAsBar, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);

            // With a user-set minor unit, a user major unit smaller than it throws CellsException,
            // and a computed step below the minor unit is raised to it.
            if (!axis.IsAutoMinorUnit) //To check if both MinorUnit and MajorUnit had value that defined by user
            {
                if (!axis.IsAutoMajorUnit)//To check if MajorUnit had value that defined by user
                {
                    if (axis.MajorUnit < axis.MinorUnit)
                    {
                        throw new CellsException(ExceptionType.Chart, "The numbers you specified can't be used because the interval for the minor unittick marks must be less than or equal to the interval for the major unit tick marks!");
                    }
                }

                if (step < axis.MinorUnit) step = axis.MinorUnit;

            }

            GetYScale(axis, direction, step, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);

            // The label length is measured with the current scales and compared with the available
            // axis length below.
            int tickLabelsLen = GetTickLabelsLength(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);

            int drawLen = 0;
            // The available length is the horizontal size when the axis runs like a bar chart's
            // value axis and the vertical size otherwise; 3D charts measure their walls, and 2D
            // charts measure rect.
            if (axis.Chart.Is3DChart())
            {
                if (isDisplayAxisSameAsBar)
                {
                    drawLen = (int)axis.Chart.WallsInternal.Width;
                }
                else
                {
                    drawLen = (int)axis.Chart.WallsInternal.Height;
                }
            }
            else
            {
                if (isDisplayAxisSameAsBar)
                {
                    drawLen = rect.Width;
                }
                else
                {
                    drawLen = rect.Height;
                }
            }

            //When the height of the plot area is at most 15 or not above the font size, the plot area is small
            bool little_than_ten_five = false;
            // This small-area test reads the primary value axis font even when the axis being
            // scaled is the secondary one.
            if (rect.Height <= 15 || !(rect.Height > chart.ValueAxisInternal.TickLabels.Font.Height))
            {
                little_than_ten_five = true;
            }

            //Division number of major scale is 3, while in a small plot area it is 2
            int HeightChange = 3;
            if (little_than_ten_five) HeightChange = 2;

            // Baseline of step, scale count and label length, used to detect when a larger step
            // stops helping.
            double originalStep = step;
            int originalScalesCount = scales.Count;
            int originalTickLabelLength = tickLabelsLen;

            // The label length may exceed the drawing length by this factor before the step is
            // enlarged.
            float coeff = GetCoeffForYStep(tickLabelsLen, drawLen, axis.Chart.SourceChart.IsPivotChart, chart.IsCallByPdf);

            // Fewer than 3 Y labels is not good in charts
            while (axis.IsAutoMajorUnit && scales.Count > HeightChange && tickLabelsLen > drawLen * coeff && 0 != drawLen)
            {
                double tmp;
                GetYScale(step, out step, out tmp);

                step *= 10;
                GetYScale(axis, direction, step, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                tickLabelsLen = GetTickLabelsLength(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);
                //Note: Normally when step size is 10 times larger than the last, the scale number should reduce. If not, that means the scales before is OK, the condition expressed as following 
                //Or when tickLable length in pixel between the new step and last step is the same, that means it's useless to adjust step size
                if (!(step != originalStep && scales.Count != originalScalesCount) || originalTickLabelLength == tickLabelsLen)
                {
                    // Recovery
                    if (step != originalStep)
                    {
                        step = originalStep;
                        GetYScale(axis, direction, step, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                    }
                    break;
                }

                // The larger step is kept and becomes the new baseline for the next pass.
                originalStep = step;
                originalScalesCount = scales.Count;
                originalTickLabelLength = tickLabelsLen;

            }

            // Write-back happens only with at least two scales; otherwise the axis keeps the
            // values set earlier. The first scale is the maximum and the last the minimum. An auto
            // minor unit is a fifth of the major unit, e.g. major 20 gives minor 4.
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
                    axis.MinorUnit = axis.MajorUnit / 5;
                }
            }
        }

        /// <summary>
        /// Allowed ratio of label length to axis length. It is 1 except for pivot charts whose
        /// total label length lies strictly between 90 and 150, which get 1.3, or 1.5 when the
        /// rendering is for PDF.
        /// </summary>
        private static float GetCoeffForYStep(int allTickLabelLength, int plotAreaLength, bool IsPivotChart, bool IsCallByPdf)
        {
            float ret = 1f;

            // Deal with exception: New scales is too dense. 
            // only support pivot
            if (IsPivotChart)
            {
                if (allTickLabelLength > 90 && allTickLabelLength < 150)
                {
                    ret = 1.3f;

                    if (IsCallByPdf)
                    {
                        ret += 0.2f;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Works out step, working bounds and anchor direction from the data range. Direction 2
        /// means the lower bound is pinned (zero or fixed), 1 means the upper bound is pinned, and
        /// 3 means neither. The first branch computes the step itself when the major unit is auto;
        /// the second keeps the user's major unit and only places the bounds. Both split the range
        /// into all-positive, all-negative and mixed cases.
        /// </summary>
        private static void CalculateMaxMinValue(ref double calculateMaxValue, ref double calculateMinValue, ref double minValue, ref double maxValue, ref double step, ref int direction, AxisRender2003 axis, bool isDisplayAxisSameAsBar,
            double originalMaxValue, double originalMinValue, bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart)
        {
            double leftTmp;
            double tmp1;
            double tmp2;
            double rightTmp;

            // The rounded values only test whether the two ends differ after rounding; when they
            // are equal, none of the range cases below apply.
            double maxRound = UtilDrawing.MathRound(maxValue, UtilDrawing.GetDecuple(maxValue));
            double minRound = UtilDrawing.MathRound(minValue, UtilDrawing.GetDecuple(minValue));
            if (axis.IsAutoMajorUnit)
            {
                bool isNormal = true;

                // GetYScale's first output is used as a step and its second as a rounded bound.
                // The working range is widened to cover both the data and those bounds, and the
                // step is the larger of the two steps in absolute value.
                GetYScale(minValue, out tmp2, out leftTmp);
                GetYScale(maxValue, out rightTmp, out tmp1);
                calculateMinValue = minValue < leftTmp ? minValue : leftTmp;
                calculateMaxValue = maxValue > tmp1 ? maxValue : tmp1;

                if (Math.Abs(rightTmp) > Math.Abs(tmp2))
                {
                    step = Math.Abs(rightTmp);

                    // For a connected scatter chart's X axis with a step above 1, the step is the
                    // floor of the mean of the two steps, e.g. 5 and 2 give 3.
                    if (IsScatterConnected(axis.Chart.Type) && axis.IsX && step > 1)
                    {
                        step = Math.Floor((rightTmp + tmp2) / 2);
                    }
                }
                else
                {
                    step = Math.Abs(tmp2);
                }


                // When all values are positive and vary to extreme distenations, step = (max+min)/10
                if ((maxRound != minRound) && (maxValue > 0 && minValue > 0))
                {
                    double defaultValue = UtilDrawing.Reduce2Double(maxValue, minValue);
                    GetYScale(defaultValue, out tmp2, out tmp1);

                    // When the minimum is at least five times defaultValue, the data sits far from
                    // zero and the axis does not start at zero; otherwise an auto minimum drops to
                    // 0.
                    if ((minValue / defaultValue) >= 5)
                    {
                        calculateMinValue = (UtilDrawing.Reduce2Double(minValue, tmp1) / 2);
                        calculateMaxValue = (minValue + tmp1);

                        step = Math.Abs(tmp2);

                        // Maximum dividing into 10 scales for YAxis
                        float stepScale = 8;
                        // The limit on the number of steps is 9 for Y and X2 axes, 8.2 for other
                        // axes of connected scatter charts and 8 otherwise; reaching it makes
                        // AddStep enlarge the step.
                        if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                        {
                            stepScale = 9;
                        }
                        else if (IsScatterConnected(axis.Chart.Type))
                        {
                            stepScale = 8.2f;
                        }
                        if (UtilDrawing.Reduce2Double(maxValue, minValue) / step >= stepScale)
                        {
                            AddStep(ref step);
                        }
                        double tic = step;
                        int tmpDecuple = UtilDrawing.GetDecuple(tic);
                        double newMinValue = 0;
                        //Avoid (int)(minValue-maxValue)/2*step=0) for defect 10109
                        newMinValue = UtilDrawing.MathRound(Math.Floor((3 * minValue - maxValue) / (2 * step)) * step, tmpDecuple);

                        if (IsScatterConnected(axis.Chart.Type))
                        {
                            double scatterTmpStep = step;
                            newMinValue = GetScaleForScatterConnectedByLinesWithDataMarker(minValue, scatterTmpStep);
                        }

                        // The computed minimum is stored on the axis only when both bounds are
                        // auto, so a fixed bound is never overwritten.
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            axis.MinValue = newMinValue;
                            calculateMinValue = newMinValue;
                        }
                    }
                    else
                    {
                        if (axis.IsAutoMinimum)
                        {
                            calculateMinValue = 0;
                        }

                        if ((axis.IsAutoMinimum) && (axis.IsAutoMaximum))
                        {
                            axis.MinValue = 0;
                        }
                        else if (!axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            // With a fixed minimum and an auto maximum, the top is found by
                            // walking up from the working minimum in steps until it passes the
                            // data maximum, e.g. from 0 in steps of 20 past 55 it ends at 60.
                            step = Math.Abs(tmp2);
                            double topVal = calculateMinValue;
                            while (topVal <= maxValue)
                            {
                                topVal += step;
                            }
                            calculateMaxValue = topVal;
                        }
                    }

                }//When all values are positive and vary to extreme distenations ---End
                else if ((maxRound != minRound) && (maxValue < 0 && minValue < 0))
                {
                    // defaultValue is negative here, so the ratio to the negative minimum is
                    // positive. Example: minimum -110 and maximum -100 give -10 and a ratio of 11,
                    // which keeps the axis away from zero.
                    double defaultValue = minValue - maxValue;
                    GetYScale(defaultValue, out leftTmp, out tmp1);

                    if ((minValue / defaultValue) >= 5)
                    {
                        calculateMaxValue = (maxValue - tmp1 / 2);
                        calculateMinValue = (maxValue + tmp1);

                        step = Math.Abs(leftTmp);

                        // Maximum dividing into 10 scales for YAxis
                        if ((maxValue - minValue) / step >= 8)
                        {
                            AddStep(ref step);
                        }
                        double tic = step;
                        int tmpDecuple = UtilDrawing.GetDecuple(tic);
                        double newMaxValue = 0;
                        // Walks down from 0 until the top is no more than three steps above the
                        // data maximum. Example: maximum -100 with step 2 stops at -94, because
                        // -94 - 6 = -100 is not greater than -100.
                        while (newMaxValue - 3 * step > maxValue)
                        {
                            newMaxValue = UtilDrawing.MathRound(newMaxValue, tmpDecuple);
                            newMaxValue -= step;
                        }

                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MaxValue = newMaxValue;
                            calculateMaxValue = newMaxValue;
                        }

                    }
                    else
                    {
                        // A range that is negative throughout but not far from zero ends at zero
                        // when the maximum is auto.
                        if (axis.IsAutoMaximum)
                        {
                            calculateMaxValue = 0;
                        }

                        if ((axis.IsAutoMaximum) && (axis.IsAutoMinimum))
                        {
                            axis.MaxValue = 0;
                        }
                        else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            step = Math.Abs(leftTmp);

                        }
                    }
                }//When all negative, you need to re-adjust min（When all values are positive and vary to extreme distenations）  ---end
                else if ((maxRound != minRound) && (maxValue > 0 && minValue < 0))//Both positive and negative values Y line
                {
                    // Mixed signs: the step comes from the whole span, and more than 9.5 steps
                    // across it makes AddStep enlarge the step, e.g. a span of 100 with step 10.
                    double defaultValue = maxValue - minValue;
                    double p_tmp1;
                    double p_tmp2;

                    GetYScale(defaultValue, out p_tmp1, out p_tmp2);

                    step = Math.Abs(p_tmp1);

                    // Maximum dividing into 10 scales for YAxis
                    if ((maxValue - minValue) / step > 9.5)
                    {
                        AddStep(ref step);
                    }
                }

                // With both bounds auto the axis floats (direction 3) unless a bound is zero.
                // Equal positive values pin the minimum at zero and equal negative values pin the
                // maximum at zero. When both ends are zero, the maximum test runs last and
                // direction ends at 1.
                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    if (minValue == 0 || ((maxValue == minValue) && (maxValue > 0)))
                    {
                        axis.MinValue = 0;
                        direction = 2;
                        calculateMinValue = 0;
                    }

                    if ((maxValue == 0) || ((maxValue == minValue) && (maxValue < 0)))
                    {
                        axis.MaxValue = 0;
                        direction = 1;
                        calculateMaxValue = 0;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 1;
                    calculateMaxValue = axis.MaxValue;
                    maxValue = axis.MaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    minValue = axis.MinValue;
                }
                else
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    calculateMaxValue = axis.MaxValue;

                    minValue = axis.MinValue;
                    maxValue = axis.MaxValue;

                    double defaultValue = UtilDrawing.Reduce2Double(maxValue, minValue);
                    double tmpStep;
                    double tmpNewLast;

                    GetYScale(defaultValue, out tmpStep, out tmpNewLast);

                    step = tmpStep;
                }
                // The general step adjustment is skipped only when the axis runs like a bar
                // chart's value axis on a chart that is not a bubble chart. Connected scatter
                // charts with markers also need a step of at least 5.
                if ((!isDisplayAxisSameAsBar || IsBubble(axis.Chart.Type)) && isNormal)
                {
                    if (axis.Chart.Type == ChartTypeChart.ScatterConnectedByLinesWithDataMarker)
                    {
                        if (step >= 5)
                        {
                            AdjustStepForGeneralChart(axis, calculateMinValue, calculateMaxValue, ref step, direction, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                        }
                    }
                    else
                    {
                        AdjustStepForGeneralChart(axis, calculateMinValue, calculateMaxValue, ref step, direction, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                    }
                }
            } //3 condtions for Y axis maxValue and a minValue（Axis Y maximum is auto and minimum is auto）-- end### 
            else
            {
                // With a user major unit, the step is never recomputed; only the bounds are placed
                // on multiples of it.
                step = axis.MajorUnit;
                calculateMinValue = minValue;
                calculateMaxValue = maxValue;

                if ((maxRound != minRound) && (maxValue > 0 && minValue > 0))
                {
                    double defaultValue = maxValue - minValue;
                    GetYScale(defaultValue, out tmp2, out tmp1);

                    if ((minValue / defaultValue) >= 5)
                    {
                        calculateMinValue = (minValue - tmp1 / 2);
                        calculateMaxValue = (minValue + tmp1);

                        double tic = Math.Abs(tmp2);
                        int tmpDecuple = UtilDrawing.GetDecuple(tic);
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {

                            tic = step;
                            tmpDecuple = UtilDrawing.GetDecuple(tic);
                            double newMinValue = 0;
                            // Counts up from 0 in whole user units until it passes the working
                            // minimum, rounding before each add to keep floating error from
                            // building up. Example: working minimum 95 with unit 20 stops at 100.
                            // A Y or X2 axis then steps back only if that is above the data
                            // minimum (100 stays 100), while other axes always step back one unit,
                            // to 80.
                            while (newMinValue <= calculateMinValue)
                            {
                                newMinValue = UtilDrawing.MathRound(newMinValue, tmpDecuple);
                                newMinValue += step;
                            }
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (newMinValue > minValue)
                                {
                                    newMinValue = newMinValue - step;
                                }
                                axis.MinValue = newMinValue;
                            }
                            else
                            {
                                axis.MinValue = newMinValue - step;
                            }
                            minValue = axis.MinValue;
                            calculateMinValue = axis.MinValue;
                        }
                    }
                    else
                    {
                        // A positive range not far from zero starts at zero for the working
                        // minimum, and on the axis too when both bounds are auto.
                        if (axis.IsAutoMinimum && axis.IsAutoMaximum)
                        {
                            axis.MinValue = 0;
                            minValue = axis.MinValue;
                        }

                        calculateMinValue = 0;
                    }
                }
                else if ((maxRound != minRound) && (maxValue < 0 && minValue < 0))
                {
                    double defaultValue = minValue - maxValue;
                    GetYScale(defaultValue, out leftTmp, out tmp1);

                    if ((minValue / defaultValue) >= 5)
                    {
                        calculateMaxValue = (maxValue - tmp1 / 2);
                        calculateMinValue = (maxValue + tmp1);

                        double tic = Math.Abs(leftTmp);
                        int tmpDecuple = UtilDrawing.GetDecuple(tic);
                        double newMaxValue = 0;
                        // First walks down from 0 in steps taken from GetYScale until the working
                        // maximum is reached; the second walk then uses the user's unit and stops
                        // at the first multiple below that value.
                        while (newMaxValue > calculateMaxValue)
                        {
                            newMaxValue = UtilDrawing.MathRound(newMaxValue, tmpDecuple);
                            newMaxValue -= tic;
                        }

                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            tic = step;
                            tmpDecuple = UtilDrawing.GetDecuple(tic);
                            double TmpnewMaxValue = 0;
                            while (TmpnewMaxValue >= newMaxValue)
                            {
                                TmpnewMaxValue = UtilDrawing.MathRound(TmpnewMaxValue, tmpDecuple);
                                TmpnewMaxValue -= step;
                            }
                            // A Y or X2 axis takes the multiple below; other axes use one unit
                            // higher.
                            if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.X2)
                            {
                                axis.MaxValue = TmpnewMaxValue;
                            }
                            else
                            {
                                axis.MaxValue = TmpnewMaxValue + step;
                            }

                            maxValue = axis.MaxValue;
                            calculateMaxValue = axis.MaxValue;
                        }
                    }
                    else
                    {
                        if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MaxValue = 0;
                            maxValue = axis.MaxValue;
                        }

                        calculateMaxValue = 0;
                    }
                }

                // Unlike the auto-unit branch, this branch has no special case for equal values;
                // only a bound of exactly zero pins that end.
                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    if ((minValue == 0))
                    {
                        axis.MinValue = 0;
                        direction = 2;
                        calculateMinValue = 0;
                    }

                    if (maxValue == 0)
                    {
                        axis.MaxValue = 0;
                        direction = 1;
                        calculateMaxValue = 0;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 1;
                    calculateMaxValue = axis.MaxValue;
                    maxValue = axis.MaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    minValue = axis.MinValue;
                }
                else
                {
                    direction = 2;
                    calculateMinValue = axis.MinValue;
                    calculateMaxValue = axis.MaxValue;

                    minValue = axis.MinValue;
                    maxValue = axis.MaxValue;
                }
            }//3 condtions for Y axis maxValue and a minValue（Axis Y maximum is auto and minimum is auto -- end
        }

        /// <param name="_val">min value for _val</param>
        /// <param name="_step">the minimum major unit for _val</param>
        private static double GetScaleForScatterConnectedByLinesWithDataMarker(double _val, double _step)
        {
            if (_val > 1)
            {
                _val = Math.Round(_val);
            }
            else
            {
                _val = Math.Round(_val, 3);
            }

            double new_min = _val - _step;
            if (_step > 1)
            {
                // Only for steps above 1 and results above 10: the result is cut down to a
                // multiple of PlotBlank.
                if (new_min > 10)
                    new_min = (int)(new_min / 10) * PlotBlank;
            }
            // Results above 1 are truncated to a whole number, and smaller ones keep two decimals.
            if (new_min > 1)
            {
                new_min = (int)new_min;
            }
            else
            {
                new_min = Math.Round(new_min, 2);
            }

            return new_min;
        }

        /// <summary>
        /// Returns true for 3D charts and the three radar types, except for 3D stacked and 3D 100%
        /// stacked area charts. That exception is tested first, so those two types return false
        /// even if Is3DChart would accept them.
        /// </summary>
        private static bool IsTopValueChart(ChartRender2003 chart)
        {
            if (chart.Type == ChartTypeChart.Area3D100PercentStacked ||
                chart.Type == ChartTypeChart.Area3DStacked)
            {
                return false;
            }
            else if (chart.Is3DChart() || chart.Type == ChartTypeChart.Radar || chart.Type == ChartTypeChart.RadarFilled || chart.Type == ChartTypeChart.RadarWithDataMarkers)
            {
                return true;
            }
            return false;
        }
    }
}
