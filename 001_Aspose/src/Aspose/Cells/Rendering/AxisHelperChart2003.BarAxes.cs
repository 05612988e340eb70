/*
 * Draws the axes of a horizontal bar chart inside a plot-area rectangle: a horizontal value axis
 * along the row `top` and a vertical category axis at column `left`. RenderBarValueAxis places the
 * display-unit label, maps each scale value linearly onto the plot width, draws labels and major
 * ticks, and then calls RenderBarValueAxisMinorTicks for the minor ticks. RenderBarCategoryAxis
 * splits the plot height into equal slots per point, labels and ticks each slot, and then draws
 * multi-level parent labels through RenderBarParentCategoryLabel and RenderBarChildrenSplitLine.
 * Time-scale category axes go instead to RenderBarTimeCategoryAxis, which spaces labels and ticks
 * by counts of base time units. The `reversed` flag and the other axis's IsCrossMaximum decide
 * which side of the axis line ticks and labels fall on, and label texts are stored in
 * axis.AxisLabels after InitAxisLabels sizes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        #region Methods

        /// <summary>
        /// Renders the BarValueAxis.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="axis">The axis.</param>
        internal static void RenderBarValueAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed,
            float top, Rectangle plotAreaRect, SeriesRender2003 firstSeries)
        {
            // An empty plot area ends the call before anything is drawn, including the axis line
            // and the display-unit label.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
                return;

            ChartTypeChart chartType = firstSeries.ResembleType;

            ChartRender2003 chart = axis.Chart;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            // The number format and culture flag for linked labels come from the first point of
            // the first series. Without that point, the format is empty and culture defaults to
            // true.
            ChartPointRender2003 firstChartPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            string format = firstChartPoint != null ? firstChartPoint.YFormat : "";
            bool isCulture = firstChartPoint != null ? firstChartPoint.YValueIsCulture : true;
            bool isLinked = false;
            // Linked formatting also needs that first point, because its format is the source;
            // otherwise the axis's own format is used through FormatScale.
            if (tickLabels.LinkedSource && firstChartPoint != null)
                isLinked = true;

            //Render axis line.
            LineHelperChart2003.RenderLine(g, plotAreaRect.X, top, plotAreaRect.Right, top, axis.AxisLineInternal);

            //Display Unit Label
            DisplayUnitRender2003 displayUnitLabel = axis.DisplayUnitInternal;
            // unitLabelTop becomes the top of the tick-label row and is reused below as the y of
            // every label rectangle. If the label position is None, it stays 0 and the
            // display-unit label's DefaultRect.Y is not changed.
            float unitLabelTop = 0f;
            // Twice the major tick length is reserved as the gap between the axis line and the
            // labels.
            float majorTickLength = axis.MajorTickLength * 2;
            float tickMarkParam = axis.TickMarkLabelWidth / 2f;
            if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.NextToAxis)
            {
                // NextToAxis measures from the plot-area bottom rather than from `top`, and puts
                // the display-unit label just below the tick-label row.
                unitLabelTop = plotAreaRect.Bottom;
                unitLabelTop += majorTickLength;
                displayUnitLabel.ChartFrameInternal.DefaultRect.Y = (int)(unitLabelTop + axis.TickMarkLabelHeight);
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.High)
            {
                // High puts the label row above the plot area and stacks the display-unit label
                // above that row, by the label's own height.
                unitLabelTop = plotAreaRect.Y - axis.TickMarkLabelHeight;
                displayUnitLabel.ChartFrameInternal.DefaultRect.Y = (int)unitLabelTop - displayUnitLabel.ChartFrameInternal.Height;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Low)
            {
                // Low follows the axis line at `top`: above it when reversed, and below it (past
                // the doubled tick length) otherwise.
                if (reversed)
                {
                    unitLabelTop = top - axis.TickMarkLabelHeight;
                    displayUnitLabel.ChartFrameInternal.DefaultRect.Y = (int)unitLabelTop - displayUnitLabel.ChartFrameInternal.Height;
                }
                else
                {
                    unitLabelTop = top;
                    unitLabelTop += majorTickLength;
                    displayUnitLabel.ChartFrameInternal.DefaultRect.Y = (int)(unitLabelTop + axis.TickMarkLabelHeight);
                }
            }
            // In every position the display-unit label is right-aligned to the plot area's right
            // edge.
            displayUnitLabel.ChartFrameInternal.DefaultRect.X = plotAreaRect.Right - displayUnitLabel.ChartFrameInternal.DefaultRect.Width;

            ArrayList scaleList = axis.Scales;
            // The log-adjusted range and units drive both the tick spacing test and the pixel
            // mapping.
            double max = axis.LogMaxValue;
            double min = axis.LogMinValue;
            double majorUnit = axis.LogMajorUnit;
            double minorUnit = axis.LogMinorUnit;
            // margin is the relative tolerance used when comparing a scale's spacing with
            // majorUnit, so floating-point noise does not drop a tick.
            double margin = 1e-10;
            //Render tick labels.
            if (axis.IsPlotOrderReversed == false)
            {
                // AxisLabels is sized to the full scale count, so skipped scales leave their slot
                // as InitAxisLabels set it.
                axis.InitAxisLabels(axis.Scales.Count);
                for (int i = 0; i < axis.Scales.Count; i++)
                {
                    double scaleValue = (double)axis.Scales[i];
                    if (i - 1 > 0)
                    {
                        // A scale is kept only when its spacing to a neighbour matches majorUnit.
                        // The value from UtilDrawing.Reduce2Double for majorUnit and the absolute
                        // neighbour gap is divided by majorUnit and compared with margin. For i >=
                        // 2 the previous scale is the neighbour.
                        double delta = Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scaleValue, Convert.ToDouble(scaleList[i - 1])))));
                        if (delta / majorUnit > margin)
                        {
                            continue;
                        }
                    }
                    else
                        if (i + 1 < scaleList.Count && Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scaleValue, Convert.ToDouble(scaleList[i + 1]))))) / majorUnit > margin)
                    {
                        // Scales 0 and 1 are compared with the next scale instead. When no next
                        // scale exists, the scale passes.
                        continue;
                    }
                    // This maps linearly from [min, max] onto the plot width. With X = 50, Width =
                    // 400, min = 0, max = 100 and scale 25, tickX = 50 + 0.25 * 400 = 150.
                    float tickX = (float)(plotAreaRect.X + (scaleValue - min) / (max - min) * plotAreaRect.Width);
                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionTypeChart.None)
                    {

                        // Percent axes hold values scaled by 100, so they are divided back and
                        // shown with "0%". The overwritten format stays in effect for the
                        // remaining scales.
                        if (axis.IsPercent)
                        {
                            scaleValue /= 100d;
                            format = "0%";
                        }
                        string labelText = "";
                        Color fontColor = tickLabels.FontColor;
                        // The value is multiplied by 10 to the power of the display-unit log. For
                        // example, a log of -3 turns 5000 into 5 before formatting.
                        scaleValue *= Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        if (isLinked)
                        {
                            // Linked labels use the first point's format and culture. The font
                            // colour is derived from the same format, so format-driven colours
                            // match the text.
                            labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue, format, isCulture, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(scaleValue, format, fontColor);
                        }
                        else
                        {
                            // Unlinked labels use the axis's own format, and the colour comes from
                            // the tick labels' Format.
                            labelText = FormatScale(axis, scaleValue);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(scaleValue, tickLabels.Format, fontColor);
                        }

                        axis.AxisLabels[i] = labelText;
                        // The label box is centred horizontally on tickX. Its height is the label
                        // height minus the reserved tick gap.
                        RectangleF textRect = new RectangleF(tickX - tickMarkParam, unitLabelTop, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight - majorTickLength);
                        RenderLabel(g, Rectangle.Round(textRect), labelText, tickLabels.Rotation, tickLabels.Font, fontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);
                    }

                    // A major tick is drawn for each kept scale, even when the label position is
                    // None.
                    RenderCategoryAxisMajorTicks(g, axis, reversed, tickX, top, plotAreaRect);
                }
            }
            else
            {
                // With reversed plot order the scales are walked from last to first. The spacing
                // test is the same as in the forward loop.
                for (int i = axis.Scales.Count - 1; i >= 0; i--)
                {
                    double scaleValue = (double)axis.Scales[i];
                    if (i - 1 > 0)
                    {
                        double delta = Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scaleValue, Convert.ToDouble(scaleList[i - 1])))));
                        if (delta / majorUnit > margin)
                        {
                            continue;
                        }
                    }
                    else
                        if (i + 1 < scaleList.Count && Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scaleValue, Convert.ToDouble(scaleList[i + 1]))))) / majorUnit > margin)
                    {
                        continue;
                    }
                    // The position is mirrored with max - scaleValue. With the numbers above,
                    // scale 25 lands at 50 + 0.75 * 400 = 350.
                    float tickX = (float)(plotAreaRect.X + (max - scaleValue) / (max - min) * plotAreaRect.Width);
                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionTypeChart.None)
                    {
                        if (axis.IsPercent)
                        {
                            scaleValue /= 100d;
                            format = "0%";
                        }
                        string labelText = "";
                        Color fontColor = tickLabels.FontColor;
                        scaleValue *= Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        if (isLinked)
                        {

                            labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue, format, isCulture, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(scaleValue, format, fontColor);
                        }
                        else
                        {
                            labelText = FormatScale(axis, scaleValue);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(scaleValue, tickLabels.Format, fontColor);
                        }
                        RectangleF textRect = new RectangleF(tickX - tickMarkParam, unitLabelTop, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight - majorTickLength);
                        RenderLabel(g, Rectangle.Round(textRect), labelText, tickLabels.Rotation, tickLabels.Font, fontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);
                    }

                    RenderCategoryAxisMajorTicks(g, axis, reversed, tickX, top, plotAreaRect);
                }
            }
            // Minor ticks are drawn once across the whole plot width after all major ticks.
            RenderBarValueAxisMinorTicks(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right, plotAreaRect);
            // The display-unit label is rendered last, after its DefaultRect was positioned above.
            displayUnitLabel.Render();
        }

        /// <summary>
        /// Draws minor ticks along the horizontal value axis at row `top`, stepping one minor unit
        /// at a time between x0 and x1. Each tick is drawn upward, downward or both, depending on
        /// the tick type, `reversed` and where the other axis crosses.
        /// </summary>
        private static void RenderBarValueAxisMinorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed,
            float top, float x0, float x1, Rectangle plotAreaRect)
        {
            #region

            // With no minor tick mark, nothing is drawn and the step loop is skipped.
            if (axis.MinorTickMark == TickMarkTypeChart.None)
                return;

            // The other axis crossing at its maximum moves the value axis to the opposite edge,
            // which swaps the sides that count as inside and outside.
            AxisRender2003 otherAxis = GetOtherAxis(axis);
            bool isDrawPlus = false;
            bool isDrawMinus = false;

            // "Plus" draws toward smaller y (up from `top`) and "minus" toward larger y. Tick
            // types not listed leave both flags false, so the loop below runs but draws nothing.
            switch (axis.MinorTickMark)
            {
                // Inside is up by default and down when reversed. A crossing at the other axis's
                // maximum flips the side again.
                case TickMarkTypeChart.Inside:
                    isDrawPlus = true;
                    if (reversed)
                    {
                        isDrawPlus = false;
                        isDrawMinus = true;
                    }

                    if (otherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            isDrawPlus = true;
                            isDrawMinus = false;
                        }
                        else
                        {
                            isDrawPlus = false;
                            isDrawMinus = true;
                        }
                    }
                    break;
                // Outside mirrors Inside: down by default, up when reversed, and flipped once more
                // by a crossing at the maximum.
                case TickMarkTypeChart.Outside:
                    isDrawMinus = true;
                    if (reversed)
                    {
                        isDrawMinus = false;
                        isDrawPlus = true;
                    }

                    if (otherAxis.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            isDrawPlus = true;
                            isDrawMinus = false;
                        }
                        else
                        {
                            isDrawPlus = false;
                            isDrawMinus = true;
                        }
                    }
                    break;

                // Cross draws on both sides.
                case TickMarkTypeChart.Cross:
                    isDrawPlus = true;
                    isDrawMinus = true;
                    break;

            }
            // This converts the minor unit to pixels using the raw, not the log, range. With
            // MinorUnit 5, range 0..100 and a width of 400, the step is 20 px.
            float tickLen = (float)(axis.MinorUnit / (axis.MaxValue - axis.MinValue) * (x1 - x0));
            // A floor of 1 px keeps the loop moving when the minor unit is tiny compared with the
            // range.
            if (tickLen < 1f)
                tickLen = 1f;

            float tickX = 0f;
            // With reversed plot order, ticks start at the right edge and step leftward through a
            // negative length.
            if (axis.IsPlotOrderReversed)
            {
                tickX = x1;
                tickLen = -tickLen;
            }
            else
            {
                tickX = x0;
            }
            // The first tick is always drawn at the starting edge. The loop ends as soon as the
            // next position leaves [x0, x1].
            do
            {
                //Render plus ticks.
                if (isDrawPlus)
                {
                    LineHelperChart2003.RenderLine(g, tickX, top, tickX, top - axis.MinorTickLength, axis.AxisLineInternal);
                }

                //Render minus ticks.
                if (isDrawMinus)
                {
                    LineHelperChart2003.RenderLine(g, tickX, top, tickX, top + axis.MinorTickLength, axis.AxisLineInternal);
                }
                tickX += tickLen;
            } while (x0 <= tickX && tickX <= x1);
            #endregion
        }

        /// <summary>
        /// Renders the BarCategoryAxis.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="axis">The axis.</param>
        internal static void RenderBarCategoryAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left,
            Rectangle plotAreaRect, int maxPointsCount)
        {
            #region

            // An empty plot area draws nothing.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
                return;
            // Time-scale category axes use unit-based spacing and are handled entirely by
            // RenderBarTimeCategoryAxis.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderBarTimeCategoryAxis(g, axis, reversed, left, plotAreaRect);
                return;
            }
            //Render Axis Line.
            LineHelperChart2003.RenderLine(g, left, plotAreaRect.Y, left, plotAreaRect.Bottom, axis.AxisLineInternal);

            ChartRender2003 chart = axis.Chart;
            float x0 = 0f;
            float x1 = 0f;
            // The gap between the axis line and the label column includes both tick lengths and
            // the tick labels' pixel offset.
            float tickMarklen = axis.MajorTickLength + axis.MinorTickLength + axis.TickLabelsInternal.OffsetPixel;

            // Half a label height is subtracted from the slot centre so labels are centred
            // vertically on their slot.
            float tickMarkBorder = axis.TickMarkLabelHeight / 2f;
            TextAlignmentTypeChart tickLabelHAlign = TextAlignmentTypeChart.Right;
            float rotatedheight = 0f;
            // The label's extent along the slot depends on rotation: height at 0° and width at
            // ±90°. Other angles leave it at 0, which keeps right alignment.
            if (axis.TickLabelsInternal.Rotation == 0)
            {
                rotatedheight = axis.TickMarkLabelHeight;
            }
            else if (Math.Abs(axis.TickLabelsInternal.Rotation) == 90)
            {
                rotatedheight = axis.TickMarkLabelWidth;
            }
            // When that extent exceeds 1.5 times the font height, labels are centred rather than
            // right-aligned.
            if (rotatedheight > axis.TickLabelsInternal.Font.Height * 1.5f)
                tickLabelHAlign = TextAlignmentTypeChart.Center;
            if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.NextToAxis)
            {
                // NextToAxis puts the label column left of the plot area. x0 is its left edge and
                // x1 its right edge next to the tick gap.
                x0 = plotAreaRect.X - axis.TickMarkLabelWidthOfFirstRow - tickMarklen;
                x1 = plotAreaRect.X - tickMarklen;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.High)
            {
                // High puts labels right of the plot area, left-aligned, with x0 and x1 both at
                // the column start.
                x0 = plotAreaRect.Right + tickMarklen;
                x1 = plotAreaRect.Right + tickMarklen;
                tickLabelHAlign = TextAlignmentTypeChart.Left;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Low)
            {
                // Low follows the axis line at `left`: labels go right of it when reversed and
                // left of it otherwise.
                if (reversed)
                {
                    x0 = left + tickMarklen;
                    x1 = left + tickMarklen;
                    tickLabelHAlign = TextAlignmentTypeChart.Left;
                }
                else
                {
                    x0 = left - tickMarklen - axis.TickMarkLabelWidthOfFirstRow;
                    x1 = left - tickMarklen;
                }
            }

            //Render tick labels.
            int i = 0;
            // The number of slots sets the slot height. With categories between ticks or a data
            // table shown, each point gets a full slot; otherwise the points sit on boundaries,
            // giving maxPointsCount - 1 intervals with at least 1. For 5 points over 200 px, that
            // is 40 px or 50 px.
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                i = maxPointsCount;
            else
            {
                i = maxPointsCount - 1;
                if (i == 0)
                    i = 1;
            }
            double unitWidth = 1d * plotAreaRect.Height / i;

            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            ArrayList labelsList;
            ArrayList[] categories;
            // The primary (X) axis reads the primary category labels; any other axis reads the
            // secondary ones.
            if (axis.AxisType == AxisTypeChart.X)
            {
                labelsList = (chart.NSeriesInternal).CategoryLabelsInternal;
                categories = (chart.NSeriesInternal).Categories;
            }
            else
            {
                labelsList = (chart.NSeriesInternal).Category2LabelsInternal;
                categories = (chart.NSeriesInternal).Categories2;
            }
            bool isLinked = false;
            // Linked formatting needs both the source link and at least one category label.
            if (tickLabels.LinkedSource && labelsList.Count > 0)
            {
                isLinked = true;
            }

            axis.InitAxisLabels(maxPointsCount);
            for (int i2 = 0; i2 < maxPointsCount; i2++)
            {
                float tickY;
                float tickYOther;
                float tickYOther0;
                // tickYD is the distance to the end of slot i2, moved half a slot back when points
                // sit between ticks. tickY is the slot boundary and tickYOther the label centre.
                // With unitWidth 40, i2 = 0 and between categories, tickYD = 60, so the label
                // centre is 20 px from the start edge.
                double tickYD = (i2 + 1) * unitWidth;
                if (axis.AxisBetweenCategories || axis.Chart.IsDataTableShown)
                    tickYD += unitWidth / 2;
                // Reversed order counts slots downward from the plot top; otherwise slots are
                // counted upward from the plot bottom.
                if (axis.IsPlotOrderReversed)
                {
                    tickY = (float)(plotAreaRect.Y + (i2 + 1) * unitWidth);
                    tickYOther = (float)(plotAreaRect.Y + tickYD - unitWidth);
                    tickYOther0 = (float)(plotAreaRect.Y + tickYD - unitWidth);
                }
                else
                {
                    tickY = (float)(plotAreaRect.Y + plotAreaRect.Height - (i2 + 1) * unitWidth);
                    tickYOther = (float)(plotAreaRect.Y + plotAreaRect.Height - (tickYD - unitWidth));
                    tickYOther0 = (float)(plotAreaRect.Y + plotAreaRect.Height - (tickYD - unitWidth));
                }

                // A label is drawn only for every TickLabelSpacing-th point and only when a scale
                // value exists for that index.
                if (axis.TickMarkLabelPosition != TickMarkLabelPositionTypeChart.None && i2 % axis.TickLabelSpacing == 0 && i2 < axis.Scales.Count)
                {
                    string labelText = "";
                    Color fontColor = tickLabels.FontColor;
                    // Unlinked labels format the scale with the axis format. Linked labels use the
                    // matching category label's source format and culture, falling back to an
                    // empty format and non-culture when there are fewer labels than points.
                    if (!isLinked)
                    {
                        labelText = FormatScale(axis, axis.Scales[i2]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i2], tickLabels.Format, fontColor);
                    }
                    else
                    {
                        string sourceTxt = "";
                        bool isCulture = false;
                        if (i2 < labelsList.Count)
                            sourceTxt = ((CategoryLabelRender2003)labelsList[i2]).SourceFormat;
                        else
                            sourceTxt = "";
                        if (i2 < labelsList.Count)
                            isCulture = ((CategoryLabelRender2003)labelsList[i2]).IsCulture;
                        else
                            isCulture = false;
                        labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[i2], sourceTxt, isCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i2], sourceTxt, fontColor);
                    }

                    axis.AxisLabels[i2] = labelText;
                    // The box spans the first-row label column from x0 and is centred on the slot
                    // through tickMarkBorder.
                    RectangleF textRect = new RectangleF(x0, tickYOther - tickMarkBorder, axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);
                    // Draw the category label for rows.
                    if (tickLabels.Rotation == 0 || tickLabels.Rotation == 90 || tickLabels.Rotation == -90)
                    {
                        RenderLabel(g, Rectangle.Round(textRect), labelText, tickLabels.Rotation, tickLabels.Font, fontColor, tickLabelHAlign, TextAlignmentTypeChart.Center);
                    }
                    else
                    {
                        PointF renderPoint = new PointF(x1, tickYOther0);
                        SizeF size = new SizeF(axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                        RenderAxisLabelByRotation(g, labelText, renderPoint, size, tickLabels.Rotation, tickLabels.Font, fontColor, axis.AxisPositionType);
                    }
                }

                // Before the first slot, a major tick is drawn at the start edge (plot top when
                // reversed, bottom otherwise), plus a minor tick half a major spacing away if that
                // point lies inside the plot.
                if (i2 == 0)
                {
                    float tickValueX;
                    if (axis.IsPlotOrderReversed)
                        tickValueX = plotAreaRect.Y;
                    else
                        tickValueX = plotAreaRect.Bottom;
                    if (tickValueX >= plotAreaRect.Y && tickValueX <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderValueAxisMajorTicks(g, axis, reversed, left, tickValueX);
                    float tickValueXOfMinor = tickValueX;
                    if (!axis.IsPlotOrderReversed)
                    {
                        tickValueXOfMinor = (float)(unitWidth * axis.TickMarkSpacing / 2 + tickValueXOfMinor);
                    }
                    else
                    {
                        tickValueXOfMinor = (float)(tickValueXOfMinor - unitWidth * axis.TickMarkSpacing / 2);
                    }
                    if (tickValueXOfMinor >= plotAreaRect.Y && tickValueXOfMinor <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, tickValueXOfMinor, plotAreaRect);
                }
                //Render Majorticks
                if ((i2 + 1) % axis.TickMarkSpacing == 0)
                {
                    //the first tick.
                    if (tickY >= plotAreaRect.Y && tickY <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderValueAxisMajorTicks(g, axis, reversed, left, tickY);
                    //the second tick.
                    float tickValueXOfMinor = tickY;
                    if (!axis.IsPlotOrderReversed)
                    {
                        // The minor tick sits halfway back toward the previous major tick. With
                        // Bottom 300, unitWidth 40, spacing 1 and i2 = 0, tickY = 260 and the
                        // minor tick falls at 280.
                        tickValueXOfMinor = (float)(unitWidth * axis.TickMarkSpacing / 2 + tickValueXOfMinor);
                    }
                    else
                    {
                        tickValueXOfMinor = (float)(tickValueXOfMinor - unitWidth * axis.TickMarkSpacing / 2);
                    }
                    if (tickValueXOfMinor >= plotAreaRect.Y && tickValueXOfMinor <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, tickValueXOfMinor, plotAreaRect);
                }
            }

            // Parent (multi-level) category labels are drawn only when category levels exist,
            // category labels exist and tick labels are shown.
            if (categories != null && categories.Length != 0 && labelsList.Count > 0)
            {
                if (axis.TickMarkLabelPosition != TickMarkLabelPositionTypeChart.None)
                {
                    // Parent levels start beyond the first-row labels by one tick gap for each
                    // level plus one.
                    float categoryLabelOffset = tickMarklen * (categories.Length + 1);

                    bool isPlus = false;
                    float categoryX = plotAreaRect.X;
                    // isPlus makes parent text boxes start at x0 and lets later levels advance
                    // toward larger x; when false, boxes end at x0 and levels advance toward
                    // smaller x. categoryX is where separator lines begin.
                    if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.NextToAxis)
                    {
                        x0 = plotAreaRect.X - axis.TickMarkLabelWidth - categoryLabelOffset;
                        isPlus = true;
                        categoryX = plotAreaRect.X;
                    }
                    else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.High)
                    {
                        x0 = plotAreaRect.Right + categoryLabelOffset + axis.TickMarkLabelWidth;
                        isPlus = false;
                        categoryX = plotAreaRect.Right;
                    }
                    else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Low)
                    {
                        if (reversed)
                        {
                            x0 = left + categoryLabelOffset + axis.TickMarkLabelWidth;
                            isPlus = false;
                        }
                        else
                        {
                            x0 = left - categoryLabelOffset - axis.TickMarkLabelWidth;
                            isPlus = true;
                        }
                        categoryX = left;
                    }
                    // Parent labels are laid out from the same start edge as the slots: bottom for
                    // normal order, top for reversed.
                    float tickY;
                    if (axis.IsPlotOrderReversed == false)
                        tickY = plotAreaRect.Bottom;
                    else
                        tickY = plotAreaRect.Y;
                    RenderBarParentCategoryLabel(g, categories, isPlus, axis, tickLabels, unitWidth, plotAreaRect, tickMarklen, categoryX, x0, tickY);
                }
            }
            #endregion
        }

        /// <summary>
        /// RenderParentCategoryLabel
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="isPlus">The is plus.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="tickLabels">The tick labels.</param>
        /// <param name="unitWidth">Width of the unit.</param>
        /// <param name="plotAreaRect">The plot area rect.</param>
        /// <param name="xLabelOffset">The x label offset.</param>
        /// <param name="categoryX">The category X.</param>
        /// <param name="labelX">The label X.</param>
        /// <param name="labelY">The label Y.</param>
        private static void RenderBarParentCategoryLabel(AbstractGraphics g,
            ArrayList[] categories,
            bool isPlus,
            AxisRender2003 axis,
            TickLabelsRender2003 tickLabels,
            double unitWidth,
            Rectangle plotAreaRect,
            float xLabelOffset,
            float categoryX,
            float labelX,
            float labelY)
        {
            // Draws each level of parent category labels as 90°-rotated text spanning the slots of
            // its children. Horizontal separator lines run from categoryX at each label boundary,
            // and after each level labelX moves outward by that level's text width plus
            // xLabelOffset.
            ChartRender2003 chart = axis.Chart;
            // Every level starts again from the same start edge.
            float originalY = labelY;
            for (int i = 0; i < categories.Length; i++)
            {
                Size labelSize = new Size(0, 0);
                IList categoryLabelList = categories[i];
                int count = categoryLabelList.Count;
                for (int j = 0; j < count; j++)
                {
                    CategoryLabelRender2003 data = ((CategoryLabelRender2003)categoryLabelList[j]);
                    // A parent spans as many slots as it has descendants, so its height is that
                    // count times unitWidth.
                    int childrenCount = GetCategoryChildrenCount(data);
                    float labelHeight = (float)(childrenCount * unitWidth);
                    string txt = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, data.LabelValue, data.SourceFormat, data.IsCulture, chart.IsDate1904);
                    // The text is measured rotated 90° and bounded by the plot width and the span
                    // height, so the box matches what RenderLabel draws.
                    labelSize = TextHelperChart2003.GetTextBorderSize(axis.Chart.Graphics, txt, 90, tickLabels.Font, new SizeF(plotAreaRect.Size.Width, labelHeight), TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    float labelX0 = isPlus ? labelX : labelX - labelSize.Width;
                    float labelY0;
                    // The box is centred in the span, which grows upward for normal order. With
                    // labelY 300, 3 children, unitWidth 40 and text height 50, the span centre is
                    // 240 and the box top is 215.
                    if (axis.IsPlotOrderReversed == false)
                        labelY0 = labelY - labelHeight / 2 - labelSize.Height / 2;
                    else
                        labelY0 = labelY + labelHeight / 2 - labelSize.Height / 2;
                    RectangleF textBounds = new RectangleF(labelX0, labelY0, labelSize.Width, labelSize.Height);

                    RenderLabel(g, Rectangle.Round(textBounds), txt, 90, tickLabels.Font, tickLabels.FontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Top);
                    // A separator line marks where each parent's span begins.
                    LineHelperChart2003.RenderLine(g, categoryX, labelY, labelX, labelY, axis.AxisLineInternal);
                    //Draw the shorter split line between categories.

                    if (axis.MajorTickMark != TickMarkTypeChart.None)
                    {
                        // Shorter split lines between this parent's children run only when major
                        // tick marks are on. They reach past this level's text by one offset.
                        float childrenLine0 = isPlus ? labelX + (xLabelOffset + labelSize.Width) : labelX - (xLabelOffset + labelSize.Width);
                        RenderBarChildrenSplitLine(g, ((CategoryLabelRender2003)categoryLabelList[j]).Children, categoryX, childrenLine0, labelY, axis, unitWidth);
                    }
                    // labelY moves to the far end of this parent's span, where the next parent
                    // begins.
                    if (axis.IsPlotOrderReversed == false)
                        labelY -= (float)(childrenCount * unitWidth);
                    else
                        labelY += (float)(childrenCount * unitWidth);
                }

                // A closing line marks the end of the last parent in the level.
                LineHelperChart2003.RenderLine(g, categoryX, labelY, labelX, labelY, axis.AxisLineInternal);
                labelY = originalY;
                // The next level shifts by the width of the last label measured in this level, or
                // by the offset alone when the level was empty.
                labelX = isPlus ? labelX + labelSize.Width + xLabelOffset : labelX - labelSize.Width - xLabelOffset;
            }
        }

        /// <summary>
        /// Draws one horizontal line at the far end of each child's span, accumulating spans from
        /// startY in the plot-order direction. This marks the boundaries between the children of a
        /// parent category.
        /// </summary>
        private static void RenderBarChildrenSplitLine(AbstractGraphics g, List<CategoryLabelRender> categoryLabelList, float startX, float endX, float startY, AxisRender2003 axis, double unitWidth)
        {
            float yH = startY;
            for (int i = 0; i < categoryLabelList.Count; i++)
            {
                // The element type is CategoryLabelRender, so the cast goes through object to
                // reach CategoryLabelRender2003.
                CategoryLabelRender2003 category = (CategoryLabelRender2003)(object)categoryLabelList[i];
                int count = GetCategoryChildrenCount(category);
                float labelHeight = (float)(count * unitWidth); 
                if (axis.IsPlotOrderReversed == false)
                {
                    yH -= labelHeight;
                }
                else
                {
                    yH += labelHeight;
                }
                LineHelperChart2003.RenderLine(g, startX, yH, endX, yH, axis.AxisLineInternal);

            }
        }

        /// <summary>
        /// Renders the category axis's minor ticks.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="axis"></param>
        /// <param name="reversed">category or max value is reversed.</param>
        /// <param name="left">x Value of category axis</param>
        /// <param name="y">y values of tick</param>
        /// <param name="plotAreaRect">PlotArea rectangle</param>
        private static void RenderBarCategoryAxisMinorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left, float y, Rectangle plotAreaRect)
        {
            #region

            // Draws one horizontal minor tick at row y on the vertical axis at `left`. "Plus"
            // extends rightward and "minus" leftward, chosen by the same tick-type, `reversed` and
            // crossing rules as the value axis. There is no early return: a None tick type leaves
            // both flags false and draws nothing.
            AxisRender2003 otherAxis = GetOtherAxis(axis);
            bool isDrawPlus = false;
            bool isDrawMinus = false;

            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isDrawPlus = true;
                    if (reversed)
                    {
                        isDrawPlus = false;
                        isDrawMinus = true;
                    }

                    if (otherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            isDrawPlus = true;
                            isDrawMinus = false;
                        }
                        else
                        {
                            isDrawPlus = false;
                            isDrawMinus = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isDrawMinus = true;
                    if (reversed)
                    {
                        isDrawMinus = false;
                        isDrawPlus = true;
                    }

                    if (otherAxis.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            isDrawPlus = true;
                            isDrawMinus = false;
                        }
                        else
                        {
                            isDrawPlus = false;
                            isDrawMinus = true;
                        }
                    }
                    break;

                case TickMarkTypeChart.Cross:
                    isDrawPlus = true;
                    isDrawMinus = true;
                    break;

            }

            //draw plus ticks
            if (isDrawPlus)
            {
                LineHelperChart2003.RenderLine(g, left, y, left + axis.MinorTickLength, y, axis.AxisLineInternal);
            }

            //draw minus ticks
            if (isDrawMinus)
            {
                LineHelperChart2003.RenderLine(g, left - axis.MinorTickLength, y, left, y, axis.AxisLineInternal);
            }
            #endregion
        }

        /// <summary>
        /// Renders the time category axis.
        /// </summary>
        /// <param name="g">The Graphics.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">category or max value is reversed.</param>
        /// <param name="left">x Value of category axis</param>
        /// <param name="plotAreaRect">PlotArea rectangle</param>
        private static void RenderBarTimeCategoryAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed,
            float left, Rectangle plotAreaRect)
        {
            #region

            ArrayList scales = axis.Scales;
            ChartRender2003 chart = axis.Chart;
            //Render Axis Line.
            LineHelperChart2003.RenderLine(g, left, plotAreaRect.Y, left, plotAreaRect.Bottom, axis.AxisLineInternal);
            float x0 = 0f;
            // Only the tick labels' pixel offset separates the time-axis labels from the axis
            // line; tick lengths are not added here.
            float tickMarklen = axis.TickLabelsInternal.OffsetPixel;
            // Half a label height is the tolerance that lets major ticks slightly past the plot
            // edge still be drawn.
            float tickMarkParam = axis.TickMarkLabelHeight / 2f;
            TextAlignmentTypeChart hAlign = TextAlignmentTypeChart.Right;

            // Label columns are placed as for the ordinary category axis: left of the plot for
            // NextToAxis, right of it for High, and beside `left` for Low.
            if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.NextToAxis)
            {
                x0 = plotAreaRect.X - axis.TickMarkLabelWidth - tickMarklen;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.High)
            {
                x0 = plotAreaRect.Right + tickMarklen;
                hAlign = TextAlignmentTypeChart.Left;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionTypeChart.Low)
            {
                if (reversed)
                {
                    x0 = left + tickMarklen;
                    hAlign = TextAlignmentTypeChart.Left;
                }
                else
                {
                    x0 = left - tickMarklen - axis.TickMarkLabelWidth;
                }
            }

            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            ArrayList labelsList;
            ArrayList[] categories;
            bool isCustom = false;
            // Primary or secondary category data is chosen by axis type, together with whether
            // that set has custom labels.
            if (axis.AxisType == AxisTypeChart.X)
            {
                labelsList = (chart.NSeriesInternal).CategoryLabelsInternal;
                categories = (chart.NSeriesInternal).Categories;
                isCustom = (chart.NSeriesInternal).HasCustomCategoryLabels;
            }
            else
            {
                labelsList = (chart.NSeriesInternal).Category2LabelsInternal;
                categories = (chart.NSeriesInternal).Categories2;
                isCustom = (chart.NSeriesInternal).HasCustomCategory2Labels;
            }
            bool isLinked = false;
            if (tickLabels.LinkedSource && labelsList.Count > 0)
            {
                isLinked = true;
            }
            // Multi-level categories with labels force linked mode, even without a source link.
            if (categories != null && categories.Length != 0 && labelsList.Count > 0)
            {
                isLinked = true;
            }
            //To calculate how many time unit in the fixed scale.

            #region new timeCategoryAxisCode;

            int count = 0;
            // The axis range is truncated to whole serial values before being counted in base
            // units.
            int maxScale = (int)axis.MaxValue;
            int minScale = (int)axis.MinValue;
            TimeUnitChart baseUnit = (TimeUnitChart)(axis.BaseUnitScale);
            // As on the ordinary category axis, categories between ticks add one extra slot.
            // Otherwise at least one slot is kept so the slot height is finite.
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                count = GetCountOfbaseUnit(baseUnit, maxScale, minScale, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                count = GetCountOfbaseUnit(baseUnit, maxScale, minScale, axis.Chart.IsDate1904);
                if (count == 0)
                    count = 1;
            }
            double unitWidth = 1d * plotAreaRect.Height / count;

            float tempY = 0f;
            float y;
            float cachedValue = 0f;
            // cachedValue follows the pixel position of major ticks from the start edge of the
            // plot.
            if (axis.IsPlotOrderReversed == true)
                cachedValue = plotAreaRect.Y;
            else
                cachedValue = plotAreaRect.Y + plotAreaRect.Height;

            axis.InitAxisLabels(scales.Count);
            for (int i = 0; i < scales.Count; i++)
            {
                #region

                //get a sacle's position.
                int scale = int.Parse(axis.Scales[i].ToString());
                // The label's offset is the number of base units from minScale to this scale. If
                // GetCountOfbaseUnit gives 7 and unitWidth is 10, the label sits 70 px from the
                // start edge, or 75 with the half-slot shift.
                int countOfbase = GetCountOfbaseUnit(baseUnit, scale, minScale, axis.Chart.IsDate1904);
                float segmentForScale = (float)(unitWidth * countOfbase);

                // tempY is the pixel length from this scale to the next major scale, computed by
                // GetNextScale with the major unit.
                tempY = (float)(unitWidth * GetCountOfbaseUnit(baseUnit,
                                                               GetNextScale(axis.BaseUnitScale,
                                                                            axis.MajorUnitScale,
                                                                            (int)axis.MajorUnit,
                                                                            scale,
                                                                            axis.Chart.IsDate1904), scale, axis.Chart.IsDate1904));

                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    segmentForScale += (float)(unitWidth / 2);
                }
                // cachedValue is advanced before the major-tick check, so iteration i draws a tick
                // at the end of the span that starts at scale i. The start edge itself is handled
                // in the i == 0 branch.
                if (axis.IsPlotOrderReversed == true)
                {
                    cachedValue += tempY;
                    y = plotAreaRect.Y + segmentForScale;
                }
                else
                {
                    cachedValue -= tempY;
                    y = plotAreaRect.Y + plotAreaRect.Height - segmentForScale;
                }
                // The label is shifted up by half its height so it is centred on its position.
                y -= axis.TickMarkLabelHeight / 2f;

                if (axis.TickMarkLabelPosition != TickMarkLabelPositionTypeChart.None && i % axis.TickLabelSpacing == 0)
                {
                    string labelText = "";
                    Color fontColor = tickLabels.FontColor;

                    // With custom linked labels, the axis format is the default. The first
                    // category label whose integer value equals this scale replaces it with its
                    // own source format and culture.
                    if (isLinked && isCustom)
                    {

                        labelText = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabels.Format, fontColor);
                        foreach (CategoryLabelRender2003 categoryLabel in labelsList)
                        {
                            int value;
                            if (Chart2DHelperChart2003.ConvertObjectToInt(categoryLabel.LabelValue, chart.IsDate1904, out value) &&
                                (value == Convert.ToInt32(axis.Scales[i])))
                            {
                                string sourceValue = categoryLabel.SourceFormat;
                                bool isValueCulture = categoryLabel.IsCulture;

                                labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[i], sourceValue, isValueCulture, chart.IsDate1904);
                                fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], sourceValue, fontColor);
                                break;
                            }
                        }
                    }
                    else
                    {
                        labelText = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabels.Format, fontColor);
                    }

                    // Labels are stored by scale index, so indices skipped by TickLabelSpacing
                    // keep their initial value.
                    axis.AxisLabels[i] = labelText;
                    RectangleF textRect = new RectangleF(x0, y, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                    RenderLabel(g, Rectangle.Round(textRect), labelText, tickLabels.Rotation, tickLabels.Font, fontColor, hAlign, TextAlignmentTypeChart.Center);
                }

                // The first iteration also draws a major tick at the start edge, with no range
                // check.
                if (i == 0)
                {
                    float tickValueX;
                    if (axis.IsPlotOrderReversed == true)
                        tickValueX = plotAreaRect.Y;
                    else
                        tickValueX = plotAreaRect.Bottom;
                    RenderValueAxisMajorTicks(g, axis, reversed, left, tickValueX);
                }

                //Render Majorticks
                if (i % axis.TickMarkSpacing == 0)
                {
                    // A major tick is drawn when its position is within half a label height of the
                    // plot's vertical span.
                    if (cachedValue + tickMarkParam >= plotAreaRect.Y && cachedValue - tickMarkParam <= (plotAreaRect.Y + plotAreaRect.Height))
                        RenderValueAxisMajorTicks(g, axis, reversed, left, cachedValue);
                }
                #endregion
            }

            // Minor ticks are stepped from minScale one minor unit at a time, and nextMajorTick
            // tracks the next major position so minor ticks are not drawn over major ones.
            int thisMajorTick = minScale;
            int nextMajorTick = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, minScale, axis.Chart.IsDate1904);
            if (axis.IsPlotOrderReversed == true)
            {
                cachedValue = plotAreaRect.Y;
            }
            else
            {
                cachedValue = plotAreaRect.Y + plotAreaRect.Height;
            }
            bool isDrawMajor;
            do
            {
                bool isJumpMajor = true;
                int minorTick;
                // The next minor position comes from GetNextScale with the minor unit and is
                // counted from the previous minor position.
                minorTick = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, thisMajorTick, axis.Chart.IsDate1904);
                // work out where thisMajorTick occurs...											
                // work out where nextMajorTick occurs....
                if (minorTick == nextMajorTick)
                {
                    // When a minor position coincides with a major one, no minor tick is drawn
                    // there and the tracked major position moves one major step on.
                    isJumpMajor = false;
                    nextMajorTick = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, nextMajorTick, axis.Chart.IsDate1904);

                }
                // If the minor step went past the tracked major position, it is moved on once
                // more.
                if (minorTick >= nextMajorTick)
                {
                    nextMajorTick = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, nextMajorTick, axis.Chart.IsDate1904);
                }

                // The pixel step is the number of base units between successive minor positions
                // times the slot height.
                int a = GetCountOfbaseUnit(baseUnit, minorTick, thisMajorTick, axis.Chart.IsDate1904);

                tempY = (float)(unitWidth * a);
                if (axis.IsPlotOrderReversed == true)
                    cachedValue += tempY;
                else
                    cachedValue -= tempY;


                // A minor tick is drawn only where it does not coincide with a major tick and lies
                // inside the plot.
                if (isJumpMajor)
                {
                    if (cachedValue >= plotAreaRect.Y && cachedValue <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, cachedValue, plotAreaRect);
                }

                thisMajorTick = minorTick;

                // The walk continues while the position stays inside the plot and stops at the
                // first position outside it.
                isDrawMajor = (cachedValue >= plotAreaRect.Y && cachedValue <= plotAreaRect.Y + plotAreaRect.Height);

            } while (isDrawMajor == true);
            #endregion
            #endregion
        }

        #endregion Methods
    }
}
