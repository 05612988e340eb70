/*
 * Draws the series of 100%-stacked charts in the 2003-style renderer: time-scale columns and plain
 * category lines. Each value is shown as a share of the total absolute value of all same-type
 * series in its axis group at that category, scaled onto the value axis range. The column routine
 * places each series' column by its display order and clips it to the plot area. It also records
 * error-bar and drop-line data and hands series-line pieces to RenderSeriesLine. The line routine
 * computes stacked points for the target series (and for sibling series when high-low lines or
 * up/down bars need them), draws the line, then makes a second pass per category for high-low
 * lines and up/down bars, and finally draws markers.
 */
using System;
using System.Drawing;
using System.Collections;

using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        #region //Method:RenderTimeScaleColumnStacked100s(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect)
        /// <summary>
        /// Renders one series as 100%-stacked columns on a time-scale category axis. Returns a list
        /// of object[5] entries {series index, point index, clipped rectangle, category axis,
        /// drop-line-is-up flag}, one per drawn and plotted point. If the series has no display
        /// order among the stacked columns of its group, it returns an empty list, dropping any
        /// entries already collected.
        /// </summary>
        private static ArrayList RenderTimeScaleColumnStacked100s(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect)
        {
            ChartRender2003 chart = aSeries.Chart;
            AxisGroupTypeChart group = aSeries.AxisGroup;
            // Only series of this exact type in the same axis group count toward the column width
            // and the stacking order.
            ChartTypeChart type = ChartTypeChart.Column100PercentStacked;

            int seriesCount = chart.NSeriesInternal.Count;
            SeriesCollectionRender2003 seriesArray = chart.NSeriesInternal;
            int withSameTypeCount;
            // Percent settings become fractions, so an overlap of 50 becomes 0.5 and a gap width
            // of 150 becomes 1.5.
            float overlap = aSeries.Overlap / 100.0f;
            float gapWidth = aSeries.GapWidth / 100.0f;

            AxisRender2003 ca;
            AxisRender2003 va;
            ArrayList cla;
            if (group == AxisGroupTypeChart.PrimaryAxis)
            {
                ca = chart.CategoryAxisInternal;
                va = chart.ValueAxisInternal;
                withSameTypeCount = seriesArray.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, type);
                // Category labels are converted to integer date serials, using the chart's 1904
                // date-system flag, so they can be measured in base units.
                cla = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
            }
            else
            {
                ca = chart.Category2AxisInternal;
                va = chart.Value2AxisInternal;
                withSameTypeCount = seriesArray.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, type);
                cla = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
            }
            float ra0y = 0.0f;
            if (!va.IsPlotOrderReversed)
            {
                // ra0y is the pixel row of value zero. For axis 0..100 and height 200 it is
                // rect.Y+200, the bottom edge; for -100..100 it is rect.Y+100, the middle.
                ra0y = rect.Y + (float)va.MaxValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
            }
            else
            {
                // With a reversed value axis, the same distance is measured up from the bottom
                // edge instead.
                ra0y = rect.Bottom - (float)va.MaxValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
            }

            double minY = va.MinValue;
            double maxY = va.MaxValue;
            ArrayList lst = new ArrayList();
            int pointCount = cla.Count;
            TimeUnitChart baseUnit = ca.BaseUnitScale;
            int nMinX = (int)ca.MinValue;
            int nMaxX = (int)ca.MaxValue;
            int nWidth = 0;
            // Between categories, each base unit gets its own slot including both ends, hence +1.
            // On tick marks, columns sit on the unit boundaries, so the interval count is used,
            // kept at least 1 to avoid dividing by zero.
            if (ca.AxisBetweenCategories || aSeries.Chart.IsDataTableShown)
            {
                nWidth = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, nMaxX, nMinX, aSeries.Chart.IsDate1904) + 1;// points number

            }
            else
            {
                nWidth = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, nMaxX, nMinX, aSeries.Chart.IsDate1904);
                if (nWidth == 0)
                    nWidth = 1;
            }
            // Pixel width of one base unit; a 600-pixel plot with 6 units gives 100.
            double dUnitWidth = (double)rect.Width / nWidth;
            ArrayList bpa = new ArrayList();
            for (int pc = 0; pc < pointCount; pc++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(pc);
                // The unit is shared by n columns that overlap by the overlap fraction, plus one
                // gap. With unit 100, n=3, overlap 0 and gap 1.5 this gives 100/4.5 ≈ 22.2; with
                // overlap 0.5 it gives 100/3.5 ≈ 28.6.
                float pointWidth = (float)(dUnitWidth / (withSameTypeCount - overlap * (withSameTypeCount - 1) + gapWidth));
                float overlapLacunaInPointWidth = pointWidth * overlap;
                float gapWidthInPointWidth = pointWidth * gapWidth;
                // The label is parsed back to an int, then snapped by FormatDateTime to the base
                // unit so that the slot count below is whole.
                int nXValue = int.Parse(cla[pc].ToString());
                nXValue = AxisHelperChart2003.FormatDateTime(baseUnit, nXValue, aSeries.Chart.IsDate1904);

                // The number of base units between the axis minimum and this date gives the slot's
                // offset from the left edge.
                int countbaseunit = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, nXValue, nMinX, aSeries.Chart.IsDate1904);
                float va_position = (float)(dUnitWidth * countbaseunit);
                // When categories sit on tick marks, the slot is centred on the tick, so it is
                // shifted left by half a unit.
                if (!ca.AxisBetweenCategories && !aSeries.Chart.IsDataTableShown)
                {
                    va_position -= (float)(dUnitWidth / 2.0);
                }
                float point_x = 0;

                if (ca.IsPlotOrderReversed)
                {
                    // Mirrored from the right edge; subtracting pointWidth makes point_x the left
                    // edge of a column whose right side sits at the mirrored slot position.
                    point_x = rect.X + rect.Width - va_position - gapWidthInPointWidth / 2 - pointWidth - 1;
                }
                else
                {
                    point_x = rect.X + va_position + gapWidthInPointWidth / 2 + 1;
                }

                IList seriesList = seriesArray.GetSpecifiedSeriesListByOrder(group, type);
                // The display order decides how far this column shifts sideways and which earlier
                // series stack beneath it; -1 means the series is not among the matching series.
                int order = seriesArray.GetSpecifiedSeriesDisplayOrder(aSeries, group, new ChartTypeChart[] { type });
                if (order == -1)
                    return new ArrayList();
                int idx = aSeries.Index;
                if (ca.IsPlotOrderReversed)
                {
                    // Each earlier series moves the column by one width minus its overlap share;
                    // with width 28.6, overlap 0.5 and order 2 the shift is 28.6.
                    point_x -= order * (pointWidth - overlapLacunaInPointWidth);
                }
                else
                {
                    point_x += order * (pointWidth - overlapLacunaInPointWidth);
                }
                ArrayList pItemA = new ArrayList();
                if (point != null)
                {
                    double dy = point.YValue;
                    // Starts from this value and adds earlier series' values of the same sign
                    // (positive, or zero and below for a negative value), giving the far edge of
                    // this segment in the stack.
                    double sumValuePositive = dy;
                    double sumValueAbs = 0;
                    bool bvisible = false;
                    if (dy >= 0)
                    {
                        for (int i = 0; i < order; i++)
                        {
                            ChartPointRender2003 cp = ((SeriesRender2003)seriesList[i]).PointsInternal.getInternalChartPoint(pc);
                            if (cp != null)
                            {
                                double value = cp.YValue;
                                if (value > 0)
                                {
                                    sumValuePositive += value;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < order; i++)
                        {
                            ChartPointRender2003 cp = ((SeriesRender2003)seriesList[i]).PointsInternal.getInternalChartPoint(pc);
                            if (cp != null)
                            {
                                double value = cp.YValue;
                                if (value <= 0)
                                {
                                    sumValuePositive += value;
                                }
                            }
                        }
                    }
                    // The 100% total is the sum of absolute values of every matching series at
                    // this category.
                    for (int i = 0; i < seriesList.Count; i++)
                    {
                        ChartPointRender2003 cp = ((SeriesRender2003)seriesList[i]).PointsInternal.getInternalChartPoint(pc);
                        if (cp != null)
                        {
                            double value = cp.YValue;
                            sumValueAbs += Math.Abs(value);
                        }
                    }
                    // An all-zero category is skipped entirely, so neither the column nor the
                    // RenderSeriesLine call at the end of the loop happens for it.
                    if (sumValueAbs == 0.0)
                        continue;
                    // Heights are percentages mapped to the axis range. A value of 30 out of a
                    // total of 120 is 25%, which on axis 0..100 with height 200 is 50 px; a
                    // cumulative 60 gives an offset of 100 px from the zero row.
                    float point_height = (float)(Math.Abs(dy) * 100 / sumValueAbs / (va.MaxValue - va.MinValue) * (float)(rect.Height));
                    float point_y = (float)((Math.Abs(sumValuePositive)) * 100 / sumValueAbs / (va.MaxValue - va.MinValue) * (float)(rect.Height));
                    // A zero-height segment sets bvisible, which later stops RenderColumn for this
                    // point while still recording its drop-line entry.
                    if (point_height == 0)
                    {
                        bvisible = true;
                    }

                    ErrorBarRender2003 aErrorBar = aSeries.YErrorBarInternal;
                    if (aErrorBar != null && aErrorBar.DisplayType != ErrorBarDisplayTypeChart.None)
                    {
                        if (!point.NotPlotted)
                        {
                            // The error bar is centred horizontally on the column and starts at
                            // the zero row; it is then moved to the stacked edge below.
                            PointF aCenterPosition = new PointF(point_x + pointWidth / 2, ra0y);
                            double aMinusValue = 0, aPlusValue = 0;
                            float aMinusValueInPixel = 0, aPlusValueInPixel = 0;
                            if (aErrorBar != null)
                            {
                                switch (aErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        aMinusValue = aErrorBar.Amount;
                                        aPlusValue = aMinusValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        // Percent error is taken from the raw value and then
                                        // rescaled like the other amounts.
                                        aMinusValue = aErrorBar.Amount * dy / 100.0;
                                        aPlusValue = aMinusValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        // Custom amounts fall back to 0 when their lists are
                                        // shorter than the point index.
                                        aMinusValue = aErrorBar.MinusValue.Count > pc ? aErrorBar.ConvertObjectToDouble(aErrorBar.MinusValue[pc]) : 0;
                                        aPlusValue = aErrorBar.PlusValue.Count > pc ? aErrorBar.ConvertObjectToDouble(aErrorBar.PlusValue[pc]) : 0;
                                        break;
                                }
                                // Error amounts are put on the same percent-of-total scale as the
                                // columns; 12 out of 120 becomes 10, which is 20 px on axis 0..100
                                // with height 200.
                                aPlusValue = aPlusValue * 100 / sumValueAbs;
                                aMinusValue = aMinusValue * 100 / sumValueAbs;
                                aMinusValueInPixel = (float)aMinusValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
                                aPlusValueInPixel = (float)aPlusValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
                                if (!va.IsPlotOrderReversed)
                                {
                                    if (dy < 0.0)
                                    {
                                        aCenterPosition.Y += point_y;
                                    }
                                    else
                                    {
                                        aCenterPosition.Y -= point_y;
                                    }
                                }
                                else
                                {
                                    if (dy < 0.0)
                                    {
                                        aCenterPosition.Y -= point_y;
                                    }
                                    else
                                    {
                                        aCenterPosition.Y += point_y;
                                    }
                                }
                            }
                            aErrorBar.AddErrorBarInfo(aCenterPosition, aMinusValueInPixel, aPlusValueInPixel);
                        }
                    }
                    // Turns the stacked offset into the rectangle's top edge. With ra0y 300,
                    // offset 100 and height 50, a positive value gets top 200 (spanning 200..250),
                    // and a negative value gets top 350 (spanning 350..400). A reversed axis swaps
                    // the two formulas.
                    if (!va.IsPlotOrderReversed)
                    {
                        if (dy < 0.0)
                        {
                            point_y = ra0y + point_y - point_height;
                        }
                        else
                        {
                            point_y = ra0y - point_y;
                        }
                    }
                    else
                    {
                        if (dy < 0.0)
                        {
                            point_y = ra0y - point_y;
                        }
                        else
                        {
                            point_y = ra0y + point_y - point_height;
                        }
                    }
                    // With the +1 below, a bordered column keeps its computed height and an
                    // unbordered one grows by one pixel.
                    if (point.BorderInternal.IsVisible)
                        point_height--;
                    RectangleF rectangle = new RectangleF(point_x, point_y, pointWidth, point_height + 1);
                    // An unclipped copy is kept so the drop-line direction is judged from the full
                    // column rather than the clipped part.
                    RectangleF dropLineRectangle = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                    // Vertical clipping to the plot area; the bottom check allows one pixel of
                    // spill.
                    if (rectangle.Y < rect.Y)
                    {
                        rectangle.Height -= (rect.Y - rectangle.Y);
                        rectangle.Y = rect.Y;
                    }
                    if (rectangle.Bottom > rect.Bottom + 1)
                    {
                        rectangle.Height -= (rectangle.Bottom - rect.Bottom);
                    }
                    // Only columns that overlap the plot horizontally are processed, and they are
                    // trimmed on whichever side sticks out.
                    if (rectangle.Right >= rect.X && rectangle.Left <= rect.Right)
                    {
                        if (rectangle.X < rect.X)
                        {
                            rectangle.Width -= (rect.X - rectangle.X);
                            rectangle.X = rect.X;
                        }
                        else if (rectangle.Right > rect.Right)
                        {
                            rectangle.Width -= (rectangle.Right - rect.Right);
                        }
                        // Columns clipped narrower than about a third of their full width are
                        // dropped; with width 28 the clipped width plus 1 must reach 9.
                        if ((rectangle.Width + 1) >= (pointWidth - 1) / 3.0f)
                        {
                            // The column colour comes from the palette by series index.
                            if (!bvisible & !point.NotPlotted) RenderColumn(g, point, rectangle, aSeries.Chart.Palette(aSeries.UseExcel4Palette).GetColor(idx), ra0y, va);
                            bool bDropLineIsUp;
                            // A drop line points up when the column centre lies above the zero
                            // row. A zero value points up unless the value axis is reversed.
                            if ((dropLineRectangle.Y + dropLineRectangle.Height / 2) < ra0y)
                            {
                                bDropLineIsUp = true;
                            }
                            else
                            {
                                if (dy == 0)
                                {
                                    if (!va.IsPlotOrderReversed)
                                    {
                                        bDropLineIsUp = true;
                                    }
                                    else
                                    {
                                        bDropLineIsUp = false;
                                    }
                                }
                                else
                                {
                                    bDropLineIsUp = false;
                                }
                            }
                            object[] dropLineArray = new object[5] { idx, pc, rectangle, ca, bDropLineIsUp };
                            // Not-plotted points still take part in layout but add no drop-line
                            // entry.
                            if (!point.NotPlotted) lst.Add(dropLineArray);
                            if (aSeries.HasSeriesLines)
                            {
                                // Series-line items are only filled for drawn columns; otherwise
                                // an empty list reaches RenderSeriesLine.
                                pItemA.Add(rectangle);
                                pItemA.Add(bDropLineIsUp);
                            }
                        }
                    }
                }
                // bpa is one list shared across all categories and passed by reference, so
                // RenderSeriesLine can carry data from one call to the next.
                RenderSeriesLine(g, aSeries, ref bpa, pItemA);
            }
            return lst;
        }

        #endregion
        #region // Method: RenderLineStacked100s(AbstractGraphics g,SeriesRender2003 aSeries, Rectangle rect,float categoryAxisY, int maxPointsCount)

        /// <summary>
        /// Renders one series of a 100%-stacked line chart (with or without markers). categoryAxisY
        /// is the row where drop lines end, and maxPointsCount is the number of categories walked.
        /// Returns object[4] entries {series index, point index, pixel position, category axis},
        /// one for each point of this series whose data label should be shown.
        /// </summary>
        internal static ArrayList RenderLineStacked100s(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, int maxPointsCount)
        {
            ChartRender2003 chart = aSeries.Chart;
            // Both line variants are stacked together as one group.
            ChartTypeChart[] types = new ChartTypeChart[2] { ChartTypeChart.Line100PercentStacked, ChartTypeChart.Line100PercentStackedWithDataMarkers };
            AxisGroupTypeChart group = aSeries.AxisGroup;
            AxisRender2003 ca;
            AxisRender2003 va;
            if (group == AxisGroupTypeChart.PrimaryAxis)
            {
                ca = chart.CategoryAxisInternal;
                va = chart.ValueAxisInternal;
            }
            else
            {
                ca = chart.Category2AxisInternal;
                va = chart.Value2AxisInternal;
            }

            if (ca.CategoryType == CategoryTypeChart.TimeScale)
            {
                // Time-scale category axes are handled by a separate routine, and none of the code
                // below runs for them.
                return RenderTimeScaleLineStacked100s(g, aSeries, rect, categoryAxisY);
            }
            //draw the line of this series

            float ra0y = 0f;
            if (!va.IsPlotOrderReversed)
            {
                // Same zero-row calculation as for columns, so ra0y is where a 0% point would lie.
                ra0y = rect.Y + ((float)va.MaxValue / (float)(va.MaxValue - va.MinValue)) * (float)rect.Height;
            }
            else
            {
                ra0y = rect.Bottom - ((float)va.MaxValue / (float)(va.MaxValue - va.MinValue)) * (float)rect.Height;
            }

            SeriesCollectionRender2003 seriesArray = chart.NSeriesInternal;
            float gapWidth = aSeries.GapWidth / 100.0f;
            double minY = va.MinValue;
            double maxY = va.MaxValue;
            bool bDrawingDropLines = aSeries.HasDropLines;
            LineRender aDropLines = aSeries.DropLinesInternal;
            LineRender aHighLowLines = aSeries.HighLowLinesInternal;
            ChartFrameRender2003 aUpBars = aSeries.UpBarsInternal;
            ChartFrameRender2003 aDownBars = aSeries.DownBarsInternal;
            ArrayList alPLT = new ArrayList();

            int nWidth = 0;
            int pointCount = maxPointsCount;

            // For a combined scatter axis the width comes from the axis maximum, though the point
            // loops still run to maxPointsCount.
            if (ca.IsCombineScatter)
            {
                pointCount = (int)ca.MaxValue;
            }

            // Between categories, each of n points gets a slot and sits at its centre; otherwise
            // points sit on n-1 intervals, kept at least 1. Five points on 400 px give 80-px slots
            // or 100-px spacing.
            if (ca.AxisBetweenCategories || aSeries.Chart.IsDataTableShown)
            {
                nWidth = pointCount;// points number
            }
            else
            {
                nWidth = pointCount - 1;
                if (nWidth == 0)
                    nWidth = 1;
            }
            double dUnitWidth = (double)rect.Width / (double)(nWidth);
            ArrayList alPX = new ArrayList();
            ArrayList alValues = new ArrayList();

            IList seriesList = seriesArray.GetSpecifiedSeriesListByOrder(group, types);
            // Sibling series are only processed when up/down bars or high-low lines need their
            // positions, and never while the chart is calculating; drawing, drop lines and labels
            // stay limited to aSeries.
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2003 aSR = (SeriesRender2003)seriesList[i];
                if (chart.IsCalculating && !aSR.Equals(aSeries))
                    continue;
                if (!aSeries.HasUpDownBars && !aSeries.HasHighLowLines && !aSR.Equals(aSeries))
                    continue;
                int order = seriesArray.GetSpecifiedSeriesDisplayOrder(aSR, group, types);
                int idx = aSR.Index;
                ArrayList alAllPoints = new ArrayList();
                IntArrayList ial = new IntArrayList();
                ChartPointCollectionRender2003 points = aSR.PointsInternal;
                // Every category index adds an entry to alAllPoints and ial (null when missing),
                // so list positions line up with category indices.
                for (int pc = 0; pc < maxPointsCount; pc++)
                {
                    ChartPointRender2003 point = points.getInternalChartPoint(pc);
                    if (point != null)
                    {
                        // The x offset is the category index times the unit plus one pixel, plus
                        // half a unit between categories; unit 80 and pc 2 give 161+40=201.
                        double pX = (float)dUnitWidth * pc + 1;
                        if (ca.AxisBetweenCategories || aSeries.Chart.IsDataTableShown)
                            pX += (float)(dUnitWidth / 2.0);
                        if (ca.IsPlotOrderReversed)
                        {
                            pX = rect.X + rect.Width - pX;
                        }
                        else
                        {
                            pX = rect.X + pX;
                        }

                        double dy = point.YValue;
                        // As for columns, the running sum adds earlier series of the same sign, so
                        // the point marks the edge of its stack.
                        double sumValuePositive = dy;
                        double sumValueAbs = 0;
                        if (dy >= 0)
                        {
                            for (int yi = 0; yi < order; yi++)
                            {
                                ChartPointRender2003 cp = ((SeriesRender2003)seriesList[yi]).PointsInternal.getInternalChartPoint(pc);
                                if (cp != null)
                                {
                                    double value = cp.YValue;
                                    if (value > 0)
                                    {
                                        sumValuePositive += value;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int yi = 0; yi < order; yi++)
                            {
                                ChartPointRender2003 cp = ((SeriesRender2003)seriesList[yi]).PointsInternal.getInternalChartPoint(pc);
                                if (cp != null)
                                {
                                    double value = cp.YValue;
                                    if (value <= 0)
                                    {
                                        sumValuePositive += value;
                                    }
                                }
                            }
                        }
                        for (int yi = 0; yi < seriesList.Count; yi++)
                        {
                            ChartPointRender2003 cp = ((SeriesRender2003)seriesList[yi]).PointsInternal.getInternalChartPoint(pc);
                            if (cp != null)
                            {
                                double value = cp.YValue;
                                sumValueAbs += Math.Abs(value);
                            }
                        }
                        float point_y;
                        // An all-zero category puts the point on the zero row instead of dividing
                        // by zero.
                        if (sumValueAbs == 0)
                        {
                            point_y = 0;
                        }
                        else
                        {
                            // Cumulative 60 out of a total of 120 on axis 0..100 with height 200
                            // gives an offset of 100 px.
                            point_y = (float)Math.Abs(sumValuePositive) * 100 / ((float)sumValueAbs) / (float)(va.MaxValue - va.MinValue) * rect.Height;
                        }
                        // The error bar of aSeries is evaluated for every processed series but
                        // recorded only for aSeries' own plotted points.
                        ErrorBarRender2003 aErrorBar = aSeries.YErrorBarInternal;
                        if (aErrorBar != null && aErrorBar.DisplayType != ErrorBarDisplayTypeChart.None)
                        {
                            PointF aCenterPosition = new PointF((float)pX, ra0y);
                            double aMinusValue = 0, aPlusValue = 0;
                            float aMinusValueInPixel = 0, aPlusValueInPixel = 0;
                            if (aErrorBar != null && !point.NotPlotted)
                            {
                                switch (aErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        aMinusValue = aErrorBar.Amount;
                                        aPlusValue = aMinusValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        aMinusValue = aErrorBar.Amount * point.YValue / 100.0;
                                        aPlusValue = aMinusValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        aMinusValue = aErrorBar.MinusValue.Count > pc ? aErrorBar.ConvertObjectToDouble(aErrorBar.MinusValue[pc]) : 0;
                                        aPlusValue = aErrorBar.PlusValue.Count > pc ? aErrorBar.ConvertObjectToDouble(aErrorBar.PlusValue[pc]) : 0;
                                        break;
                                }
                                // Error amounts are rescaled to percent of total, with 0 when the
                                // category total is zero.
                                aPlusValue = sumValueAbs == 0 ? 0 : aPlusValue * 100 / sumValueAbs;
                                aMinusValue = sumValueAbs == 0 ? 0 : aMinusValue * 100 / sumValueAbs;
                                aMinusValueInPixel = (float)aMinusValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
                                aPlusValueInPixel = (float)aPlusValue / (float)(va.MaxValue - va.MinValue) * (float)rect.Height;
                                if (!va.IsPlotOrderReversed)
                                {
                                    if (point.YValue < 0.0)
                                    {
                                        aCenterPosition.Y += point_y;
                                    }
                                    else
                                    {
                                        aCenterPosition.Y -= point_y;
                                    }
                                }
                                else
                                {
                                    if (point.YValue < 0.0)
                                    {
                                        aCenterPosition.Y -= point_y;
                                    }
                                    else
                                    {
                                        aCenterPosition.Y += point_y;
                                    }
                                }
                            }
                            if (aSR.Equals(aSeries) && !point.NotPlotted) aErrorBar.AddErrorBarInfo(aCenterPosition, aMinusValueInPixel, aPlusValueInPixel);
                        }
                        // Unlike a column's top edge, the line point sits exactly at the stacked
                        // edge, above or below ra0y according to sign and axis direction.
                        if (!va.IsPlotOrderReversed)
                        {
                            if (point.YValue < 0.0)
                            {
                                point_y = ra0y + point_y;
                            }
                            else
                            {
                                point_y = ra0y - point_y;
                            }
                        }
                        else
                        {
                            if (point.YValue < 0.0)
                            {
                                point_y = ra0y - point_y;
                            }
                            else
                            {
                                point_y = ra0y + point_y;
                            }
                        }
                        PointF pointPosition = new PointF((float)pX, (float)point_y);
                        alAllPoints.Add(pointPosition);
                        ial.Add(pc);
                        if (aSR.Equals(aSeries))
                        {
                            if (bDrawingDropLines)
                                LineHelperChart2003.RenderLine(g, (float)pX, (float)point_y, (float)pX, categoryAxisY, aDropLines);
                            // alValues keeps this series' positions, null for missing ones, for
                            // the marker pass at the end.
                            alValues.Add(pointPosition);
                            // Label entries are added only for plotted points that pass
                            // IsLineDataLabelShown against the axis range.
                            if (point.NotPlotted == false && IsLineDataLabelShown(point, maxY, minY))
                            {
                                object[] objsPointInfo = new object[] { idx, pc, pointPosition, ca };
                                alPLT.Add(objsPointInfo);
                            }
                        }
                    }
                    else
                    {
                        alAllPoints.Add(null);
                        ial.Add(pc);
                        if (aSR.Equals(aSeries))
                        {
                            alValues.Add(null);
                        }
                    }
                }

                if (aSR.Equals(aSeries))
                {
                    // The pen is created per series draw and disposed right after the line is
                    // rendered.
                    GarmenixPen aPen = LineHelperChart2003.GetLinePen(aSR.LineInternal);
                    ColumnHelperChart2003.RenderLineByPointList(g, aSR, alAllPoints, ial, aPen, rect);
                    aPen.Dispose();
                }
                // Each processed series adds one position list to alPX; skipped series add
                // nothing.
                alPX.Add(alAllPoints);
            }
            // The second pass works per category across the collected series: it finds the lowest
            // and highest pixel rows for high-low lines and the first and last entries for up/down
            // bars.
            for (int i = 0; i < maxPointsCount; i++)
            {
                bool bPointVisible = false;
                bool bLineVisible = false;
                float maxV = 0;
                float minV = 0;
                float categoryAxisX = 0;
                bool bFirstPoint = false, bLastPoint = false;
                float upBarMinY = 0;
                float downBarMaxY = 0;

                for (int j = 0; j < alPX.Count; j++)
                {
                    ArrayList apointy = (ArrayList)alPX[j];
                    SeriesRender2003 srj = (SeriesRender2003)seriesList[j];
                    ChartPointRender2003 chartPoint = srj.PointsInternal.getInternalChartPoint(i);
                    if (chartPoint != null)
                    {
                        // Points with an X error or a #N/A value are left out of both the extremes
                        // and the bars.
                        if (chartPoint.IsXValueError || chartPoint.YValueIsErrorNA) { continue; }
                    }
                    if (apointy.Count > i)
                    {
                        if (apointy[i] != null)
                        {
                            PointF pp = (PointF)apointy[i];
                            categoryAxisX = pp.X;
                            // The first visible point seeds maxV. The second sets both ends and
                            // marks that a line can be drawn; later points only widen the range,
                            // with maxV holding the larger pixel y.
                            if (!bPointVisible)
                            {
                                maxV = pp.Y;
                                bPointVisible = true;
                            }
                            else
                            {
                                if (!bLineVisible)
                                {
                                    if (maxV < pp.Y)
                                    {
                                        minV = maxV;
                                        maxV = pp.Y;
                                        bLineVisible = true;

                                    }
                                    else
                                    {
                                        minV = pp.Y; ;
                                        bLineVisible = true;
                                    }
                                }
                                else
                                {
                                    if (maxV < pp.Y)
                                    {
                                        maxV = pp.Y;
                                    }
                                    if (minV > pp.Y)
                                    {
                                        minV = pp.Y;
                                    }

                                }
                            }
                            // The first series supplies the up/down bar start. The last collected
                            // series supplies its end.
                            if (j == 0)
                            {
                                upBarMinY = pp.Y;
                                bFirstPoint = true;
                            }
                            else if (j == alPX.Count - 1)
                            {
                                downBarMaxY = pp.Y;
                                bLastPoint = true;

                            }
                        }
                    }
                }
                // A high-low line needs at least two visible points. ReviseLineByPlotArea may
                // adjust the ends and decides whether the line is drawn.
                if (aSeries.HasHighLowLines && bPointVisible && bLineVisible)
                {
                    if (ReviseLineByPlotArea(va.MajorTickLength, rect, ref categoryAxisX, ref maxV, ref categoryAxisX, ref minV))
                        LineHelperChart2003.RenderLine(g, categoryAxisX, maxV, categoryAxisX, minV, aHighLowLines);
                }
                if (aSeries.HasUpDownBars)
                {
                    // Both ends are required; with a single collected list only the j == 0 branch
                    // runs, so no bar is drawn.
                    if (bFirstPoint && bLastPoint)
                    {
                        // Bar width is the unit divided by one plus the gap; unit 80 and gap 1.5
                        // give 32.
                        int barWidth = (int)(dUnitWidth / (1.0f + gapWidth));
                        RectangleF rt = new RectangleF();
                        // When the first series' point is at or above the last series' point on
                        // screen, the down-bar format is used, otherwise the up-bar format; the
                        // rectangle always spans the two rows.
                        if (upBarMinY <= downBarMaxY)
                        {
                            rt.Width = barWidth;
                            rt.Height = downBarMaxY - upBarMinY;
                            rt.X = categoryAxisX - rt.Width / 2.0f;
                            rt.Y = upBarMinY;
                            RenderUpDownBar(g, aDownBars, rt);
                        }
                        else
                        {
                            rt.Width = barWidth;
                            rt.Height = upBarMinY - downBarMaxY;
                            rt.X = categoryAxisX - rt.Width / 2.0f;
                            rt.Y = downBarMaxY;
                            RenderUpDownBar(g, aUpBars, rt);
                        }
                    }
                }
            }
            // Markers of aSeries are drawn last, over its line and any bars, with null entries
            // marking missing points.
            RenderMarkerByPointList(g, aSeries, alValues, rect);
            return alPLT;
        }

        #endregion
    }
}
