/*
 * Static helpers for 2003-style charts. RenderErrorBar draws error-bar stems and caps from origin
 * points and pixel lengths already stored on the error bar, clipped to the plot rectangle.
 * RemoveExcrescentSeriesPoints removes category labels, and the points at the same index in every
 * series, that fall outside a fixed minimum or maximum of a time-scale category axis.
 * SetPointValueForLog replaces X and Y values, and trendline forward and backward amounts, by
 * their base-10 logs in place, and marks points with non-positive values as not plotted. Because
 * values are replaced in place, calling it twice on the same points takes the log of the log.
 */
using System;
using Aspose.Cells.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	using System.Collections;
    using Aspose.Cells.Drawing;
    using Aspose.Cells;
    using Aspose.Cells.Charts;


    internal struct UtilChart2003
	{
        #region RenderErrorBar

        /// <summary>
        /// Draws the error bar.
        /// </summary>
        internal static void RenderErrorBar(
            AbstractGraphics g,
            ErrorBarRender2003 errorBar,
            ChartTypeChart chartType,
            Rectangle plotRect)
        {
            // Nothing is drawn for an empty plot rectangle or a null error bar.
            if (UtilDrawing.IsEmptySize(plotRect))
            {
                return;
            }

            if (errorBar == null)
            {
                return;
            }

            float x1, y1, x2, y2;
            for (int i = 0; i < errorBar.ErrorBarInfos.Count; i++)
            {
                ErrorBarInfoRender eb = (ErrorBarInfoRender)errorBar.ErrorBarInfos[i];

                PointF originPoint = eb.originPoint;
                float minusHeight = eb.minusHeight;
                float plusHeight = eb.plusHeight;

                // A NaN length on either side skips the whole bar for that point, not just that
                // side.
                if (float.IsNaN(minusHeight) || float.IsNaN(plusHeight))
                {
                    continue;
                }

                // PointF.IsEmpty is true for (0, 0), so a point whose origin is exactly at the
                // origin is skipped too.
                if (originPoint.IsEmpty || errorBar.DisplayType == ErrorBarDisplayTypeChart.None)
                {
                    continue;
                }

                // Caps run 3 px on each side of the stem, 6 px in all.
                int halfMarkWidth = 3;
                bool yDirection = errorBar.YDirection;
                // For chart types that Chart2DHelperChart2003.IsDisplayAxisSameAsBar accepts, bars
                // are drawn horizontally whatever YDirection says.
                if (Chart2DHelperChart2003.IsDisplayAxisSameAsBar(chartType))
                {
                    yDirection = false;
                }

                x1 = originPoint.X;
                y1 = originPoint.Y;
                // Vertical bars: a point outside the plot horizontally is skipped, and its start Y
                // is clamped to the plot. Plus runs upward (smaller Y). For example, origin Y 100,
                // plusHeight 30 and plot top 80 give a stem from 100 to 80; the cap at 70 lies
                // outside, so it is not drawn.
                if (yDirection)
                {
                    if (x1 < (float)plotRect.Left || x1 > (float)plotRect.Right)
                    {
                        continue;
                    }

                    if (y1 < plotRect.Top)
                    {
                        y1 = plotRect.Top;
                    }

                    if (y1 > plotRect.Bottom)
                    {
                        y1 = plotRect.Bottom;
                    }

                    /* upward */
                    if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus)
                    {
                        x2 = originPoint.X;
                        y2 = originPoint.Y - plusHeight;
                        if (y2 < plotRect.Top)
                        {
                            y2 = plotRect.Top;
                        }

                        if (y2 > plotRect.Bottom)
                        {
                            y2 = plotRect.Bottom;
                        }

                        // A zero length draws no stem, but a cap can still be drawn at the origin.
                        if (plusHeight != 0)
                        {
                            LineHelperChart2003.RenderLine(g, x1, y1, x2, y2, (LineRender2003)errorBar.BorderInternal);
                        }

                        // The cap is tested against the unclamped end point, so it appears only
                        // when the full bar end lies inside the plot.
                        if (errorBar.ShowMarkerTTop && (originPoint.Y - plusHeight) >= (float)plotRect.Top && (originPoint.Y - plusHeight) <= (float)plotRect.Bottom)
                        {
                            LineHelperChart2003.RenderLine(g, originPoint.X - halfMarkWidth, originPoint.Y - plusHeight, originPoint.X + halfMarkWidth, originPoint.Y - plusHeight, (LineRender2003)errorBar.BorderInternal);
                        }
                    }

                    /* downward */
                    if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus)
                    {
                        x2 = originPoint.X;
                        y2 = originPoint.Y + minusHeight;
                        if (y2 < (float)plotRect.Top)
                        {
                            y2 = plotRect.Top;
                        }

                        if (y2 > (float)plotRect.Bottom)
                        {
                            y2 = plotRect.Bottom;
                        }

                        if (minusHeight != 0)
                        {
                            LineHelperChart2003.RenderLine(g, x1, y1, x2, y2, (LineRender2003)errorBar.BorderInternal);
                        }

                        if (errorBar.ShowMarkerTTop && (originPoint.Y + minusHeight) >= (float)plotRect.Top && (originPoint.Y + minusHeight) <= (float)plotRect.Bottom)
                        {
                            LineHelperChart2003.RenderLine(g, originPoint.X - halfMarkWidth, originPoint.Y + minusHeight, originPoint.X + halfMarkWidth, originPoint.Y + minusHeight, (LineRender2003)errorBar.BorderInternal);
                        }
                    }
                }
                else
                {
                    // Horizontal bars: the start X is clamped to the plot, and a point outside
                    // vertically is skipped. Plus runs to the right and minus to the left.
                    if (x1 < plotRect.Left)
                    {
                        x1 = plotRect.Left;
                    }

                    if (x1 > plotRect.Right)
                    {
                        x1 = plotRect.Right;
                    }

                    if (y1 < plotRect.Top || y1 > plotRect.Bottom)
                    {
                        continue;
                    }

                    /* right-wards */
                    if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus)
                    {
                        x2 = originPoint.X + plusHeight;
                        y2 = originPoint.Y;
                        if (x2 < (float)plotRect.Left)
                        {
                            x2 = plotRect.Left;
                        }

                        if (x2 > plotRect.Right)
                        {
                            x2 = plotRect.Right;
                        }

                        if (plusHeight != 0)
                        {
                            LineHelperChart2003.RenderLine(g, x1, y1, x2, y2, (LineRender2003)errorBar.BorderInternal);
                        }

                        if (errorBar.ShowMarkerTTop && (originPoint.X + plusHeight) >= plotRect.Left && (originPoint.X + plusHeight) <= plotRect.Right)
                        {
                            LineHelperChart2003.RenderLine(g, originPoint.X + plusHeight, originPoint.Y - halfMarkWidth, originPoint.X + plusHeight, originPoint.Y + halfMarkWidth, (LineRender2003)errorBar.BorderInternal);
                        }
                    }

                    /* left-wards */
                    if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus)
                    {

                        x2 = originPoint.X - minusHeight;
                        y2 = originPoint.Y;
                        if (x2 < (float)plotRect.Left)
                        {
                            x2 = plotRect.Left;
                        }

                        if (x2 > (float)plotRect.Right)
                        {
                            x2 = plotRect.Right;
                        }

                        if (minusHeight != 0)
                        {
                            LineHelperChart2003.RenderLine(g, x1, y1, x2, y2, (LineRender2003)errorBar.BorderInternal);
                        }

                        // This cap alone is kept 0.5 px inside both plot edges; the other three
                        // caps use the plot bounds as they are.
                        if (errorBar.ShowMarkerTTop && (originPoint.X - minusHeight) >= (float)plotRect.Left + 0.5f && (originPoint.X - minusHeight) <= (float)plotRect.Right - 0.5f)
                        {
                            LineHelperChart2003.RenderLine(g, originPoint.X - minusHeight, originPoint.Y - halfMarkWidth, originPoint.X - minusHeight, originPoint.Y + halfMarkWidth, (LineRender2003)errorBar.BorderInternal);

                        }
                    }
                }
            }
        }
        #endregion RenderErrorBar

        #region RemoveExcrescentSeriesPoints

        /// <summary>
        /// Returns early unless the axis is a time-scale axis that IsTimeCategoryType accepts,
        /// there are labels and series, and at least one bound is fixed. Each label value is
        /// converted to an int tick using the chart's 1904 date setting, and that tick is compared
        /// with the fixed bounds.
        /// </summary>
        internal static void RemoveExcrescentSeriesPoints(AxisRender2003 axis, ArrayList categoryLabels, SeriesCollectionRender2003 series)
        {
            if (axis.CategoryType != CategoryTypeChart.TimeScale)
            {
                return;
            }

            if (categoryLabels.Count <= 0)
            {
                return;
            }

            if (series.Count <= 0)
            {
                return;
            }
            if (axis.IsAutoMaximum && axis.IsAutoMinimum)
            {
                return;
            }

            if (!Chart2DHelperChart2003.IsTimeCategoryType(axis))
            {
                return;
            }

            for (int i = 0; i < categoryLabels.Count; i++)
            {
                int tick;
                Chart2DHelperChart2003.ConvertObjectToInt(
                    ((CategoryLabelRender2003)categoryLabels[i]).LabelValue, axis.Chart.IsDate1904, out tick);
                
                if (!axis.IsAutoMaximum)
                {
                    if (tick > axis.MaxValue)
                    {
                        // Label i and point i of each series are treated as the same category.
                        // After removing at i, i-- makes the loop look again at the label that has
                        // shifted into slot i.
                        RemovePoint(series, i);
                        categoryLabels.RemoveAt(i);
                        i--;
                    }
                }

                if (!axis.IsAutoMinimum)
                {
                    if (tick < axis.MinValue)
                    {
                        RemovePoint(series, i);
                        categoryLabels.RemoveAt(i);
                        i--;
                    }
                }
            }

        }
        /// <summary>
        /// Removes the point at index from each series, but only when that series has more than
        /// index + 1 points; a series with index + 1 or fewer points is left as it is.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private static void RemovePoint(SeriesCollectionRender2003 series, int index)
        {
            for (int i = 0; i < series.Count; i++)
            {
                SeriesRender2003 aSeries = series.GetInternalSeries(i);
                ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                if (points.Count - 1 > index)
                    points.RemoveAt(index);
            }
        }
        #endregion
        #region SetPointValueForLog

        /// <summary>
        /// Does nothing for percent series. X values are converted only when the category axis is
        /// logarithmic and the first series carries X values. Y values are converted whenever the
        /// value axis is logarithmic.
        /// </summary>
        internal static void SetPointValueForLog(AxisRender2003 categoryAxis, AxisRender2003 valueAxis, SeriesCollectionRender2003 series, SeriesRender2003 firstSeires)
        {
            if (firstSeires.IsPercentSeries)
            {
                return;
            }

            int logBase = 10;
            if (categoryAxis.IsLogarithmic && firstSeires.IsXValueSeries)
            {
                for (int i = 0; i < series.Count; i++)
                {
                    for (int j = 0; j < series[i].Points.Count; j++)
                    {
                        ChartPointRender2003 pt = series.GetInternalSeries(i).PointsInternal.getInternalChartPoint(j);
                        if (pt != null)
                        {
                            // XValue 1000 becomes 3, with 1000 kept in TempXValue. A zero or
                            // negative XValue is left as it is and the point is marked NotPlotted
                            // instead.
                            if (pt.XValue > 0)
                            {
                                pt.TempXValue = pt.XValue;
                                pt.XValue = Math.Log(pt.XValue, logBase);
                            }
                            else
                            {
                                pt.NotPlotted = true;
                            }
                        }

                    }
                }

                if (series.HasTrendline)
                {
                    for (int i = 0; i < series.GetTrendlines().Count; i++)
                    {
                        TrendlineRender2003 trend = (TrendlineRender2003)series.GetTrendlines()[i];
                        if (trend != null)
                        {

                            // Trendline Forward and Backward amounts are converted only when
                            // positive, e.g. Forward 100 becomes 2; zero or negative amounts are
                            // kept as they are.
                            if (trend.Forward > 0)
                            {
                                trend.Forward = Math.Log(trend.Forward, logBase);
                            }
                            
                            if (trend.Backward > 0)
                            {
                                trend.Backward = Math.Log(trend.Backward, logBase);
                            }
                        }
                    }
                }
            }

            if (valueAxis.IsLogarithmic)
            {
                for (int i = 0; i < series.Count; i++)
                {
                    for (int j = 0; j < series[i].Points.Count; j++)
                    {
                        ChartPointRender2003 pt = series.GetInternalSeries(i).PointsInternal.getInternalChartPoint(j);
                        if (pt != null)
                        {
                            // Same rule as for X: YValue 100 becomes 2, with 100 kept in
                            // TempYValue, and non-positive values mark the point NotPlotted.
                            if (pt.YValue > 0)
                            {
                                pt.TempYValue = pt.YValue;
                                pt.YValue = Math.Log(pt.YValue, logBase);
                            }
                            else
                            {
                                pt.NotPlotted = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion


    }
}
