/*
 * Chooses tick steps and rebuilds tick scales for value axes of 2007-style charts, and estimates
 * how much room the tick labels need. Steps move along a 1, 2, 5, 10 digit sequence: AddStep makes
 * a step coarser and ReduceStep makes it finer, and each undoes the other for such steps.
 * AdjustValueAxisStepForBarChart picks a direction from the ends of axis.Scales and the auto
 * flags. AdjustStep then compares the pixel spacing per interval with the tick-label font height
 * and rebuilds axis.Scales through GetYScale2. AdjustStepForGeneralChart works from computed
 * bounds instead and tunes the step by interval count. The digit parsing reads strings produced
 * under the current culture and matches them against that culture's decimal separator.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Reserved for internal use.
    /// </summary>
    internal partial struct Chart2DHelperChart2007
    {
        /// <summary>
        /// Used in this file as the default interval limit, the bubble interval threshold, the tens
        /// multiplier in GetLargeScale and a count bound in GetTickLabelsLength.
        /// </summary>
        internal const int PlotBlank = 10;
   
        /// <summary>
        /// Used in this file only as the per-interval padding that GetTickLabelsLength adds for
        /// Column charts with exactly two intervals.
        /// </summary>
        internal const int DataTableBlank = 14;

        #region Axis

        /// <summary>
        /// Estimates the total pixel length the tick labels need along the axis. It measures the
        /// longest interior label, multiplies its size by the interval count and adds padding
        /// chosen by chart type. Returns 0 when tick labels are hidden.
        /// </summary>
        internal static int GetTickLabelsLength(AbstractGraphics g,  AxisRender2007 axis,
             bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries, Rectangle rect)
        {
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
            {
                return 0;
            }
            else
            {
                ChartTypeChart type = firstSeries.ResembleType;
                ChartRender2007 chart = axis.Chart;
                TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
                ChartPointRender2007 chartpoint = firstSeries.PointsInternal.getInternalChartPoint(0);

                // Number format and culture flag come from the first point of the first series, Y
                // values by default and X values for X or X2 axes; with no point the format stays
                // null.
                string format = chartpoint != null ? chartpoint.YFormat : null;

                bool isCulture = chartpoint != null && chartpoint.YValueIsCulture;
                if (chartpoint != null && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                {
                    format = chartpoint.XFormat;
                    isCulture = chartpoint.XValueIsCulture;
                }

                // Source-linked formatting is used only when a chart point exists to supply the
                // format.
                bool isLinkedSource = false;
                if (tickLabels.LinkedSource && chartpoint != null)
                {
                    isLinkedSource = true;
                }

                //Scale string
                string blankScale = "";
                string str = "";
                // Only interior scales are scanned, so the first and last labels never set the
                // measured width; with two or fewer scales blankScale stays empty.
                for (int i = 1; i < axis.Scales.Count - 1; i++)
                {
                    str = string.Empty;
                    if (axis.Scales[i] is double)
                    {
                        double scale = (double)axis.Scales[i];
                        // Percent-stacked values are stored on a 0 to 100 scale, so they are
                        // divided by 100 and shown with a percent format. Example: 40 becomes 0.4
                        // and is formatted as 40%.
                        if (Is100PercentStacked(type))
                        {
                            scale = scale / 100;
                            format = "0%";
                        }
                        // The value is rescaled by ten to the power returned by GetDisplayUnitLog
                        // before formatting, so the measured text matches the label actually
                        // drawn.
                        scale = scale * Math.Pow(10, (double)axis.DisplayUnitInternal.GetDisplayUnitLog());
                        if (isLinkedSource)
                        {
                            str = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, scale, format, isCulture, chart.IsDate1904);
                        }
                        else
                        {
                            str = AxisHelperChart2007.FormatScale(axis, scale);
                        }
                    }
                    else if (axis.Scales[i] is string)
                    {
                        str = (string)axis.Scales[i];
                    }
                    // Only the longest string is kept. Its measured size stands for every label.
                    if (str.Length > blankScale.Length)
                    {
                        blankScale = str;
                    }
                }
                Size rectSize = new Size(rect.Width, rect.Height);
                Size size;
                // Y axes of non-bar charts are measured with GetExactTextBorderSize; every other
                // case uses GetTextBorderSize, which also takes the label's VertType.
                if (tickLabels.Rotation == 0)
                {
                    if (axis.IsY && !IsBarChart(type))
                    {
                        size = TextHelperChart2007.GetExactTextBorderSize(axis.Chart.Graphics, blankScale, tickLabels.Rotation,
                             tickLabels.Font, rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    }
                    else
                    {
                        size = TextHelperChart2007.GetTextBorderSize(axis.Chart.Graphics, blankScale, tickLabels.Rotation,
                            tickLabels.Font, rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);
                    }
                }
                else
                {
                    if (axis.IsY && !IsBarChart(type))
                    {
                        size = TextHelperChart2007.GetExactTextBorderSize(axis.Chart.Graphics, blankScale, tickLabels.Rotation,
                            tickLabels.Font, rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    }
                    else
                    {
                        size = TextHelperChart2007.GetTextBorderSize(axis.Chart.Graphics, blankScale, tickLabels.Rotation,
                            tickLabels.Font, rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);
                    }
                }
                float length = 0;

                // Number of intervals between scales, one less than the scale count.
                int maxNum = axis.Scales.Count - 1;

                // When isDisplayAxisSameAsBar is set, label widths are summed; otherwise heights
                // are. Example: 6 scales and a height of 12 give 5 × 12 = 60.
                if (isDisplayAxisSameAsBar)
                {
                    length += size.Width * maxNum;
                }
                else
                {
                    length += size.Height * maxNum;
                }

                switch (type)
                {
                    case ChartTypeChart.Radar:
                    case ChartTypeChart.RadarWithDataMarkers:
                    case ChartTypeChart.RadarFilled:
                        // Radar adds 2.2 per interval and then doubles the total. Example: 4
                        // intervals of height 12 give (48 + 8.8) × 2 = 113.6, returned as 114.
                        length += 2.2f * maxNum;
                        length *= 2;

                        break;
                    // Column padding per interval shrinks as the interval count grows. Example: 2
                    // intervals add 14 × 2 = 28; from 8 intervals on, it adds 1 per interval.
                    case ChartTypeChart.Column:
                        if (maxNum == 2)
                        {
                            length += Chart2DHelperChart2007.DataTableBlank * maxNum;
                        }
                        else if (maxNum == 3)
                        {
                            length += 0x8 * maxNum;
                        }
                        else if (maxNum == 4)
                        {
                            length += 3f * maxNum;
                        }
                        else if (maxNum == 5)
                        {
                            length += 2.5f * maxNum;
                        }
                        else if (maxNum == 6)
                        {
                            length += 1.25f * maxNum;
                        }
                        else if (maxNum == 7)
                        {
                            length += 1.2f * maxNum;
                        }
                        else
                        {
                            length += maxNum;
                        }
                        break;
                    case ChartTypeChart.ColumnStacked:
                        length += maxNum;
                        break;
                    case ChartTypeChart.Column100PercentStacked:
                        // For 100% stacked columns, padding is added only when there are fewer
                        // than 10 intervals.
                        if (maxNum < Chart2DHelperChart2007.PlotBlank)
                        {
                            length += maxNum;
                        }
                        break;
                    case ChartTypeChart.BarStacked:
                        length += maxNum;
                        break;
                    case ChartTypeChart.Scatter:
                        // Scatter padding applies only for 6 to 10 intervals.
                        if (maxNum > 5 && maxNum <= PlotBlank)
                        {
                            length += maxNum;
                        }
                        break;
                }
                // Rounds half up to the nearest whole pixel; length is never negative here.
                return (int)(length + 0.5);
            }
        }

        /// <summary>
        /// Convenience overload that never uses the enlarged step choice.
        /// </summary>
        private static void GetYScale(double val, out double step, out double maxScale)
        {
            GetYScale(val, out step, out maxScale, false);
        }

        /// <summary>
        /// Derives a tick step and a rounded-up axis end from one value, keeping its sign. Zero
        /// yields step 0 and max 0. Values up to 1 in magnitude are scaled by ten to the power from
        /// GetDecuple before GetLargeScale, and both results are divided back by the same factor,
        /// so they are in the value's own units.
        /// </summary>
        private static void GetYScale(double val, out double step, out double maxScale, bool enlarge)
        {
            step = 0;
            maxScale = 0;

            bool isPositive = true;
            // The sign is stripped here and restored at the end, so a negative input gives a
            // negative step and end. Example: -37 gives step -5 and max -40.
            if (val < 0) isPositive = false;
            val = Math.Abs(val);

            if (val > 1)
            {
                GetLargeScale(val, out step, out maxScale, enlarge);
            }
            else
            {
                if (val == 0.0)
                {
                    return;
                }
                int decuple = UtilDrawing.GetDecuple(val);
                double v = val * Math.Pow(10, decuple);
                GetLargeScale(v, out step, out maxScale, enlarge);
                step = step / Math.Pow(10, decuple);
                maxScale = maxScale / Math.Pow(10, decuple);
            }

            if (!isPositive)
            {
                step = -step;
                maxScale = -maxScale;
            }
        }

        /// <summary>
        /// Rounds a value up using its first two significant digits and picks a step of 2, 5 or 10
        /// units of the second digit's place. Example: 37 reads left 3, right 7; since 7 % 5 &gt; 0
        /// it rounds to 40 with step 5. Example: 12.3 gives max 14 with step 2.
        /// </summary>
        private static void GetLargeScale(double val, out double step, out double maxScale, bool enlarge)
        {
            char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            val = Math.Abs(val);
            step = 1;
            maxScale = 1;
            // Relies on ToString using the same culture as decimalSeparator. Scientific strings
            // are split so that only the mantissa's digits are read.
            string str = val.ToString();
            string eStr = "";
            if (str.IndexOf('E') > 0)
            {
                string[] sArray = str.Split('E');
                str = sArray[0];
                eStr = "E" + sArray[1];
            }
            // left is the leading digit. right is the next digit, skipping the decimal separator,
            // or 0 when only one digit exists. Example: "7.2" gives left 7, right 2.
            int left = int.Parse(str[0].ToString());
            int right = 0;
            if (str.Length > 1)
            {
                if (str[1] != decimalSeparator)
                {
                    right = int.Parse(str[1].ToString());
                }
                else
                {
                    right = int.Parse(str[2].ToString());
                }
            }
            // A leading 1 rounds right up to the next even digit. Example: 13 gives right 3 → 4,
            // so max 14 with step 2.
            if (left == 1)
            {
                int temp = right / 2;
                temp++;
                right = temp * 2;

                step = 2;
                // The enlarged variant switches to step 5 once right exceeds 3, and snaps right to
                // 5 below 8. Example: 13 then gives max 15 with step 5.
                if (enlarge)
                {
                    if (right > 3)
                    {
                        step = 5;
                        if (right < 8) right = 5;
                    }
                }
            }
            else if (left < 5)
            {
                // A leading 2 to 4 rounds up to the next half or whole ten of the leading place.
                // Example: 32 → 35, and 35 → 40.
                if (right % 5 > 0)
                {
                    left++;
                    right = 0;
                }
                else
                {
                    right = 5;
                }

                step = 5;
            }
            else
            {
                // A leading 5 to 9 rounds up to the next leading digit with a step of ten.
                // Example: 7 gives left 8, so max 8 with step 1.
                left++;

                step = 10;
                right = 0;
            }
            // length becomes the count of digits before the decimal separator. It shifts the
            // two-digit number left*10+right back to the value's magnitude: 12.3 has length 2, so
            // 14 × 10^0 = 14.
            int length = str.Length;
            int pos = str.IndexOf(decimalSeparator, 0);
            if (pos > 0)
            {
                length = pos;
            }

            if (eStr == "")
            {
                step = step * Math.Pow(10, length - 2);
                maxScale = (left * Chart2DHelperChart2007.PlotBlank + right) * Math.Pow(10, length - 2);

            }
            else
            {
                step = step * Math.Pow(10, length - 2);
                maxScale = (left * Chart2DHelperChart2007.PlotBlank + right) * Math.Pow(10, length - 2);
                // The split exponent is put back by string concatenation and reparsing. Example:
                // mantissa "1.5" with "E+20" yields max 1.6E+20.
                step = Convert.ToDouble(step.ToString() + eStr);
                maxScale = Convert.ToDouble(maxScale.ToString() + eStr);
            }
        }

        /// <summary>
        /// Makes a step coarser along 1, 2, 5, 10. A leading significant digit of 1 or 5 doubles
        /// it; any other digit multiplies by 2.5. Example: 2 → 5 → 10 → 20. A zero step stays zero,
        /// and the sign is kept.
        /// </summary>
        private static void AddStep(ref double step)
        {
            char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            bool isPositive = true;
            if (step < 0) isPositive = false;
            step = Math.Abs(step);

            // Exactly 1 is neither above nor below 1, so n stays 1 and the step doubles to 2.
            int n = 1;
            if (step > 1)
            {
                string str = step.ToString();
                n = int.Parse(str[0].ToString());
            }
            else if (step == 0.0)
            {
                step = 0;
                return;
            }

            // For fractions, the first digit that is neither zero nor the separator is the leading
            // digit. Example: 0.05 gives n = 5, so the step becomes 0.1.
            if (step < 1)
            {
                string str = step.ToString();
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != '0' && str[i] != decimalSeparator)
                    {
                        n = int.Parse(str[i].ToString());
                        break; ;
                    }
                }
            }
            if (n == 1 || n == 5)
            {
                step = 2 * step;
            }
            else
            {
                step = step * 5 / 2;
            }
            if (!isPositive)
            {
                step = -step;
            }
        }

        /// <summary>
        /// Makes a step finer along 10, 5, 2, 1. A leading digit of 1 or 2 halves it; any other
        /// digit multiplies by 0.4. Example: 10 → 5 → 2 → 1. Zero stays zero, and the sign is kept.
        /// For such steps this exactly undoes AddStep.
        /// </summary>
        private static void ReduceStep(ref double step)
        {
            char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            bool isPositive = true;
            if (step < 0) isPositive = false;
            step = Math.Abs(step);

            int n = 1;
            if (step > 1)
            {
                string str = step.ToString();
                n = int.Parse(str[0].ToString());
            }
            else if (step == 0.0)
            {
                step = 0;
                return;
            }

            if (step < 1)
            {
                string str = step.ToString();
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i] != '0' && str[i] != decimalSeparator)
                    {
                        n = int.Parse(str[i].ToString());
                        break; ;
                    }
                }
            }
            if (n == 1 || n == 2)
            {
                step = step / 2;
            }
            else
            {
                step = step * 2 / 5;
            }
            if (!isPositive)
            {
                step = -step;
            }
        }

        /// <summary>
        /// Chart types whose category axis holds numeric values: the bubble and scatter families.
        /// </summary>
        internal static bool IsValueCategory(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.Bubble:
                case ChartTypeChart.Bubble3D:
                case ChartTypeChart.Scatter:
                case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
                case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
                case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
                case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
                    return true;

            }
            return false;
        }

        /// <summary>
        /// True only for the listed stacked types; 100% stacked types are not included.
        /// </summary>
        private static bool IsStackedChart(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.AreaStacked:
                case ChartTypeChart.Area3DStacked:
                case ChartTypeChart.BarStacked:
                case ChartTypeChart.Bar3DStacked:
                case ChartTypeChart.ColumnStacked:
                case ChartTypeChart.Column3DStacked:
                case ChartTypeChart.ConeStacked:
                case ChartTypeChart.ConicalBarStacked:
                case ChartTypeChart.CylinderStacked:
                case ChartTypeChart.CylindricalBarStacked:
                case ChartTypeChart.LineStacked:
                case ChartTypeChart.LineStackedWithDataMarkers:
                case ChartTypeChart.PyramidStacked:
                case ChartTypeChart.PyramidBarStacked:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Types whose values Is100PercentStacked callers divide by 100 and format as percentages.
        /// </summary>
        private static bool Is100PercentStacked(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.Bar100PercentStacked:
                case ChartTypeChart.Bar3D100PercentStacked:
                case ChartTypeChart.Column100PercentStacked:
                case ChartTypeChart.Column3D100PercentStacked:
                case ChartTypeChart.Cone100PercentStacked:
                case ChartTypeChart.ConicalBar100PercentStacked:
                case ChartTypeChart.Cylinder100PercentStacked:
                case ChartTypeChart.CylindricalBar100PercentStacked:
                case ChartTypeChart.Line100PercentStacked:
                case ChartTypeChart.Line100PercentStackedWithDataMarkers:
                case ChartTypeChart.Pyramid100PercentStacked:
                case ChartTypeChart.PyramidBar100PercentStacked:
                    return true;
            }
            return false;
        }

        private static bool IsBubble(ChartTypeChart type)
        {
            if (type == ChartTypeChart.Bubble3D || type == ChartTypeChart.Bubble)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool IsScatter(ChartTypeChart type)
        {
            if (type == ChartTypeChart.Scatter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private static bool IsRadar(ChartTypeChart type)
        {
            if (type == ChartTypeChart.Radar ||
                type == ChartTypeChart.RadarWithDataMarkers ||
                type == ChartTypeChart.RadarFilled
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool IsStackedAreaChart(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.AreaStacked:
                case ChartTypeChart.Area3DStacked:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Horizontal bar types, including conical, cylindrical and pyramid bar variants.
        /// </summary>
        private static bool IsBarChart(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.Bar:
                case ChartTypeChart.BarStacked:
                case ChartTypeChart.Bar100PercentStacked:
                case ChartTypeChart.Bar3DClustered:
                case ChartTypeChart.Bar3DStacked:
                case ChartTypeChart.Bar3D100PercentStacked:
                case ChartTypeChart.ConicalBar:
                case ChartTypeChart.ConicalBarStacked:
                case ChartTypeChart.ConicalBar100PercentStacked:
                case ChartTypeChart.CylindricalBar:
                case ChartTypeChart.CylindricalBarStacked:
                case ChartTypeChart.CylindricalBar100PercentStacked:
                case ChartTypeChart.PyramidBar:
                case ChartTypeChart.PyramidBarStacked:
                case ChartTypeChart.PyramidBar100PercentStacked:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Computes axis bounds on the current step's grid, then makes the step coarser or finer
        /// from the resulting interval count. Direction 1 grows down from the computed max,
        /// direction 2 grows up from the computed min, and any other value grows both ways from
        /// zero. A fixed minimum or maximum on the axis is used as is.
        /// </summary>
        internal static void AdjustStepForGeneralChart(AxisRender2007 axis,
            double calculateMinValue,
            double calculateMaxValue,
            ref double step,
            int direction,
            double originalMaxValue, double originalMinValue,
            bool originalIsAutoMax, bool originalIsAutoMin,
            bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries, Rectangle squarePlotRect)
        {
            double minValue = calculateMinValue;
            double maxValue = calculateMaxValue;

            // Every generated bound is rounded with this decimal count, so steps like 0.1 do not
            // pile up floating-point error.
            int decuple = UtilDrawing.GetDecuple(step);

            if (direction == 1)
            {
                double v = calculateMaxValue;
                if (!axis.IsAutoMinimum)
                {
                    minValue = axis.MinValue;
                }
                else
                {
                    // Steps down until the candidate falls a full step below calculateMinValue,
                    // keeping the last grid value above that point. Example: max 100, min 13, step
                    // 20 gives 100, 80, …, 0, so minValue 0.
                    while (v >= calculateMinValue || calculateMinValue - v < step)
                    {
                        v = UtilDrawing.MathRound(v, decuple);
                        minValue = v;
                        v = UtilDrawing.Reduce2Double(v, step);
                    }

                    if (UtilDrawing.Reduce2Double(originalMinValue, minValue) > step && minValue != 0)
                    {
                    }
                    else if ((((originalMinValue - calculateMaxValue) / (minValue - calculateMaxValue))) > 0.9523809523809523 && minValue != 0)
                    {
                        // Reached only when the Reduce2Double test above fails. If the original
                        // minimum spans more than 0.9523809523809523 of the distance from the
                        // computed max to minValue, one more step is added below; a zero bound is
                        // never extended.
                        minValue = UtilDrawing.MathRound(minValue - step, decuple);
                    }
                }
            }
            else if (direction == 2)
            {
                double v = calculateMinValue;
                if (!axis.IsAutoMaximum)
                {
                    maxValue = axis.MaxValue;
                }
                else
                {
                    int j = 0;
                    // Only the second condition matters, since it is implied by the first. Each
                    // candidate is recomputed as calculateMinValue plus j steps, so errors do not
                    // build up over iterations.
                    for (; v < calculateMaxValue || v < calculateMaxValue + step;)
                    {
                        v = UtilDrawing.MathRound(v, decuple);
                        maxValue = v;
                        v = step;
                        j++;
                        v = calculateMinValue + v * j;
                    }

                    // Mirrors the minimum rule. When the original maximum fills more than that
                    // fraction of the span from the computed min, maxValue gets one more step; a
                    // zero bound is left alone.
                    if (UtilDrawing.Reduce2Double(maxValue, originalMaxValue) > step && maxValue != 0)
                    {
                    }
                    else if (((originalMaxValue - calculateMinValue) / (maxValue - calculateMinValue)) > 0.9523809523809523 && maxValue != 0)
                    {
                        maxValue = UtilDrawing.MathRound(maxValue + step, decuple);
                    }
                }
            }
            else
            {
                // Both bounds start from zero, so zero is always a gridline in this mode.
                double v = 0;
                if (!axis.IsAutoMinimum)
                {
                    minValue = axis.MinValue;
                }
                else
                {
                    while (v >= calculateMinValue || calculateMinValue - v < step)
                    {
                        v = UtilDrawing.MathRound(v, decuple);
                        minValue = v;
                        v = UtilDrawing.Reduce2Double(v, step);
                    }

                    if (UtilDrawing.Reduce2Double(originalMinValue, minValue) > step && minValue != 0)
                    {
                    }
                    else if ((((originalMinValue - calculateMaxValue) / (minValue - calculateMaxValue))) > 0.9523809523809523 && minValue != 0)
                    {
                        minValue = UtilDrawing.MathRound(minValue - step, decuple);
                    }
                }

                v = 0;
                if (!axis.IsAutoMaximum)
                {
                    maxValue = axis.MaxValue;
                }
                else
                {
                    // Steps up from zero until the value passes calculateMaxValue by a step or
                    // more. Example: max 95, step 20 stops after recording 100.
                    while (v <= calculateMaxValue || v < calculateMaxValue + step)
                    {
                        v = UtilDrawing.MathRound(v, decuple);
                        maxValue = v;
                        v = UtilDrawing.Add2Double(v, step);
                    }

                    if (UtilDrawing.Reduce2Double(maxValue, originalMaxValue) > step && maxValue != 0)
                    {
                    }
                    else if (((originalMaxValue - calculateMinValue) / (maxValue - calculateMinValue)) > 0.9523809523809523 && maxValue != 0)
                    {
                        maxValue = UtilDrawing.MathRound(maxValue + step, decuple);
                    }
                }
            }

            // The original step is kept so that a finer step can be undone below.
            double temp = step;
            double percent = (maxValue - minValue) / step;
            // The interval-count threshold that triggers a coarser step. It is 11 by default and
            // 10 for bubble charts. It is 13 for 3D charts or when isDisplayAxisSameAsBar is set,
            // and that value takes precedence over the bubble case.
            int largePercent = 11;
            if (IsBubble(axis.Chart.Type))
            {
                largePercent = Chart2DHelperChart2007.PlotBlank;
            }

            if (axis.Chart.Is3DChart() | isDisplayAxisSameAsBar)
            {
                largePercent = 13;
            }
            else if (maxValue > 0 && minValue < 0)
            {
                // When the bounds straddle zero, one more interval is allowed, unless the original
                // range already spans at least 9.091 steps.
                largePercent++;
                if (((originalMaxValue - originalMinValue) / step) >= 9.091)
                {
                    largePercent--;
                }
            }

            // Example: bounds 0 to 100 with step 20 give 5 intervals, below 11, so ReduceStep
            // makes the step 10. Since 100 is not more than 10 × 10, the finer step is kept.
            if (percent >= largePercent)
            {
                AddStep(ref step);
            }
            else
            {
                ReduceStep(ref step);
                int num = Chart2DHelperChart2007.PlotBlank;

                // With isDisplayAxisSameAsBar set, only 9 intervals are allowed, unless the plot
                // is wider than twenty times the rendered max label, which restores 10.
                if (isDisplayAxisSameAsBar)
                {
                    num = 9;

                    ChartRender2007 chart = axis.Chart;
                    ChartTypeChart type = firstSeries.ResembleType;
                    TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
                    ChartPointRender2007 chartpoint = firstSeries.PointsInternal.getInternalChartPoint(0);

                    string format = chartpoint != null ? chartpoint.YFormat : null;

                    bool isCulture = chartpoint != null && chartpoint.YValueIsCulture;
                    if (chartpoint != null && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                    {
                        format = chartpoint.XFormat;
                        isCulture = chartpoint.XValueIsCulture;
                    }

                    bool isLinkedSource = false;
                    if (tickLabels.LinkedSource && chartpoint != null)
                    {
                        isLinkedSource = true;
                    }

                    // The label measured is the formatted maxValue, using the same format, percent
                    // and display-unit handling as GetTickLabelsLength.
                    double scale = maxValue;
                    if (Is100PercentStacked(type))
                    {
                        scale = scale / 100;
                        format = "0%";
                    }

                    //Scale string
                    string str = "";
                    scale = scale * Math.Pow(10, (double)axis.DisplayUnitInternal.GetDisplayUnitLog());
                    if (isLinkedSource)
                    {
                        str = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, scale, format, isCulture, chart.IsDate1904);
                    }
                    else
                    {
                        str = AxisHelperChart2007.FormatScale(axis, scale);
                    }
                    Size rectSize = new Size(squarePlotRect.Width, squarePlotRect.Height);

                    Size size = TextHelperChart2007.GetTextBorderSize(chart.Graphics, str, tickLabels.Rotation, tickLabels.Font,
                        rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);

                    int labeltemp = GetTickLabelsLength(axis.Chart.Graphics, axis, isDisplayAxisSameAsBar, firstSeries, squarePlotRect);

                    if (squarePlotRect.Width > size.Width * Chart2DHelperChart2007.PlotBlank * 2)
                    {
                        num = Chart2DHelperChart2007.PlotBlank;
                    }

                }

                // maxValue and minValue were built on the old step, so this checks how many finer
                // steps fit; too many restores the original step.
                if (maxValue - minValue > num * step)
                {
                    step = temp;
                }
            }
        }

        /// <summary>
        /// For the value axis when isDisplayAxisSameAsBar is set and the major unit is automatic,
        /// refines the step and writes the rebuilt scales back as the axis bounds and units.
        /// Nothing happens if tick labels are hidden or there are two or fewer scales.
        /// </summary>
        internal static void AdjustValueAxisStepForBarChart(AxisRender2007 axis,
            double maxValue, double minValue, 
            ChartTypeChart chartType, 
            float axisWidth, bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries,
            bool originalIsAutoMax, bool originalIsAutoMin, bool originalIsAutoMajorUnit)
        {
            ChartRender2007 chart = axis.Chart;
            ArrayList scales = axis.Scales;

            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return;

            if (!(scales.Count > 2))
                return;

            double unscaledMax = maxValue;
            double unscaledMin = minValue;

            // An all-zero range is forced to 0 to 1 and treated as fixed at both ends, so the step
            // search has a non-empty span.
            if (maxValue == minValue && maxValue == 0)
            {
                axis.MaxValue = 1;
                maxValue = 1;
                unscaledMax = 1;
                axis.MinValue = 0;
                originalIsAutoMax = false;
                originalIsAutoMin = false;
            }

            if (isDisplayAxisSameAsBar & originalIsAutoMajorUnit)
            {
                bool isPercentChart = IsPercentChart(chartType);
                if (isPercentChart)
                {
                    // Percent charts get their automatic bounds pinned to exactly 100 and -100
                    // when the data reaches them.
                    if (maxValue == 100 & originalIsAutoMax) axis.MaxValue = 100;
                    if (minValue == -100 & originalIsAutoMin) axis.MinValue = -100;
                }

                int direction = 1;

                // axis.Scales is ordered largest first, so the last entry is the lowest scale and
                // the first is the highest.
                double right = (double)axis.Scales[axis.Scales.Count - 1];
                double left = (double)axis.Scales[0];
                // With both bounds automatic, a zero lowest scale grows the axis upward (direction
                // 2), and a zero highest scale grows it downward (direction 1). The second check
                // wins when both scales are zero. A fixed max with automatic min uses direction 1;
                // every other mix uses direction 2.
                if (originalIsAutoMax & originalIsAutoMin)
                {
                    direction = 3;
                    if (right == 0)
                    {
                        direction = 2; ;
                    }
                    if (left == 0)
                    {
                        direction = 1;
                    }
                }
                else if (!originalIsAutoMax & originalIsAutoMin)
                {
                    direction = 1;
                }
                else
                {
                    direction = 2;
                }

                double step = axis.MajorUnit;

                // right and left are passed as the computed min and max, and the unscaled data
                // bounds are passed as the originals.
                AdjustStep(ref step, axis, firstSeries, axisWidth, direction, right, left, unscaledMax, unscaledMin, 
                    originalIsAutoMax, originalIsAutoMin, chartType);

                // AdjustStep may have rebuilt axis.Scales in place, so the bounds are read back
                // only when at least two scales remain; the minor unit follows as one fifth of the
                // major.
                if (!(scales.Count < 2))
                {
                    axis.MaxValue = (double)scales[0];
                    axis.MinValue = (double)scales[scales.Count - 1];
                    axis.MajorUnit = step;
                    if (axis.IsAutoMinorUnit) axis.MinorUnit = axis.MajorUnit / 5;
                }
            }
        }

        /// <summary>
        /// Tunes the step by pixel spacing. The available length per interval is divided by the
        /// tick-label font height. Ample room refines the step; too little room coarsens it,
        /// rebuilding axis.Scales with GetYScale2 each time. It may recurse until a coarser step
        /// stops changing the scale count.
        /// </summary>
        private static void AdjustStep(ref double step, AxisRender2007 axis, SeriesRender2007 firstSeries,
            float axisWidth, int direction, double calculateMinValue, double calculateMaxValue,
            double originalMaxValue, double originalMinValue,
            bool originalIsAutoMax, bool originalIsAutoMin, ChartTypeChart chartType)
        {
            ChartRender2007 chart = axis.Chart;
            ArrayList scales = axis.Scales;

            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return;

            if (!(scales.Count > 2))
                return;

            float titleHeight = 0;
            titleHeight = axis.TickLabelsInternal.GetFontHeight();

            // Minimum spacing in label heights: 1.9 for fonts up to 9, 2.5 up to 10, otherwise 3.
            float marginFactor = 3.0f;
            if (axis.TickLabelsInternal.Font.Size <= 9)
            {
                marginFactor = 1.9f;
            }
            else if (axis.TickLabelsInternal.Font.Size <= 10)
            {
                marginFactor = 2.5f;
            }

            // Pixels per interval. Example: an axis length of 300 with 6 scales gives 60; with a
            // font height of 12 that is 5 label heights.
            float minScaleHeight = axisWidth / (axis.Scales.Count - 1);

            // More than 9 label heights per interval triggers a finer step, but only for top-value
            // charts or when either original bound is fixed.
            if (minScaleHeight / titleHeight > 9 && (IsTopValueChart(chart) || originalIsAutoMax == false || !originalIsAutoMin))
            {
                ReduceStep(ref step);
                // If the current scale span holds more than 11 finer steps, AddStep returns to the
                // previous step and the scales are left unchanged.
                if ((double)scales[0] - (double)scales[scales.Count - 1] > 11 * step)
                {
                    AddStep(ref step);
                }
                else
                {
                    double temp1 = step;
                    // The scales are rebuilt with the finer step, but the step passed back to the
                    // caller is also the finer one only through the ref parameter already updated
                    // above.
                    GetYScale2(axis, direction, temp1, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue,
                        originalIsAutoMax, originalIsAutoMin, chartType);


                }
            }
            else if (minScaleHeight / titleHeight < marginFactor)
            {
                // Too little room: a coarser step is tried. If the rebuild yields the same number
                // of scales, the coarser step gains nothing, so the old step and its scales are
                // restored.
                double temp1 = step;
                int tempCount = scales.Count;
                AddStep(ref step);
                double temp2 = step;
                GetYScale2(axis, direction, temp2, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue,
                    originalIsAutoMax, originalIsAutoMin, chartType);
                if (scales.Count == tempCount)
                {
                    step = temp1;
                    GetYScale2(axis, direction, temp1, calculateMinValue, calculateMaxValue, scales, originalMaxValue, originalMinValue,
                        originalIsAutoMax, originalIsAutoMin, chartType);
                }
                else
                {
                    // A changed count means the coarser step took effect, so spacing is checked
                    // again with it.
                    AdjustStep(ref step, axis, firstSeries, axisWidth, direction, calculateMinValue, calculateMaxValue,
                        originalMaxValue, originalMinValue,
                        originalIsAutoMax, originalIsAutoMin, chartType);
                }
            }
        }

        /// <summary>
        /// A narrower set than Is100PercentStacked: only the flat and 3D bar and column 100%
        /// stacked types.
        /// </summary>
        private static bool IsPercentChart(ChartTypeChart chartType)
        {
            if (chartType == ChartTypeChart.Bar100PercentStacked ||
                chartType == ChartTypeChart.Column100PercentStacked ||
                chartType == ChartTypeChart.Column3D100PercentStacked ||
                chartType == ChartTypeChart.Bar3D100PercentStacked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the smallest rendered width among all scale labels, measured against the whole
        /// chart size. An empty scale list returns int.MaxValue.
        /// </summary>
        private static float GetMinScaleWidth(AxisRender2007 axis, SeriesRender2007 firstSeries, float axisWidth)
        {
            ChartTypeChart type = firstSeries.ResembleType;
            ChartRender2007 chart = axis.Chart;
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ChartPointRender2007 chartpoint = firstSeries.PointsInternal.getInternalChartPoint(0);

            string format = chartpoint.YFormat;

            bool isCulture = chartpoint.YValueIsCulture;

            bool isLinkedSource = false;
            if (tickLabels.LinkedSource && chartpoint != null)
                isLinkedSource = true;

            // Starts at int.MaxValue so the first measured width always replaces it.
            float minScaleWidth = int.MaxValue;
            for (int i = 0; i < axis.Scales.Count; i++)
            {
                double scale = (double)axis.Scales[i];
                // Only the flat bar and column 100% stacked types are rescaled to percentages
                // here.
                if (type == ChartTypeChart.Bar100PercentStacked || type == ChartTypeChart.Column100PercentStacked)
                {
                    scale = scale / 100;
                    format = "0%";
                }
                string str = "";
                scale = scale * Math.Pow(10, (double)axis.DisplayUnitInternal.GetDisplayUnitLog());
                if (isLinkedSource)
                {
                    str = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, scale, format, isCulture, chart.IsDate1904);
                }
                else
                {
                    str = AxisHelperChart2007.FormatScale(axis, scale);
                }
                Size rectSize = new Size(axis.Chart.Width, axis.Chart.Height);

                Size size = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, str, tickLabels.Rotation, tickLabels.Font,
                    rectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                if (size.Width < minScaleWidth)
                {
                    minScaleWidth = size.Width;
                }
            }

            return minScaleWidth;
        }

        //Adjust scales
        private static void GetYScale2(AxisRender2007 axis, int direction, double step,
            double calculateMinValue, double calculateMaxValue, ArrayList scales, double originalMaxValue, double originalMinValue,
            bool originalIsAutoMax, bool originalIsAutoMin, ChartTypeChart chartType)
        {
            ChartRender2007 chart = axis.Chart;

            bool isPercentChart = IsPercentChart(chartType);

            bool isTopValue = IsTopValueChart(axis.Chart);

            char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

            // The previous scales are kept in tempAl for the Bar case below; axis.Scales is then
            // cleared and refilled in place. The rebuilt list is always ordered from highest to
            // lowest.
            ArrayList tempAl = (ArrayList)scales.Clone();
            scales.Clear();
            if (direction == 1)
            {
                double v = calculateMaxValue;
                int decuple = UtilDrawing.GetDecuple(step);

                // Walks down from calculateMaxValue until a full step below calculateMinValue.
                // With a fixed minimum, any value below it is written as axis.MinValue, so the
                // bottom scale never passes the fixed bound.
                while (v >= calculateMinValue || calculateMinValue - v < step)
                {
                    v = UtilDrawing.MathRound(v, decuple);
                    if (!originalIsAutoMin && v < axis.MinValue)
                    {
                        scales.Add(axis.MinValue);
                    }
                    else
                    {
                        scales.Add(v);
                    }

                    v -= step;
                }

                // Adjusts the lowest automatic scale. If it lies more than a step below the data
                // minimum, it is dropped when removing it still leaves the data within
                // 0.9523809523809523 of the span. Otherwise, if the data fills more than that
                // fraction, one more scale is added below. A zero scale is never changed.
                if (originalIsAutoMin && scales.Count > 0)
                {
                    double x = (double)scales[scales.Count - 1];
                    if (originalMinValue - x > step && x != 0)
                    {
                        x += step;
                        if (((originalMinValue - calculateMaxValue) / (x - calculateMaxValue)) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else if ((((originalMinValue - calculateMaxValue) / (x - calculateMaxValue))) > 0.9523809523809523 && x != 0)
                    {
                        v = UtilDrawing.MathRound(x - step, decuple);
                        scales.Add(v);
                    }
                }
            }
            else if (direction == 2)
            {
                double v = calculateMinValue;
                int decuple = UtilDrawing.GetDecuple(step);

                // Walks up from calculateMinValue, capping values above a fixed maximum at
                // axis.MaxValue.
                while (v <= calculateMaxValue || v < calculateMaxValue + step)
                {
                    v = UtilDrawing.MathRound(v, decuple);
                    if (!originalIsAutoMax && v > axis.MaxValue)
                        scales.Add(axis.MaxValue);
                    else
                        scales.Add(v);

                    v += step;
                }

                if (originalIsAutoMax)
                {
                    // With no scales, x stays at int.MinValue, so neither trim branch can fire.
                    double x = int.MinValue;

                    if (scales.Count > 0)
                    {
                        x = (double)scales[scales.Count - 1];
                    }

                    if (x - originalMaxValue > step && x != 0)
                    {
                        x -= step;
                        if (((originalMaxValue - calculateMinValue) / (x - calculateMinValue)) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else if ((((originalMaxValue - calculateMinValue) / (x - calculateMinValue))) > 0.9523809523809523 && x != 0)
                    {
                        v = UtilDrawing.MathRound(x + step, decuple);
                        scales.Add(v);
                    }
                }

                // The list was built ascending and is reversed to keep the highest-first order.
                scales.Reverse();
            }
            else
            {
                // Mode 3 builds non-negative scales upward from zero, then negative scales
                // downward from one step below zero.
                double v = 0;
                // For Bar charts whose previous scales were highest-first, the start shifts by the
                // previous span dCut. An all-positive axis starts at max(0, lowest − dCut) plus
                // two steps. An all-negative axis caps calculateMaxValue at min(0, highest + dCut)
                // and starts one step below calculateMinValue.
                if (chartType == ChartTypeChart.Bar)
                {
                    double right = (double)tempAl[tempAl.Count - 1];
                    double left = (double)tempAl[0];
                    if (tempAl.Count > 2)
                        if (left > right)
                        {
                            double dCut = Math.Abs(left - right); ;
                            if (right > 0)
                            {
                                v = Math.Max(0, right - dCut) + (2 * step);
                            }
                            else if (left < 0)
                            {
                                calculateMaxValue = Math.Min(0, left + dCut);
                                v = calculateMinValue - (step);
                            }
                        }


                }

                int decuple = UtilDrawing.GetDecuple(step);

                // Continues while at or below the max or within a step above it. Example: max 95
                // with step 20 adds 0, 20, …, 100 and stops at 120.
                while (v <= calculateMaxValue || Math.Abs(v - calculateMaxValue) < step)
                {
                    v = UtilDrawing.MathRound(v, decuple);
                    scales.Add(v);
                    v += step;
                }
                // Here the ratio uses the original data bounds. Example: original 0 to 96 with top
                // 100 gives 0.96, which exceeds 0.9523809523809523, so 120 is added; an original
                // max of 95 gives 0.95 and adds nothing.
                if (originalIsAutoMax)
                {
                    double x = int.MinValue;
                    if (scales.Count > 0)
                    {
                        x = (double)scales[scales.Count - 1];
                    }

                    if (x - originalMaxValue > step)
                    {
                        x -= step;
                        if (((originalMaxValue - originalMinValue) / (x - originalMinValue)) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else if ((((originalMaxValue - originalMinValue) / (x - originalMinValue))) > 0.9523809523809523)
                    {
                        v = UtilDrawing.MathRound(x + step, decuple);
                        scales.Add(v);
                    }
                }
                scales.Reverse();
                // Negative scales continue after the reversed positive part, so the list stays
                // highest-first.
                v = 0 - step;
                while (v >= calculateMinValue || Math.Abs(calculateMinValue - v) < step)
                {
                    // Stops early if a negative value would exceed the max, which can happen only
                    // when calculateMaxValue is negative.
                    if (v > calculateMaxValue)
                    {
                        break;
                    }

                    v = UtilDrawing.MathRound(v, decuple);
                    scales.Add(v);
                    v -= step;
                }

                // Same trim-or-extend rule for the lowest scale, again measured against the
                // original data bounds.
                if (originalIsAutoMin && scales.Count > 0)
                {
                    double x = (double)scales[scales.Count - 1];
                    if (originalMinValue - x > step)
                    {
                        x += step;
                        if (((originalMinValue - originalMaxValue) / (x - originalMaxValue)) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else if ((((originalMinValue - originalMaxValue) / (x - originalMaxValue))) > 0.9523809523809523)
                    {
                        v = UtilDrawing.MathRound(x - step, decuple);
                        scales.Add(v);
                    }
                }
            }

            // The final trims compare the first and last entries, so they need at least two
            // scales.
            if (scales.Count < 2)
                return;

            // For percent or top-value charts with an automatic max and more than three scales, a
            // nonzero top scale at least one step above the data max is dropped.
            if ((isPercentChart || IsTopValueChart(chart)) &&
                (double)scales[0] >= originalMaxValue + step && (double)scales[0] != 0 &&
                originalIsAutoMax && scales.Count > 3)
            {
                scales.RemoveAt(0);
            }

            // The same rule for the bottom: with an automatic min and more than three scales, a
            // nonzero lowest scale at least one step below the data min is dropped.
            if ((isPercentChart || IsTopValueChart(chart)) &&
                (double)scales[scales.Count - 1] <= originalMinValue - step && (double)scales[scales.Count - 1] != 0 &&
                originalIsAutoMin && scales.Count > 3)
            {
                scales.RemoveAt(scales.Count - 1);
            }
        }

        #endregion Axis
    }
}
