/*
 * Draws the axes of horizontal bar charts: value-axis tick labels spread along x, minor tick marks
 * for linear and logarithmic value axes, and category labels stacked along y with multi-level
 * parent labels and separator lines. RenderBarValueAxis and RenderBarCategoryAxis first pick a
 * label row or column from TickMarkLabelPosition, the reversed flag and the crossing coordinate
 * (top or left). They then walk axis.Scales to format and draw each label, recording the text in
 * axis.AxisLabels. Values map linearly from [min, max], in log space for logarithmic axes, onto
 * the plot width, while categories split the plot height into equal bands. The three minor-tick
 * methods each turn tick mark type, reversal and the other axis' IsCrossMaximum into
 * inside/outside flags by the same rule, and paint through axis.AxisLineInternal; nested
 * categories go to RenderBarParentCategoryLabel, which calls RenderBarChildrenSplitLine for each
 * label.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Charts;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.FormulaModel;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 2007/2010坐标轴表示.
    /// </summary>
    internal partial struct AxisHelperChart2007
    {
        /// <summary>
        /// 绘制条形图表数值坐标轴.
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="axis">数值坐标轴渲染类实例</param>
        /// <param name="reversed">反转</param>
        /// <param name="top">顶点坐标</param>
        /// <param name="plotAreaRect">图表绘制区域</param>
        /// <param name="firstSeries">第一个数据系列</param>
        internal static void RenderBarValueAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, Rectangle plotAreaRect, SeriesRender2007 firstSeries)
        {
            // An empty plot area draws nothing, not even the display unit label rendered at the
            // end.
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            ChartTypeChart chartType = firstSeries.ResembleType;

            ChartRender2007 chart = axis.Chart;
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            // Only the first point of the first series supplies the number format and culture flag
            // used for every linked-source label; with no point the format is empty and the
            // culture flag is true.
            ChartPointRender2007 chartPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            string sourceFormat = chartPoint != null ? chartPoint.YFormat : "";
            bool isCultureFormat = chartPoint != null ? chartPoint.YValueIsCulture : true;
            // Linked-source formatting needs that point, so it is used only when the tick labels
            // are linked and the point exists; otherwise labels go through FormatScale with the
            // axis' own format.
            bool isLinkedSource = false;
            if (tickLabels.LinkedSource && chartPoint != null)
            {
                isLinkedSource = true;
            }

            // The display unit frame is placed beside the label row computed next and is drawn by
            // du.Render after all labels.
            DisplayUnitRender2007 du = axis.DisplayUnitInternal;



            // y is the top of the label row; each branch also puts the display unit frame just
            // past that row, below it when labels sit under the axis and above it when they sit
            // over it. With position None, y stays 0 and the frame Y is left alone.
            float y = 0f;
            float tickSize = 2 * axis.MajorTickLength;//刻度寛度
            // Half the label width, used to centre each label box on its tick x.
            float labelOffset = axis.TickMarkLabelWidth / 2;//刻度标签寛度的一半
            if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
            {
                y = plotAreaRect.Bottom;
                y += tickSize;//图片是空白的，可能下边有border
                // With a plot bottom of 300 and a major tick length of 4, y becomes 308, and a
                // label height of 20 puts the frame top at 328.
                du.ChartFrameInternal.DefaultRect.Y = (int)(y + axis.TickMarkLabelHeight);
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
            {
                // High puts the row a full label height above the plot top, and the frame its own
                // height higher still.
                y = plotAreaRect.Y - axis.TickMarkLabelHeight;
                du.ChartFrameInternal.DefaultRect.Y = (int)y - du.ChartFrameInternal.Height;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextToAxis)
            {
                // reversed flips next-to-axis labels to the other side of the axis line at top.
                if (reversed)
                {
                    y = top - axis.TickMarkLabelHeight;
                    du.ChartFrameInternal.DefaultRect.Y = (int)y - du.ChartFrameInternal.Height;
                }
                else
                {
                    y = top;
                    y += tickSize;//图片是空白的，可能下边有border
                    du.ChartFrameInternal.DefaultRect.Y = (int)(y + axis.TickMarkLabelHeight);
                }
            }

            //从y的算法得知，刻度并不是紧靠的

            du.ChartFrameInternal.DefaultRect.X = (int)(plotAreaRect.Right - du.ChartFrameInternal.DefaultRect.Width);

            ArrayList scales = axis.Scales;

            // For a logarithmic axis, bounds and major unit are moved into log space so the pixel
            // mapping below stays linear; scale entries are in that space too, as labels turn them
            // back with GetPowerValue.
            double max = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double min = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            double unit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            // decuple, derived from the major unit, sets how many digits scale values are rounded
            // to before formatting; at 15 or more no rounding is done.
            int decuple = UtilDrawing.GetDecuple(unit);
            // The two branches differ only in loop direction and in measuring x from max instead
            // of min, so label logic changes must be made in both.
            if (axis.IsPlotOrderReversed == false)
            {
                // AxisLabels gets one slot per scale; slots of skipped scales keep what
                // InitAxisLabels put there.
                axis.InitAxisLabels(scales.Count);
                for (int i = 0; i < scales.Count; i++)
                {
                    double currentReversedLogValue = min + unit * (scales.Count - 1 - i);

                    double powerValue = Convert.ToDouble(scales[i]);

                    // A scale is labelled only if the absolute Reduce2Double result of it and a
                    // neighbour equals the major unit rounded to dec digits, compared with
                    // CalcMath.IsEqual. Indexes from 2 on use the previous scale, indexes 0 and 1
                    // the next one, and a lone scale is never checked.
                    if (i - 1 > 0)
                    {
                        int dec = UtilDrawing.GetDecuple(powerValue, (double)scales[i - 1]);
                        if (CalcMath.IsEqual(Math.Abs(UtilDrawing.Reduce2Double(powerValue, (double)scales[i - 1])),
                                             UtilDrawing.MathRound(unit, dec)) == false)
                            continue;
                    }
                    else if (i + 1 < scales.Count)
                    {
                        int dec = UtilDrawing.GetDecuple(powerValue, (double)scales[i + 1]);
                        double val = Math.Abs(UtilDrawing.Reduce2Double(powerValue, (double)scales[i + 1]));
                        double val2 =  UtilDrawing.MathRound(unit, dec);
                        if (CalcMath.IsEqual(val,val2) == false)
                            continue;
                    }

                    // Linear value-to-pixel map: with min 0, max 100, plot X 50 and width 400, a
                    // value of 25 lands at 50 + 0.25 * 400 = 150.
                    float x = (float)(plotAreaRect.X + (powerValue - min) / (max - min) * plotAreaRect.Width);

                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        // Rounding to the unit's precision keeps accumulated float error out of
                        // the formatted text.
                        if (decuple < 15)
                        {
                            powerValue = UtilDrawing.MathRound(powerValue, decuple);
                        }

                        double sValue;
                        // The label shows the real value, so log-space scales are raised back with
                        // GetPowerValue.
                        sValue = axis.IsLogarithmic ? axis.GetPowerValue(powerValue) : powerValue;//true value

                        // Percent axes keep the value unscaled and switch to a 0% format; this
                        // also overwrites sourceFormat for all later labels, and that format is
                        // read only on the linked-source path. Other linear values are multiplied
                        // by 10 to the display unit log, so with GetDisplayUnitLog returning 3,
                        // 2.5 becomes 2500; log axes skip this scaling.
                        if (axis.IsPercent)
                        {
                            sourceFormat = "0%";
                        }
                        else sValue = axis.IsLogarithmic ? sValue : sValue * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                        string sValueFormat = "";
                        Color fontColor = tickLabels.FontColor;

                        // Linked labels use the first point's format and culture; others use the
                        // axis' own format, and in both cases the font colour is derived from the
                        // value and the same format that produced the text.
                        if (isLinkedSource)
                        {
                            sValueFormat = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, sValue, sourceFormat, isCultureFormat, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2007.GetFontColor(sValue, sourceFormat, fontColor, axis);
                        }
                        else
                        {
                            sValueFormat = FormatScale(axis, sValue);//compute tick mark label
                            fontColor = DataLabelsHelperChart2007.GetFontColor(sValue, tickLabels.Format, fontColor, axis);
                        }


                        // The box spans the label width centred on x, and its height excludes the
                        // tick gap already added to y.
                        RectangleF rect = new RectangleF(x - labelOffset, y, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight - tickSize);

                        FillAxis(axis, sValueFormat, rect);

                        RenderLabel(g, Rectangle.Round(rect), sValueFormat, tickLabels.Rotation,
                              tickLabels.CellFont as TextOptions,
                              tickLabels.Font, fontColor, TextAlignmentTypeChart.Center,
                              TextAlignmentTypeChart.Center,chart.IsCallByPdf);
                        // Only labels that were actually drawn are recorded, at their scale's
                        // index.
                        axis.AxisLabels[i] = sValueFormat;
                    }
                }
            }
            else
            {
                axis.InitAxisLabels(scales.Count);
                // Reversed plot order walks from the last scale down; the neighbour check keeps
                // the same index rules as the forward loop.
                for (int i = scales.Count - 1; i >= 0; i--)
                {
                    double powerValue = Convert.ToDouble(scales[i]);

                    if (i - 1 > 0)
                    {
                        int dec = UtilDrawing.GetDecuple(powerValue, (double)scales[i - 1]);
                        if (CalcMath.IsEqual(Math.Abs(UtilDrawing.Reduce2Double(powerValue, (double)scales[i - 1])),
                                             UtilDrawing.MathRound(unit, dec)) == false)
                            continue;
                    }
                    else if (i + 1 < scales.Count)
                    {
                        int dec = UtilDrawing.GetDecuple(powerValue, (double)scales[i + 1]);
                        if (CalcMath.IsEqual(Math.Abs(UtilDrawing.Reduce2Double(powerValue, (double)scales[i + 1])),
                                             UtilDrawing.MathRound(unit, dec)) == false)
                            continue;
                    }

                    // Measured from max, so larger values sit further left: with min 0, max 100, X
                    // 50 and width 400, a value of 25 lands at 50 + 0.75 * 400 = 350.
                    float x = (float)(plotAreaRect.X + (max - powerValue) / (max - min) * plotAreaRect.Width);

                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        if (decuple < 15)
                        {
                            powerValue = UtilDrawing.MathRound(powerValue, decuple);
                        }

                        double sValue;
                        sValue = axis.IsLogarithmic ? axis.GetPowerValue(powerValue) : powerValue;//true value

                        if (axis.IsPercent)
                        {
                            sourceFormat = "0%";
                        }
                        else sValue = axis.IsLogarithmic ? sValue : sValue * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                        string sValueFormat = "";

                        Color fontColor = tickLabels.FontColor;

                        if (isLinkedSource)
                        {
                            sValueFormat = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, sValue, sourceFormat, isCultureFormat, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2007.GetFontColor(sValue, sourceFormat, fontColor, axis);
                        }
                        else
                        {
                            sValueFormat = FormatScale(axis, sValue);//compute tick mark label
                            fontColor = DataLabelsHelperChart2007.GetFontColor(sValue, tickLabels.Format, fontColor, axis);
                        }


                        RectangleF rect = new RectangleF(x - labelOffset, y, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight - tickSize);

                        FillAxis(axis, sValueFormat, rect);

                        RenderLabel(g, Rectangle.Round(rect), sValueFormat, tickLabels.Rotation,
                              tickLabels.CellFont as TextOptions,
                              tickLabels.Font, fontColor, TextAlignmentTypeChart.Center,
                              TextAlignmentTypeChart.Center,chart.IsCallByPdf);
                        axis.AxisLabels[i] = sValueFormat;
                    }
                }
            }
            // The display unit label is drawn last, at the frame position set before the loops.
            du.Render();
        }

        /// <summary>
        /// 绘制条形图数值坐标轴次要刻度线对象.
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="axis">数值坐标轴渲染类实例</param>
        /// <param name="reversed">是否反转</param>
        /// <param name="top">顶点位置</param>
        /// <param name="x0">左边位置</param>
        /// <param name="x1">右边位置</param>
        /// <param name="plotAreaRect">绘制区域</param>
        private static void RenderBarValueAxisMinorTicks(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, float x0, float x1, Rectangle plotAreaRect)
        {
            // Without minor tick marks nothing is drawn; all drawing goes through the axis line,
            // not through g.
            if (axis.MinorTickMark == TickMarkTypeChart.None) return;

            // The other axis matters because crossing at its maximum moves this axis to the
            // opposite edge, which turns the tick sides around.
            AxisRender2007 anotherAxis = GetOtherAxis(axis);

            bool isInside = false;
            bool isOutside = false;
            // Net rule: Inside ticks point inside when reversed equals the other axis'
            // IsCrossMaximum and outside otherwise, Outside ticks do the opposite, Cross draws
            // both, and any other mark type leaves both flags false.
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    if (reversed)
                    {
                        isInside = false;
                        isOutside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    if (reversed)
                    {
                        isOutside = false;
                        isInside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed == false)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = true;
                    isOutside = true;
                    break;
            }

            double max = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double min = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            double minorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MinorUnit) : axis.MinorUnit;
            // Pixel step between minor ticks: with min 0, max 100, minor unit 5 and an axis 400
            // pixels long, ticks fall every 20 pixels.
            float minorDist = (float)(minorUnit / (max - min) * (x1 - x0));

            float x;
            // Reversed plot order starts at the right end and steps leftwards, matching the
            // mirrored value mapping.
            if (axis.IsPlotOrderReversed)
            {
                x = x1;
                minorDist = -minorDist;
            }
            else
            {
                x = x0;
            }

            // The first tick is painted at the start edge before any check; the loop ends once the
            // next position falls outside [x0, x1].
            while (true)
            {
                if (isInside)
                {
                    // Inside ticks rise from the axis line toward smaller y, outside ticks drop
                    // toward larger y.
                    axis.AxisLineInternal.Paint(x, top, x, top - axis.MinorTickLength);
                }

                if (isOutside)
                {
                    axis.AxisLineInternal.Paint(x, top, x, top + axis.MinorTickLength);
                }

                x += minorDist;

                if (!(x0 <= x && x <= x1))
                    break;
            }
        }

        /// <summary>
        /// 绘制条形图数值坐标轴次要刻度线对象, 支持对数.
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="axis">数值坐标轴渲染类实例</param>
        /// <param name="reversed">是否反转</param>
        /// <param name="top">顶点位置</param>
        /// <param name="x0">左边位置</param>
        /// <param name="x1">右边位置</param>
        /// <param name="majorScaleValue">当前主刻度值</param>
        /// <param name="majorScaleValue0">前一个主刻度值</param>
        private static void RenderBarValueAxisMinorTicksForLog(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, float x0, float x1, double majorScaleValue, double majorScaleValue0)
        {
            // Without minor tick marks nothing is drawn.
            if (axis.MinorTickMark == TickMarkTypeChart.None) return;

            // Tick sides follow the same rule as in RenderBarValueAxisMinorTicks.
            AxisRender2007 anotherAxis = GetOtherAxis(axis);

            bool isInside = false;
            bool isOutside = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    if (reversed)
                    {
                        isInside = false;
                        isOutside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    if (reversed)
                    {
                        isOutside = false;
                        isInside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed == false)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = true;
                    isOutside = true;
                    break;
            }

            // Both majors are turned back into real values; minor ticks go at whole multiples of
            // the current major divided by the log base, strictly between the previous and the
            // current major.
            double majorScaleValue01 = axis.GetPowerValue(majorScaleValue0);
            double majorScaleValue1 = axis.GetPowerValue(majorScaleValue);
            // With log base 10, previous major 10 and current major 100, minorUnit is 10 and ss is
            // 10; j runs 20 to 90, because 10 fails j > 14 and 100 fails j < 95, leaving eight
            // candidates.
            double minorUnit = majorScaleValue1 / axis.LogBase;
            // ss is the integer ratio of the two majors, used below to thin the ticks when the
            // majors are close.
            int ss = (int)(majorScaleValue1 / majorScaleValue01);
            double j = minorUnit; int counter = 0;
            if (axis.IsPlotOrderReversed == false)
            {
                // With log base 2 and majors 4 and 8, minorUnit is 4 and no candidate passes: 4 is
                // too close to the previous major and 8 reaches the current one.
                while (j < majorScaleValue1 - minorUnit * 0.5)
                {
                    // The 0.4 and 0.5 unit margins keep candidates away from the previous and
                    // current majors, where major ticks are already drawn.
                    if (j > majorScaleValue01 + minorUnit * 0.4)
                    {
                        // k is the pixel offset of j from the left end: its log value's position
                        // within LogMinValue..LogMaxValue, scaled to the axis length x1 - x0.
                        double k = ((axis.GetLogValue(j) - axis.LogMinValue) * (x1 - x0)) / (axis.LogMaxValue - axis.LogMinValue);
                        float minorTick = (float)(x0 + k);
                        counter++;
                        // When the majors differ by a factor below 9, only every third candidate
                        // is drawn, counting from the first one that passes the margin check.
                        if (ss < 9)
                        {
                            if (counter % 3 == 0)
                            {
                                if (isInside)
                                {
                                    axis.AxisLineInternal.Paint(minorTick, top, minorTick, top - axis.MinorTickLength);
                                }
                                if (isOutside)
                                {
                                    axis.AxisLineInternal.Paint(minorTick, top, minorTick, top + axis.MinorTickLength);
                                }
                            }
                        }
                        else
                        {
                            if (isInside)
                            {
                                axis.AxisLineInternal.Paint(minorTick, top, minorTick, top - axis.MinorTickLength);
                            }

                            if (isOutside)
                            {
                                axis.AxisLineInternal.Paint(minorTick, top, minorTick, top + axis.MinorTickLength);
                            }
                        }
                    }
                    j += minorUnit;
                }
            }
            else
            {
                // The reversed branch mirrors positions from x1 and draws every candidate, without
                // the every-third thinning by ss.
                while (j < majorScaleValue1 - minorUnit * 0.5)
                {
                    if (j > majorScaleValue01 + minorUnit * 0.4)
                    {
                        double k = ((axis.GetLogValue(j) - axis.LogMinValue) * (x1 - x0)) / (axis.LogMaxValue - axis.LogMinValue);
                        float minorTick = (float)(x1 - k);
                        if (isInside)
                        {
                            axis.AxisLineInternal.Paint(minorTick, top, minorTick, top - axis.MinorTickLength);
                        }

                        if (isOutside)
                        {
                            axis.AxisLineInternal.Paint(minorTick, top, minorTick, top + axis.MinorTickLength);
                        }
                    }

                    j += minorUnit;
                }
            }
        }


        /// <summary>
        /// 绘制柱状图分类标题坐标轴对象
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="axis">分类坐标轴渲染类实例</param>
        /// <param name="reversed">是否反转</param>
        /// <param name="left">起点</param>
        /// <param name="plotAreaRect">绘图区</param>
        /// <param name="maxPointsCount">数据范围最大长度</param>
        internal static void RenderBarCategoryAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float left,
                                                Rectangle plotAreaRect, int maxPointsCount)
        {
            // Time-scale category axes are drawn by RenderBarTimeCategoryAxis instead, and nothing
            // below runs for them.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderBarTimeCategoryAxis(g, axis, reversed, left, plotAreaRect);
                return;
            }
            ChartRender2007 chart = axis.Chart;

            float x = 0;
            float x1 = 0;
            // Also reused below as the gap between multi-level parent label columns.
            float wholeOffset = axis.MajorTickLength + axis.MinorTickLength +
                                axis.TickLabelsInternal.OffsetPixel;//刻度值和坐标轴轴线之间的距离 ,末尾offset 为用户自定义offset
            // Used to centre each label box vertically on its position.
            float wholeOffsetHalf = axis.TickMarkLabelHeight / 2;//刻度寛度的一半
            // Right alignment is the default for labels left of the axis line; branches that place
            // labels on the right switch to Left.
            TextAlignmentTypeChart textAlignment = TextAlignmentTypeChart.Right;

            // edgeAdjust comes from the first series' type; when it is false, Low labels keep x at
            // 0 with left alignment and their boxes are later fixed to 22 pixels wide.
            bool edgeAdjust = Chart2DHelperChart2007.GetCategoryAdjustFlag(
                                                chart.NSeriesInternal[0].Type, chart);
            // x is the left edge of each label box; x1 is the anchor for labels at other angles,
            // the edge of the label column nearest the axis.
            if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
            {
                if (edgeAdjust)
                {
                    // If the label column would start left of the canvas, it is nudged 2 pixels
                    // right.
                    x = (plotAreaRect.X - axis.TickMarkLabelWidthOfFirstRow - wholeOffset);
                    if (x < 0)
                        x += 2f;
                    x1 = (plotAreaRect.X - wholeOffset);
                }
                else
                {
                    textAlignment = TextAlignmentTypeChart.Left;
                }
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
            {
                x = plotAreaRect.Right + wholeOffset;
                x1 = plotAreaRect.Right + wholeOffset;
                textAlignment = TextAlignmentTypeChart.Left;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextToAxis)
            {
                // reversed puts next-to-axis labels to the right of the axis line at left.
                if (reversed)
                {
                    x = left + wholeOffset;
                    x1 = left + wholeOffset;
                    textAlignment = TextAlignmentTypeChart.Left;
                }
                else
                {
                    x = left - wholeOffset - axis.TickMarkLabelWidthOfFirstRow;
                    x1 = left - wholeOffset;
                }
            }

            // Number of bands the plot height is split into: with labels between tick marks, or a
            // data table shown, each point gets a band; otherwise points sit on the ticks, giving
            // one interval fewer but at least 1.
            int maxPtSize = 0;
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                maxPtSize = maxPointsCount;
            }
            else
            {
                maxPtSize = maxPointsCount - 1;
                if (maxPtSize == 0)
                {
                    maxPtSize = 1;
                }
            }

            // With a height of 300 and 4 points, gap is 75 between categories and 100 on ticks; a
            // single point on ticks gets the whole height.
            double gap = plotAreaRect.Height / (double)maxPtSize;

            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ArrayList categoryLabelList;
            ArrayList[] categories;
            // The primary X axis reads the first category set; any other axis reads the second
            // set.
            if (axis.AxisType == AxisTypeChart.X)
            {
                categoryLabelList = chart.NSeriesInternal.CategoryLabelsInternal;
                categories = chart.NSeriesInternal.Categories;
            }
            else
            {
                categoryLabelList = chart.NSeriesInternal.Category2LabelsInternal;
                categories = chart.NSeriesInternal.Categories2;
            }

            // Linked formatting needs category labels to take formats from, so it is off when the
            // list is empty.
            bool isLinkedSource = false;
            if (tickLabels.LinkedSource && categoryLabelList.Count > 0)
            {
                isLinkedSource = true;
            }


            //刻度
            axis.InitAxisLabels(maxPointsCount);
            // One pass per point; a label is drawn only for points that pass the spacing and
            // scale-count check below.
            for (int i = 0; i < maxPointsCount; i++)
            {
                float y;
                float ticky;
                float yy;

                double unit = (i + 1) * gap;//加1的原因，一个小矩形内的中心点坐标

                if (axis.AxisBetweenCategories || axis.Chart.IsDataTableShown)
                {
                    unit += gap / 2;//加上刻度和分类轴坐标中间的一半的空隙
                }

                // ticky and yy are the label centre: bottom-up they equal Y + Height - i * gap on
                // ticks, or half a gap higher between categories, so with Y 0, height 300 and gap
                // 75 between categories point 0 is centred at 262.5. Reversed order counts from
                // the top.
                if (axis.IsPlotOrderReversed)
                {
                    y = (float)(plotAreaRect.Y + (i + 1) * gap);
                    ticky = (float)(plotAreaRect.Y + unit - gap);
                    yy = (float)(plotAreaRect.Y + unit - gap);
                }
                else
                {
                    y = (float)(plotAreaRect.Y + plotAreaRect.Height - (i + 1) * gap);
                    ticky = (float)(plotAreaRect.Y + plotAreaRect.Height - unit + gap);
                    yy = (float)(plotAreaRect.Y + plotAreaRect.Height - unit + gap);
                }

                // Each label starts from the shared alignment and may be switched to centre on its
                // own.
                TextAlignmentTypeChart txtAlignment = textAlignment;

                // TickLabelSpacing thins labels, e.g. spacing 3 labels only points 0, 3, 6 and so
                // on, and points beyond Scales.Count get no label.
                if (axis.TickMarkLabelPosition != TickLabelPositionChart.None
                    && i % axis.TickLabelSpacing == 0 && i < axis.Scales.Count)
                {
                    string cate = "";
                    Color fontColor = tickLabels.FontColor;


                    if (isLinkedSource == false)
                    {
                        // Unlinked labels use the axis' own format for text and colour.
                        cate = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], tickLabels.Format, fontColor, axis);
                    }
                    else
                    {
                        // Linked labels take format and culture flag from the matching category
                        // label, falling back to an empty format and false when there are fewer
                        // labels than points.
                        string strFormat = "";
                        bool isCulture = false;
                        strFormat = i < categoryLabelList.Count ?
                                    ((CategoryLabelRender2007)categoryLabelList[i]).SourceFormat : "";
                        isCulture = i < categoryLabelList.Count ?
                            ((CategoryLabelRender2007)categoryLabelList[i]).IsCulture : false;
                        cate = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, axis.Scales[i], strFormat, isCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], strFormat, fontColor, axis);
                    }

                    axis.AxisLabels[i] = cate;


                    // Per-label sizes are used when ScaleSizes exists, else the common label size.
                    SizeF size = (axis.ScaleSizes == null) ? new SizeF(axis.TickMarkLabelWidth, axis.TickMarkLabelHeight) :
                                            new SizeF((float)axis.ScaleSizes[i].Width, (float)axis.ScaleSizes[i].Height);

                    // Vertical extent of the label: its height when horizontal, its width when
                    // turned by 90 degrees, and 0 for other angles so they never trigger centring.
                    float labelHeight = 0;
                    if (axis.TickLabelsInternal.Rotation == 0)
                        labelHeight = size.Height;
                    else if (Math.Abs(axis.TickLabelsInternal.Rotation) == 90)
                        labelHeight = size.Width;

                    bool forceCenter = false;
                    // A label taller than 1.5 font heights that would be right-aligned is centred
                    // instead, and forceCenter later shifts its box.
                    if (labelHeight > axis.TickLabelsInternal.Font.Height * 1.5f)
                    {
                        if (txtAlignment == TextAlignmentTypeChart.Right)
                        {
                            txtAlignment = TextAlignmentTypeChart.Center;
                            forceCenter = true;
                        }
                    }


                    // The box is vertically centred on yy using half the label height.
                    RectangleF rect = new RectangleF(x, yy - wholeOffsetHalf,
                                                     axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);

                    // Without edge adjustment the box keeps the x chosen above but is fixed at 22
                    // pixels wide.
                    if (edgeAdjust == false)
                    {
                        rect.Width = 22;
                    }

                    {
                        // Text with right-to-left or Arabic runs is drawn as rich text when
                        // horizontal or turned by exactly 90 degrees; at other angles it goes to
                        // RenderAxisLabelByRotation.
                        bool isRightToLeft = UtilDrawing.IsRTL(cate);
                        ArrayList richCharactersSplitterList = UtilDrawing.GetArabicDataFormatRunList(cate, tickLabels.TextDirection, tickLabels.CellFont, false);
                        if (richCharactersSplitterList.Count > 0 && (Math.Abs(tickLabels.Rotation) == 90 || tickLabels.Rotation == 0))
                        {
                            //绘制阿拉伯语
                            GraphicsState state = g.Save();

                            // For rotated text the box is swapped to height by width around the
                            // origin, and the graphics are moved to the box centre and turned by
                            // the negative rotation; the state saved above is restored after
                            // rendering.
                            RectangleF textTrackRect = rect;
                            if (tickLabels.Rotation != 0)
                            {
                                float centerX = textTrackRect.X + textTrackRect.Width / 2.0f;
                                float centerY = textTrackRect.Y + textTrackRect.Height / 2.0f;
                                textTrackRect = new RectangleF(-textTrackRect.Height / 2.0f, -textTrackRect.Width / 2.0f, textTrackRect.Height, textTrackRect.Width);


                                g.TranslateTransform(centerX, centerY);
                                g.RotateTransform(-tickLabels.Rotation);
                            }

                            // Rich-text labels are always centred both ways, whatever txtAlignment
                            // holds.
                            TextAlignmentTypeChart horizontaltAlignment = TextAlignmentTypeChart.Center;
                            TextAlignmentTypeChart verticalAlignment = TextAlignmentTypeChart.Center;



                            RichCharactersCollection richCharacters = new RichCharactersCollection();
                            UtilDrawing.ToArabicRichText(richCharactersSplitterList, richCharacters, tickLabels.Font, fontColor, new FontEffectChart());
                            RichAlignmentChart richAlignment = new RichAlignmentChart();
                            richAlignment.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(horizontaltAlignment);
                            richAlignment.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(verticalAlignment);
                            RichTextChart richText = new RichTextChart(textTrackRect,
                                                                       richAlignment, richCharacters,
                                                                       tickLabels.Font,
                                                                       isRightToLeft, true);

                            richText.TextOpt = tickLabels.CellFont as TextOptions;
                            // Warnings raised while rendering the rich text go to the chart's
                            // image-options callback.
                            richText.warningCallback = chart.ImageOptions.WarningCallback;

                            richText.Render(g, chart.IsCallByPdf);
                            g.Restore(state);
                        }
                        else
                        {
                            // Plain text at 0 or 90 degrees either way is drawn in the box; other
                            // angles are drawn around the anchor (x1, ticky).
                            if (Math.Abs(tickLabels.Rotation) == 90 || tickLabels.Rotation == 0 || tickLabels.Rotation == -90)
                            {
                                // Truncation applies only to horizontal, non-vertical, non-stacked
                                // text on a left-positioned axis of a non-pivot chart with the
                                // X-edge flag set, and then either with edge adjustment off, or
                                // with a cross type other than Auto on a plain or stacked bar
                                // chart.
                                if (axis.Chart.SourceChart.PlotArea.IsXEdge && (axis.OriginalCrossType != CrossTypeChart.Auto || !edgeAdjust)
                                    && tickLabels.Rotation == 0 && !tickLabels.IsEaVertText && !tickLabels.IsStackedText
                                    && axis.AxisPositionType == AxisPositionTypeChart.Left && (axis.Chart.Type == ChartTypeChart.BarStacked || axis.Chart.Type == ChartTypeChart.Bar || !edgeAdjust)
                                    && axis.Chart.SourceChart.IsPivotChart == false)
                                {
                                    SizeF cateSize = g.MeasureString(cate, tickLabels.Font);
                                    float width = cateSize.Width;
                                    bool needAdd = false;
                                    // Labels are shortened only when they overflow the box and two
                                    // lines of text would not fit one band.
                                    if (width > rect.Width && cateSize.Height * 2 > gap)//当列太多时，会导致计算错误问题33505
                                    {
                                        // The box first grows leftwards by the overflow but never
                                        // past x 0, keeping its right edge: x 10, width 60 and
                                        // text width 100 give delta 10, so x 0 and width 70.
                                        float delta = Math.Min(rect.X, width - rect.Width);
                                        rect.X -= delta;
                                        rect.Width += delta;
                                        // Characters are then dropped from the end until the text
                                        // plus an ellipsis measures within the width plus half a
                                        // pixel, or one character is left; the ellipsis is added
                                        // only if something was cut.
                                        while (width > rect.Width + 0.5 && cate.Length > 1)
                                        {
                                            cate = cate.Substring(0, cate.Length - 1);
                                            width = g.MeasureString(cate + "...", tickLabels.Font).Width;
                                            needAdd = true;
                                        }
                                        if (needAdd)
                                        {
                                            cate = cate + "...";
                                        }
                                    }
                                }

                                // For centred tall labels the text is measured within the box and
                                // the box moved right by half the spare width, e.g. an 80-pixel
                                // box with 50 pixels of text moves 15.
                                if (forceCenter)
                                {
                                    System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                                    format.Alignment = TextHelperChart2007.GetStringAlignment(txtAlignment);
                                    format.LineAlignment = TextHelperChart2007.GetStringAlignment(TextAlignmentTypeChart.Center);
                                    format.FormatFlags = format.FormatFlags | System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                                    SizeF stringSize =
                                        g.MeasureString(cate, tickLabels.Font, new SizeF(rect.Width, rect.Height), format);
                                    format.Dispose();
                                    float moveX = rect.Width - stringSize.Width;
                                    rect.X += moveX / 2;
                                }

                                // FillAxis gets the final text and box, after truncation and
                                // centring.
                                FillAxis(axis, cate, rect);

                                {
                                    RenderLabel(g, Rectangle.Round(rect), cate,
                                              tickLabels.Rotation,
                                              tickLabels.CellFont as TextOptions,
                                              tickLabels.Font, fontColor, txtAlignment,
                                              TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                                }
                            }
                            else
                            {
                                // The overload taking tickLabels is used when the text has
                                // right-to-left runs.
                                if (richCharactersSplitterList.Count == 0)
                                {
                                    RenderAxisLabelByRotation(g, axis.Chart, cate, new PointF(x1, ticky),
                                        new SizeF(axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow)
                                        , tickLabels.Rotation, tickLabels.Font, fontColor, axis.AxisPositionType);
                                }
                                else
                                {
                                    RenderAxisLabelByRotation(g, axis.Chart, cate, new PointF(x1, ticky),
                                        new SizeF(axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow)
                                        , tickLabels.Rotation, tickLabels.Font, fontColor, axis.AxisPositionType, tickLabels);
                                }
                            }
                        }
                    }
                }
            }

            // Parent category levels are drawn only when multi-level categories exist, category
            // labels exist and labels are shown.
            if (categories != null && categories.Length > 0 && categoryLabelList.Count > 0 &&
                axis.TickMarkLabelPosition != TickLabelPositionChart.None)
            {
                // Leaves one wholeOffset per level plus one: with wholeOffset 8 and two levels, 24
                // pixels.
                float wholeOffset2 = wholeOffset * (categories.Length + 1);
                bool addupLength = false;
                float rightX = plotAreaRect.X;
                // addupLength makes RenderBarParentCategoryLabel place each further level to the
                // right of the previous one when true and to the left when false; rightX is where
                // its separator lines start.
                if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
                {
                    x = plotAreaRect.X - axis.TickMarkLabelWidth - wholeOffset2;
                    addupLength = true;
                    rightX = plotAreaRect.X;
                }
                else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
                {
                    x = plotAreaRect.Right + wholeOffset2 + axis.TickMarkLabelWidth;
                    addupLength = false;
                    rightX = plotAreaRect.Right;
                }
                else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextToAxis)
                {
                    if (reversed)
                    {
                        x = left + wholeOffset2 + axis.TickMarkLabelWidth;
                        addupLength = false;
                    }
                    else
                    {
                        x = left - wholeOffset2 - axis.TickMarkLabelWidth;
                        addupLength = true;
                    }
                    rightX = left;
                }
                // Parent labels are laid out from the bottom edge upward, or from the top down
                // when plot order is reversed, matching the order of the leaf bands.
                float y1;
                if (axis.IsPlotOrderReversed == false)
                {
                    y1 = plotAreaRect.Bottom;
                }
                else
                {
                    y1 = plotAreaRect.Y;
                }
                RenderBarParentCategoryLabel(g, categories, addupLength, axis,
                    tickLabels, gap, plotAreaRect, wholeOffset, rightX,
                    x, y1);//该方法会处理主/次刻度值与平行线
            }
        }

        /// <summary>
        /// 绘制父刻度值，区分主/次刻度值，绘制平行线
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="categories">刻度值的集合</param>
        /// <param name="isPlus">正负</param>
        /// <param name="axis">分类坐标轴渲染类实例</param>
        /// <param name="tickLabels">刻度显示渲染实例</param>
        /// <param name="unitWidth">每单位的寛度</param>
        /// <param name="plotAreaRect">绘图区</param>
        /// <param name="xLabelOffset">刻度间的offset</param>
        /// <param name="categoryX">起点横坐标</param>
        /// <param name="labelX">标签起点横坐标</param>
        ///  <param name="labelY">标签起点纵坐标</param>
        private static void RenderBarParentCategoryLabel(
            AbstractGraphics g, ArrayList[] categories, bool isPlus, AxisRender2007 axis,
            TickLabelsRender2007 tickLabels, double unitWidth, Rectangle plotAreaRect,
            float xLabelOffset, float categoryX, float labelX, float labelY)
        {
            ChartRender2007 chart = axis.Chart;
            float orginY = labelY;
            // zi is the space between the plot's left edge and the first label column, shared
            // among levels with a 5 percent margin; it is used only when the plot width is
            // negative.
            float zi = (plotAreaRect.X - labelX) ;
            if (categories.Length != 0)
            {
                zi = zi / (float)categories.Length;//多个父类分配剩余宽度
                float fe = 0.95f;
                zi = zi * fe;//留缝隙
            }
            // Outer loop over levels, inner loop over the labels of one level; labelY walks
            // through the groups and is reset for each level.
            for (int i = 0; i < categories.Length; i++)
            {
                Size categorySize = new Size(0, 0);
                IList categoryLabelList = categories[i];
                for (int j = 0; j < categoryLabelList.Count; j++)
                {
                    CategoryLabelRender2007 categoryLabel =
                        (CategoryLabelRender2007)categoryLabelList[j];

                    // A group spans as many bands as it has children: 3 children with a unit width
                    // of 40 cover 120 pixels.
                    int childLength = GetCategoryChildrenCount(categoryLabel);

                    float currentW = Convert.ToSingle(childLength * unitWidth);

                    // Each parent label is formatted with its own source format and culture flag.
                    string labelValueStr = DataLabelsHelperChart2007.FormatScale(
                        chart.FormatRelInfo, categoryLabel.LabelValue,
                        categoryLabel.SourceFormat,categoryLabel.IsCulture, chart.IsDate1904);

                    // Size of the text turned by 90 degrees, fitted within the group's extent.
                    categorySize = TextHelperChart2007.GetTextBorderSize(
                        chart.Graphics, labelValueStr,
                       90, tickLabels.Font, new SizeF(plotAreaRect.Size.Width, currentW),
                        TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center,
                        tickLabels.VertType, chart.IsCallByPdf);

                    // With isPlus the label starts at labelX and extends right; otherwise it ends
                    // at labelX.
                    float txWX = isPlus ? labelX : labelX - categorySize.Width;//好像分类不需要这些设计

                    float labelYT;

                    // Centres the label on its group: labelY 400, group extent 120 and text height
                    // 20 give a top of 400 - 60 - 10 = 330.
                    if (axis.IsPlotOrderReversed == false)
                    {
                        labelYT = labelY - currentW / 2 - categorySize.Height / 2;
                    }
                    else
                        labelYT = labelY + currentW / 2 - categorySize.Height / 2;

                    TextAlignmentTypeChart textAlign = TextAlignmentTypeChart.Top;
                    //因为文本比较长，但是显示绘制区域不够导致，此时不居中显示文本，靠右对齐
                    RectangleF rect = new RectangleF(txWX, labelYT, categorySize.Width, categorySize.Height);

                    // A negative plot width switches to the shared width zi with right alignment.
                    if (plotAreaRect.Width < 0)
                    {
                        textAlign = TextAlignmentTypeChart.Right;
                        rect = new RectangleF(txWX, labelYT, zi, categorySize.Height);
                    }

                    RenderLabel(g, Rectangle.Round(rect), labelValueStr, 90, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                        tickLabels.FontColor, TextAlignmentTypeChart.Center, textAlign, chart.IsCallByPdf);

                    // painting scaleline
                    axis.AxisLineInternal.Paint(categoryX, labelY, labelX, labelY);

                    // children splitlines
                    if (axis.MajorTickMark != TickMarkTypeChart.None)
                    {
                        // Child separators run from categoryX past this level's label column by
                        // its width and the offset, on the side isPlus selects.
                        float xrr = isPlus ? labelX + (xLabelOffset + categorySize.Width) : labelX - (xLabelOffset + categorySize.Width);//2007全都是0画偶成问题

                        RenderBarChildrenSplitLine(g, categoryLabel.Children,
                            categoryX, xrr,labelY, axis, unitWidth);
                    }

                    // Move to the far edge of the group, upward for bottom-up order.
                    if (axis.IsPlotOrderReversed == false)
                    {
                        labelY -= currentW;
                    }
                    else
                        labelY += currentW;
                }

                // painting scalelabel
                axis.AxisLineInternal.Paint(categoryX, labelY, labelX, labelY);

                // The next level starts at the first group again and moves sideways by the last
                // measured label width of this level plus the offset, or by zi plus the offset
                // when the plot width is negative; an empty level leaves categorySize at zero, so
                // only the offset is added.
                labelY = orginY;
                if (plotAreaRect.Width < 0)//2007使用1级分类好像有问题，先对画图的修改
                    labelX = isPlus ? labelX + zi + xLabelOffset : labelX - zi - xLabelOffset;
                else labelX = isPlus ? labelX + categorySize.Width + xLabelOffset : labelX - categorySize.Width - xLabelOffset;//多个父类绘制
            }
        }

        /// <summary>
        /// 渲染对应父标签的中子刻度线.
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="categoryLabelList">分类坐标轴标题渲染集合</param>
        /// <param name="startX">起始横坐标</param>
        /// <param name="endX">终止横坐标</param>
        /// <param name="startY">起始纵坐标</param>
        /// <param name="axis">分类坐标轴渲染类实例</param>
        /// <param name="unitWidth">每单位的寛度</param>
        private static void RenderBarChildrenSplitLine(AbstractGraphics g,
                                        List<CategoryLabelRender> categoryLabelList, float startX, float endX,
                                        float startY, AxisRender2007 axis, double unitWidth)
        {
            // Each child adds its band count times unitWidth to y before its line is painted, so
            // lines mark the far edge of every child: from 400 with counts 1 and 2 and unit 40,
            // lines fall at 360 and 280.
            float y = startY;
            for (int i = 0; i < categoryLabelList.Count; i++)
            {
                // The list holds CategoryLabelRender items; the cast goes through object to reach
                // CategoryLabelRender2007.
                CategoryLabelRender2007 labelValue = (CategoryLabelRender2007)(object)categoryLabelList[i];

                int count = GetCategoryChildrenCount(labelValue);
                float w = (float)(count * unitWidth);

                if (axis.IsPlotOrderReversed == false)
                {
                    y -= w;
                }
                else
                    y += w;

                axis.AxisLineInternal.Paint(startX, y, endX, y);
            }
        }

        /// <summary>
        /// 渲染Bar图分类标题坐标轴次要刻度.
        /// </summary>
        /// <param name="g">绘制图形实例.</param>
        /// <param name="axis">分类坐标轴渲染类实例</param>
        /// <param name="reversed">是否反转</param>
        /// <param name="left">起始横坐标</param>
        /// <param name="y">纵坐标</param>
        /// <param name="plotAreaRect">绘制区域</param>
        private static void RenderBarCategoryAxisMinorTicks(
            AbstractGraphics g, AxisRender2007 axis, bool reversed, float left, float y, Rectangle plotAreaRect)
        {
            AxisRender2007 anotherAxis = GetOtherAxis(axis);

            bool isInside = false;
            bool isOutside = false;
            // Same side rule as the value-axis minor ticks; there is no early return, so None
            // leaves both flags false and nothing is drawn.
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    if (reversed)
                    {
                        isInside = false;
                        isOutside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    if (reversed)
                    {
                        isOutside = false;
                        isInside = true;
                    }

                    if (anotherAxis.IsCrossMaximum)
                    {
                        if (reversed == false)
                        {
                            isInside = true;
                            isOutside = false;
                        }
                        else
                        {
                            isInside = false;
                            isOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = true;
                    isOutside = true;
                    break;
            }

            // A single horizontal tick at y: inside extends rightwards from left, outside extends
            // leftwards from it.
            if (isInside)
            {
                axis.AxisLineInternal.Paint(left, y, left + axis.MinorTickLength, y);
            }

            if (isOutside)
            {
                axis.AxisLineInternal.Paint(left - axis.MinorTickLength, y, left, y);
            }
        }
    }
}
