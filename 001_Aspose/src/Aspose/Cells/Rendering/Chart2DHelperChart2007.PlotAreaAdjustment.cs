/*
 * Computes where the two axes of a 2D chart cross in pixel terms, and shrinks or grows the plot
 * rectangle or the chart's bounding box so that tick labels and display-unit labels fit. The two
 * coordinate methods map an axis crossing value onto a pixel span. On the way they clamp the
 * crossing to the axis range and write it back to the axis's CrossAt. SetTickLabelPosition turns
 * the label-position setting into the codes 0 (none), 1 (low), 2 (high) and 3 (next to axis). The
 * Adjust methods read those codes. When the plot area is auto-sized they cut space from the passed
 * rectangle; otherwise they mostly enlarge the chart's bounding box fields. AdjuctInvalidPlotArea
 * then pulls a user-set bounding box back inside the chart's width and height.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        #region fields
        /// <summary>
        /// Multiplier on the category axis's MajorTickLength, used only when a high-positioned
        /// category axis has a OneSideAxis, to take extra height from the plot rectangle.
        /// </summary>
        internal const int PlotBlank = 10;
        #endregion

        #region method
        //find the corresponding coordinate of CategoryAxias
        internal static float GetCoordinateOfCategoryAxis(AxisRender2007 valueAxis, int jumping_off, int length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2007 nSeries)
        {

            // Casts both integers to float and defers to the float overload, so both overloads
            // give the same result and write the same clamped CrossAt back to the axis.
            return GetCoordinateOfCategoryAxis(valueAxis, (float)jumping_off, (float)length, isDisplayAxisSameAsBar, nSeries);

        }

        //find the corresponding coordinate of CategoryAxias
        internal static float GetCoordinateOfCategoryAxis(AxisRender2007 valueAxis, float jumping_off, float length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2007 nSeries)
        {

            // Returns the pixel position, inside the span starting at jumping_off and running for
            // length, where the category axis crosses the value axis. It also stores the clamped
            // crossing back into valueAxis.CrossAt.
            float nres = 0;
            //If the Chart is HorizontalBar,the plotOrder of the Axis need to be reversed.
            bool bres;
            // bres is true exactly when isDisplayAxisSameAsBar and IsPlotOrderReversed differ.
            // When it is false the position is measured from the maximum end of the span, and when
            // it is true from the minimum end.
            if (isDisplayAxisSameAsBar)
            {
                if (valueAxis.IsPlotOrderReversed)
                {
                    bres = false;
                }
                else
                {
                    bres = true;
                }
            }
            else
            {
                if (valueAxis.IsPlotOrderReversed)
                {
                    bres = true;
                }
                else
                {
                    bres = false;
                }
            }

            double CrossAt;
            // On a logarithmic axis, the crossing, max and min are converted with GetLogValue, so
            // the interpolation below is linear in log space. The clamped result is turned back
            // with GetPowerValue before it is stored.
            if (valueAxis.IsLogarithmic)
            {
                CrossAt = valueAxis.GetLogValue(valueAxis.CrossAt);
            }
            else
            {
                CrossAt = valueAxis.CrossAt;
            }
            double dbMax;
            if (valueAxis.IsLogarithmic)
            {
                dbMax = valueAxis.GetLogValue(valueAxis.MaxValue);
            }
            else
            {
                dbMax = valueAxis.MaxValue;
            }
            double dbMin;
            if (valueAxis.IsLogarithmic)
            {
                dbMin = valueAxis.GetLogValue(valueAxis.MinValue);
            }
            else
            {
                dbMin = valueAxis.MinValue;
            }
            bool barReverse = false;
            // A zero-width range would divide by zero in the interpolation, so it yields 0 and
            // leaves CrossAt untouched.
            if (dbMax - dbMin == 0)
            {
                return 0;
            }
            // nSeries may be null here. When the first series is a bar chart and this is a hidden
            // secondary Y axis, barReverse swaps what Maximum and Minimum crossing mean.
            if (nSeries != null)
            {
                if (nSeries.GetInternalSeries(0).Type == ChartTypeChart.Bar && valueAxis.AxisType == AxisTypeChart.Y2 && !valueAxis.IsVisible)
                {
                    barReverse = true;
                }
            }
            if (valueAxis.CrossType == CrossTypeChart.Maximum)
            {
                CrossAt = barReverse ? dbMin : dbMax;
            }
            else if (valueAxis.CrossType == CrossTypeChart.Minimum)
            {
                CrossAt = barReverse ? dbMax : dbMin;
            }
            else
            {
                // Custom or automatic crossings are clamped into [dbMin, dbMax]. For example, a
                // CrossAt of 150 on a 0–100 axis becomes 100.
                if (CrossAt > dbMax)
                {
                    CrossAt = dbMax;
                }
                if (CrossAt < dbMin)
                {
                    CrossAt = dbMin;
                }
            }

            valueAxis.CrossAt = valueAxis.IsLogarithmic ? valueAxis.GetPowerValue(CrossAt) : CrossAt;
            // Example: min 0, max 100, cross 25, jumping_off 50, length 200. With bres false the
            // result is 50 + 0.75*200 = 200, and with bres true it is 50 + 0.25*200 = 100.
            if (!bres)
            {
                nres = (float)(jumping_off + ((dbMax - CrossAt) / (dbMax - dbMin)) * length);
            }
            else
            {
                nres = (float)(jumping_off + ((CrossAt - dbMin) / (dbMax - dbMin)) * length);
            }

            return nres;


        }

        //find the corresponding coordinate of ValueAxias
        internal static float GetCoordinateOfValueAxis(AxisRender2007 categoryAxis, int jumping_off, int length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2007 nSeries)
        {

            // Integer convenience overload: casts and delegates to the float version.
            return GetCoordinateOfValueAxis(categoryAxis, (float)jumping_off, (float)length, isDisplayAxisSameAsBar, nSeries);

        }

        //find the corresponding coordinate of ValueAxias
        internal static float GetCoordinateOfValueAxis(AxisRender2007 categoryAxis, float jumping_off, float length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2007 nSeries)
        {

            // nSeries must be non-null here. With no series it returns 0 without touching CrossAt,
            // because GetInternalSeries(0) below needs at least one series.
            if (nSeries.Count == 0)
            {
                return 0;
            }

            float nres = 0;
            //If the Chart is HorizontalBar,the plotOrder of the Axis need to be reversed.
            bool bres;
            // Same XOR rule as the category-axis version, but the formulas below use it the other
            // way round: here bres true measures from the maximum end.
            if (isDisplayAxisSameAsBar)
            {
                if (categoryAxis.IsPlotOrderReversed)
                {
                    bres = false;
                }
                else
                {
                    bres = true;
                }
            }
            else
            {
                if (categoryAxis.IsPlotOrderReversed)
                {
                    bres = true;
                }
                else
                {
                    bres = false;
                }
            }

            ChartRender2007 chart = categoryAxis.Chart;
            // Non-time category axes use category indices 1..N as their scale. Time-scale axes use
            // date serials counted in base units.
            if (categoryAxis.CategoryType != CategoryTypeChart.TimeScale)
            {

                // N is the largest point count of any series. One extra slot is added when labels
                // sit between categories or a data table is shown. For example, 5 points between
                // categories give a scale of 1..6, and a maximum of 1 or less is raised to 2 so
                // the range never collapses.
                int nValue = GetMaxPointsCount(nSeries.ListSeries);

                int nMaxValueChart = nValue;

                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    nMaxValueChart += 1;
                }
                int nMinValueChart = 1;

                if (nMaxValueChart <= nMinValueChart) nMaxValueChart = 2;
                double dbCross = categoryAxis.CrossAt;
                // Maximum and Minimum snap to the ends of the index scale. Any other crossing is
                // clamped into it.
                if (categoryAxis.CrossType == CrossTypeChart.Maximum)
                {
                    dbCross = nMaxValueChart;
                }
                else if (categoryAxis.CrossType == CrossTypeChart.Minimum)
                {
                    dbCross = nMinValueChart;
                }
                else
                {
                    if (dbCross > nMaxValueChart)
                    {
                        dbCross = nMaxValueChart;
                    }
                    else if (dbCross < nMinValueChart)
                    {
                        dbCross = nMinValueChart;
                    }
                }
                //if the ValueAxias is in X
                if (nSeries.GetInternalSeries(0).IsXValueSeries)
                {
                    dbCross = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.CrossAt) : categoryAxis.CrossAt;
                    double nMax = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
                    double nMin = categoryAxis.IsLogarithmic ? categoryAxis.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
                    if (nMax - nMin == 0)
                    {
                        return 0;
                    }
                    if (categoryAxis.CrossType == CrossTypeChart.Maximum)
                    {
                        dbCross = nMax;
                    }
                    else if (categoryAxis.CrossType == CrossTypeChart.Minimum)
                    {
                        dbCross = nMin;
                    }
                    else
                    {
                        if (dbCross > nMax)
                            dbCross = nMax;

                        if (dbCross < nMin)
                            dbCross = nMin;
                    }

                    // The clamped crossing is written back in linear units so later layout code
                    // reads a value within range.
                    categoryAxis.CrossAt = categoryAxis.IsLogarithmic ? categoryAxis.GetPowerValue(dbCross) : dbCross;

                    if (bres)
                    {
                        // Example: min 0, max 10, cross 2, jumping_off 0, length 100. With bres
                        // true this gives 80, and otherwise 20.
                        nres = (float)(jumping_off + ((nMax - dbCross) / (nMax - nMin)) * length);
                    }
                    else
                    {
                        nres = (float)(jumping_off + ((dbCross - nMin) / (nMax - nMin)) * length);
                    }
                }
                else//if the minValue is not the quantity value
                {
                    // Cannot be zero after the raise to 2 above. It only guards the division.
                    if (nMaxValueChart - nMinValueChart == 0)
                    {
                        return 0;
                    }
                    // Stores the index-based crossing, which may differ from the incoming CrossAt
                    // after snapping or clamping.
                    categoryAxis.CrossAt = dbCross;

                    if (bres)
                    {
                        // Example: scale 1..6, cross 1, length 250. With bres true the result is
                        // jumping_off + 250, and otherwise jumping_off + 0.
                        nres = (float)(jumping_off + ((nMaxValueChart - dbCross) / (nMaxValueChart - nMinValueChart)) * length);

                    }
                    else
                    {
                        nres = (float)(jumping_off + ((dbCross - nMinValueChart) / (nMaxValueChart - nMinValueChart)) * length);

                    }
                }
            }
            else
            {
                // On a date axis MaxValue and MinValue are truncated to whole date serials, and
                // the span is measured as a count of BaseUnitScale units.
                TimeUnitChart unit = categoryAxis.BaseUnitScale;
                int nMaxValueChart = (int)categoryAxis.MaxValue;
                int nMinValueChart = (int)categoryAxis.MinValue;
                int nCountMaxMin = 0;
                // Between-categories or data-table layout moves the maximum forward by one base
                // unit before counting. A zero count then returns 0.
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    nMaxValueChart = AxisHelperChart2007.GetNextScale(unit, unit, 1, nMaxValueChart, chart.IsDate1904);
                    nCountMaxMin = AxisHelperChart2007.GetCountOfbaseUnit(unit, nMaxValueChart, nMinValueChart, categoryAxis.Chart.IsDate1904);
                }
                else
                {
                    nCountMaxMin = AxisHelperChart2007.GetCountOfbaseUnit(unit, nMaxValueChart, nMinValueChart, categoryAxis.Chart.IsDate1904);
                    // Without the extra unit, a zero-length range is counted as one unit so the
                    // division below stays defined.
                    if (nCountMaxMin == 0)
                        nCountMaxMin = 1;
                }
                if (nCountMaxMin == 0)
                {
                    return 0;
                }
                // The stored crossing is normalised through FormatDateTime for the base unit, then
                // forced to the maximum for a Maximum crossing and clamped into [min, max].
                // Minimum is reached only through this clamp.
                int nCross = AxisHelperChart2007.FormatDateTime(unit, (int)categoryAxis.CrossAt, chart.IsDate1904);
                if (categoryAxis.CrossType == CrossTypeChart.Maximum)
                {
                    nCross = nMaxValueChart;
                }
                if (nCross > nMaxValueChart)
                {
                    nCross = nMaxValueChart;
                }
                else if (nCross < nMinValueChart)
                {
                    nCross = nMinValueChart;
                }
                categoryAxis.CrossAt = nCross;
                if (bres)
                {
                    // The distance from min to cross in base units, as a fraction of the total
                    // count, is scaled to length. With bres true it is measured back from the far
                    // end of the span. For example, cross 3 units into a 12-unit range with length
                    // 120 gives jumping_off + 30, or jumping_off + 90 when reversed.
                    nres = jumping_off + length - (float)AxisHelperChart2007.GetCountOfbaseUnit(unit, nCross, nMinValueChart, categoryAxis.Chart.IsDate1904) / ((float)nCountMaxMin) * length;
                }
                else
                {
                    nres = jumping_off + (float)AxisHelperChart2007.GetCountOfbaseUnit(unit, nCross, nMinValueChart, categoryAxis.Chart.IsDate1904) / ((float)nCountMaxMin) * length;
                }
            }
            return nres;

        }

        //To refresh the position of tickMarkLabels when any part changed.
        internal static void SetTickLabelPosition(AxisRender2007 labelAxis, AxisRender2007 otherAxis, SeriesCollectionRender2007 nSeries, ChartRender2007 chart)
        {
            // Reads the first series' ResembleType, so nSeries must hold at least one series. It
            // sets labelAxis.TickMarkLabelPosition from labelAxis's setting and otherAxis's
            // crossing and order. In the Automatic case it may also reset otherAxis.CrossAt.
            ChartTypeChart type = nSeries.GetInternalSeries(0).ResembleType;

            switch (labelAxis.TickLabelPosition)
            {
                case TickLabelPositionTypeChart.None:
                    labelAxis.TickMarkLabelPosition = 0;
                    break;
                // Low and High map to codes 1 and 2. They swap when the crossing axis is drawn in
                // reverse, so the labels stay on the same visual side as the minimum or maximum.
                case TickLabelPositionTypeChart.Low:
                    labelAxis.TickMarkLabelPosition = 1;
                    if (otherAxis.IsPlotOrderReversed)
                    {
                        labelAxis.TickMarkLabelPosition = 2;
                    }
                    break;
                case TickLabelPositionTypeChart.High:
                    labelAxis.TickMarkLabelPosition = 2;
                    if (otherAxis.IsPlotOrderReversed)
                    {
                        labelAxis.TickMarkLabelPosition = 1;
                    }
                    break;
                // Next-to-axis starts as code 3, the inner position. It becomes an edge code when
                // the crossing falls at an end of the other axis.
                case TickLabelPositionTypeChart.NextToAxis:
                    labelAxis.TickMarkLabelPosition = 3;
                    // Crossing at the maximum puts the labels at the high edge, or at the low edge
                    // when the other axis is reversed.
                    if (otherAxis.CrossType == CrossTypeChart.Maximum)
                    {
                        if (!otherAxis.IsPlotOrderReversed)
                        {
                            labelAxis.TickMarkLabelPosition = 2;
                        }
                        else
                        {
                            labelAxis.TickMarkLabelPosition = 1;
                        }
                    }
                    else if (otherAxis.CrossType == CrossTypeChart.Automatic)
                    {
                        if (otherAxis.AxisType == AxisTypeChart.Y || otherAxis.AxisType == AxisTypeChart.Y2)
                        {
                            otherAxis.CrossAt = 0;
                        }
                        else if (otherAxis.AxisType == AxisTypeChart.X || otherAxis.AxisType == AxisTypeChart.X2)
                        {
                            if (type == ChartTypeChart.Scatter || type == ChartTypeChart.Bubble)
                            {
                                otherAxis.CrossAt = 0;
                            }
                            else
                            {
                                otherAxis.CrossAt = otherAxis.MinValue;
                            }
                        }
                    }
                    // Only Custom and Minimum crossings are checked further. A crossing that lands
                    // on the minimum moves the labels to the low edge, or to the high edge when
                    // reversed.
                    if (otherAxis.CrossType == CrossTypeChart.Custom || otherAxis.CrossType == CrossTypeChart.Minimum)
                    {

                        // Non-time category X axes outside scatter and bubble charts are checked
                        // on the same 1..N index scale as GetCoordinateOfValueAxis. For a Minimum
                        // crossing dbCross becomes 1, which always moves the labels to an edge.
                        if (otherAxis.CategoryType != CategoryTypeChart.TimeScale && (otherAxis.AxisType == AxisTypeChart.X || otherAxis.AxisType == AxisTypeChart.X2)
                            && nSeries.GetInternalSeries(0).ResembleType != ChartTypeChart.Bubble && nSeries.GetInternalSeries(0).ResembleType != ChartTypeChart.Scatter)
                        {
                            int nValue = GetMaxPointsCount(nSeries.ListSeries);
                            int nMaxValueChart = nValue;
                            if (otherAxis.AxisBetweenCategories || chart.IsDataTableShown)
                            {
                                nMaxValueChart += 1;
                            }
                            int nMinValueChart = 1;

                            if (nMaxValueChart <= nMinValueChart) nMaxValueChart = 2;

                            double dbCross = otherAxis.CrossAt;
                            if (otherAxis.CrossType == CrossTypeChart.Maximum)
                            {
                                dbCross = nMaxValueChart;
                            }
                            else if (otherAxis.CrossType == CrossTypeChart.Minimum)
                            {
                                dbCross = nMinValueChart;
                            }
                            else
                            {
                                if (dbCross > nMaxValueChart)
                                {
                                    dbCross = nMaxValueChart;
                                }
                                else if (dbCross < nMinValueChart)
                                {
                                    dbCross = nMinValueChart;
                                }
                            }

                            //When the value of crossAt is minimum
                            if (!otherAxis.IsPlotOrderReversed)
                            {
                                if (dbCross == nMinValueChart)
                                {
                                    labelAxis.TickMarkLabelPosition = 1;
                                }
                            }
                            else
                            {
                                if (dbCross == nMinValueChart)
                                {
                                    labelAxis.TickMarkLabelPosition = 2;
                                }
                            }
                        }
                        else
                        {
                            // Numeric axes compare the raw CrossAt with MinValue. For funnel
                            // charts a negative minimum is treated as 0, so a crossing at or below
                            // 0 counts as the minimum.
                            double dbMin = otherAxis.MinValue;
                            if (dbMin < 0 && type == ChartTypeChart.Funnel)
                            {
                                dbMin = 0;
                            }
                            if (otherAxis.CrossAt <= dbMin)
                            {
                                //When the value of crossAt is minimum
                                if (!otherAxis.IsPlotOrderReversed)
                                {
                                    labelAxis.TickMarkLabelPosition = 1;
                                }
                                else
                                {
                                    labelAxis.TickMarkLabelPosition = 2;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        //To adjust its rect by valueAxis
        private static void AdjustRectByValueAxis(ChartRender2007 chart, AbstractGraphics g,
            AxisRender2007 valueAxis, Size labelSize, Size displayUnitSize, ref Rectangle rect,
            bool isDisplayAxisSameAsBar)
        {

            // Codes come from SetTickLabelPosition. In this branch the value-axis labels lie above
            // or below the plot, so heights are adjusted. In the other branch they lie left or
            // right, so widths are adjusted.
            if (isDisplayAxisSameAsBar)
            {
                switch (valueAxis.TickMarkLabelPosition)
                {
                    case 1:
                        // In this layout mode the label space is cut from the plot rectangle.
                        // Otherwise the rectangle is kept and the chart's bounding box is grown
                        // outward by the label size instead.
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            // Low labels take space at the bottom, so only the height shrinks. A
                            // result of zero or less is raised to 1 so the rectangle stays
                            // drawable.
                            rect.Height -= labelSize.Height;
                            rect.Height -= displayUnitSize.Height;

                            //To make sure that the Rect.Height is more than zero
                            if (rect.Height <= 0)
                            {
                                rect.Height = 1;
                            }
                        }
                        else
                        {
                            // With a kept rectangle the data table is pushed down by the label and
                            // unit height, and the box grows. The display-unit label's height is
                            // added only when one of its frame ratios to the chart is zero.
                            chart.ChartDataTableInternal.ActualRect.Y += labelSize.Height + displayUnitSize.Height;
                            chart.BoundingBox_Height += labelSize.Height;
                            if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0 || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
                            {
                                chart.BoundingBox_Height += displayUnitSize.Height;
                            }
                        }
                        break;
                    case 2:
                        // High labels take space at the top, so Y moves down by the same amount
                        // the height shrinks.
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            rect.Y += labelSize.Height;
                            rect.Height -= labelSize.Height;
                            rect.Y += displayUnitSize.Height;
                            rect.Height -= displayUnitSize.Height;
                        }
                        else
                        {
                            chart.BoundingBox_Y -= labelSize.Height;
                            chart.BoundingBox_Height += labelSize.Height;
                            if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0 || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
                            {
                                chart.BoundingBox_Y -= displayUnitSize.Height;
                                chart.BoundingBox_Height += displayUnitSize.Height;
                            }
                        }
                        break;
                    case 3:
                        // Next-to-axis labels sit inside the plot. The only change is a fixed
                        // 5-pixel cut when the plot is auto-sized and a data table is shown.
                        if (chart.PlotAreaInternal.IsSizeAuto)
                        {
                            if (chart.IsDataTableShown)
                            {
                                rect.Height -= 5;
                            }
                        }
                        break;
                    case 0:
                        break;
                }
                // Records the space the labels use: full plot width by label plus unit height.
                // Callers can read it after the adjustment.
                valueAxis.AxisSize = new Size(rect.Width, labelSize.Height + displayUnitSize.Height);
            }
            else
            {
                switch (valueAxis.TickMarkLabelPosition)
                {
                    case 1:
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            // Low labels sit at the left. Without a data table, X moves right and
                            // the width shrinks by label plus unit width.
                            if (!chart.IsDataTableShown)
                            {
                                rect.X += labelSize.Width;
                                rect.Width -= labelSize.Width;
                                rect.X += displayUnitSize.Width;
                                rect.Width -= displayUnitSize.Width;
                            }
                            else
                            {
                                // With a data table, the table's legend column already takes left
                                // space. Only the excess is taken: for example, labels 60 wide
                                // against a legend 45 wide move X by 15.
                                Size legendSize = chart.ChartDataTableInternal.LegendSize;
                                if (labelSize.Width + displayUnitSize.Width > legendSize.Width)
                                {
                                    rect.X += labelSize.Width + displayUnitSize.Width - legendSize.Width;
                                    rect.Width -= labelSize.Width + displayUnitSize.Width - legendSize.Width;

                                }
                            }
                        }
                        else
                        {
                            if (!chart.IsDataTableShown)
                            {
                                chart.BoundingBox_X -= labelSize.Width;
                                chart.BoundingBox_Width += labelSize.Width;
                                if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0 || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
                                {
                                    chart.BoundingBox_X -= displayUnitSize.Width;
                                    chart.BoundingBox_Width += displayUnitSize.Width;
                                }
                            }
                            else
                            {
                                Size legendSize = chart.ChartDataTableInternal.LegendSize;
                                // With a data table the display-unit width counts only when one
                                // frame ratio is zero. Otherwise only the label width's excess
                                // over the legend width grows the box.
                                if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0 || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
                                {
                                    if (labelSize.Width + displayUnitSize.Width > legendSize.Width)
                                    {
                                        chart.BoundingBox_X -= labelSize.Width + displayUnitSize.Width - legendSize.Width;
                                        chart.BoundingBox_Width += labelSize.Width + displayUnitSize.Width - legendSize.Width;
                                    }
                                }
                                else
                                {
                                    if (labelSize.Width > legendSize.Width)
                                    {
                                        chart.BoundingBox_X -= labelSize.Width - legendSize.Width;
                                        chart.BoundingBox_Width += labelSize.Width - legendSize.Width;
                                    }
                                }
                            }
                        }

                        break;
                    case 2:
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            // High labels sit at the right, so only the width shrinks.
                            rect.Width -= labelSize.Width;
                            rect.Width -= displayUnitSize.Width;
                        }
                        else
                        {
                            chart.BoundingBox_Width += labelSize.Width;
                            if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0 || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
                            {
                                chart.BoundingBox_Width += displayUnitSize.Width;
                            }
                        }
                        break;
                    case 0:
                    case 3:
                        break;
                }
                // Records the space the labels use: label plus unit width by full plot height.
                valueAxis.AxisSize = new Size(labelSize.Width + displayUnitSize.Width, rect.Height);
            }
        }

        //To modify the location and size of boundingBox and plotArea
        //To prevent the bad layout when user set the plot area
        private static void AdjuctInvalidPlotArea(ChartRender2007 chart, ref Rectangle plotArea)
        {
            // Applies only to a user-sized plot area. The bounding box is moved or cut so it lies
            // within the chart, and plotArea is moved or shrunk by the same amounts.
            if (chart.PlotArea.IsSizeAuto)
            {
                return;
            }
            if (chart.BoundingBox_X < 0)
            {
                // Moving the box from a negative X to 0 shifts the plot right by the same
                // distance, keeping its offset. For example, box X -20 and plot X 10 become 0 and
                // 30.
                int i = plotArea.X - chart.BoundingBox_X;
                chart.BoundingBox_X = 0;
                plotArea.X = i;
            }

            if (chart.BoundingBox_X + chart.BoundingBox_Width > chart.Width)
            {
                // If the right overflow is smaller than the box's X, both box and plot slide left
                // by the overflow. Otherwise the box is moved to 0 and the overflow that remains
                // is cut from both widths.
                int i = chart.BoundingBox_X + chart.BoundingBox_Width - chart.Width;
                if (i < chart.BoundingBox_X)
                {
                    chart.BoundingBox_X -= i;
                    plotArea.X -= i;
                }
                else
                {
                    // Example: chart width 400, box X 30, width 420, overflow 50. The box moves to
                    // X 0, the plot X drops by 30, and the remaining overflow of 20 is cut from
                    // both widths.
                    int h = plotArea.X - chart.BoundingBox_X;
                    chart.BoundingBox_X = 0;
                    plotArea.X = h;

                    i = chart.BoundingBox_X + chart.BoundingBox_Width - chart.Width;
                    chart.BoundingBox_Width -= i;
                    plotArea.Width -= i;
                }

            }

            // Top overflow is handled like left overflow. Bottom overflow is only cut from the
            // heights and never shifts the box up.
            if (chart.BoundingBox_Y < 0)
            {
                int i = plotArea.Y - chart.BoundingBox_Y;
                chart.BoundingBox_Y = 0;
                plotArea.Y = i;
            }

            if (chart.BoundingBox_Y + chart.BoundingBox_Height > chart.Height)
            {
                int i = chart.BoundingBox_Y + chart.BoundingBox_Height - chart.Height;
                chart.BoundingBox_Height -= i;
                plotArea.Height -= i;
            }
        }

        //To adjust its rect by categoryAxis
        private static void AdjustRectByCategoryAxis(ChartRender2007 chart, AbstractGraphics g,
            AxisRender2007 categoryAxis, Size labelSize, int labelOffset,
            ref Rectangle rect, bool isDisplayAxisSameAsBar, bool isTimeAxis)
        {
            // Snapshot of the incoming rectangle. The final size is kept at least a quarter of its
            // width or height, so large labels cannot squeeze the plot below that.
            Rectangle oldRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);

            float scale = 0.25f;
            // In this branch the category labels lie left or right of the plot, so widths change.
            // In the other branch they lie above or below, so heights change.
            if (isDisplayAxisSameAsBar)
            {
                switch (categoryAxis.TickMarkLabelPosition)
                {
                    case 1:
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            if (!chart.IsDataTableShown)
                            {
                                // Low labels sit at the left. The data-table case takes only the
                                // width beyond the table's legend column, as in
                                // AdjustRectByValueAxis.
                                rect.X += labelSize.Width + labelOffset;
                                rect.Width -= labelSize.Width + labelOffset;
                            }
                            else
                            {
                                Size legendSize = chart.ChartDataTableInternal.LegendSize;
                                if (labelSize.Width + labelOffset > legendSize.Width)
                                {
                                    rect.X += labelSize.Width + labelOffset - legendSize.Width;
                                    rect.Width -= labelSize.Width + labelOffset - legendSize.Width;
                                }
                            }
                        }
                        else
                        {
                            if (!chart.IsDataTableShown)
                            {
                                chart.BoundingBox_X -= labelSize.Width + labelOffset;
                                chart.BoundingBox_Width += labelSize.Width + labelOffset;
                            }
                            else
                            {
                                Size legendSize = chart.ChartDataTableInternal.LegendSize;
                                if (labelSize.Width + labelOffset > legendSize.Width)
                                {
                                    chart.BoundingBox_X -= labelSize.Width + labelOffset - legendSize.Width;
                                    chart.BoundingBox_Width += labelSize.Width + labelOffset - legendSize.Width;
                                }
                            }
                        }

                        break;
                    case 2:
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            rect.Width -= labelSize.Width + labelOffset;
                        }
                        else
                        {
                            chart.BoundingBox_Width += labelSize.Width + labelOffset;
                        }
                        break;
                    // Inner labels are fitted against the crossing axis, which may cut the plot or
                    // grow the box so a full label fits beside the crossing point.
                    case 3:
                        AxisRender2007 oAxis = AxisHelperChart2007.GetOtherAxis(categoryAxis);
                        AdjustRectByCategoryAxisForInner(oAxis, ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
                        break;

                    case 0:
                        break;
                }

                #region Update AxisOuterSize (TickMarkLableSize)

                // Records the label band: label width plus offset by final plot height. It is
                // recorded before the quarter-width floor is applied.
                categoryAxis.AxisSize = new Size(labelSize.Width + labelOffset, rect.Height);

                #endregion


                //Modify rectangle width to be at least 1/4 of original rectangle width
                if (rect.Width < (int)(oldRect.Width * scale))
                {
                    rect.Width = (int)(oldRect.Width * scale);
                }
            }
            else
            {
                //Under DataTable Mod,categoryAxisType should be TimeScale,
                //otherwise the the horizontal axis line in category axis
                //will not be shown when date axis group scale is hold between hours and months
                if (chart.IsDataTableShown && categoryAxis.CategoryType != CategoryTypeChart.TimeScale)
                {
                    categoryAxis.TickMarkLabelPosition = 0;
                    categoryAxis.MajorTickMark = TickMarkTypeChart.None;
                    categoryAxis.MinorTickMark = TickMarkTypeChart.None;
                    labelOffset = 0;
                }

                #region AdjustRectByCategoryAxis

                int tickLabelPosition = categoryAxis.TickMarkLabelPosition;
                // Box-and-whisker X axes are laid out as low labels whatever their stored code is.
                // The override is local and not written back to the axis.
                if (chart.Type == ChartTypeChart.BoxWhisker)
                {
                    if (categoryAxis.IsX)
                    {
                        tickLabelPosition = 1;
                    }
                }

                switch (tickLabelPosition)
                {
                    case 1:
                        // Equivalent to: PlotAreaInternal is auto-sized, or the plot area is
                        // neither auto-sized nor in inner mode, or the customized plot area is
                        // marked invalid. In those cases the label band is cut from the bottom of
                        // the rectangle.
                        if (!(!chart.PlotAreaInternal.IsSizeAuto && (chart.PlotArea.IsSizeAuto || chart.IsInnerMode)) || chart.IsCustomizedPlotAreaInvalid)
                        {
                            rect.Height -= labelSize.Height + labelOffset;
                        }
                        else
                        {
                            chart.BoundingBox_Height += labelSize.Height + labelOffset;


                            if (chart.IsDataTableShown)
                            {
                                // Measures the chart height left below the grown box. The data
                                // table moves down by the whole label band when it fits there, and
                                // otherwise by the band minus that space.
                                int height = chart.Height - chart.BoundingBox_Y - chart.BoundingBox_Height;

                                if (height >= labelSize.Height + labelOffset)
                                {
                                    chart.ChartDataTableInternal.ActualRect.Y += labelSize.Height + labelOffset;
                                }
                                else
                                {
                                    chart.ChartDataTableInternal.ActualRect.Y += labelSize.Height + labelOffset - height;
                                }
                            }
                        }
                        break;
                    case 2:
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            // A time-scale axis with a data table reserves 8 extra pixels beyond
                            // the label band. Other high axes with a OneSideAxis also give up
                            // MajorTickLength times PlotBlank of height.
                            if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                            {
                                rect.Y += labelSize.Height + labelOffset;
                                rect.Height -= labelSize.Height + labelOffset + 8;
                            }
                            else
                            {
                                rect.Y += labelSize.Height + labelOffset;
                                rect.Height -= labelSize.Height + labelOffset;
                                if (categoryAxis.OneSideAxis != null)
                                {
                                    rect.Height -= categoryAxis.MajorTickLength * PlotBlank;
                                }
                            }
                        }
                        else
                        {
                            if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                            {
                                chart.BoundingBox_Y -= labelSize.Height + labelOffset;
                                chart.BoundingBox_Height += labelSize.Height + labelOffset + 8;
                            }
                            else
                            {
                                chart.BoundingBox_Y -= labelSize.Height + labelOffset;
                                chart.BoundingBox_Height += labelSize.Height + labelOffset;
                            }
                        }
                        break;
                    case 3:
                        // Inner labels on a time-scale axis with a data table reserve a fixed 8
                        // pixels. All other inner cases go through
                        // AdjustRectByCategoryAxisForInner in both layout modes.
                        if (chart.PlotAreaInternal.IsSizeAuto || (!chart.PlotArea.IsSizeAuto && !chart.IsInnerMode))
                        {
                            if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                            {
                                rect.Height -= 8;
                            }
                            else
                            {
                                AxisRender2007 oAxis = AxisHelperChart2007.GetOtherAxis(categoryAxis);
                                AdjustRectByCategoryAxisForInner(oAxis, ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
                            }
                        }
                        else
                        {
                            if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                            {
                                chart.BoundingBox_Height += 8;
                            }
                            else
                            {
                                AxisRender2007 oAxis = AxisHelperChart2007.GetOtherAxis(categoryAxis);
                                AdjustRectByCategoryAxisForInner(oAxis, ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
                            }



                        }
                        break;

                    case 0:
                        break;
                }
                #region  Update AxisOuterSize(TickMarkLableSize)

                // Records the label band: full plot width by label height plus offset. It is
                // recorded before the quarter-height floor.
                categoryAxis.AxisSize = new Size(rect.Width, labelSize.Height + labelOffset);

                #endregion

                //Modify rectangle height to be at least 1/4 of original rectangle height
                if (rect.Height < (int)(oldRect.Height * scale))
                {
                    rect.Height = (int)(oldRect.Height * scale);
                }
                #endregion
            }
        }


        //To adjust its rect by categoryAxis for the inner TickMarkLabelPosition
        internal static void AdjustRectByCategoryAxisForInner(AxisRender2007 valueAxis,
            ref Rectangle plotArea, bool isDisplayAxisSameAsBar, Size labelSizeIn, int labelOffset)
        {
            // Despite its name, valueAxis receives the axis that the labels cross, from
            // GetOtherAxis. The label size is widened by labelOffset in both dimensions so the gap
            // is part of the space to reserve.
            Size labelSize = Aspose.Cells.Internal.Porting.PalDrawingUtil.DeepClone(labelSizeIn);
            #region Adjust plot area to reserve a whole label
            ChartRender2007 chart = valueAxis.Chart;

            labelSize.Width += labelOffset;
            labelSize.Height += labelOffset;

            // The extent runs vertically by default and horizontally when isDisplayAxisSameAsBar,
            // matching the direction of the crossing axis.
            float plotOrigion = plotArea.Y;
            float plotExtant = plotArea.Height;
            if (isDisplayAxisSameAsBar)
            {
                plotOrigion = plotArea.X;
                plotExtant = plotArea.Width;
            }

            double crossAt;

            // The crossing and range are taken in log space for logarithmic axes, then snapped or
            // clamped in the same way as GetCoordinateOfCategoryAxis, but without writing back to
            // the axis.
            if (valueAxis.IsLogarithmic)
            {
                crossAt = valueAxis.GetLogValue(valueAxis.CrossAt);
            }
            else
            {
                crossAt = valueAxis.CrossAt;
            }

            double dbMax;
            if (valueAxis.IsLogarithmic)
            {
                dbMax = valueAxis.GetLogValue(valueAxis.MaxValue);
            }
            else
            {
                dbMax = valueAxis.MaxValue;
            }

            double dbMin;
            if (valueAxis.IsLogarithmic)
            {
                dbMin = valueAxis.GetLogValue(valueAxis.MinValue);
            }
            else
            {
                dbMin = valueAxis.MinValue;
            }

            if (valueAxis.CrossType == CrossTypeChart.Maximum)
            {
                crossAt = dbMax;
            }
            else if (valueAxis.CrossType == CrossTypeChart.Minimum)
            {
                crossAt = dbMin;
            }
            else
            {
                if (crossAt > dbMax)
                    crossAt = dbMax;

                if (crossAt < dbMin)
                    crossAt = dbMin;
            }

            // Distance in pixels from the minimum end of the extent to the crossing. For example,
            // a crossing at 10% of a 400-pixel width is 40.
            float labelOrigion = (float)(((crossAt - dbMin) / (dbMax - dbMin)) * plotExtant);


            if (isDisplayAxisSameAsBar)
            {

                // Two passes. Each pass restores the original rectangle and box, then reserves
                // whatever part of the label does not fit between the crossing and the edge.
                int repeat = 2;
                Rectangle oriRect = Aspose.Cells.Internal.Porting.PalDrawingUtil.DeepClone(plotArea);
                int oriBoxX = chart.BoundingBox_X;
                int oriBoxWidth = chart.BoundingBox_Width;
                while (repeat > 0)
                {
                    plotArea = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);
                    chart.BoundingBox_X = oriBoxX;
                    chart.BoundingBox_Width = oriBoxWidth;

                    // For example, a label 100 wide with the crossing 40 from the edge leaves
                    // space 60. An auto-sized plot is narrowed by 60, and otherwise the box is
                    // widened by 60.
                    int space = (int)(labelSize.Width - labelOrigion);
                    if (space > 0)
                    {
                        if (chart.PlotAreaInternal.IsSizeAuto)
                        {
                            // The reserved strip goes on the minimum side: the right when the axis
                            // is reversed, otherwise the left, which also moves X.
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                plotArea.Width -= space;
                            }
                            else
                            {
                                plotArea.X += space;
                                plotArea.Width -= space;
                            }
                        }
                        else
                        {
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                chart.BoundingBox_Width += space;
                            }
                            else
                            {
                                chart.BoundingBox_X -= space;
                                chart.BoundingBox_Width += space;
                            }
                        }
                    }
                    // Rescales the crossing distance to the narrowed plot for the second pass.
                    // Continuing the example, 40*340/400 = 34, so the second pass reserves 66.
                    // When only the box grew, the width is unchanged and the distance stays the
                    // same.
                    labelOrigion = (plotArea.Width * labelOrigion) / (oriRect.Width);
                    repeat--;
                }
            }
            else
            {
                // Same two-pass fit for vertical extents, comparing label height with the
                // crossing's distance from the minimum end.
                int repeat = 2;
                Rectangle oriRect = Aspose.Cells.Internal.Porting.PalDrawingUtil.DeepClone(plotArea);
                int oriBoxY = chart.BoundingBox_Y;
                int oriBoxHeight = chart.BoundingBox_Height;
                while (repeat > 0)
                {
                    plotArea = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);
                    chart.BoundingBox_Y = oriBoxY;
                    chart.BoundingBox_Height = oriBoxHeight;

                    int space = (int)(labelSize.Height - labelOrigion);
                    if (space > 0)
                    {
                        if (chart.PlotAreaInternal.IsSizeAuto)
                        {
                            // When reversed, the minimum end is at the top, so Y moves down.
                            // Otherwise only the height shrinks and the strip comes off the
                            // bottom.
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                plotArea.Y += space;
                                plotArea.Height -= space;
                            }
                            else
                            {
                                plotArea.Height -= space;
                            }
                        }
                        else
                        {
                            // With a fixed plot, the box grows upward when reversed and downward
                            // otherwise.
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                chart.BoundingBox_Y -= space;
                                chart.BoundingBox_Height += space;
                            }
                            else
                            {
                                chart.BoundingBox_Height += space;
                            }
                        }
                    }
                    // Rescales the crossing distance by the new plot height over the original for
                    // the next pass, as in the horizontal case.
                    labelOrigion = (plotArea.Height * labelOrigion) / (oriRect.Height);
                    repeat--;
                }
            }
            #endregion
        }

        #endregion
    }
}
