/*
 * Builds the tick values of a chart value axis and tunes its major step so the labels fit.
 * GetYScale and GetYScale2 fill an ArrayList with tick values, top of the axis first. They walk by
 * step down from the data maximum (direction 1), up from the data minimum (direction 2) or outward
 * from zero (any other direction), then add or drop an end tick depending on how close the data
 * comes to it. GetLargeScale and the numeric GetYScale pick a rounded step and maximum from a
 * value's leading digits, while AddStep and ReduceStep move a step one notch coarser or finer.
 * AdjustValueAxisStepForBarChart picks the direction and lets AdjustStep coarsen or refine the
 * step against pixel spacing and font height, rebuilding axis.Scales in place. It then copies the
 * rebuilt ends and step back onto the axis.
 */
using System;
using System.Collections;
using System.Drawing;

using Aspose.Cells.Rendering;
using Aspose.Cells;
using Aspose.Cells.Rendering.Graphics;
using Aspose.Cells.Rendering.Text;
using Aspose.Cells.Rendering.Geometry;

namespace Aspose.Cells.Rendering
{
    ///<exclude/>
    //  Get Excel-like scale values for axis. 

    internal partial class Chart2DHelperChart2003  {

        /// <summary>
        /// Serves as the base for joining two leading digits in GetLargeScale (first digit × 10 +
        /// second digit), and as the tick-count threshold AdjustStepForGeneralChart uses for bubble
        /// charts.
        /// </summary>
        public const int  PlotBlank = 10 ;


