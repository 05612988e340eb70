/*
 * Lays out and paints bubble-chart series and sizes the axes around them. Render maps each point's
 * X and Y values to pixels in the plot rectangle, records X and Y error-bar anchors and lengths,
 * and draws the bubble through DrawBubble. The bubble radius is scaled against the largest bubble
 * size that GetMaxBubbleSize finds across all bubble series, and against a base radius from
 * GetDefaultRadius. Render returns one entry per labelled point for later data-label placement.
 * AdjustScales works on the primary axes: it widens automatic bounds so bubbles of that base
 * radius fit, may double the major unit, and rebuilds the axis Scales list, using GetMaxXYValue
 * for the data extremes and GetDirection to choose how ticks are regenerated.
 */
using Aspose.Cells.DataStructures;
using System;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 气泡图的帮助类。
    /// </summary>
    internal struct BubbleHelperChart2007
    {
        /// <summary>
        /// 气泡图绘图
        /// </summary>
        /// <param name="g"></param>
        /// <param name="aSeries"></param>
        /// <param name="rect"></param>
        /// <param name="categoryAxisY">分类轴交点纵坐标</param>
        /// <param name="categoryAxisCrossAt">分类轴交点值</param>
        /// <param name="maxPointsCount"></param>
        /// <param name="onlySetErrorBar">为true时只设置误差线的位置</param>
        /// <returns></returns>
        internal static ArrayList Render(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount, bool onlySetErrorBar)
        {
            // Saving the graphics state lets the final Restore undo both the anti-aliasing switch
            // and the clip set below, so later drawing on g is unaffected.
            GraphicsState saveState = g.Save();
            RectangleF clip = g.ClipBounds;
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            // Clipping to the plot rectangle trims bubbles whose circles extend past the plot
            // edges.
            g.SetClip(rect);

            ChartRender2007 chart = aSeries.Chart;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            AxisRender2007 categoryAxis, valueAxis;
            // Secondary-axis series measure against the second category and value axes; any value
            // other than PrimaryAxis takes that branch.
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            int seriesCount = nSeries.Count;

            // For logarithmic axes the bounds and the crossing value are passed through
            // GetLogValue, so the pixel formulas below use the converted bounds rather than the
            // raw ones.
            double minYValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double maxYValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;

            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            double minXValue = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            double maxXValue = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
            double majorUnit = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;

            // Each entry added below is an object array {series index, point index, pixel center,
            // category axis}, read by position.
            ArrayList dLblList = new ArrayList();

            // Pixels per X unit. Example: Width 400 with X bounds 0..10 gives 40, so XValue 2.5
            // lands 100 px from the left edge, or 300 px from it when the plot order is reversed.
            double xTimes = rect.Width / (maxXValue - minXValue);
            // The largest bubble size across every bubble series in the chart, so bubbles of
            // different series share one size scale.
            double maxBubbleSize = GetMaxBubbleSize(nSeries, minYValue, maxYValue, minXValue, maxXValue);
            int seriesIndex = aSeries.Index;

            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            PointF categoryAxisCrossPoint;
            for (int i = 0; i < maxPointsCount; i++)
            {

                ChartPointRender2007 cp = points.getInternalChartPoint(i);
                // && binds tighter than ||: null and NotPlotted points are always skipped, while
                // points flagged XNotPlotted are skipped only when drawing, not when only
                // recording error bars.
                if (cp == null || cp.NotPlotted || cp.XNotPlotted && !onlySetErrorBar)
                {
                    continue;
                }
                // Offset from the left edge of the plot; xTimes is narrowed to float before
                // multiplying.
                double x = (float)xTimes * (cp.XValue - minXValue);
                if (categoryAxis.IsPlotOrderReversed)
                {
                    x = rect.X + rect.Width - x;
                }
                else
                {
                    x = rect.X + x;
                }
               
               
                // Vertical placement starts at the pixel row where the category axis crosses and
                // is shifted by the point's offset from the crossing value.
                double y = categoryAxisY;
                //X&Y沿分类轴交点的偏移量

                double yValue = cp.YValue;
                // Signed pixel distance from the crossing value. Example: Y bounds 0..100,
                // crossing 0, height 300 and YValue 50 give 150, placed 150 px above the axis row,
                // or below it when the value axis is reversed.
                double ptYPixel = (yValue - categoryAxisCrossAt) / (maxYValue - minYValue) * rect.Height;

                //X--误差线
                ErrorBarRender2007 xErrorBar = aSeries.XErrorBarInternal;
                // The anchor starts at the bubble's X on the axis row; it is moved to the bubble
                // center only inside the X error-bar branch.
                PointF errorBarXPoint = new PointF((float)x, (float)categoryAxisY);
                double valuePlus = 0d, valueMinus = 0d;
                float plusErrLen = 0, minusErrLen = 0;
                if (xErrorBar != null)
                {
                    switch (xErrorBar.Type)
                    {
                        // Fixed amounts are symmetric: the same value in both directions.
                        case ErrorBarTypeChart.FixedValue:
                            valuePlus = xErrorBar.Amount;
                            valueMinus = valuePlus;
                            break;
                        // Percent is relative to the point's own X value, e.g. Amount 10 on XValue
                        // 40 gives 4 units each way.
                        case ErrorBarTypeChart.Percent:
                            valuePlus = (xErrorBar.Amount * cp.XValue) / 100.0;
                            valueMinus = valuePlus;
                            break;
                        // Custom amounts come per point from the value lists at index i; a list
                        // with no entry at i yields 0 for that side.
                        case ErrorBarTypeChart.Custom:
                            valuePlus = xErrorBar.MinusValue.Count > i ? xErrorBar.ConvertObjectToDouble(xErrorBar.MinusValue[i]) : 0d;
                            valueMinus = xErrorBar.PlusValue.Count > i ? xErrorBar.ConvertObjectToDouble(xErrorBar.PlusValue[i]) : 0d;
                            break;
                        default:
                            break;
                    }
                    // Units become pixels with the same scale as the X positions: amount divided
                    // by the X span, times the plot width.
                    plusErrLen = (float)(((valuePlus) / (maxXValue - minXValue)) * rect.Width);
                    minusErrLen = (float)(((valueMinus) / (maxXValue - minXValue)) * rect.Width);

                    //在误差线与X轴的交点上的Y轴方向上进行偏移
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        // Same vertical shift as the bubble center, so the bar is drawn through
                        // the bubble rather than on the axis row.
                        errorBarXPoint.Y = errorBarXPoint.Y - (float)ptYPixel;

                    }
                    else
                    {
                        errorBarXPoint.Y = errorBarXPoint.Y + (float)ptYPixel;
                    }
                }

                // Points reaching this line record an entry, with zero lengths when no amount was
                // computed.
                xErrorBar.AddErrorBarInfo(errorBarXPoint, plusErrLen, minusErrLen);

                //Y--误差线
                ErrorBarRender2007 yErrorBar = aSeries.YErrorBarInternal;
                // Reset so the Y bar does not inherit the X bar's amounts or pixel lengths.
                valuePlus = 0; valueMinus = 0;
                plusErrLen = 0; minusErrLen = 0;
                // Y bars are computed only for a visible display type and for points whose Y is
                // not an error value, unless the call is only collecting error-bar positions.
                if (yErrorBar != null && yErrorBar.DisplayType != ErrorBarDisplayTypeChart.None && (!cp.IsYValueError || onlySetErrorBar))
                {
                    // GetErrorBarAmount fills valuePlus and valueMinus by reference for point i.
                    UtilChart2007.GetErrorBarAmount(valueAxis, yErrorBar, yValue, i, aSeries.PointsInternal, maxPointsCount, ref valuePlus, ref valueMinus);

                    if (!valueAxis.IsLogarithmic)
                    {
                        // Linear axis: amounts scale directly by the plot height over the Y span.
                        plusErrLen = (float)valuePlus / (float)(maxYValue - minYValue) * rect.Height;
                        minusErrLen = (float)valueMinus / (float)(maxYValue - minYValue) * rect.Height;
                    }
                    else
                    {
                        // Logarithmic axis: plusErrLen is plusMinus minus the scaled valuePlus,
                        // and minusErrLen is the scaled valueMinus minus plusMinus, so both are
                        // differences from the point's own pixel offset.
                        float plusMinus = (float)yValue / (float)(maxYValue - minYValue) * rect.Height;
                        plusErrLen = plusMinus - (float)valuePlus / (float)(maxYValue - minYValue) * rect.Height;
                        minusErrLen = (float)valueMinus / (float)(maxYValue - minYValue) * rect.Height - plusMinus;
                    }
                }
                // The Y bar reuses the X bar's anchor point.
                yErrorBar.AddErrorBarInfo(errorBarXPoint, plusErrLen, minusErrLen);

                // In error-bar-only mode nothing is drawn or labelled; the loop only records bar
                // positions.
                if (onlySetErrorBar)
                {
                    continue;
                }
               // The bubble center follows the same up/down rule as the error-bar anchor.
               if (!valueAxis.IsPlotOrderReversed)
                  y = y - ptYPixel;
               else
                  y = y + ptYPixel;

                PointF p = new PointF((float)x, (float)y);

                float bubbleSize = 0;
                bool b = false;
                // Points outside either axis range are not drawn, leaving b false and bubbleSize
                // 0.
                if (cp.YValue <= maxYValue && cp.YValue >= minYValue
                    && cp.XValue <= maxXValue && cp.XValue >= minXValue
                    )
                    b = DrawBubble(g, p, aSeries, cp, maxBubbleSize, (int)GetDefaultRadius(rect.Size), ref bubbleSize);
                // A label entry is kept for drawn bubbles, and for undrawn ones too when
                // chart.ShowDLblsOverMax is set, in which case BubbleSizePixel is 0.
                if (b || chart.ShowDLblsOverMax)
                {
                    object[] a = { seriesIndex, i, p, categoryAxis };
                    cp.BubbleSizePixel = bubbleSize;
                    dLblList.Add(a);
                }

            }

            // Restores the smoothing mode and clip captured at the start.
            g.Restore(saveState);

            return dLblList;
        }

        /// <summary>
        /// 绘制单个气泡
        /// </summary>
        /// <param name="g"></param>
        /// <param name="point"></param>
        /// <param name="series"></param>
        /// <param name="chartPoint"></param>
        /// <param name="maxBubbleSize"></param>
        /// <param name="maxBubble_R"></param>
        /// <param name="bubbleSize">返回气泡的直径</param>
        /// <returns></returns>
        private static bool DrawBubble(AbstractGraphics g, PointF point, SeriesRender2007 series, ChartPointRender2007 chartPoint, double maxBubbleSize, int maxBubble_R, ref float bubbleSize)
        {
            double width;
            // Raw size value from the point; BubbleScale is a percentage, so 100 leaves the radius
            // unchanged.
            double bubble = chartPoint.BubbleSizeValue;
            float bubbleScale = series.BubbleScale / 100f;
            BubbleSizeRepresentsTypeChart sizeRepresents = series.SizeRepresents;
            bool showNegativeBubbles = series.ShowNegativeBubbles;
            // A zero size draws nothing and returns false, so Render gives it no label unless
            // ShowDLblsOverMax is set.
            if (bubble == 0)
                return false;
            else
            {
                // With negative bubbles shown the magnitude sets the size; otherwise negative
                // sizes are skipped just like zero.
                if (showNegativeBubbles)
                {
                    bubble = Math.Abs(bubble);
                }
                else
                    if (bubble < 0)
                    return false;

                double coff = 0d;
                // SizeIsArea: coff makes the largest size map to a circle of radius maxBubble_R,
                // so width = maxBubble_R * sqrt(bubble / maxBubbleSize). Example: R 50, largest
                // 100, size 25 gives 25.
                if (sizeRepresents == BubbleSizeRepresentsTypeChart.SizeIsArea)
                {
                    coff = (Math.PI) * Math.Pow((double)maxBubble_R, 2d) / (maxBubbleSize);
                    width = Math.Sqrt(((bubble) * coff) / (Math.PI));
                }
                else//SizeIsWidth
                {
                    // SizeIsWidth: the radius grows linearly, width = maxBubble_R * bubble /
                    // maxBubbleSize; the same example gives 12.5.
                    coff = 2 * maxBubble_R / (maxBubbleSize);
                    width = (bubble) * coff / 2d;
                }
                // Despite its name, width is the radius; the scale factor applies after either
                // mapping.
                width *= bubbleScale;
                // Square bounding box centered on the point, its side the radius doubled and
                // rounded up by ToCeilingInt.
                RectangleF rect = new RectangleF(point.X - (float)width, point.Y - (float)width, (float)UtilDrawing.ToCeilingInt(2f * (float)width), (float)UtilDrawing.ToCeilingInt(2f * (float)width));
                // PositionRect stores the center in X/Y and the unrounded radius as both width and
                // height, not the bounding box.
                chartPoint.PositionRect = new RectangleF(point.X, point.Y, (float)width, (float)width);
                GraphicsPath gp = new GraphicsPath();//圆形我没去判断直线了，好大的Bubble！
                gp.AddEllipse(rect);

                // Formatting None skips the fill and leaves only the border.
                if (chartPoint.AreaInternal.Formatting != FormattingTypeChart.None)
                {
                    //两种情况，反响画家算法绘制会有问题
                    if (chartPoint.BubbleSizeValue < 0 && (chartPoint.AreaInternal.Formatting == FormattingTypeChart.Automatic
                        || chartPoint.AreaInternal.Formatting == FormattingTypeChart.Solid))
                    {   //填充为白色，放上的原因是防止外圆边框不知道有没有真正颜色。
                        // Points whose original size is negative with Automatic or Solid
                        // formatting get a white fill in place of their area paint, with the
                        // border drawn over it.
                        g.FillEllipse(new SolidBrush(System.Drawing.Color.White), rect);
                    }
                    else
                    {
                        chartPoint.AreaInternal.Paint(gp);
                    }
                }
                // The border is painted after any fill so it stays on top.
                chartPoint.BorderInternal.Paint(gp);

                // The reported size is the rounded diameter, the full side of the bounding box.
                bubbleSize = rect.Width;
                return true;
            }
        }

        /// <summary>
        /// Integer-size overload that delegates to the float version.
        /// </summary>
        internal static float GetDefaultRadius(Size plotArea)
        {
            return GetDefaultRadius(new SizeF(plotArea.Width, plotArea.Height));
        }

        internal static float GetDefaultRadius(SizeF plotArea)
        {

            // Base is the shorter side of the plot area. Example: 600x400 gives 400; the aspect
            // ratio 1.5 selects 0.125, so the radius is 50.
            float baseRadius = plotArea.Width > plotArea.Height ? plotArea.Height : plotArea.Width;
            float coff = GetBubbleRadiusCoff(plotArea);
            return baseRadius * coff;


        }
        /// <summary>
        /// Picks the radius factor from the long side over the short side: 0.125 when that ratio is
        /// below 3.03 or above 3.585, otherwise 0.143.
        /// </summary>
        private static float GetBubbleRadiusCoff(SizeF plotArea)
        {
            float coff = 0.143f;
            float div;
            if (plotArea.Width > plotArea.Height)
            {
                div = plotArea.Width / plotArea.Height;
            }
            else
            {
                div = plotArea.Height / plotArea.Width;
            }
            if (div < 3.03f)
            {
                coff = 0.125f;
            }
            else if (div > 3.585f)
            {
                coff = 0.125f;
            }

            return coff;
        }

        /// <summary>
        /// 返回最大的BubbleSize.
        /// </summary>
        /// <param name="nSeries"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="xMinValue"></param>
        /// <param name="xMaxValue"></param>
        /// <returns></returns>
        private static double GetMaxBubbleSize(SeriesCollectionRender2007 nSeries, double minValue, double maxValue, double xMinValue, double xMaxValue)
        {
            // Starts at 0, so with no positive size in any bubble series the result stays 0.
            double maxBubbleSize = 0;
            for (int i = 0; i < nSeries.Count; i++)
            {
                SeriesRender2007 nSeriesItem = nSeries.GetInternalSeries(i);
                bool showNegativeBubbles = nSeriesItem.ShowNegativeBubbles;
                // Only Bubble and Bubble3D series take part; other chart types in the collection
                // are ignored.
                if (nSeriesItem.Type != ChartTypeChart.Bubble && nSeriesItem.Type != ChartTypeChart.Bubble3D)
                    continue;
                ChartPointCollectionRender2007 points = nSeriesItem.PointsInternal;
                // Unlike Render, this scans each series' full point count rather than
                // maxPointsCount.
                for (int j = 0; j < points.Count; j++)
                {
                    ChartPointRender2007 item = points.getInternalChartPoint(j);
                    if (item == null || item.NotPlotted)
                        continue;

                    double bubbleSize = item.BubbleSizeValue;
                    // Magnitude counts only for series that show negative bubbles, matching how
                    // DrawBubble sizes them.
                    if (showNegativeBubbles)
                        bubbleSize = Math.Abs(bubbleSize);
                    if (maxBubbleSize < bubbleSize)
                        maxBubbleSize = bubbleSize;
                }
            }
            return maxBubbleSize;
        }

        //in :maxAxisValue , minAxisValue ,scales
        internal static void AdjustScales(bool isFirstTime, AbstractGraphics g, SeriesCollectionRender2007 nSeries, Rectangle plotArea, int maxPointsCount,
            bool xIsAutoMajorUnitOriginal, bool xIsAutoMinorUnitOriginal, bool xIsAutoMaximumOriginal, bool xIsAutoMinimumOriginal,
            bool yIsAutoMajorUnitOriginal, bool yIsAutoMinorUnitOriginal, bool yIsAutoMaximumOriginal, bool yIsAutoMinimumOriginal)
        {
            // Uses the first series' chart and its primary axes only; BubbleScale likewise comes
            // from series 0.
            ChartRender2007 chart = nSeries.GetInternalSeries(0).Chart;
            AxisRender2007 xAxis = chart.CategoryAxisInternal;
            AxisRender2007 yAxis = chart.ValueAxisInternal;

            // Naming is inverted for Y: maxY holds the axis minimum and minY the axis maximum, and
            // through GetMaxXYValue maxYValue receives the smallest data Y and minYValue the
            // largest.
            double maxY = yAxis.MinValue, minY = yAxis.MaxValue;
            double majorUnitY = yAxis.MajorUnit;
            double maxX = xAxis.MaxValue, minX = xAxis.MinValue;
            double majorUnitX = xAxis.MajorUnit;
            // Half the axis span seeds the extremes; GetMaxXYValue overwrites them once any point
            // qualifies, so the seed remains only when none does.
            double maxXValue = (maxX - minX) / 2, minXValue = maxXValue;
            double maxYValue = (minY - maxY) / 2, minYValue = maxYValue;
            GetMaxXYValue(nSeries, maxPointsCount, ref maxXValue, ref minXValue, ref minYValue, ref maxYValue);
            // Base bubble radius in pixels for this plot size, then scaled by the BubbleScale
            // percentage.
            double bubbleRadius = GetDefaultRadius(plotArea.Size);

            float bubbleScale = nSeries.GetInternalSeries(0).BubbleScale / 100f;
            bubbleRadius *= bubbleScale;

            // Radius converted to axis units. Example: radius 50 px, X span 10, width 500 px gives
            // 1 unit, so a bubble at X 9.5 reaches 10.5.
            double xRadius = bubbleRadius * (maxX - minX) / plotArea.Width;
            double yRadius = bubbleRadius * (minY - maxY) / plotArea.Height;
            if (!yAxis.IsLogarithmic)
            {
                ArrayList yScale = yAxis.Scales;
                bool isAdjust = false;

                // Lower bound: if the lowest data Y minus the radius touches or passes the axis
                // minimum, the minimum drops by one major unit and is appended to Scales, which
                // runs from the maximum at index 0 to the minimum last.
                if (yIsAutoMinimumOriginal)
                {
                    if (maxYValue - yRadius <= maxY)
                    {
                        maxY = UtilDrawing.Reduce2Double(maxY, majorUnitY);//减一个MajorUnit个单位
                        yScale.Add(maxY);
                        // The radius in units is recomputed because the span just grew.
                        yRadius = bubbleRadius * (minY - maxY) / plotArea.Height;
                        isAdjust = true;
                    }
                }
                if (yIsAutoMaximumOriginal)
                {
                    // Upper bound: the maximum is raised one unit when the highest Y plus the
                    // radius reaches it, and inserted at index 0.
                    if (minYValue + yRadius >= minY)
                    {
                        minY = UtilDrawing.Add2Double(minY, majorUnitY);//加一个MajorUnit个单位
                        yScale.Insert(0, minY);
                        yRadius = bubbleRadius * (minY - maxY) / plotArea.Height;
                        isAdjust = true;
                    }
                }
                //调整majorUnit
                //添加该过滤项的原因：
                //majorUnit 是根据最大最小值给出来的，在那次的计算中，如果majorUnit是需要被改变的，
                //而那个被改变的majorUnit没有严格的规律来表达明显的告诉我去影响maxValue、minValue的设置进行减去1/2个MajorUnit。
                //那么在改变majorUnit之后再进行
                //该处调整就是为了解决这个问题，同时也是把减多一个Unit的误差解决掉。
                if (yIsAutoMajorUnitOriginal && yAxis.Scales.Count > 11)
                {
                    // With more than 11 ticks, the Y major unit is doubled only when a bubble edge
                    // sits within 0.35 of a major unit of the last or first tick.
                    double gap = majorUnitY * 0.35;
                    if (maxYValue - yRadius - (double)(yScale[yScale.Count - 1]) < gap
                        || (double)(yScale[0]) - (minYValue + yRadius) < gap)
                    {
                        isAdjust = true;
                        majorUnitY *= 2;
                        double max = (double)yScale[0];
                        double min = (double)yScale[yScale.Count - 1];
                        double rate = majorUnitY;
                        int decuple = UtilDrawing.GetDecuple(rate);
                        yScale.Clear();
                        // GetDirection decides how ticks are regenerated from the old first (top)
                        // and last (bottom) ticks: 1 steps down from the top, 2 steps up from the
                        // bottom and reverses, 3 builds outward from zero.
                        int dir = GetDirection(yIsAutoMaximumOriginal, yIsAutoMinimumOriginal,
                            max, min);
                        if (dir == 1)
                        {
                            // Rounding each tick to the digit count from GetDecuple keeps repeated
                            // subtraction from drifting off round values.
                            for (double j = max; j > min || UtilDrawing.Reduce2Double(min, j) < rate; )
                            {
                                j = UtilDrawing.MathRound(j, decuple);
                                yScale.Add(j);
                                j -= rate;
                            }
                        }
                        else if (dir == 2)
                        {
                            for (double j = min; j <= max || UtilDrawing.Reduce2Double(j, max) < rate; )
                            {
                                j = UtilDrawing.MathRound(j, decuple);
                                yScale.Add(j);
                                j += rate;
                            }
                            yScale.Reverse();
                        }
                        else
                        {
                            // Mode 3 makes zero a tick: values from 0 up to the top are generated
                            // and reversed, then negatives from -rate downward are appended,
                            // keeping the list descending.
                            for (double j = 0; j <= max || UtilDrawing.Reduce2Double(j, max) < rate; )
                            {
                                j = UtilDrawing.MathRound(j, decuple);
                                yScale.Add(j);
                                j += rate;
                            }
                            yScale.Reverse();                            
                            for (double j = -rate; j > min || UtilDrawing.Reduce2Double(min, j) < rate; )
                            {
                                j = UtilDrawing.MathRound(j, decuple);
                                yScale.Add(j);
                                j -= rate;
                            }
                        }
                    }
                }
                if (isAdjust)
                {
                    // Axis properties are written back only when at least two ticks exist, and
                    // only those originally automatic; the minor unit becomes one fifth of the
                    // major.
                    if (yScale.Count >= 2)
                    {
                        if (yIsAutoMaximumOriginal)
                        {
                            yAxis.MaxValue = (double)yScale[0];
                        }
                        if (yIsAutoMinimumOriginal)
                        {
                            yAxis.MinValue = (double)yScale[yScale.Count - 1];
                        }
                        if (yIsAutoMajorUnitOriginal)
                            yAxis.MajorUnit = majorUnitY;
                        if (yIsAutoMinorUnitOriginal)
                            yAxis.MinorUnit = majorUnitY / 5;
                    }
                    // Label sizes are remeasured because the bounds or unit changed.
                    AxisHelperChart2007.GetValueAxisLabelSize(g, yAxis, nSeries.GetInternalSeries(0), false);
                }
            }

            // X follows the same pattern as Y, except that minX and maxX keep their natural
            // meaning.
            if (!xAxis.IsLogarithmic)
            {
                ArrayList xScales = xAxis.Scales;
                bool isAdjust2 = false;
                if (xIsAutoMinimumOriginal)
                {
                    // The lowest X minus the radius at or below the axis minimum extends the
                    // minimum by one major unit.
                    if (minXValue - xRadius <= minX)
                    {
                        minX = UtilDrawing.Reduce2Double(minX, majorUnitX);
                        xScales.Add(minX);
                        xRadius = bubbleRadius * (maxX - minX) / plotArea.Width;
                        isAdjust2 = true;
                    }
                }
                if (xIsAutoMaximumOriginal)
                {
                    if (maxXValue + xRadius >= maxX)
                    {
                        maxX = UtilDrawing.Add2Double(maxX, majorUnitX);
                        xScales.Insert(0, maxX);
                        xRadius = bubbleRadius * (maxX - minX) / plotArea.Width;
                        isAdjust2 = true;
                    }
                }
                // On the first pass only, one more unit may be added per side depending on how
                // much room the bubbles fill.
                if (isFirstTime)
                {
                    if (xIsAutoMinimumOriginal)
                    {
                        int decuple = UtilDrawing.GetDecuple(majorUnitX);
                        // Ratio of (data span + 2 radii) to (distance from the axis minimum to the
                        // right bubble edge); above 0.9523809523809523 one more unit is added
                        // below. Example: data 2..8, radius 1, minimum 0 gives 8/9, so no change.
                        if ((minXValue - xRadius - (maxXValue + xRadius)) / (minX - (maxXValue + xRadius)) > 0.9523809523809523)
                        {
                            double min = UtilDrawing.MathRound(minX - majorUnitX, decuple);
                            xScales.Add(min);
                            minX = min;
                            xRadius = bubbleRadius * (maxX - minX) / plotArea.Width;
                            isAdjust2 = true;
                        }
                    }
                    if (xIsAutoMaximumOriginal)
                    {
                        int decuple = UtilDrawing.GetDecuple(majorUnitX);
                        // Mirror test for the maximum: bubble extent over the distance from the
                        // left bubble edge to the axis maximum.
                        if ((maxXValue + xRadius - (minXValue - xRadius)) / (maxX - (minXValue - xRadius)) > 0.9523809523809523)
                        {
                            double max = UtilDrawing.MathRound(maxX + majorUnitX, decuple);
                            xScales.Insert(0, max);
                            maxX = max;
                            xRadius = bubbleRadius * (maxX - minX) / plotArea.Width;
                            isAdjust2 = true;
                        }
                    }
                }
                // Unlike Y, X doubles its major unit whenever it is automatic and more than 11
                // ticks exist, with no edge-gap check.
                if (xIsAutoMajorUnitOriginal && xAxis.Scales.Count > 11)
                {
                    isAdjust2 = true;
                    majorUnitX *= 2;
                    double max = (double)xScales[0];
                    double min = (double)xScales[xScales.Count - 1];
                    double rate = majorUnitX;
                    int decuple = UtilDrawing.GetDecuple(rate);
                    xScales.Clear();
                    int dir = GetDirection(xIsAutoMaximumOriginal, xIsAutoMinimumOriginal, max, min);
                    if (dir == 1)
                    {
                        for (double j = max; j > min || UtilDrawing.Reduce2Double(min, j) < rate; )
                        {
                            j = UtilDrawing.MathRound(j, decuple);
                            xScales.Add(j);
                            j -= rate;
                        }
                    }
                    else if (dir == 2)
                    {
                        for (double j = min; j <= max || UtilDrawing.Reduce2Double(j, max) < rate; )
                        {
                            j = UtilDrawing.MathRound(j, decuple);
                            xScales.Add(j);
                            j += rate;
                        }
                        xScales.Reverse();
                    }
                    else
                    {
                        for (double j = 0; j <= max || UtilDrawing.Reduce2Double(j, max) < rate; )
                        {
                            j = UtilDrawing.MathRound(j, decuple);
                            xScales.Add(j);
                            j += rate;
                        }
                        xScales.Reverse();                        
                        for (double j = -rate; j > min || UtilDrawing.Reduce2Double(min, j) < rate; )
                        {
                            j = UtilDrawing.MathRound(j, decuple);
                            xScales.Add(j);
                            j -= rate;
                        }
                    }
                }
                if (isAdjust2)
                {
                    if (xScales.Count >= 2)
                    {
                        if (xIsAutoMaximumOriginal)
                        {
                            xAxis.MaxValue = (double)xScales[0];
                        }
                        if (xIsAutoMinimumOriginal)
                        {
                            xAxis.MinValue = (double)xScales[xScales.Count - 1];
                        }
                        if (xIsAutoMajorUnitOriginal)
                            xAxis.MajorUnit = majorUnitX;
                        if (xIsAutoMinorUnitOriginal)
                            xAxis.MinorUnit = majorUnitX / 5;
                    }
                    // Category-axis labels are remeasured against the plot area after the bounds
                    // change.
                    AxisHelperChart2007.GetCategoryAxisLabelSize(g, xAxis, plotArea, plotArea, maxPointsCount, false, nSeries.GetInternalSeries(0));
                }
            }
        }



        /// <summary>
        /// Returns 1, 2 or 3 for the tick walk. Both bounds automatic gives 3, which becomes 2 when
        /// the first value is 0 and 1 when the second is 0, the second test winning if both are;
        /// only the minimum automatic gives 1; any other combination gives 2.
        /// </summary>
        private static int GetDirection(bool isAutoMaximum, bool isAutoMinimum, double minValue, double maxValue)
        {
            int dir = 2;
            if (isAutoMaximum & isAutoMinimum)
            {
                dir = 3;
                if (minValue == 0)
                {
                    dir = 2;
                }
                if (maxValue == 0)
                {
                    dir = 1;
                }
            }
            else if (!isAutoMaximum & isAutoMinimum)
            {
                dir = 1;
            }
            else
            {
                dir = 2;
            }
            return dir;
        }

        /// <summary>
        /// Scans the first maxPointsCount points of every series, of any chart type. X extremes use
        /// points whose X is plotted, Y extremes use plotted points, and each is seeded by the
        /// first qualifying point, so the caller's initial values are replaced rather than
        /// compared.
        /// </summary>
        private static void GetMaxXYValue(SeriesCollectionRender2007 nSeries, int maxPointsCount,
            ref double xMaxValue, ref double xMinValue, ref double yMaxValue, ref double yMinValue)
        {
            bool isXSizeFirst = false, isYSizeFirst = false;
            for (int i = 0; i < nSeries.Count; i++)
            {
                ChartPointCollectionRender2007 points = nSeries.GetInternalSeries(i).PointsInternal;
                for (int j = 0; j < maxPointsCount; j++)
                {
                    ChartPointRender2007 p = points.getInternalChartPoint(j);
                    if (p != null && !p.XNotPlotted)
                    {
                        if (!isXSizeFirst)
                        {
                            xMaxValue = p.XValue;
                            xMinValue = xMaxValue;
                            isXSizeFirst = true;
                        }
                        else
                        {
                            if (p.XValue > xMaxValue)
                                xMaxValue = p.XValue;
                            if (p.XValue < xMinValue)
                                xMinValue = p.XValue;
                        }
                    }
                    if (p != null && !p.NotPlotted)
                    {
                        if (!isYSizeFirst)
                        {
                            yMaxValue = p.YValue;
                            yMinValue = yMaxValue;
                            isYSizeFirst = true;
                        }
                        else
                        {
                            if (p.YValue > yMaxValue)
                                yMaxValue = p.YValue;
                            if (p.YValue < yMinValue)
                                yMinValue = p.YValue;
                        }
                    }
                }
            }
        }

    }
}
