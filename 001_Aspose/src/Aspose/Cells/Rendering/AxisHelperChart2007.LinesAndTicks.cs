using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;

using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Helper for axis of chart.
    /// </summary>
    internal partial struct AxisHelperChart2007
    {
        /// <summary>
        /// Render X value axis line and tick marks.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">if set to <c>true</c> [reversed].</param>
        /// <param name="top">The top.</param>
        /// <param name="plotAreaRect">The plot area rectangle.</param>
        /// <param name="firstSeries">The first series.</param>
        internal static void RenderXValueAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis,
            bool reversed, float top, Rectangle plotAreaRect, SeriesRender2007 firstSeries)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            // With a OneSideAxis, the line moves down for Low labels and up for High labels, by
            // that axis's height plus one major tick length. Any other label position leaves top
            // unchanged.
            if (axis.OneSideAxis != null)
            {
                if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
                {
                    top += axis.OneSideAxis.AxisSize.Height + axis.MajorTickLength;
                }
                else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
                {
                    top -= axis.OneSideAxis.AxisSize.Height + axis.MajorTickLength;
                }
            }

            axis.AxisLineInternal.Paint(plotAreaRect.X, top, plotAreaRect.Right, top);
            ArrayList scales = axis.Scales;

            //for Logarithmic, if set value like 0.0345, transfor to value like 10^-2,
            double maxScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            // Scales are placed and compared against max, min and major unit, so all three must
            // share one domain. They switch to log values together.
            double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            //Tick marks of X axis
            if (!axis.IsPlotOrderReversed)
            {
                // In forward order, positions measure from minScale at the left edge. With
                // MinValue 0, MaxValue 100, Width 400 and X 50, a scale of 25 lands at 150.
                for (int i = 0; i < scales.Count; i++)
                {
                    double d = Convert.ToDouble(scales[i]);
                    //for log, the actual value calculated through Math.power method will be used in rounding
                    double value = axis.IsLogarithmic ? axis.GetPowerValue(d) : d;

                    // Indices 2 and up test the gap to the previous scale, while indices 0 and 1
                    // test the gap to the next one. A single scale has no neighbour and is never
                    // skipped.
                    if (i - 1 > 0)
                    {
                        // A scale whose gap to its neighbour is below majorUnit * ScaleDeviation
                        // gets no major tick. It also gets no log minor ticks below it.
                        if (Math.Abs(UtilDrawing.Reduce2Double(d, Convert.ToDouble(scales[i - 1]))) < majorUnit * ScaleDeviation)
                        {
                            continue;
                        }
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(d, Convert.ToDouble(scales[i + 1]))) < majorUnit * ScaleDeviation)
                        {
                            continue;
                        }
                    }

                    float x = (float)(plotAreaRect.X + (d - minScale) / (maxScale - minScale) * plotAreaRect.Width);

                    // Log minor ticks fill the interval between this scale and the previous one,
                    // so each interval is drawn once, from its upper scale. The first scale has
                    // nothing below it.
                    if (axis.IsLogarithmic && i > 0)
                    {
                        RenderBarValueAxisMinorTicksForLog(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right,
                            Convert.ToDouble(scales[i - 1]), Convert.ToDouble(scales[i]));
                    }
                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                }
            }
            else
            {
                // In reversed order, positions measure from maxScale. A scale of 25 on 0..100 with
                // Width 400 and X 50 lands at 350.
                for (int i = scales.Count - 1; i >= 0; i--)
                {
                    double d = Convert.ToDouble(scales[i]);
                    //for log, the actual value calculated through Math.power method will be used in rounding
                    double value = axis.IsLogarithmic ? axis.GetPowerValue(d) : d;

                    if (i - 1 > 0)
                    {
                        // In this order too, a gap below majorUnit * ScaleDeviation gets no major
                        // tick.
                        if (Math.Abs(UtilDrawing.Reduce2Double(d, Convert.ToDouble(scales[i - 1]))) < majorUnit * ScaleDeviation)
                        {
                            continue;
                        }
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(d, Convert.ToDouble(scales[i + 1]))) < majorUnit * ScaleDeviation)
                        {
                            continue;
                        }
                    }

                    float x = (float)(plotAreaRect.X + (maxScale - d) / (maxScale - minScale) * plotAreaRect.Width);

                    // Here each log interval is drawn from its lower scale, pairing scales[i] with
                    // scales[i + 1]. The last scale has none.
                    if (axis.IsLogarithmic && i < scales.Count - 1)
                    {
                        RenderBarValueAxisMinorTicksForLog(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right,
                            Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]));
                    }
                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                }
            }

            // Linear minor ticks are spaced over the whole axis in one pass. Log axes already got
            // theirs per interval inside the loop.
            if (!axis.IsLogarithmic)
            {
                RenderBarValueAxisMinorTicks(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right, plotAreaRect);
            }
        }

                 /// <summary>
        ///  Render the axis with qualitative data.
        ///  Render X xategory axis line and tick marks.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">if set to <c>true</c> [reversed].</param>
        /// <param name="left">The left.</param>
        /// <param name="plotAreaRect">The plot area rect.</param>
        /// <param name="maxPointsCount">The max points count.</param>
        internal static void RenderBarCategoryAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis, 
            bool reversed, float left, Rectangle plotAreaRect,  int maxPointsCount)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            // Time-scale categories measure the axis in base units rather than in points, so they
            // take their own path.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderBarTimeCategoryAxisLineAndTick(g, axis, reversed, left, plotAreaRect);
                return;
            }
            axis.AxisLineInternal.Paint(left, plotAreaRect.Y, left, plotAreaRect.Bottom);
            ChartRender2007 chart = axis.Chart;
            int categoryTicks = 0;
            //When Axis is on the category or option of axisbetweencategories is set true, the ticks need number as much as the max of series,
            //otherwise, it needs number as equal to max - 1
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                categoryTicks = maxPointsCount;
            }
            else
            {
                categoryTicks = maxPointsCount - 1;

                // A single point would leave zero slots. One slot keeps xStep finite and puts the
                // only tick at the far end.
                if (categoryTicks == 0)
                {
                    categoryTicks = 1;
                }
            }
            // With 5 points on a 200-high plot, this gives 5 slots of 40 when ticks sit between
            // categories, or 4 slots of 50 otherwise.
            double xStep = plotAreaRect.Height / (double)categoryTicks;

            for (int i = 0; i < maxPointsCount; i++)
            {
                float y;
                // Tick i closes slot i: it sits (i + 1) slots from the top when reversed, and from
                // the bottom otherwise.
                if (axis.IsPlotOrderReversed)
                {
                    y = (float)(plotAreaRect.Y + (i + 1) * xStep);
                }
                else
                {
                    y = (float)(plotAreaRect.Y + plotAreaRect.Height - (i + 1) * xStep);
                }

                if (i == 0)
                {
                    float firstY;
                    if (axis.IsPlotOrderReversed)
                    {
                        firstY = plotAreaRect.Y;
                    }
                    else
                    {
                        firstY = plotAreaRect.Bottom;
                    }
                    //the first and last tick of value axis maybe not in plotarea when
                    //the categories lable count off the plot area(IsAutoTickMarkSpacing).
                    if (firstY >= plotAreaRect.Y && firstY <= plotAreaRect.Y + plotAreaRect.Height)
                        RenderValueAxisMajorTicks(g, axis, reversed, left, firstY);
                    { 
                        float xCrossFirstValue = firstY;
                        if (!axis.IsPlotOrderReversed)
                        {
                            // The minor tick sits half a major interval back toward the axis
                            // start. For this start tick that lands outside the plot area, so the
                            // bounds check drops it.
                            xCrossFirstValue += (float)(xStep * axis.TickMarkSpacing / 2);
                        }
                        else
                        {
                            xCrossFirstValue -= (float)(xStep * axis.TickMarkSpacing / 2);
                        }
                        if (xCrossFirstValue >= plotAreaRect.Y && xCrossFirstValue <= plotAreaRect.Y + plotAreaRect.Height)
                        {
                            RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, xCrossFirstValue, plotAreaRect);
                        }
                    }
                }

                // Only every TickMarkSpacing-th boundary gets a major tick; with spacing 3, those
                // are i = 2, 5 and 8. A spacing of zero throws on the modulo.
                if ((i + 1) % axis.TickMarkSpacing == 0)
                {
                    if (y >= plotAreaRect.Y && y <= plotAreaRect.Y + plotAreaRect.Height)
                    {
                        RenderValueAxisMajorTicks(g, axis, reversed, left, y);
                    }

                    { 
                        float xCrossY = y ;
                        if (!axis.IsPlotOrderReversed)
                        {
                            // With xStep 40 and spacing 2, the minor tick lands 40 pixels back
                            // toward the axis start, midway between two major ticks.
                            xCrossY += (float)(xStep * axis.TickMarkSpacing / 2);
                        }
                        else
                        {
                            xCrossY -= (float)(xStep * axis.TickMarkSpacing / 2);
                        }
                        //And it's not necessary to render the minor ticks out of the plot area.
                        if (xCrossY >= plotAreaRect.Y && xCrossY <= plotAreaRect.Y + plotAreaRect.Height)
                        {
                            RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, xCrossY, plotAreaRect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Render X category axis line and tick marks for a time category axis
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">if set to <c>true</c> [reversed].</param>
        /// <param name="left">The left.</param>
        /// <param name="plotAreaRect">The plot area rect.</param>
        private static void RenderBarTimeCategoryAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis, bool reversed, 
            float left, Rectangle plotAreaRect)
        {
            ArrayList scales = axis.Scales;
            ChartRender2007 chart = axis.Chart;

            axis.AxisLineInternal.Paint(left, plotAreaRect.Y, left, plotAreaRect.Bottom);

            int categoryTicks = 0;
            // Min and max are truncated to whole serial values before counting.
            int maxScale = (int)axis.MaxValue;
            int minScale = (int)axis.MinValue;
            TimeUnitChart baseUnit = axis.BaseUnitScale;


            //When Axis is on the category or option of axisbetweencategories is set true, the ticks need number as much as the max of series,
            //otherwise, it needs number as equal to max - 1
            if (chart.CategoryAxisInternal.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // The slot count comes from GetCountOfbaseUnit over the truncated min and max,
                // using the workbook's 1904 setting. One slot is added when ticks sit between
                // categories or a data table is shown.
                categoryTicks = GetCountOfbaseUnit(baseUnit, maxScale, minScale, chart.IsDate1904) + 1;
            }
            else
            {
                categoryTicks = GetCountOfbaseUnit(baseUnit, maxScale, minScale, chart.IsDate1904);

                // A zero count becomes one slot, which keeps xStep finite.
                if (categoryTicks == 0)
                {
                    categoryTicks = 1;
                }
            }
            double xStep = plotAreaRect.Height / (double)categoryTicks;

            //Draws the major ticks
            float distance = 0;
            float segmentCenter = 0;
            // The cursor starts at the axis start and only grows (reversed) or shrinks. The start
            // tick itself is drawn separately when i is 0.
            if (axis.IsPlotOrderReversed)
            {
                segmentCenter = plotAreaRect.Y;
            }
            else
            {
                segmentCenter = plotAreaRect.Y + plotAreaRect.Height;
            }

            for (int i = 0; i < scales.Count; i++)
            {
                int currScale = Convert.ToInt32(axis.Scales[i]);
                // Each scale advances the cursor by xStep times the base units GetCountOfbaseUnit
                // reports from that scale to its next major step, so spacing follows those counts
                // rather than a fixed step. The tick for index i therefore marks the end of that
                // scale's interval.
                distance = (float)(xStep * 
                    GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, currScale, axis.Chart.IsDate1904),
                    currScale , axis.Chart.IsDate1904));
                if (axis.IsPlotOrderReversed)
                {
                    segmentCenter += distance;
                }
                else
                {
                    segmentCenter -= distance;
                }

                if (i == 0)
                {
                    //the first and last tick of value axis maybe not in plotarea when
                    //the categories lable count off the plot area(IsAutoTickMarkSpacing).
                    //The first(position 0 in scales) tick should always be painted                    
                    float firstValueRenderPoint;
                    if (axis.IsPlotOrderReversed)
                    {
                        firstValueRenderPoint = plotAreaRect.Y;
                    }
                    else
                    {
                        firstValueRenderPoint = plotAreaRect.Bottom;
                    }
                    RenderValueAxisMajorTicks(g, axis, reversed, left, firstValueRenderPoint);
                    
                }

                // Unlike the plain category path, spacing counts from index 0, so a spacing of 3
                // draws i = 0, 3, 6.
                if (i % axis.TickMarkSpacing == 0)
                {
                    // The bounds test is widened by tickMarkParam on each side, so a tick up to
                    // that far beyond either edge still draws.
                    if (segmentCenter + tickMarkParam >= plotAreaRect.Y && segmentCenter - tickMarkParam <= plotAreaRect.Y + plotAreaRect.Height)
                    {
                        RenderValueAxisMajorTicks(g, axis, reversed, left, segmentCenter);
                    }
                }
            }

            float tickPosition;
            if (axis.IsPlotOrderReversed)
            {
                tickPosition = plotAreaRect.Y;
            }
            else
            {
                tickPosition = plotAreaRect.Y + plotAreaRect.Height;
            }
     
            //Draws the minor ticks
            int beginScale = minScale;
            bool draw = true;
            // minorTickPosition holds the next major step ahead of the minor walk. A minor step
            // that lands exactly on it is not drawn, because a major tick already sits there, and
            // the marker moves on by one major step.
            int minorTickPosition = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, minScale, axis.Chart.IsDate1904);
            // go tbroughout the segment until we are outside the ploArea
            do
            {
                draw = true;
                int nextValue = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, beginScale, axis.Chart.IsDate1904);
                if (nextValue == minorTickPosition)
                {
                    draw = false;
                    minorTickPosition = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, minorTickPosition, axis.Chart.IsDate1904);
                }
                // A minor step that passes the marker without landing on it also moves the marker
                // on by one major step.
                if (nextValue >= minorTickPosition)
                {
                    minorTickPosition = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, minorTickPosition, axis.Chart.IsDate1904);
                }

                distance = (float)(xStep * GetCountOfbaseUnit(baseUnit, nextValue, beginScale, axis.Chart.IsDate1904));
                if (axis.IsPlotOrderReversed)
                {
                    tickPosition += distance;
                }
                else
                {
                    tickPosition -= distance;
                }

                if (draw && (tickPosition >= plotAreaRect.Y && tickPosition <= plotAreaRect.Y + plotAreaRect.Height))
                {
                    RenderBarCategoryAxisMinorTicks(g, axis, reversed, left, tickPosition, plotAreaRect);
                }

                beginScale = nextValue;
            } while (tickPosition >= plotAreaRect.Y && tickPosition <= plotAreaRect.Y + plotAreaRect.Height);
        }

        

        /// <summary>
        /// Positions here are linear in MinValue..MaxValue, with no log conversion.
        /// </summary>
        internal static void RenderBarValueAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis,
           bool reversed, float top, Rectangle plotAreaRect, SeriesRender2007 firstSeries)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            axis.AxisLineInternal.Paint(plotAreaRect.X, top, plotAreaRect.Right, top);
            //Tick marks of X value axis
            if (!axis.IsPlotOrderReversed)
            {
                for (int i = 0; i < axis.Scales.Count; i++)
                {
                  
                    double scale = (double)axis.Scales[i];
                    
                    if (i - 1 > 0)
                    {
                        //the first or last two scale of bar chart to place the lable should
                        //greater than the max major unit
                        int index = UtilDrawing.GetDecuple(scale, (double)axis.Scales[i - 1]);
                        // The gap must equal MajorUnit after MathRound with this pair's GetDecuple
                        // index. A scale whose gap differs gets no major tick.
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, (double)axis.Scales[i - 1])) != UtilDrawing.MathRound(axis.MajorUnit, index))
                        {
                            continue;
                        }
                    }
                    else if (i + 1 < axis.Scales.Count)
                    {
                        //the first or last two scale of bar chart to place the lable should
                        //greater than the max major unit
                        int index = UtilDrawing.GetDecuple(scale, (double)axis.Scales[i + 1]);
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, (double)axis.Scales[i + 1])) != UtilDrawing.MathRound(axis.MajorUnit, index))
                        {
                            continue;
                        }
                    }
                    
                    float x = (float)(plotAreaRect.X + (scale - axis.MinValue) / (axis.MaxValue - axis.MinValue) * plotAreaRect.Width);
                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                }
            }
            else
            {
                //Tick marks of X value axis
                for (int i = axis.Scales.Count - 1; i >= 0; i--)
                {
                   double scale = (double)axis.Scales[i];
                    if (i - 1 > 0)
                    {
                        //the first or last two scale of bar chart to place the lable should
                        //greater than the max major unit
                        int index = UtilDrawing.GetDecuple(scale, (double)axis.Scales[i - 1]);
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, (double)axis.Scales[i - 1])) != UtilDrawing.MathRound(axis.MajorUnit, index))
                        {
                            continue;
                        }
                    }
                    else if (i + 1 < axis.Scales.Count)
                    {
                        //the first or last two scale of bar chart to place the lable should
                        //greater than the max major unit
                        int index = UtilDrawing.GetDecuple(scale, (double)axis.Scales[i + 1]);
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, (double)axis.Scales[i + 1])) != UtilDrawing.MathRound(axis.MajorUnit, index))
                        {
                            continue;
                        }
                    }

                    float x = (float)(plotAreaRect.X + (axis.MaxValue - scale) / (axis.MaxValue - axis.MinValue) * plotAreaRect.Width);
                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                }
            }

            // Minor ticks always draw here in one pass, with no log check.
            RenderBarValueAxisMinorTicks(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right, plotAreaRect);
        }

        internal static void RenderValueAxisLineAndTick(AbstractGraphics g, AxisRender2007 axis,
            bool reversed, float left, Rectangle plotAreaRect, SeriesRender2007 firstSeries)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            // The line runs from the bottom edge to the top edge at x = left.
            axis.AxisLineInternal.Paint(left, plotAreaRect.Bottom, left, plotAreaRect.Y);
            ArrayList scales = axis.Scales;
            //if the exact count of unit value to rounding exceeds 15, it will not pass decimals.
            //so it will not do rounding, only use MathRound method which only pass the unit value or the count
            //of unit value to rounding.
            //for Logarithmic, if set value like 0.0345, transfor to value like 10^-2,
            double maxScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            int decupleUnit = UtilDrawing.GetDecuple(majorUnit);
            
            //Tick marks of X axis
            if (!axis.IsPlotOrderReversed)
            {
                // Forward order places each tick by its index, not by the stored value. Index i
                // sits majorUnit * (Count - 1 - i) above minScale, so the last index lands on the
                // bottom edge. With minScale 0, majorUnit 20, six scales, maxScale 100, Y 10 and
                // Height 300, index 3 gives 40 and y = 10 + 60 / 100 * 300 = 190.
                for (int i = scales.Count - 1; i >= 0; i--)
                {
                    //calculate y for each scale
                    double scaleMinValue = minScale + majorUnit * (scales.Count - 1 - i);

                    //1E-15 is tested value that fit all test DataSet
                    if (decupleUnit < 15)
                    {
                        

                        if (i - 1 > 0)
                        {
                            // The relative mismatch between majorUnit and the neighbour gap must
                            // not exceed minErrorValue. Indices 0 and 1 compare with the next
                            // neighbour, later ones with the previous.
                            if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i - 1]))))) / majorUnit > minErrorValue)
                            {
                                continue;
                            }
                        }
                        else if (i + 1 < scales.Count)
                        {
                            if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]))))) / majorUnit > minErrorValue)
                            {
                                continue;
                            }
                        } 
                    }
                    float y = (float)(plotAreaRect.Y + (maxScale - scaleMinValue) / (maxScale - minScale) * plotAreaRect.Height);
                    // Each log interval is drawn once, from its upper index, pairing scales[i - 1]
                    // with scales[i]. Index 0 has none.
                    if (axis.IsLogarithmic && i > 0)
                    {
                        RenderValueAxisMinorTicksForLog(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom,
                            Convert.ToDouble(scales[i - 1]), Convert.ToDouble(scales[i]));
                    }
                    RenderValueAxisMajorTicks(g, axis, reversed, left, y);
                }
            }
            else
            {
                //Tick marks of X axis
                for (int i = 0; i < scales.Count; i++)
                {
                    //calculate y for each scale
                    double scale = Convert.ToDouble(scales[i]);
                    //for log, the actual value calculated through Math.power method will be used in rounding
                    double value = axis.IsLogarithmic ? axis.GetPowerValue(scale) : scale;

                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit,
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i - 1]))))) / majorUnit > minErrorValue)
                        {
                            continue;
                        }
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit,
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]))))) / majorUnit > minErrorValue)
                        {
                            continue;
                        }
                    }  
                    // Reversed order places by the stored value, measured down from the top edge,
                    // so a scale equal to minScale lands on Y.
                    float y = (float)(plotAreaRect.Y + (scale - minScale) / (maxScale - minScale) * plotAreaRect.Height);

                    if (axis.IsLogarithmic && i < scales.Count - 1)
                    {
                        RenderValueAxisMinorTicksForLog(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom,
                            Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]));
                    }
                    RenderValueAxisMajorTicks(g, axis, reversed, left, y);
                }
            }

            if (!axis.IsLogarithmic)
            {
                RenderValueAxisMinorTicks(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom);
            }
        }

        internal static void RenderValueAxis(AbstractGraphics g, AxisRender2007 axis,
            bool reversed, float left, Rectangle plotAreaRect, SeriesRender2007 firstSeries, int _xOffset)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;

            ChartRender2007 chart = axis.Chart;
            ChartTypeChart resembleType = firstSeries.ResembleType;

            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ChartPointRender2007 chartPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            // Without a first point, format stays empty, culture defaults to true, and linked
            // formatting is off.
            string format = chartPoint != null ? chartPoint.YFormat : "";
            bool cultuer = chartPoint != null ? chartPoint.YValueIsCulture : true;
            bool linkFormat = false;
            // Linked formatting needs both LinkedSource and a first point.
            if (tickLabels.LinkedSource && chartPoint != null)
            {
                linkFormat = true;
            }

            DisplayUnitRender2007 displayUnit = axis.DisplayUnitInternal;

            //the text of category axis label should aligned right.
            TextAlignmentTypeChart xParaAlignment = TextAlignmentTypeChart.Right;

            float x = 0;
            // This is the gap between the axis line and the label text: two major tick lengths
            // plus TextSpan plus the caller's offset. Ticks of 5, a span of 3 and an offset of 0
            // give 13.
            float fltTextInterval = 2 * axis.MajorTickLength + axis.TextSpan;
            fltTextInterval += _xOffset;
            // h centres a label on its tick: half the label height, nudged by BaseLine / 10000.
            float h = axis.TickMarkLabelHeight / 2f + tickLabels.BaseLine / 10000;
            //left axis
            if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
            {
                // Low puts labels right-aligned left of the plot area, with the display-unit frame
                // further left.
                x = plotAreaRect.X - axis.TickMarkLabelWidth;
                displayUnit.ChartFrameInternal.DefaultRect.X = (int)x - displayUnit.ChartFrameInternal.DefaultRect.Width;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
            {
                // High puts labels left-aligned past the right edge plus the text interval, with
                // the frame beyond them.
                xParaAlignment = TextAlignmentTypeChart.Left;
                x = plotAreaRect.Right;

                x += fltTextInterval;

                displayUnit.ChartFrameInternal.DefaultRect.X = (int)(x + axis.TickMarkLabelWidth);
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextToAxis)
            {
                // Next to the axis, a reversed layout puts labels right of the line, left-aligned;
                // otherwise they go left of it, right-aligned.
                if (reversed)
                {
                    xParaAlignment = TextAlignmentTypeChart.Left;
                    x = left;

                    x += fltTextInterval;

                    displayUnit.ChartFrameInternal.DefaultRect.X = (int)(x + axis.TickMarkLabelWidth);
                }
                else
                {
                    x = left - axis.TickMarkLabelWidth;
                    displayUnit.ChartFrameInternal.DefaultRect.X = (int)x - displayUnit.ChartFrameInternal.DefaultRect.Width;
                }
            }

            displayUnit.ChartFrameInternal.DefaultRect.Y = plotAreaRect.Y;

            ArrayList scales = axis.Scales;

            //if the exact count of unit value to rounding exceeds 15, it will not pass decimals.
            //so it will not do rounding, only use MathRound method which only pass the unit value or the count
            //of unit value to rounding.
            //for Logarithmic, if set value like 0.0345, transfor to value like 10^-2,
            double maxScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minScale = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            int maxDecuple = UtilDrawing.GetDecuple(maxScale);
            int minDecuple = UtilDrawing.GetDecuple(minScale);
            int majorUnitDecuple = UtilDrawing.GetDecuple(majorUnit);

            // majorUnitDecuple becomes the largest GetDecuple result of maxScale, minScale and
            // majorUnit, and labels are rounded with it. At 15 or more, neither the gap tests nor
            // the rounding run.
            if (maxDecuple > majorUnitDecuple)
            {
                majorUnitDecuple = maxDecuple;
            }
            if (minDecuple > majorUnitDecuple)
            {
                majorUnitDecuple = minDecuple;
            }
            //Tick marks of X axis
            if (!axis.IsPlotOrderReversed)
            {
                // AxisLabels gets one slot per scale. Indices skipped below keep whatever
                // InitAxisLabels put there.
                axis.InitAxisLabels(scales.Count);

                // As on the tick pass, a label's position and text come from its index:
                // scaleMinValue = minScale + majorUnit * (Count - 1 - i). The stored scale value
                // is never read for the text.
                for (int i = scales.Count - 1; i >= 0; i--)
                {
                    //calculate y for each scale
                    double scaleMinValue = minScale + majorUnit * (scales.Count - 1 - i);

                    //1E-15 is tested value that fit all test DataSet
                    if (majorUnitDecuple < 15)
                    {
                        //when no overlap info, user may self set the scale value separately, 
                        //the deffrence between the 2 scales must greater than majorunit, otherwise the lable will be
                        //ignored
                        if (i - 1 > 0)
                        {
                            if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i - 1]))))) / majorUnit > minErrorValue)
                            {
                                continue;
                            }

                        }
                        else if (i + 1 < scales.Count && scales.Count > 2)
                        {
                            if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]))))) / majorUnit > minErrorValue)
                            {
                                continue;
                            }

                        } 
                    }

                    float y = (float)(plotAreaRect.Y + (maxScale - scaleMinValue) / (maxScale - minScale) * plotAreaRect.Height);
                    //ignore the label which is out of plot area
                    if (y < plotAreaRect.Y)
                    {
                        continue;
                    }
                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        if (majorUnitDecuple < 15)
                        {
                            scaleMinValue = UtilDrawing.MathRound(scaleMinValue, majorUnitDecuple);
                        }

                        //for log, the actual value calculated through Math.power method will be used in cell rounding
                        double value = axis.IsLogarithmic ? axis.GetPowerValue(scaleMinValue) : scaleMinValue;
                        if (axis.IsPercent)
                        {
                            // Once set, format stays 0% for every later label of this axis.
                            format = "0%";
                        }
                        else
                        {
                            // Display units rescale linear labels by 10^GetDisplayUnitLog(), so a
                            // log of -3 turns 2500 into 2.5. Log labels are never rescaled.
                            value = axis.IsLogarithmic ? value : value * Math.Pow(10d, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        }
                        System.Drawing.Color fontColor = tickLabels.FontColor;
                        string text = "";
                        if (linkFormat)
                        {
                            //for Logarithmic, the actual value is obtain, not the log value
                            text = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, value, format, cultuer, chart.IsDate1904);
                            // The colour is picked with the same format that produced the text, so
                            // colour rules in a format follow the shown value.
                            fontColor = DataLabelsHelperChart2007.GetFontColor(value, format, fontColor,axis);
                        }
                        else
                        {
                            //for Logarithmic, the actual value is obtain, not the log value
                            text = FormatScale(axis, value); //even the axis is percent, the porpotion is already obtain when calculating scales
                            fontColor = DataLabelsHelperChart2007.GetFontColor(value, tickLabels.Format, fontColor,axis);
                        }

                        RectangleF tickLabelRect = new RectangleF(x, y - h,
                            axis.TickMarkLabelWidth - fltTextInterval+ _xOffset, axis.TickMarkLabelHeight);

                        // The background goes down before the text, so the text paints over it.
                        FillAxis(axis, text, tickLabelRect);
                        //the lables of category axis on the reversed position should aligned left,
                        //如果不加这个判断，会导致刻度文字与轴之间的间距出现异常。
                        if (axis.TickMarkLabelPosition != TickLabelPositionChart.NextToAxis)
                        {

                        //Bounds of textrender is different from java, so shift it a little bit to right or left,
                        //for eg, "±5000%", the "±" is lose, for some text, the begin char is clipped, is it a font relative
                        //problem, anyway adjust by subtract 1 is ok for most situation.
                        if (xParaAlignment == TextAlignmentTypeChart.Right)
                        {
                            tickLabelRect.X -= 1;
                            tickLabelRect.Width += 1;
                        }
                        if (xParaAlignment == TextAlignmentTypeChart.Left)
                        {
                            tickLabelRect.Width += 1;
                        } 
                        }
                        // Rectangle.Round snaps the label box to whole pixels before drawing.
                        RenderLabel(g, Rectangle.Round(tickLabelRect), text, tickLabels.Rotation, tickLabels.CellFont as Aspose.Cells.Drawing.Texts.TextOptions, tickLabels.Font,
                            fontColor, xParaAlignment, TextAlignmentTypeChart.Center,
                            StringFormat.GenericTypographic, chart.IsCallByPdf);

                        // The text is recorded at its scale index.
                        axis.AxisLabels[i] = text;

                    }
                }
            }
            else
            {
                axis.InitAxisLabels(scales.Count);
                //Tick marks of X axis
                for (int i = 0; i < scales.Count; i++)
                {
                    //calculate y for each scale
                    double scale = Convert.ToDouble(scales[i]);

                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))))) / majorUnit > minErrorValue)
                        {
                            continue;
                        }

                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, 
                                Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))))) / majorUnit > minErrorValue)
                        {
                            continue;
                        }

                    }
                    
                    float y = (float)(plotAreaRect.Y + (scale - minScale) / (maxScale - minScale) * plotAreaRect.Height);
                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        if (majorUnitDecuple < 15)
                        {
                            // Here rounding applies to the stored scale value itself.
                            scale = UtilDrawing.MathRound(scale, majorUnitDecuple);
                        }

                        //for log, the actual value calculated through Math.power method will be used in cell rounding
                        double value = axis.IsLogarithmic ? axis.GetPowerValue(scale) : scale;
                        if (axis.IsPercent)
                        {
                            format = "0%";
                        }
                        else
                            value = axis.IsLogarithmic ? value : value * Math.Pow(10d, axis.DisplayUnitInternal.GetDisplayUnitLog());   
                        string text = "";
                        System.Drawing.Color fontColor = tickLabels.FontColor;
                        if (linkFormat)
                        {
                            //for Logarithmic, the actual value is obtain, not the log value
                            text = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, value, format, cultuer, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2007.GetFontColor(value, format, fontColor, axis);
                        }
                        else
                        {
                            //for Logarithmic, the actual value is obtain, not the log value
                            text = FormatScale(axis, value);
                            fontColor = DataLabelsHelperChart2007.GetFontColor(value, tickLabels.Format, fontColor, axis);
                        }
                        RectangleF tickLabelRect = new RectangleF(x, y - h,
                            axis.TickMarkLabelWidth - fltTextInterval , axis.TickMarkLabelHeight);

                        FillAxis(axis, text, tickLabelRect);
                        //the lables of category axis on the reversed position should aligned left,
                        //如果不加这个判断，会导致刻度文字与轴之间的间距出现异常。
                        if (axis.TickMarkLabelPosition != TickLabelPositionChart.NextToAxis)
                        {

                        //Bounds of textrender is different from java, so shift it a little bit to right or left,
                        //for eg, "±5000%", the "±" is lose, for some text, the begin char is clipped, is it a font relative
                        //problem, anyway adjust by subtract 1 is ok for most situation.
                        if (xParaAlignment == TextAlignmentTypeChart.Right)
                        {
                            tickLabelRect.X -= 1;
                            tickLabelRect.Width += 1;
                        }
                        if (xParaAlignment == TextAlignmentTypeChart.Left)
                        {
                            tickLabelRect.Width += 1;
                        } 
                        }
                        RenderLabel(g, Rectangle.Round(tickLabelRect), text, tickLabels.Rotation, tickLabels.CellFont as Aspose.Cells.Drawing.Texts.TextOptions, tickLabels.Font, fontColor,
                            xParaAlignment, TextAlignmentTypeChart.Center,
                            StringFormat.GenericTypographic, chart.IsCallByPdf);

                        axis.AxisLabels[i] = text;
                    }
                }
            }

            // The display-unit frame renders after all labels, using the X and Y set above.
            displayUnit.Render();
        }

        /// <summary>
        /// Gets the axis labels from axis scales.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns></returns>
        internal static string[] GetAxisLabelsFromAxisScales(AxisRender2007 axis)
        {
            int count = axis.Scales.Count;
            string[] axisLabels = new string[count];

            return axisLabels;
        }

        /// <summary>
        /// Fills the axis.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="text">The text.</param>
        /// <param name="rectText">The rect text.</param>
        private static void FillAxis(AxisRender2007 axis, string text, RectangleF rectText)
        {
            // Label backgrounds are painted only when the axis area has formatting.
            if (axis.AreaInternal.Formatting != FormattingTypeChart.None)
            { 
                AbstractGraphics g = axis.Chart.Graphics;
                TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
                Size textBorderSize = TextHelperChart2007.GetTextBorderSize(g, text, tickLabels.Rotation, tickLabels.Font,
                    axis.Chart.PlotAreaInternal.DefaultRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, axis.Chart.IsCallByPdf);
                RectangleF textBound = RectangleF.Empty;
                if (tickLabels.Rotation == 0)
                {
                    SizeF size = UtilDrawing.MeasureString(g, axis.Chart.IsCallByPdf, text, tickLabels.Font, rectText.Size);
                    // The unrotated bound is right- and bottom-aligned in rectText and shifted
                    // left by half the border surplus. For X 10, width 60, measured width 40 and
                    // border width 46, th is 3 and the bound starts at 10 + 20 - 3 = 27.
                    float th = (textBorderSize.Width - size.Width)/2;
                    textBound = new RectangleF(rectText.X + (rectText.Width - size.Width) - th,
                        rectText.Y + (rectText.Height - size.Height), 
                        size.Width, size.Height);
                }
                else if (System.Math.Abs(tickLabels.Rotation) % 90 == 0)
                {
                    // At multiples of 90 degrees, the text is measured in a box with width and
                    // height swapped, and the bound takes the measured size swapped back.
                    float width = rectText.Width;
                    float height = rectText.Height;
                    SizeF size = UtilDrawing.MeasureString(g, axis.Chart.IsCallByPdf, text, tickLabels.Font, new SizeF(height, width));
            
                    textBound = new RectangleF(rectText.X ,
                        rectText.Y , 
                        size.Height, 
                        size.Width);
                }
                else
                {
                    //when rotating by degree, MeasureString will not calc the width 
                    textBound = new RectangleF(
                        rectText.X, rectText.Y,
                        rectText.Width, rectText.Height);
                }
                axis.AreaInternal.Paint(textBound);
            }
        }

        /// <summary>
        /// Render y axis value axis major ticks
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">if set to <c>true</c> [reversed].</param>
        /// <param name="left">The left.</param>
        /// <param name="y">The y.</param>
        private static void RenderValueAxisMajorTicks(AbstractGraphics g, AxisRender2007 axis, bool reversed, float left, float y)
        {
            // Inside draws from the line toward +x and Outside toward -x. A reversed layout flips
            // the side once, and an other axis that crosses at its maximum flips it once more, so
            // both together restore the plain side. Cross draws both sides, and any other mark
            // type draws nothing.
            AxisRender2007 otherAxis = GetOtherAxis(axis);
            bool outside = false;
            bool inside = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    inside = true;
                    if (reversed)
                    {
                        inside = false;
                        outside = true;
                    }
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            inside = true;
                            outside = false;
                        }
                        else
                        {
                            inside = false;
                            outside = true;
                        }
                    }
                    break;

                case TickMarkTypeChart.Outside:
                    outside = true;
                    if (reversed)
                    {
                        outside = false;
                        inside = true;
                    }
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            inside = true;
                            outside = false;
                        }
                        else
                        {
                            inside = false;
                            outside = true;
                        }
                    }
                    break;

                case TickMarkTypeChart.Cross:
                    inside = true;
                    outside = true;
                    break;
            }

            if (inside)
            {
                axis.AxisLineInternal.Paint(left, y, left + axis.MajorTickLength, y);
            }
            if (outside)
            {
                axis.AxisLineInternal.Paint(left - axis.MajorTickLength, y, left, y);
            }
        }

        private static void RenderValueAxisMinorTicks(AbstractGraphics g, AxisRender2007 axis,
            bool reversed, float left, float y0, float y1)
        {
            if (axis.MinorTickMark == TickMarkTypeChart.None) return;

            // These follow the same side rules as major ticks.
            AxisRender2007 otherAxis = GetOtherAxis(axis);
            bool outside = false;
            bool inside = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    inside = true;
                    if (reversed)
                    {
                        inside = false;
                        outside = true;
                    }
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            inside = true;
                            outside = false;
                        }
                        else
                        {
                            inside = false;
                            outside = true;
                        }
                    }
                    break;

                case TickMarkTypeChart.Outside:
                    outside = true;
                    if (reversed)
                    {
                        outside = false;
                        inside = true;
                    }
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            inside = true;
                            outside = false;
                        }
                        else
                        {
                            inside = false;
                            outside = true;
                        }
                    }
                    break;

                case TickMarkTypeChart.Cross:
                    inside = true;
                    outside = true;
                    break;
            }
            float y;

            // This is the pixel step per minor unit: MinorUnit 5 over a range of 100 on a
            // 400-pixel span gives 20. Values are taken as linear.
            float step = (float)(axis.MinorUnit / (axis.MaxValue - axis.MinValue) * (y1 - y0));
            // Normal order starts at the bottom (y1) and steps upward; reversed order starts at y0
            // and steps down.
            if (!axis.IsPlotOrderReversed)
            {
                y = y1;
                step = -step;
            }
            else
            {
                y = y0;
            }

            // Minor scales
            float Y = y;
            // The tick at the starting edge draws before any bounds test. The loop then stops at
            // the first position outside y0..y1.
            do
            {
                if (inside)
                {
                    axis.AxisLineInternal.Paint(left, Y, left + axis.MinorTickLength, Y);
                }
                if (outside)
                {
                    axis.AxisLineInternal.Paint(left - axis.MinorTickLength, Y, left, Y);
                }
                Y = Y + step;
            } while (y0 <= Y && Y <= y1);
        }

        
        
    }
}
