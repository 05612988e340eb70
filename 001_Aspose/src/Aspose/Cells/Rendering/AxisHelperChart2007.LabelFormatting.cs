/*
 * Measures, formats and draws the tick labels of chart axes. Formatting helpers turn scale values
 * into text: numbers with display units, linked source formats, or time-scale dates with a
 * fallback date format. Measuring helpers use that text to find the widest word, the largest
 * category box, or how far the first and last value labels overhang the axis ends; the overhang is
 * stored on the axis. Date helpers convert serial day numbers to DateTime and back to count, step
 * and snap time units. The drawing helpers render multi-level category rows and rotated text by
 * saving the graphics state, translating and rotating to an anchor, drawing, then restoring.
 */
using System;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing.Texts;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Collections;
using Aspose.Cells.Drawing.Charts;
using System.Collections.Generic;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Shapes;
using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Rendering.Text;
using Aspose.Cells.Internal.Porting;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Aspose.Cells.Rendering.Chart;

namespace Aspose.Cells.Rendering
{

    internal partial struct AxisHelperChart2007
    {
        /// <summary>
        /// Returns a scale factor for a bar axis: 0.95 normally, and 0.93 only when both sizes are
        /// small. For example, area height 200 with height 40 gives 0.93, while area height 200
        /// with height 60 gives 0.95.
        /// </summary>
        static float GetCoffForBarAxis(float _areaHeight, int _height)
        {
            float coff = (float)0.95;
            if (_areaHeight < 215 && _height < 50)
                coff = (float)0.93;
            return coff;
        }

