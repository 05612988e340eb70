/*
 * Sizes the plot rectangle and pie radii for pie and radar charts, widens auto axis limits so
 * error bars fit, picks the side of the plot area each axis is drawn on, and fills the chart data
 * table with one legend entry per series. Everything works by mutating the ChartRender2007, its
 * axis renders and the passed rectangle in place, so results are read back from those objects.
 * ChangeScalesByErrorBar hands logarithmic Y axes to ChangeScalesByErrorBarForLog, and both
 * rewrite an axis's Scales list together with MaxValue and MinValue. They read MajorUnit,
 * MaxValue, MinValue and Scales, so the axis scale must already be computed when they run. The
 * chart-level SetAxisPositionType applies the per-axis overload to the four category and value
 * axes.
 */
using Aspose.Cells.Drawing;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        /// <summary>
        /// Works from the first series of the primary and secondary groups. A pie in either group
        /// sets the chart's two radii and the gap between plots, or squares rect for plain pies; a
        /// radar in either group reserves room for tick labels, then squares rect. If neither
        /// series is pie or radar, rect and the chart are left as they were.
        /// </summary>
        private static void AdjustRectForPieAndRadar(AbstractGraphics g, ChartRender2007 chart,
            SeriesRender2007 firstPrimarySeries, SeriesRender2007 firstSecondarySeries, ref Rectangle rect)
        {
            if (firstPrimarySeries.IsPieSeries || firstSecondarySeries.IsPieSeries)
            {
                ChartTypeChart primaryDisplayType = firstPrimarySeries.Type;
                ChartTypeChart secondaryDisplayType = firstSecondarySeries.Type;
                double secondSize = 75;
                double gapWidth = 100;

                // Both series go through AdjustRectByPie, one after the other, so any change the
                // first call makes to rect is what the second call starts from.
                PieHelperChart2007.AdjustRectByPie(chart, ref rect, firstPrimarySeries);
                PieHelperChart2007.AdjustRectByPie(chart, ref rect, firstSecondarySeries);

                // Pie-of-pie layout: rect.Width must hold the first pie's diameter (2r), the
                // second pie's diameter (2r*secondSize/100) and a gap of r*gapWidth/100, where r
                // is the first radius.
                if (primaryDisplayType == ChartTypeChart.PiePie
                    || secondaryDisplayType == ChartTypeChart.PiePie)
                {
                    // When both groups are pie-of-pie, the secondary series is assigned last, so
                    // its second-plot size and gap width win.
                    if (primaryDisplayType == ChartTypeChart.PiePie)
                    {
                        secondSize = firstPrimarySeries.SizeOfSecondPlot;
                        gapWidth = firstPrimarySeries.GapWidth;
                    }
                    if (secondaryDisplayType == ChartTypeChart.PiePie)
                    {
                        secondSize = firstSecondarySeries.SizeOfSecondPlot;
                        gapWidth = firstSecondarySeries.GapWidth;
                    }

                    // Example: Width 600, secondSize 75 and gapWidth 100 give a divisor of 2 + 1.5
                    // + 1 = 4.5, so r is about 133.3. A Height of 200 then caps r at 100.
                    double pieSize = rect.Width / (2 + 2 * secondSize / 100.0 + gapWidth / 100.0);
                    // When the second pie is no larger than the first, the first radius is the one
                    // limited to half the height, and the other two sizes scale from it. Example:
                    // r = 100 and secondSize 75 give RadiusSecond 75 and a gap of 100.
                    if (secondSize <= 100)
                    {
                        if (pieSize > rect.Height / 2.0)
                            pieSize = rect.Height / 2.0;
                        chart.RadiusFirst = (int)UtilDrawing.ToGeneralInt(pieSize);
                        chart.RadiusSecond = (int)UtilDrawing.ToGeneralInt(pieSize * secondSize / 100);
                        chart.GapWidthBetween2Plots = (int)UtilDrawing.ToGeneralInt(pieSize * gapWidth / 100);
                    }
                    else
                    {
                        // The second pie is the larger one here, so its radius is capped at half
                        // the height and the first radius is derived back from the ratio. Example:
                        // Width 600, secondSize 150 and gap 100 give r = 600/6 = 100 and a second
                        // radius of 150. A Height of 200 caps that at 100, so RadiusFirst is
                        // 100*100/150, about 67, and the gap is also about 67.
                        double pieSizeSecond = secondSize * pieSize / 100.0;
                        if (pieSizeSecond > rect.Height / 2.0)
                            pieSizeSecond = rect.Height / 2.0;
                        chart.RadiusSecond = (int)UtilDrawing.ToGeneralInt(pieSizeSecond);
                        chart.RadiusFirst = (int)UtilDrawing.ToGeneralInt(pieSizeSecond * 100 / secondSize);
                        chart.GapWidthBetween2Plots = (int)UtilDrawing.ToGeneralInt(
                            pieSizeSecond * 100 / secondSize * gapWidth / 100);
                    }
                }
                else if (primaryDisplayType == ChartTypeChart.PieBar
                    || secondaryDisplayType == ChartTypeChart.PieBar)
                {
                    // Pie-of-bar uses half the stored gap width, and the divisor below counts
                    // secondSize only once because the bar part is one secondSize-scaled width
                    // rather than a second diameter.
                    if (primaryDisplayType == ChartTypeChart.PieBar)
                    {
                        secondSize = firstPrimarySeries.SizeOfSecondPlot;
                        gapWidth = firstPrimarySeries.GapWidth / 2.0;
                    }
                    if (secondaryDisplayType == ChartTypeChart.PieBar)
                    {
                        secondSize = firstSecondarySeries.SizeOfSecondPlot;
                        gapWidth = firstSecondarySeries.GapWidth / 2.0;
                    }

                    // Example: Width 600, secondSize 75 and a stored gap of 100 (so 50 after
                    // halving) give 2 + 0.75 + 0.5 = 3.25 and r of about 184.6, before the
                    // half-height cap.
                    double pieSize = rect.Width / (2 + secondSize / 100.0 + gapWidth / 100.0);
                    if (secondSize <= 100)
                    {
                        if (pieSize > rect.Height / 2.0)
                            pieSize = rect.Height / 2.0;
                        chart.RadiusFirst = (int)UtilDrawing.ToGeneralInt(pieSize);
                        chart.RadiusSecond = (int)UtilDrawing.ToGeneralInt(pieSize * secondSize / 100);
                        chart.GapWidthBetween2Plots = (int)UtilDrawing.ToGeneralInt(pieSize * gapWidth / 100);
                    }
                    else
                    {
                        double pieSizeSecond = secondSize * pieSize / 100.0;
                        if (pieSizeSecond > rect.Height / 2.0)
                            pieSizeSecond = rect.Height / 2.0;
                        chart.RadiusSecond = (int)UtilDrawing.ToGeneralInt(pieSizeSecond);
                        chart.RadiusFirst = (int)UtilDrawing.ToGeneralInt(pieSizeSecond * 100 / secondSize);
                        chart.GapWidthBetween2Plots = (int)UtilDrawing.ToGeneralInt(
                            pieSizeSecond * 100 / secondSize * gapWidth / 100);
                    }
                }
                else
                {
                    // Plain pies set no radii here; only rect is adjusted, through ToSquare.
                    UtilDrawing.ToSquare(ref rect);
                }
            }
            else if (firstPrimarySeries.IsRardarSeries
                || firstSecondarySeries.IsRardarSeries)
            {
                // Each label is measured inside a box one quarter of the chart width wide and the
                // full chart height high. The same box is stored on the shown radar category axes
                // as their tick mark label size.
                SizeF besideTextSize = new SizeF((float)(chart.Width * 0.25f), chart.Height);

                // TickLabelPosition None hides the labels, so a hidden axis neither reserves space
                // nor gets a label size.
                bool isPrimaryCategoryShow
                    = !(chart.CategoryAxisInternal.TickLabelPosition == TickLabelPositionTypeChart.None);
                bool isSecondaryCategoryShow
                    = !(chart.Category2AxisInternal.TickLabelPosition == TickLabelPositionTypeChart.None);

                // Only an automatically sized plot area is shrunk for labels. A manually sized one
                // keeps its rect apart from the squaring and minimum size applied below.
                if (chart.PlotAreaInternal.IsSizeAuto)
                {
                    Size maxBorderSize = Size.Empty;

                    // Label offsets in pixels for the primary and secondary category axes. They
                    // stay 0 for an axis whose labels are not measured.
                    int axisDis = 0;
                    int axis2Dis = 0;
                    if (firstPrimarySeries.IsRardarSeries && isPrimaryCategoryShow)
                    {
                        chart.CategoryAxisInternal.TickMarkLabelWidth = besideTextSize.Width;
                        chart.CategoryAxisInternal.TickMarkLabelHeight = besideTextSize.Height;
                        // The label offset is half the width of the letter "a" in the tick label
                        // font. It is stored on the axis and kept as an integer for the margin.
                        Size textSize = TextHelperChart2007.GetTextSize(g, "a",
                            chart.CategoryAxisInternal.TickLabelsInternal.Font);
                        chart.CategoryAxisInternal.TickLabelsInternal.OffsetPixel = textSize.Width / 2f;
                        axisDis = (int)chart.CategoryAxisInternal.TickLabelsInternal.OffsetPixel;
                        // Takes the widest and tallest border over all category labels, measured
                        // at the label rotation and centred. Width and height may come from
                        // different labels.
                        for (int index = 0; index < chart.CategoryAxisInternal.Scales.Count; index++)
                        {
                            string scale = chart.CategoryAxisInternal.Scales[index].ToString();
                            Font font = chart.CategoryAxisInternal.TickLabelsInternal.Font;
                            int angle = chart.CategoryAxisInternal.TickLabelsInternal.Rotation;
                            Size borderSize = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, scale, angle, font,
                                besideTextSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                            if (borderSize.Width > maxBorderSize.Width)
                                maxBorderSize.Width = borderSize.Width;
                            if (borderSize.Height > maxBorderSize.Height)
                                maxBorderSize.Height = borderSize.Height;
                        }
                    }

                    // Same measurement for the secondary category axis. It feeds the same
                    // maxBorderSize, so the largest label of either axis sets the margin.
                    if (firstSecondarySeries.IsRardarSeries && isSecondaryCategoryShow)
                    {
                        chart.Category2AxisInternal.TickMarkLabelWidth = besideTextSize.Width;
                        chart.Category2AxisInternal.TickMarkLabelHeight = besideTextSize.Height;

                        Size textSize = TextHelperChart2007.GetTextSize(g, "a",
                            chart.Category2AxisInternal.TickLabelsInternal.Font);
                        chart.Category2AxisInternal.TickLabelsInternal.OffsetPixel = textSize.Width / 2f;
                        axis2Dis = (int)chart.Category2AxisInternal.TickLabelsInternal.OffsetPixel;
                        for (int index = 0; index < chart.Category2AxisInternal.Scales.Count; index++)
                        {
                            string scale = chart.Category2AxisInternal.Scales[index].ToString();
                            Font font = chart.Category2AxisInternal.TickLabelsInternal.Font;
                            int angle = chart.Category2AxisInternal.TickLabelsInternal.Rotation;
                            Size borderSize = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, scale, angle, font,
                                besideTextSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                            if (borderSize.Width > maxBorderSize.Width)
                                maxBorderSize.Width = borderSize.Width;
                            if (borderSize.Height > maxBorderSize.Height)
                                maxBorderSize.Height = borderSize.Height;
                        }
                    }

                    // Only when some label was measured is the larger of the two offsets added.
                    // Example: a 40x12 border with offsets 3 and 5 becomes 45x17.
                    if (maxBorderSize != Size.Empty)
                    {
                        if (axisDis < axis2Dis)
                            axisDis = axis2Dis;
                        maxBorderSize.Width += axisDis;
                        maxBorderSize.Height += axisDis;
                    }

                    // Negative Inflate shrinks every side. A 45x17 margin takes 90 off the width
                    // and 34 off the height and keeps the rectangle centred.
                    rect.Inflate(-maxBorderSize.Width, -maxBorderSize.Height);
                }
                else
                {
                    if (firstPrimarySeries.IsRardarSeries && isPrimaryCategoryShow)
                    {
                        chart.CategoryAxisInternal.TickMarkLabelWidth = besideTextSize.Width;
                        chart.CategoryAxisInternal.TickMarkLabelHeight = besideTextSize.Height;
                    }

                    if (firstSecondarySeries.IsRardarSeries && isSecondaryCategoryShow)
                    {
                        chart.Category2AxisInternal.TickMarkLabelWidth = besideTextSize.Width;
                        chart.Category2AxisInternal.TickMarkLabelHeight = besideTextSize.Height;
                    }
                }

                // Squaring happens after the label shrink. The 15-pixel floor then keeps the radar
                // drawable even when label margins used up or overran the rectangle.
                UtilDrawing.ToSquare(ref rect);

                int minPlotSizeInRadar = 15;
                if (rect.Width < minPlotSizeInRadar)
                    rect.Width = minPlotSizeInRadar;
                if (rect.Height < minPlotSizeInRadar)
                    rect.Height = minPlotSizeInRadar;
            }
        }

        /// <summary>
        /// Widens auto axis limits so every visible error bar end falls inside the axis range.
        /// Series are walked in display order and their plotted points one by one, and MaxValue and
        /// MinValue are updated after each point, so later points compare against limits already
        /// raised by earlier ones. In the Scales list the largest tick is at index 0 and the
        /// smallest at the end: new top ticks are inserted at the front and new bottom ticks
        /// appended.
        /// </summary>
        private static void ChangeScalesByErrorBar(AxisRender2007 axis, SeriesCollectionRender2007 nSeries,
            bool isAutoMax, bool isAutoMin)
        {
            ArrayList scales = axis.Scales;
            // A Y or Y2 axis is checked against Y error bars; any other axis type is checked
            // against X error bars.
            bool isYErrorBar = axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2;
            // Logarithmic Y axes need the error amounts in log space, so
            // ChangeScalesByErrorBarForLog takes over completely.
            if (isYErrorBar && axis.IsLogarithmic)
            {
                ChangeScalesByErrorBarForLog(axis, nSeries, isAutoMax, isAutoMin);
                return;
            }

            SeriesRender2007 nSeriesItem;
            // Display order matters because stacked types sum the values of the series that come
            // before the current one.
            IList publicSeries = nSeries.GetSeriesByOrder();
            for (int seriesIndex = 0; seriesIndex < publicSeries.Count; seriesIndex++)
            {
                nSeriesItem = (SeriesRender2007)publicSeries[seriesIndex];
                ChartTypeChart type = nSeriesItem.ResembleType;
                ErrorBarRender2007 errorBar;
                if (isYErrorBar)
                    errorBar = nSeriesItem.YErrorBarInternal;
                else
                    errorBar = nSeriesItem.XErrorBarInternal;

                // Series without this error bar, or with display type None, cannot extend the
                // axis.
                if (errorBar == null || errorBar.DisplayType == ErrorBarDisplayTypeChart.None)
                    continue;
                // Y axes and the X axes of all-scatter or bubble charts take the first branch
                // below, which rewrites the Scales list. Other X axes only step MaxValue and
                // MinValue by MajorUnit.
                bool isNoise = false;
                if (isYErrorBar || axis.IsAllScatter || type == ChartTypeChart.Bubble)
                    isNoise = true;

                // Running limits for the second branch, reset for each series. The first branch
                // also reads minValue as the series-start minimum when it rebuilds the scale.
                double maxValue = axis.MaxValue;
                double minValue = axis.MinValue;
                for (int pointIndex = 0; pointIndex < nSeriesItem.PointsInternal.Count; pointIndex++)
                {
                    ChartPointRender2007 point = nSeriesItem.PointsInternal.getInternalChartPoint(pointIndex);
                    // Points that are not plotted, or whose value is an error, are skipped and
                    // contribute no error bar.
                    if (point.NotPlotted)
                        continue;

                    double value = 0;
                    if (isYErrorBar)
                    {
                        if (point.IsYValueError)
                            continue;
                        value = point.YValue;
                    }
                    else
                    {
                        if (point.IsXValueError)
                            continue;
                        value = point.XValue;
                        // On non-scatter X axes the position is moved half a MajorUnit back.
                        // Example: XValue 3 with MajorUnit 1 becomes 2.5.
                        if (!isNoise)
                            value -= axis.MajorUnit / 2;
                    }

                    // FixedValue uses Amount on both sides, and Percent uses Amount% of the value
                    // (10% of 50 is 5). Custom reads per-point lists and uses 0 once a list is
                    // shorter than the point index. StError computes one amount from all points of
                    // the series. A negative value makes Percent amounts negative, which is why
                    // the checks below also test plus < 0 and minus < 0.
                    double minus = 0, plus = 0;
                    switch (errorBar.Type)
                    {
                        case ErrorBarTypeChart.FixedValue:
                            minus = errorBar.Amount;
                            plus = minus;
                            break;
                        case ErrorBarTypeChart.Percent:
                            minus = errorBar.Amount * value / 100;
                            plus = minus;
                            break;
                        case ErrorBarTypeChart.Custom:
                            minus = errorBar.MinusValue.Count > pointIndex
                                ? errorBar.ConvertObjectToDouble(errorBar.MinusValue[pointIndex])
                                : 0;
                            plus = errorBar.PlusValue.Count > pointIndex
                                ? errorBar.ConvertObjectToDouble(errorBar.PlusValue[pointIndex])
                                : 0;
                            break;
                        case ErrorBarTypeChart.StError:
                            minus = errorBar.GetStdErrorAmount(nSeriesItem.PointsInternal, nSeriesItem.PointsInternal.Count);
                            plus = minus;
                            break;
                    }
                    // Stacked bars put the error bar at the top of the stack. The values of
                    // earlier series at the same point index are added when they share the sign of
                    // this value, with 0 counted with the negatives. Example: earlier values 3 and
                    // -2 with this value 4 give 7.
                    if (isYErrorBar && (type == ChartTypeChart.ColumnStacked || type == ChartTypeChart.BarStacked))
                    {
                        double tempValue = value;
                        for (int seriesIndex2 = 0; seriesIndex2 < seriesIndex; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            if (tempP > 0 && value > 0)
                                tempValue += tempP;
                            if (tempP <= 0 && value <= 0)
                                tempValue += tempP;
                        }
                        value = tempValue;
                    }
                    else if (isYErrorBar && (type == ChartTypeChart.Column100PercentStacked
                        || type == ChartTypeChart.Bar100PercentStacked))
                    {
                        // 100% stacked bars first build the same cumulative value, then scale it
                        // and both amounts by the sum of absolute values of all series at that
                        // point. Example: values 3 then 1 give 4/4*100 = 100, and a plus of 0.5
                        // becomes 12.5.
                        double tempValue = value;
                        double sum = 0;
                        for (int seriesIndex2 = 0; seriesIndex2 < seriesIndex; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            if (tempP > 0 && value > 0)
                                tempValue += tempP;
                            if (tempP <= 0 && value <= 0)
                                tempValue += tempP;
                        }
                        for (int seriesIndex2 = 0; seriesIndex2 < publicSeries.Count; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            sum += System.Math.Abs(tempP);
                        }
                        value = tempValue * 100 / sum;
                        plus = plus * 100 / sum;
                        minus = minus * 100 / sum;
                    }

                    //Check Max Values
                    if (isNoise)
                    {
                        // Upper end above the axis maximum: new ticks are added above the current
                        // top until one MajorUnit past the bar end.
                        if (isAutoMax && plus > 0
                            && plus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            // When both the bar end and the maximum are 0, nothing is extended.
                            if (plus + value != 0 || axis.MaxValue != 0)
                            {
                                double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                                double maxDataValue = plus + value + axis.MajorUnit;

                                // If more than 10 new units would be needed, the scale is rebuilt
                                // from the series-start minimum with MajorUnit set so that 10
                                // units span it. Example: MaxValue 10, MajorUnit 1 and a bar end
                                // of 30 give 11 and 31. That gap is 20 units, so with a minimum of
                                // 0 the unit becomes 3.1 and ticks run 0, 3.1, …, 31.
                                if ((maxDataValue - maxScaleValue) / axis.MajorUnit > 10)
                                {
                                    maxScaleValue = minValue;
                                    axis.MajorUnit = (maxDataValue - maxScaleValue) / 10.0;
                                    scales.Clear();
                                }
                                // The millionth-of-a-unit tolerance keeps the last tick when
                                // repeated floating-point additions land a hair above the target.
                                while (maxScaleValue <= maxDataValue + axis.MajorUnit * 0.000001)
                                {
                                    scales.Insert(0, maxScaleValue);
                                    maxScaleValue += axis.MajorUnit;
                                }
                                axis.MaxValue = (double)(scales[0]);
                            }
                        }
                        // A negative minus amount pushes the lower bar end upward, so it can also
                        // exceed the maximum.
                        if (isAutoMax && minus < 0 && -minus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            if (-minus + value != 0 || axis.MaxValue != 0)
                            {
                                double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                                while (maxScaleValue <= -minus + value + axis.MajorUnit)
                                {
                                    scales.Insert(0, maxScaleValue);
                                    maxScaleValue += axis.MajorUnit;
                                }
                                axis.MaxValue = (double)(scales[0]);
                            }
                        }
                        // Lower end below the axis minimum: ticks are appended below the current
                        // bottom until one MajorUnit past the bar end, and the last tick becomes
                        // MinValue.
                        if (isAutoMin && minus > 0 && value - minus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            if (axis.MinValue != 0 || value - minus != 0)
                            {
                                double minScaleValue = axis.MinValue - axis.MajorUnit;
                                while (minScaleValue >= value - minus - axis.MajorUnit)
                                {
                                    scales.Add(minScaleValue);
                                    minScaleValue -= axis.MajorUnit;
                                }
                                // Only logarithmic X axes reach here, because logarithmic Y axes
                                // were handed off earlier. Scanning from the smallest tick, ticks
                                // at or below -9 are skipped, and the first tick whose
                                // GetPowerValue result is positive and finite becomes MinValue.
                                if (axis.IsLogarithmic)
                                {
                                    for (int scaleIndex = scales.Count - 1; scaleIndex >= 0; scaleIndex--)
                                    {
                                        double tempValue = (double)scales[scaleIndex];
                                        if (tempValue > -9)
                                        {
                                            tempValue = axis.IsLogarithmic ? axis.GetPowerValue(tempValue) : tempValue;
                                            if (tempValue > 0 && tempValue < double.MaxValue)
                                            {
                                                axis.MinValue = tempValue;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                    axis.MinValue = (double)(scales[scales.Count - 1]);
                            }
                        }
                        // A negative plus amount pulls the upper bar end downward, so it can fall
                        // below the minimum.
                        if (isAutoMin && plus < 0 && value + plus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            if (value + plus != 0 || axis.MinValue != 0)
                            {
                                double minScaleValue = axis.MinValue - axis.MajorUnit;
                                while (minScaleValue >= value + plus - axis.MajorUnit)
                                {
                                    scales.Add(minScaleValue);
                                    minScaleValue -= axis.MajorUnit;
                                }
                                // On a logarithmic axis the smallest positive tick, found from the
                                // bottom of the list, becomes MinValue.
                                if (axis.IsLogarithmic)
                                {
                                    for (int scaleIndex = scales.Count - 1; scaleIndex >= 0; scaleIndex--)
                                    {
                                        double tempValue = (double)scales[scaleIndex];
                                        if (tempValue > 0)
                                        {
                                            axis.MinValue = tempValue;
                                            break;
                                        }
                                    }
                                }
                                else
                                    axis.MinValue = (double)(scales[scales.Count - 1]);
                            }
                        }
                    }
                    else
                    {
                        // The Scales list is not touched in this branch; only the running limits
                        // move in whole MajorUnit steps. Example: MaxValue 10, MajorUnit 2 and a
                        // bar end of 13 step through 12 and 14, and stop at 16 because 16 > 15.
                        if (isAutoMax && plus > 0
                            && plus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                            while (maxScaleValue <= plus + value + axis.MajorUnit)
                            {
                                maxValue = maxScaleValue;
                                maxScaleValue += axis.MajorUnit;
                            }
                        }
                        if (isAutoMax && minus < 0 && -minus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                            while (maxScaleValue <= -minus + value + axis.MajorUnit)
                            {
                                maxValue = maxScaleValue;
                                maxScaleValue += axis.MajorUnit;
                            }
                        }
                        if (isAutoMin && minus > 0 && value - minus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            double minScaleValue = axis.MinValue - axis.MajorUnit;
                            while (minScaleValue >= value - minus - axis.MajorUnit)
                            {
                                // On a logarithmic axis the minimum stops before reaching zero or
                                // a negative value.
                                if (axis.IsLogarithmic && minScaleValue <= 0)
                                    break;
                                minValue = minScaleValue;
                                minScaleValue -= axis.MajorUnit;
                            }
                        }
                        if (isAutoMin && plus < 0 && value + plus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            double minScaleValue = axis.MinValue - axis.MajorUnit;
                            while (minScaleValue >= value + plus - axis.MajorUnit)
                            {
                                if (axis.IsLogarithmic && minScaleValue <= 0)
                                    break;
                                minValue = minScaleValue;
                                minScaleValue -= axis.MajorUnit;
                            }
                        }

                        // Written back after every point, so the next point's checks compare
                        // against the limits widened so far.
                        axis.MaxValue = maxValue;
                        axis.MinValue = minValue;
                    }
                }
            }
        }

        /// <summary>
        /// Same walk over series and points as ChangeScalesByErrorBar, including the stacked and
        /// 100% stacked adjustments. The difference is that the plus and minus amounts are
        /// converted with GetLogValue before the limit checks. In the first branch the ends are
        /// compared with LogMaxValue and LogMinValue, ticks step by LogMajorUnit, and the chosen
        /// end tick is turned back into MaxValue or MinValue with GetPowerValue.
        /// </summary>
        private static void ChangeScalesByErrorBarForLog(AxisRender2007 axis, SeriesCollectionRender2007 nSeries,
            bool isAutoMax, bool isAutoMin)
        {
            ArrayList scales = axis.Scales;
            bool isYErrorBar = axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2;

            SeriesRender2007 nSeriesItem;
            IList publicSeries = nSeries.GetSeriesByOrder();
            for (int seriesIndex = 0; seriesIndex < publicSeries.Count; seriesIndex++)
            {
                nSeriesItem = (SeriesRender2007)publicSeries[seriesIndex];
                ChartTypeChart type = nSeriesItem.ResembleType;
                ErrorBarRender2007 errorBar;
                if (isYErrorBar)
                    errorBar = nSeriesItem.YErrorBarInternal;
                else
                    errorBar = nSeriesItem.XErrorBarInternal;

                if (errorBar == null || errorBar.DisplayType == ErrorBarDisplayTypeChart.None)
                    continue;

                bool isNoise = false;
                if (isYErrorBar || axis.IsAllScatter || type == ChartTypeChart.Bubble)
                    isNoise = true;

                double maxValue = axis.MaxValue;
                double minValue = axis.MinValue;
                for (int pointIndex = 0; pointIndex < nSeriesItem.PointsInternal.Count; pointIndex++)
                {
                    ChartPointRender2007 point = nSeriesItem.PointsInternal.getInternalChartPoint(pointIndex);
                    if (point.NotPlotted)
                        continue;

                    double value = 0;
                    if (isYErrorBar)
                    {
                        if (point.IsYValueError)
                            continue;
                        value = point.YValue;
                    }
                    else
                    {
                        if (point.IsXValueError)
                            continue;
                        value = point.XValue;
                        if (!isNoise)
                            value -= axis.MajorUnit / 2;
                    }

                    double minus = 0, plus = 0;
                    switch (errorBar.Type)
                    {
                        case ErrorBarTypeChart.FixedValue:
                            minus = errorBar.Amount;
                            plus = minus;
                            break;
                        case ErrorBarTypeChart.Percent:
                            minus = errorBar.Amount * value / 100;
                            plus = minus;
                            break;
                        case ErrorBarTypeChart.Custom:
                            minus = errorBar.MinusValue.Count > pointIndex?
                                errorBar.ConvertObjectToDouble(errorBar.MinusValue[pointIndex]) : 0;
                            plus = errorBar.PlusValue.Count > pointIndex?
                                errorBar.ConvertObjectToDouble(errorBar.PlusValue[pointIndex]) : 0;
                            break;
                        case ErrorBarTypeChart.StError:
                            minus = errorBar.GetStdErrorAmount(nSeriesItem.PointsInternal, nSeriesItem.PointsInternal.Count);
                            plus = minus;
                            break;
                    }
                    if (isYErrorBar && (type == ChartTypeChart.ColumnStacked || type == ChartTypeChart.BarStacked))
                    {
                        double tempValue = value;
                        for (int seriesIndex2 = 0; seriesIndex2 < seriesIndex; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            if (tempP > 0 && value > 0)
                                tempValue += tempP;
                            if (tempP <= 0 && value <= 0)
                                tempValue += tempP;
                        }
                        value = tempValue;
                    }
                    else if (isYErrorBar && (type == ChartTypeChart.Column100PercentStacked
                        || type == ChartTypeChart.Bar100PercentStacked))
                    {
                        double tempValue = value;
                        double sum = 0;
                        for (int seriesIndex2 = 0; seriesIndex2 < seriesIndex; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            if (tempP > 0 && value > 0)
                                tempValue += tempP;
                            if (tempP <= 0 && value <= 0)
                                tempValue += tempP;
                        }
                        for (int seriesIndex2 = 0; seriesIndex2 < publicSeries.Count; seriesIndex2++)
                        {
                            ChartPointRender2007 tempPoint = ((SeriesRender2007)publicSeries[seriesIndex2])
                                .PointsInternal.getInternalChartPoint(pointIndex);
                            if (tempPoint == null)
                                continue;
                            double tempP = tempPoint.YValue;
                            sum += System.Math.Abs(tempP);
                        }
                        value = tempValue * 100 / sum;
                        plus = plus * 100 / sum;
                        minus = minus * 100 / sum;
                    }

                    // Only the error amounts are converted here; value is used as the stacking
                    // code left it. The IsInfinity checks below stop an infinite converted amount
                    // from extending the axis.
                    plus = axis.GetLogValue(plus);
                    minus = axis.GetLogValue(minus);
                    if (isNoise)
                    {
                        if (isAutoMax && plus > 0
                            && plus + value >= axis.LogMaxValue
                            && !double.IsInfinity(plus)
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            if (plus + value != 0 || axis.LogMaxValue != 0)
                            {
                                // New log-space ticks go in at the front of Scales until one
                                // LogMajorUnit past the bar end. The front tick is then converted
                                // back to a linear MaxValue.
                                double maxScaleValue = axis.LogMaxValue + axis.LogMajorUnit;
                                while (maxScaleValue <= plus + value + axis.LogMajorUnit)
                                {
                                    scales.Insert(0, maxScaleValue);
                                    maxScaleValue += axis.LogMajorUnit;
                                }
                                axis.MaxValue = axis.GetPowerValue((double)(scales[0]));
                            }
                        }
                        if (isAutoMax && minus < 0 && -minus + value >= axis.LogMaxValue
                            && !double.IsInfinity(minus)
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            if (-minus + value != 0 || axis.LogMaxValue != 0)
                            {
                                double maxScaleValue = axis.LogMaxValue + axis.LogMajorUnit;
                                while (maxScaleValue <= -minus + value + axis.LogMajorUnit)
                                {
                                    scales.Insert(0, maxScaleValue);
                                    maxScaleValue += axis.LogMajorUnit;
                                }
                                axis.MaxValue = axis.GetPowerValue((double)(scales[0]));
                            }
                        }
                        if (isAutoMin && minus > 0 && value - minus <= axis.LogMinValue
                            && !double.IsInfinity(minus)
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            // This check is looser than the linear one: extension is skipped only
                            // when LogMinValue is 0 and the lower end is negative.
                            if (axis.LogMinValue != 0 || (value - minus) >= 0)
                            {
                                // Log-space ticks are appended at the bottom, and the last one is
                                // converted back to a linear MinValue with GetPowerValue.
                                double minScaleValue = axis.LogMinValue - axis.LogMajorUnit;
                                while (minScaleValue >= value - minus - axis.LogMajorUnit)
                                {
                                    scales.Add(minScaleValue);
                                    minScaleValue -= axis.LogMajorUnit;
                                }
                                axis.MinValue = axis.GetPowerValue((double)(scales[scales.Count - 1]));
                            }
                        }
                        if (isAutoMin && plus < 0 && value + plus <= axis.LogMinValue
                            && !double.IsInfinity(plus)
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            if (value + plus != 0 || axis.LogMinValue != 0)
                            {
                                double minScaleValue = axis.LogMinValue - axis.LogMajorUnit;
                                while (minScaleValue >= value + plus - axis.LogMajorUnit)
                                {
                                    scales.Add(minScaleValue);
                                    minScaleValue -= axis.LogMajorUnit;
                                }
                                axis.MinValue = axis.GetPowerValue((double)(scales[scales.Count - 1]));
                            }
                        }
                    }
                    else
                    {
                        // This branch steps the linear MaxValue and MinValue by MajorUnit using
                        // the log-converted amounts. Scales is not touched, and the limits are
                        // written back after each point.
                        if (isAutoMax && plus > 0
                            && plus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                            while (maxScaleValue <= plus + value + axis.MajorUnit)
                            {
                                maxValue = maxScaleValue;
                                maxScaleValue += axis.MajorUnit;
                            }
                        }
                        if (isAutoMax && minus < 0 && -minus + value >= axis.MaxValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            double maxScaleValue = axis.MaxValue + axis.MajorUnit;
                            while (maxScaleValue <= -minus + value + axis.MajorUnit)
                            {
                                maxValue = maxScaleValue;
                                maxScaleValue += axis.MajorUnit;
                            }
                        }
                        if (isAutoMin && minus > 0 && value - minus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
                        {
                            double minScaleValue = axis.MinValue - axis.MajorUnit;
                            while (minScaleValue >= value - minus - axis.MajorUnit)
                            {
                                minValue = minScaleValue;
                                minScaleValue -= axis.MajorUnit;
                            }
                        }
                        if (isAutoMin && plus < 0 && value + plus <= axis.MinValue
                            && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both
                            || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
                        {
                            double minScaleValue = axis.MinValue - axis.MajorUnit;
                            while (minScaleValue >= value + plus - axis.MajorUnit)
                            {
                                minValue = minScaleValue;
                                minScaleValue -= axis.MajorUnit;
                            }
                        }

                        axis.MaxValue = maxValue;
                        axis.MinValue = minValue;
                    }
                }
            }
        }

        /// <summary>
        /// Set chart primary and secondary axes tickLabel position type according to their areas, value scale and crossing situation.
        /// </summary>
        private static void SetAxisPositionType(ChartRender2007 chart,
            bool primaryAxisIsDisplayAxisSameAsBar, bool secondaryAxisIsDisplayAxisSameAsBar)
        {
            // Each axis is placed relative to the axis that crosses it. The four calls are
            // independent, and the flag of its own group is passed to each axis.
            SetAxisPositionType(chart.CategoryAxisInternal, primaryAxisIsDisplayAxisSameAsBar);
            SetAxisPositionType(chart.Category2AxisInternal, secondaryAxisIsDisplayAxisSameAsBar);
            SetAxisPositionType(chart.ValueAxisInternal, primaryAxisIsDisplayAxisSameAsBar);
            SetAxisPositionType(chart.Value2AxisInternal, secondaryAxisIsDisplayAxisSameAsBar);
        }

        /// <summary>
        /// Chooses the plot-area side for an axis. The crossing axis decides between the near side
        /// (Bottom or Left) and the far side (Top or Right), and isDisplayAxisSameAsBar swaps the
        /// horizontal and vertical roles so an X axis sits Left or Right. If GetOtherAxis finds no
        /// crossing axis, AxisPositionType keeps its previous value.
        /// </summary>
        private static void SetAxisPositionType(AxisRender2007 axis, bool isDisplayAxisSameAsBar)
        {
            AxisRender2007 otherAxis = AxisHelperChart2007.GetOtherAxis(axis);
            if (otherAxis == null)
                return;

            // Crossing at the maximum of a non-reversed axis, or anywhere but the maximum of a
            // reversed one, both land at the far end. So each of those cases goes to Top, or Right
            // for a swapped X axis.
            if (otherAxis.CrossType == CrossTypeChart.Maximum && otherAxis.IsPlotOrderReversed == false)
            {
                if (isDisplayAxisSameAsBar == false)
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Top;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Right;
                }
                else
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Right;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Top;
                }
            }
            else if (otherAxis.CrossType != CrossTypeChart.Maximum && otherAxis.IsPlotOrderReversed == true)
            {
                if (isDisplayAxisSameAsBar == false)
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Top;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Right;
                }
                else
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Right;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Top;
                }
            }
            else
            {
                // The remaining cases, no maximum crossing on a non-reversed axis or a maximum
                // crossing on a reversed one, put the axis at the near side.
                if (isDisplayAxisSameAsBar == false)
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Bottom;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Left;
                }
                else
                {
                    if (axis.IsX)
                        axis.AxisPositionType = AxisPositionTypeChart.Left;
                    else
                        axis.AxisPositionType = AxisPositionTypeChart.Bottom;
                }
            }

            // High tick labels are drawn on the opposite side, so the side chosen above is
            // mirrored. Example: Bottom becomes Top, and Left becomes Right.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.High)
            {
                switch (axis.AxisPositionType)
                {
                    case AxisPositionTypeChart.Bottom:
                        axis.AxisPositionType = AxisPositionTypeChart.Top;
                        break;
                    case AxisPositionTypeChart.Top:
                        axis.AxisPositionType = AxisPositionTypeChart.Bottom;
                        break;
                    case AxisPositionTypeChart.Left:
                        axis.AxisPositionType = AxisPositionTypeChart.Right;
                        break;
                    case AxisPositionTypeChart.Right:
                        axis.AxisPositionType = AxisPositionTypeChart.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds one Series-type legend entry to the data table for each series in display order,
        /// with the entry index equal to the series position. Entries are appended to whatever the
        /// collection already holds; nothing is cleared first.
        /// </summary>
        internal static void SetEntriesInChartTable(ChartRender2007 chart)
        {
            ArrayList seriesList = chart.NSeriesInternal.GetSeriesByOrder();
            LegendEntrieCollectionRender2007 entries = chart.ChartDataTableInternal.LegendEntries;
            for (int index = 0; index < seriesList.Count; index++)
            {
                SeriesRender2007 series = (SeriesRender2007)seriesList[index];
                LegendEntryRender2007 entry = new LegendEntryRender2007(chart, chart.ChartDataTable, index);
                entry.Name = series.Name;
                // Rich text runs are given to the entry only for rich-text series names; other
                // entries keep just the plain Name.
                if (series.IsRichText)
                    entry.RichCharactersList = series.RichCharactersList;

                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = series;
                entries.Add(entry);
            }
        }
    }
}
