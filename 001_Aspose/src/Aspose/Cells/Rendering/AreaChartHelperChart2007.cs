/*
 * Turns chart series into screen geometry for 2D and 3D area charts and paints them through the
 * series, point and axis renderers. The chart kinds are plain, stacked and 100% stacked, each with
 * a time-scale variant. Each entry point picks its axes, hands a time-scale category axis to a
 * twin method, maps every point's value to pixels against the plot rectangle or the chart walls,
 * and passes the resulting point rows to a fill routine. The fill routines first write positions
 * back onto the chart points (PositionRect, TopPoints, OnCategoryAxisPoints), then build polygons,
 * paint them and collect data label entries into the ArrayList that each entry point returns. The
 * 2D stacked methods draw one series per call, as the band between its cumulative row and the row
 * of the series below it, while the 3D stacked methods build every row and paint the whole stack
 * in one call.
 */
using System;
using System.Collections;

using Aspose;
using System.Drawing;
using Aspose.Cells;

using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Charts; using Aspose.Cells.Collections; using Aspose.Cells.Rendering; using Aspose.Cells.Rendering.Figures;

using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds only static methods and no fields, so it carries no state between calls; every method
    /// works on its arguments and on the chart, series, axis and point renderers reached through
    /// them.
    /// </summary>
    struct AreaChartHelperChart2007
    {
        #region Area
        /// <summary>
        /// Computes pixel points for one plain 2D area series on the plot rectangle and passes them
        /// to FillArea, which records positions, collects labels and paints. The returned list
        /// holds one object array per data label. categoryAxisY is the pixel row of the category
        /// axis, which forms the base of the area, and categoryAxisCrossAt is the value at which
        /// that axis crosses the value axis. A time-scale category axis is delegated to
        /// RenderTimeScaleAreas.
        /// </summary>
        internal static ArrayList RenderAreas(
            AbstractGraphics g,
            ChartRender2007 chart,
            SeriesRender2007 aSeries,
            Rectangle plotAreaRect,
            float categoryAxisY,
            double categoryAxisCrossAt,
            int maxPointsCount)
        {
            // Created before any early return, so callers receive a list on every path, empty when
            // nothing is drawn.
            ArrayList dataLabelParameters = new ArrayList();

            // An area needs at least two categories; with zero or one, nothing is drawn and
            // nothing is recorded on the points.
            if (maxPointsCount < 2)
            {
                return dataLabelParameters;
            }

            AxisGroupTypeChart type = aSeries.AxisGroup;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;

            // A series on the primary group uses the primary category and value axes; any other
            // group value selects the secondary pair.
            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            // On a time-scale axis, x depends on each category's date distance from the axis
            // minimum, not on the point index. The crossing value is forwarded before the
            // logarithmic conversion below and is narrowed to float.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleAreas(g, chart, aSeries, plotAreaRect, categoryAxisY, (float)categoryAxisCrossAt);
            }

            SeriesCollectionRender2007 series = chart.NSeriesInternal;
            int count = series.Count;
            // On a logarithmic value axis, the maximum, minimum and crossing value are all moved
            // into GetLogValue space, and each point value is converted the same way below, so the
            // height formula divides like with like.
            double valueAxisMaxValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMinValue = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            // Drop line settings come from the series being rendered and are only used inside
            // FillArea.
            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;
            float categoryCount = 0;
            int pointsCount = maxPointsCount;

            // When the category axis is combined with a scatter chart, its MaxValue (truncated to
            // int) replaces the point count in the slot calculation, while the loop below still
            // visits maxPointsCount points.
            if (categoryAxis.IsCombineScatter)
            {
                pointsCount = (int)categoryAxis.MaxValue;
            }

            // Between-categories placement, which is also forced when a data table is shown,
            // centres each point in its own slot, so there are as many slots as points. Otherwise
            // points sit on tick marks from the left edge to the right edge, leaving one gap
            // fewer. With 5 points on 400 px, the first case gives 80 px slots and x = 40..360,
            // and the second gives 100 px slots and x = 0..400.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                //If labels are on tick marks, the points need to start from the left of plotAreaRect
                categoryCount = pointsCount;
            }
            else
            {
                categoryCount = pointsCount - 1;
                // Keeps the divisor nonzero when pointsCount is 1, which can happen when it comes
                // from the scatter axis maximum.
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                // IsAddUnit adds half a slot of room, so the last tick-mark point stops short of
                // the right edge: 5 points on 400 px give 4.5 slots of about 88.9 px, and the last
                // point lands at about 355.6 px.
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5F;
                }
            }

            // Pixel width of one slot. It is narrowed to float when multiplied by the index below,
            // so x positions carry float precision.
            double aCategoryWidth = (float)plotAreaRect.Width / (double)categoryCount;

            int nSeriesIndex = aSeries.Index;


            // Parallel lists filled through ChartUtil.AddPointToList with each pixel point and the
            // point index it came from; FillArea reads the matching entries of both together.
            ArrayList linePoints = new ArrayList();
            ArrayList linePointIndexs = new ArrayList();

            //lists that store the null points
            ArrayList nullPointIndexs = new ArrayList();

            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            // Visits every index up to maxPointsCount. A null point from the collection is handled
            // by the validity check and by the zero value used below.
            for (int i = 0; i < maxPointsCount; i++)
            {
                ChartPointRender2007 point = points.getInternalChartPoint(i);

                // Offset from the left edge of the plot area; between-categories placement adds
                // half a slot so the point sits mid-slot.
                double aCategoryX = (float)aCategoryWidth * i;

                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    aCategoryX += (float)(aCategoryWidth / 2);

                // A reversed category axis mirrors the offset from the right edge: an offset of
                // 100 px in a plot starting at 20 and 400 wide lands at 320 instead of 120.
                if (categoryAxis.IsPlotOrderReversed)
                {
                    aCategoryX = plotAreaRect.X + plotAreaRect.Width - aCategoryX;
                }
                else
                {
                    aCategoryX = plotAreaRect.X + aCategoryX;
                }

                bool isValidPoint = IsValidPoint(point);

                // An invalid point (null, NotPlotted, or #N/A under the not-plotted setting) is
                // still drawn whenever blank cells are plotted in any other way; only the
                // NotPlotted blank setting turns such points into gaps.
                if (isValidPoint == false && chart.PlotEmptyCellsType != PlotBlankCells.NotPlotted)
                {
                    isValidPoint = true;
                }

                if (isValidPoint)
                {
                    double aValueY = categoryAxisY;
                    // A null point has no value, so 0 is used; a non-null point uses its YValue
                    // even when it was flagged NotPlotted.
                    double yValue = point == null ? 0 : point.YValue;

                    // Height above the category axis in pixels: the value's distance from the
                    // crossing value, as a share of the axis span, times the plot height. With
                    // crossing 0, span 0..100, height 200 and value 30, the height is 60; a value
                    // of -10 gives -20, which puts the point below the axis row.
                    double areaHeight = ((valueAxis.IsLogarithmic ? valueAxis.GetLogValue(yValue) : (double)yValue) - (double)categoryAxisCrossAt) / (valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height;

                    // On a normal value axis larger values go up the screen, so the height is
                    // subtracted from the axis row; a reversed axis adds it instead. With the axis
                    // at row 250, a 60 px height gives 190 or 310.
                    if (valueAxis.IsPlotOrderReversed == false)
                    {
                        aValueY = aValueY - areaHeight;
                    }
                    else
                    {
                        aValueY = aValueY + areaHeight;
                    }
                    PointF aPointF = new PointF((float)aCategoryX, (float)aValueY);

                    // Stored with index i so that FillArea can find the chart point again when
                    // recording positions and labels.
                    ChartUtil.AddPointToList(aPointF, linePoints, linePointIndexs, i);

                    //Add error bar

                    ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                    double upErrorBarAmount = 0;
                    double lowErrorBarAmount = 0;
                    float upErrorBarHeight = 0;
                    float lowErrorBarHeight = 0;
                    // Error bar heights stay 0 unless the series has a Y error bar whose display
                    // type is not None and the point exists with a usable Y value. The amounts
                    // come from UtilChart2007.GetErrorBarAmount for this value and index.
                    if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && (point != null && !point.IsYValueError))
                    {
                        UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, i, points, maxPointsCount,
                           ref upErrorBarAmount, ref lowErrorBarAmount);
                        // On a linear axis, the amounts map to pixels the same way values do: an
                        // amount of 10 on a span of 100 with a plot height of 200 gives 20 px.
                        if (!valueAxis.IsLogarithmic)
                        {
                            upErrorBarHeight = (float)upErrorBarAmount / (float)(valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height;
                            lowErrorBarHeight = (float)lowErrorBarAmount / (float)(valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height;
                        }
                        else
                        {
                            // On a logarithmic axis, both heights are differences between the raw
                            // value's pixel share and the amount's pixel share. With span 100,
                            // height 200, value 50 and an up amount of 20, the up height is 100 -
                            // 40 = 60 px.
                            float yValueOfRectHeight = (float)yValue / (float)(valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height;

                            upErrorBarHeight = yValueOfRectHeight - (float)upErrorBarAmount / (float)(valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height;
                            lowErrorBarHeight = (float)lowErrorBarAmount / (float)(valueAxisMaxValue - valueAxisMinValue) * plotAreaRect.Height - yValueOfRectHeight;
                        }
                    }
                    // Registered for every drawn point, so a point without an error bar
                    // contributes zero heights at its position.
                    errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                }
                else
                {
                    // A gap point is placed on the category axis row and its index is also
                    // recorded in nullPointIndexs. FillArea uses that list to break the area into
                    // separate polygons and to skip the gap's label and drop line.
                    PointF aPointF = new PointF((float)aCategoryX, categoryAxisY);

                    ChartUtil.AddPointToList(aPointF, linePoints, linePointIndexs, i);

                    nullPointIndexs.Add(i);
                }
            }

            // Records positions on the chart points, fills dataLabelParameters and paints; nothing
            // else in this method writes to the label list.
            FillArea(g,
                aSeries,
                linePoints,
                linePointIndexs,
                nullPointIndexs,
                categoryAxisY,
                hasDropLines,
                dropLines,
                dataLabelParameters,
                categoryAxis,
                plotAreaRect);

            return dataLabelParameters;
        }

        /// <summary>
        /// Decides whether a point counts as real data. A missing point, a point flagged
        /// NotPlotted, and a #N/A value under the not-plotted blank setting all return false.
        /// </summary>
        static bool IsValidPoint(ChartPointRender2007 point)
        {
            if (point == null)
            {
                return false;
            }

            if (point.NotPlotted)
            {
                return false;
            }

            // A #N/A value is treated as invalid only when blank cells are not plotted; under
            // other settings it keeps its YValue.
            if (point.Chart.PlotEmptyCellsType == PlotBlankCells.NotPlotted && point.YValueIsErrorNA)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Time-scale counterpart of RenderAreas: x comes from how many base units separate each
        /// category date from the axis minimum, and an invalid point becomes a gap whatever the
        /// blank-cell setting is. The value axis is used linearly here, with no logarithmic
        /// conversion of the values or the crossing value.
        /// </summary>
        static ArrayList RenderTimeScaleAreas(
            AbstractGraphics g,
            ChartRender2007 chart,
            SeriesRender2007 aSeries,
            System.Drawing.Rectangle rect,
            float categoryAxisY,
            float categoryAxisCrossAt)
        {

            ArrayList dataLabelParameters = new ArrayList();

            AxisGroupTypeChart type = aSeries.AxisGroup;

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryList;

            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // The category labels are turned into integer values, taking the 1904 date system
                // flag into account; the secondary group reads the secondary labels instead.
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }

            double aValueMinValue = valueAxis.MinValue;
            double aValueMaxValue = valueAxis.MaxValue;

            bool hasDropLines = aSeries.HasDropLines;

            LineRender dropLines = aSeries.DropLinesInternal;

            // The loop below runs over the category labels rather than a point count, so one
            // position is produced per label.
            int count1 = categoryList.Count;

            // BaseUnitScale is the time unit counted between dates; the axis minimum and maximum
            // are truncated to int before counting.
            TimeUnitChart BaseUnitScale = categoryAxis.BaseUnitScale;
            int MinValue = (int)categoryAxis.MinValue;
            int MaxValue = (int)categoryAxis.MaxValue;

            float categoryCount = 0;

            // Slots are the base units between the axis minimum and maximum, plus one for
            // between-categories placement so the last date gets a full slot. For an axis spanning
            // 10 days counted in days, this gives 11 slots (or 10 on tick marks), so a 440 px plot
            // gets 40 or 44 px per unit.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904) + 1;
            }
            else
            {
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904);
                // Zero units occur when the minimum and maximum fall in the same base unit; one
                // slot keeps the division valid.
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5F;
                }
            }

            double aCategoryWidth = (double)rect.Width / (double)categoryCount;
            float anotherCategoryWidth = 0;

            int nSeriesIndex = aSeries.Index;


            ArrayList list = new ArrayList();
            ArrayList pointIndexs = new ArrayList();

            //lists that store the null points
            ArrayList nullPointIndexs = new ArrayList();


            for (int i = 0; i < count1; i++)
            {
                ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(i);

                int category = categoryList[i];
                // Each category is first normalized by FormatDateTime for the base unit, then
                // measured in base units from the axis minimum. Three units with 40 px slots put
                // the point 120 px from the left, plus 20 px when centred.
                category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                float categoryX = (float)(aCategoryWidth * days);
                anotherCategoryWidth = (float)(aCategoryWidth * AxisHelperChart2007.GetCountOfbaseUnit
                    (BaseUnitScale,
                    AxisHelperChart2007.GetNextScale(
                        categoryAxis.BaseUnitScale,
                        categoryAxis.MajorUnitScale,
                        (int)categoryAxis.MajorUnit, category, chart.IsDate1904), category, chart.IsDate1904));

                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    categoryX += (float)(aCategoryWidth / 2);
                }

                float aCategoryX = 0;
                // The mirroring for a reversed category axis works as in RenderAreas, measured
                // from the right edge of rect.
                if (categoryAxis.IsPlotOrderReversed)
                {
                    aCategoryX = rect.X + rect.Width - categoryX;
                }
                else
                {
                    aCategoryX = rect.X + categoryX;
                }

                // A point is drawn only when IsValidPoint accepts it and its category is not
                // -1000; otherwise it goes on the axis row as a gap.
                if (IsValidPoint(point) && (category != -1000))
                {
                    float aValueY = categoryAxisY;
                    float yValue = (float)point.YValue;
                    // Same height formula as RenderAreas but in float on the linear value span:
                    // value 30, crossing 0, span 0..100 and height 200 give 60 px.
                    float areaHeight = (float)(((float)yValue - (float)categoryAxisCrossAt) / (aValueMaxValue - aValueMinValue) * rect.Height);
                    if (valueAxis.IsPlotOrderReversed == false)
                    {
                        aValueY = aValueY - areaHeight;
                    }
                    else
                    {
                        aValueY = aValueY + areaHeight;
                    }

                    #region Frame.CurrentValue Chart
                    PointF aPointF = new PointF((float)aCategoryX, (float)aValueY);

                    // Keyed by the loop index i, which serves both as the category label index and
                    // as the point index.
                    ChartUtil.AddPointToList(aPointF, list, pointIndexs, i);

                    ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                    double upErrorBarAmount = 0;
                    double lowErrorBarAmount = 0;
                    float upErrorBarHeight = 0;
                    float lowErrorBarHeight = 0;
                    // Error bars use the point's own value and pass the category count as the
                    // point count; they are scaled linearly unless the axis is logarithmic.
                    if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError)
                    {
                        UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, i, aSeries.PointsInternal, count1,
                           ref upErrorBarAmount, ref lowErrorBarAmount);
                        if (!valueAxis.IsLogarithmic)
                        {
                            upErrorBarHeight = (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                            lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                        }
                        else
                        {
                            float yValueOfRectHeight = (float)yValue / (float)(aValueMaxValue - aValueMinValue) * rect.Height;

                            upErrorBarHeight = yValueOfRectHeight - (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                            lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height - yValueOfRectHeight;
                        }
                    }
                    errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                    #endregion
                }
                else
                {
                    // A gap sits on the axis row and is listed in nullPointIndexs, so FillArea
                    // leaves it out of the polygons, labels and drop lines.
                    PointF aPointF = new PointF((float)aCategoryX, categoryAxisY);

                    ChartUtil.AddPointToList(aPointF, list, pointIndexs, i);

                    nullPointIndexs.Add(i);
                }

            }

            FillArea(g,
                aSeries,
                list,
                pointIndexs,
                nullPointIndexs,
                categoryAxisY,
                hasDropLines,
                dropLines,
                dataLabelParameters,
                categoryAxis,
                rect);

            return dataLabelParameters;

        }

        /// <summary>
        /// Renders one series of a stacked 2D area chart. It builds two rows of pixel points from
        /// cumulative sums of values: the top of the series just below it in stacking order, if
        /// there is one, and the top of this series. FillAreaStacked then fills the band between
        /// the two rows, so each call paints only the given series. Fewer than two points return an
        /// empty list, and a time-scale axis goes to RenderTimeScaleAreaStackeds.
        /// </summary>
        internal static ArrayList RenderAreaStackeds(
            AbstractGraphics g,
            ChartRender2007 chart,
            SeriesRender2007 aSeries,
            Rectangle rect,
            float categoryAxisY,
            int maxPointsCount)
        {
            ArrayList dataLabelParameters = new ArrayList();

            if (maxPointsCount < 2)
            {
                return dataLabelParameters;
            }


            AxisGroupTypeChart type = aSeries.AxisGroup;

            // Only series of the stacked area type take part in the stacking lookups below.
            ChartTypeChart displayType = ChartTypeChart.AreaStacked;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;

            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleAreaStackeds(g, chart, aSeries, rect, categoryAxisY, type);
            }

            float aValueHeight = 0;

            // aValueHeight is the pixel row of value zero on the value axis. With rect.Y 10,
            // height 200 and a span of -50..150, it is 10 + 150/200*200 = 160. A reversed axis
            // counts from the bottom edge instead: 210 - 150 = 60.
            if (valueAxis.IsPlotOrderReversed == false)
            {
                aValueHeight = (float)(rect.Y + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * rect.Height);
            }
            else
            {
                aValueHeight = (float)(rect.Bottom - valueAxis.MaxValue
                        / (valueAxis.MaxValue - valueAxis.MinValue)
                        * rect.Height);
            }


            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            double aValueMinValue = valueAxis.MinValue;
            double aValueMaxValue = valueAxis.MaxValue;

            bool hasDropLines = aSeries.HasDropLines;

            LineRender dropLines = aSeries.DropLinesInternal;

            float categoryCount = 0;

            int orgMaxPointConut = maxPointsCount;
            // As in RenderAreas, a scatter-combined category axis uses its truncated MaxValue as
            // the point count for slot sizing.
            if (categoryAxis.IsCombineScatter)
            {
                orgMaxPointConut = (int)categoryAxis.MaxValue;
            }

            // Slot layout matches RenderAreas: one slot per point when centred, one fewer on tick
            // marks, and half a slot more with IsAddUnit.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                //If labels are on tick marks, the points need to start from the left of rect
                categoryCount = orgMaxPointConut;
            }
            else
            {
                categoryCount = orgMaxPointConut - 1;
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5F;
                }
            }

            double aCategoryWidth = (double)rect.Width / (double)categoryCount;


            // linePoint and linePointIndexs receive one row per entry of selectedDisplaySeries, in
            // the same order; each row is itself a pair of parallel point and index lists.
            ArrayList linePoint = new ArrayList();
            ArrayList linePointIndexs = new ArrayList();

            // displaySeries holds the stacked area series of this axis group in stacking order.
            // displayOrder is this series' position in it, and the series one position lower, if
            // any, supplies the base of the band.
            System.Collections.IList displaySeries = series.GetSpecifiedSeriesListByOrder(type, displayType);
            ArrayList selectedDisplaySeries = new ArrayList();
            int displayOrder = series.GetSpecifiedSeriesDisplayOrder(aSeries, type, displayType);
            SeriesRender depedentSeries = null;
            if (displayOrder > 0)
            {
                depedentSeries = series.GetSpecifiedSeriesByOrder(displayOrder - 1, type, displayType);
            }

            // selectedDisplaySeries ends up as [series below, this series], or just [this series]
            // for the bottom of the stack. Row 0 is therefore the base, and the last row is the
            // top being drawn.
            if (depedentSeries != null)
            {
                selectedDisplaySeries.Add(depedentSeries);
            }

            selectedDisplaySeries.Add(aSeries);


            for (int traceTimes = 0; traceTimes < selectedDisplaySeries.Count; traceTimes++)
            {
                SeriesRender2007 aSeries2 = (SeriesRender2007)selectedDisplaySeries[traceTimes];

                // The position of the row's own series in the stack; it bounds the cumulative sum
                // below.
                int displayOrder2 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, type, displayType);

                int nSeriesIndex = aSeries2.Index;

                ArrayList lineSubPoints = new ArrayList();
                ArrayList lineSubPointIndexs = new ArrayList();

                ChartPointCollectionRender2007 points = series.GetInternalSeries(nSeriesIndex).PointsInternal;

                //Draw the whole points of a series
                for (int j = 0; j < maxPointsCount; j++)
                {
                    ChartPointRender2007 point = points.getInternalChartPoint(j);

                    // X placement mirrors RenderAreas: slot width times index, half a slot more
                    // when centred, then offset from the left edge or mirrored from the right
                    // edge.
                    double seriesBottomValueXIndex = (float)aCategoryWidth * j;

                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                        seriesBottomValueXIndex += (float)(aCategoryWidth / 2);

                    if (categoryAxis.IsPlotOrderReversed == true)
                    {
                        seriesBottomValueXIndex = rect.X + rect.Width - seriesBottomValueXIndex;
                    }
                    else
                    {
                        seriesBottomValueXIndex = rect.X + seriesBottomValueXIndex;
                    }

                    if (point != null)
                    {
                        double yValue = point.YValue;
                        double yValueSum = yValue;
                        // Cumulative value: this point plus the same category's value in every
                        // series earlier in the stack, skipping missing points. With A = 10, B =
                        // 20 and C = 5 at one category, C sits at 35 and B at 30.
                        for (int i = 0; i < displayOrder2; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum += yValue2;
                            }
                        }


                        // Pixel distance from the zero row, taken from the magnitude only; the
                        // sign of the sum chooses the direction below. A sum of 35 on a span of
                        // 0..100 with height 200 gives 70 px.
                        float bottomValueYIndex = (float)(Math.Abs((double)yValueSum) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);

                        // On a normal axis, positive sums go up from the zero row and sums of zero
                        // or less go down; a reversed axis swaps the directions. With the zero row
                        // at 160, a sum of 35 lands at 90 normally and at 230 reversed.
                        if (valueAxis.IsPlotOrderReversed == false)
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                        }
                        else
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                        }

                        PointF aPointF = new PointF((float)seriesBottomValueXIndex, (float)bottomValueYIndex);

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);

                        //Add error bar
                        if (aSeries2.Equals(aSeries))
                        {
                            // Error bars belong only to the series being rendered, not to the base
                            // row. They are sized from the point's own value but anchored at its
                            // stacked position.
                            ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                            double upErrorBarAmount = 0;
                            double lowErrorBarAmount = 0;
                            float upErrorBarHeight = 0;
                            float lowErrorBarHeight = 0;
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError)
                            {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, j, points, maxPointsCount,
                                   ref upErrorBarAmount, ref lowErrorBarAmount);
                                if (!valueAxis.IsLogarithmic)
                                {
                                    upErrorBarHeight = (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                    lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                }
                                else
                                {
                                    float yValueOfRectHeight = (float)yValue / (float)(aValueMaxValue - aValueMinValue) * rect.Height;

                                    upErrorBarHeight = yValueOfRectHeight - (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                    lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height - yValueOfRectHeight;
                                }
                            }
                            errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                        }
                    }
                    else
                    {
                        {
                            // A missing point takes the position of the row below at the same
                            // category, so this row collapses onto its base there and the band
                            // closes. The bottom row has nothing beneath it and stays on the
                            // category axis row.
                            PointF aPointF = new PointF((float)seriesBottomValueXIndex, categoryAxisY);

                            // Walks down the earlier rows, nearest first, and uses the first
                            // non-null entry at index j.
                            for (int i = traceTimes; i > 0; i--)
                            {
                                if (((ArrayList)linePoint[i - 1])[j] != null)
                                {
                                    aPointF = (PointF)((ArrayList)linePoint[i - 1])[j];
                                    break;
                                }
                            }

                            // For the bottom row the search above does not run, so the point stays
                            // on the category axis row.
                            if (traceTimes == 0)
                            {
                                aPointF = new PointF((float)seriesBottomValueXIndex, categoryAxisY);
                            }

                            ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);
                        }
                    }
                }

                // Rows are appended in selectedDisplaySeries order, which FillAreaStacked relies
                // on to pair each row with its series and its base.
                linePoint.Add(lineSubPoints);
                linePointIndexs.Add(lineSubPointIndexs);
            }

            #region Fill areas
            //Fill areas
            FillAreaStacked(
            g,
            selectedDisplaySeries,
            linePoint,
            linePointIndexs,
            categoryAxisY,
            hasDropLines,
            dropLines,
            dataLabelParameters,
            categoryAxis,
            rect);
            #endregion

            return dataLabelParameters;
        }
        /// <summary>
        /// Time-scale counterpart of RenderAreaStackeds: rows are built per category label, with x
        /// taken from the date distance to the axis minimum. Drop line settings are read from the
        /// first stacked area series of the group rather than from aSeries. The method returns an
        /// empty list when the group has no such series.
        /// </summary>
        static ArrayList RenderTimeScaleAreaStackeds(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect,
            float categoryAxisY, AxisGroupTypeChart axisGroupType)
        {

            ArrayList dataLabelParameters = new ArrayList();

            ChartTypeChart displayType = ChartTypeChart.AreaStacked;

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;
            // Without any stacked area series on this group there is nothing to stack, so no
            // labels are produced and nothing is drawn.
            SeriesRender firstSeries = chart.NSeriesInternal.GetFirstSeries(axisGroupType, displayType);
            if (firstSeries == null)
            {
                return dataLabelParameters;
            }

            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryList;

            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }


            float aValueHeight = 0;
            if (valueAxis.IsPlotOrderReversed == false)
            {
                // Pixel row of value zero, computed as in RenderAreaStackeds from the value axis
                // span and the height of rect.
                aValueHeight = (float)(rect.Y + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * rect.Height);
            }
            else
            {
                aValueHeight = (float)(rect.Bottom - valueAxis.MaxValue
                        / (valueAxis.MaxValue - valueAxis.MinValue)
                        * rect.Height);
            }


            double aValueMinValue = valueAxis.MinValue;
            double aValueMaxValue = valueAxis.MaxValue;

            // Drop lines are taken from the first stacked series, so one setting applies to every
            // band drawn through this path.
            bool hasDropLines = firstSeries.HasDropLines;

            LineRender dropLines = firstSeries.DropLinesInternal;

            int count1 = categoryList.Count;

            TimeUnitChart BaseUnitScale = categoryAxis.BaseUnitScale;
            int MinValue = (int)categoryAxis.MinValue;
            int MaxValue = (int)categoryAxis.MaxValue;
            float categoryCount = 0;

            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // Slot count from the base units between the truncated axis bounds, as in
                // RenderTimeScaleAreas: 6 months counted in months gives 7 slots when centred and
                // 6 on tick marks.
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904) + 1;
            }
            else
            {
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904);
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5F;
                }
            }

            double aCategoryWidth = (double)rect.Width / (double)categoryCount;
            float anotherCategoryWidth = 0;
            ArrayList linePoint = new ArrayList();
            ArrayList linePointIndexs = new ArrayList();

            System.Collections.IList displaySeries = series.GetSpecifiedSeriesListByOrder(axisGroupType, displayType);
            ArrayList selectedDisplaySeries = new ArrayList();
            // Same selection as RenderAreaStackeds: the series below in the stack, if any,
            // followed by this series.
            int displayOrder = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, displayType);
            SeriesRender depedentSeries = null;
            if (displayOrder > 0)
            {
                depedentSeries = series.GetSpecifiedSeriesByOrder(displayOrder - 1, axisGroupType, displayType);
            }

            if (depedentSeries != null)
            {
                selectedDisplaySeries.Add(depedentSeries);
            }

            selectedDisplaySeries.Add(aSeries);

            for (int traceTimes = 0; traceTimes < selectedDisplaySeries.Count; traceTimes++)
            {
                SeriesRender2007 aSeries2 = (SeriesRender2007)selectedDisplaySeries[traceTimes];

                int displayOrder2 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, displayType);

                int nSeriesIndex = aSeries2.Index;


                ArrayList lineSubPoints = new ArrayList();
                ArrayList lineSubPointIndexs = new ArrayList();


                //Draw the whole points of a series
                for (int j = 0; j < count1; j++)
                {
                    // Each series reads its point at the category label index j, so all rows line
                    // up by label.
                    ChartPointRender2007 point = series.GetInternalSeries(nSeriesIndex).PointsInternal.getInternalChartPoint(j);

                    int category = categoryList[j];
                    // Each category is normalized and measured in base units from the axis minimum
                    // to get its x offset, exactly as in RenderTimeScaleAreas.
                    category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                    int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                    float categoryX = (float)(aCategoryWidth * days);

                    anotherCategoryWidth = (float)(aCategoryWidth * AxisHelperChart2007.GetCountOfbaseUnit
                         (BaseUnitScale,
                         AxisHelperChart2007.GetNextScale(
                             categoryAxis.BaseUnitScale,
                             categoryAxis.MajorUnitScale,
                             (int)categoryAxis.MajorUnit, category, chart.IsDate1904), category, chart.IsDate1904));

                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        categoryX += (float)(aCategoryWidth / 2);
                    }

                    float aCategoryX = 0;
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        aCategoryX = rect.X + rect.Width - categoryX;
                    }
                    else
                    {
                        aCategoryX = rect.X + categoryX;
                    }

                    if (point != null)
                    {
                        double yValue = point.YValue;
                        double yValueSum = yValue;
                        // Cumulative value over earlier series in the stack, with missing points
                        // skipped. It is mapped to pixels against the zero row exactly as in
                        // RenderAreaStackeds.
                        for (int i = 0; i < displayOrder2; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum += yValue2;
                            }
                        }


                        float bottomValueYIndex = (float)(Math.Abs(yValueSum) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);

                        if (valueAxis.IsPlotOrderReversed == false)
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                        }
                        else
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                        }

                        PointF aPointF = new PointF(aCategoryX, bottomValueYIndex);

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);

                        //Add error bar
                        if (aSeries2.Equals(aSeries))
                        {
                            // Only the series being rendered registers error bars; count1 is
                            // passed as the point count.
                            ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                            double upErrorBarAmount = 0;
                            double lowErrorBarAmount = 0;
                            float upErrorBarHeight = 0;
                            float lowErrorBarHeight = 0;
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError)
                            {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, j, aSeries.PointsInternal, count1,
                                   ref upErrorBarAmount, ref lowErrorBarAmount);
                                if (!valueAxis.IsLogarithmic)
                                {
                                    upErrorBarHeight = (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                    lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                }
                                else
                                {
                                    float yValueOfRectHeight = (float)yValue / (float)(aValueMaxValue - aValueMinValue) * rect.Height;

                                    upErrorBarHeight = yValueOfRectHeight - (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                    lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height - yValueOfRectHeight;
                                }
                            }
                            errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                        }
                    }
                    else
                    {
                        PointF aPointF = new PointF((float)aCategoryX, categoryAxisY);

                        // For a missing point, the base row's point at this category is reused, or
                        // the axis row for the bottom row.
                        for (int i = traceTimes; i > 0; i--)
                        {
                            if (((ArrayList)linePoint[i - 1])[j] != null)
                            {
                                aPointF = (PointF)((ArrayList)linePoint[i - 1])[j];
                                break;
                            }
                        }

                        if (traceTimes == 0)
                        {
                            aPointF = new PointF((float)aCategoryX, categoryAxisY);
                        }

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);
                    }
                }

                // The row is appended in stacking order for FillAreaStacked.
                linePoint.Add(lineSubPoints);
                linePointIndexs.Add(lineSubPointIndexs);
            }

            #region Fill areas

            //Fill areas
            FillAreaStacked(
                g,
                selectedDisplaySeries,
                linePoint,
                linePointIndexs,
                categoryAxisY,
                hasDropLines,
                dropLines,
                dataLabelParameters,
                categoryAxis,
                rect);

            #endregion

            return dataLabelParameters;

        }
        /// <summary>
        /// Renders one series of a 100% stacked 2D area chart. Rows are built as in
        /// RenderAreaStackeds, but each cumulative sum is divided by the sum of absolute values of
        /// every stacked series at that category before being mapped to pixels. Error bar amounts
        /// are rescaled to percentages of that total.
        /// </summary>
        internal static ArrayList RenderAreaStacked100s(
            AbstractGraphics g,
            ChartRender2007 chart,
            SeriesRender2007 aSeries,
            Rectangle rect,
            float categoryAxisY,
            int maxPointsCount)
        {
            ArrayList dataLabelParameters = new ArrayList();

            if (maxPointsCount < 2)
            {
                return dataLabelParameters;
            }


            AxisGroupTypeChart type = aSeries.AxisGroup;

            // Stacking lookups use the 100% stacked area type, so plain stacked series on the same
            // group are not counted.
            ChartTypeChart displayType = ChartTypeChart.Area100PercentStacked;
            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;

            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleAreaStacked100s(g, chart, aSeries, rect, categoryAxisY, type);
            }



            // Same zero row as in RenderAreaStackeds.
            float aValueHeight = 0;

            if (valueAxis.IsPlotOrderReversed == false)
            {
                aValueHeight = (float)(rect.Y + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                     * rect.Height);
            }
            else
            {
                aValueHeight = (float)(rect.Bottom - valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * rect.Height);
            }


            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            double aValueMinValue = valueAxis.MinValue;
            double aValueMaxValue = valueAxis.MaxValue;
            bool hasDropLines = aSeries.HasDropLines;

            LineRender dropLines = aSeries.DropLinesInternal;

            float categoryCount = 0;

            int orgMaxPointsConut = maxPointsCount;
            if (categoryAxis.IsCombineScatter)
            {
                orgMaxPointsConut = (int)categoryAxis.MaxValue;
            }
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                //If labels are on tick marks, the points need to start from the left of rect
                categoryCount = orgMaxPointsConut;
            }
            else
            {
                categoryCount = orgMaxPointsConut - 1;
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5f;
                }
            }

            double aCategoryWidth = (double)rect.Width / (double)categoryCount;


            ArrayList linePoint = new ArrayList();
            ArrayList linePointIndexs = new ArrayList();

            System.Collections.IList displaySeries = series.GetSpecifiedSeriesListByOrder(type, displayType);
            ArrayList selectedDisplaySeries = new ArrayList();
            int displayOrder = series.GetSpecifiedSeriesDisplayOrder(aSeries, type, displayType);
            SeriesRender depedentSeries = null;
            if (displayOrder > 0)
            {
                depedentSeries = series.GetSpecifiedSeriesByOrder(displayOrder - 1, type, displayType);
            }

            if (depedentSeries != null)
            {
                selectedDisplaySeries.Add(depedentSeries);
            }

            selectedDisplaySeries.Add(aSeries);


            for (int traceTimes = 0; traceTimes < selectedDisplaySeries.Count; traceTimes++)
            {
                SeriesRender2007 aSeries2 = (SeriesRender2007)selectedDisplaySeries[traceTimes];

                int displayOrder2 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, type, displayType);

                int nSeriesIndex = aSeries2.Index;

                ArrayList lineSubPoints = new ArrayList();
                ArrayList lineSubPointIndexs = new ArrayList();

                ChartPointCollectionRender2007 points = series.GetInternalSeries(nSeriesIndex).PointsInternal;

                //Draw the whole points of a series
                for (int j = 0; j < maxPointsCount; j++)
                {
                    ChartPointRender2007 point = points.getInternalChartPoint(j);

                    double seriesBottomValueXIndex = (float)aCategoryWidth * j;

                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                        seriesBottomValueXIndex += (float)(aCategoryWidth / 2);

                    if (categoryAxis.IsPlotOrderReversed == true)
                    {
                        seriesBottomValueXIndex = rect.X + rect.Width - seriesBottomValueXIndex;
                    }
                    else
                    {
                        seriesBottomValueXIndex = rect.X + seriesBottomValueXIndex;
                    }

                    if (point != null)
                    {
                        double yValue = point.YValue;
                        // yValueSum becomes the cumulative value up to this series; yValueSum2
                        // collects the absolute values of all stacked series at this category,
                        // including those above it.
                        double yValueSum = yValue;
                        double yValueSum2 = 0;
                        for (int i = 0; i < displayOrder2; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum += yValue2;
                            }
                        }
                        // Sum of magnitudes over the whole stack: values 10, -20 and 30 give 60,
                        // so a negative value still enlarges the total.
                        for (int i = 0; i < displaySeries.Count; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum2 += Math.Abs(yValue2);
                            }
                        }
                        float bottomValueYIndex = (float)0;
                        // With a zero total (every value zero or missing), the offset stays 0 and
                        // the point sits on the zero row, so no division by zero happens.
                        if (yValueSum2 != 0)
                        {
                            // The share of the total is divided by the value axis span. With an
                            // axis span of 1 and height 200, a cumulative 35 out of a total of 70
                            // is a share of 0.5 and gives 100 px.
                            bottomValueYIndex = (float)(Math.Abs(yValueSum) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                        }

                        if (valueAxis.IsPlotOrderReversed == false)
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                        }
                        else
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                        }

                        PointF aPointF = new PointF((float)seriesBottomValueXIndex, (float)bottomValueYIndex);

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);

                        //Add error bar
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                            double upErrorBarAmount = 0;
                            double lowErrorBarAmount = 0;
                            float upErrorBarHeight = 0;
                            float lowErrorBarHeight = 0;
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError)
                            {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, j, aSeries.PointsInternal, maxPointsCount,
                                   ref upErrorBarAmount, ref lowErrorBarAmount);

                                // The amounts are converted to percentages of the stack total, so
                                // an amount of 7 against a total of 70 becomes 10; it is then
                                // scaled by the span like a value, with no logarithmic branch.
                                lowErrorBarAmount = lowErrorBarAmount * 100 / yValueSum2;
                                upErrorBarAmount = upErrorBarAmount * 100 / yValueSum2;
                                {

                                    upErrorBarHeight = (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                    lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                }
                            }
                            errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                        }
                    }
                    else
                    {
                        PointF aPointF = new PointF((float)seriesBottomValueXIndex, categoryAxisY);

                        // As in the stacked variant, a missing point borrows the base row's point
                        // at this category so the band closes.
                        for (int i = traceTimes; i > 0; i--)
                        {
                            if (((ArrayList)linePoint[i - 1])[j] != null)
                            {
                                aPointF = (PointF)((ArrayList)linePoint[i - 1])[j];
                                break;
                            }
                        }

                        if (traceTimes == 0)
                        {
                            aPointF = new PointF((float)seriesBottomValueXIndex, categoryAxisY);
                        }

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);
                    }
                }

                // Row appended in stacking order; the last row is the series being drawn.
                linePoint.Add(lineSubPoints);
                linePointIndexs.Add(lineSubPointIndexs);
            }
            #region Fill areas
            //Fill areas
            FillAreaStacked(
            g,
            selectedDisplaySeries,
            linePoint,
            linePointIndexs,
            categoryAxisY,
            hasDropLines,
            dropLines,
            dataLabelParameters,
            categoryAxis,
            rect);
            #endregion

            return dataLabelParameters;
        }
        /// <summary>
        /// Time-scale counterpart of RenderAreaStacked100s: positions come from category dates,
        /// values are shares of the stack total, and drop line settings come from the first 100%
        /// stacked series of the group. Returns an empty list when the group has no such series.
        /// </summary>
        static ArrayList RenderTimeScaleAreaStacked100s(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 aSeries, System.Drawing.Rectangle rect,
            float categoryAxisY, AxisGroupTypeChart axisGroupType)
        {

            ArrayList dataLabelParameters = new ArrayList();

            ChartTypeChart displayType = ChartTypeChart.Area100PercentStacked;

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            // No 100% stacked area series on this group means no labels and no drawing.
            SeriesRender firstSeries = chart.NSeriesInternal.GetFirstSeries(axisGroupType, displayType);
            if (firstSeries == null)
            {
                return dataLabelParameters;
            }

            AxisRender2007 valueAxis;
            AxisRender2007 categoryAxis;
            Aspose.Cells.Collections.IntArrayList categoryList;

            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }


            // Zero row of the value axis, as in the other stacked methods.
            float aValueHeight = 0;
            if (valueAxis.IsPlotOrderReversed == false)
            {
                aValueHeight = (float)(rect.Y + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * rect.Height);
            }
            else
            {
                aValueHeight = (float)(rect.Bottom - valueAxis.MaxValue
                        / (valueAxis.MaxValue - valueAxis.MinValue)
                        * rect.Height);
            }


            double aValueMinValue = valueAxis.MinValue;
            double aValueMaxValue = valueAxis.MaxValue;
            bool hasDropLines = firstSeries.HasDropLines;

            LineRender dropLines = firstSeries.DropLinesInternal;

            int count1 = categoryList.Count;

            TimeUnitChart BaseUnitScale = categoryAxis.BaseUnitScale;
            int MinValue = (int)categoryAxis.MinValue;
            int MaxValue = (int)categoryAxis.MaxValue;
            float categoryCount = 0;

            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // Base units between the truncated axis bounds, plus one when centred; zero units
                // fall back to one slot.
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904) + 1;
            }
            else
            {
                categoryCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904);
                if (categoryCount == 0)
                {
                    categoryCount = 1;
                }
                if (categoryAxis.IsAddUnit)
                {
                    categoryCount += 0.5F;
                }
            }

            double aCategoryWidth = (double)rect.Width / (double)categoryCount;
            float anotherCategoryWidth = 0;
            ArrayList linePoint = new ArrayList();
            ArrayList linePointIndexs = new ArrayList();

            System.Collections.IList displaySeries = series.GetSpecifiedSeriesListByOrder(axisGroupType, displayType);
            ArrayList selectedDisplaySeries = new ArrayList();
            int displayOrder = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, displayType);
            SeriesRender depedentSeries = null;
            if (displayOrder > 0)
            {
                depedentSeries = series.GetSpecifiedSeriesByOrder(displayOrder - 1, axisGroupType, displayType);
            }

            if (depedentSeries != null)
            {
                selectedDisplaySeries.Add(depedentSeries);
            }

            selectedDisplaySeries.Add(aSeries);

            for (int traceTimes = 0; traceTimes < selectedDisplaySeries.Count; traceTimes++)
            {
                SeriesRender2007 aSeries2 = (SeriesRender2007)selectedDisplaySeries[traceTimes];

                int displayOrder2 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, displayType);

                int nSeriesIndex = aSeries2.Index;


                ArrayList lineSubPoints = new ArrayList();
                ArrayList lineSubPointIndexs = new ArrayList();


                //Draw the whole points of a series
                for (int j = 0; j < count1; j++)
                {
                    ChartPointRender2007 point = series.GetInternalSeries(nSeriesIndex).PointsInternal.getInternalChartPoint(j);

                    int category = categoryList[j];
                    // As in the other time-scale methods, the label is normalized to the base unit
                    // and its distance from the axis minimum sets x.
                    category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                    int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                    float categoryX = (float)(aCategoryWidth * days);

                    anotherCategoryWidth = (float)(aCategoryWidth * AxisHelperChart2007.GetCountOfbaseUnit
                         (BaseUnitScale,
                         AxisHelperChart2007.GetNextScale(
                             categoryAxis.BaseUnitScale,
                             categoryAxis.MajorUnitScale,
                             (int)categoryAxis.MajorUnit, category, chart.IsDate1904), category, chart.IsDate1904));

                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        categoryX += (float)(aCategoryWidth / 2);
                    }

                    float aCategoryX = 0;
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        aCategoryX = rect.X + rect.Width - categoryX;
                    }
                    else
                    {
                        aCategoryX = rect.X + categoryX;
                    }

                    if (point != null)
                    {
                        double yValue = point.YValue;
                        double yValueSum = yValue;
                        // yValueSum2 totals the magnitudes of every stacked series at this label,
                        // the divisor for the share.
                        double yValueSum2 = 0;
                        for (int i = 0; i < displayOrder2; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum += yValue2;
                            }
                        }
                        for (int i = 0; i < displaySeries.Count; i++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[i]).PointsInternal.getInternalChartPoint(j);
                            if (point2 != null)
                            {
                                double yValue2 = point2.YValue;
                                yValueSum2 += Math.Abs(yValue2);
                            }
                        }
                        float bottomValueYIndex = 0;
                        // A zero total leaves the offset at 0, placing the point on the zero row.
                        if (yValueSum2 != 0)
                        {
                            bottomValueYIndex = (float)(Math.Abs(yValueSum) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                        }

                        if (valueAxis.IsPlotOrderReversed == false)
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                        }
                        else
                        {
                            if (yValueSum <= 0)
                            {
                                bottomValueYIndex = aValueHeight - bottomValueYIndex;
                            }
                            else
                            {
                                bottomValueYIndex = aValueHeight + bottomValueYIndex;
                            }
                        }

                        PointF aPointF = new PointF(aCategoryX, bottomValueYIndex);

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);

                        //Add error bar
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                            double upErrorBarAmount = 0;
                            double lowErrorBarAmount = 0;
                            float upErrorBarHeight = 0;
                            float lowErrorBarHeight = 0;
                            if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && !point.IsYValueError)
                            {
                                UtilChart2007.GetErrorBarAmount(valueAxis, errorBar, yValue, j, aSeries.PointsInternal, count1,
                                   ref upErrorBarAmount, ref lowErrorBarAmount);
                                // Amounts become percentages of the stack total before scaling; an
                                // amount of 5 against a total of 50 becomes 10.
                                lowErrorBarAmount = lowErrorBarAmount * 100 / yValueSum2;
                                upErrorBarAmount = upErrorBarAmount * 100 / yValueSum2;


                                upErrorBarHeight = (float)upErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                                lowErrorBarHeight = (float)lowErrorBarAmount / (float)(aValueMaxValue - aValueMinValue) * rect.Height;
                            }
                            errorBar.AddErrorBarInfo(aPointF, upErrorBarHeight, lowErrorBarHeight);
                        }
                    }
                    else
                    {
                        PointF aPointF = new PointF((float)aCategoryX, categoryAxisY);

                        // For a missing point, the nearest earlier row's point at this label is
                        // reused; the bottom row stays on the axis row.
                        for (int i = traceTimes; i > 0; i--)
                        {
                            if (((ArrayList)linePoint[i - 1])[j] != null)
                            {
                                aPointF = (PointF)((ArrayList)linePoint[i - 1])[j];
                                break;
                            }
                        }

                        if (traceTimes == 0)
                        {
                            aPointF = new PointF((float)aCategoryX, categoryAxisY);
                        }

                        ChartUtil.AddPointToList(aPointF, lineSubPoints, lineSubPointIndexs, j);
                    }
                }

                // Rows are appended in stacking order, matching selectedDisplaySeries.
                linePoint.Add(lineSubPoints);
                linePointIndexs.Add(lineSubPointIndexs);
            }

            #region Fill areas
            //Fill areas
            FillAreaStacked(
            g,
            selectedDisplaySeries,
            linePoint,
            linePointIndexs,
            categoryAxisY,
            hasDropLines,
            dropLines,
            dataLabelParameters,
            categoryAxis,
            rect);
            #endregion

            return dataLabelParameters;

        }
        /// <summary>
        /// Returns the bounding box of the points, snapped outward. The origin is the minimum X and
        /// Y truncated toward zero by the int cast, and width and height are the extents from that
        /// origin rounded up, with a minimum of 1. Points spanning X 10.7..50.2 give X 10 and width
        /// ceil(40.2) = 41. An empty array gives (0, 0, 1, 1).
        /// </summary>
        internal static RectangleF GetBrushRect(PointF[] points)
        {
            float xmin = 0, xmax = 0, ymin = 0, ymax = 0;
            //initialize
            if (points.Length != 0)
            {
                // The first point seeds all four bounds, which is why the loop below starts at
                // index 1.
                xmin = points[0].X;
                xmax = points[0].X;
                ymin = points[0].Y;
                ymax = points[0].Y;
            }

            for (int i = 1; i < points.Length; i++)
            {
                PointF point = points[i];
                if (point.X < xmin)
                    xmin = point.X;
                if (point.X > xmax)
                    xmax = point.X;
                if (point.Y < ymin)
                    ymin = point.Y;
                if (point.Y > ymax)
                    ymax = point.Y;
            }

            float rectX, rectY, width, height;
            rectX = (int)xmin;
            rectY = (int)ymin;
            width = (float)Math.Ceiling(xmax - rectX);
            // A zero extent, as for a single point or a flat line, becomes 1, so the rectangle
            // still has a usable size.
            if (width == 0)
                width = 1;
            height = (float)Math.Ceiling(ymax - rectY);
            if (height == 0)
                height = 1;

            return new RectangleF(rectX, rectY, width, height);
        }
        /// <summary>
        /// Fill areas between the lines of Area  charts or Line charts
        /// </summary>
        private static void FillArea(
            AbstractGraphics g,
            SeriesRender2007 series,
            System.Collections.IList pointList,
            System.Collections.IList pointIndexList,
            ArrayList nullPointList,
            float categoryAxisY,
            bool hasDropLines,
            LineRender dropLines,
            ArrayList dataLabelParameters,
            AxisRender2007 categoryAxis,
            Rectangle plotAreaRect)
        {
            #region Record the PointF of Area chart to the field of chartPoint
            // Every entry, gaps included, is written back to its chart point before any painting:
            // a zero-size PositionRect at the point, the point appended to TopPoints, and its foot
            // on the category axis row appended to OnCategoryAxisPoints. This runs even when fewer
            // than two points cause the early return below.
            for (int i = 0; i < pointList.Count; i++)
            {
                PointF aPointF = (PointF)pointList[i];
                ChartPointRender2007 chartPoint = series.PointsInternal.getInternalChartPoint((int)pointIndexList[i]);
                if (chartPoint != null)
                {
                    chartPoint.PositionRect = new RectangleF(aPointF.X, aPointF.Y, 0, 0);
                    chartPoint.TopPoints.Add(new PointF(aPointF.X, aPointF.Y));
                    chartPoint.OnCategoryAxisPoints.Add(new PointF(aPointF.X, categoryAxisY));
                }
            }
            #endregion

            // One point cannot form a polygon, so only the recorded positions are kept.
            if (pointList.Count < 2)
            {
                return;
            }

            // The clip is shifted down one pixel and made one pixel taller, so it leaves out the
            // top pixel row and ends two pixels below the plot area's bottom edge; a stroke lying
            // on that edge is not clipped away.
            System.Drawing.Rectangle srcRectf = new Rectangle(plotAreaRect.X, plotAreaRect.Y + 1, plotAreaRect.Width, plotAreaRect.Height + 1);

            // The graphics state is saved before the clip is set and restored at the end, so the
            // caller's clip is back in place afterwards.
            GraphicsState aGraphicsState = g.Save();
            RectangleF aRectF = g.ClipBounds;
            g.SetClip(srcRectf);

            // Normal labels: one per drawn point, skipping entries listed as gaps and points whose
            // value is #N/A.
            if (series.IsOnlyShowSeriesName == false)
            {
                //Record the PointFs for drawing data label
                for (int i = 0; i < pointList.Count; i++)
                {
                    PointF aPointF = (PointF)pointList[i];
                    if (IsInNullPoint(i, nullPointList))
                    {
                        continue;
                    }
                    ChartPointRender2007 chartPoint = series.PointsInternal.getInternalChartPoint((int)pointIndexList[i]);
                    if (chartPoint == null || chartPoint.YValueIsErrorNA)
                    {
                        continue;
                    }

                    // Each label entry is an object array of series index, point index, anchor
                    // point and category axis. The anchor is halfway between the top of the area
                    // and the axis row, so a top at 100 over an axis at 250 anchors at 175.
                    object[] param4DataLabels = new object[]
                    {
                        series.Index,
                        (int)pointIndexList[i], 
                        new PointF(aPointF.X, (aPointF.Y + categoryAxisY) / 2),
                        categoryAxis
                    };

                    dataLabelParameters.Add(param4DataLabels);
                    // AdjustPoint sits FrameBlank pixels above the top of the area at this point.
                    chartPoint.DataLabelsInternal.AdjustPoint = new PointF(aPointF.X, aPointF.Y - DataLabelsHelperChart2007.FrameBlank);

                }

            }
            else
            {
                // With only the series name shown, one label is placed near the middle of the
                // area. For an even count, the two middle entries are averaged: four points at x
                // 0, 100, 200 and 300 give x 150, and y is the mean of both points' midpoints to
                // the axis row. An odd count uses the middle entry's midpoint.
                PointF position = PointF.Empty;
                if (pointList.Count % 2 == 0)
                {
                    PointF point1 = (PointF)pointList[pointList.Count / 2];
                    PointF point2 = (PointF)pointList[pointList.Count / 2 - 1];
                    position.X = (point1.X + point2.X) / 2;
                    position.Y = ((point1.Y + categoryAxisY) / 2 + (point2.Y + categoryAxisY) / 2) / 2;
                }
                else
                {
                    PointF point = (PointF)pointList[pointList.Count / 2];
                    position = new PointF(point.X, (point.Y + categoryAxisY) / 2);
                }
                // That single label is attached to point 0 and is added only when point 0 exists
                // and is not #N/A.
                ChartPointRender2007 chartPoint = series.PointsInternal.getInternalChartPoint(0);
                if (chartPoint != null && chartPoint.YValueIsErrorNA == false)
                {
                    object[] param4DataLabels = new object[]
                        {
                            series.Index,
                            0,
                            position,
                            categoryAxis
                        };

                    dataLabelParameters.Add(param4DataLabels);
                }
            }



            //Special drawing for the Object2003 without null points
            ArrayList linePointArray = new ArrayList();
            // Splits the points into runs broken by gap entries. Each run of two or more becomes
            // its own polygon, and a run of one is dropped. With five points and index 2 a gap,
            // the runs 0..1 and 3..4 are painted and point 2 leaves a hole.
            for (int i = 0; i < pointList.Count; i++)
            {
                PointF point = (PointF)pointList[i];
                int index = (int)pointIndexList[i];
                // A non-gap point that is not the last entry extends the current run; any other
                // entry closes it.
                if (!IsInNullPoint(index, nullPointList) && i != pointList.Count - 1)
                {
                    linePointArray.Add(point);
                }
                else
                {
                    // The last entry closes the final run, so it is added first when it is not a
                    // gap.
                    if (!IsInNullPoint(index, nullPointList) && i == pointList.Count - 1)
                    {
                        linePointArray.Add(point);
                    }
                    if (linePointArray.Count > 1)
                    {
                        //Polygons should not contain too many points. Large graphics paths also
                        //consume more memory.
                        PointF[] polygonPoints = new PointF[2 * linePointArray.Count];
                        UtilDrawing.InitPointFArray(polygonPoints);
                        for (int j = 0; j < linePointArray.Count; j++)
                        {
                            PointF curPoint = (PointF)linePointArray[j];
                            polygonPoints[j] = curPoint;
                            polygonPoints[polygonPoints.Length - 1 - j] = new PointF(curPoint.X, categoryAxisY);
                        }
                        //Fill area in graphics object.
                        GraphicsPath graphicsPath = new GraphicsPath();
                        graphicsPath.AddPolygon(polygonPoints);
                        // The area fill is painted first and the series line strokes the same
                        // outline over it; the left vertical edge is then drawn again, from the
                        // first top down to the axis row.
                        series.AreaInternal.Paint(graphicsPath);
                        series.LineInternal.Paint(graphicsPath);

                        //Draw left frame.Line
                        PointF firstPoint = polygonPoints[0];
                        series.LineInternal.Paint(firstPoint.X, firstPoint.Y, firstPoint.X, categoryAxisY);
                    }
                    // A fresh run starts after every closing entry, whether or not the previous
                    // run was painted.
                    linePointArray = new ArrayList();
                }
            }


            // Drop lines run from each interior point down to the axis row; the first and last
            // entries and any gap entries get none.
            if (hasDropLines)
            {
                for (int i = 1; i < pointList.Count - 1; i++)
                {
                    PointF point = (PointF)pointList[i];
                    if (!IsInNullPoint(i, nullPointList))
                    {
                        dropLines.Paint(point.X, point.Y, point.X, categoryAxisY);
                    }
                }
            }

            // Restores the state saved before clipping, which also ends the clip for later
            // drawing.
            g.Restore(aGraphicsState);
        }

        /// <summary>
        /// Linear search of the gap list for an exact index match; an empty list means there are no
        /// gaps.
        /// </summary>
        static bool IsInNullPoint(int index, ArrayList nullPointList)
        {
            for (int i = 0; i < nullPointList.Count; i++)
            {
                if ((int)nullPointList[i] == index)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Fill areas between the lines of Area Stacked charts
        /// </summary>
        private static void FillAreaStacked(
            AbstractGraphics g,
            System.Collections.IList nSeries,
            System.Collections.IList list,
            System.Collections.IList pointIndexList,
            float categoryAxisY,
            bool hasDropLines,
            LineRender dropLines,
            ArrayList dataLabelParameters,
            AxisRender2007 categoryAxis,
            Rectangle plotAreaRect)
        {
            #region Record the PointF of Area chart to the field of chartPoint
            // Only the last row, the series being rendered, writes its positions back to its chart
            // points; the base row is used only as the lower edge. Each point gets a zero-size
            // PositionRect and appends its top and its foot on the category axis row.
            for (int i = list.Count - 1; i < list.Count; i++)
            {
                System.Collections.ArrayList subList = (ArrayList)list[i];
                System.Collections.ArrayList subPointIndexList = (ArrayList)pointIndexList[i];
                SeriesRender2007 aSeries = (SeriesRender2007)nSeries[i];
                for (int j = 0; j < subList.Count; j++)
                {
                    PointF aPointF = (PointF)subList[j];
                    ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint((int)subPointIndexList[j]);
                    if (chartPoint != null)
                    {
                        chartPoint.PositionRect = new RectangleF(aPointF.X, aPointF.Y, 0, 0);
                        chartPoint.TopPoints.Add(new PointF(aPointF.X, aPointF.Y));
                        chartPoint.OnCategoryAxisPoints.Add(new PointF(aPointF.X, categoryAxisY));
                    }
                }

            }
            #endregion

            #region Paint

            // The clip is shifted down half a pixel and made one pixel taller, so it reaches half
            // a pixel past the bottom edge; the saved state is restored after the drop lines.
            RectangleF srcRectf = new RectangleF(plotAreaRect.X, plotAreaRect.Y + 0.5F, plotAreaRect.Width, plotAreaRect.Height + 1);
            GraphicsState aGraphicsState = g.Save();
            g.SetClip(srcRectf);

            // As with recording, only the last row is filled; the row before it, when present,
            // serves as the lower edge of the band.
            for (int seriesList = list.Count - 1; seriesList < list.Count; seriesList++)
            {
                System.Collections.ArrayList subPointList = (ArrayList)list[seriesList];
                System.Collections.ArrayList subPointIndexList = (ArrayList)pointIndexList[seriesList];
                SeriesRender2007 series = (SeriesRender2007)nSeries[seriesList];

                System.Collections.ArrayList dependedSubPointList = null;

                if (seriesList > 0)
                {
                    dependedSubPointList = (ArrayList)list[seriesList - 1];
                }

                // A row of fewer than two points is skipped, with nothing painted for it.
                if (subPointList.Count < 2)
                {
                    continue;
                }

                //Draw left frame.Line
                PointF subFirstPoint = (PointF)subPointList[0];
                // The left edge, from the first top down to the category axis row, is stroked
                // before the band is filled.
                series.LineInternal.Paint(subFirstPoint.X, subFirstPoint.Y, subFirstPoint.X, categoryAxisY);

                //Polygons should not contain too many points. Large graphics paths also
                //consume more memory.
                PointF[] polygonPoints = new PointF[2 * subPointList.Count];
                UtilDrawing.InitPointFArray(polygonPoints);
                // The polygon runs along this row left to right and back along the base row in
                // reverse, or along the axis row when there is no base: a0..a2 over b0..b2 gives
                // a0, a1, a2, b2, b1, b0. The base row is read at the same positions as this row.
                for (int i = 0; i < subPointList.Count; i++)
                {
                    PointF curPoint = (PointF)subPointList[i];
                    polygonPoints[i] = curPoint;
                    if (dependedSubPointList == null)
                    {
                        polygonPoints[polygonPoints.Length - 1 - i] = new PointF(curPoint.X, categoryAxisY);
                    }
                    else
                    {
                        polygonPoints[polygonPoints.Length - 1 - i] = (PointF)dependedSubPointList[i];
                    }
                }

                // Per-point labels skip positions where series.Points has no entry. The anchor is
                // midway between the top and the matching base vertex, so a top at 90 over a base
                // at 160 anchors at 125.
                if (series.IsOnlyShowSeriesName == false)
                {
                    for (int i = 0; i < subPointList.Count; i++)
                    {
                        PointF substPointF = (PointF)subPointList[i];
                        if (series.Points[i] == null)
                            continue;

                        object[] param4DataLabels = new object[] 
		                            { 
			                        series.Index,
                                    (int)subPointIndexList[i], 
                                    new PointF(substPointF.X, (substPointF.Y + polygonPoints[polygonPoints.Length - 1 - i].Y) / 2) ,
                                    categoryAxis 
		                         };

                        dataLabelParameters.Add(param4DataLabels);
                    }

                }
                else
                {
                    //Record the location

                    PointF position = PointF.Empty;
                    // Name-only label: the same middle-of-area placement as FillArea, but measured
                    // against the base row when there is one instead of against the axis row.
                    if (subPointList.Count % 2 == 0)
                    {
                        PointF subPoint1 = (PointF)subPointList[subPointList.Count / 2];
                        PointF subPoint2 = (PointF)subPointList[subPointList.Count / 2 - 1];


                        if (dependedSubPointList == null)
                        {
                            position.X = (subPoint1.X + subPoint2.X) / 2;
                            position.Y = ((subPoint1.Y + categoryAxisY) / 2 + (subPoint2.Y + categoryAxisY) / 2) / 2;
                        }
                        else
                        {
                            PointF subPoint3 = (PointF)dependedSubPointList[subPointList.Count / 2];
                            PointF subPoint4 = (PointF)dependedSubPointList[subPointList.Count / 2 - 1];
                            position.X = (subPoint1.X + subPoint2.X) / 2;
                            position.Y = ((subPoint1.Y + subPoint3.Y) / 2 + (subPoint2.Y + subPoint4.Y) / 2) / 2;
                        }

                    }
                    else
                    {
                        PointF subPoint = (PointF)subPointList[subPointList.Count / 2];

                        if (dependedSubPointList == null)
                        {
                            position = new PointF(subPoint.X, (subPoint.Y + categoryAxisY) / 2);
                        }
                        else
                        {
                            PointF subPoint2 = (PointF)dependedSubPointList[subPointList.Count / 2];
                            position = new PointF(subPoint.X, (subPoint.Y + subPoint2.Y) / 2);
                        }
                    }

                    // The single name label is attached to point 0 and is added only when that
                    // point exists.
                    if (series.Points[0] != null)
                    {
                        object[] param4DataLabels = new object[]
                            {
                                series.Index,
                                0,
                                position,
                                categoryAxis
                            };

                        dataLabelParameters.Add(param4DataLabels);
                    }
                }


                // The band is filled, then outlined with the series line.
                GraphicsPath graphicsPath = new GraphicsPath();
                graphicsPath.AddPolygon(polygonPoints);
                series.AreaInternal.Paint(graphicsPath);
                series.LineInternal.Paint(graphicsPath);


            }

            #endregion

            #region Paint DropLines
            // Drop lines are drawn for the interior points of every row, base row included, down
            // to the category axis row rather than to the base row.
            if (hasDropLines)
            {
                for (int seriesList = 0; seriesList < list.Count; seriesList++)
                {
                    System.Collections.ArrayList subPointList = (ArrayList)list[seriesList];
                    for (int i = 1; i < subPointList.Count - 1; i++)
                    {
                        PointF subPoint = (PointF)subPointList[i];
                        dropLines.Paint(subPoint.X, subPoint.Y, subPoint.X, categoryAxisY);
                    }
                }
            }

            #endregion
            g.Restore(aGraphicsState);

        }

        #endregion

        #region Area3D
        /// <summary>
        /// Renders all series of a plain 3D area chart, each as a slab inside the chart walls,
        /// using the primary axes only. For every series it builds a pair of 3D line point arrays
        /// per category, one at the axis row and one at the value height, collects label leader
        /// points, and hands the arrays to RenderArea3D. The order in which series and categories
        /// are visited depends on the chart rotation and on reversed series and category axes.
        /// Fewer than two points return an empty list, and a time-scale axis goes to
        /// RenderTimeArea3Ds.
        /// </summary>
        internal static ArrayList RenderArea3Ds(AbstractGraphics g, ChartRender2007 chart,
            float categoryAxisY,
            double categoryAxisCrossAt,
            int maxPointsCount)
        {
            ArrayList dataLabelParameters = new ArrayList();

            if (maxPointsCount < 2)
            {
                return dataLabelParameters;
            }

            

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeArea3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }

            // DepthPercent and GapDepth are percentages; together they set how deep each slab is
            // relative to a category's width.
            float perspectiveDepth = chart.DepthPercent / 100F;
            float perspectiveDistance = chart.GapDepth / 100F;
            int nPointsCount = 0;

            // Between-categories placement, or a shown data table, gives each point a slot of its
            // own; otherwise the points span count - 1 gaps across the walls, with one slot as the
            // minimum.
            bool aIsBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            if (aIsBetweenCategories)
            {
                nPointsCount = maxPointsCount;
            }
            else
            {
                nPointsCount = maxPointsCount - 1;
                if (nPointsCount == 0)
                {
                    nPointsCount = 1;
                }
            }

            float aCategoryWidth = chart.WallsInternal.Width / (float)nPointsCount;
            // Slot width across the walls and slab depth: walls 400 wide with 5 points on tick
            // marks give 100 per slot, and with DepthPercent 100 and GapDepth 150 the depth is 100
            // * 1 / 2.5 = 40.
            float depthWidth = (float)(aCategoryWidth * perspectiveDepth / (1 + perspectiveDistance));


            ArrayList linePoints = new ArrayList();

            System.Collections.IList displaySeries = series.GetSeriesByOrder();

            // Rotations in [0, 90) and [180, 270) take this branch; the other two quadrants take
            // the else branch. A rotation outside [0, 360) matches neither branch and draws
            // nothing.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || (chart.Rotation >= 180 && chart.Rotation < 270))
            {
                for (int i = 0; i < displaySeries.Count; i++)
                {
                    // For three series, rotation 20 visits indexes 2, 1, 0, and rotation 200 flips
                    // this to 0, 1, 2; a reversed series axis flips whichever order results once
                    // more.
                    int traceTimes = displaySeries.Count - 1 - i;
                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        traceTimes = displaySeries.Count - 1 - traceTimes;
                    }

                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        traceTimes = displaySeries.Count - 1 - traceTimes;
                    }
                    SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[traceTimes];

                    int nSeriesIndex = aSeries.Index;

                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    ChartPointRender2007 firstValidPoint = null;

                    ArrayList currentChartPoints = new ArrayList();

                    #region Draw area of current functional series
                    for (int j = 0; j < maxPointsCount; j++)
                    {
                        int categoryIndex = j;

                        // In [180, 270), the categories are also walked from last to first.
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            categoryIndex = maxPointsCount - 1 - categoryIndex;
                        }

                        // X of the slot on the walls, moved half a slot further right when
                        // centred.
                        float bottomValueXIndex = aCategoryWidth * categoryIndex;

                        bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                        if (aIsBetweenCategories)
                        {
                            bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                        }

                        // A reversed category axis keeps the slot position but reads the point
                        // from the mirrored index, so the values appear in reverse order across
                        // the same slots.
                        int seriesIndex = categoryIndex;
                        if (categoryAxis.IsPlotOrderReversed)
                            seriesIndex = (maxPointsCount - 1) - categoryIndex;

                        ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);

                        currentChartPoints.Add(point);

                        double yValue = 0;
                        // Missing or NotPlotted points are drawn at value 0. firstValidPoint is
                        // overwritten on every plotted point, so after the loop it holds the last
                        // plotted point visited; RenderArea3D paints the whole slab with that
                        // point's area and border.
                        if (point != null && !point.NotPlotted)
                        {
                            yValue = point.YValue;
                            firstValidPoint = point;
                        }


                        // Signed pixel offset of the top from the category axis row, where
                        // negative means up. Crossing 0, value 40, span 100 and walls height 300
                        // give -120; a reversed value axis flips the sign.
                        float topValueXIndex = (float)(((double)categoryAxisCrossAt - (double)yValue)
                            / (double)(valueAxis.MaxValue - valueAxis.MinValue)
                            * chart.WallsInternal.Height);

                        if (valueAxis.IsPlotOrderReversed)
                        {
                            topValueXIndex = -1 * topValueXIndex;
                        }

                        // Two arrays are added per category, first at the axis row (offset 0) and
                        // then at the value offset, so in linePoints the even entries are bases
                        // and the odd entries are tops. The one-based series index and the series
                        // count are passed along with the depth.
                        PointF[] linePointsBottom = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, 0, bottomValueXIndex, depthWidth,
                            nSeriesIndex + 1, displaySeries.Count);
                        linePoints.Add(linePointsBottom);

                        PointF[] linePointsTop = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, topValueXIndex, bottomValueXIndex,
                            depthWidth, nSeriesIndex + 1, displaySeries.Count);
                        linePoints.Add(linePointsTop);


                        //dataLabelParameters
                        #region Frame.CurrentValue Chart
                        if ((point != null) && (!point.NotPlotted))
                        {
                            {
                                // Labels go on every plotted point or, with only the series name
                                // shown, on point index 0 alone. The leader runs from depth 0 to
                                // full depth at half the height, and the label array holds series
                                // index, point index, start and end.
                                if (!aSeries.IsOnlyShowSeriesName || seriesIndex == 0)
                                {
                                    PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                        (chart, bottomValueXIndex, 0, categoryAxisY + topValueXIndex / 2);

                                    PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                        (chart, bottomValueXIndex, depthWidth, categoryAxisY + topValueXIndex / 2);

                                    object[] param4DataLabels = new object[]
                                {
                                    nSeriesIndex,
                                    seriesIndex,
                                    aPointStart,
                                    aPointEnd
                                };

                                    dataLabelParameters.Add(param4DataLabels);
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                    #region Draw areas of current functional series
                    // The slab for this series is painted before the next series is visited, and
                    // the shared lists are cleared so the next series starts with no points.
                    RenderArea3D(g, chart, aSeries, firstValidPoint, linePoints, currentChartPoints);
                    currentChartPoints.Clear();
                    #endregion
                    linePoints.Clear();
                }

            }
            else//if Rotation
            {
                // These quadrants visit series from the start of the display order; [270, 360)
                // reverses that, and a reversed series axis reverses it again.
                if ((chart.Rotation >= 90 && chart.Rotation < 180) || (chart.Rotation >= 270 && chart.Rotation < 360))
                {
                    for (int i = 0; i < displaySeries.Count; i++)
                    {
                        int traceTimes = i;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            traceTimes = displaySeries.Count - 1 - traceTimes;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            traceTimes = displaySeries.Count - 1 - traceTimes;
                        }
                        SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[traceTimes];

                        int nSeriesIndex = aSeries.Index;

                        ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                        ChartPointRender2007 firstValidPoint = null;

                        ArrayList currentChartPoints = new ArrayList();
                        #region Draw area of current functional series
                        for (int j = 0; j < maxPointsCount; j++)
                        {
                            int categoryIndex = j;
                            // In [270, 360), the categories run from last to first.
                            if (chart.Rotation >= 270 && chart.Rotation < 360)
                            {
                                categoryIndex = maxPointsCount - 1 - categoryIndex;
                            }
                            float bottomValueXIndex = aCategoryWidth * categoryIndex;

                            bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                            if (aIsBetweenCategories)
                            {
                                bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                            }

                            int seriesIndex = categoryIndex;
                            if (categoryAxis.IsPlotOrderReversed) seriesIndex = (maxPointsCount - 1) - categoryIndex;

                            ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);
                            currentChartPoints.Add(point);

                            double yValue = 0;

                            if ((point != null) && (!point.NotPlotted))
                            {
                                yValue = point.YValue;
                                firstValidPoint = point;
                            }

                            // Same signed offset as in the other branch: negative values are
                            // upward from the axis row.
                            float topValueXIndex = (float)(((double)categoryAxisCrossAt - (double)yValue)
                                / (double)(valueAxis.MaxValue - valueAxis.MinValue)
                                * chart.WallsInternal.Height);

                            if (valueAxis.IsPlotOrderReversed)
                            {
                                topValueXIndex = -1 * topValueXIndex;
                            }

                            PointF[] linePointsBottom = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, 0, bottomValueXIndex, depthWidth,
                               nSeriesIndex + 1, displaySeries.Count);
                            linePoints.Add(linePointsBottom);

                            PointF[] linePointsTop = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, topValueXIndex, bottomValueXIndex, depthWidth,
                                nSeriesIndex + 1, displaySeries.Count);
                            linePoints.Add(linePointsTop);

                            #region Frame.CurrentValue Chart
                            if ((point != null) && (!point.NotPlotted))
                            {
                                {
                                    if (!aSeries.IsOnlyShowSeriesName || seriesIndex == 0)
                                    {
                                        PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                            (chart, bottomValueXIndex, 0, categoryAxisY + topValueXIndex / 2);

                                        PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                            (chart, bottomValueXIndex, depthWidth, categoryAxisY + topValueXIndex / 2);

                                        object[] param4DataLabels = new object[]
                                    {
                                        nSeriesIndex,
                                        seriesIndex,
                                        aPointStart,
                                        aPointEnd
                                    };

                                        dataLabelParameters.Add(param4DataLabels);

                                    }

                                }
                            }
                            #endregion
                        }
                        #endregion
                        #region Draw areas of current functional series
                        // Each series is painted as soon as its points are built, so a slab
                        // painted later covers any earlier slab it overlaps.
                        RenderArea3D(g, chart, aSeries, firstValidPoint, linePoints, currentChartPoints);
                        currentChartPoints.Clear();
                        #endregion
                        linePoints.Clear();
                    }

                }
            }//if Rotation

            return dataLabelParameters;

        }

        /// <summary>
        /// Time-scale counterpart of RenderArea3Ds: slots count base units between the axis bounds,
        /// and each category's x comes from its date distance to the axis minimum. Only the primary
        /// category labels and axes are used, and the loops run over the category labels.
        /// </summary>
        static ArrayList RenderTimeArea3Ds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt)
        {

            ArrayList dataLabelParameters = new ArrayList();

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;

            float perspectiveDepth = chart.DepthPercent / 100F;
            float perspectiveDistance = chart.GapDepth / 100F;
            TimeUnitChart BaseUnitScale = categoryAxis.BaseUnitScale;
            int MinValue = (int)categoryAxis.MinValue;
            int MaxValue = (int)categoryAxis.MaxValue;
            int nPointsCount = 0;
            bool aIsBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            if (aIsBetweenCategories)
            {
                // Base units between the truncated axis bounds, plus one when centred; zero units
                // fall back to one slot.
                nPointsCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904) + 1;
            }
            else
            {
                nPointsCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904);
                if (nPointsCount == 0)
                {
                    nPointsCount = 1;
                }
            }
            float aCategoryWidth = chart.WallsInternal.Width / (float)nPointsCount;
            float depthWidth = (float)(aCategoryWidth * perspectiveDepth / (1 + perspectiveDistance));


            ArrayList linePoints = new ArrayList();

            System.Collections.IList displaySeries = series.GetSeriesByOrder();

            Aspose.Cells.Collections.IntArrayList categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int count1 = categoryList.Count;


            // The same rotation quadrants as RenderArea3Ds choose the order in which series are
            // visited.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || (chart.Rotation >= 180 && chart.Rotation < 270))
            {
                for (int i = 0; i < displaySeries.Count; i++)
                {
                    int traceTimes = displaySeries.Count - 1 - i;
                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        traceTimes = displaySeries.Count - 1 - traceTimes;
                    }

                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        traceTimes = displaySeries.Count - 1 - traceTimes;
                    }
                    SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[traceTimes];

                    int nSeriesIndex = aSeries.Index;

                    ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                    ChartPointRender2007 firstValidPoint = null;

                    ArrayList currentChartPoints = new ArrayList();

                    #region Draw area of current functional series
                    for (int j = 0; j < count1; j++)
                    {
                        int categoryIndex = j;

                        // In [180, 270), the categories run from last to first; the label index
                        // then also picks the point, and is mirrored again for a reversed category
                        // axis.
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            categoryIndex = count1 - 1 - categoryIndex;
                        }
                        int category = categoryList[categoryIndex];
                        category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                        // Base units from the axis minimum, times the slot width, give the x
                        // offset: 5 units at 40 per unit is 200 from the walls' left edge.
                        int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                        float bottomValueXIndex = (float)(aCategoryWidth * days);

                        bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                        if (aIsBetweenCategories)
                        {
                            bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                        }

                        int seriesIndex = categoryIndex;
                        if (categoryAxis.IsPlotOrderReversed) seriesIndex = (count1 - 1) - categoryIndex;


                        ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);

                        currentChartPoints.Add(point);

                        double yValue = 0;
                        if ((point != null) && (!point.NotPlotted))
                        {
                            yValue = point.YValue;
                            firstValidPoint = point;

                        }

                        // Signed offset from the axis row, negative upward, flipped for a reversed
                        // value axis.
                        float topValueXIndex = (float)(((double)categoryAxisCrossAt - (double)yValue)
                            / (double)(valueAxis.MaxValue - valueAxis.MinValue)
                            * chart.WallsInternal.Height);

                        if (valueAxis.IsPlotOrderReversed)
                        {
                            topValueXIndex = -1 * topValueXIndex;
                        }

                        PointF[] linePointsBottom = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, 0, bottomValueXIndex, depthWidth,
                            nSeriesIndex + 1, displaySeries.Count);
                        linePoints.Add(linePointsBottom);

                        PointF[] linePointsTop = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, topValueXIndex, bottomValueXIndex, depthWidth,
                            nSeriesIndex + 1, displaySeries.Count);
                        linePoints.Add(linePointsTop);

                        //dataLabelParameters
                        #region Frame.CurrentValue Chart
                        if ((point != null) && (!point.NotPlotted))
                        {
                            {
                                {
                                    if (!aSeries.IsOnlyShowSeriesName || seriesIndex == 0)
                                    {
                                        PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                            (chart, bottomValueXIndex, 0, categoryAxisY + topValueXIndex / 2);

                                        PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                            (chart, bottomValueXIndex, depthWidth, categoryAxisY + topValueXIndex / 2);

                                        object[] param4DataLabels = new object[]
                                    {
                                        nSeriesIndex,
                                        seriesIndex,
                                        aPointStart,
                                        aPointEnd
                                    };

                                        dataLabelParameters.Add(param4DataLabels);

                                    }
                                }

                            }
                        }
                        #endregion
                    }
                    #endregion
                    #region Draw area of current functional series
                    // Paints this series' slab with the last plotted point's renderers, then
                    // clears the lists.
                    RenderArea3D(g, chart, aSeries, firstValidPoint, linePoints, currentChartPoints);
                    currentChartPoints.Clear();
                    #endregion
                    linePoints.Clear();
                }

            }
            else//if Rotation
            {
                if ((chart.Rotation >= 90 && chart.Rotation < 180) || (chart.Rotation >= 270 && chart.Rotation < 360))
                {

                    for (int i = 0; i < displaySeries.Count; i++)
                    {
                        int traceTimes = i;
                        // [270, 360) reverses the series order, and a reversed series axis
                        // reverses it again.
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            traceTimes = displaySeries.Count - 1 - traceTimes;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            traceTimes = displaySeries.Count - 1 - traceTimes;
                        }

                        SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[traceTimes];

                        int nSeriesIndex = aSeries.Index;

                        ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                        ChartPointRender2007 firstValidPoint = null;

                        ArrayList currentChartPoints = new ArrayList();
                        #region Draw area of current functional series
                        for (int j = 0; j < count1; j++)
                        {
                            int categoryIndex = j;
                            if (chart.Rotation >= 270 && chart.Rotation < 360)
                            {
                                categoryIndex = count1 - 1 - categoryIndex;
                            }

                            int category = categoryList[categoryIndex];
                            // Each label is normalized and measured from the axis minimum in base
                            // units to place the slab point.
                            category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                            int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                            float bottomValueXIndex = (float)(aCategoryWidth * days);

                            bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                            if (aIsBetweenCategories)
                            {
                                bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                            }

                            int seriesIndex = categoryIndex;
                            if (categoryAxis.IsPlotOrderReversed) seriesIndex = (count1 - 1) - categoryIndex;

                            ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);
                            currentChartPoints.Add(point);

                            double yValue = 0;

                            if ((point != null) && (!point.NotPlotted))
                            {
                                yValue = point.YValue;
                                firstValidPoint = point;
                            }

                            float topValueXIndex = (float)(((double)categoryAxisCrossAt - (double)yValue)
                                / (double)(valueAxis.MaxValue - valueAxis.MinValue)
                                * chart.WallsInternal.Height);

                            if (valueAxis.IsPlotOrderReversed)
                            {
                                topValueXIndex = -1 * topValueXIndex;
                            }

                            PointF[] linePointsBottom = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, 0, bottomValueXIndex, depthWidth,
                               nSeriesIndex + 1, displaySeries.Count);
                            linePoints.Add(linePointsBottom);

                            PointF[] linePointsTop = ColumnHelperChart2007.GetLine3DPoints(g, chart, categoryAxisY, topValueXIndex, bottomValueXIndex, depthWidth,
                                nSeriesIndex + 1, displaySeries.Count);
                            linePoints.Add(linePointsTop);

                            #region Frame.CurrentValue Chart
                            if ((point != null) && (!point.NotPlotted))
                            {
                                {
                                    {
                                        if (!aSeries.IsOnlyShowSeriesName || seriesIndex == 0)
                                        {
                                            PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                                (chart, bottomValueXIndex, 0, categoryAxisY + topValueXIndex / 2);

                                            PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                                (chart, bottomValueXIndex, depthWidth, categoryAxisY + topValueXIndex / 2);

                                            object[] param4DataLabels = new object[]
                                        {
                                            nSeriesIndex,
                                            seriesIndex,
                                            aPointStart,
                                            aPointEnd
                                        };

                                            dataLabelParameters.Add(param4DataLabels);

                                        }
                                    }

                                }
                            }
                            #endregion

                        }
                        #endregion
                        #region Draw area of current functional series
                        // Each slab is painted right after its points are built.
                        RenderArea3D(g, chart, aSeries, firstValidPoint, linePoints, currentChartPoints);
                        currentChartPoints.Clear();
                        #endregion
                        linePoints.Clear();
                    }
                }
            }//if Rotation

            return dataLabelParameters;
        }







        /// <summary>
        /// Renders every series of a stacked or 100% stacked 3D area chart on the primary axes. It
        /// first builds a base row of corner points on the zero row for each category, then one row
        /// per series from cumulative sums, each later row resting on the one before. With
        /// isPercent, each sum is divided by the sum of absolute values at that category.
        /// RenderStackArea3D paints all bands at once, so one call covers the whole chart. Fewer
        /// than two points return an empty list, and a time-scale axis goes to
        /// RenderTimeArea3DStacksOrPercents.
        /// </summary>
        internal static ArrayList RenderArea3DStacksOrPercents(AbstractGraphics g, ChartRender2007 chart,
            float categoryAxisY,
            double categoryAxisCrossAt,
            int maxPointsCount,
            bool isPercent)
        {
            ArrayList dataLabelParameters = new ArrayList();

            if (maxPointsCount < 2)
            {
                return dataLabelParameters;
            }


            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeArea3DStacksOrPercents(g, chart, categoryAxisY, categoryAxisCrossAt, isPercent);
            }



            float perspectiveDepth = chart.DepthPercent / 100F;
            float perspectiveDistance = chart.GapDepth / 100F;
            float gapWidth = (float)chart.GapWidth / 100;


            float valueAxisLineY = 0;

            // Zero row of the value axis within the walls: Y - height + max / span * height. With
            // walls Y 400, height 300 and a span of -50..150, this is 400 - 300 + 225 = 325; a
            // reversed axis gives 400 - 225 = 175.
            if (valueAxis.IsPlotOrderReversed == false)
            {
                valueAxisLineY = (float)(chart.WallsInternal.Y - chart.WallsInternal.Height
                    + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * chart.WallsInternal.Height);
            }
            else
            {
                valueAxisLineY = (float)(chart.WallsInternal.Y - (float)valueAxis.MaxValue
                        / (valueAxis.MaxValue - valueAxis.MinValue)
                        * chart.WallsInternal.Height);
            }

            int nPointsCount = 0;
            bool aIsBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            // Slot layout as in RenderArea3Ds: one slot per point when centred, one fewer on tick
            // marks, at least one.
            if (aIsBetweenCategories)
            {
                nPointsCount = maxPointsCount;
            }
            else
            {
                nPointsCount = maxPointsCount - 1;
                if (nPointsCount == 0)
                {
                    nPointsCount = 1;
                }
            }

            float aCategoryWidth = chart.WallsInternal.Width / (float)nPointsCount;
            float depthWidth = (float)(aCategoryWidth * perspectiveDepth / (1 + perspectiveDistance));


            ArrayList linePoints = new ArrayList();



            ArrayList seriesLinePoints = new ArrayList();

            // Row 0 holds the two corner points on the zero row for every category; it is the
            // floor the first series stacks on and the fallback for empty totals.
            for (int j = 0; j < maxPointsCount; j++)
            {
                float bottomValueXIndex = chart.WallsInternal.X + aCategoryWidth * j;

                if (aIsBetweenCategories)
                    bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;


                PointF[] linePoint = GetCategoryStatckPoints(chart, bottomValueXIndex, depthWidth, valueAxisLineY, g);
                seriesLinePoints.Add(linePoint);
            }

            linePoints.Add(seriesLinePoints);


            System.Collections.IList displaySeries = series.GetSeriesByOrder();
            // tops[i] ends up holding the last non-null point of series i; topList[i] keeps every
            // point of series i in category order, nulls included.
            ChartPointRender2007[] tops = new ChartPointRender2007[displaySeries.Count];
            ArrayList[] topList = new ArrayList[displaySeries.Count];
            ArrayList seriesLinePoints1;

            for (int i = 0; i < displaySeries.Count; i++)
            {
                SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[i];

                int nSeriesIndex = aSeries.Index;

                // nSeriesIndex2 is the position in display order and bounds the cumulative sum;
                // nSeriesIndex is the series' own Index, used in label entries.
                int nSeriesIndex2 = i;
                ChartPointCollectionRender2007 points = aSeries.PointsInternal;

                seriesLinePoints1 = new ArrayList();

                ArrayList topChartPoints = new ArrayList();

                for (int j = 0; j < maxPointsCount; j++)
                {
                    int categoryIndex = j;

                    float bottomValueXIndex = aCategoryWidth * categoryIndex;

                    bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                    if (aIsBetweenCategories)
                    {
                        bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                    }

                    int seriesIndex = categoryIndex;
                    // A reversed category axis reads points from the mirrored index while x stays
                    // in order.
                    if (categoryAxis.IsPlotOrderReversed)
                        seriesIndex = (maxPointsCount - 1) - categoryIndex;

                    ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);

                    topChartPoints.Add(point);

                    double yValue = 0;
                    double yValueSum = 0;
                    double yValueSum2 = 0;

                    // Cumulative value: this point plus every earlier series' point at the same
                    // index. A missing point keeps both its value and the sum at 0, which puts its
                    // row point on the zero row.
                    if (point != null)
                    {
                        tops[i] = point;
                        yValue = point.YValue;
                        yValueSum = yValue;

                        for (int k = 0; k < nSeriesIndex2; k++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[k]).PointsInternal.getInternalChartPoint(seriesIndex);
                            if (point2 != null)
                            {
                                double yValue2 = 0;
                                if (point2 != null)
                                {
                                    yValue2 = point2.YValue;
                                }

                                yValueSum += yValue2;
                            }

                        }
                    }

                    // Sum of magnitudes over all series at this index; only the percent branch
                    // uses it. Values 10, -20 and 30 give 60.
                    for (int k = 0; k < displaySeries.Count; k++)
                    {
                        ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[k]).PointsInternal.getInternalChartPoint(seriesIndex);
                        if (point2 != null)
                        {
                            double yValue2 = point2.YValue;
                            yValueSum2 += Math.Abs(yValue2);
                        }
                    }

                    // Midpoint of this series' band, used for its label: a previous sum of 30 and
                    // a value of 20 give a top at 50 and a middle at 40. middleYValueOfRectHeight
                    // comes from the full sum and drives the row point, while yValueOfRectHeight
                    // comes from the midpoint and drives the label position.
                    double middleYValue = yValueSum - yValue / 2;

                    float middleYValueOfRectHeight = 0;
                    float yValueOfRectHeight = 0;
                    if (!isPercent)
                    {
                        // Non-percent mapping: a sum of 50 on a span of 100 with walls height 300
                        // is 150 px from the zero row.
                        middleYValueOfRectHeight = (float)(Math.Abs(yValueSum) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        yValueOfRectHeight = (float)(Math.Abs(middleYValue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    }
                    else
                    {
                        // With a zero total, the previous row's corner points are reused at this
                        // category so the band has no thickness there, and no label is produced
                        // for it.
                        if (yValueSum2 == 0)
                        {
                            seriesLinePoints1.Add(seriesLinePoints[j]);
                            continue;
                        }
                        // Percent mapping: the share of the total is divided by the span, so 50 of
                        // a total of 100 with span 1 and height 300 gives 150 px.
                        middleYValueOfRectHeight = (float)(Math.Abs(yValueSum) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        yValueOfRectHeight = (float)(Math.Abs(middleYValue) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    }


                    float middleValueYIndex = 0;
                    float bottomValueYIndex = 0;
                    // On a normal value axis, positive sums go up from the zero row and sums of
                    // zero or less go down; a reversed axis swaps the direction for both the row
                    // point and the label height.
                    if (valueAxis.IsPlotOrderReversed == false)
                    {
                        if (yValueSum <= 0)
                        {
                            middleValueYIndex = valueAxisLineY + middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY + yValueOfRectHeight;
                        }
                        else
                        {
                            middleValueYIndex = valueAxisLineY - middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY - yValueOfRectHeight;
                        }
                    }
                    else
                    {
                        if (yValueSum <= 0)
                        {
                            middleValueYIndex = valueAxisLineY - middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY - yValueOfRectHeight;
                        }
                        else
                        {
                            middleValueYIndex = valueAxisLineY + middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY + yValueOfRectHeight;
                        }
                    }



                    // The row point for this category sits at the top of the cumulative band.
                    PointF[] linePointsMiddle = GetCategoryStatckPoints(chart, bottomValueXIndex, depthWidth, middleValueYIndex, g);
                    seriesLinePoints1.Add(linePointsMiddle);


                    #region Frame.CurrentValue Chart
                    if ((point != null) && (!point.NotPlotted))
                    {
                        {
                            // Labels go on every plotted point or, with only the series name
                            // shown, on the last category alone; the leader spans depth 0 to full
                            // depth at the middle of the band.
                            if (!aSeries.IsOnlyShowSeriesName || j == maxPointsCount - 1)
                            {
                                PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                    (chart, bottomValueXIndex, 0, bottomValueYIndex);

                                PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                    (chart, bottomValueXIndex, depthWidth, bottomValueYIndex);

                                object[] param4DataLabels = new object[]
                            {
                                nSeriesIndex,
                                seriesIndex,
                                aPointStart,
                                aPointEnd
                            };

                                dataLabelParameters.Add(param4DataLabels);

                            }
                        }
                    }
                    #endregion
                }
                // The finished row is appended after the previous ones, so linePoints[i + 1]
                // belongs to series i, and it becomes the fallback row for the next series.
                linePoints.Add(seriesLinePoints1);
                topList[i] = topChartPoints;
                seriesLinePoints = seriesLinePoints1;
            }


            #region Draw All SeriesArea

            // All rows are passed together; RenderStackArea3D records positions and paints the
            // back faces, end faces and front faces.
            RenderStackArea3D(g, chart, displaySeries, tops, linePoints, topList);


            #endregion

            return dataLabelParameters;

        }

        /// <summary>
        /// Time-scale counterpart of RenderArea3DStacksOrPercents, using the primary category
        /// labels and their dates for x. Unlike the category-axis version, a point flagged
        /// NotPlotted is treated like a missing one, both for its own sum and in the percent total.
        /// </summary>
        internal static ArrayList RenderTimeArea3DStacksOrPercents(AbstractGraphics g,
            ChartRender2007 chart,
            float categoryAxisY,
            double categoryAxisCrossAt,
            bool isPercent)
        {
            ArrayList dataLabelParameters = new ArrayList();

            SeriesCollectionRender2007 series = chart.NSeriesInternal;

            int count = series.Count;

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;


            float perspectiveDepth = chart.DepthPercent / 100F;
            float perspectiveDistance = chart.GapDepth / 100F;
            float gapWidth = (float)chart.GapWidth / 100;


            float valueAxisLineY = 0;

            if (valueAxis.IsPlotOrderReversed == false)
            {
                valueAxisLineY = (float)(chart.WallsInternal.Y - chart.WallsInternal.Height
                    + valueAxis.MaxValue
                    / (valueAxis.MaxValue - valueAxis.MinValue)
                    * chart.WallsInternal.Height);
            }
            else
            {
                valueAxisLineY = (float)(chart.WallsInternal.Y - (float)valueAxis.MaxValue
                        / (valueAxis.MaxValue - valueAxis.MinValue)
                        * chart.WallsInternal.Height);
            }
            TimeUnitChart BaseUnitScale = categoryAxis.BaseUnitScale;
            int MinValue = (int)categoryAxis.MinValue;
            int MaxValue = (int)categoryAxis.MaxValue;
            int nPointsCount = 0;
            bool aIsBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            if (aIsBetweenCategories)
            {
                // Base units between the truncated axis bounds, plus one when centred; zero units
                // give one slot.
                nPointsCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904) + 1;
            }
            else
            {
                nPointsCount = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, MaxValue, MinValue, chart.IsDate1904);
                if (nPointsCount == 0)
                {
                    nPointsCount = 1;
                }
            }
            float aCategoryWidth = chart.WallsInternal.Width / (float)nPointsCount;
            float depthWidth = (float)(aCategoryWidth * perspectiveDepth / (1 + perspectiveDistance));

            Aspose.Cells.Collections.IntArrayList categoryList = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int count1 = categoryList.Count;


            ArrayList linePoints = new ArrayList();



            ArrayList seriesLinePoints = new ArrayList();

            // Row 0 places each category's zero-row corner points at that label's date position.
            for (int j = 0; j < count1; j++)
            {
                int category = categoryList[j];
                category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                float bottomValueXIndex = (float)(aCategoryWidth * days);

                bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                if (aIsBetweenCategories)
                    bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;


                PointF[] linePoint = GetCategoryStatckPoints(chart, bottomValueXIndex, depthWidth, valueAxisLineY, g);
                seriesLinePoints.Add(linePoint);
            }

            linePoints.Add(seriesLinePoints);


            System.Collections.IList displaySeries = series.GetSeriesByOrder();
            ChartPointRender2007[] tops = new ChartPointRender2007[displaySeries.Count];
            ArrayList[] topList = new ArrayList[displaySeries.Count];
            ArrayList seriesLinePoints1;

            for (int i = 0; i < displaySeries.Count; i++)
            {
                SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[i];

                int nSeriesIndex = aSeries.Index;

                int nSeriesIndex2 = i;
                ChartPointCollectionRender2007 points = aSeries.PointsInternal;

                seriesLinePoints1 = new ArrayList();

                ArrayList topChartPoints = new ArrayList();

                for (int j = 0; j < count1; j++)
                {

                    int category = categoryList[j];
                    category = AxisHelperChart2007.FormatDateTime(BaseUnitScale, category, chart.IsDate1904);

                    int days = AxisHelperChart2007.GetCountOfbaseUnit(BaseUnitScale, category, (int)categoryAxis.MinValue, chart.IsDate1904);

                    float bottomValueXIndex = (float)(aCategoryWidth * days);

                    bottomValueXIndex = chart.WallsInternal.X + bottomValueXIndex;

                    if (aIsBetweenCategories)
                    {
                        bottomValueXIndex = bottomValueXIndex + aCategoryWidth / 2;
                    }

                    // The point index is the label index, mirrored for a reversed category axis; x
                    // still follows the label at index j.
                    int seriesIndex = j;
                    if (categoryAxis.IsPlotOrderReversed)
                        seriesIndex = (count1 - 1) - j;

                    ChartPointRender2007 point = points.getInternalChartPoint(seriesIndex);

                    topChartPoints.Add(point);

                    double yValue = 0;
                    double yValueSum = 0;
                    double yValueSum2 = 0;

                    // Only plotted points contribute a value; others keep a zero sum and sit on
                    // the zero row.
                    if ((point != null) && (!point.NotPlotted))
                    {
                        tops[i] = point;
                        yValue = point.YValue;
                        yValueSum = yValue;

                        for (int k = 0; k < nSeriesIndex2; k++)
                        {
                            ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[k]).PointsInternal.getInternalChartPoint(seriesIndex);
                            if (point2 != null)
                            {
                                double yValue2 = 0;
                                if (point2 != null)
                                {
                                    yValue2 = point2.YValue;
                                }

                                yValueSum += yValue2;
                            }

                        }
                    }

                    for (int k = 0; k < displaySeries.Count; k++)
                    {
                        ChartPointRender2007 point2 = ((SeriesRender2007)displaySeries[k]).PointsInternal.getInternalChartPoint(seriesIndex);
                        // NotPlotted points are left out of the magnitude total.
                        if (point2 != null && !point2.NotPlotted)
                        {
                            double yValue2 = point2.YValue;
                            yValueSum2 += Math.Abs(yValue2);
                        }
                    }

                    double middleYValue = yValueSum - yValue / 2;

                    float middleYValueOfRectHeight = 0;
                    float yValueOfRectHeight = 0;
                    if (!isPercent)
                    {
                        middleYValueOfRectHeight = (float)(Math.Abs(yValueSum) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        yValueOfRectHeight = (float)(Math.Abs(middleYValue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    }
                    else
                    {
                        // A zero total reuses the previous row's points at this label and produces
                        // no label.
                        if (yValueSum2 == 0)
                        {
                            seriesLinePoints1.Add(seriesLinePoints[j]);
                            continue;
                        }
                        middleYValueOfRectHeight = (float)(Math.Abs(yValueSum) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        yValueOfRectHeight = (float)(Math.Abs(middleYValue) / yValueSum2 / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    }


                    float middleValueYIndex = 0;
                    float bottomValueYIndex = 0;
                    if (valueAxis.IsPlotOrderReversed == false)
                    {
                        if (yValueSum <= 0)
                        {
                            middleValueYIndex = valueAxisLineY + middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY + yValueOfRectHeight;
                        }
                        else
                        {
                            middleValueYIndex = valueAxisLineY - middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY - yValueOfRectHeight;
                        }
                    }
                    else
                    {
                        if (yValueSum <= 0)
                        {
                            middleValueYIndex = valueAxisLineY - middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY - yValueOfRectHeight;
                        }
                        else
                        {
                            middleValueYIndex = valueAxisLineY + middleYValueOfRectHeight;
                            bottomValueYIndex = valueAxisLineY + yValueOfRectHeight;
                        }
                    }



                    PointF[] linePointsMiddle = GetCategoryStatckPoints(chart, bottomValueXIndex, depthWidth, middleValueYIndex, g);
                    seriesLinePoints1.Add(linePointsMiddle);


                    #region Frame.CurrentValue Chart
                    if ((point != null) && (!point.NotPlotted))
                    {
                        {
                            // With only the series name shown, only the last label position gets a
                            // data label.
                            if (!aSeries.IsOnlyShowSeriesName || j == count1 - 1)
                            {
                                PointF aPointStart = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                    (chart, bottomValueXIndex, 0, bottomValueYIndex);

                                PointF aPointEnd = ColumnHelperChart2007.GetDataLabelRectLeaderline
                                    (chart, bottomValueXIndex, depthWidth, bottomValueYIndex);

                                object[] param4DataLabels = new object[]
                            {
                                nSeriesIndex,
                                seriesIndex,
                                aPointStart,
                                aPointEnd
                            };

                                dataLabelParameters.Add(param4DataLabels);

                            }
                        }
                    }
                    #endregion
                }
                // The row is appended so that linePoints[i + 1] belongs to series i.
                linePoints.Add(seriesLinePoints1);
                topList[i] = topChartPoints;
                seriesLinePoints = seriesLinePoints1;
            }


            #region Draw All SeriesArea

            // Every band is painted in one call after all rows exist.
            RenderStackArea3D(g, chart, displaySeries, tops, linePoints, topList);


            #endregion

            return dataLabelParameters;

        }








        /// <summary>
        /// Paints one 3D area slab from listLinePoints, which alternates axis-level and value-level
        /// 3D line arrays per category, using the area and border of chartPoint. It first copies
        /// the points onto every non-null chart point in listChartPoints, then splits each segment
        /// between neighbouring categories into side quads, and finishes with the front face.
        /// Nothing is painted when there are fewer than two categories or no plotted point.
        /// </summary>
        private static void RenderArea3D(AbstractGraphics g, ChartRender2007 chart, SeriesRender2007 series,
            ChartPointRender2007 chartPoint, IList listLinePoints, ArrayList listChartPoints)
        {
            #region  Record the Points of Area3D chart to the field of chartPoint
            // Entry i of listChartPoints matches array 2i (axis level) and array 2i + 1 (value
            // level). Each point receives the value-level points as TopPoints and the axis-level
            // ones as OnCategoryAxisPoints, pairwise.
            for (int i = 0; i < listChartPoints.Count; i++)
            {
                ChartPointRender2007 point = (ChartPointRender2007)listChartPoints[i];
                if (point != null)
                {
                    PointF[] points1 = (PointF[])listLinePoints[i * 2 + 1];
                    PointF[] points2 = (PointF[])listLinePoints[i * 2];
                    for (int j = 0; j < points1.Length; j++)
                    {
                        point.TopPoints.Add(points1[j]);
                        point.OnCategoryAxisPoints.Add(points2[j]);
                    }
                }

            }
            #endregion

            // Fewer than four arrays means fewer than two categories; a null chartPoint means
            // nothing in the series was plotted, so there is no renderer to paint with.
            if (listLinePoints.Count < 4 || chartPoint == null)
                return;

            //Count of PointList
            int aCount = listLinePoints.Count / 2;

            //Declare four arrays to store the 3D coordinate points,
            PointF[] PointFsBottom = new PointF[aCount];
            PointF[] PointFsTop = new PointF[aCount];
            PointF[] PointFsBottom1 = new PointF[aCount];
            PointF[] PointFsTop1 = new PointF[aCount];
            //Initialize four arrays 
            UtilDrawing.InitPointFArray(PointFsBottom);
            UtilDrawing.InitPointFArray(PointFsTop);
            UtilDrawing.InitPointFArray(PointFsBottom1);
            UtilDrawing.InitPointFArray(PointFsTop1);

            //Get Every Points Location(Three-dimensional Coordinate System)
            for (int i = 0; i < listLinePoints.Count; i += 2)
            {
                // Only the first two points of each array are used: PointFsBottom and PointFsTop
                // take points 0 and 1 of the axis-level arrays, and PointFsBottom1 and PointFsTop1
                // take points 0 and 1 of the value-level arrays.
                PointF[] points1 = (PointF[])listLinePoints[i];
                PointF[] points2 = (PointF[])listLinePoints[i + 1];

                PointFsBottom[i / 2] = points1[0];
                PointFsTop[i / 2] = points1[1];
                PointFsBottom1[i / 2] = points2[0];
                PointFsTop1[i / 2] = points2[1];

            }
            #region Area
            // For each segment between categories i - 1 and i, a crossing of edge 0 at axis level
            // with edge 0 at value level means the value line passes the axis there. Both edges
            // are then cut at their crossings and the segment is painted as two pieces; if edge 1
            // does not also cross, nothing is painted for that segment.
            for (int i = 1; i < aCount; i++)
            {

                // Eight vertices: 0..3 form the axis-level quad spanned by points 0 and 1, 4..7
                // the matching value-level quad. RenderAreaPolygon paints both quads and the face
                // along vertices 1, 2, 6 and 5.
                PointF[] polygon1 = new PointF[8];
                UtilDrawing.InitPointFArray(polygon1);

                PointF crossPoint1;
                bool isCross = GetTwoPointCross(PointFsBottom[i - 1], PointFsBottom[i],
                    PointFsBottom1[i - 1], PointFsBottom1[i], out crossPoint1);
                if (isCross)
                {
                    PointF crossPoint3;
                    bool isCross2 = GetTwoPointCross(PointFsTop[i - 1], PointFsTop[i],
                        PointFsTop1[i - 1], PointFsTop1[i], out crossPoint3);
                    if (isCross2)
                    {
                        //left
                        polygon1[0] = PointFsBottom[i - 1];
                        // The first piece runs from category i - 1 to the crossing points; the
                        // second piece, built next, runs from the crossings to category i.
                        polygon1[1] = crossPoint1;
                        polygon1[2] = crossPoint3;
                        polygon1[3] = PointFsTop[i - 1];
                        //right
                        polygon1[4] = PointFsBottom1[i - 1];
                        polygon1[5] = crossPoint1;
                        polygon1[6] = crossPoint3;
                        polygon1[7] = PointFsTop1[i - 1];

                        RenderAreaPolygon(g, chart, chartPoint, polygon1);


                        //left
                        polygon1[0] = crossPoint1;
                        polygon1[1] = PointFsBottom[i];
                        polygon1[2] = PointFsTop[i];
                        polygon1[3] = crossPoint3;
                        //right
                        polygon1[4] = crossPoint1;
                        polygon1[5] = PointFsBottom1[i];
                        polygon1[6] = PointFsTop1[i];
                        polygon1[7] = crossPoint3;

                        RenderAreaPolygon(g, chart, chartPoint, polygon1);
                    }
                }
                else
                {
                    //left
                    polygon1[0] = PointFsBottom[i - 1];
                    polygon1[1] = PointFsBottom[i];
                    polygon1[2] = PointFsTop[i];
                    polygon1[3] = PointFsTop[i - 1];
                    //right
                    polygon1[4] = PointFsBottom1[i - 1];
                    polygon1[5] = PointFsBottom1[i];
                    polygon1[6] = PointFsTop1[i];
                    polygon1[7] = PointFsTop1[i - 1];

                    RenderAreaPolygon(g, chart, chartPoint, polygon1);
                }

            }
            #endregion

            #region Frame.MajorityFace
            // The front face is painted last, after all segments.
            RenderFrontArea(g, chart, chartPoint, PointFsBottom, PointFsTop, PointFsBottom1, PointFsTop1);
            #endregion


        }

        /// <summary>
        /// Intersects the lines through point1-point2 and point3-point4 using slope and intercept.
        /// It returns false when either segment is vertical or the slopes are equal, and true only
        /// when the crossing X lies strictly inside both segments with both running in the same X
        /// direction. For (0,0)-(10,10) and (0,10)-(10,0), the slopes are 1 and -1 and the
        /// intercepts 0 and 10, so the crossing is (5, 5) and the result is true; a crossing
        /// exactly at an end point returns false.
        /// </summary>
        static bool GetTwoPointCross(PointF point1, PointF point2, PointF point3, PointF point4, out PointF crossPoint)
        {
            // crossPoint stays (0, 0) whenever the method returns before computing a crossing. It
            // holds the computed point even when the method returns false because the crossing
            // lies outside the segments.
            crossPoint = new PointF(0, 0);
            if ((point1.X != point2.X) && (point3.X != point4.X))
            {

                float slope1 = (point1.Y - point2.Y) / (point1.X - point2.X);
                float intercept1 = point1.Y - slope1 * point1.X;
                float slope2 = (point3.Y - point4.Y) / (point3.X - point4.X);
                float intercept2 = point3.Y - slope2 * point3.X;
                if (slope1 == slope2)
                {
                    return false;
                }
                crossPoint.X = (intercept2 - intercept1) / (slope1 - slope2);
                crossPoint.Y = (slope1 * crossPoint.X + intercept1);
                if (((point1.X < crossPoint.X) && (point2.X > crossPoint.X)
                    && (point3.X < crossPoint.X) && (point4.X > crossPoint.X))
                    || ((point1.X > crossPoint.X) && (point2.X < crossPoint.X)
                   && (point3.X > crossPoint.X) && (point4.X < crossPoint.X)))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Paints the two four-point quads of an eight-point polygon and the face along vertices 1,
        /// 2, 6 and 5, all with chartPoint's area and border. The side quads are passed 0.6666667
        /// and the joining face 0.5 as the second Paint argument.
        /// </summary>
        static void RenderAreaPolygon(AbstractGraphics g, ChartRender2007 chart, ChartPointRender2007 chartPoint, PointF[] points)
        {
            AreaRender2007 aArea = chartPoint.AreaInternal;

            GraphicsPath aPath = new GraphicsPath();
            aPath.AddPolygon(points);
            // True when the first quad's Y sum is larger, meaning it lies lower on screen than the
            // second quad: Y values 100, 110, 120 and 130 against 90, 95, 100 and 105 give 460 >
            // 390.
            bool aIsRightPoints = ((points[0].Y + points[1].Y + points[2].Y + points[3].Y) > (points[4].Y + points[5].Y + points[6].Y + points[7].Y))
                ? true : false;

            // With positive elevation, the lower-lying quad is painted first and the higher one
            // over it; with zero or negative elevation, the higher quad is painted first and the
            // lower one over it.
            if (chart.Elevation > 0)
            {
                if (aIsRightPoints)
                {

                    GraphicsPath aPath2 = new GraphicsPath();
                    //left
                    aPath2.AddPolygon(
                        new PointF[] { points[0], points[1], points[2], points[3] }
                        );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);


                    //right
                    aPath2 = new GraphicsPath();
                    aPath2.AddPolygon(
                         new PointF[] { points[4], points[5], points[6], points[7] }
                         );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);

                }
                else
                {
                    GraphicsPath aPath2 = new GraphicsPath();

                    //right
                    aPath2.AddPolygon(
                         new PointF[] { points[4], points[5], points[6], points[7] }
                         );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);

                    //left
                    aPath2 = new GraphicsPath();
                    aPath2.AddPolygon(
                        new PointF[] { points[0], points[1], points[2], points[3] }
                        );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);
                }
            }
            else
            {
                if (!aIsRightPoints)
                {
                    GraphicsPath aPath2 = new GraphicsPath();
                    //left
                    aPath2.AddPolygon(
                        new PointF[] { points[0], points[1], points[2], points[3] }
                        );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);


                    //right
                    aPath2 = new GraphicsPath();
                    aPath2.AddPolygon(
                         new PointF[] { points[4], points[5], points[6], points[7] }
                         );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);

                }
                else
                {
                    GraphicsPath aPath2 = new GraphicsPath();
                    //right
                    aPath2.AddPolygon(
                         new PointF[] { points[4], points[5], points[6], points[7] }
                         );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);
                    //left
                    aPath2 = new GraphicsPath();
                    aPath2.AddPolygon(
                        new PointF[] { points[0], points[1], points[2], points[3] }
                        );
                    aArea.Paint(aPath2, 0.6666667F);
                    chartPoint.BorderInternal.Paint(aPath2);

                }
            }

            // The condition holds for every rotation up to and including 360, negative values
            // included, so the joining face is painted in all those cases.
            if (chart.Rotation <= 90 || chart.Rotation == 360 || (chart.Rotation > 90 && chart.Rotation <= 180) || (chart.Rotation > 180 && chart.Rotation <= 270) || (chart.Rotation > 270 && chart.Rotation < 360))
            {
                GraphicsPath aPath3 = new GraphicsPath();
                aPath3.AddPolygon(
                        new PointF[] { points[1], points[2], points[6], points[5] }
                        );
                aArea.Paint(aPath3, 0.5F);
                chartPoint.BorderInternal.Paint(aPath3);
            }


        }

        /// <summary>
        /// Paints the front face of a 3D area slab as one polygon along an axis-level row and back
        /// along the matching value-level row. Rotations up to 90, exactly 360, or in (270, 360)
        /// use points 0 (points1 and points3); rotations in (90, 270] use points 1 (points2 and
        /// points4); other rotations paint nothing.
        /// </summary>
        static void RenderFrontArea(AbstractGraphics g, ChartRender2007 chart, ChartPointRender2007 chartPoint,
            PointF[] points1, PointF[] points2, PointF[] points3, PointF[] points4)
        {
            AreaRender2007 aArea = chartPoint.AreaInternal;

            if (!(chart.Rotation > 90 && chart.Rotation != 360) || chart.Rotation > 270 && chart.Rotation < 360)
            {
                // points1 runs forward, then points3 in reverse: with three categories a0, a1, a2
                // and v0, v1, v2, the polygon is a0, a1, a2, v2, v1, v0.
                PointF[] polygon3 = new PointF[points1.Length * 2];
                UtilDrawing.InitPointFArray(polygon3);
                for (int i = 0; i < points1.Length; i++)
                {
                    polygon3[i] = points1[i];
                    polygon3[polygon3.Length - 1 - i] = points3[i];
                }
                GraphicsPath aPath3 = new GraphicsPath();
                aPath3.AddPolygon(polygon3);
                aArea.Paint(aPath3);
                chartPoint.BorderInternal.Paint(aPath3);
            }
            else
            {
                if ((chart.Rotation > 90 && chart.Rotation <= 180) || (chart.Rotation > 180 && chart.Rotation <= 270))
                {
                    // Same layout built from points2 forward and points4 in reverse.
                    PointF[] polygon5 = new PointF[points2.Length * 2];
                    UtilDrawing.InitPointFArray(polygon5);
                    for (int i = 0; i < points2.Length; i++)
                    {
                        polygon5[i] = points2[i];
                        polygon5[polygon5.Length - 1 - i] = points4[i];
                    }
                    GraphicsPath aPath5 = new GraphicsPath();
                    aPath5.AddPolygon(polygon5);
                    aArea.Paint(aPath5);
                    chartPoint.BorderInternal.Paint(aPath5);
                }
            }

        }

        /// <summary>
        /// Returns two corner points at height y for a shape centred at valsaVo. The width is twice
        /// the distance to the walls' centre, so valsaVo 120 with centre 200 gives width 160.
        /// Corners 0 and 3 are used left of centre, corners 1 and 2 otherwise.
        /// </summary>
        static PointF[] GetCategoryStatckPoints(ChartRender2007 chart, float valsaVo, float wallsDepth, float y, AbstractGraphics g)
        {
            PointF[] pointFs = new PointF[2];
            UtilDrawing.InitPointFArray(pointFs);

            float width;


            float centerX = chart.WallsInternal.xCenter;

            // A valsaVo exactly at the centre gives width 0 and takes corners 0 and 3.
            if (valsaVo <= centerX)
            {
                width = 2F * (centerX - valsaVo);

                // Both corner calls get the same y, width and wallsDepth; only the corner number
                // differs.
                pointFs[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, wallsDepth, 0);
                pointFs[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, wallsDepth, 3);
            }
            else
            {
                width = 2F * (valsaVo - centerX);

                pointFs[0] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, wallsDepth, 1);
                pointFs[1] = ColumnHelperChart2007.GetOneColumn3DPoint(chart, y, width, wallsDepth, 2);
            }


            return pointFs;
        }


        /// <summary>
        /// Paints every band of a stacked 3D area chart from seriesLinePoints, whose entry 0 is the
        /// zero-row floor and entry i + 1 is the top row of display series i; each row holds one
        /// two-point corner array per category. It records positions onto the chart points, paints
        /// back faces from the topmost row, then the end face and the front face of each band.
        /// </summary>
        static void RenderStackArea3D(AbstractGraphics g, ChartRender2007 chart, IList displaySeries, ChartPointRender2007[] chartPoints, IList seriesLinePoints, ArrayList[] seriesListChartPoints)
        {

            #region  Record the top and bottom points of each chart point

            // Each point of series i takes its top corners from row i + 1 and its axis corners
            // from row 0, so the floor, rather than the band below, is recorded as its base.
            for (int i = 0; i < seriesListChartPoints.Length; i++)
            {
                ArrayList listChartPoints = seriesListChartPoints[i];
                IList listLinePoints = (IList)seriesLinePoints[i + 1];
                IList listLinePoints2 = (IList)seriesLinePoints[0];
                for (int j = 0; j < listChartPoints.Count; j++)
                {
                    ChartPointRender2007 point = (ChartPointRender2007)listChartPoints[j];
                    // A missing point has nothing to record.
                    if (point == null)
                        continue;
                    PointF[] points1 = (PointF[])listLinePoints[j];
                    PointF[] points2 = (PointF[])listLinePoints2[j];
                    for (int k = 0; k < points1.Length; k++)
                    {
                        point.TopPoints.Add(points1[k]);
                        point.OnCategoryAxisPoints.Add(points2[k]);
                    }
                }

            }
            #endregion

            // A single row means the chart has only the floor and no series, so nothing is
            // painted.
            if (seriesLinePoints.Count < 2)
                return;

            IList valuePointFsBottomBase = (IList)seriesLinePoints[0];
            // The back faces are painted with the area and line of the last series in display
            // order, the top of the stack.
            SeriesRender2007 aSeries = (SeriesRender2007)displaySeries[displaySeries.Count - 1];
            AreaRender2007 aArea = aSeries.AreaInternal;


            if (seriesLinePoints.Count >= 2)
            {

                IList valuePointFsBack = (IList)seriesLinePoints[1];
                // valuePointFsMiddle is the topmost row, compared against the floor for each
                // segment.
                IList valuePointFsMiddle = (IList)seriesLinePoints[seriesLinePoints.Count - 1];


                for (int i = 1; i < valuePointFsBottomBase.Count; i++)
                {
                    // Back faces are painted only when elevation is zero or positive.
                    if (chart.Elevation >= 0)
                    {
                        #region At back
                        PointF[] crossPoints;

                        int indexOfMaxSeriesInclude = seriesLinePoints.Count - 1;
                        // isCross tests whether the topmost row's corner-0 edge crosses the
                        // floor's in this segment; crossPoints holds the crossings found for
                        // corner 0 and corner 1.
                        bool isCross = IsCross(valuePointFsMiddle, valuePointFsBottomBase, i, out crossPoints);

                        if (chart.ValueAxisInternal.IsPlotOrderReversed == false)
                        {
                            // On a normal value axis, a segment where the top row lies at or above
                            // the floor at both ends is covered by a quad from the top row's two
                            // corners at i - 1 and i, painted with the 0.6666667 argument.
                            if (IsGreat(valuePointFsMiddle, valuePointFsBottomBase, i))
                            {
                                IList valuePointFsTopI = (IList)seriesLinePoints[indexOfMaxSeriesInclude];
                                PointF[] substPointsI1 = new PointF[4];
                                UtilDrawing.InitPointFArray(substPointsI1);

                                PointF[] substPoints = (PointF[])valuePointFsTopI[i - 1];

                                // Vertices run corner 0 and then corner 1 at i - 1, then corner 1
                                // and then corner 0 at i, so the outline goes around the quad
                                // without crossing itself.
                                substPointsI1[0] = substPoints[0];
                                substPointsI1[1] = substPoints[1];
                                substPoints = (PointF[])valuePointFsTopI[i];

                                substPointsI1[2] = substPoints[1];
                                substPointsI1[3] = substPoints[0];
                                GraphicsPath aPath1 = new GraphicsPath();
                                aPath1.AddPolygon(substPointsI1);
                                aArea.Paint(aPath1, 0.6666667F);
                                aSeries.LineInternal.Paint(aPath1);
                            }
                        }
                        else
                        {
                            // On a reversed value axis, only segments where the top row crosses
                            // the floor are painted, each as two quads ending at the crossing
                            // points.
                            if (isCross)
                            {
                                IList valuePointFsTopI = (IList)seriesLinePoints[indexOfMaxSeriesInclude];
                                PointF[] substPointsI1 = new PointF[4];
                                UtilDrawing.InitPointFArray(substPointsI1);
                                PointF[] substPoints = (PointF[])valuePointFsTopI[i - 1];
                                // At each end of the segment, the quad starts at the floor when
                                // the crossing lies at or below the top row's corner 0 there, and
                                // at the top row itself otherwise.
                                if (crossPoints[0].Y >= substPoints[0].Y)
                                {
                                    PointF[] substPointsI2 = (PointF[])valuePointFsBottomBase[i - 1];

                                    substPointsI1[0] = substPointsI2[0];
                                    substPointsI1[1] = substPointsI2[1];
                                    substPointsI1[2] = crossPoints[1];
                                    substPointsI1[3] = crossPoints[0];


                                    GraphicsPath aPath1 = new GraphicsPath();
                                    aPath1.AddPolygon(substPointsI1);
                                    aArea.Paint(aPath1, 0.6666667F);
                                    aSeries.LineInternal.Paint(aPath1);
                                }
                                else
                                {

                                    substPointsI1[0] = substPoints[0];
                                    substPointsI1[1] = substPoints[1];
                                    substPointsI1[2] = crossPoints[1];
                                    substPointsI1[3] = crossPoints[0];

                                    GraphicsPath aPath1 = new GraphicsPath();
                                    aPath1.AddPolygon(substPointsI1);
                                    aArea.Paint(aPath1, 0.6666667F);
                                    aSeries.LineInternal.Paint(aPath1);
                                }

                                substPoints = (PointF[])valuePointFsTopI[i];
                                if (crossPoints[0].Y >= substPoints[0].Y)
                                {
                                    PointF[] substPointsI2 = (PointF[])valuePointFsBottomBase[i];

                                    substPointsI1[0] = substPointsI2[0];
                                    substPointsI1[1] = substPointsI2[1];
                                    substPointsI1[2] = crossPoints[1];
                                    substPointsI1[3] = crossPoints[0];

                                    GraphicsPath aPath1 = new GraphicsPath();
                                    aPath1.AddPolygon(substPointsI1);
                                    aArea.Paint(aPath1, 0.6666667F);
                                    aSeries.LineInternal.Paint(aPath1);
                                }
                                else
                                {
                                    substPointsI1[0] = substPoints[0];
                                    substPointsI1[1] = substPoints[1];
                                    substPointsI1[2] = crossPoints[1];
                                    substPointsI1[3] = crossPoints[0];

                                    GraphicsPath aPath1 = new GraphicsPath();
                                    aPath1.AddPolygon(substPointsI1);
                                    aArea.Paint(aPath1, 0.6666667F);
                                    aSeries.LineInternal.Paint(aPath1);
                                }
                            }

                        }



                        #endregion
                    }

                }//for

                #region At middle
                // End faces: each band is closed with a quad between its base row (i - 1) and its
                // top row (i), at the last category for rotations up to 180 and at the first
                // category otherwise, painted with series i - 1's area and the 0.5 argument.
                for (int i = 1; i < seriesLinePoints.Count; i++)
                {
                    aSeries = (SeriesRender2007)displaySeries[i - 1];
                    aArea = aSeries.AreaInternal;

                    ArrayList valuePointFsTopI = (ArrayList)seriesLinePoints[i - 1];//series on the left side
                    ArrayList valuePointFsTopI2 = (ArrayList)seriesLinePoints[i];//series on the right side
                    PointF[] substPointsI1;
                    if (chart.Rotation <= 180)
                    {
                        substPointsI1 = (PointF[])valuePointFsTopI[valuePointFsTopI.Count - 1];
                        PointF[] substPointsI2 = (PointF[])valuePointFsTopI2[valuePointFsTopI2.Count - 1];

                        GraphicsPath aPath1 = new GraphicsPath();
                        aPath1.AddPolygon(
                           new PointF[] { substPointsI1[0], substPointsI1[1], substPointsI2[1], substPointsI2[0] }
                           );

                        aArea.Paint(aPath1, 0.5F);
                        aSeries.LineInternal.Paint(aPath1);
                    }
                    else
                    {
                        substPointsI1 = (PointF[])valuePointFsTopI[0];
                        PointF[] substPointsI2 = (PointF[])valuePointFsTopI2[0];

                        GraphicsPath aPath1 = new GraphicsPath();
                        aPath1.AddPolygon(
                            new PointF[] { substPointsI1[0], substPointsI1[1], substPointsI2[1], substPointsI2[0] }
                            );

                        aArea.Paint(aPath1, 0.5F);
                        aSeries.LineInternal.Paint(aPath1);
                    }
                    //Fill

                }
                #endregion



                #region Draw all of the series
                // Front faces: each band's polygon runs along its base row and back along its top
                // row in reverse. It uses corner 0 for rotations up to 90, exactly 360, or in
                // (270, 360), and corner 1 otherwise.
                for (int i = 1; i < seriesLinePoints.Count; i++)
                {
                    aSeries = (SeriesRender2007)displaySeries[i - 1];
                    aArea = aSeries.AreaInternal;
                    //Fill at Front
                    IList valuePointFsTopI = (IList)seriesLinePoints[i - 1];
                    IList valuePointFsTopI2 = (IList)seriesLinePoints[i];//series on the right side
                    // The array holds two entries per category of the top row, filled from both
                    // ends: base row entries from the front and top row entries from the back.
                    int num1 = valuePointFsTopI2.Count * 2;
                    PointF[] substPointsI3 = new PointF[num1];
                    UtilDrawing.InitPointFArray(substPointsI3);
                    for (int j = 0; j < valuePointFsTopI.Count; j++)
                    {
                        PointF[] substPointsI1 = (PointF[])valuePointFsTopI[j];
                        PointF[] substPointsI2 = (PointF[])valuePointFsTopI2[j];

                        if (!(chart.Rotation > 90 && chart.Rotation != 360) || chart.Rotation > 270 && chart.Rotation < 360)
                        {
                            substPointsI3[j] = substPointsI1[0];
                            substPointsI3[num1 - j - 1] = substPointsI2[0];
                        }
                        else
                        {
                            substPointsI3[j] = substPointsI1[1];
                            substPointsI3[num1 - j - 1] = substPointsI2[1];
                        }
                    }
                    GraphicsPath aPath3 = new GraphicsPath();
                    aPath3.AddPolygon(substPointsI3);
                    aArea.Paint(aPath3);
                    aSeries.LineInternal.Paint(aPath3);
                }
                #endregion
            }
        }

        /// <summary>
        /// True when row seriesLinePoint1 lies at or above row seriesLinePoint0 on screen at both
        /// ends of segment j, judged by the Y of corner 0: Y values 80 and 90 against 100 and 100
        /// give true.
        /// </summary>
        static bool IsGreat(IList seriesLinePoint1, IList seriesLinePoint0, int j)
        {
            PointF pointFGreat1_1 = ((PointF[])seriesLinePoint1[j - 1])[0];
            PointF pointFGreat1_2 = ((PointF[])seriesLinePoint1[j])[0];
            PointF pointFGreat0_1 = ((PointF[])seriesLinePoint0[j - 1])[0];
            PointF pointFGreat0_2 = ((PointF[])seriesLinePoint0[j])[0];

            if (pointFGreat1_1.Y <= pointFGreat0_1.Y && pointFGreat1_2.Y <= pointFGreat0_2.Y)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Tests segment j of two rows for crossings on corner 0 and on corner 1 with
        /// GetTwoPointCross. Only the corner-0 result is returned; both crossing points go into
        /// crossPoints, and the corner-1 point may be (0, 0) or lie outside the segment when its
        /// edges did not cross.
        /// </summary>
        static bool IsCross(IList seriesLinePoint1, IList seriesLinePoint0, int j, out PointF[] crossPoints)
        {
            PointF pointFGreat1_1 = ((PointF[])seriesLinePoint1[j - 1])[0];
            PointF pointFGreat1_2 = ((PointF[])seriesLinePoint1[j])[0];
            PointF pointFGreat0_1 = ((PointF[])seriesLinePoint0[j - 1])[0];
            PointF pointFGreat0_2 = ((PointF[])seriesLinePoint0[j])[0];

            PointF crossPoint1;
            bool isCross1 = GetTwoPointCross(pointFGreat1_1, pointFGreat1_2,
                pointFGreat0_1, pointFGreat0_2, out crossPoint1);

            PointF pointFLess1_1 = ((PointF[])seriesLinePoint1[j - 1])[1];
            PointF pointFLess1_2 = ((PointF[])seriesLinePoint1[j])[1];
            PointF pointFLess0_1 = ((PointF[])seriesLinePoint0[j - 1])[1];
            PointF pointFLess0_2 = ((PointF[])seriesLinePoint0[j])[1];

            PointF crossPoint2;
            bool isCross2 = GetTwoPointCross(pointFLess1_1, pointFLess1_2,
                pointFLess0_1, pointFLess0_2, out crossPoint2);

            crossPoints = new PointF[2];
            UtilDrawing.InitPointFArray(crossPoints);
            crossPoints[0] = crossPoint1;
            crossPoints[1] = crossPoint2;

            return isCross1;
        }
        #endregion

    }
}
