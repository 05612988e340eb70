/*
 * Draws the gridlines, radar rings and category-axis ticks of a chart axis inside a plot
 * rectangle. RenderGridLines maps axis values to pixel offsets along the plot area and walks from
 * the minimum to the maximum by the major unit to draw major lines. It then draws minor lines
 * either per logarithmic span or by the minor unit, skipping positions that a major line or the
 * drawn plot border already covers. RenderRadarGridLines draws rings of polygon segments around
 * the rectangle's centre. RenderCategoryAxisLineAndTick draws the axis line and places major and
 * minor ticks per category, and hands time-scale axes to RenderTimeCategoryAxisLineAndTick, which
 * steps date scales with GetNextScale. The methods keep no state of their own; every line is drawn
 * through Paint on the axis's line objects.
 */
using System.Collections;
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2007
    {
        /// <summary>
        /// Draws major and then minor gridlines for one axis. axisIsDisplayAxisSameAsBar swaps
        /// orientation: when true an X axis yields horizontal lines and a value axis yields
        /// vertical ones; otherwise the reverse. Offsets are measured from Bottom or X normally,
        /// and from Y or Right when IsPlotOrderReversed is set.
        /// </summary>
        internal static void RenderGridLines(AbstractGraphics g, AxisRender2007 axis, Rectangle plotAreaRect, bool axisIsDisplayAxisSameAsBar, SeriesRender2007 firstSeries)
        {
            // An empty plot area would give a zero pixel length along the axis, so nothing is
            // drawn.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
                return;

            // Neither set of gridlines is visible, so the work below can be skipped entirely.
            if (!axis.MajorGridLinesInternal.IsVisible && !axis.MinorGridLinesInternal.IsVisible)
                return;

            // size is the pixel length along which axis values are spread. Example: with a 400x300
            // plot area, an X axis in normal mode gets 400, but in bar mode the same axis gets
            // 300.
            int size = 0;
            if (axisIsDisplayAxisSameAsBar)
            {
                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                    size = plotAreaRect.Height;
                else
                    size = plotAreaRect.Width;
            }
            else
            {
                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                    size = plotAreaRect.Width;
                else
                    size = plotAreaRect.Height;
            }

            // Pixels per axis unit; per category slot on a category X axis, per base unit on a
            // date axis.
            double pixelsPerCoordinat = 0;

            // Only a time-scale X axis takes the date path; when the first series carries its own
            // X values, the axis is treated as numeric instead.
            bool isCategoryTypes = axis.CategoryType == CategoryTypeChart.TimeScale && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2);
            if (firstSeries.IsXValueSeries)
                isCategoryTypes = false;

            // max is kept in the same space as majorUnitScale (log space for a logarithmic axis)
            // so the loop bound and the step agree; the category branch below may push it one step
            // further.
            double max = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double maxScale;
            double minScale;
            double majorUnitScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            // Category X axis without X values: positions are integer category slots, so the
            // bounds are truncated to int.
            if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
            {
                maxScale = (int)axis.MaxValue;
                minScale = (int)axis.MinValue;
                int countOfMajorUnit;
                if (isCategoryTypes)
                {
                    // Between-categories layout, or a shown data table, gives every category a
                    // full slot. That adds one slot and moves max one unit on, so a closing line
                    // is drawn after the last category.
                    if (axis.Chart.CategoryAxisInternal.AxisBetweenCategories || axis.Chart.IsDataTableShown)
                    {
                        // On a date axis the slot count is the number of base units
                        // GetCountOfbaseUnit reports between min and max, plus one.
                        countOfMajorUnit = GetCountOfbaseUnit(axis.BaseUnitScale, (int)maxScale, (int)minScale, axis.Chart.IsDate1904) + 1;
                        max = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 1, (int)max, axis.Chart.IsDate1904);
                    }
                    else
                    {
                        // Crossing on categories: the slots are the gaps between first and last. A
                        // zero count is raised to one so the division below stays finite.
                        countOfMajorUnit = GetCountOfbaseUnit(axis.BaseUnitScale, (int)maxScale, (int)minScale, axis.Chart.IsDate1904);
                        if (countOfMajorUnit == 0)
                        {
                            countOfMajorUnit = 1;
                        }
                    }
                }
                else
                {
                    if (axis.Chart.CategoryAxisInternal.AxisBetweenCategories || axis.Chart.IsDataTableShown)
                    {
                        // Example: categories 1..5 between categories give 5 slots; on 400 px that
                        // is 80 px each, and max becomes 6 so lines fall at 0, 80, ... 400.
                        countOfMajorUnit = (int)maxScale - (int)minScale + 1;
                        max++;
                    }
                    else
                    {
                        // Example: categories 1..5 crossing on categories give 4 gaps of 100 px
                        // each on 400 px.
                        countOfMajorUnit = (int)maxScale - (int)minScale;
                        if (countOfMajorUnit == 0)
                        {
                            countOfMajorUnit = 1;
                        }
                    }
                }

                pixelsPerCoordinat = (double)size / countOfMajorUnit;
            }
            else
            {
                // Value axis (or X axis of XY values): a linear map from minScale..maxScale onto
                // size. Example: 0..50 over 300 px gives 6 px per unit.
                maxScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
                minScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
                pixelsPerCoordinat = size / (maxScale - minScale);
            }

            // Requiring a positive major unit keeps the loop from stalling, since i advances only
            // by that unit.
            if (axis.MajorGridLinesInternal.IsVisible && majorUnitScale > 0)
            {
                double i = minScale;
                double value;
                // Both the loop value and max are rounded to a precision GetDecuple derives from
                // the major unit, so float drift such as 0.1+0.2 does not skip the last line.
                int decuple = UtilDrawing.GetDecuple(majorUnitScale);
                double iDub = UtilDrawing.MathRound(i, decuple);
                max = UtilDrawing.MathRound(max, decuple);
                // j counts steps so the value branch can recompute i from minScale instead of
                // summing steps.
                int j = 1;
                while (iDub <= max)
                {
                    // On a date axis the offset is the base-unit count from minScale times pixels
                    // per base unit, so months of unequal length land at their true positions.
                    if (isCategoryTypes)
                    {
                        int countOfbase = GetCountOfbaseUnit(axis.BaseUnitScale, (int)i, (int)minScale, axis.Chart.IsDate1904);
                        value = pixelsPerCoordinat * countOfbase;
                    }
                    else
                    {
                        // Example: 0..50 axis at 6 px per unit, i = 20 gives an offset of 120 px.
                        value = pixelsPerCoordinat * (i - minScale);
                    }

                    // With the plot border drawn, lines at the exact minimum and maximum are
                    // skipped because the border already sits there.
                    if (!axis.Chart.PlotAreaInternal.BorderInternal.IsDraw() || (!(iDub == minScale) && !(iDub == max)))
                    {
                        // Bar mode: an X axis runs up the plot, so its lines are horizontal,
                        // measured from Bottom, or from Y when reversed.
                        if (axisIsDisplayAxisSameAsBar)
                        {
                            if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (axis.IsPlotOrderReversed)
                                    axis.MajorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Y + value), plotAreaRect.Right, (float)(plotAreaRect.Y + value));
                                else
                                    axis.MajorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Bottom - value), plotAreaRect.Right, (float)(plotAreaRect.Bottom - value));
                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                    axis.MajorGridLinesInternal.Paint((float)(plotAreaRect.Right - value), plotAreaRect.Y, (float)(plotAreaRect.Right - value), plotAreaRect.Bottom);
                                else
                                    axis.MajorGridLinesInternal.Paint((float)(plotAreaRect.X + value), plotAreaRect.Y, (float)(plotAreaRect.X + value), plotAreaRect.Bottom);
                            }
                        }
                        else
                        {
                            if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (axis.IsPlotOrderReversed)
                                    axis.MajorGridLinesInternal.Paint((float)(plotAreaRect.Right - value), plotAreaRect.Y, (float)(plotAreaRect.Right - value), plotAreaRect.Bottom);
                                else
                                    axis.MajorGridLinesInternal.Paint((float)(plotAreaRect.X + value), plotAreaRect.Y, (float)(plotAreaRect.X + value), plotAreaRect.Bottom);
                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                    axis.MajorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Y + value), plotAreaRect.Right, (float)(plotAreaRect.Y + value));
                                else
                                    axis.MajorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Bottom - value), plotAreaRect.Right, (float)(plotAreaRect.Bottom - value));
                            }
                        }
                    }

                    // Advance to the next major position; each branch re-rounds iDub, because
                    // iDub, not i, is what the loop compares against max.
                    if (isCategoryTypes)
                    {
                        // Dates step by whole major units of MajorUnitScale, so GetNextScale gets
                        // int values.
                        i = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnitScale, (int)i, axis.Chart.IsDate1904);
                        iDub = UtilDrawing.MathRound(i, decuple);
                    }
                    else
                    {
                        // Category X axis: one step spans TickMarkSpacing major units. Example:
                        // unit 1 with spacing 2 puts a line at every second category.
                        if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                        {
                            i += majorUnitScale * axis.TickMarkSpacing;
                            iDub = UtilDrawing.MathRound(i, decuple);
                        }
                        else
                        {
                            // Value axis: minScale + j * unit avoids the error that repeated
                            // addition would build up.
                            i = minScale + j * majorUnitScale;
                            iDub = UtilDrawing.MathRound(i, decuple);
                        }
                    }

                    j++;
                }
            }

            // Logarithmic minor lines are drawn span by span between neighbouring entries of
            // Scales, at multiples of the span's upper bound divided by LogBase.
            if (axis.IsLogarithmic)
            {
                if (axis.MinorGridLinesInternal.IsVisible)
                {
                    // Normal order walks the spans from the last pair to the first and measures
                    // from X or Bottom.
                    if (!axis.IsPlotOrderReversed)
                    {
                        // Scales[i+1] is taken as the lower and Scales[i] as the upper bound of a
                        // span, after GetPowerValue converts both out of log space.
                        for (int i = axis.Scales.Count - 2; i >= 0; i--)
                        {
                            int k = 0;

                            double x1 = Convert.ToDouble(axis.Scales[i + 1]);
                            double min1 = axis.GetPowerValue(x1);
                            double x2 = Convert.ToDouble(axis.Scales[i]);
                            double max1 = axis.GetPowerValue(x2);
                            // Example: base 10, span 10..100: minor = 10, j runs 10..90 (the loop
                            // stops below 95) and lines are drawn where j > 14, that is at 20..90,
                            // eight lines.
                            double minor = max1 / axis.LogBase;
                            // multiple is the span's bound ratio; in the span with i == 0 and a
                            // ratio under 9, k lets only every third candidate line be drawn.
                            int multiple = (int)(max1 / min1);
                            double j = minor;
                            while (j < max1 - minor * 0.5)
                            {
                                if (j > min1 + minor * 0.4)
                                {
                                    // m places j by its log value within LogMinValue..LogMaxValue,
                                    // scaled to size.
                                    double m = (axis.GetLogValue(j) - axis.LogMinValue) * size / (axis.LogMaxValue - axis.LogMinValue);
                                    float value;
                                    // For an axis laid across (bar mode or an X axis) the lines
                                    // are vertical; otherwise they are horizontal and measured
                                    // from Bottom.
                                    if (axisIsDisplayAxisSameAsBar || axis.IsX)
                                    {
                                        value = (float)(plotAreaRect.X + m);
                                        k++;
                                        if (i == 0 && multiple < 9)
                                        {
                                            if (k % 3 == 0)
                                            {
                                                axis.MinorGridLinesInternal.Paint(value, plotAreaRect.Y, value, plotAreaRect.Bottom);
                                            }
                                        }
                                        else
                                        {
                                            axis.MinorGridLinesInternal.Paint(value, plotAreaRect.Y, value, plotAreaRect.Bottom);
                                        }
                                    }
                                    else
                                    {
                                        value = (float)(plotAreaRect.Bottom - m);
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, value, plotAreaRect.Right, value);
                                    }
                                }
                                // The same span step is added whether or not a line was drawn, so
                                // the candidates stay evenly spaced.
                                j += minor;
                            }
                        }
                    }
                    else
                    {
                        // Reversed order walks the same spans forward and measures from Right or Y
                        // instead.
                        for (int i = 0; i < axis.Scales.Count - 1; i++)
                        {
                            int k = 0;

                            double x1 = Convert.ToDouble(axis.Scales[i + 1]);
                            double min1 = axis.GetPowerValue(x1);
                            double x2 = Convert.ToDouble(axis.Scales[i]);
                            double max1 = axis.GetPowerValue(x2);
                            double minor = max1 / axis.LogBase;
                            int multiple = (int)(max1 / min1);
                            double j = minor;
                            while (j < max1 - minor * 0.5)
                            {
                                if (j > min1 + minor * 0.4)
                                {
                                    double m = (axis.GetLogValue(j) - axis.LogMinValue) * size / (axis.LogMaxValue - axis.LogMinValue);
                                    float value;
                                    if (axisIsDisplayAxisSameAsBar || axis.IsX)
                                    {
                                        value = (float)(plotAreaRect.Right - m);
                                        k++;
                                        if (i == 0 && multiple < 9)
                                        {
                                            if (k % 3 == 0)
                                            {
                                                axis.MinorGridLinesInternal.Paint(value, plotAreaRect.Y, value, plotAreaRect.Bottom);
                                            }
                                        }
                                        else
                                        {
                                            axis.MinorGridLinesInternal.Paint(value, plotAreaRect.Y, value, plotAreaRect.Bottom);
                                        }
                                    }
                                    else
                                    {
                                        value = (float)(plotAreaRect.Y + m);
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, value, plotAreaRect.Right, value);
                                    }
                                }
                                j += minor;
                            }
                        }
                    }
                }
            }
            else
            {
                // Linear minor lines; MinorUnit is used as-is, since this branch only runs for
                // non-log axes.
                double minorUnitScale = axis.MinorUnit;
                if (axis.MinorGridLinesInternal.IsVisible && minorUnitScale > 0)
                {
                    int k = 0;
                    // On a date axis k is the base-unit count of one major step from minScale;
                    // minor positions at a multiple of k coincide with major lines.
                    if (isCategoryTypes)
                    {
                        int nextScale = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnitScale, (int)minScale, axis.Chart.IsDate1904);
                        k = GetCountOfbaseUnit(axis.BaseUnitScale, nextScale, (int)minScale, axis.Chart.IsDate1904);
                    }

                    // The minor walk starts at minScale and may run to the extended max set above.
                    double i = minScale;

                    while (i <= max)
                    {
                        double value;
                        bool hasMajorTick = false;
                        if (isCategoryTypes)
                        {
                            int countOfbase = GetCountOfbaseUnit(axis.BaseUnitScale, (int)i, (int)minScale, axis.Chart.IsDate1904);
                            value = pixelsPerCoordinat * countOfbase;
                            // A minor position that falls on a visible major line is marked so it
                            // is not drawn twice.
                            if (countOfbase % k == 0 && axis.MajorGridLinesInternal.IsVisible)
                            {
                                hasMajorTick = true;
                            }
                        }
                        else
                        {
                            value = pixelsPerCoordinat * (i - minScale);
                            // Example: min 0, major unit 10, minor unit 2: at i = 10 the offset
                            // leaves no remainder, so the minor line there is skipped.
                            if (UtilDrawing.Reduce2Double(i, minScale) % majorUnitScale == 0 && axis.MajorGridLinesInternal.IsVisible)
                            {                               
                                hasMajorTick = true;
                            }
                        }

                        // Minor lines obey the same border rule as major ones, and are also
                        // skipped where a major line is drawn.
                        if ((!axis.Chart.PlotAreaInternal.BorderInternal.IsDraw() || (i != minScale && i != max)) && !hasMajorTick)
                        {
                            // The orientation and reversal mapping below mirrors the major-line
                            // block.
                            if (axisIsDisplayAxisSameAsBar)
                            {
                                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                {
                                    if (axis.IsPlotOrderReversed)
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Y + value), plotAreaRect.Right, (float)(plotAreaRect.Y + value));
                                    else
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Bottom - value), plotAreaRect.Right, (float)(plotAreaRect.Bottom - value));
                                }
                                else
                                {
                                    if (axis.IsPlotOrderReversed)
                                        axis.MinorGridLinesInternal.Paint((float)(plotAreaRect.Right - value), plotAreaRect.Y, (float)(plotAreaRect.Right - value), plotAreaRect.Bottom);
                                    else
                                        axis.MinorGridLinesInternal.Paint((float)(plotAreaRect.X + value), plotAreaRect.Y, (float)(plotAreaRect.X + value), plotAreaRect.Bottom);
                                }
                            }
                            else
                            {
                                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                {
                                    if (axis.IsPlotOrderReversed)
                                        axis.MinorGridLinesInternal.Paint((float)(plotAreaRect.Right - value), plotAreaRect.Y, (float)(plotAreaRect.Right - value), plotAreaRect.Bottom);
                                    else
                                        axis.MinorGridLinesInternal.Paint((float)(plotAreaRect.X + value), plotAreaRect.Y, (float)(plotAreaRect.X + value), plotAreaRect.Bottom);
                                }
                                else
                                {
                                    if (axis.IsPlotOrderReversed)
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Y + value), plotAreaRect.Right, (float)(plotAreaRect.Y + value));
                                    else
                                        axis.MinorGridLinesInternal.Paint(plotAreaRect.X, (float)(plotAreaRect.Bottom - value), plotAreaRect.Right, (float)(plotAreaRect.Bottom - value));
                                }
                            }
                        }
                        if (isCategoryTypes)
                        {
                            // Dates move by whole minor units of MinorUnitScale.
                            i = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)minorUnitScale, (int)i, axis.Chart.IsDate1904);
                        }
                        else
                        {
                            // Category X axes step by minor unit times TickMarkSpacing; other axes
                            // use Add2Double on the minor unit alone.
                            if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                            {
                                i += minorUnitScale * axis.TickMarkSpacing;
                            }
                            else
                            {
                                i = UtilDrawing.Add2Double(i, minorUnitScale);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws radar rings as polygons with one vertex per category spoke. The first spoke points
        /// straight up (angle pi/2) and each next one is subAngle further clockwise. The radius
        /// grows with the value's distance from the minimum, using half the rect width.
        /// </summary>
        internal static void RenderRadarGridLines(AbstractGraphics g, AxisRender2007 axis, Rectangle rect, int maxPointsCount)
        {
            if (UtilDrawing.IsEmptySize(rect))
                return;

            // Example: 6 points give subAngle = pi/3, one vertex every 60 degrees.
            double subAngle = Math.PI * 2 / maxPointsCount;
            double xCenter = rect.X + rect.Width / 2.0;
            double yCenter = rect.Y + rect.Height / 2.0;
            PointF centerPoint = new PointF((float)xCenter, (float)yCenter);
            double angle;
            double r = rect.Width / 2.0;

            // The shared value axis uses the Original* bounds and units, converted to log space
            // when logarithmic; every other axis reads the Log* values directly.
            if (axis.Chart.IsSameValueAxis && axis == axis.Chart.ValueAxisInternal)
            {
                double diff = 0;
                double max = axis.IsLogarithmic ? axis.GetLogValue(axis.OriginalMaxValue) : axis.OriginalMaxValue;
                double min = axis.IsLogarithmic ? axis.GetLogValue(axis.OriginalMinValue) : axis.OriginalMinValue;
                double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.OriginalMajorUnit) : axis.OriginalMajorUnit;
                double minorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.OriginalMinorUnit) : axis.OriginalMinorUnit;

                if (majorUnit > 0)
                {
                    // Rings start one unit above min, because a ring at min has zero radius.
                    for (double i = min + majorUnit; i <= max; i = UtilDrawing.Add2Double(i, majorUnit))
                    {
                        diff = Math.Abs(i - min);
                        // Example: min 0, max 100, r 150: the ring at 40 has radius 60.
                        double rValue = r * diff / (max - min);

                        // Each ring starts again at the top spoke.
                        angle = Math.PI / 2;

                        PointF startPoint = PointF.Empty;
                        for (int j = 0; j < maxPointsCount; j++)
                        {
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                double x = xCenter + rValue * Math.Cos(angle);
                                double y = yCenter - rValue * Math.Sin(angle);
                                PointF endPoint = new PointF((float)x, (float)y);
                                // For the first vertex, startPoint is set to the vertex one step
                                // back (angle + subAngle), the ring's last vertex, so the first
                                // segment closes the polygon.
                                if (j == 0)
                                {
                                    double xx = xCenter + rValue * Math.Cos(angle + subAngle);
                                    double yy = yCenter - rValue * Math.Sin(angle + subAngle);
                                    startPoint = new PointF((float)xx, (float)yy);
                                }

                                // Segments under a pixel in both directions are not drawn and
                                // startPoint is not moved, so the next segment joins from the last
                                // drawn vertex. With one point, subAngle is 2*pi, start and end
                                // coincide, and nothing is drawn here.
                                if (Math.Abs(endPoint.X - startPoint.X) > 1 || Math.Abs(endPoint.Y - startPoint.Y) > 1)
                                {
                                    axis.MajorGridLinesInternal.Paint(endPoint, startPoint);
                                    startPoint = endPoint;
                                }
                            }
                            angle -= subAngle;
                        }
                    }
                }

                // Minor rings repeat the major-ring walk with the minor unit and the minor line
                // style.
                if (minorUnit > 0)
                {
                    for (double i = min + minorUnit; i <= max; i = UtilDrawing.Add2Double(i, minorUnit))
                    {
                        diff = Math.Abs(i - min);
                        double rValue = r * diff / (max - min);

                        angle = Math.PI / 2;

                        PointF startPoint = PointF.Empty;
                        for (int j = 0; j < maxPointsCount; j++)
                        {
                            if (axis.MinorGridLinesInternal.IsVisible)
                            {
                                double x = xCenter + rValue * Math.Cos(angle);
                                double y = yCenter - rValue * Math.Sin(angle);
                                PointF endPoint = new PointF((float)x, (float)y);
                                if (j == 0)
                                {
                                    double xx = xCenter + rValue * Math.Cos(angle + subAngle);
                                    double yy = yCenter - rValue * Math.Sin(angle + subAngle);
                                    startPoint = new PointF((float)xx, (float)yy);
                                }

                                if (Math.Abs(endPoint.X - startPoint.X) > 1 || Math.Abs(endPoint.Y - startPoint.Y) > 1)
                                {
                                    axis.MinorGridLinesInternal.Paint(endPoint, startPoint);
                                    startPoint = endPoint;
                                }
                            }
                            angle -= subAngle;
                        }
                    }
                }
            }
            else
            {
                // Non-shared axes read bounds and units already in log space from the Log*
                // properties.
                double diff = 0;
                double max = axis.LogMaxValue;
                double min = axis.LogMinValue;
                double majorUnit = axis.LogMajorUnit;
                double minorUnit = axis.LogMinorUnit;

                if (majorUnit > 0)
                {
                    // lastMajorPoint starts at the centre and is used only for the single-spoke
                    // case to chain segments outward.
                    PointF lastMajorPoint = new PointF((float)xCenter, (float)yCenter);
                    bool isLine = false;

                    for (double i = min + majorUnit; i <= max; i = UtilDrawing.Add2Double(i, majorUnit))
                    {
                        diff = Math.Abs(i - min);
                        double rValue = r * diff / (max - min);

                        angle = Math.PI / 2;

                        PointF startMajorPoint = PointF.Empty;
                        for (int j = 0; j < maxPointsCount; j++)
                        {
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                double x = xCenter + rValue * Math.Cos(angle);
                                double y = yCenter - rValue * Math.Sin(angle);
                                PointF endPoint = new PointF((float)x, (float)y);
                                if (j == 0)
                                {
                                    double xx = xCenter + rValue * Math.Cos(angle + subAngle);
                                    double yy = yCenter - rValue * Math.Sin(angle + subAngle);
                                    startMajorPoint = new PointF((float)xx, (float)yy);
                                }
                                // isLine records whether any ring vertex lies more than a pixel
                                // left or right of lastMajorPoint.
                                if (Math.Abs(endPoint.X - lastMajorPoint.X) > 1)
                                    isLine = true;
                                if (Math.Abs(endPoint.X - startMajorPoint.X) > 1 || Math.Abs(endPoint.Y - startMajorPoint.Y) > 1)
                                {
                                    axis.MajorGridLinesInternal.Paint(endPoint, startMajorPoint);
                                    startMajorPoint = endPoint;
                                }
                                else
                                {
                                    // With a single spoke the ring collapses to one point, so a
                                    // segment is drawn from the previous ring's point to this one
                                    // along the spoke.
                                    if (maxPointsCount == 1)
                                    {
                                        axis.MajorGridLinesInternal.Paint(endPoint, lastMajorPoint);
                                        lastMajorPoint = new PointF((float)x, (float)y);
                                    }
                                }
                            }
                            angle -= subAngle;
                        }
                    }

                    // If every point stayed within a pixel horizontally, a line is drawn from the
                    // centre to the last ring point reflected below the centre.
                    if (!isLine && maxPointsCount == 1)
                    {
                        double endY = yCenter + (yCenter - lastMajorPoint.Y);
                        axis.MajorGridLinesInternal.Paint(new PointF((float)xCenter, (float)yCenter), new PointF((float)xCenter, (float)endY));
                    }
                }

                // Minor rings here follow the same walk as the shared-axis minor rings.
                if (minorUnit > 0)
                {
                    for (double i = min + minorUnit; i <= max; i = UtilDrawing.Add2Double(i, minorUnit))
                    {
                        diff = Math.Abs(i - min);
                        double rValue = r * diff / (max - min);

                        angle = Math.PI / 2;

                        PointF startPoint = PointF.Empty;
                        for (int j = 0; j < maxPointsCount; j++)
                        {
                            if (axis.MinorGridLinesInternal.IsVisible)
                            {
                                double x = xCenter + rValue * Math.Cos(angle);
                                double y = yCenter - rValue * Math.Sin(angle);
                                PointF endPoint = new PointF((float)x, (float)y);
                                if (j == 0)
                                {
                                    double xx = xCenter + rValue * Math.Cos(angle + subAngle);
                                    double yy = yCenter - rValue * Math.Sin(angle + subAngle);
                                    startPoint = new PointF((float)xx, (float)yy);
                                }

                                if (Math.Abs(endPoint.X - startPoint.X) > 1 || Math.Abs(endPoint.Y - startPoint.Y) > 1)
                                {
                                    axis.MinorGridLinesInternal.Paint(endPoint, startPoint);
                                    startPoint = endPoint;
                                }
                            }
                            angle -= subAngle;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws a category axis line at height top across the plot area, then major ticks at
        /// category boundaries and minor ticks half a tick group back from each. Time-scale axes go
        /// to RenderTimeCategoryAxisLineAndTick; reversed is passed on to the tick helpers.
        /// </summary>
        internal static void RenderCategoryAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, Rectangle plotAreaRect, int maxPointsCount)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect))
                return;
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeCategoryAxisLineAndTick(g, axis, reversed, top, plotAreaRect);
            }
            else
            {
                axis.AxisLineInternal.Paint(plotAreaRect.X, top, plotAreaRect.Right, top);
                ChartRender2007 chart = axis.Chart;
                float packCount = 0;
                // The category count defaults to maxPointsCount; combined-scatter axes use the
                // axis maximum, or the label count for the two combo types checked.
                int count = maxPointsCount;
                if (axis.IsCombineScatter)
                {
                    count = (int)axis.MaxValue;
                    if (axis.SpecialCombineSeriesType == ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker)
                    {
                        count = chart.NSeriesInternal.CategoryLabelsInternal.Count;
                    }
                    else if (axis.Chart.NSeriesInternal.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
                    {
                        count = chart.NSeriesInternal.CategoryLabelsInternal.Count;
                    }
                }
                // With both bounds fixed and DiffFromPoint set, the count follows the category
                // labels.
                if (!axis.IsAutoMinimum && !axis.IsAutoMaximum && axis.DiffFromPoint)
                {
                    count = chart.NSeriesInternal.CategoryLabelsInternal.Count;
                }
                // Slot count follows the same rule as the gridlines: between categories each
                // category is a slot, otherwise the gaps are, at least one, plus half a slot when
                // IsAddUnit is set.
                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    packCount = count;
                }
                else
                {
                    packCount = count - 1;
                    if (packCount == 0)
                    {
                        packCount = 1;
                    }
                    if (axis.IsAddUnit)
                    {
                        packCount += 0.5f;
                    }
                }

                // Example: width 400 with 5 categories between categories gives ppc = 80.
                double ppc = (double)plotAreaRect.Width / packCount;

                float xPos = -1;
                float xPosSub = -1;
                // Category i's boundary tick sits (i+1)*ppc from the start edge, which is the left
                // edge, or the right edge when reversed.
                for (int i = 0; i < count; i++)
                {
                    float xCoord;
                    if (!axis.IsPlotOrderReversed)
                        xCoord = (float)(plotAreaRect.X + (i + 1) * ppc);
                    else
                        xCoord = (float)(plotAreaRect.X + plotAreaRect.Width - (i + 1) * ppc);

                    // The first pass also draws a major tick at the start edge, and a minor tick
                    // half a tick group before it when that falls inside the plot area.
                    if (i == 0)
                    {
                        float xCoordFirst;
                        if (!axis.IsPlotOrderReversed)
                            xCoordFirst = plotAreaRect.X;
                        else
                            xCoordFirst = plotAreaRect.Right;

                        RenderCategoryAxisMajorTicks(g, axis, reversed, xCoordFirst, top, plotAreaRect);

                        float xCoordSub = xCoordFirst;
                        if (!axis.IsPlotOrderReversed)
                            xCoordSub -= (float)(ppc * axis.TickMarkSpacing / 2.0);
                        else
                            xCoordSub += (float)(ppc * axis.TickMarkSpacing / 2.0);

                        if (xCoordSub > plotAreaRect.X && xCoordSub < plotAreaRect.X + plotAreaRect.Width)
                            RenderCategoryAxisMinorTicks(g, axis, reversed, xCoordSub, top, plotAreaRect);
                    }

                    // Major ticks go at every TickMarkSpacing-th boundary. Example: spacing 2 puts
                    // ticks at 2*ppc and 4*ppc.
                    if ((i + 1) % axis.TickMarkSpacing == 0)
                    {
                        if (xCoord >= plotAreaRect.X && xCoord <= plotAreaRect.X + plotAreaRect.Width)
                        {
                            // A tick within half the axis-line width of the previous major tick is
                            // skipped, so coinciding ticks are drawn once.
                            if (Math.Abs(xPos - xCoord) > (float)axis.AxisLineInternal.Width / 2.0)
                            {
                                RenderCategoryAxisMajorTicks(g, axis, reversed, xCoord, top, plotAreaRect);
                                xPos = xCoord;
                            }
                        }

                        // The minor tick sits halfway back across the tick group. Example: ppc 80
                        // with spacing 2 and a major tick at X+160 puts it at X+80.
                        float xCoordSub = xCoord;
                        if (!axis.IsPlotOrderReversed)
                            xCoordSub -= (float)(ppc * axis.TickMarkSpacing / 2.0);
                        else
                            xCoordSub += (float)(ppc * axis.TickMarkSpacing / 2.0);

                        if (xCoordSub > plotAreaRect.X && xCoordSub < plotAreaRect.X + plotAreaRect.Width)
                        {
                            if (Math.Abs(xPosSub - xCoordSub) > (float)axis.AxisLineInternal.Width / 2.0)
                            {
                                RenderCategoryAxisMinorTicks(g, axis, reversed, xCoordSub, top, plotAreaRect);
                                xPosSub = xCoordSub;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a time-scale category axis. Major ticks are placed by walking Scales and adding
        /// the pixel width of each major date step. Minor ticks are placed by a separate walk in
        /// minor date steps until a tick leaves the plot area.
        /// </summary>
        private static void RenderTimeCategoryAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, Rectangle plotAreaRect)
        {
            ArrayList arrayList = axis.Scales;
            ChartRender2007 chart = axis.Chart;
            axis.AxisLineInternal.Paint(plotAreaRect.X, top, plotAreaRect.Right, top);
            float packCount = 0;
            int max = (int)axis.MaxValue;
            int min = (int)axis.MinValue;
            TimeUnitChart baseUnitScale = axis.BaseUnitScale;

            // Slot count in base units, by the same between-categories rule as the gridlines.
            if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
            {
                packCount = GetCountOfbaseUnit(baseUnitScale, max, min, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                packCount = GetCountOfbaseUnit(baseUnitScale, max, min, axis.Chart.IsDate1904);
                if (packCount == 0)
                {
                    packCount = 1;
                }
                if (axis.IsAddUnit)
                {
                    packCount += 0.5f;
                }
            }

            // ppc is pixels per base unit. Example: 30 base units across 300 px gives 10 px each.
            double ppc = (double)plotAreaRect.Width / packCount;

            float width = 0;
            float xPos = 0;

            if (axis.IsPlotOrderReversed)
                xPos = plotAreaRect.X + plotAreaRect.Width;
            else
                xPos = plotAreaRect.X;
            SizeF sf = new SizeF(axis.TickMarkLabelWidth, axis.TickMarkLabelHeightOfFirstRow);
            // Each entry in Scales moves xPos by the width of one major step from that date,
            // measured in base units times ppc.
            for (int i = 0; i < arrayList.Count; i++)
            {
                int currentScale = Convert.ToInt32(axis.Scales[i]);
                width = (float)(ppc * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, currentScale, axis.Chart.IsDate1904), currentScale, axis.Chart.IsDate1904));
                if (axis.IsPlotOrderReversed)
                    xPos -= width;
                else
                    xPos += width;

                // The first pass also puts a major tick at the start edge.
                if (i == 0)
                {
                    float xCoordFirst;
                    if (!axis.IsPlotOrderReversed)
                        xCoordFirst = plotAreaRect.X;
                    else
                        xCoordFirst = plotAreaRect.Right;
                    RenderCategoryAxisMajorTicks(g, axis, reversed, xCoordFirst, top, plotAreaRect);
                }

                // Every TickMarkSpacing-th entry gets a tick at its advanced position, allowed
                // tickMarkParam of slack past either edge.
                if (i % axis.TickMarkSpacing == 0)
                {
                    if (xPos + tickMarkParam >= plotAreaRect.X && xPos - tickMarkParam <= plotAreaRect.X + plotAreaRect.Width)
                        RenderCategoryAxisMajorTicks(g, axis, reversed, xPos, top, plotAreaRect);
                }
            }

            float xPos1;
            if (axis.IsPlotOrderReversed)
                xPos1 = plotAreaRect.X + plotAreaRect.Width;
            else
                xPos1 = plotAreaRect.X;
            // tempN is the current minor date and tempMajor the next major date, which starts one
            // major step after min.
            int tempN, tempMajor;
            tempN = min;
            tempMajor = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, min, axis.Chart.IsDate1904);

            bool continueRender;
            do
            {
                continueRender = true;
                // x is the next minor date after tempN.
                int x = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, tempN, axis.Chart.IsDate1904);
                // A minor date that equals a major date is not drawn, and the next major date is
                // fetched.
                if (x == tempMajor)
                {
                    continueRender = false;
                    tempMajor = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, tempMajor, axis.Chart.IsDate1904);
                }
                // When the minor step reaches or passes the current major date, the next major
                // date is fetched.
                if (x >= tempMajor)
                {
                    tempMajor = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, tempMajor, axis.Chart.IsDate1904);
                }

                // The tick moves by the base units between tempN and x, times ppc.
                width = (float)(ppc * GetCountOfbaseUnit(baseUnitScale, x, tempN, axis.Chart.IsDate1904));
                if (axis.IsPlotOrderReversed)
                    xPos1 -= width;
                else
                    xPos1 += width;

                if (continueRender && xPos1 >= plotAreaRect.X && xPos1 <= plotAreaRect.X + plotAreaRect.Width)
                    RenderCategoryAxisMinorTicks(g, axis, reversed, xPos1, top, plotAreaRect);

                tempN = x;
                // This resets continueRender, so the false set above only suppresses drawing; the
                // loop ends once a minor position falls outside the plot area.
                continueRender = xPos1 >= plotAreaRect.X && xPos1 <= plotAreaRect.X + plotAreaRect.Width;
            } while (continueRender);
        }
    }
}