        /// <summary>
        /// Rebuilds scales as tick values whose first entry is the top of the axis and whose last
        /// is the bottom. Direction 1 walks down from calculateMaxValue, direction 2 walks up from
        /// calculateMinValue and reverses, and any other value walks up and then down from zero.
        /// Ticks past a fixed axis bound are stored as that bound. When an end is automatic, the
        /// end tick is dropped, or one more is added, by comparing the data span with the span
        /// reaching that tick.
        /// </summary>
        static void GetYScale(AxisRender2003 axis, int direction,
            double step, double calculateMinValue, double calculateMaxValue,
            ArrayList scales,
            double originalMaxValue, double originalMinValue,
            bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart) 
        {
            ChartRender2003 chart = axis.Chart;
            // In the end checks below, a zero end tick is neither removed nor extended unless the
            // axis is the X axis of a bubble chart.
            bool isBubble = IsBubble(chart.Type) && axis.IsX;
            bool isTopValueChart = IsTopValueChart(axis.Chart);

            // Clearing first means every call fully replaces whatever ticks the list held.
            scales.Clear();

            if (direction == 1) 
            {
                double max = calculateMaxValue;
                double stepTemp = step;
                // Each tick passes through UtilDrawing.MathRound with a precision derived from the
                // step by GetDecuple.
                int decuple = UtilDrawing.GetDecuple(stepTemp);
                // Besides the main test against the data minimum, the extra clauses keep the walk
                // going near that minimum by comparing with the step through Reduce2Double; the
                // last clause only counts while fewer than three ticks exist.
                while (max >= calculateMinValue  ||
                    UtilDrawing.Reduce2Double(calculateMinValue, max) < step  ||
                    calculateMinValue == step && max > 0d ||
                    calculateMinValue == max || 
                    UtilDrawing.Reduce2Double(calculateMinValue, max) == step && scales.Count < 3)
                {
                    max = UtilDrawing.MathRound(max, decuple);
                    // With a user-set minimum, a tick that falls below it is stored as
                    // axis.MinValue instead of its own value.
                    if(!axis.IsAutoMinimum && max < axis.MinValue)
                        scales.Add(axis.MinValue);
                    else
                        scales.Add(max);
                    max -= step;
                }

                // Only an automatic minimum may have its bottom tick trimmed or extended; the
                // Count check guards the read of the last entry.
                if (originalIsAutoMin && scales.Count > 0)
                {
                    double val = (double)scales[scales.Count - 1];
                    // When Reduce2Double of the data minimum and the bottom tick exceeds the step,
                    // the tick one step above (val + step) is tested as a new bottom.
                    if (UtilDrawing.Reduce2Double(originalMinValue, val) > step && (val != 0 || isBubble))
                    {
                        val += step;
                        // The ratio compares how far the data minimum reaches from
                        // calculateMaxValue with how far the candidate bottom reaches. At or below
                        // the threshold the data stays clear of the candidate, so the lower tick
                        // is removed. Example: max 100, data min 25, candidate 20 gives 75/80 =
                        // 0.9375, so the tick under 20 is dropped.
                        if ((originalMinValue - calculateMaxValue) / (val - calculateMaxValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        // When the data reaches past the threshold share of the distance to the
                        // bottom tick, one more tick is appended below it. Example: max 100,
                        // bottom −20, data min −19 gives 119/120 ≈ 0.99, so −40 is added.
                        if ((originalMinValue - calculateMaxValue) / (val - calculateMaxValue) > 0.9523809523809523 && (val != 0 || isBubble))
                        {
                            max = UtilDrawing.MathRound(val - step, decuple);
                            scales.Add(max);
                        }
                    }
                }
            }
            else if (direction == 2)
            {
                // Mirrors the first branch upward from calculateMinValue: a fixed maximum caps the
                // ticks, the top end is trimmed or extended, and the list is reversed at the end.
                double min = calculateMinValue;
                double stepTemp = step;
                int decuple = UtilDrawing.GetDecuple(stepTemp);
                while (min <= calculateMaxValue ||
                    min < calculateMaxValue + step ||
                    min == step && calculateMaxValue > 0d ||
                    min == calculateMaxValue ||
                    min == calculateMaxValue + step && scales.Count < 3)
                {
                    min = UtilDrawing.MathRound(min, decuple);
                    if(!axis.IsAutoMaximum && min > axis.MaxValue)
                        scales.Add(axis.MaxValue);
                    else
                        scales.Add(min);
                    min += step;
                }

                if (originalIsAutoMax)
                {
                    // With an empty list val keeps Int32.MinValue, so the comparisons below run
                    // against that value.
                    double val = Int32.MinValue;
                    if (scales.Count > 0)
                        val = (double)scales[scales.Count - 1];
                    if (UtilDrawing.Reduce2Double(val, originalMaxValue) > step && (val != 0 || isBubble))
                    {
                        val -= step;
                        // Uses the same headroom ratio as direction 1, measured up from
                        // calculateMinValue; the top tick is dropped when the tick under it
                        // already keeps the data maximum at or below the threshold share of its
                        // distance.
                        if ((originalMaxValue - calculateMinValue) / (val - calculateMinValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        // Example: calculateMinValue 0, data maximum 98, top tick 100, step 20
                        // gives 98/100 = 0.98, so 120 is appended.
                        if ((originalMaxValue - calculateMinValue) / (val - calculateMinValue) > 0.9523809523809523 && (val != 0 || isBubble))
                        {
                            min = UtilDrawing.MathRound(val + step, decuple);
                            scales.Add(min);
                        }
                    }
                }
                // Ticks were gathered bottom-up; reversing puts the top tick first, as in the
                // other branches.
                scales.Reverse();
            }
            else
            {
                // Anchors the ticks at zero: positive ticks are built upward from 0 and reversed,
                // then negative ticks from −step downward are appended after them.
                double temp = 0d;
                double stepTemp = step;
                int decuple = UtilDrawing.GetDecuple(stepTemp);
                while (temp <= calculateMaxValue ||
                    UtilDrawing.Reduce2Double(temp, calculateMaxValue) < step ||
                    temp == step && calculateMaxValue > 0d ||
                    temp == calculateMaxValue ||
                    UtilDrawing.Reduce2Double(temp, calculateMaxValue) == step && scales.Count < 3)
                {
                    temp = UtilDrawing.MathRound(temp, decuple);
                    if (!axis.IsAutoMaximum && temp > axis.MaxValue)
                        scales.Add(axis.MaxValue);
                    else
                        scales.Add(temp);
                    temp += step;
                }

                // Unlike the directional branches, this headroom ratio spans the whole data range
                // from originalMinValue to originalMaxValue, and a zero end tick gets no
                // exemption.
                if (originalIsAutoMax)
                {
                    double val = Int32.MinValue;
                    if (scales.Count > 0)
                        val = (double)scales[scales.Count - 1];
                    if (val - originalMaxValue > step)
                    {
                        val -= step;
                        if ((originalMaxValue - originalMinValue) / (val - originalMinValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMaxValue - originalMinValue) / (val - originalMinValue) > 0.9523809523809523)
                        {
                            temp = UtilDrawing.MathRound(val + step, decuple);
                            scales.Add(temp);
                        }
                    }
                }
                // After the reversal the list runs from the top tick down to zero, so appending
                // the negatives below keeps the top-first order.
                scales.Reverse();

                // Starting one step under zero keeps zero from being added twice.
                temp = 0d - step;
                while (temp >= calculateMinValue ||
                    UtilDrawing.Reduce2Double(calculateMinValue, temp) < step ||
                    calculateMinValue == step && temp > 0d ||
                    calculateMinValue == temp ||
                    UtilDrawing.Reduce2Double(calculateMinValue, temp) == step && scales.Count < 3)
                {
                    temp = UtilDrawing.MathRound(temp, decuple);
                    if (!axis.IsAutoMinimum && temp < axis.MinValue)
                        scales.Add(axis.MinValue);
                    else
                        scales.Add(temp);
                    temp -= step;
                }

                // Trims or extends the bottom of the negative side, again measured across the
                // whole data range.
                if (originalIsAutoMin && scales.Count > 0)
                {
                    double val = (double)scales[scales.Count - 1];
                    if (originalMinValue - val > step)
                    {
                        val += step;
                        if ((originalMinValue - originalMaxValue) / (val - originalMaxValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMinValue - originalMaxValue) / (val - originalMaxValue) > 0.9523809523809523)
                        {
                            temp = UtilDrawing.MathRound(val - step, decuple);
                            scales.Add(temp);
                        }
                    }
                }
            }

            // Final trimming for percent and top-value charts; each removal needs at least three
            // entries first, so two or more ticks remain.
            if (scales.Count >= 2)
            {
                // Drops a non-zero top tick that sits a full step or more above a positive data
                // maximum. Example: maximum 100, step 20, top 120: 120 ≥ 120, so 120 goes.
                if ((isPercentChart || isTopValueChart) &&
                    originalMaxValue > 0d &&
                    (double)scales[0] >= originalMaxValue + step &&
                    (double)scales[0] != 0 &&
                    originalIsAutoMax && scales.Count >= 3)
                    scales.RemoveAt(0);

                // Drops a non-zero bottom tick at or below Reduce2Double of a negative data
                // minimum and the step.
                if ((isPercentChart || isTopValueChart) &&
                    originalMinValue < 0d &&
                    (double)scales[scales.Count - 1] <= UtilDrawing.Reduce2Double(originalMinValue, step) &&
                    (double)scales[scales.Count - 1] != 0 &&
                    originalIsAutoMin && scales.Count >= 3)
                    scales.RemoveAt(scales.Count - 1);
            }
        }

        /// <summary>
        /// Estimates the axis length the tick labels need. It formats every tick, keeps the text
        /// with the most characters, and measures it once with the label font and rotation. The
        /// resulting width (when isDisplayAxisSameAsBar is set) or height is multiplied by the
        /// number of intervals. Example: 6 ticks with a longest label 24 pixels wide give 5 × 24 =
        /// 120.
        /// </summary>
        static internal int GetTickLabelsLength(AbstractGraphics g, 
            AxisRender2003 axis, bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries, Rectangle rect)
        {
            // Hidden labels need no room.
            if(axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return 0;

            
            ChartRender2003 chart = axis.Chart;
            ChartTypeChart type = firstSeries.ResembleType;
            TickLabelsRender2003 ticklabels = axis.TickLabelsInternal;
            ChartPointRender2003 point = firstSeries.PointsInternal.getInternalChartPoint(0);
            
            // The first point of the first series supplies the number format and culture flag;
            // without a point they fall back to null and false.
            string format = point != null ? point.YFormat : null;
            bool isByCulture = point != null ? point.YValueIsCulture : false;
            // Labels use the source number format only when the tick labels are linked to the
            // source and a point exists to read it from.
            bool isLinkedSource = false;
            if(ticklabels.LinkedSource && point != null)
            {
                isLinkedSource = true;
            }

            string longestLabelText = "";

            for (int i = 0; i < axis.Scales.Count; i++)
            {
                double scale = Convert.ToDouble(axis.Scales[i]);
                // Percent ticks are divided by 100 and the format switches to 0% for this and
                // every later tick; that format only reaches the linked-source formatter, since
                // AxisHelperChart2003.FormatScale receives just the axis and value.
                if (axis.IsPercent)
                {
                    scale /= 100;
                    format = "0%";
                }

                string tickLabelText = "";
                // Multiplies by 10 raised to the display unit's log, so a log of 3 turns a tick of
                // 5 into 5000 before formatting.
                scale *= Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                if (isLinkedSource)
                {
                    tickLabelText = DataLabelsHelperChart2003.FormatScale(
                        axis.Chart.FormatRelInfo,
                        scale,
                        format,
                        isByCulture,
                        chart.IsDate1904
                        );
                }
                else
                {
                    tickLabelText = AxisHelperChart2003.FormatScale(axis, scale);
                }

                // Longest means most characters rather than widest when drawn; on ties the first
                // label is kept.
                if (tickLabelText.Length > longestLabelText.Length)
                    longestLabelText = tickLabelText;
            }

            // The supplied rectangle's size bounds the text measurement.
            Size tsize = new Size(rect.Width, rect.Height);
            Size size = TextHelperChart2003.GetTextBorderSize(
                chart.Graphics, 
                longestLabelText, 
                ticklabels.Rotation, 
                ticklabels.Font, 
                tsize, 
                TextAlignmentTypeChart.Center, 
                TextAlignmentTypeChart.Center, 
                chart.IsCallByPdf);

            float length = 0;
            // Here step counts intervals, which is one fewer than the ticks.
            int step = axis.Scales.Count - 1;
            if(isDisplayAxisSameAsBar)
                length = size.Width * step;
            else
                length = size.Height * step;

            // The three radar types double the estimate.
            switch (type)
            {
                case ChartTypeChart.Radar:
                case ChartTypeChart.RadarWithDataMarkers:
                case ChartTypeChart.RadarFilled:
                    length *= 2;
                    break;
            }
            // Adding 0.5 before the cast rounds a non-negative length to the nearest pixel.
            return (int)(length + 0.5);
        }

        /// <summary>
        /// Picks a rounded step and maximum for one value and keeps its sign. Zero yields 0 for
        /// both, values above 1 go straight to GetLargeScale, and other magnitudes are scaled up by
        /// 10 to the GetDecuple power, processed, then scaled back down by the same factor.
        /// Negative inputs get both results negated.
        /// </summary>
        static void GetYScale(double val, out double step, out double maxScale)
        {
            bool bPositive = true;
            if(val < 0)
                bPositive = false;

            // The sign is saved before this and restored at the end, so the digit logic only ever
            // sees magnitudes.
            val = Math.Abs(val);

            step = 0;
            maxScale = 0;

            if (val > 1)
            {
                GetLargeScale(val, out step, out maxScale);
            }
            else
            {
                // Zero returns with both outputs at 0 and never reaches the sign flip.
                if(val == 0)
                    return;

                // A magnitude of exactly 1 also takes this scaled path rather than the direct one.
                int decuple = UtilDrawing.GetDecuple(val);

                double temp = val * Math.Pow(10, decuple);
            
                GetLargeScale(temp, out step, out maxScale);
                step = step / Math.Pow(10, decuple);
                maxScale = maxScale / Math.Pow(10, decuple);
            }
            if(!bPositive)
            {
                step = -step;
                maxScale = -maxScale;
            }

        }
        
        /// <summary>
        /// Derives a step and a rounded-up maximum from the first two significant digits of the
        /// value's current-culture string. A leading 1 gives step 2 and bumps the second digit to
        /// the next even number. A leading 2 to 4 gives step 5 and rounds the second digit up to 5,
        /// or past that to the next leading digit. A leading 5 to 9 moves to the next leading digit
        /// with step 10. Both results are then scaled by the digit count before the separator and
        /// by the string's exponent, if any.
        /// </summary>
        static void GetLargeScale(double val, out double step, out double maxScale)
        {
            // Read from the current culture so it matches the separator that val.ToString() writes
            // below.
            char decimalSeparator = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            val = Math.Abs(val);
            // Calculate "nice" step
            step = 1d;

            // Calculate "nice" max value
            maxScale = 1d;

            // The format of Val is "X.XXXXXXXXXXXXXE+XXX"
            string value = val.ToString();

            // the exponent part of a Val; for example, in 1.234E+15, the exp portion is 
            // "+15"
            string exponent = "";

            // Parse out the exponent part of val; this makes the parsing of val much easier
            if (value.IndexOf('E') > 0) 
            {
                // Splitting on E leaves the mantissa in value and the E with its signed exponent
                // in exponent, which is appended back at the end.
                string[] array = value.Split('E');
                value = array[0];
                exponent = "E" + array[1];
            }

            // The first char of val is the first digit of its value
            int firstChar = int.Parse(value[0].ToString());
            // Stays 0 for a one-digit mantissa; for 5 the result is step 10 × 0.1 = 1 and maxScale
            // 60 × 0.1 = 6.
            int secondChar = 0;

            // If its length is greater than one, then the second char is the second digit
            // of its value
            if (value.Length > 1) 
            {
                // Check to see if the second char is a period (e.g. 3.234E+10); if
                // it is, then we have the wrong char and we can retry by taking the
                // third char
                if (value[1] != decimalSeparator)
                {
                    secondChar = int.Parse(value[1].ToString());
                }
                else 
                {
                    // With the separator in second place, as in 7.3, the digit after it is read,
                    // giving 7 and 3.
                    secondChar = int.Parse(value[2].ToString());
                }
            }

            // Force the first number to round up (instead of down)
            //		e.g., Max = 222 Gives firstChar = 2, numZero = 2
            //      need it to be firstChar = 3, numZero = 0, scale = 100
            if (firstChar == 1) 
            {
                // Force numZero to round up as well
                secondChar = 2 * (secondChar / 2 + 1);

                // Example: 15 gives secondChar 2 × (5/2 + 1) = 6 with integer division, so
                // maxScale 16 and step 2; second digits 8 and 9 both give 10, so maxScale reaches
                // 20.
                step = 2d;
            }
            else if (firstChar < 5) 
            {
                // Example: 22 leaves remainder 2 and becomes 30; 20 and 25 keep the leading 2 and
                // become 25.
                if (secondChar % 5 > 0) 
                {
                    firstChar++;
                    secondChar = 0;
                }
                else
                    secondChar = 5;

                step = 5d;
            }
            else 
            {
                // Example: 73 becomes 80 with a step of 10 before scaling.
                firstChar++;

                //Special case when need to move to next decade boundary
                step = 10d;
                secondChar = 0;
            }

            // Here's where we figure out the max value,  we need to take into account the 
            // decimals as well as the exponents in front

            // Start by figuring out how many decimals we have.  We may have three cases here,

            // We can have a number like 234E+10, XXX.XXXXXXXXXE+XXX, or XXX.XXXXXXXXXE-XXX

            int length = value.Length;

            // Use the index of the first period to figure out where the decimals are
            int index = value.IndexOf(decimalSeparator, 0);

            // Without a separator length stays the whole mantissa length; with one it becomes the
            // count of digits before it.
            if (index > 0) 
            {
                length = index;
            }

            // Apply the exponent as necessary; we will reapply the rest when we do our return value

            if (exponent == "") 
            {
                // Scaling by 10 to the power length − 2 matches the two-digit result to the
                // value's magnitude. Example: 222 has length 3, so step 5 × 10 = 50 and maxScale
                // (3 × 10 + 0) × 10 = 300; 7.3 has length 1, so step 10 × 0.1 = 1 and maxScale 80
                // × 0.1 = 8.
                step = step * Math.Pow(10, length - 2);
                maxScale = (firstChar * PlotBlank + secondChar) * Math.Pow(10, length - 2);
            }
            else 
            {
                step = step * Math.Pow(10, length-2);
                maxScale = (firstChar * PlotBlank + secondChar) * Math.Pow(10, length-2);

                // The exponent is reapplied by appending it to each result's string and parsing
                // that back. Example: 1.5E+20 has mantissa 1.5, giving step 0.2 and maxScale about
                // 1.6, which become 0.2E+20 and about 1.6E+20.
                step = Convert.ToDouble(step.ToString() + exponent);
                maxScale = Convert.ToDouble(maxScale.ToString() + exponent);
            }

            return;
        }//end function

        /// <summary>
        /// Makes a step one notch coarser based on its leading significant digit: a 1 or 5 doubles
        /// it, any other digit multiplies it by 2.5. Steps led by 1, 2 or 5 therefore walk 1 → 2 →
        /// 5 → 10 at any magnitude. Zero stays zero, and the sign is kept.
        /// </summary>
        static void AddStep(ref double step)
        {
            char decimalSeparator = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            bool bPositive = true;
            if(step < 0)
                bPositive = false;

            step = Math.Abs(step);

            // Exactly 1 skips both digit reads and keeps this default, so it doubles to 2.
            int value = 1;
            if (step > 1d)
            {
                // Above 1 the first character of the string is the leading digit; for example, 20
                // reads 2 and becomes 50.
                string strValue = step.ToString();
                value = int.Parse(strValue[0].ToString());
            }
            else if (step == 0)
            {
                step = 0;
                return;
            }

            // Below 1, leading zeros and the separator are skipped to reach the first significant
            // digit; for example, 0.05 reads 5 and becomes 0.1.
            if (step < 1d)
            {
                string strValue = step.ToString();
                for (int i = 0; i < strValue.Length; i++)
                {
                    if (strValue[i] != '0' && strValue[i] != decimalSeparator)
                    {
                        value = int.Parse(strValue[i].ToString());
                        break;
                    }
                }
            }

            if (value == 1 || value == 5)
            {
                step = 2 * step;
            }
            else
            {
                step = step * 5/2;
            }
            if (!bPositive)
                step = -step;
        }

        /// <summary>
        /// Makes a step one notch finer, the inverse notch of AddStep: a leading 1 or 2 halves it,
        /// any other digit multiplies it by 2/5. Steps led by 1, 2 or 5 walk 10 → 5 → 2 → 1, so
        /// ReduceStep followed by AddStep brings such a step back.
        /// </summary>
        static void ReduceStep(ref double step)
        {
            char decimalSeparator = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            bool bPositive = true;
            if(step < 0)
                bPositive = false;
            step = Math.Abs(step);
            

            // Uses the same digit reading as AddStep; exactly 1 keeps this default and halves to
            // 0.5.
            int value = 1;
            if (step > 1)
            {
                string strValue = step.ToString();
                value = int.Parse(strValue[0].ToString());
            }
            else if (step == 0)
            {
                step = 0;
                return;
            }

            
            if (step < 1)
            {
                string strValue = step.ToString();
                for (int i = 0; i < strValue.Length; i++)
                {
                    if (strValue[i] != '0' && strValue[i] != decimalSeparator)
                    {
                        value = int.Parse(strValue[i].ToString());
                        break;
                    }
                }
            }
            
            if (value == 1 || value == 2)
            {
                step = step / 2;
            }
            else
            {
                step = step * 2 / 5;
            }
            if (!bPositive)
                step = -step;
        }
     
        /// <summary>
        /// check the category value chart type
        /// </summary>
        /// <param name="type">chart type</param>
        static internal bool IsValueCategory(ChartTypeChart type)
        {
            // The bubble and XY scatter types return true; every other type returns false.
            switch (type)
            {
                case ChartTypeChart.Bubble:
                case ChartTypeChart.Bubble3D:

                case ChartTypeChart.XYScatter:
                case ChartTypeChart.XYScatterWithStraightLines:
                case ChartTypeChart.XYScatterWithStraightLinesAndDataMarkers:
                case ChartTypeChart.XYScatterWithSmoothedLines:
                case ChartTypeChart.XYScatterWithSmoothedLinesAndDataMarkers:
                    return true;
               default:
                    return false;
            }
        }

        /// <summary>
        /// The stacked area, bar, column, cone, cylinder, pyramid and line types, in 2D and 3D
        /// where listed, return true.
        /// </summary>
        static private bool IsStackedChart(ChartTypeChart type)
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
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the two smoothed-line scatter types count; straight-line scatter types return
        /// false.
        /// </summary>
        static private bool IsScatterConnected(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.XYScatterWithSmoothedLines:
                case ChartTypeChart.XYScatterWithSmoothedLinesAndDataMarkers:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Covers both 2D and 3D bubble charts.
        /// </summary>
        static private bool IsBubble(ChartTypeChart type)
        {
            if(type == ChartTypeChart.Bubble3D || type == ChartTypeChart.Bubble)
                return true; 
            else
                return false;
        }

        /// <summary>
        /// Covers the three radar variants.
        /// </summary>
        static private bool IsRadar(ChartTypeChart type)
        {
            switch (type)
            {
                case ChartTypeChart.Radar:
                case ChartTypeChart.RadarWithDataMarkers:
                case ChartTypeChart.RadarFilled:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// get rigor minor range
        /// </summary>
        /// <param name="axis">nowaxis</param>
        /// <param name="calculateMinValue">auto value</param>
        /// <param name="calculateMaxValue">auto value</param>
        /// <param name="step">auto value</param>
        /// <param name="direction">datalocalition</param>
        /// <param name="originalMaxValue">user define value</param>
        /// <param name="originalMinValue">user define value</param>
        /// <param name="originalIsAutoMax">is the max value auto</param>
        /// <param name="originalIsAutoMin">is the min value auto</param>
        /// <param name="isPercentChart">is a percent chart</param>
        static internal void AdjustStepForGeneralChart(AxisRender2003 axis, double calculateMinValue, double calculateMaxValue,
            ref double step, int direction,
            double originalMaxValue, double originalMinValue,
            bool originalIsAutoMax, bool originalIsAutoMin, bool isPercentChart)
        {
            // Finds the axis ends the ticks would reach with the current step, then coarsens or
            // refines the step by counting the intervals between them. A fixed end takes the axis
            // value; an automatic end is found by walking from the anchor in step increments.
            double min = calculateMinValue;
            double max = calculateMaxValue;
            // As in GetYScale, a zero end may be extended only on the X axis of a bubble chart;
            // the zero-anchored branch below never extends a zero end.
            bool isBubble = IsBubble(axis.Chart.Type) && axis.IsX;
            bool isTopValueChart = IsTopValueChart(axis.Chart);
            double stepTemp = step;
            int decuple = UtilDrawing.GetDecuple(stepTemp);

            if (direction == 1) 
            {
                double temp = calculateMaxValue;
                if (!axis.IsAutoMinimum)
                    min = axis.MinValue;
                else
                {
                    stepTemp = step;
                    // min keeps the last rounded value the walk visits; the loop runs until temp
                    // is below calculateMinValue by at least a step.
                    while (temp >= calculateMinValue ||
                        calculateMinValue - temp < step)
                    {
                        temp = UtilDrawing.MathRound(temp, decuple);
                        min = temp;
                        stepTemp = step;
                        temp = UtilDrawing.Reduce2Double(temp, stepTemp);
                    }

                    stepTemp = step;
                    // For percent and top-value charts with an automatic minimum, a non-zero
                    // bottom at or below Reduce2Double of the data minimum and the step is moved
                    // back with Add2Double.
                    if ((isPercentChart || IsTopValueChart(axis.Chart)) &&
                        min <= UtilDrawing.Reduce2Double(originalMinValue, stepTemp) &&
                        min != 0 &&
                        originalIsAutoMin)
                    {
                        stepTemp = step;
                        min = UtilDrawing.Add2Double(min, stepTemp);
                        stepTemp = step;
                    }

                    // The empty statement leaves min unchanged when Reduce2Double of the data
                    // minimum and min exceeds the step; only the else branch can widen it.
                    if (UtilDrawing.Reduce2Double(originalMinValue, min) > step &&
                        (min != 0 ||
                        isBubble == true))
                        ;
                    else
                    {
                        // Example: calculateMaxValue 100, min −20 and data minimum −19 give
                        // 119/120 ≈ 0.99, above the threshold, so min moves to −40.
                        if ((originalMinValue - calculateMaxValue) / (min - calculateMaxValue) > 0.9523809523809523 &&
                            (min != 0 ||
                        isBubble == true)
                        )
                            min = UtilDrawing.MathRound(min - step, decuple);
                    }  
 
                }
            } 
            else if(direction == 2)
            {
                double temp = calculateMinValue;
                if (!axis.IsAutoMaximum)
                    max = axis.MaxValue;
                else
                {
                    stepTemp = step;
                    // max keeps the last rounded value the walk visits; the walk stops once temp
                    // reaches calculateMaxValue + step.
                    while (temp <= calculateMaxValue ||
                        temp < calculateMaxValue + step)
                    {
                        temp = UtilDrawing.MathRound(temp, decuple);
                        max = temp;
                        temp = UtilDrawing.Add2Double(temp, stepTemp);
                    }
                    
                    // Mirrors the percent correction above: a non-zero top a full step or more
                    // above the data maximum is pulled back with Reduce2Double.
                    if ((isPercentChart || IsTopValueChart(axis.Chart)) &&
                        max >= originalMaxValue + step &&
                        max != 0 &&
                        originalIsAutoMax)
                       max =  UtilDrawing.Reduce2Double(max, stepTemp);

                    if (UtilDrawing.Reduce2Double(max, originalMaxValue) > step &&
                        (max != 0 ||
                        isBubble == true))
                        ;
                    else
                    {
                        // Example: calculateMinValue 0, data maximum 98 and max 100 give 0.98, so
                        // max becomes 120 for a step of 20.
                        if ((originalMaxValue - calculateMinValue) / (max - calculateMinValue) > 0.9523809523809523 &&
                            (max != 0 ||
                        isBubble == true))
                            max = UtilDrawing.MathRound(max + step, decuple);
                    }
                }
            }
            else  
            {
                // Zero-anchored case: each end is found separately by walking out from 0, and a
                // zero end is never extended, even for bubble charts.
                double temp = 0;
                if (!axis.IsAutoMinimum)
                    min = axis.MinValue;
                else
                {
                    stepTemp = step;
                    while (temp >= calculateMinValue ||
                        calculateMinValue - temp < step)
                    {
                        temp = UtilDrawing.MathRound(temp, decuple);
                        min = temp;
                        temp = UtilDrawing.Reduce2Double(temp, stepTemp);
                    }

                    stepTemp = step;
                    if ((isPercentChart || IsTopValueChart(axis.Chart)) &&
                        min <= UtilDrawing.Reduce2Double(originalMinValue, stepTemp) &&
                        min != 0 &&
                        originalIsAutoMin) 
                        min = UtilDrawing.Add2Double(min, stepTemp);

                    if (UtilDrawing.Reduce2Double(originalMinValue, min) > step &&
                        min != 0)
                        ;
                    else
                    {
                        if ((originalMinValue - calculateMaxValue) / (min - calculateMaxValue) > 0.9523809523809523 &&
                            min != 0)
                            min = UtilDrawing.MathRound(min - step, decuple);
                    }  
 
                }

                temp = 0;
                if (!axis.IsAutoMaximum)
                    max = axis.MaxValue;
                else
                {
                    stepTemp = step;
                    while (temp <= calculateMaxValue ||
                        temp < calculateMaxValue + step)
                    {
                        temp = UtilDrawing.MathRound(temp, decuple);
                        max = temp;
                        temp = UtilDrawing.Add2Double(temp, stepTemp);
                    }
                    
                    if ((isPercentChart || IsTopValueChart(axis.Chart)) &&
                        max >= originalMaxValue + step &&
                        max != 0 &&
                        originalIsAutoMax)
                        max = UtilDrawing.Reduce2Double(max, stepTemp);

                    if (UtilDrawing.Reduce2Double(max, originalMaxValue) > step &&
                        max != 0)
                        ;
                    else
                    {
                        if ((originalMaxValue - calculateMinValue) / (max - calculateMinValue) > 0.9523809523809523 &&
                            max != 0)
                            max = UtilDrawing.MathRound(max + step, decuple);
                    }
                }
            }
            
            // Compares the interval count with a threshold: 11 by default, 10 for bubble charts,
            // 13 for 3D charts, and 12 when the range crosses zero in 2D; the later checks
            // override the bubble value.
            double stepOriginal = step;
            double temporary = (max - min) / step;
            int indexRefStep = IsBubble(axis.Chart.Type) ? Chart2DHelperChart2003.PlotBlank : 11;
            if (axis.Chart.Is3DChart())
                indexRefStep = 13;
            else if (max > 0 && min < 0)
                indexRefStep = 12;

            // Example: min 0, max 120 and step 10 give 12 intervals, at least 11, so the step
            // becomes 20.
            if (temporary >= indexRefStep)
            {

                AddStep(ref step);
            }
            else 
            {
                // The finer step is kept only if it leaves at most ten intervals. Example: range 0
                // to 100 with step 10 reduces to 5, and since 100 > 50 the step returns to 10;
                // range 0 to 50 keeps 5.
                ReduceStep(ref step);
                if (max - min > 10 * step)
                    step = stepOriginal;
            }
        }

        /// <summary>
        /// get rigor minor range for barchart
        /// </summary>
        /// <param name="axis">nowaxis</param>
        /// <param name="maxValue">auto value</param>
        /// <param name="minValue">auto value</param>
        /// <param name="chartType">userseries</param>
        /// <param name="axisWidth">shortside</param>
        /// <param name="originalIsAutoMax">is the max value auto</param>
        /// <param name="originalIsAutoMin">is the min value auto</param>
        static internal void AdjustValueAxisStepForBarChart(AxisRender2003 axis, double maxValue, double minValue,
            ChartTypeChart chartType, float axisWidth,
            bool isDisplayAxisSameAsBar, 
            SeriesRender2003 firstSeries,
            bool originalIsAutoMax, bool originalIsAutoMin, bool originalIsAutoMajorUnit)
        {
            // Runs only with visible labels and more than two ticks. It works directly on
            // axis.Scales, which AdjustStep may rebuild through GetYScale2, and then copies the
            // new ends and step onto the axis.
            ChartRender2003 chart = axis.Chart;
            ArrayList scales = axis.Scales;
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return;
            
            if (scales.Count <= 2)
                return;

            double originalMaxValue = maxValue;
            double originalMinValue = minValue;

            // All-zero data gets a 0 to 1 axis, and both ends are treated as user-set from here
            // on.
            if (maxValue == minValue && maxValue == 0)
            {
                axis.MaxValue = 1;
                maxValue = 1;
                originalMaxValue = 1;
                axis.MinValue = 0;
                originalIsAutoMax = false;
                originalIsAutoMin = false;
            }

            // The step is tuned only when the axis runs along the bars and its major unit is
            // automatic; otherwise the current ticks stay.
            if (isDisplayAxisSameAsBar && originalIsAutoMajorUnit)
            {
                bool isPercentChart = axis.IsPercent;
                // Percent data that reaches exactly 100 or −100 pins that automatic end to the
                // value.
                if (isPercentChart)
                {
                    if (maxValue == 100 && originalIsAutoMax)
                        axis.MaxValue = 100;
                    if (minValue == -100 && originalIsAutoMin)
                        axis.MinValue = -100;
                }


                int direction = 1;

                // fix case  - update required for no-data series as well
                double lastValue = Convert.ToDouble(axis.Scales[axis.Scales.Count - 1]);

                // fix case No 11003 - Use scale values instead of axis.minimum/maximinimum 
                double firstValue = Convert.ToDouble(axis.Scales[0]);

                // With both ends automatic, direction 3 is used unless an end tick is already
                // zero. A zero bottom walks up from the bottom, a zero top walks down from the
                // top, and when both are zero the top wins.
                if (originalIsAutoMax && originalIsAutoMin)
                {
                    direction = 3;
                    if (lastValue == 0)
                        direction = 2;
                    if (firstValue == 0)
                        direction = 1;
                }
                else if (!originalIsAutoMax && originalIsAutoMin)
                {
                    // A fixed maximum with an automatic minimum walks down from the top.
                    direction = 1;
                }
                else
                {
                    // Any other mix, including both ends fixed, walks up from the bottom.
                    direction = 2;
                }

                double step = axis.MajorUnit;

                // The bottom tick goes in as calculateMinValue and the top tick as
                // calculateMaxValue, matching AdjustStep's parameter order; step may come back
                // changed through ref.
                AdjustStep(ref step, axis, firstSeries, axisWidth, direction,
                    lastValue, firstValue, originalMaxValue, originalMinValue,
                    originalIsAutoMax, originalIsAutoMin, isPercentChart);

                // scales is the same list AdjustStep may have rebuilt, so its first and last
                // entries become the axis maximum and minimum.
                if (scales.Count >= 2)
                {
                    if (axis.IsLogarithmic)
                    {
                        // Logarithmic ticks are converted through UtilDrawing.GetPowerValue, and
                        // an automatic minor unit copies the major unit.
                        axis.MaxValue = UtilDrawing.GetPowerValue(Convert.ToDouble(scales[0]));
                        axis.MinValue = UtilDrawing.GetPowerValue(Convert.ToDouble(scales[scales.Count - 1]));

                        if (axis.IsAutoMajorUnit)
                            axis.MajorUnit = UtilDrawing.GetPowerValue(step);

                        if (axis.IsAutoMinorUnit)
                            axis.MinorUnit = axis.MajorUnit;
                    }
                    else
                    {
                        axis.MaxValue = Convert.ToDouble(scales[0]);
                        axis.MinValue = Convert.ToDouble(scales[scales.Count - 1]);
                        // The major unit always takes the tuned step; an automatic minor unit
                        // becomes a fifth of it, so a step of 20 gives 4.
                        axis.MajorUnit = step;

                        if (axis.IsAutoMinorUnit)
                            axis.MinorUnit = axis.MajorUnit / 5;
                    }
                }
            }
        }

        /// <summary>
        /// Tunes the step against the pixel space per interval, comparing axisWidth divided by the
        /// interval count with the label font height. Above 9 font heights the step is refined
        /// once; below 3 it is coarsened, the ticks are rebuilt, and the method calls itself again.
        /// The recursion stops once the spacing is at least 3 font heights or two or fewer ticks
        /// remain. Between 3 and 9 nothing changes. Example: axisWidth 400 with 21 ticks gives 20
        /// pixels, which is a ratio of 2 for a 10-pixel font, so the step is coarsened.
        /// </summary>
        static void AdjustStep(ref double step, AxisRender2003 axis, SeriesRender2003 firstSeries, float axisWidth,
            int direction, double calculateMinValue, double calculateMaxValue, 
            double originalMaxValue, double originalMinValue, bool originalIsAutoMax, bool originalIsAutoMin,
            bool isPercentChart)
        { 
            ChartRender2003 chart = axis.Chart;
            ArrayList scales = axis.Scales;
            if(axis.TickLabelPosition == TickLabelPositionTypeChart.None)
                return;
            
            if(scales.Count <= 2)
                return;
            
            float fontHeight = 0;
            fontHeight = axis.TickLabelsInternal.GetFontHeight();
            // max holds pixels per interval, not an axis value.
            float max = (float)axisWidth / (axis.Scales.Count - 1);

            // Refining is skipped only for a chart that is not a top-value chart and has both ends
            // automatic.
            if ((max / fontHeight > 9) 
                && (!(!IsTopValueChart(chart) && originalIsAutoMax != false) || originalIsAutoMin == false) )
            {
                ReduceStep(ref step);
                // If the finer step would split the tick range into more than 11 intervals,
                // AddStep moves it back and the ticks stay. Example: ticks 100 down to 0 with step
                // 10 reduce to 5, and 100 > 55, so the step returns to 10.
                if ((double)scales[0] - (double)scales[scales.Count - 1] > 11 * step)
                {
                    AddStep(ref step);
                }
                else
                {
                    // Otherwise axis.Scales is rebuilt with the finer step; this branch does not
                    // recurse.
                    double temp = step;
                    GetYScale2(axis, direction, temp, calculateMinValue, calculateMaxValue, 
                        scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                }
            }
            else if (max / fontHeight < 3)
            {
                AddStep(ref step);
                double temp = step;
                GetYScale2(axis, direction, temp, calculateMinValue, calculateMaxValue, 
                    scales, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
                // Each recursive pass re-reads the rebuilt tick count, so it measures the spacing
                // of the new ticks.
                AdjustStep(ref step, axis, firstSeries, axisWidth, direction, calculateMinValue, 
                    calculateMaxValue, originalMaxValue, originalMinValue, originalIsAutoMax, originalIsAutoMin, isPercentChart);
            }
        }

        /// <summary>
        /// Formats each tick the same way GetTickLabelsLength does and measures each label with
        /// GetExactTextBorderSize within the chart's size, returning the smallest width. With no
        /// ticks it returns Int32.MaxValue as a float. The direct (double) cast expects Scales to
        /// hold boxed doubles.
        /// </summary>
        private static float GetMinScaleWidth(AxisRender2003 axis, SeriesRender2003 firstSeries, float axisWidth)
        {
            ChartTypeChart type = firstSeries.ResembleType;
            ChartRender2003 chart = axis.Chart;
            TickLabelsRender2003 ticklabels = axis.TickLabelsInternal;
            ChartPointRender2003 point = firstSeries.PointsInternal.getInternalChartPoint(0);
            
            string format = point.YFormat;
            bool isByCulture = point.YValueIsCulture;
            bool isLinkedSource = false;
            if (ticklabels.LinkedSource && point != null)
            {
                isLinkedSource = true;
            }

            float min = Int32.MaxValue;

            for (int i = 0; i < axis.Scales.Count; i++)
            {
                double scale = (double)axis.Scales[i];
                if (axis.IsPercent)
                {
                    scale /= 100;
                    format = "0%";
                }

                string tickLabelText = "";
                scale *= Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                if (isLinkedSource)
                {
                    tickLabelText = DataLabelsHelperChart2003.FormatScale(
                        axis.Chart.FormatRelInfo,
                        scale,
                        format,
                        isByCulture,
                        chart.IsDate1904
                        );
                }
                else
                {
                    tickLabelText = AxisHelperChart2003.FormatScale(axis, scale);
                }

                Size tsize = new Size(chart.Width, chart.Height);
                Size size = TextHelperChart2003.GetExactTextBorderSize(
                    axis.Chart.Graphics, 
                    tickLabelText, 
                    ticklabels.Rotation, 
                    ticklabels.Font, 
                    tsize, 
                    TextAlignmentTypeChart.Center, 
                    TextAlignmentTypeChart.Center, 
                    axis.Chart.IsCallByPdf);
                if (size.Width < min)
                    min = size.Width;
            }

            return min;
        }

        /// <summary>
        /// Lays out ticks top-first like GetYScale, with simpler rules. Loops and end tests use
        /// plain arithmetic, and in directions 1 and 2 a zero end tick is neither trimmed nor
        /// extended, with no bubble exception. The clamp to a fixed bound uses the original auto
        /// flags and applies only in directions 1 and 2. The final percent trims need more than
        /// three ticks. AdjustStep passes axis.Scales, so the axis ticks are rewritten in place.
        /// </summary>
        private static void GetYScale2(AxisRender2003 axis, int direction, double step, double calculateMinValue, 
            double calculateMaxValue, ArrayList scales, 
            double originalMaxValue, double originalMinValue, bool originalIsAutoMax, bool originalIsAutoMin,
            bool isPercentChart) 
        {
            ChartRender2003 chart = axis.Chart;

            bool isTopValueChart = IsTopValueChart(chart);
            char decimalSeparator = Convert.ToChar(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            scales.Clear();

            if (direction == 1) 
            {
                double max = calculateMaxValue;
                int decuple = UtilDrawing.GetDecuple(step);
                // Example: top 100, bottom 13 and step 20 add 100, 80, 60, 40, 20 and 0, then stop
                // at −20, since 13 − (−20) = 33 is not below 20.
                while (max >= calculateMinValue ||
                    calculateMinValue - max < step)
                {
                    max = UtilDrawing.MathRound(max, decuple);
                    // Uses the original auto flag rather than axis.IsAutoMinimum to decide whether
                    // a fixed minimum caps the ticks.
                    if (!originalIsAutoMin && max < axis.MinValue)
                        scales.Add(axis.MinValue);
                    else
                        scales.Add(max);

                    max -= step;
                }

                if (originalIsAutoMin && scales.Count > 0)
                {
                    double val = (double)scales[scales.Count - 1];
                    // Continuing the example with data minimum 13, the bottom tick is 0, so both
                    // val != 0 tests fail and 0 stays as the bottom.
                    if ((originalMinValue - val > step) && val != 0)
                    {
                        val += step;
                        if ((originalMinValue - calculateMaxValue) / (val - calculateMaxValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMinValue - calculateMaxValue) / (val - calculateMaxValue) > 0.9523809523809523 && val != 0)
                        {
                            max = UtilDrawing.MathRound(val - step, decuple);
                            scales.Add(max);
                        }
                    }
                }
            } 
            else if (direction == 2)
            {
                double min = calculateMinValue;
                int decuple = UtilDrawing.GetDecuple(step);
                // Runs until min reaches calculateMaxValue + step, so with a positive step the
                // last tick added is less than a step past the maximum.
                while (min <= calculateMaxValue ||
                    min < calculateMaxValue + step)
                {
                    min = UtilDrawing.MathRound(min, decuple);
                    if (!originalIsAutoMax && min > axis.MaxValue)
                        scales.Add(axis.MaxValue);
                    else
                        scales.Add(min);

                    min += step;
                }

                if (originalIsAutoMax)
                {
                    double val = Int32.MinValue;
                    if (scales.Count > 0)
                        val = ((double)scales[scales.Count - 1]);
                    // The top-end check uses plain differences; a zero top tick is never removed
                    // or extended here.
                    if ((val - originalMaxValue > step) && val != 0)
                    {
                        val -= step;

                        if ((originalMaxValue - calculateMinValue) / (val - calculateMinValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMaxValue - calculateMinValue) / (val - calculateMinValue) > 0.9523809523809523 && val != 0)
                        {
                            min = UtilDrawing.MathRound(val + step, decuple);
                            scales.Add(min);
                        }
                    }
                }

                scales.Reverse();
            }
            else
            {
                double temp = 0d;
                int decuple = UtilDrawing.GetDecuple(step);
                // Example: maximum 45 and step 20 add 0, 20, 40 and 60, since 60 − 45 = 15 is
                // below 20 but 80 − 45 = 35 is not.
                while (temp <= calculateMaxValue ||
                    temp - calculateMaxValue < step)
                {
                    temp = UtilDrawing.MathRound(temp, decuple);
                    scales.Add(temp);
                    temp += step;
                }

                if (originalIsAutoMax)
                {
                    double val = Int32.MinValue;
                    if (scales.Count > 0)
                        val = ((double)scales[scales.Count - 1]);
                    if (val - originalMaxValue > step)
                    {
                        val -= step;
                        if ((originalMaxValue - originalMinValue) / (val - originalMinValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMaxValue - originalMinValue) / (val - originalMinValue) > 0.9523809523809523)
                        {
                            temp = UtilDrawing.MathRound(val + step, decuple);
                            scales.Add(temp);
                        }
                    }
                }

                scales.Reverse();

                // Continuing with data from −10 to 45: −20 is added because −10 − (−20) = 10 is
                // under 20, then −40 ends the walk. The end checks change nothing (55/70 at the
                // top, 55/65 at the bottom), leaving 60, 40, 20, 0, −20.
                temp = 0d - step;
                while (temp >= calculateMinValue ||
                    calculateMinValue - temp < step)
                {
                    temp = UtilDrawing.MathRound(temp, decuple);
                    scales.Add(temp);
                    temp -= step;
                }

                if (originalIsAutoMin && scales.Count > 0)
                {
                    double val = (double)scales[scales.Count - 1];
                    if (originalMinValue - val > step)
                    {
                        val += step;
                        if ((originalMinValue - originalMaxValue) / (val - originalMaxValue) <= 0.9523809523809523)
                        {
                            scales.RemoveAt(scales.Count - 1);
                        }
                    }
                    else
                    {
                        if ((originalMinValue - originalMaxValue) / (val - originalMaxValue) > 0.9523809523809523)
                        {
                            temp = UtilDrawing.MathRound(val - step, decuple);
                            scales.Add(temp);
                        }
                    }
                }
            }

            // Applies the same percent and top-value trims as GetYScale, without the sign
            // conditions on the data bounds and only with more than three ticks, so at least three
            // remain.
            if (scales.Count >= 2)
            {
                if ((isPercentChart || IsTopValueChart(chart)) &&
                    (double)scales[0] >= originalMaxValue + step &&
                    (double)scales[0] != 0 &&
                    originalIsAutoMax && scales.Count > 3)
                    scales.RemoveAt(0);

                if ((isPercentChart || IsTopValueChart(chart)) &&
                    (double)scales[scales.Count - 1] <= originalMinValue - step &&
                    (double)scales[scales.Count - 1] != 0 &&
                    originalIsAutoMin && scales.Count > 3)
                    scales.RemoveAt(scales.Count - 1);
            }            
        }

    }//end class
}//end namespace