        //internal static function for both axis calculation
        static string GetMaxTickLbael(AxisRender2007 axis, ArrayList scales, bool linkedSource, ArrayList categoryLabels, SeriesRender2007 firstSeries, TickLabelsRender2007 tickLabels)
        {
            // Finds the widest single word among the formatted tick labels, measured in the tick
            // label font, and returns that word. The result is an empty string when there are no
            // scales.
            ChartRender2007 chart = axis.Chart;
            // Index 0 is read without a check, so firstSeries must hold at least one point. Its x
            // format and culture flag are used only for x-value series.
            string yValueFormat = firstSeries.PointsInternal[0].XFormat;
            bool yValueIsCulture = firstSeries.PointsInternal[0].XValueIsCulture;
            // Splitting on runs of whitespace measures each word on its own, so a label that can
            // wrap is judged by its longest word rather than its full length.
            Regex regexNewLine = new Regex(@"\s+");
            string maxLabel = "";
            float maxSize = 0;
            // Only every TickLabelSpacing-th scale is measured. With a spacing of 2 and 5 scales,
            // indices 0, 2 and 4 are checked.
            for (int i = 0; i < scales.Count; i += axis.TickLabelSpacing)
            {
                string scaleStr = "";
                if (linkedSource)
                {
                    // When there are fewer category labels than scales, the extra scales use an
                    // empty format and a non-culture flag.
                    string labelSourceFormat = i < categoryLabels.Count ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                    bool labelIsCulture = i < categoryLabels.Count ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                    // A numeric x-value scale is multiplied by 10 raised to the display unit log
                    // before it is formatted. With a log of 3, the scale 2.5 is formatted as 2500.
                    if (firstSeries.IsXValueSeries && scales[i] is double)
                        scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, Convert.ToDouble(scales[i])
                            * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), yValueFormat, yValueIsCulture, chart.IsDate1904);
                    else
                        scaleStr = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, scales[i], labelSourceFormat, labelIsCulture, chart.IsDate1904);
                }
                else
                    scaleStr = FormatScale(axis, scales[i]);
                string[] labels = regexNewLine.Split(scaleStr);
                float width = 0;
                string wordLabel = "";
                for (int j = 0; j < labels.Length; j++)
                {
                    SizeF size = UtilDrawing.ToSizeF(TextHelperChart2007.GetTextSize(
                        chart.Graphics, labels[j], tickLabels.Font));
                    // The comparison is strict, so when two words have equal widths the earlier
                    // one is kept.
                    if (size.Width > width)
                    {
                        width = size.Width;
                        wordLabel = labels[j];
                    }
                }
                // The same strict comparison across scales keeps the first label that reaches the
                // maximum width.
                if (width > maxSize)
                {
                    maxSize = width;
                    maxLabel = wordLabel;
                }
            }
            return maxLabel;
        }

        /// <summary>
        /// Calcute the count of categories which display label one-time. Normal, the value is one;
        /// If display of the size is not enough, and the format of label is complicacy, merge some labels,
        /// up to 1/3 of all labels.
        /// </summary>
        static int GetMaxTickLabelCount(AxisRender2007 axis, int maxPointsCount)
        {
            // The X axis reads the primary category lists, and every other axis type reads the
            // secondary ones.
            ChartRender2007 chart = axis.Chart;
            ArrayList categoryLabels;
            ArrayList[] categoriesList;
            bool isCustomCategoryLabels = false;
            if (axis.AxisType == AxisTypeChart.X)
            {
                categoryLabels = chart.NSeriesInternal.CategoryLabelsInternal;
                categoriesList = chart.NSeriesInternal.Categories;
                isCustomCategoryLabels = chart.NSeriesInternal.HasCustomCategoryLabels;
            }
            else
            {
                categoryLabels = chart.NSeriesInternal.Category2LabelsInternal;
                categoriesList = chart.NSeriesInternal.Categories2;
                isCustomCategoryLabels = chart.NSeriesInternal.HasCustomCategory2Labels;
            }

            // Without custom category labels, each category shows its own label.
            if (!isCustomCategoryLabels)
                return 1;
            // A single custom label spans all points, so the count equals maxPointsCount.
            if (categoryLabels.Count == 1)
                return maxPointsCount;

            int maxLabelCount = 1;
            int minLabelCount = int.MaxValue;
            float leftEmptyNum = 0;
            float rightEmptyNum = 0;
            bool isLeft = true;
            // Empty labels before the first non-empty label are counted as left padding. Empty
            // labels after it accumulate as right padding, which feeds the span computed at each
            // later non-empty label.
            for (int index = 0; index < categoryLabels.Count; index++)
            {
                CategoryLabelRender2007 category = (CategoryLabelRender2007)categoryLabels[index];
                if (category.LabelValue == null || category.LabelValue.Equals(""))
                {
                    if (isLeft)
                        leftEmptyNum++;
                    else
                        rightEmptyNum++;
                }
                else
                {
                    if (isLeft)
                    {
                        // A first label that is non-empty gets a left count of 100, so the left
                        // side does not limit the first span computed.
                        if (index == 0)
                            leftEmptyNum = 100;
                        if (leftEmptyNum > 0)
                            isLeft = false;
                        else
                            return 1;
                    }
                    else
                    {
                        if (index == categoryLabels.Count)
                            rightEmptyNum = 100;
                        // Both sides take the smaller of the left count and half the right count,
                        // and the span is that value doubled plus one. For "A","","","","","B": at
                        // B the right count is 4, so min(100, 2)=2 and the span is 5.
                        // rightEmptyNum keeps its halved value for later labels.
                        rightEmptyNum = leftEmptyNum < (rightEmptyNum / 2) ? leftEmptyNum : (rightEmptyNum / 2);
                        leftEmptyNum = rightEmptyNum;//前后左右两边应保证数量一样
                        maxLabelCount = UtilDrawing.ToGeneralInt(leftEmptyNum + 1 + rightEmptyNum);
                        // Any span of one or less stops the scan and returns 1.
                        if (maxLabelCount <= 1)
                            return 1;
                        if (maxLabelCount < minLabelCount)
                            minLabelCount = maxLabelCount;
                    }
                }
            }
            // The smallest span found is returned. The value int.MaxValue means no non-empty label
            // followed the first, and then 1 is returned.
            return minLabelCount == int.MaxValue ? 1 : minLabelCount;
        }

        //internal static function for x axis calculation
        /// <summary>
        /// Whether the axis max label will be shown in the tick mark exactly (the label's center align the tick mark).
        /// </summary>
        internal static bool IsMaxLabelEffectOnTick(AxisRender2007 axis, SeriesRender2007 firstSeries)
        {
            // Hidden axes and axes without tick labels never affect layout.
            if (!axis.IsVisible ||
                axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return false;
            // Only unrotated labels, or labels at exactly +90 or -90, can be centered on a tick.
            if (axis.TickLabelsInternal.Rotation != 0 &&
                Math.Abs(axis.TickLabelsInternal.Rotation) != 90)
                return false;
            // Value axes, and scatter or bubble charts, always place labels on ticks.
            if (axis.AxisType == AxisTypeChart.Y ||
                axis.AxisType == AxisTypeChart.Y2 ||
                firstSeries.ResembleType == ChartTypeChart.Scatter ||
                firstSeries.ResembleType == ChartTypeChart.Bubble)
                return true;
            // A category axis places labels on ticks only when it is not set between categories
            // and the chart is not a radar chart.
            if (!axis.AxisBetweenCategories
                && firstSeries.ResembleType != ChartTypeChart.Radar
                && firstSeries.ResembleType != ChartTypeChart.RadarFilled)
                return true;
            return false;
        }

        /// <summary>
        /// Whether the axis max label will be the serialition value text of the current position.
        /// </summary>
        internal static bool IsMaxLabelEffectBetween(AxisRender2007 axis, SeriesRender2007 firstSeries)
        {
            // This mirrors IsMaxLabelEffectOnTick for hidden or label-less axes, which give false.
            if (!axis.IsVisible ||
                axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return false;
            // Value axes, and scatter and bubble charts, place labels on ticks rather than between
            // them, so they give false here.
            if (axis.AxisType == AxisTypeChart.Y ||
                axis.AxisType == AxisTypeChart.Y2 ||
                firstSeries.ResembleType == ChartTypeChart.Scatter ||
                firstSeries.ResembleType == ChartTypeChart.Bubble)
                return false;
            // The rotation must be exactly 0 here. Labels at ±90 give false, even though
            // IsMaxLabelEffectOnTick accepts them.
            if (axis.AxisBetweenCategories &&
                axis.TickLabelsInternal.Rotation == 0 &&
                firstSeries.ResembleType != ChartTypeChart.Radar &&
                firstSeries.ResembleType != ChartTypeChart.RadarFilled)
                return true;
            return false;
        }

        /// <summary>
        /// Wether the max point will be left or right big empty in the plot area.
        /// </summary>
        internal static bool IsFirstOrLastEffect(AxisRender2007 axis, SeriesRender2007 firstSeries)
        {
            // Hidden axes and axes without tick labels never cause an edge gap.
            if (!axis.IsVisible ||
                axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return false;
            if (IsMaxLabelEffectOnTick(axis, firstSeries))//max point will replace the tick
                return false;
            // True only for X or X2 category axes in non-radar charts whose labels are rotated to
            // an angle other than 0 or ±90.
            if ((axis.AxisType == AxisTypeChart.X ||
                axis.AxisType == AxisTypeChart.X2) &&
                firstSeries.ResembleType != ChartTypeChart.Radar &&
                firstSeries.ResembleType != ChartTypeChart.RadarFilled &&
                Math.Abs(axis.TickLabelsInternal.Rotation) != 90 &&
                axis.TickLabelsInternal.Rotation != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Formats every category in the list and returns the largest bounding width and the
        /// largest bounding height, which may come from different labels.
        /// </summary>
        internal static Size GetMaxCategoryListSize(AbstractGraphics g, IList categoryList, int rotation, TickLabelsRender2007 tickLabels, SizeF defaultlayoutArea, double unitWidth)
        {
            ChartRender2007 chart = tickLabels.Axis.Chart;
            // SizeF is a struct passed by value, so adding 4 px of slack changes only this local
            // copy.
            defaultlayoutArea.Width += 4;
            int maxWidth = 0, maxHeight = 0;
            for (int i = 0; i < categoryList.Count; i++)
            {
                CategoryLabelRender2007 category = (CategoryLabelRender2007)categoryList[i];
                string tickLabel = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, category.LabelValue,
                    category.SourceFormat, category.IsCulture, chart.IsDate1904);
                int tickNum = GetCategoryChildrenCount(category);
                SizeF ltSize = new SizeF(defaultlayoutArea.Width, defaultlayoutArea.Height);
                // The label's span is its leaf count times unitWidth. It becomes the wrap width
                // only when it is narrower than the layout area and wider than the longest word,
                // so wrapping never splits a word. With unitWidth 20, 3 leaves, area width 104 and
                // a longest word of 45, the wrap width is 60.
                float baseSize = (float)(tickNum * unitWidth);
                float maxWordSize = TextHelperChart2007.GetMaxWordSize(g, chart.IsCallByPdf, tickLabel, tickLabels.Font, true);
                if (baseSize < ltSize.Width && baseSize > maxWordSize)
                    ltSize.Width = baseSize;
                Size size = TextHelperChart2007.GetTextBorderSize(g, tickLabel, rotation, tickLabels.Font,
                    ltSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);
                if (size.Width > maxWidth)
                    maxWidth = size.Width;
                if (size.Height > maxHeight)
                    maxHeight = size.Height;
            }
            return new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Set the y axis labels has enough size for first and last label. value axis label turn will be ignored.
        /// </summary>
        internal static void SetValueAxisLabelOutOfRange(AbstractGraphics g, AxisRender2007 axis,
            SeriesRender2007 firstSeries, bool isDisplayAxisSameAsBar)
        {
            // Returns early when there are no labels or no scales, and leaves the axis overhang
            // values as they were.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None ||
                axis.Scales.Count == 0)
                return;
            ChartRender2007 chart = axis.Chart;
            // A missing first point gives an empty format, the culture flag true and no linked
            // source.
            ChartPointRender2007 firstPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            ChartTypeChart chartType = firstSeries.ResembleType;
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            string yValueFormat = firstPoint != null ? firstPoint.YFormat : "";
            bool yValueIsCulture = firstPoint != null ? firstPoint.YValueIsCulture : true;
            bool linkedSource = false;
            if (tickLabels.LinkedSource && firstPoint != null)
                linkedSource = true;
            int leftOrBottom = 0;
            int rightOrTop = 0;
            // The rounding digit count comes from the major unit, or from its log for logarithmic
            // axes, so both end labels match the text the axis would draw.
            double scaleUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            int decuple = UtilDrawing.GetDecuple(scaleUnit);

            for (int i = 0; i < axis.Scales.Count; i++)
            {
                // Only the first and last scales can overhang the axis ends, so the middle ones
                // are skipped.
                if (i != 0 && i != axis.Scales.Count - 1)
                    continue;
                double scale = Convert.ToDouble(axis.Scales[i]);
                string scaleText = GetValueScaleText(axis, scale, decuple,
                    chartType, yValueFormat, linkedSource, yValueIsCulture);
                Size textSize = TextHelperChart2007.GetTextBorderSize(chart.Graphics, scaleText, tickLabels.Rotation, tickLabels.Font,
                    chart.PlotAreaInternal.DefaultRect.Size,
                    TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);
                // Half the label extent along the axis overhangs the end tick: half the width on a
                // horizontal bar value axis, half the height otherwise. With only one scale, both
                // branches run on i = 0 and both sides are set. A 40x12 label on a vertical axis
                // gives 6.
                if (i == 0)
                {
                    if (isDisplayAxisSameAsBar)
                        rightOrTop = textSize.Width / 2;
                    else
                        leftOrBottom = textSize.Height / 2;
                }
                if (i == axis.Scales.Count - 1)
                {
                    if (isDisplayAxisSameAsBar)
                        leftOrBottom = textSize.Width / 2;
                    else
                        rightOrTop = textSize.Height / 2;
                }
            }
            // Reversed plot order puts the first scale at the opposite end, so the two sides are
            // swapped.
            if (axis.IsPlotOrderReversed)
            {
                int temp = leftOrBottom;
                leftOrBottom = rightOrTop;
                rightOrTop = temp;
            }
            axis.TickMarkLabelOutOfRangeLeftOrBottom = leftOrBottom;
            axis.TickMarkLabelOutOfRangeRightOrTop = rightOrTop;
        }

        static string GetValueScaleText(AxisRender2007 axis, double scaleVal, int decuple,
            ChartTypeChart chartType, string yValueFormat, bool linkedSource, bool yValueIsCulture)
        {
            // Rounds to decuple digits only below 15, which keeps the label text free of
            // floating-point noise such as 0.30000000000000004.
            if (decuple < 15)
                scaleVal = UtilDrawing.MathRound(scaleVal, decuple);
            ChartRender2007 chart = axis.Chart;
            // Logarithmic scales hold log values, so they are raised back to real values for
            // display.
            double showVal = axis.IsLogarithmic ? axis.GetPowerValue(scaleVal) : scaleVal;

            // Percent axes force the "0%" format and skip display-unit scaling. Otherwise a
            // non-log value is multiplied by 10 raised to the display unit log, so 2 with a log of
            // 3 shows 2000.
            if (axis.IsPercent)
                yValueFormat = "0%";
            else
                showVal = axis.IsLogarithmic ? showVal : showVal * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

            string showTxt = "";
            // Linked labels use the series number format. Other labels use the axis tick label
            // format through FormatScale.
            if (linkedSource)
            {
                showTxt = DataLabelsHelperChart2007.FormatScale(axis.Chart.FormatRelInfo, showVal,
                    yValueFormat, yValueIsCulture, chart.IsDate1904);
            }
            else
            {
                showTxt = FormatScale(axis, showVal);
            }
            return showTxt;
        }

        internal static DateTime DaysToDateTime(double val, bool date1904)
        {
            // Converts a serial day number to a DateTime in the 1900 or 1904 date system.
            return UtilDrawing.GetDateTimeFromDouble(val, date1904);
        }

        internal static int DateTimeToDays(DateTime dateTime, bool date1904)
        {
            // The cast truncates any fractional day, so time of day is dropped.
            return (int)UtilDrawing.GetDoubleFromDateTime(dateTime, date1904);
        }

        internal static string FormatScale(AxisRender2007 axis, Object scale)
        {
            // Formats one scale value with the axis tick label format, with special handling for
            // time-scale category axes.
            string format = axis.TickLabelsInternal.Format;
            bool isCulture = axis.TickLabelsInternal.IsCulture;
            string strTem = "";
            ChartRender2007 chart = axis.Chart;
            if ((axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2) &&
                axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                // Time-scale values are whole serial days; Convert.ToInt32 rounds any fraction.
                DateTime dateTime = DaysToDateTime(Convert.ToInt32(scale), axis.Chart.IsDate1904);
                if (format != "")
                {
                    // The converted string is discarded. The call only checks that the custom
                    // format can format this date, and an exception switches to the default format
                    // for the base unit.
                    try
                    {
                        CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, dateTime, format, chart.IsDate1904);
                    }
                    catch
                    {
                        if (axis.BaseUnitScale == TimeUnitChart.Days)
                            format = "M/d/yyyy";
                        else if (axis.BaseUnitScale == TimeUnitChart.Months)
                            format = "MMM-yy";
                        else
                            format = "yyyy";
                    }
                }
                else
                {
                    // Without a format, the base unit selects the default: days give "M/d/yyyy",
                    // months give "MMM-yy", and years give "yyyy".
                    if (axis.BaseUnitScale == TimeUnitChart.Days)
                        format = "M/d/yyyy";
                    else if (axis.BaseUnitScale == TimeUnitChart.Months)
                        format = "MMM-yy";
                    else
                        format = "yyyy";
                }
                // In the 1900 date system, serial 60 is formatted from the raw scale, not from a
                // DateTime. When the format shows a day, every "28" in the result is rewritten as
                // "29". Other serials go through the DateTime path below.
                if (Convert.ToInt32(scale) == 60 && !chart.IsDate1904)
                {
                    strTem = CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, scale, format);
                    if (format.IndexOf('d') >= 0 && strTem.IndexOf("28") >= 0)//not efficient,but ok
                        strTem = strTem.Replace("28", "29");
                }
                else
                {
                    strTem = CellStringConverterChart.GetConvertedString(axis.Chart.FormatRelInfo, dateTime, format, chart.IsDate1904);
                }
            }
            else
            {
                // Text category axes show the raw value unchanged. A null scale falls through to
                // the number formatter.
                if (axis.IsTextCategory && scale != null)
                    return scale.ToString();
                strTem = DataLabelsHelperChart2007.FormatScale(axis.Chart.FormatRelInfo, scale, format, isCulture, chart.IsDate1904);
            }
            return strTem;
        }

        internal static int GetCountOfbaseUnit(TimeUnitChart baseUnitScale, int maxValue, int minValue, bool date1904)
        {
            // Counts whole base units between the two serials. Months ignore the day: January 31
            // to February 1 counts 1.
            int cout;
            DateTime dtmax = DaysToDateTime(maxValue, date1904);
            DateTime dtmin = DaysToDateTime(minValue, date1904);

            if (baseUnitScale == TimeUnitChart.Days)
            {
                // Serials are whole days, so their difference is the day count.
                cout = maxValue - minValue;
            }
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                cout = (dtmax.Year - dtmin.Year) * 12 + dtmax.Month - dtmin.Month;
            }
            else
            {
                cout = dtmax.Year - dtmin.Year;
            }
            return cout;
        }

        internal static int GetCellingCountOfbaseUnit(TimeUnitChart baseUnitScale, int maxValue, int minValue, bool date1904)
        {
            // Like GetCountOfbaseUnit, but a partial month or year at the end is rounded up.
            int cout;
            DateTime dtmax = DaysToDateTime(maxValue, date1904);
            DateTime dtmin = DaysToDateTime(minValue, date1904);

            if (baseUnitScale == TimeUnitChart.Days)
            {
                cout = maxValue - minValue;
            }
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                cout = (dtmax.Year - dtmin.Year) * 12 + dtmax.Month - dtmin.Month;
                // A later day of the month adds one. January 15 to March 20 gives 3, while January
                // 15 to March 10 gives 2.
                if (dtmax.Day - dtmin.Day > 0)
                    cout++;
            }
            else
            {
                cout = dtmax.Year - dtmin.Year;
                // Adds one year when the max date's month and day fall later in the year than the
                // min date's.
                if (dtmax.Month > dtmin.Month || (dtmax.Month == dtmin.Month && dtmax.Day > dtmin.Day))
                    cout++;
            }
            return cout;
        }

        internal static int GetNextScale(TimeUnitChart baseUnitScale, TimeUnitChart stepScale, int step, int start, bool date1904)
        {
            // Steps a serial forward by step units of stepScale, interpreted for the axis base
            // unit, and returns the new serial.
            DateTime dt = DaysToDateTime(start, date1904);
            DateTime res;
            if (baseUnitScale == TimeUnitChart.Days)
            {
                // A day step on a day base is plain serial addition, so no DateTime round trip is
                // made.
                if (stepScale == TimeUnitChart.Days)
                    return start + step;
                else if (stepScale == TimeUnitChart.Months)
                {
                    res = dt.AddMonths(step);
                    int monthDays = DateTime.DaysInMonth(dt.Year, dt.Month);
                    // A start on a month end stays on the month end. AddMonths keeps the day
                    // number, so February 28 in a non-leap year plus one month is March 28, which
                    // is then pushed to March 31.
                    if (dt.Day == monthDays)
                    {
                        monthDays = DateTime.DaysInMonth(res.Year, res.Month);
                        if (monthDays > res.Day)
                            res = res.AddDays(monthDays - res.Day);
                    }
                }
                else
                    res = dt.AddYears(step);
            }
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                // On a month base, a year step uses AddYears and every other step unit advances by
                // months.
                if (stepScale == TimeUnitChart.Months)
                    res = dt.AddMonths(step);
                else
                {
                    if (stepScale == TimeUnitChart.Days ||
                        stepScale == TimeUnitChart.Months)
                        res = dt.AddMonths(step);
                    else
                        res = dt.AddYears(step);
                }
            }
            else
            {
                // A year base always advances by years, whatever stepScale is.
                res = dt.AddYears(step);
            }
            return DateTimeToDays(res, date1904);
        }

        internal static int FormatDateTime(TimeUnitChart baseUnitScale, int val, bool date1904)
        {
            // Snaps a serial to the start of its base unit: days are unchanged, months move to the
            // 1st, and years move to January 1.
            if (baseUnitScale == TimeUnitChart.Days)
                return val;
            else if (baseUnitScale == TimeUnitChart.Months)
            {
                DateTime dt = DaysToDateTime(val, date1904);
                DateTime newDt = new DateTime(dt.Year, dt.Month, 1);
                return DateTimeToDays(newDt, date1904);
            }
            else
            {
                DateTime dt = DaysToDateTime(val, date1904);
                DateTime newDt = new DateTime(dt.Year, 1, 1);
                return DateTimeToDays(newDt, date1904);
            }
        }

        /// <summary>
        /// Counts the leaf labels under a category, where a leaf counts as 1. A parent with one
        /// leaf child and one child holding three leaves gives 4.
        /// </summary>
        internal static int GetCategoryChildrenCount(CategoryLabelRender categoryLabel)
        {
            int result = 0;
            if (categoryLabel.Children == null || categoryLabel.Children.Count == 0)
            {
                return 1;
            }
            for (int i = 0; i < categoryLabel.Children.Count; i++)
            {
                result += GetCategoryChildrenCount(categoryLabel.Children[i]);
            }
            return result;
        }

        /// <summary>
        /// Counts levels by following the first child until Children is null.
        /// </summary>
        private static int GetCategoryDeep(CategoryLabelRender2007 categoryLabel)
        {
            int deep = 0;
            while ((categoryLabel).Children != null)
            {
                deep++;
                categoryLabel = (CategoryLabelRender2007)(object)(categoryLabel).Children[0];
            }
            return deep;
        }

        private static void RenderParentCategoryLabel(AbstractGraphics g, ArrayList[] categoryList, float labelX, float labelY, float xLabelOffset,
            bool isPlus, AxisRender2007 axis, double unitWidth, TickLabelsRender2007 tickLabels, TextAlignmentTypeChart vAlign, float lineStartY, Rectangle plotAreaRect, bool isDisplayAxisSameAsBar)
        {
            // Draws each row of a multi-level category axis. Each label is a box whose width is
            // its leaf count times unitWidth, with separator lines between boxes and child split
            // lines through the rows.
            ChartRender2007 chart = tickLabels.Axis.Chart;
            // rowIndex stays 0, so measuring and drawing use rotation 0 and the wide-word branch's
            // row test passes in every row.
            int rowIndex = 0;
            float tempLabelY = labelY;
            for (int j = 0; j < categoryList.Length; j++)
            {
                IList list = categoryList[j];
                SizeF ltSize = new SizeF(0, 0);
                // Each label gets an equal share of the plot side along the axis, and the other
                // side is capped at half the plot area. For a bar chart the axis runs vertically.
                if (isDisplayAxisSameAsBar)
                {
                    ltSize.Height = (float)plotAreaRect.Height / list.Count;
                    ltSize.Width = plotAreaRect.Width * 0.5f;
                }
                else
                {
                    ltSize.Width = (float)plotAreaRect.Width / list.Count;
                    ltSize.Height = plotAreaRect.Height * 0.5f;
                }
                Size categorySize = GetMaxCategoryListSize(g, list, rowIndex, tickLabels, ltSize, unitWidth);
                float tempLabelX = labelX;
                for (int k = 0; k < list.Count; k++)
                {
                    CategoryLabelRender2007 category = (CategoryLabelRender2007)list[k];
                    string tickLabel = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, category.LabelValue,
                        category.SourceFormat, category.IsCulture, chart.IsDate1904);
                    int tickNum = GetCategoryChildrenCount(category);
                    float longSize = (float)(tickNum * unitWidth);
                    float ltx;
                    // Reversed plot order lays the boxes out toward decreasing coordinates, so
                    // each box starts longSize before the cursor.
                    if (!axis.IsPlotOrderReversed)
                        ltx = tempLabelX;
                    else
                        ltx = tempLabelX - longSize;
                    // isPlus rows grow toward increasing coordinates from the cursor. Otherwise
                    // the box sits just before the cursor.
                    float lty = isPlus ? tempLabelY : tempLabelY - categorySize.Height;
                    RectangleF rect = new RectangleF(ltx, lty, longSize, categorySize.Height);
                    float maxWordSize = TextHelperChart2007.GetMaxWordSize(g, chart.IsCallByPdf, tickLabel, tickLabels.Font, true);
                    // The box is widened when the longest word does not fit. In the first row with
                    // more than two rows and a word over 1.5 times the span, the box becomes the
                    // word width plus spacing, centered. The spacing is 2, or the exact width /
                    // span * 10 when the text exceeds 3.5 spans: a span of 20 with text 80 wide
                    // gives 40.
                    if (longSize < maxWordSize)
                    {
                        if (maxWordSize > longSize * 1.5f && rowIndex == 0 && categoryList.Length > 2)
                        {
                            rect.X -= (maxWordSize - longSize) / 2;
                            float space = 2;
                            SizeF exactSize = TextHelperChart2007.GetExactTextSize(g, tickLabel, tickLabels.Font);
                            if (exactSize.Width > longSize * 3.5f)
                                space = exactSize.Width / longSize * 10;
                            rect.X -= space / 2;
                            rect.Width = maxWordSize + space;
                        }
                        else
                        {
                            // Otherwise the box grows to the row's equal share of the plot and
                            // stays centered on its span.
                            rect.X -= (ltSize.Width - longSize) / 2;
                            rect.Width = ltSize.Width;
                        }
                    }
                    RenderExactLabel(g, Rectangle.Round(rect), tickLabel, rowIndex, tickLabels.Font, tickLabels.FontColor,
                        TextAlignmentTypeChart.Center, vAlign);

                    // Draws the separator at the start of this label, from the axis line down to
                    // the current row.
                    axis.AxisLineInternal.Paint(tempLabelX, lineStartY, tempLabelX, tempLabelY);

                    if (axis.MajorTickMark != TickMarkTypeChart.None)
                    {
                        // Child split lines run through this row and its gap, so they reach the
                        // row's far edge.
                        float lineEndY2 = isPlus ? tempLabelY + (xLabelOffset + categorySize.Height) : tempLabelY - (xLabelOffset + categorySize.Height);
                        RenderChildrenSplitLine(g, category.Children, tempLabelX, lineStartY, lineEndY2, isPlus, axis, unitWidth);
                    }
                    if (!axis.IsPlotOrderReversed)
                        tempLabelX += longSize;
                    else
                        tempLabelX -= longSize;
                }
                // Closes the row with a separator after the last label.
                axis.AxisLineInternal.Paint(tempLabelX, lineStartY, tempLabelX, tempLabelY);
                // Moves the cursor to the next row by the label offset plus this row's tallest
                // label.
                if (isPlus)
                    tempLabelY += xLabelOffset + categorySize.Height;
                else
                    tempLabelY -= xLabelOffset + categorySize.Height;
            }
        }

        private static void RenderChildrenSplitLine(AbstractGraphics g, List<CategoryLabelRender> categoryLabelList,
            float startX, float startY, float endY, bool isPlus, AxisRender2007 axis, double unitWidth)
        {
            // Draws a split line at the end of each child's span, moving by leaf count times
            // unitWidth. With unitWidth 30 and children of 1 and 2 leaves, lines fall at start+30
            // and start+90.
            float tem = startX;
            for (int i = 0; i < categoryLabelList.Count; i++)
            {
                CategoryLabelRender2007 category = (CategoryLabelRender2007)(object)categoryLabelList[i];
                int tickNum = GetCategoryChildrenCount(category);
                float longSize = (float)(tickNum * unitWidth);
                if (!axis.IsPlotOrderReversed)
                    tem += longSize;
                else
                    tem -= longSize;
                axis.AxisLineInternal.Paint(tem, startY, tem, endY);
            }
        }

        internal static AxisRender2007 GetOtherAxis(AxisRender2007 axis)
        {
            // Pairs each category axis with the value axis of the same group, and each value axis
            // with its category axis. Any other axis type gives null.
            AxisRender2007 otherAxis = null;
            if (axis.AxisType == AxisTypeChart.X)
                otherAxis = axis.Chart.ValueAxisInternal;
            else if (axis.AxisType == AxisTypeChart.X2)
                otherAxis = axis.Chart.Value2AxisInternal;
            else if (axis.AxisType == AxisTypeChart.Y)
                otherAxis = axis.Chart.CategoryAxisInternal;
            else if (axis.AxisType == AxisTypeChart.Y2)
                otherAxis = axis.Chart.Category2AxisInternal;
            return otherAxis;
        }

        /// <summary>
        /// Do not guaranteed the align will be same with excel, align center will be considered.
        /// </summary>
        public static void RenderLabel(AbstractGraphics g, Rectangle rect, string text,
            int rotation, TextOptions txtOpt, Font font, Color fontColor,
            TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, bool isCallByPdf)
        {
            // Forwards with no default string format, so a fresh StringFormat is used.
            RenderLabel(g, rect, text, rotation, txtOpt, font, fontColor, horizontalAlignment, verticalAlignment, null, isCallByPdf);
        }

        /// <summary>
        /// Do not guaranteed the align will be same with excel, align center will be considered.
        /// </summary>
        public static void RenderLabel(AbstractGraphics g, Rectangle rect, string text,
            int rotation, TextOptions txtOpt, Font font, Color fontColor,
            TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment, StringFormat defaultStringFormat, bool isCallByPdf)
        {
            // A default format is copied, so setting alignment and flags leaves the caller's
            // object unchanged.
            StringFormat style;
            if (defaultStringFormat == null)
                style = new StringFormat();
            else
                style = new StringFormat(defaultStringFormat);
            style.Alignment = TextHelperChart2007.GetStringAlignment(horizontalAlignment);
            style.LineAlignment = TextHelperChart2007.GetStringAlignment(verticalAlignment);
            style.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            System.Drawing.Drawing2D.GraphicsState stateGraphics = null;
            Brush brush = new SolidBrush(fontColor);
            // The case is chosen by absolute angle, but the transform uses the signed angle, so
            // -90 and 90 draw in opposite directions.
            switch (Math.Abs(rotation))
            {
                case 0:
                    // Text-options drawing is tried first, and DrawString is used only when it
                    // reports that it did not draw.
                    if (!UtilDrawing.DrawStringWithTextOptions(g, text, rect, txtOpt, font, fontColor, horizontalAlignment, verticalAlignment, isCallByPdf, UtilDrawing.IsRTL(text)))
                    {
                        g.DrawString(text, font, brush, rect, style);
                    }
                    break;
                case 90:
					// Saving the state lets Restore undo the translate and rotate, so later
					// drawing on g is unaffected.
					stateGraphics = g.Save();
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);// moves the transformation 
                    g.RotateTransform(-rotation);
                    // The rectangle is recentered on the origin with width and height swapped, so
                    // text laid along the rotated axis keeps the original footprint.
                    rect = new Rectangle(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                    if (!UtilDrawing.DrawStringWithTextOptions(g, text, rect, txtOpt, font, fontColor, horizontalAlignment, verticalAlignment, isCallByPdf, UtilDrawing.IsRTL(text)))
                        g.DrawString(text, font, brush, rect, style);
					g.Restore(stateGraphics);
                    break;
                default:
					stateGraphics = g.Save();
                    // The diagonal is the longest line that fits the box, so the text is measured
                    // against it without wrapping.
                    double diagonal = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    // This assignment replaces all format flags, so MeasureTrailingSpaces set
                    // earlier no longer applies here.
                    style.FormatFlags = StringFormatFlags.NoWrap;
                    SizeF rotationArea = g.MeasureString(text, font, (int)diagonal, style);
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);// moves the transformation 
                    g.RotateTransform(-rotation);
                    // The measured text box is centered on the translated origin, so the label
                    // rotates about the center of rect.
                    RectangleF r = new RectangleF(-rotationArea.Width / 2, -rotationArea.Height / 2, rotationArea.Width, rotationArea.Height);
                    if (!UtilDrawing.DrawStringWithTextOptions(g, text, Rectangle.Round(r), txtOpt, font, fontColor, horizontalAlignment, verticalAlignment, isCallByPdf, UtilDrawing.IsRTL(text)))
                        g.DrawString(text, font, brush, r, style);
					g.Restore(stateGraphics);
                    break;
            }
            brush.Dispose();
        }

        public static void RenderExactLabel(AbstractGraphics g, Rectangle rect, string text,
            int rotation, Font font, Color fontColor,
            TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment)
        {
            // Widens the integer rectangle to floats and delegates to the float overload.
            RectangleF realRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            RenderExactLabel(g, realRect, text, rotation, font, fontColor, horizontalAlignment, verticalAlignment);
        }

        /// <summary>
        /// Renders the label with typographic string format inside a float rectangle.
        /// </summary>
        public static void RenderExactLabel(AbstractGraphics g, RectangleF rect, string text,
            int rotation, Font font, Color fontColor,
            TextAlignmentTypeChart horizontalAlignment, TextAlignmentTypeChart verticalAlignment)
        {
            // The typographic format avoids the extra padding of the default format, so text fits
            // the computed boxes exactly.
            StringFormat style = new StringFormat(StringFormat.GenericTypographic);
            style.Alignment = TextHelperChart2007.GetStringAlignment(horizontalAlignment);
            style.LineAlignment = TextHelperChart2007.GetStringAlignment(verticalAlignment);
            System.Drawing.Drawing2D.GraphicsState stateGraphics = null;
            Brush brush = new SolidBrush(fontColor);
            switch (Math.Abs(rotation))
            {
                case 0:
                    g.DrawString(text, font, brush, rect, style);
                    break;
                case 90:
					stateGraphics = g.Save();
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);// moves the transformation 
                    g.RotateTransform(-rotation);
                    rect = new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width);
                    // Only the 90-degree case trims overflowing text with an ellipsis.
                    style.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(text, font, brush, rect, style);
                    g.Restore(stateGraphics);
                    break;
                default:
					stateGraphics = g.Save();
                    double diagonal = Math.Sqrt(Math.Pow(rect.Width, 2) + Math.Pow(rect.Height, 2));
                    style.FormatFlags = StringFormatFlags.NoWrap;
                    // As in RenderLabel, the text is measured without wrapping against the box
                    // diagonal, then drawn centered on the rotated origin.
                    SizeF rotationArea = g.MeasureString(text, font, (int)diagonal, style);
                    g.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);// moves the transformation 
                    g.RotateTransform(-rotation);
                    RectangleF newRect = new RectangleF(-rotationArea.Width / 2, -rotationArea.Height / 2,
                        rotationArea.Width, rotationArea.Height);
                    g.DrawString(text, font, brush, newRect, style);
                    g.Restore(stateGraphics);
                    break;
            }
            brush.Dispose();
        }

        /// <summary>
        /// transForm is the start point to render the text.
        /// </summary>
        [JavaThrows(true)]
        internal static void RenderAxisLabelByRotation(AbstractGraphics g, ChartRender2007 chart, string text, PointF transForm, SizeF layoutArea,
            int rotation, Font font, Color fontColor, AxisPositionTypeChart axisPositionType)
        {
            // The state is saved first because several translations and a rotation are applied
            // before drawing.
            System.Drawing.Drawing2D.GraphicsState stateGraphics = g.Save();
            Brush brush = new SolidBrush(fontColor);
            StringFormat style = new StringFormat(StringFormat.GenericTypographic);
            style.Trimming = StringTrimming.EllipsisCharacter;
            // The unrotated text size drives all the geometry below.
            SizeF _size = g.MeasureString(text, font, transForm, new StringFormat(StringFormat.GenericTypographic));

            // Only the magnitude of the angle sets the horizontal footprint, and the sign is
            // handled by the rotation and alignment.
            double liteRadian = (Math.Abs(rotation)) / 180.0 * Math.PI;
            // This is the horizontal extent of the rotated text: width times cos plus height times
            // sin. A 100x10 label at 30 degrees spans 86.6+5=91.6.
            float valueFromOrigonToFarestPointOfString = (float)(_size.Width * Math.Cos(liteRadian) + _size.Height * Math.Sin(liteRadian));
            float lengthOfRotationString = 0;
            if (valueFromOrigonToFarestPointOfString <= layoutArea.Width)
            {
                lengthOfRotationString = _size.Width;
            }
            else
            {
                // When the footprint exceeds the layout width, the text length is cut so the
                // footprint equals it. With a layout width of 80, (80-5)/0.866 gives about 86.6,
                // and ellipsis trimming shortens the drawn text.
                lengthOfRotationString = (float)((layoutArea.Width - _size.Height * Math.Sin(liteRadian)) / Math.Cos(liteRadian));
            }
            // Shifts of 40% of the text height along the rotated components, plus a gap of 10% of
            // the height, move the text off the anchor.
            float xTrans = (float)(_size.Height * 0.8 * Math.Sin(liteRadian)) / 2;
            float yTrans = (float)(_size.Height * 0.8 * Math.Cos(liteRadian)) / 2;
            float xStartHelper = _size.Height * 0.1f;
            g.TranslateTransform(transForm.X, transForm.Y);
            g.RotateTransform(-rotation);
            RectangleF rect = RectangleF.Empty;
            // On a bottom axis, positive rotation right-aligns the text so it ends at the anchor,
            // and negative rotation left-aligns it so it starts there. The rectangle is centered
            // vertically on the anchor line.
            if (axisPositionType == AxisPositionTypeChart.Bottom)
            {
                if (rotation > 0)
                {
                    rect = new RectangleF(-lengthOfRotationString, 0, lengthOfRotationString, _size.Height);
                    style.Alignment = StringAlignment.Far;
                    g.TranslateTransform(-xStartHelper, yTrans);
                }
                else
                {
                    rect = new RectangleF(0, 0, lengthOfRotationString, _size.Height);
                    style.Alignment = StringAlignment.Near;
                    g.TranslateTransform(xStartHelper, yTrans);
                }
                rect.Y -= _size.Height / 2;
            }
            else if (axisPositionType == AxisPositionTypeChart.Top)
            {
                // A top axis mirrors the bottom case: the sign test is flipped and the vertical
                // shift is negated.
                if (rotation < 0)
                {
                    rect = new RectangleF(-lengthOfRotationString, 0, lengthOfRotationString, _size.Height);
                    style.Alignment = StringAlignment.Far;
                    g.TranslateTransform(-xStartHelper, -yTrans);
                }
                else
                {
                    rect = new RectangleF(0, 0, lengthOfRotationString, _size.Height);
                    style.Alignment = StringAlignment.Near;
                    g.TranslateTransform(xStartHelper, -yTrans);
                }
                rect.Y -= _size.Height / 2;
            }
            else if (axisPositionType == AxisPositionTypeChart.Left)
            {
                // Left and right axes right-align or left-align the text against the anchor and
                // shift it horizontally away from the axis.
                rect = new RectangleF(-lengthOfRotationString, -_size.Height / 2, lengthOfRotationString, _size.Height);
                style.Alignment = StringAlignment.Far;
                g.TranslateTransform(-xTrans, 0);
            }
            else
            {
                rect = new RectangleF(0, -_size.Height / 2, lengthOfRotationString, _size.Height);
                style.Alignment = StringAlignment.Near;
                g.TranslateTransform(xTrans, 0);
            }

            //strangth rect of tick label
            rect.Height += 3;
            // The slack keeps typographically measured text from being clipped or trimmed by the
            // exact-sized rectangle.
            rect.Width += 1;
            g.DrawString(text, font, brush, rect, style);
            brush.Dispose();
            // Restore removes every translation and rotation applied above.
            g.Restore(stateGraphics);

        }
    }
}
