/*
 * Works out tick spacing for date-based category axes and for logarithmic value axes during chart
 * rendering, writing the results straight onto the axis object. SetTimeScale measures the widest
 * tick label and checks how many such labels fit along the axis. From that it sets MajorUnit,
 * MinorUnit and their time scales, and it may turn labels to 45 or 90 degrees. It relies on
 * GetCountOfBaseUnitScale for counts, GetTimeUnit for a unit choice and SetAutoUnitAndScale for
 * the mapping of a step to units. GetYScalesForLog first moves the axis bounds into log space
 * through CalculateMaxMinValueForLog, then builds the scale list and widens the step until the
 * labels fit. It then converts bounds and units back with GetPowerValue, so callers must read the
 * axis after the call rather than before.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        /// <summary>
        /// Data table blank.
        /// </summary>
        internal const int DataTableBlank = 14;
        /// <summary>
        /// Chooses time units for a date axis from the measured label footprint and the available
        /// axis length. It mutates axis units, unit scales and TickLabelsInternal.Rotation. Only
        /// the branch where both units are auto sets major and minor together through
        /// SetAutoUnitAndScale. The auto-major-only branch sets MajorUnit alone. The other two
        /// branches change only rotation, apart from deriving MinorUnit when major is fixed.
        /// </summary>
        private static void SetTimeScale(AbstractGraphics g, AxisRender2007 axis, Rectangle rect, ChartTypeChart chartType, bool isDisplayAxisSameAsBar, bool isAutoLabels)
        {
            ChartRender2007 chart = axis.Chart;
            float betweenLabelMargin = 0;

            float length;
            float distance;
            ArrayList category;
            ArrayList[] innerCategory;
            // The X axis reads the primary category labels and inner categories; any other axis
            // type reads the secondary ones.
            if (axis.AxisType == AxisTypeChart.X)
            {
                category = chart.NSeriesInternal.CategoryLabelsInternal;
                innerCategory = chart.NSeriesInternal.Categories;
            }
            else
            {
                category = chart.NSeriesInternal.Category2LabelsInternal;
                innerCategory = chart.NSeriesInternal.Categories2;
            }

            // Labels are measured from real category values when the tick labels are linked to the
            // source, or when inner categories exist, but in both cases only if there is at least
            // one label.
            bool isLinkedSource = false;
            if (axis.TickLabels.LinkedSource && category.Count > 0)
            {
                isLinkedSource = true;
            }
            if (innerCategory != null && innerCategory.Length > 0 && category.Count > 0)
            {
                isLinkedSource = true;
            }

            // Starts empty, so the longest formatted string found below becomes the sample used
            // for measuring.
            string maxLength = "";
            if (!isLinkedSource)
            {
                // Without linked labels the sample is the axis maximum formatted with the axis
                // number format. For Latin-script cultures using the "mmm" format, a fixed
                // three-letter month name replaces that sample.
                maxLength = AxisHelperChart2007.FormatScale(axis, axis.MaxValue);
                if (Aspose.Cells.Format.LangCode.IsLatin(chart.FormatRelInfo.CultureInfo.LCID) && axis.TickLabelsInternal.Format == "mmm")//2014-3-21,添加对英语的判断。
                    maxLength = "May";

            }
            else
            {
                // Formats every label with its own source format and culture flag and keeps the
                // one with the most characters; this compares character counts, not pixel widths.
                for (int i = 0; i < category.Count; i++)
                {
                    string sourceFormat = "";
                    bool isCulture = false;
                    CategoryLabelRender2007 label = (CategoryLabelRender2007)category[i];
                    sourceFormat = label.SourceFormat;
                    isCulture = label.IsCulture;
                    string tempLength = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, label.LabelValue, sourceFormat, isCulture, chart.IsDate1904);
                    if (tempLength.Length > maxLength.Length)
                    {
                        maxLength = tempLength;
                    }
                }
            }

            SizeF size = new SizeF(rect.Width, rect.Height);

            bool autoRotation = axis.TickLabelsInternal.AutoRotation;
            // Pixel size of the sample string measured unrotated inside the plot rectangle; every
            // length below is derived from this one box.
            Size maxSize = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, maxLength, 0, axis.TickLabelsInternal.Font, size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
            // When the axis runs along the height of the rectangle, the space is rect.Height and
            // each label takes one text height.
            if (isDisplayAxisSameAsBar)
            {
                distance = rect.Height;
                length = maxSize.Height;
            }
            else
            {
                // Horizontal axis: space is rect.Width, and each label's footprint depends on
                // rotation.
                distance = rect.Width;
                if (autoRotation)
                {
                    length = maxSize.Width;
                }
                else
                {
                    // Without auto rotation the current fixed rotation decides the footprint: text
                    // width at 0 degrees, text height at plus or minus 90.
                    if (axis.TickLabelsInternal.Rotation == 0)
                    {
                        length = maxSize.Width;
                    }
                    else if (axis.TickLabelsInternal.Rotation == 90 || axis.TickLabelsInternal.Rotation == -90)
                    {
                        length = maxSize.Height;
                        betweenLabelMargin = 0;
                    }
                    else
                    {
                        // Any other angle: width times cos(angle), clamped between the text height
                        // and 10% of the chart area height, then divided by tan(angle). Example:
                        // width 60, height 12, 45 degrees, chart area height 300 gives 42.4,
                        // capped to 30, so length = 30 / 1 = 30.
                        float lengthFactor = (float)(maxSize.Width * Math.Cos(Math.Abs(axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                        lengthFactor = Math.Max(maxSize.Height, Math.Min(lengthFactor, chart.ChartArea.Height * 0.1f));
                        length = (float)(lengthFactor / Math.Tan(Math.Abs(axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                    }
                }
            }
            int maxVal;
            int minVal;
            // Axis bounds are truncated to whole numbers before unit counting.
            maxVal = (int)axis.MaxValue;
            minVal = (int)axis.MinValue;
            // Number of base-unit slots between min and max. It is one more when the axis sits
            // between categories or a data table is shown.
            int count = GetCountOfBaseUnitScale(axis, axis.BaseUnitScale);
            // Kept so the 45-degree retry can restore the base-unit count after a pass has
            // switched units.
            int oldCount = count;

            bool useLabelSpacing = false;
            // Both units automatic: units are chosen freely from how many labels fit.
            if (axis.IsAutoMajorUnit && axis.IsAutoMinorUnit)
            {
                int step = 1;

                int times = 0;
                bool settedUnit = false;
                int labelSpacing = 1;
                // A user tick label spacing above 1 becomes the starting step and divides the slot
                // count in the fit test. It also makes SetAutoUnitAndScale keep a year step as
                // given.
                if (axis.TickLabelSpacing > 1)
                {
                    labelSpacing = axis.TickLabelSpacing;
                    step = axis.TickLabelSpacing;
                    useLabelSpacing = true;
                }

                // Runs until the break at the end; only the continue statements in the rotation
                // handling start another pass.
                while (true)
                {
                    // Fit test: (count / labelSpacing) labels, using integer division, times
                    // per-label length must be below the space. Example: count 31, spacing 1,
                    // length 20, distance 700 gives 620 < 700, so step 1 gives a major unit of 1
                    // day.
                    if (count / labelSpacing * (length + betweenLabelMargin) < distance)
                    {
                        // settedUnit is true only right after the switch to monthly units below,
                        // so a fitting pass keeps those months instead of overwriting them.
                        if (!settedUnit)
                        {
                            SetAutoUnitAndScale(axis, step, useLabelSpacing);

                        }
                    }
                    else
                    {
                        settedUnit = false;
                        // Rotation is only changed automatically when auto rotation is on and
                        // isAutoLabels is false; otherwise the code goes straight to the step
                        // computation.
                        if (autoRotation && !isAutoLabels)
                        {
                            if (axis.TickLabelsInternal.Rotation == 0)
                            {
                                // First escalation turns labels to 45 degrees and recomputes the
                                // footprint with the same clamped cos/tan rule, never below one
                                // text height.
                                axis.TickLabelsInternal.Rotation = 45;
                                betweenLabelMargin = 0;
                                double doubleAngle = MathUtil.DegreesToRadians(45);
                                float lengthFactor = (float)(maxSize.Width * Math.Cos(doubleAngle));
                                lengthFactor = Math.Max(maxSize.Height, Math.Min(lengthFactor, chart.ChartArea.Height * 0.1f));

                                length = (float)(lengthFactor / Math.Tan(doubleAngle));
                                if (length < maxSize.Height)
                                {
                                    length = maxSize.Height;
                                }
                                count = oldCount;
                                // Only on the first pass of a Days axis: estimate the step at 45
                                // degrees and decide whether to jump to monthly units.
                                if (axis.BaseUnitScale == TimeUnitChart.Days && times == 0)
                                {
                                    // stepCount is the number of labels that fit, rounded to
                                    // nearest; iStep is count divided by it, rounded up, or 1 when
                                    // none fit. Example: distance 700, length 30 gives stepCount
                                    // 23; count 365 gives 365 % 23 = 20, so iStep = 15 + 1 = 16.
                                    int stepCount = (int)(distance / (length + betweenLabelMargin) + 0.5);

                                    int iStep = stepCount == 0 ? 1 : (count % stepCount == 0 ? count / stepCount : count / stepCount + 1);
                                    step = iStep;
                                    // More than a week per label: switch to 1-month major and
                                    // minor units with horizontal labels, recount in months, mark
                                    // the units as set and test again.
                                    if (iStep > 7)
                                    {
                                        axis.MajorUnit = 1;
                                        axis.MinorUnit = 1;
                                        axis.MajorUnitScale = TimeUnitChart.Months;
                                        axis.MinorUnitScale = TimeUnitChart.Months;
                                        axis.TickLabelsInternal.Rotation = 0;
                                        settedUnit = true;
                                        length = maxSize.Width;
                                        times++;

                                        count = GetCountOfBaseUnitScale(axis, TimeUnitChart.Months);
                                        continue;
                                    }
                                    // For iStep up to 7 on a Days axis GetTimeUnit returns Days,
                                    // so unit equals the base scale and the rotation stays at 45.
                                    TimeUnitChart unit = GetTimeUnit(axis, iStep);
                                    if (unit != axis.BaseUnitScale)
                                    {
                                        axis.TickLabelsInternal.Rotation = 0;
                                        length = (float)maxSize.Width;
                                        count = GetCountOfBaseUnitScale(axis, unit);
                                        times++;
                                    }
                                }
                                // Re-runs the fit test with the rotated footprint and the restored
                                // count.
                                continue;
                            }
                            else if (axis.TickLabelsInternal.Rotation == 45)
                            {
                                if (distance > 0)
                                {
                                    int stepCount = (int)(distance / (length + betweenLabelMargin) + 0.5);
                                    int iStep = stepCount == 0 ? 1 : (count % stepCount == 0 ? count / stepCount : count / stepCount + 1);

                                    // On a Days axis with more than 14 days per label, the label
                                    // count is redone using the text height as the footprint.
                                    // Labels become vertical only if the step is under 42 and more
                                    // than 17 labels would still be needed.
                                    if (axis.BaseUnitScale == TimeUnitChart.Days &&
                                        iStep > Chart2DHelperChart2007.DataTableBlank)
                                    {
                                        stepCount = (int)(distance / (maxSize.Height + betweenLabelMargin) + 0.5);
                                        int tickLabelCount = count % stepCount == 0 ? count / stepCount : count / stepCount + 1;

                                        if (iStep < 42 && tickLabelCount > 17)
                                        {
                                            axis.TickLabelsInternal.Rotation = 90;
                                            length = (float)maxSize.Height;

                                        }
                                    }
                                    else
                                    {
                                        // In every other case labels go vertical, and the
                                        // footprint becomes the text height with no margin.
                                        axis.TickLabelsInternal.Rotation = 90;
                                        length = (float)maxSize.Height;
                                        betweenLabelMargin = 0;

                                        stepCount = (int)(distance / (length + betweenLabelMargin) + 0.5);
                                        iStep = stepCount == 0 ? 1 : (oldCount % stepCount == 0 ? oldCount / stepCount : oldCount / stepCount + 1);
                                    }

                                }


                            }
                            else if (axis.TickLabelsInternal.Rotation == 90)
                            {
                                // At 90 degrees: if 3 to 5 labels would result, labels go back to
                                // horizontal and units to 1 month. The length change feeds the
                                // countFactor below.
                                int stepCount = (int)(distance / (length + betweenLabelMargin) + 0.5);
                                int tickLabelCount = stepCount == 0 ? 1 : (count % stepCount == 0 ? count / stepCount : count / stepCount + 1);

                                if (tickLabelCount < 6 && tickLabelCount > 2)
                                {
                                    axis.MajorUnit = 1;
                                    axis.MinorUnit = 1;
                                    axis.MajorUnitScale = TimeUnitChart.Months;
                                    axis.MinorUnitScale = TimeUnitChart.Months;
                                    axis.TickLabelsInternal.Rotation = 0;
                                    length = (float)maxSize.Width;
                                }

                            }
                        }

                        // Final step: labels that fit, rounded to nearest, then count divided by
                        // that, rounded up. Example: distance 700, length 12, count 365 gives
                        // countFactor 58 and 365 % 58 = 17, so tickCount = 6 + 1 = 7, a major unit
                        // of 7 days.
                        int countFactor = (int)(distance / (length + betweenLabelMargin) + 0.5);
                        int tickCount;

                        if (countFactor == 0)
                        {
                            // A zero fit count falls back to a step of 1, which avoids the
                            // division by zero in the else branch.
                            tickCount = 1;//at least.
                        }
                        else
                        {
                            tickCount = count % countFactor == 0 ? count / countFactor : count / countFactor + 1;
                        }

                        SetAutoUnitAndScale(axis, tickCount, useLabelSpacing);

                    }
                    // Leaves the loop after one decision, whether or not the labels fit.
                    break;
                }
            }

            else if (axis.IsAutoMajorUnit && !axis.IsAutoMinorUnit)
            {

                // Number of minor-unit intervals: the count in the minor time scale divided by
                // MinorUnit, converted with ToCeilingInt.
                int countOfBaseUnit = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2007.GetCellingCountOfbaseUnit(
                    axis.MinorUnitScale, maxVal, minVal, axis.Chart.IsDate1904) / axis.MinorUnit));

                // Adds one slot between categories or with a data table; otherwise at least one
                // slot is kept.
                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                    count = countOfBaseUnit + 1;
                else
                {
                    count = countOfBaseUnit;
                    if (count == 0)
                        count = 1;

                    // When ticks sit on the categories, one label length is taken off the usable
                    // space in this branch.
                    distance = distance - length;
                }
                while (true)
                {
                    // When all minor slots fit, the major step is derived from the base-unit
                    // count. Because count is at least 1 and the test passed, distance exceeds
                    // length, so stepCount (floored here) is at least 1.
                    if (count * (length + betweenLabelMargin) < distance)
                    {
                        count = GetCountOfBaseUnitScale(axis, axis.BaseUnitScale);
                        int stepCount = (int)(distance / (length + betweenLabelMargin));
                        int step = count % stepCount == 0 ? count / stepCount : count / stepCount + 1;
                        // Day bands: up to 2 keeps the step in days, 3 to 7 becomes a week, 8 to
                        // 14 a fortnight, 15 to 30 one month, 31 to 360 whole months, and anything
                        // larger years.
                        if (axis.BaseUnitScale == TimeUnitChart.Days)
                        {
                            if (step <= 2)
                            {
                                axis.MajorUnit = step;
                                axis.MajorUnitScale = axis.BaseUnitScale;
                            }
                            else if (step > 2 && step <= 7)
                            {
                                axis.MajorUnit = 7;
                                axis.MajorUnitScale = axis.BaseUnitScale;
                            }
                            else if (step > 7 && step <= Chart2DHelperChart2007.DataTableBlank)
                            {
                                axis.MajorUnit = 14;
                                axis.MajorUnitScale = axis.BaseUnitScale;
                            }
                            else if (step > Chart2DHelperChart2007.DataTableBlank && step <= 30)
                            {
                                axis.MajorUnit = 1;
                                axis.MajorUnitScale = TimeUnitChart.Months;
                            }
                            else if (step > 30 && step <= 360)
                            {
                                // Months are rounded up: step 75 gives 75 % 30 = 15, so 2 + 1 = 3
                                // months.
                                axis.MajorUnit = step % 30 == 0 ? step / 30 : step / 30 + 1;
                                axis.MajorUnitScale = TimeUnitChart.Months;
                            }
                            else
                            {
                                double xValue = 0;
                                double yValue = 0;
                                // GetYScale is given the step in months, and its xValue is checked
                                // against the step in years, rounded up. A candidate more than
                                // double that is replaced by it; one more than 30% over is moved
                                // halfway, truncated. Example: step 800 gives tempValue 3; an
                                // xValue of 5 gives d = 0.67, so 3 + 1 = 4 years.
                                GetYScale(step / 30, out xValue, out yValue);
                                double tempValue;
                                tempValue = step % 360 == 0 ? step / 360 : step / 360 + 1;
                                double d = (xValue - tempValue) / tempValue;
                                if (d > 1)
                                    xValue = tempValue;
                                else if (d > 0.3)
                                    xValue = tempValue + (int)((xValue - tempValue) / 2);
                                axis.MajorUnit = xValue;
                                axis.MajorUnitScale = TimeUnitChart.Years;

                            }
                        }
                        else if (axis.BaseUnitScale == TimeUnitChart.Months)
                        {
                            // Month base: steps under 12 stay in months, and longer steps become
                            // years using the same GetYScale adjustment.
                            if (step < 12)
                            {
                                axis.MajorUnit = step;
                                axis.MajorUnitScale = TimeUnitChart.Months;
                            }
                            else
                            {
                                double xValue = 0;
                                double yValue = 0;
                                GetYScale(step, out xValue, out yValue);
                                double tempValue;
                                // Years needed, rounded up: step 26 gives 2 with remainder 2, so 3
                                // years.
                                tempValue = step % 12 == 0 ? step / 12 : step / 12 + 1;
                                double d = (xValue - tempValue) / tempValue;
                                if (d > 1)
                                    xValue = tempValue;
                                else if (d > 0.3)
                                    xValue = tempValue + (int)((xValue - tempValue) / 2);
                                axis.MajorUnit = xValue;
                                axis.MajorUnitScale = TimeUnitChart.Years;
                            }
                        }
                        else
                        {
                            // Year base: GetYScale is given the step in months, and the result is
                            // checked against the raw step counted in years.
                            double xValue = 0;
                            double yValue = 0;
                            GetYScale(step * 12, out xValue, out yValue);

                            double tempValue = step;
                            double tmp_d = (xValue - tempValue) / tempValue;
                            if (tmp_d > 1)
                                xValue = tempValue;
                            else if (tmp_d > 0.3)
                                xValue = tempValue + (int)((xValue - tempValue) / 2);
                            axis.MajorUnit = xValue;
                            axis.MajorUnitScale = TimeUnitChart.Years;

                        }

                    }
                    else
                    {
                        // Not all minor slots fit: rotate 0 to 45 degrees and retry the test, or
                        // 45 to 90 degrees without a retry.
                        if (autoRotation && !isAutoLabels)
                        {
                            if (axis.TickLabelsInternal.Rotation == 0)
                            {
                                axis.TickLabelsInternal.Rotation = 45;
                                betweenLabelMargin = 0;
                                float lengthFactor = (float)(maxSize.Width * Math.Cos(Math.Abs(
                                    axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                                lengthFactor = Math.Max(maxSize.Height, Math.Min(lengthFactor, chart.ChartArea.Height * 0.1f));

                                length = (float)(lengthFactor / Math.Tan(Math.Abs(
                                    axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                                continue;
                            }
                            else if (axis.TickLabelsInternal.Rotation == 45)
                            {
                                axis.TickLabelsInternal.Rotation = 90;
                                length = (float)maxSize.Height;
                            }
                        }

                        // While rotated, the footprint is doubled before the step is computed.
                        if (autoRotation && !isAutoLabels && axis.TickLabelsInternal.Rotation > 0)
                        {
                            length = length * 2;
                        }

                        // Floored fit count, with a step of 1 when nothing fits.
                        int stepCount = (int)(distance / (length + betweenLabelMargin));
                        int step = stepCount == 0 ? 1 : (count % stepCount == 0 ? count / stepCount : count / stepCount + 1);
                        // Same day bands as above, but a fixed minor unit wins. If its scale is
                        // coarser than the base (compared by the enum's underlying values), major
                        // copies minor. Otherwise a major value smaller than MinorUnit is raised
                        // to it.
                        if (axis.BaseUnitScale == TimeUnitChart.Days)
                        {
                            if (step <= 2)
                            {
                                if ((int)axis.MinorUnitScale > (int)axis.BaseUnitScale)
                                {
                                    axis.MajorUnitScale = axis.MinorUnitScale;
                                    axis.MajorUnit = axis.MinorUnit;
                                }
                                else
                                {
                                    axis.MajorUnitScale = axis.BaseUnitScale;
                                    axis.MajorUnit = step;
                                    if (axis.MajorUnit < axis.MinorUnit)
                                        axis.MajorUnit = axis.MinorUnit;
                                }
                            }
                            else if (step > 2 && step <= 7)
                            {
                                if ((int)axis.MinorUnitScale > (int)axis.BaseUnitScale)
                                {
                                    axis.MajorUnitScale = axis.MinorUnitScale;
                                    axis.MajorUnit = axis.MinorUnit;
                                }
                                else
                                {
                                    axis.MajorUnitScale = axis.BaseUnitScale;
                                    axis.MajorUnit = 7;
                                    if (axis.MajorUnit < axis.MinorUnit)
                                        axis.MajorUnit = axis.MinorUnit;
                                }
                            }
                            else if (step > 7 && step <= Chart2DHelperChart2007.DataTableBlank)
                            {
                                if ((int)axis.MinorUnitScale > (int)axis.BaseUnitScale)
                                {
                                    axis.MajorUnitScale = axis.MinorUnitScale;
                                    axis.MajorUnit = axis.MinorUnit;
                                }
                                else
                                {
                                    axis.MajorUnitScale = axis.BaseUnitScale;
                                    axis.MajorUnit = 14;
                                    if (axis.MajorUnit < axis.MinorUnit)
                                        axis.MajorUnit = axis.MinorUnit;
                                }
                            }
                            else if (step > Chart2DHelperChart2007.DataTableBlank && step <= 30)
                            {
                                // From 15 days up the major scale is months or years; a yearly
                                // minor unit is copied as is.
                                if (axis.MinorUnitScale == TimeUnitChart.Years)
                                {
                                    axis.MajorUnitScale = axis.MinorUnitScale;
                                    axis.MajorUnit = axis.MinorUnit;
                                }
                                else
                                {
                                    axis.MajorUnitScale = TimeUnitChart.Months;
                                    axis.MajorUnit = 1;
                                    // MajorUnit is raised to MinorUnit only when both are in
                                    // months, since values in different scales are not comparable
                                    // here.
                                    if (axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Months)
                                        axis.MajorUnit = axis.MinorUnit;
                                }
                            }
                            else if (step > 30 && step <= 360)
                            {
                                if (axis.MinorUnitScale == TimeUnitChart.Years)
                                {
                                    axis.MajorUnitScale = axis.MinorUnitScale;
                                    axis.MajorUnit = axis.MinorUnit;
                                }
                                else
                                {
                                    axis.MajorUnitScale = TimeUnitChart.Months;
                                    axis.MajorUnit = step % 30 == 0 ? step / 30 : step / 30 + 1;
                                    if (axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Months)
                                        axis.MajorUnit = axis.MinorUnit;
                                }
                            }
                            else
                            {
                                // Beyond 360 days the step is counted in years, rounded up, and
                                // raised to a larger yearly minor unit.
                                axis.MajorUnit = step % 360 == 0 ? step / 360 : step / 360 + 1;
                                axis.MajorUnitScale = TimeUnitChart.Years;
                                if (axis.MajorUnit < axis.MinorUnit && axis.MinorUnitScale == TimeUnitChart.Years)
                                    axis.MajorUnit = axis.MinorUnit;
                            }

                        }
                        else if (axis.BaseUnitScale == TimeUnitChart.Months)
                        {
                            // Month base: under 12 months the step is used in months, or raised to
                            // a larger monthly MinorUnit. A non-monthly minor unit is copied as a
                            // number of years.
                            if (step < 12)
                            {
                                if (axis.MinorUnitScale == TimeUnitChart.Months)
                                {
                                    if (axis.MinorUnit <= step)
                                    {
                                        axis.MajorUnit = step;
                                        axis.MajorUnitScale = TimeUnitChart.Months;
                                    }
                                    else
                                    {
                                        axis.MajorUnit = axis.MinorUnit;
                                        axis.MajorUnitScale = TimeUnitChart.Months;
                                    }

                                }
                                else
                                {
                                    axis.MajorUnit = axis.MinorUnit;
                                    axis.MajorUnitScale = TimeUnitChart.Years;
                                }

                            }
                            else
                            {
                                // Converts the month step to years, rounded up, before comparing
                                // with the minor unit.
                                step = step % 12 == 0 ? step / 12 : step / 12 + 1;
                                if (axis.MinorUnitScale == TimeUnitChart.Months)
                                {
                                    axis.MajorUnit = step;
                                    axis.MajorUnitScale = TimeUnitChart.Years;
                                }
                                else
                                {
                                    if (axis.MinorUnit <= step)
                                    {
                                        axis.MajorUnit = step;
                                        axis.MajorUnitScale = TimeUnitChart.Years;
                                    }
                                    else
                                    {
                                        axis.MajorUnit = axis.MinorUnit;
                                        axis.MajorUnitScale = TimeUnitChart.Years;
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Year base: major is the larger of step and MinorUnit, always in
                            // years.
                            if (axis.MinorUnit <= step)
                            {
                                axis.MajorUnit = step;
                            }
                            else
                            {
                                axis.MajorUnit = axis.MinorUnit;
                            }
                            axis.MajorUnitScale = TimeUnitChart.Years;
                        }
                    }
                    // One decision per call; only the rotation continue above loops back.
                    break;
                }
            }
            else if (!axis.IsAutoMajorUnit && axis.IsAutoMinorUnit)
            {
                // Major fixed, minor auto: minor is half the major unit, truncated, but at least
                // 1, in the same scale. Major 5 gives 2, and major 1 gives 1.
                axis.MinorUnit = (int)(axis.MajorUnit / 2) == 0 ? 1 : (int)(axis.MajorUnit / 2);
                axis.MinorUnitScale = axis.MajorUnitScale;
                if (autoRotation && !isAutoLabels)
                {
                    // Slot count in major units, used only to decide rotation; the units
                    // themselves stay as set.
                    int countOfBaseUnit = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2007.GetCellingCountOfbaseUnit(
                        axis.MajorUnitScale, maxVal, minVal, axis.Chart.IsDate1904) / axis.MajorUnit));
                    if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                        count = countOfBaseUnit + 1;
                    else
                    {
                        count = countOfBaseUnit;
                        if (count == 0)
                            count = 1;
                    }

                    // Rotation only moves forward, 0 to 45 to 90. Any other angle stops at once,
                    // so the loop ends after at most two changes. At 45 degrees the footprint here
                    // is height / sin(45).
                    while (count * (length + betweenLabelMargin) > distance)
                    {
                        if (axis.TickLabelsInternal.Rotation == 0)
                        {
                            axis.TickLabelsInternal.Rotation = 45;
                            length = (float)(maxSize.Height / Math.Sin(Math.Abs(axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                        }
                        else if (axis.TickLabelsInternal.Rotation == 45)
                        {
                            axis.TickLabelsInternal.Rotation = 90;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // Both units fixed: nothing but label rotation is adjusted, using the same slot
                // count and the clamped cos/tan footprint.
                if (autoRotation && !isAutoLabels)
                {
                    int countOfBaseUnit = UtilDrawing.ToCeilingInt((float)(AxisHelperChart2007.GetCellingCountOfbaseUnit(
                        axis.MajorUnitScale, maxVal, minVal, axis.Chart.IsDate1904) / axis.MajorUnit));
                    if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                        count = countOfBaseUnit + 1;
                    else
                    {
                        count = countOfBaseUnit;
                        if (count == 0)
                            count = 1;
                    }

                    while (count * (length + betweenLabelMargin) > distance)
                    {
                        if (axis.TickLabelsInternal.Rotation == 0)
                        {
                            axis.TickLabelsInternal.Rotation = 45;
                            betweenLabelMargin = 0;
                            float lengthFactor = (float)(maxSize.Width * Math.Cos(Math.Abs(axis.TickLabelsInternal.Rotation) * Math.PI / 180));

                            lengthFactor = Math.Max(maxSize.Height, Math.Min(lengthFactor, chart.ChartArea.Height * 0.1f));

                            length = (float)(lengthFactor / Math.Tan(Math.Abs(axis.TickLabelsInternal.Rotation) * Math.PI / 180));
                        }
                        else if (axis.TickLabelsInternal.Rotation == 45)
                        {
                            axis.TickLabelsInternal.Rotation = 90;
                            betweenLabelMargin = 0;
                            break;
                        }
                        else
                        {
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Gets count of base unit scale.
        /// </summary>
        /// <param name="axis">Axis.</param>
        /// <param name="baseUnitScale">Base unit scale.</param>
        /// <returns>Count value.</returns>
        private static int GetCountOfBaseUnitScale(AxisRender2007 axis, TimeUnitChart baseUnitScale)
        {
            // Counts base units between the truncated axis min and max using GetCountOfbaseUnit.
            // It adds one slot between categories or with a data table; otherwise a zero count
            // becomes 1, so callers can divide by it. The result is recomputed from the current
            // MaxValue and MinValue on each call.
            int count = 0;
            if (axis.AxisBetweenCategories || axis.Chart.IsDataTableShown)
            {
                count = AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale,
                    (int)axis.MaxValue,
                    (int)axis.MinValue, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                count = AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale,
                    (int)axis.MaxValue,
                    (int)axis.MinValue, axis.Chart.IsDate1904);
                if (count == 0)
                    count = 1;
            }

            return count;
        }
        /// <summary>
        /// Maps a step measured in base units to the time unit it should be shown in. For Days: up
        /// to 14 stays Days, 15 to 360 is Months, and more is Years. For Months: under 12 stays
        /// Months, otherwise Years. Any other base gives Years.
        /// </summary>
        private static TimeUnitChart GetTimeUnit(AxisRender axis, int step)
        {

            if (axis.BaseUnitScale == TimeUnitChart.Days)
            {
                if (step <= Chart2DHelperChart2007.DataTableBlank)
                    return axis.BaseUnitScale;
                else if (step > Chart2DHelperChart2007.DataTableBlank && step <= 360)
                    return TimeUnitChart.Months;
                else return TimeUnitChart.Years;
            }
            else if (axis.BaseUnitScale == TimeUnitChart.Months)
            {
                return step < 12 ? TimeUnitChart.Months : TimeUnitChart.Years;
            }
            return TimeUnitChart.Years;


        }
        /// <summary>
        /// Sets major and minor units and both scales from a step in base units. Days: up to 2
        /// gives step days with minor 1; 3 to 7 gives a week with minor 1; 8 to 14 gives a
        /// fortnight with minor 7; 15 to 30 gives 1 month; 31 to 360 gives whole months; more gives
        /// years. Months: under 12 stays in months, otherwise years.
        /// </summary>
        private static void SetAutoUnitAndScale(AxisRender axis, int step, bool useTickLabelSpacing)
        {
            if (axis.BaseUnitScale == TimeUnitChart.Days)
            {
                if (step <= 2)
                {
                    axis.MajorUnit = step;
                    axis.MinorUnit = 1;
                    axis.MajorUnitScale = axis.BaseUnitScale;
                    axis.MinorUnitScale = axis.BaseUnitScale;
                }
                else if (step > 2 && step <= 7)
                {
                    axis.MajorUnit = 7;
                    axis.MinorUnit = 1;
                    axis.MajorUnitScale = axis.BaseUnitScale;
                    axis.MinorUnitScale = axis.BaseUnitScale;
                }
                else if (step > 7 && step <= Chart2DHelperChart2007.DataTableBlank)
                {
                    axis.MajorUnit = 14;
                    axis.MinorUnit = 7;
                    axis.MajorUnitScale = axis.BaseUnitScale;
                    axis.MinorUnitScale = axis.BaseUnitScale;
                }
                else if (step > Chart2DHelperChart2007.DataTableBlank && step <= 30)
                {
                    axis.MajorUnit = 1;
                    axis.MinorUnit = 1;
                    axis.MajorUnitScale = TimeUnitChart.Months;
                    axis.MinorUnitScale = TimeUnitChart.Months;
                }
                else if (step > 30 && step <= 360)
                {
                    axis.MajorUnit = step % 30 == 0 ? step / 30 : step / 30 + 1;
                    // Minor unit is half the major, truncated, never below 1. Step 100 gives major
                    // 4 months and minor 2.
                    axis.MinorUnit = (int)(axis.MajorUnit / 2) == 0 ? 1 : (int)(axis.MajorUnit / 2);
                    axis.MajorUnitScale = TimeUnitChart.Months;
                    axis.MinorUnitScale = TimeUnitChart.Months;
                }
                else
                {
                    double xValue = 0;
                    double yValue = 0;
                    // GetYScale is given the step in months, then checked against the step in
                    // years rounded up; it is pulled down when more than 30% above and replaced
                    // when more than double.
                    GetYScale(step / 30, out xValue, out yValue);
                    double tempValue;
                    tempValue = step % 360 == 0 ? step / 360 : step / 360 + 1;
                    double d = (xValue - tempValue) / tempValue;
                    if (d > 1)
                        xValue = tempValue;
                    else if (d > 0.3)
                        xValue = tempValue + (int)((xValue - tempValue) / 2);
                    axis.MajorUnit = xValue;
                    axis.MinorUnit = (int)(axis.MajorUnit / 2) == 0 ? 1 : (int)(axis.MajorUnit / 2);
                    axis.MajorUnitScale = TimeUnitChart.Years;
                    axis.MinorUnitScale = TimeUnitChart.Years;
                }
            }
            else if (axis.BaseUnitScale == TimeUnitChart.Months)
            {
                if (step < 12)
                {
                    axis.MajorUnit = step;
                    // Month steps under 12 keep the step as the major unit; step 1 gives minor 1
                    // because half of 1 truncates to 0.
                    axis.MinorUnit = (int)(axis.MajorUnit / 2) == 0 ? 1 : (int)(axis.MajorUnit / 2);
                    axis.MajorUnitScale = TimeUnitChart.Months;
                    axis.MinorUnitScale = TimeUnitChart.Months;
                }
                else
                {
                    double xValue = 0;
                    double yValue = 0;
                    GetYScale(step, out xValue, out yValue);
                    double tempValue;
                    tempValue = step % 12 == 0 ? step / 12 : step / 12 + 1;
                    double d = (xValue - tempValue) / tempValue;
                    if (d > 1)
                        xValue = tempValue;
                    else if (d > 0.3)
                        xValue = tempValue + (int)((xValue - tempValue) / 2);
                    axis.MajorUnit = xValue;
                    // Past 12 months the minor unit is fixed at 1 year whatever the major.
                    axis.MinorUnit = 1;
                    axis.MajorUnitScale = TimeUnitChart.Years;
                    axis.MinorUnitScale = TimeUnitChart.Years;
                }
            }
            else
            {
                double xValue = 0;
                double yValue = 0;
                // Year base: GetYScale is given the step in months, and its candidate is compared
                // with the step counted in years.
                GetYScale(step * 12, out xValue, out yValue);

                double tempValue = step;
                double tmp_d = (xValue - tempValue) / tempValue;
                // The non-short-circuit OR means a user tick label spacing always keeps the raw
                // step. Step 3 then gives major 3 years and minor 1.
                if (tmp_d > 1 | useTickLabelSpacing)
                    xValue = tempValue;
                else if (tmp_d > 0.3)
                    xValue = tempValue + (int)((xValue - tempValue) / 2);
                axis.MajorUnit = xValue;

                axis.MinorUnit = (int)(axis.MajorUnit / 2) == 0 ? 1 : (int)(axis.MajorUnit / 2);
                axis.MajorUnitScale = TimeUnitChart.Years;
                axis.MinorUnitScale = TimeUnitChart.Years;
            }
        }
        /// <summary>
        /// Converts each category label's LabelValue to an int through the three-argument overload,
        /// honoring the 1904 date system flag. The result has the same order and count as the
        /// input, and an empty list gives an empty result. Each element must be a
        /// CategoryLabelRender.
        /// </summary>
        internal static IntArrayList ConvertObjectToInt(ArrayList list, bool date1904)
        {
            IntArrayList values = new IntArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                int value;
                ConvertObjectToInt(((CategoryLabelRender)list[i]).LabelValue, date1904, out value);
                values.Add(value);
            }
            return values;
        }
        /// <summary>
        /// Builds log-axis scales into the scales list, which is filled by GetYScaleForLog. It then
        /// coarsens the step until the labels fit the available length, and writes bounds and units
        /// back to the axis as real values, not logs. The oldMaxValue and oldMinValue copies keep
        /// the bounds from before the log conversion for GetYScaleForLog.
        /// </summary>
        internal static void GetYScalesForLog(AbstractGraphics g, AxisRender2007 axis, double maxValue,
            double minValue, ArrayList scales, ChartTypeChart chartType, Rectangle rect, bool isDisplayAxisSameAsBar, SeriesRender2007 firstSeries)
        {
            double oldMaxValue = maxValue;
            double oldMinValue = minValue;

            // A range of exactly zero to zero cannot be logged, so the axis is given a default 1
            // to 10 range instead.
            if (maxValue == minValue && maxValue == 0)
            {
                axis.MaxValue = 10;
                maxValue = 10;
                oldMaxValue = 10;
                axis.MinValue = 1;
            }

            bool isAutoMax = axis.IsAutoMaximum;
            bool isAutoMin = axis.IsAutoMinimum;

            double step = 0.0;
            int direction = 1;

            // For percent series an automatic maximum of exactly 100 is pinned to 100, and an
            // automatic minimum of 1 or more is pinned to 1.
            bool isPercent = firstSeries.IsPercentSeries;

            // Regulate the axis value by chart type 
            if (isPercent)
            {

                if (maxValue == 100 && axis.IsAutoMaximum)
                {
                    axis.MaxValue = 100;
                }

                if (minValue >= 1 && axis.IsAutoMinimum)
                {
                    axis.MinValue = 1;
                }
            }

            double calculateMaxValue = 0.0;
            double calculateMinValue = 0.0;

            // Converts the range and initial step into log space and sets direction; it may also
            // turn fixed units back to auto and set axis.MinValue.
            CalculateMaxMinValueForLog(ref calculateMaxValue, ref calculateMinValue, ref minValue, ref maxValue, ref step, ref direction, axis, isDisplayAxisSameAsBar);

            // 计算刻度
            GetYScaleForLog(axis, direction, step, calculateMinValue, calculateMaxValue, scales,
                oldMaxValue, oldMinValue, isAutoMax, isAutoMin, isPercent);
            //宽度检查，是主刻度
            int countShown = GetTickLabelsLengthForLog(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);

            // Available length along the axis: the 3D walls' width or height, or the plot
            // rectangle's width or height, following the axis orientation.
            int maxWidth = 0;
            if (axis.Chart.Is3DChart())
            {
                if (isDisplayAxisSameAsBar)
                {
                    maxWidth = (int)axis.Chart.WallsInternal.Width;
                }
                else
                {
                    maxWidth = (int)axis.Chart.WallsInternal.Height;
                }
            }
            else
            {
                if (isDisplayAxisSameAsBar)
                {
                    maxWidth = rect.Width;
                }
                else
                {
                    maxWidth = rect.Height;
                }
            }

            // While the major unit is auto, more than 3 scale entries exist and the labels
            // overflow the space, the log step grows by 1 and the scales are rebuilt and measured
            // again. The loop stops when labels fit or there are 3 entries or fewer. A zero length
            // skips it entirely.
            while (axis.IsAutoMajorUnit && scales.Count > 3 && countShown > maxWidth && maxWidth != 0)
            {
                step++;
                GetYScaleForLog(axis, direction, step, calculateMinValue, calculateMaxValue, scales,
                    oldMaxValue, oldMinValue, isAutoMax, isAutoMin, isPercent);
                countShown = GetTickLabelsLengthForLog(g, axis, isDisplayAxisSameAsBar, firstSeries, rect);
            }

            // scales[0] becomes the maximum and the last entry the minimum, so the list runs from
            // high to low. Log values go back through GetPowerValue, and an auto minor unit copies
            // the major unit.
            if (scales.Count >= 2)
            {
                if (isAutoMax)
                {
                    axis.MaxValue = axis.GetPowerValue(((double)scales[0]));
                }
                if (isAutoMin)
                {
                    axis.MinValue = axis.GetPowerValue(((double)scales[(scales.Count - 1)]));
                }
                if (axis.IsAutoMajorUnit)
                {
                    axis.MajorUnit = axis.GetPowerValue(step);
                }
                if (axis.IsAutoMinorUnit)
                {
                    axis.MinorUnit = axis.MajorUnit;
                }
            }


        }

        /// <summary>
        /// 计算Log数据
        /// </summary>
        private static void CalculateMaxMinValueForLog(ref double calculateMaxValue, ref double calculateMinValue,
            ref double minValue, ref double maxValue, ref double step, ref int direction, AxisRender2007 axis, bool isDisplayAxisSameAsBar)
        {

            // A fixed major or minor unit whose log is zero or negative is turned back to auto,
            // which changes the axis flags seen by later code.
            if (!axis.IsAutoMajorUnit)
            {
                if (axis.GetLogValue(axis.MajorUnit) <= 0)
                {
                    axis.IsAutoMajorUnit = true;
                }
            }
            if (!axis.IsAutoMinorUnit)
            {
                if (axis.GetLogValue(axis.MinorUnit) <= 0)
                {
                    axis.IsAutoMinorUnit = true;
                }
            }

            // Starting step is the log of the log base; an auto major unit keeps it, and a fixed
            // one replaces it below.
            step = axis.GetLogValue(axis.LogBase);
            double m_min;
            double m_max;

            // Auto major unit: the log range comes from GetMinScaleForLog and GetMaxScaleForLog.
            // Direction then depends on which bounds are automatic: 1 for a fixed maximum with an
            // automatic minimum, otherwise 2.
            if (axis.IsAutoMajorUnit)
            {
                m_min = GetMinScaleForLog(minValue);

                m_max = GetMaxScaleForLog(maxValue);

                calculateMinValue = m_min;
                calculateMaxValue = m_max;
                // Both bounds automatic: this case ends with direction 2 either way. When both log
                // bounds are non-negative, the scale starts at log 0 and the axis minimum becomes
                // GetPowerValue(0).
                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    if (m_min >= 0 && m_max >= 0)
                    {
                        axis.MinValue = axis.GetPowerValue(0);

                        direction = 2;
                        calculateMinValue = 0;
                    }
                    else
                    {
                        axis.MinValue = axis.GetPowerValue(m_min);

                        direction = 2;
                        calculateMinValue = m_min;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    // Fixed maximum only: the calculated maximum and the caller's maxValue both
                    // become the log of the axis maximum.
                    direction = 1;
                    calculateMaxValue = axis.GetLogValue(axis.MaxValue);
                    maxValue = calculateMaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    // Fixed minimum only: the calculated minimum and the caller's minValue both
                    // become the log of the axis minimum.
                    direction = 2;
                    calculateMinValue = axis.GetLogValue(axis.MinValue);
                    minValue = calculateMinValue;
                }
                else
                {
                    // Both bounds fixed: both are replaced by their logs in the calculated values
                    // and in the caller's variables.
                    direction = 2;
                    calculateMinValue = axis.GetLogValue(axis.MinValue);
                    calculateMaxValue = axis.GetLogValue(axis.MaxValue);
                    minValue = axis.GetLogValue(axis.MinValue);
                    maxValue = axis.GetLogValue(axis.MaxValue);
                }
            }
            else
            {
                // Fixed major unit: the step is the log of that unit, and the passed range is used
                // as given, without the min and max scale helpers.
                double majorStep = axis.GetLogValue(axis.MajorUnit);
                step = majorStep;

                m_min = minValue;
                m_max = maxValue;
                calculateMinValue = m_min;
                calculateMaxValue = m_max;
                // Bound handling repeats the auto-unit branch: both automatic ends at direction 2,
                // with the minimum at log 0 when both bounds are non-negative.
                if (axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    direction = 3;
                    if (m_min >= 0 && m_max >= 0)
                    {
                        axis.MinValue = axis.GetPowerValue(0);

                        direction = 2;
                        calculateMinValue = 0;
                    }
                    else
                    {
                        axis.MinValue = axis.GetPowerValue(m_min);

                        direction = 2;
                        calculateMinValue = m_min;
                    }
                }
                else if (!axis.IsAutoMaximum && axis.IsAutoMinimum)
                {
                    // Fixed maximum only: direction 1, with the maximum taken from the axis and
                    // converted to log.
                    direction = 1;
                    calculateMaxValue = axis.GetLogValue(axis.MaxValue);
                    maxValue = calculateMaxValue;
                }
                else if (axis.IsAutoMaximum && !axis.IsAutoMinimum)
                {
                    // Fixed minimum only: direction 2, with the minimum taken from the axis and
                    // converted to log.
                    direction = 2;
                    calculateMinValue = axis.GetLogValue(axis.MinValue);
                    minValue = calculateMinValue;
                }
                else
                {
                    // Both bounds fixed: each is taken from the axis and converted to log,
                    // overwriting the passed values.
                    direction = 2;
                    calculateMinValue = axis.GetLogValue(axis.MinValue);
                    calculateMaxValue = axis.GetLogValue(axis.MaxValue);
                    minValue = axis.GetLogValue(axis.MinValue);
                    maxValue = axis.GetLogValue(axis.MaxValue);
                }
            }
        }
    }
}
