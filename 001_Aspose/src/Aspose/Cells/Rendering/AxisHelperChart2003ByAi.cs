/*
 * Draws the axes of a chart plot area: the category axis line with its labels and tick marks, and
 * the minor tick marks of a value axis on linear or logarithmic scales. RenderCategoryAxis is the
 * entry point for category axes and hands time-scale axes to RenderTimeCategoryAxis. Both place
 * each label and tick from an interval width derived from the plot width and a slot count, and
 * mirror positions from the right edge when the plot order is reversed. Every tick routine chooses
 * which side of the axis line to draw on with the same rule: the tick-mark type, the reversed
 * flag, and whether the other axis crosses at its maximum. Before writing each label's text into
 * axis.AxisLabels, both category paths call axis.InitAxisLabels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.GraphicsImpl;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Axis helper method.
    /// </summary>
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Draws minor ticks for a vertical value axis at x = left, spaced by MinorUnit over the
        /// range y0 to y1, where y0 is the smaller coordinate. Returns at once when minor ticks are
        /// turned off.
        /// </summary>
        private static void RenderValueAxisMinorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left, float y0, float y1)
        {
            if (axis.MinorTickMark == TickMarkTypeChart.None) return;
            // The other axis crossing at its maximum moves the axis line to the far side of the
            // plot, so the inside and outside sides are swapped below.
            AxisRender2003 axis2 = GetOtherAxis(axis);
            bool flag = false;
            bool flag2 = false;
            // flag draws a tick to the right of the line (left to left + length) and flag2 draws
            // one to the left. Inside gives right, and is flipped once by reversed and once by the
            // other axis crossing at maximum. Reversed together with crossing at maximum cancels
            // back to right. Outside is the mirror of this, Cross draws both sides, and any other
            // type draws neither.
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    flag = true;
                    if (reversed)
                    {
                        flag = false;
                        flag2 = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    flag2 = true;
                    if (reversed)
                    {
                        flag2 = false;
                        flag = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    flag = true;
                    flag2 = true;
                    break;
                default:
                    break;
            }
            // Converts one minor unit to pixels. With MinorUnit 5, range 0..100 and y0 = 50, y1 =
            // 250, the span is 200 px, so the step is 5/100 * 200 = 10 px.
            float num = (float)((axis.MinorUnit / (axis.MaxValue - axis.MinValue)) * (double)(y1 - y0));
            float num3;
            // In normal order the smallest value is at the bottom, so the walk starts at y1 and
            // moves upward with a negated step. When the plot order is reversed it starts at y0
            // and moves down.
            if (!axis.IsPlotOrderReversed)
            {
                num3 = y1;
                num = -num;
            }
            else
            {
                num3 = y0;
            }
            float num2 = num3;
            // The do-while draws the starting position before the range test, then keeps stepping
            // until the position leaves [y0, y1].
            do
            {
                if (flag)
                {
                    LineHelperChart2003.RenderLine(g, left, num2, left + axis.MinorTickLength, num2, axis.AxisLineInternal);
                }
                if (flag2)
                {
                    LineHelperChart2003.RenderLine(g, left - axis.MinorTickLength, num2, left, num2, axis.AxisLineInternal);
                }
                num2 += num;
            }
            while (y0 <= num2 && num2 <= y1);
        }

        /// <summary>
        /// Draws minor ticks for a logarithmic value axis, between the power values of
        /// majorScaleValue0 and majorScaleValue. Ticks go at equal linear steps of one LogBase-th
        /// of the upper power value, each mapped to a pixel through the axis log range.
        /// </summary>
        private static void RenderValueAxisMinorTicksForLog(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left, float y0, float y1, double majorScaleValue, double majorScaleValue0)
        {
            if (axis.MinorTickMark == TickMarkTypeChart.None) return;
            // Same side-selection rule as RenderValueAxisMinorTicks.
            AxisRender2003 axis2 = GetOtherAxis(axis);
            bool flag = false;
            bool flag2 = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    flag = true;
                    if (reversed)
                    {
                        flag = false;
                        flag2 = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    flag2 = true;
                    if (reversed)
                    {
                        flag2 = false;
                        flag = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    flag = true;
                    flag2 = true;
                    break;
                default:
                    break;
            }
            // With LogBase 10 and an upper power value of 100, the step num2 is 10. num3 then runs
            // 10, 20, ..., 90 and stops before 95. If the lower power value is 10, values up to 14
            // are skipped, so ticks fall at 20 through 90.
            double powerValue = axis.GetPowerValue(majorScaleValue0);
            double num = axis.GetPowerValue(majorScaleValue);
            double num2 = num / axis.LogBase;
            double num3 = num2;
            if (!axis.IsPlotOrderReversed)
            {
                // Stopping half a step short of num, and skipping anything within 0.4 of a step
                // above the lower value, keeps minor ticks off the two major positions despite
                // floating-point drift.
                for (; num3 < num - num2 * 0.5; num3 += num2)
                {
                    if (num3 > powerValue + (num2 * 0.4))
                    {
                        // Maps the value's log to a pixel offset in proportion to its share of
                        // LogMaxValue - LogMinValue. The offset is measured up from y1 in normal
                        // order.
                        double num7 = ((axis.GetLogValue(num3) - axis.LogMinValue) * (y1 - y0)) / (axis.LogMaxValue - axis.LogMinValue);
                        float num8 = (float)(y1 - num7);
                        if (flag)
                        {
                            LineHelperChart2003.RenderLine(g, left, num8, left + axis.MinorTickLength, num8, axis.AxisLineInternal);
                        }
                        if (flag2)
                        {
                            LineHelperChart2003.RenderLine(g, left, num8, left - axis.MinorTickLength, num8, axis.AxisLineInternal);
                        }
                    }
                }
            }
            else
            {
                for (; num3 < num - num2 * 0.5; num3 += num2)
                {
                    if (num3 > powerValue + (num2 * 0.4))
                    {
                        // When the plot order is reversed, the same offset is measured down from
                        // y0.
                        double num5 = ((axis.GetLogValue(num3) - axis.LogMinValue) * (y1 - y0)) / (axis.LogMaxValue - axis.LogMinValue);
                        float num6 = (float)(y0 + num5);
                        if (flag)
                        {
                            LineHelperChart2003.RenderLine(g, left, num6, left + axis.MinorTickLength, num6, axis.AxisLineInternal);
                        }
                        if (flag2)
                        {
                            LineHelperChart2003.RenderLine(g, left, num6, left - axis.MinorTickLength, num6, axis.AxisLineInternal);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the horizontal category axis line at y = top across the plot area. It then draws
        /// one label per category (subject to TickLabelSpacing), the major and minor ticks, and
        /// finally the parent rows of multi-level categories. Time-scale axes take their own path.
        /// </summary>
        internal static void RenderCategoryAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed, float top, Rectangle plotAreaRect, int maxPointsCount, bool isDisplayAxisSameAsBar)
        {
            // An empty plot area draws nothing, and this also keeps intervalLength from being
            // computed for a zero width.
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeCategoryAxis(g, axis, reversed, top, plotAreaRect);
                return;
            }
            // x-axis
            LineHelperChart2003.RenderLine(g, plotAreaRect.X, top, plotAreaRect.Right, top, axis.AxisLineInternal);
            float y = 0f;
            TextAlignmentTypeChart position = TextAlignmentTypeChart.Top;
            // tick label offset
            float offsetPixel = axis.TickLabelsInternal.OffsetPixel;
            // When the label position is nonzero, labels are pushed past both tick lengths so they
            // cannot overlap the marks.
            if (axis.TickMarkLabelPosition != 0)
            {
                offsetPixel += axis.MajorTickLength + axis.MinorTickLength;
            }
            float num3 = 0f;
            // y is the top of the first label row and num3 is the label edge nearest the axis.
            // NextToAxis places labels under the plot bottom. HighAxis places them above the plot
            // top, aligned to their bottom. LowAxis goes under the axis line, or above it when
            // reversed.
            if (axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
            {
                y = plotAreaRect.Bottom + offsetPixel;
                num3 = plotAreaRect.Bottom + offsetPixel;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.HighAxis)
            {
                position = TextAlignmentTypeChart.Bottom;
                y = (plotAreaRect.Y - offsetPixel) - axis.TickMarkLabelHeightOfFirstRow;
                num3 = plotAreaRect.Y - offsetPixel;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.LowAxis)
            {
                if (reversed)
                {
                    y = (top - offsetPixel) - axis.TickMarkLabelHeightOfFirstRow;
                    num3 = top - offsetPixel;
                    position = TextAlignmentTypeChart.Bottom;
                }
                else
                {
                    y = top + offsetPixel;
                    num3 = top + offsetPixel;
                }
            }
            // draw category axis labels
            ChartRender2003 chart = axis.Chart;
            SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
            TickLabelsRender2003 tickLabelsInternal = axis.TickLabelsInternal;
            ArrayList labels;
            ArrayList[] items;
            // The X axis takes the primary category labels and levels. Any other axis type takes
            // the secondary ones.
            if (axis.AxisType == AxisTypeChart.X)
            {
                labels = chart.NSeriesInternal.CategoryLabelsInternal;
                items = chart.NSeriesInternal.Categories;
            }
            else
            {
                labels = chart.NSeriesInternal.Category2LabelsInternal;
                items = chart.NSeriesInternal.Categories2;
            }
            // flag selects per-label source formats instead of the axis number format. It is set
            // for a linked source with labels, or for multi-level category items with labels.
            bool flag = false;
            if (tickLabelsInternal.LinkedSource && labels.Count > 0)
            {
                flag = true;
            }
            if (items != null && items.Length != 0 && labels.Count > 0)
            {
                flag = true;
            }
            int pointCount = 0;
            // The slot count defaults to maxPointsCount. A pivot chart uses the number of labels
            // instead, and an axis combined with scatter uses its MaxValue truncated to int.
            int count = maxPointsCount;
            if (chart.SourceChart.IsPivotChart)
            {
                count = labels.Count;
            }
            if (axis.IsCombineScatter)
            {
                count = (int)axis.MaxValue;
            }
            // Between categories, or with a data table shown, each category owns a full interval.
            // Otherwise categories sit on tick marks, giving count - 1 intervals (at least 1). For
            // width 400 and count 5 that is 80 px in the first case and 100 px in the second.
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                pointCount = count;
            }
            else
            {
                pointCount = count - 1;
                if (pointCount == 0)
                {
                    pointCount = 1;
                }
            }
            double intervalLength = plotAreaRect.Width / ((double)pointCount);
            SizeF sizef = new SizeF(axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);
            float prevX = -1f, prevMinorX = -1f;
            // Sizes AxisLabels for count entries before the loop writes AxisLabels[i].
            axis.InitAxisLabels(count);
            for (int i = 0; i < count; i++)
            {
                float x, currentLabelX, currentTickX;
                // loc is the right edge of slot i, pulled back half an interval when categories
                // sit on ticks. With the label rectangle centred at currentLabelX + interval/2, a
                // label lands at the slot centre X + (i + 0.5) * interval between categories, or
                // exactly on tick X + i * interval otherwise.
                double loc = (((i + 1) * intervalLength));
                if (!axis.AxisBetweenCategories && !axis.Chart.IsDataTableShown)
                {
                    loc -= intervalLength / 2;
                }
                // x is the boundary after category i, where a major tick can go, and currentTickX
                // is the slot centre. In reversed order every position is mirrored from the plot's
                // right edge.
                if (!axis.IsPlotOrderReversed)
                {
                    x = (float)(plotAreaRect.X + (i + 1) * intervalLength);
                    currentLabelX = (float)(plotAreaRect.X + loc - intervalLength);
                    currentTickX = (float)(plotAreaRect.X + (i + 1) * intervalLength - intervalLength / 2);
                }
                else
                {
                    x = (float)(plotAreaRect.X + plotAreaRect.Width - (i + 1) * intervalLength);
                    currentLabelX = (float)(plotAreaRect.X + plotAreaRect.Width - loc);
                    currentTickX = (float)(plotAreaRect.X + plotAreaRect.Width - (i + 1) * intervalLength + intervalLength / 2);
                }
                // A label is drawn only when labels are not hidden, i is a multiple of
                // TickLabelSpacing, and a scale value exists for i.
                if ((axis.TickMarkLabelPosition != 0) && (((i % axis.TickLabelSpacing) == 0) && (i < axis.Scales.Count)))
                {
                    string text = "";
                    Color fontColor = tickLabelsInternal.FontColor;
                    float num13;
                    Size size;
                    // Without source formats, the value is formatted with the axis tick-label
                    // format, and the font color may change according to that format.
                    if (!flag)
                    {
                        text = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabelsInternal.Format, fontColor);
                    }
                    else
                    {
                        string format = "";
                        bool showCulture = false;
                        // Indices past the end of labels fall back to an empty format and no
                        // culture.
                        format = ((i < labels.Count) ? ((CategoryLabelRender2003)labels[i]).SourceFormat : "");
                        showCulture = (i < labels.Count) ? ((CategoryLabelRender2003)labels[i]).IsCulture : false;
                        text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[i], format, showCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], format, fontColor);
                    }
                    axis.AxisLabels[i] = text;
                    // The label height is the first-row height, reduced to the measured text
                    // height when the text is shorter.
                    num13 = axis.TickMarkLabelHeightOfFirstRow;
                    size = TextHelperChart2003.GetTextBorderSize(g, text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, sizef, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    if (size.Height < axis.TickMarkLabelHeightOfFirstRow)
                    {
                        num13 = size.Height;
                    }
                    // A rectangle one first-row label width wide, centred on the label position.
                    RectangleF rectf = new RectangleF((float)(currentLabelX + (intervalLength / 2.0) - (axis.TickMarkLabelWidthOfFirstRow / 2f)), y, axis.TickMarkLabelWidthOfFirstRow, num13);
                    // True only for rotations of 0, 90 and -90. The value 255 gets stacked text,
                    // and any other angle is drawn by RenderAxisLabelByRotation.
                    if (!((tickLabelsInternal.Rotation != 0) && (tickLabelsInternal.Rotation != 90)) || (tickLabelsInternal.Rotation == -90))
                    {
                        TextAlignmentTypeChart verticalAlignmentChart = TextAlignmentTypeChart.Center;
                        TextAlignmentTypeChart ty2 = TextAlignmentTypeChart.Center;
                        if ((tickLabelsInternal.Rotation == 90) || (tickLabelsInternal.Rotation == -90))
                        {
                            Size size7 = TextHelperChart2003.GetTextBorderSize(g, text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, rectf.Size, verticalAlignmentChart, ty2, chart.IsCallByPdf);
                            // The unrotated string is measured with width and height swapped, so
                            // empty.Width is the text's length along the vertical direction.
                            SizeF empty = UtilDrawing.MeasureString(g, chart.IsCallByPdf, text, tickLabelsInternal.Font, new SizeF(rectf.Height, rectf.Width));
                            // EMF output can measure zero here, so the rotated border height and
                            // the font height are used instead.
                            if (((chart.ImageOptions.ImageType == ImageType.Emf) || (chart.ImageOptions.ImageType == ImageType.OfficeCompatibleEmf)) && ((empty.Width == 0f) || (empty.Height == 0f)))
                            {
                                empty = new SizeF(size7.Height, tickLabelsInternal.Font.Height);
                            }
                            RectangleF tf6 = new RectangleF((float)(currentLabelX + (intervalLength / 2.0) - (size7.Width / 2f)), y, size7.Width, size7.Height);
                            // The vertical shift removes the border padding so the text touches
                            // the anchor. Below the axis, with box height h and text length l, the
                            // box top becomes y - (h - l)/2, so centred text spans y to y + l. For
                            // HighAxis the text spans num3 - l to num3.
                            if (axis.TickMarkLabelPosition == TickLabelPositionType.HighAxis)
                            {
                                tf6.Y = num3 - size7.Height;
                                tf6.Y += (size7.Height - empty.Width) / 2f;
                            }
                            else
                            {
                                tf6.Y -= (size7.Height - empty.Width) / 2f;
                            }
                            RenderLabel(g, Rectangle.Round(tf6), text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, verticalAlignmentChart, ty2);
                        }
                        else
                        {
                            ty2 = position;
                            RectangleF re = new RectangleF(rectf.X, rectf.Y, rectf.Width, rectf.Height);
                            // For a row shorter than one font line, the text is measured without a
                            // width limit. If the text is wider than the rectangle, the rectangle
                            // grows to the rounded-up measured size.
                            if (re.Height < tickLabelsInternal.Font.Height)
                            {
                                StringFormat format2 = new StringFormat(StringFormat.GenericTypographic);
                                format2.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                                SizeF tf7 = g.MeasureString(text, tickLabelsInternal.Font, 10000, format2);
                                format2.Dispose();
                                if (re.Width < tf7.Width)
                                {
                                    re.Width = (float)UtilDrawing.ToCeilingInt(tf7.Width);
                                    re.Height = (float)UtilDrawing.ToCeilingInt(tf7.Height);
                                }
                            }
                            // A single-line, unrotated label narrower than its interval is widened
                            // to the whole interval and kept centred. For a 60 px label and a 100
                            // px interval, X moves left 20 and the width becomes 100.
                            float num15 = ((float)re.Height) / tickLabelsInternal.Font.Height;
                            if (((tickLabelsInternal.Rotation == 0) && (num15 < 1.5f)) && ((verticalAlignmentChart == TextAlignmentTypeChart.Center) && (intervalLength > re.Width)))
                            {
                                re.X -= (((float)intervalLength) - re.Width) / 2f;
                                re.Width = (float)intervalLength;
                            }
                            RenderExactLabel(g, re, text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, verticalAlignmentChart, ty2);
                        }
                    }
                    else if (tickLabelsInternal.Rotation == 255)
                    {
                        // Rotation 255 stacks the characters vertically, starting at the slot
                        // centre.
                        TextHelperChart2003.RenderStackedText(g, text, tickLabelsInternal.Font, fontColor, currentTickX, y, axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow, tickLabelsInternal.TextDirection);
                    }
                    else
                    {
                        // Any other angle is drawn rotated about the slot centre on the edge
                        // nearest the axis.
                        RenderAxisLabelByRotation(g, text, new PointF(currentTickX, num3), new SizeF(axis.TickMarkLabelWidthOfFirstRow, num13), tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, axis.AxisPositionType);
                    }
                }
                // cat tick
                if (i == 0)
                {
                    // The first iteration also draws the major tick at the starting edge, which is
                    // the left edge, or the right edge when reversed.
                    float num16;
                    if (!axis.IsPlotOrderReversed)
                    {
                        num16 = plotAreaRect.X;
                    }
                    else
                    {
                        num16 = plotAreaRect.Right;
                    }
                    if (num16 >= plotAreaRect.X && num16 <= (plotAreaRect.X + plotAreaRect.Width))
                    {
                        RenderCategoryAxisMajorTicks(g, axis, reversed, num16, top, plotAreaRect);
                    }
                    // The minor position is moved half a major spacing outward from the start
                    // edge, and is drawn only if it falls strictly inside the plot width.
                    float num17 = num16;
                    if (!axis.IsPlotOrderReversed)
                    {
                        num17 -= (float)(intervalLength * axis.TickMarkSpacing / 2);
                    }
                    else
                    {
                        num17 += (float)(intervalLength * axis.TickMarkSpacing / 2);
                    }
                    if (num17 > plotAreaRect.X && num17 < (plotAreaRect.X + plotAreaRect.Width))
                    {
                        RenderCategoryAxisMinorTicks(g, axis, reversed, num17, top, plotAreaRect);
                    }
                }
                // A major tick follows every TickMarkSpacing categories. With spacing 2, ticks go
                // after categories 1, 3, 5 and so on.
                if ((i + 1) % axis.TickMarkSpacing == 0)
                {
                    if (x >= plotAreaRect.X && x <= (plotAreaRect.X + plotAreaRect.Width))
                    {
                        // The tick is skipped when it lies within half the axis line width of the
                        // previous major tick, so coinciding positions are not drawn twice.
                        if (Math.Abs(prevX - x) > axis.AxisLineInternal.LineStyle.Width / 2f)
                        {
                            RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                            prevX = x;
                        }
                    }
                    // The minor tick sits halfway back toward the previous major tick and must lie
                    // strictly inside the plot. The same half-line-width test applies against the
                    // previous minor tick.
                    float minorX = x;
                    if (!axis.IsPlotOrderReversed)
                    {
                        minorX -= (float)(intervalLength * axis.TickMarkSpacing / 2);
                    }
                    else
                    {
                        minorX += (float)(intervalLength * axis.TickMarkSpacing / 2);
                    }
                    if (minorX > plotAreaRect.X && minorX < (plotAreaRect.X + plotAreaRect.Width))
                    {
                        if (Math.Abs(prevMinorX - minorX) > axis.AxisLineInternal.LineStyle.Width / 2f)
                        {
                            RenderCategoryAxisMinorTicks(g, axis, reversed, minorX, top, plotAreaRect);
                            prevMinorX = minorX;
                        }
                    }
                }
            }
            // Multi-level categories also get their parent rows, drawn beyond the first label row.
            if (flag && ((items != null) && (items.Length > 0)))
            {
                if (axis.TickMarkLabelPosition != TickLabelPositionType.None)
                {
                    float num29;
                    // One offset is reserved for each level, plus one more.
                    float arg = (items.Length + 1) * offsetPixel;
                    ArrayList list17 = items[0];
                    // The first label of the first level is formatted and measured unrotated. Its
                    // height adjusts the low-axis row position.
                    CategoryLabelRender2003 render2 = (CategoryLabelRender2003)list17[0];
                    string s = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, render2.LabelValue, render2.SourceFormat, render2.IsCulture, chart.IsDate1904);
                    Size size8 = TextHelperChart2003.GetTextBorderSize(axis.Chart.Graphics, s, 0, tickLabelsInternal.Font, PalDrawingUtil.ToSizeF(plotAreaRect.Size), TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, axis.Chart.IsCallByPdf);
                    float num22 = 0f;
                    bool flag4 = true;
                    // y is where the parent rows begin, and num22 is the reference line: the plot
                    // bottom, the plot top, or the axis line. flag4 is true where the rows sit
                    // above that line.
                    if (axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
                    {
                        y = (plotAreaRect.Bottom + arg) + axis.TickMarkLabelHeight;
                        num22 = plotAreaRect.Bottom;
                        flag4 = false;
                    }
                    else if (axis.TickMarkLabelPosition == TickLabelPositionType.HighAxis)
                    {
                        y = (plotAreaRect.Y - arg) - axis.TickMarkLabelHeight;
                        num22 = plotAreaRect.Y;
                        flag4 = true;
                    }
                    else if (axis.TickMarkLabelPosition == TickLabelPositionType.LowAxis)
                    {
                        if (reversed)
                        {
                            y = ((top - arg) - axis.TickMarkLabelHeight) + size8.Height;
                            flag4 = true;
                        }
                        else
                        {
                            y = (top + arg) + axis.TickMarkLabelHeight - size8.Height;
                            flag4 = false;
                        }
                        num22 = top;
                    }
                    // Parent labels are laid out from the same start edge as the category slots.
                    if (!axis.IsPlotOrderReversed)
                    {
                        num29 = plotAreaRect.X;
                    }
                    else
                    {
                        num29 = plotAreaRect.Right;
                    }
                    RenderParentCategoryLabel(g, items, num29, y, offsetPixel, flag4, axis, intervalLength, tickLabelsInternal, position, num22, plotAreaRect, isDisplayAxisSameAsBar);
                }
            }
        }

        /// <summary>
        /// Draws one major tick across the horizontal category axis at x. flag draws from the line
        /// upward by MajorTickLength and flag2 draws downward. The sides are chosen by the same
        /// rule as the value-axis ticks, and None draws nothing.
        /// </summary>
        private static void RenderCategoryAxisMajorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed, float x, float y, Rectangle plotAreaRect)
        {
            AxisRender2003 axis2 = GetOtherAxis(axis);
            bool flag = false;
            bool flag2 = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    flag = true;
                    if (reversed)
                    {
                        flag = false;
                        flag2 = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    flag2 = true;
                    if (reversed)
                    {
                        flag2 = false;
                        flag = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    flag = true;
                    flag2 = true;
                    break;
                default:
                    break;
            }
            if (flag)
            {
                LineHelperChart2003.RenderLine(g, x, y - axis.MajorTickLength, x, y, axis.AxisLineInternal);
            }
            if (flag2)
            {
                LineHelperChart2003.RenderLine(g, x, y, x, y + axis.MajorTickLength, axis.AxisLineInternal);
            }
        }

        /// <summary>
        /// Draws one minor tick at x, with the same side rule and directions as the major ticks but
        /// using MinorTickMark and MinorTickLength.
        /// </summary>
        private static void RenderCategoryAxisMinorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed, float x, float y, Rectangle plotAreaRect)
        {
            AxisRender2003 axis2 = GetOtherAxis(axis);
            bool flag = false;
            bool flag2 = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    flag = true;
                    if (reversed)
                    {
                        flag = false;
                        flag2 = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    flag2 = true;
                    if (reversed)
                    {
                        flag2 = false;
                        flag = true;
                    }
                    if (axis2.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            flag = true;
                            flag2 = false;
                        }
                        else
                        {
                            flag = false;
                            flag2 = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    flag = true;
                    flag2 = true;
                    break;
                default:
                    break;
            }
            if (flag)
            {
                LineHelperChart2003.RenderLine(g, x, y - axis.MinorTickLength, x, y, axis.AxisLineInternal);
            }
            if (flag2)
            {
                LineHelperChart2003.RenderLine(g, x, y, x, y + axis.MinorTickLength, axis.AxisLineInternal);
            }
        }

        /// <summary>
        /// Draws a date-based category axis. Positions are counted in base time units from the axis
        /// minimum, labels are placed at each scale value, major ticks are stepped by the major
        /// unit, and a separate walk places minor ticks.
        /// </summary>
        private static void RenderTimeCategoryAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed, float top, Rectangle plotAreaRect)
        {
            ArrayList scales = axis.Scales;
            ChartRender2003 chart = axis.Chart;
            // x-axis
            LineHelperChart2003.RenderLine(g, plotAreaRect.X, top, plotAreaRect.Right, top, axis.AxisLineInternal);
            float y = 0f;
            float offsetPixel = axis.TickLabelsInternal.OffsetPixel;
            // Only the major tick length is added to the label offset here.
            if (axis.TickMarkLabelPosition != 0)
            {
                offsetPixel += axis.MajorTickLength;
            }
            float num3 = 0f;
            if (axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
            {
                y = plotAreaRect.Bottom + offsetPixel;
                num3 = plotAreaRect.Bottom + offsetPixel;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.HighAxis)
            {
                y = (plotAreaRect.Y - offsetPixel) - axis.TickMarkLabelHeightOfFirstRow;
                num3 = plotAreaRect.Y - offsetPixel;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.LowAxis)
            {
                if (reversed)
                {
                    y = (top - offsetPixel) - axis.TickMarkLabelHeightOfFirstRow;
                    num3 = top - offsetPixel;
                }
                else
                {
                    y = top + offsetPixel;
                    num3 = top + offsetPixel;
                }
            }
            // draw category axis labels
            TickLabelsRender2003 tickLabelsInternal = axis.TickLabelsInternal;
            ArrayList labels;
            ArrayList[] items;
            // cateIgnore records that the series have custom category labels for this axis.
            // Together with flag, it makes each scale look up a matching label's own format.
            bool cateIgnore = false;
            if (axis.AxisType == AxisTypeChart.X)
            {
                labels = chart.NSeriesInternal.CategoryLabelsInternal;
                items = chart.NSeriesInternal.Categories;
                cateIgnore = chart.NSeriesInternal.HasCustomCategoryLabels;
            }
            else
            {
                labels = chart.NSeriesInternal.Category2LabelsInternal;
                items = chart.NSeriesInternal.Categories2;
                cateIgnore = chart.NSeriesInternal.HasCustomCategory2Labels;
            }
            bool flag = false;
            if (tickLabelsInternal.LinkedSource && labels.Count > 0)
            {
                flag = true;
            }
            if (items != null && items.Length != 0 && labels.Count > 0)
            {
                flag = true;
            }
            int pointCount = 0;
            // The axis bounds are truncated to integer scale values, and counts between them come
            // from GetCountOfbaseUnit with the chart's 1904 date setting.
            int max = (int)axis.MaxValue;
            int min = (int)axis.MinValue;
            TimeUnitChart baseUnitScale = axis.BaseUnitScale;
            // The slot count is the number of base units from min to max, plus one between
            // categories, and at least 1 otherwise. A 30-day span between categories gives 31
            // slots, which is 10 px each on a 310 px plot.
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                pointCount = GetCountOfbaseUnit(baseUnitScale, max, min, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                pointCount = GetCountOfbaseUnit(baseUnitScale, max, min, axis.Chart.IsDate1904);
                if (pointCount == 0)
                {
                    pointCount = 1;
                }
            }
            double intervalLength = plotAreaRect.Width / ((double)pointCount);
            float num8 = 0f;
            float num9 = 0f;
            float num10 = 0f;
            float num11 = 0f;
            // num11 is the running major-tick position, starting at the left edge, or the right
            // edge when reversed.
            if (axis.IsPlotOrderReversed)
            {
                num11 = plotAreaRect.X + plotAreaRect.Width;
            }
            else
            {
                num11 = plotAreaRect.X;
            }
            SizeF sizef = new SizeF(axis.TickMarkLabelWidth, axis.TickMarkLabelHeightOfFirstRow);
            // Label storage is sized by the number of scale values, not by the slot count.
            axis.InitAxisLabels(scales.Count);
            for (int i = 0; i < scales.Count; i++)
            {
                // Each scale is parsed as an integer, and its distance from min in base units
                // becomes a pixel offset.
                int num13 = int.Parse(axis.Scales[i].ToString());
                int num14 = GetCountOfbaseUnit(baseUnitScale, num13, min, axis.Chart.IsDate1904);
                float num15 = (float)(intervalLength * num14);
                // num8 is the pixel width from this scale to the next major scale. Adding it to
                // num11 moves the major-tick cursor one major step per scale.
                num8 = (float)(intervalLength * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, num13, axis.Chart.IsDate1904), num13, axis.Chart.IsDate1904));
                // Between categories the label moves to the middle of its slot.
                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    num15 += (float)(intervalLength / 2.0);
                }
                if (axis.IsPlotOrderReversed)
                {
                    num10 = (plotAreaRect.X + plotAreaRect.Width) - num15;
                    num9 = num10;
                    num11 -= num8;
                }
                else
                {
                    num10 = plotAreaRect.X + num15;
                    num9 = num10;
                    num11 += num8;
                }
                if ((axis.TickMarkLabelPosition != 0) && ((i % axis.TickLabelSpacing) == 0))
                {
                    string text = "";
                    Color fontColor = tickLabelsInternal.FontColor;
                    float num17;
                    Size size;
                    // Starts from the axis-formatted text, then uses the first label whose value
                    // converts to this scale's integer, with that label's source format and
                    // culture.
                    if (flag && cateIgnore)
                    {
                        text = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabelsInternal.Format, fontColor);
                        foreach (CategoryLabelRender2003 render in labels)
                        {
                            if (Chart2DHelperChart2003.ConvertObjectToInt(render.LabelValue, chart.IsDate1904, out int scale))
                            {
                                if (scale == System.Convert.ToInt32(axis.Scales[i]))
                                {
                                    string format = render.SourceFormat;
                                    bool showCulture = render.IsCulture;
                                    text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[i], format, showCulture, chart.IsDate1904);
                                    fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], format, fontColor);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        text = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabelsInternal.Format, fontColor);
                    }
                    axis.AxisLabels[i] = text;
                    num17 = axis.TickMarkLabelHeightOfFirstRow;
                    size = TextHelperChart2003.GetTextBorderSize(g, text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, sizef, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    if (size.Height < axis.TickMarkLabelHeightOfFirstRow)
                    {
                        num17 = size.Height;
                    }
                    // An unrotated label is centred on its position within a TickMarkLabelWidth
                    // box.
                    if (tickLabelsInternal.Rotation == 0)
                    {
                        TextAlignmentTypeChart center = TextAlignmentTypeChart.Center;
                        TextAlignmentTypeChart ty2 = TextAlignmentTypeChart.Center;
                        Size textBorderSize = TextHelperChart2003.GetTextBorderSize(g, text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, sizef, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        if (textBorderSize.Height < axis.TickMarkLabelHeightOfFirstRow)
                        {
                            num17 = textBorderSize.Height;
                        }
                        RectangleF tf = new RectangleF((num9 - (axis.TickMarkLabelWidth / 2f)), y, axis.TickMarkLabelWidth, num17);
                        RenderExactLabel(g, Rectangle.Round(tf), text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, center, ty2);
                    }
                    else if ((tickLabelsInternal.Rotation == 90) || (tickLabelsInternal.Rotation == -90))
                    {
                        RectangleF tf2 = new RectangleF((num9 - (axis.TickMarkLabelWidth / 2f)), y, axis.TickMarkLabelWidth, num17);
                        RenderLabel(g, Rectangle.Round(tf2), text, tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);
                    }
                    else
                    {
                        // Other angles are drawn rotated about the label position on the axis-side
                        // edge.
                        RenderAxisLabelByRotation(g, text, new PointF(num10, num3), new SizeF(axis.TickMarkLabelWidth, num17), tickLabelsInternal.Rotation, tickLabelsInternal.Font, fontColor, axis.AxisPositionType);
                    }
                }
                // cat tick
                if (i == 0)
                {
                    // The first scale also draws a major tick at the starting edge.
                    float num18;
                    if (!axis.IsPlotOrderReversed)
                    {
                        num18 = plotAreaRect.X;
                    }
                    else
                    {
                        num18 = plotAreaRect.Right;
                    }
                    RenderCategoryAxisMajorTicks(g, axis, reversed, num18, top, plotAreaRect);
                }
                // Unlike the plain category axis, this test uses i itself, so spacing 2 draws at
                // scales 0, 2, 4 and so on. The position may lie up to tickMarkParam outside the
                // plot and still be drawn.
                if ((i % axis.TickMarkSpacing) == 0)
                {
                    if (num11 + tickMarkParam >= plotAreaRect.X && num11 - tickMarkParam <= plotAreaRect.X + plotAreaRect.Width)
                        RenderCategoryAxisMajorTicks(g, axis, reversed, num11, top, plotAreaRect);
                }
            }
            // minor ticks
            float num19;
            float num20;
            int maj;
            int minor;
            // The minor walk restarts from the edge at min. maj tracks the next major scale so
            // that minor ticks landing on it are suppressed.
            if (axis.IsPlotOrderReversed)
            {
                num20 = plotAreaRect.X + plotAreaRect.Width;
            }
            else
            {
                num20 = plotAreaRect.X;
            }
            minor = min;
            maj = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, min, axis.Chart.IsDate1904);
            do
            {
                num19 = 1f;
                int num21 = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, minor, axis.Chart.IsDate1904);
                // A minor step that lands exactly on a major scale draws nothing there (num19 =
                // 0), and maj moves to the following major scale.
                if (num21 == maj)
                {
                    num19 = 0f;
                    maj = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, maj, axis.Chart.IsDate1904);
                }
                // If the minor step passed maj without landing on it, maj advances once so the
                // next comparison uses the following major scale.
                if (!(num21 < maj))
                {
                    maj = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, maj, axis.Chart.IsDate1904);
                }
                // The pixel advance is the interval times the number of base units in this minor
                // step. For a 1-day minor unit and a 7-day major unit, six minor ticks are drawn
                // and the seventh is skipped.
                float num23 = (float)(intervalLength * GetCountOfbaseUnit(baseUnitScale, num21, minor, axis.Chart.IsDate1904));
                if (axis.IsPlotOrderReversed)
                {
                    num20 -= num23;
                }
                else
                {
                    num20 += num23;
                }
                // The walk ends after the first position outside the plot width.
                if ((num19 == 1f) && (num20 >= plotAreaRect.X && num20 <= plotAreaRect.X + plotAreaRect.Width))
                {
                    RenderCategoryAxisMinorTicks(g, axis, reversed, num20, top, plotAreaRect);
                }
                minor = num21;
            }
            while ((num20 >= (plotAreaRect.X)) && (num20 <= (plotAreaRect.X + plotAreaRect.Width)));
        }

        internal static string[] GetAxisLabelsFromAxisScales(AxisRender2003 _axis2003)
        {
            return null;
        }
    }
}
