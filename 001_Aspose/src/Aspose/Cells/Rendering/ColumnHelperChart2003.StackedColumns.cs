/*
 * Draws stacked-column series and line series on a time-scale category axis, along with their
 * error bars, drop lines, high-low lines, up/down bars and series lines, and returns per-point
 * label data for later label drawing. RenderColumnStackeds is the entry point for stacked columns
 * and hands off to RenderTimeScaleColumnStackeds when the category axis is a time scale. Both
 * column paths place each column from the series' display order, its overlap and gap width, and
 * the running sum of same-sign values from series earlier in that order. Both then pass each drawn
 * column rectangle to RenderSeriesLine, which keeps the previous column between calls through a
 * ref list. RenderTimeScaleLines places line points by counting base time units from the axis
 * minimum, draws the line and its extras, and draws markers last.
 */
using System.Drawing;
using System.Collections;
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        /// <summary>
        /// Returns label entries of four objects (series index, point index, point position,
        /// category axis), one for each plottable point of aSeries whose label IsLineDataLabelShown
        /// accepts. When aSeries has up/down bars or high-low lines, the point lists of every line
        /// series in the same axis group are gathered first, because those extras span all series
        /// at a category. Only aSeries gets its own line, drop lines, error bars and markers drawn.
        /// </summary>
        private static ArrayList RenderTimeScaleLines(
            AbstractGraphics g,
            SeriesRender2003 aSeries,
            Rectangle rect,
            float categoryAxisY,
            double categoryAxisCrossAt)
        {
            ArrayList labelInfos = new ArrayList();
            ChartRender2003 chart = aSeries.Chart;
            // Only the two plain line types take part, so series of other types on the same axis
            // group are never gathered for high-low lines or up/down bars.
            ChartTypeChart[] chartTypes = new ChartTypeChart[2]
            {
                ChartTypeChart.Line,
                ChartTypeChart.LineWithDataMarkers
            };
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            SeriesCollectionRender2003 nseriesInternal = chart.NSeriesInternal;
            // Gap width arrives as a percentage, so 150 becomes 1.5; it is used only to narrow the
            // up/down bars.
            float gapWidth = (float)aSeries.GapWidth / 100f;
            AxisRender2003 valueAxis;
            AxisRender2003 categoryAxis;
            ArrayList categoryValues;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // Category labels are turned into integer date serials, taking the 1904 date
                // system into account, so that they can be measured in base time units from the
                // axis minimum.
                categoryValues = Chart2DHelperChart2003.ConvertObjectToInt((IList)chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                categoryValues = Chart2DHelperChart2003.ConvertObjectToInt((IList)chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
            }
            // On a logarithmic value axis the limits and the crossing value are converted to log
            // space, so all heights below are fractions of the log range.
            double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLinesInternal = aSeries.DropLinesInternal;
            LineRender highLowLinesInternal = aSeries.HighLowLinesInternal;
            ChartFrameRender2003 upBarsInternal = aSeries.UpBarsInternal;
            ChartFrameRender2003 downBarsInternal = aSeries.DownBarsInternal;
            // The point count comes from the number of category labels, not from the series, so a
            // series with fewer points simply yields null entries from getInternalChartPoint.
            int pointCount = categoryValues.Count;
            TimeUnitChart baseUnitScale = categoryAxis.BaseUnitScale;
            int categoryMin = (int)categoryAxis.MinValue;
            int categoryMax = (int)categoryAxis.MaxValue;
            int unitCount;
            // When points sit between tick marks, or a data table is shown, one extra unit is
            // added so the last date keeps a full slot. Otherwise the span is only the unit count
            // between minimum and maximum, raised to 1 so the division that follows never divides
            // by zero.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, categoryMax, categoryMin, aSeries.Chart.IsDate1904) + 1;
            }
            else
            {
                unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, categoryMax, categoryMin, aSeries.Chart.IsDate1904);
                if (unitCount == 0)
                    unitCount = 1;
            }
            // Example: a 300-pixel plot over 10 base units gives 30 pixels for each unit.
            double unitWidth = (double)rect.Width / (double)unitCount;
            // Holds the width of the last point's time step; once the loop ends, the up/down bar
            // width is derived from it.
            float barWidth = 0.0f;
            ArrayList seriesPointLists = new ArrayList();
            ArrayList markerPoints = new ArrayList();
            IList specifiedSeriesListByOrder = nseriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, chartTypes);
            for (int seriesIdx = 0; seriesIdx < specifiedSeriesListByOrder.Count; ++seriesIdx)
            {
                SeriesRender2003 seriesRender = (SeriesRender2003)specifiedSeriesListByOrder[seriesIdx];
                // While the chart is calculating, every series except aSeries is skipped, so no
                // high-low or up/down data is gathered in that state.
                if (chart.IsCalculating && !seriesRender.Equals((object)aSeries))
                {
                    continue;
                }
                // Other series are gathered only when these extras need them; aSeries is always
                // gathered.
                if (aSeries.HasUpDownBars || aSeries.HasHighLowLines || seriesRender.Equals((object)aSeries))
                {
                    int seriesIndex = seriesRender.Index;
                    ArrayList points = new ArrayList();
                    IntArrayList pointIndexes = new IntArrayList();
                    IntArrayList notPlottedIndexes = new IntArrayList();
                    for (int ptIdx = 0; ptIdx < pointCount; ++ptIdx)
                    {
                        ChartPointRender2003 internalChartPoint = seriesRender.PointsInternal.getInternalChartPoint(ptIdx);
                        if (internalChartPoint != null)
                        {
                            bool pointCanRender = !internalChartPoint.NotPlotted && !internalChartPoint.YValueIsErrorNA;
                            // The label is parsed back to an int and then normalised to the base
                            // unit, for example to the start of its month when the base unit is
                            // months, before it is counted from the axis minimum.
                            int dateValue = int.Parse(categoryValues[ptIdx].ToString());
                            dateValue = AxisHelperChart2003.FormatDateTime(baseUnitScale, dateValue, aSeries.Chart.IsDate1904);
                            int countOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, dateValue, categoryMin, aSeries.Chart.IsDate1904);
                            // The point's distance from the left edge is the number of base units
                            // from categoryMin multiplied by the unit width; for example 4 units
                            // at 30 pixels gives 120.
                            float offset = (float)(unitWidth * (double)countOfBaseUnit);
                            // The width of one major step starting at this date, in pixels: the
                            // base units from the date to the next major scale value, multiplied
                            // by the unit width.
                            barWidth = (float)(unitWidth * (double)AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, AxisHelperChart2003.GetNextScale(categoryAxis.BaseUnitScale, categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit, dateValue, aSeries.Chart.IsDate1904), dateValue, aSeries.Chart.IsDate1904));
                            // Between-categories placement centres the point within its unit, for
                            // example 120 + 15 = 135.
                            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                                offset += (float)(unitWidth / 2.0);
                            float pointX = 0.0f;
                            // A reversed category axis measures the offset from the right edge
                            // instead.
                            if (categoryAxis.IsPlotOrderReversed)
                            {
                                pointX = (float)rect.X + (float)rect.Width - offset;
                            }
                            else
                            {
                                pointX = (float)rect.X + offset;
                            }
                            float pointY = categoryAxisY;
                            float yValue = (float)internalChartPoint.YValue;
                            // Height is the value's distance from the crossing value as a share of
                            // the value range times the plot height. Example: value 60, cross at
                            // 0, range 0 to 100, height 200 gives 120 pixels.
                            float height = (float)(((double)yValue - categoryAxisCrossAt) / (maxValue - minValue) * (double)rect.Height);
                            ErrorBarRender2003 yerrorBarInternal = aSeries.YErrorBarInternal;
                            // Error bars are recorded only for points that can be drawn, and only
                            // when a display type is set.
                            if (yerrorBarInternal != null && yerrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None & pointCanRender)
                            {
                                PointF point = new PointF(pointX, categoryAxisY);
                                double minusAmount = 0.0;
                                double plusAmount = 0.0;
                                float amountH = 0.0f;
                                float amountL = 0.0f;
                                if (yerrorBarInternal != null)
                                {
                                    // FixedValue uses the same amount on both sides, and Percent
                                    // takes that percentage of the value (10 percent of 50 gives
                                    // 5). Custom reads separate minus and plus values for this
                                    // index and uses 0 when the list is too short.
                                    switch (yerrorBarInternal.Type)
                                    {
                                        case ErrorBarTypeChart.FixedValue:
                                            minusAmount = yerrorBarInternal.Amount;
                                            plusAmount = minusAmount;
                                            break;
                                        case ErrorBarTypeChart.Percent:
                                            minusAmount = yerrorBarInternal.Amount * yValue / 100.0;
                                            plusAmount = minusAmount;
                                            break;
                                        case ErrorBarTypeChart.Custom:
                                            double customValue = yerrorBarInternal.MinusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.MinusValue[ptIdx]) : 0.0;
                                            minusAmount = customValue;
                                            customValue = yerrorBarInternal.PlusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.PlusValue[ptIdx]) : 0.0;
                                            plusAmount = customValue;
                                            break;
                                    }
                                    // Both amounts are converted from value units to pixels with
                                    // the same scale as the point height.
                                    amountH = (float)minusAmount / (float)(maxValue - minValue) * (float)rect.Height;
                                    amountL = (float)plusAmount / (float)(maxValue - minValue) * (float)rect.Height;
                                    // The anchor moves from the category axis to the point's drawn
                                    // position, upward unless the value axis is reversed.
                                    if (!valueAxis.IsPlotOrderReversed)
                                    {
                                        point.Y -= height;
                                    }
                                    else
                                    {
                                        point.Y += height;
                                    }
                                }
                                // Other series are walked here only for high-low or up/down data,
                                // so their error bars are not recorded.
                                if (seriesRender.Equals((object)aSeries))
                                    yerrorBarInternal.AddErrorBarInfo(point, amountH, amountL);
                            }
                            // Screen Y grows downward, so a positive height moves the point up
                            // unless the value axis is reversed.
                            if (!valueAxis.IsPlotOrderReversed)
                            {
                                pointY -= height;
                            }
                            else
                            {
                                pointY += height;
                            }
                            PointF linePoint = new PointF(pointX, pointY);
                            // Points that are not plotted or hold #N/A are still inserted into the
                            // list to keep index alignment, and are turned into gaps afterwards.
                            if (!pointCanRender)
                            {
                                notPlottedIndexes.Add(ptIdx);
                            }
                            // Insertion follows the reversal flag, so the list holds points in
                            // screen order from left to right.
                            ChartUtil.InsertToPointList(linePoint, points, pointIndexes, ptIdx, categoryAxis.IsPlotOrderReversed);
                            // Drop lines, markers and labels are produced only for aSeries and
                            // only for points that can be drawn.
                            if (seriesRender.Equals((object)aSeries) & pointCanRender)
                            {
                                // A drop line runs straight down, or up, from the point to the
                                // category axis.
                                if (hasDropLines)
                                    LineHelperChart2003.RenderLine(g, pointX, pointY, pointX, categoryAxisY, dropLinesInternal);
                                if (pointCanRender)
                                    markerPoints.Add((object)linePoint);
                                else
                                    markerPoints.Add((object)null);
                                if (pointCanRender)
                                {
                                    object[] labelInfo = new object[4]
                                    {
                                        (object) seriesIndex,
                                        (object) ptIdx,
                                        (object) linePoint,
                                        (object) categoryAxis
                                    };
                                    // The label entry is built for every drawable point but is
                                    // kept only when the point's label is shown.
                                    if (IsLineDataLabelShown(internalChartPoint, maxValue, minValue))
                                        labelInfos.Add((object)labelInfo);
                                }
                            }
                        }
                        else
                        {
                            // A missing point becomes a null gap. On a reversed axis it goes to
                            // the front, matching the order InsertToPointList uses.
                            if (categoryAxis.IsPlotOrderReversed)
                            {
                                points.Insert(0, (object)null);
                                pointIndexes.Insert(0, ptIdx);
                            }
                            else
                            {
                                points.Add((object)null);
                                pointIndexes.Add(ptIdx);
                            }
                            // A null marker entry keeps the marker list in step with the point
                            // indexes of aSeries.
                            if (seriesRender.Equals((object)aSeries))
                                markerPoints.Add((object)null);
                        }
                    }
                    // Not-plotted indexes are turned into nulls only after every point is placed,
                    // so they break the line without shifting positions.
                    ChartUtil.SetNotPlottedPointToNull(points, pointIndexes, notPlottedIndexes);
                    if (seriesRender.Equals((object)aSeries))
                    {
                        // The pen is built from the series line format and disposed of right after
                        // the line is drawn.
                        GarmenixPen linePen = LineHelperChart2003.GetLinePen(seriesRender.LineInternal);
                        RenderLineByPointList(g, aSeries, points, pointIndexes, linePen, rect);
                        linePen.Dispose();
                    }
                    // Gathered lists are stored in display order, so the first and last entries
                    // stand for the first and last gathered series.
                    seriesPointLists.Add((object)points);
                }
            }
            // Second pass: for each category, look at the same index in every gathered list to
            // find the extreme Y positions and the first and last series' Y positions.
            for (int ptIdx = 0; ptIdx < pointCount; ++ptIdx)
            {
                bool hasHigh = false;
                bool hasLow = false;
                float high = 0.0f;
                float low = 0.0f;
                float pointX = 0.0f;
                bool hasFirst = false;
                bool hasLast = false;
                float yLowTop = 0.0f;
                float yLowBottom = 0.0f;
                for (int index = 0; index < seriesPointLists.Count; ++index)
                {
                    ArrayList points = (ArrayList)seriesPointLists[index];
                    ChartPointRender2003 internalChartPoint = ((SeriesRender2003)specifiedSeriesListByOrder[index]).PointsInternal.getInternalChartPoint(ptIdx);
                    // Points with an X-value error or #N/A are skipped for high-low lines and
                    // up/down bars.
                    if (internalChartPoint != null && (internalChartPoint.IsXValueError || internalChartPoint.YValueIsErrorNA))
                    {
                        continue;
                    }
                    if (points.Count > ptIdx && points[ptIdx] != null)
                    {
                        PointF pointF = (PointF)points[ptIdx];
                        pointX = pointF.X;
                        // The first valid Y goes into high. The second is sorted against it, so
                        // high holds the larger Y coordinate and low the smaller, and every later
                        // value widens the pair. A single valid point leaves hasLow false, so no
                        // high-low line is drawn.
                        if (!hasHigh)
                        {
                            high = pointF.Y;
                            hasHigh = true;
                        }
                        else
                        {
                            if (!hasLow)
                            {
                                if ((double)high < (double)pointF.Y)
                                {
                                    low = high;
                                    high = pointF.Y;
                                    hasLow = true;
                                }
                                else
                                {
                                    low = pointF.Y;
                                    hasLow = true;
                                }
                            }
                            else
                            {
                                if ((double)high < (double)pointF.Y)
                                    high = pointF.Y;
                                if ((double)low > (double)pointF.Y)
                                    low = pointF.Y;
                            }
                        }
                        // The first collected list gives one end of the up/down bar, and the last
                        // collected list gives the other.
                        if (index == 0)
                        {
                            yLowTop = pointF.Y;
                            hasFirst = true;
                        }
                        else
                        {
                            if (index == seriesPointLists.Count - 1)
                            {
                                yLowBottom = pointF.Y;
                                hasLast = true;
                            }
                        }
                    }
                }
                // A high-low line needs at least two valid points at this category. It is drawn
                // only when ReviseLineByPlotArea returns true, after that call may adjust the
                // endpoints through its ref arguments.
                if (aSeries.HasHighLowLines & hasHigh & hasLow)
                {
                    if (ReviseLineByPlotArea(valueAxis.MajorTickLength, rect, ref pointX, ref high, ref pointX, ref low))
                        LineHelperChart2003.RenderLine(g, pointX, high, pointX, low, highLowLinesInternal);
                }
                // An up/down bar needs valid points from both the first and the last gathered
                // list; a point missing in either means no bar for that category.
                if (aSeries.HasUpDownBars)
                {
                    if (hasFirst & hasLast)
                    {
                        // The bar is narrower than the time step by the gap factor. Example:
                        // barWidth 30 with a gap of 1.5 gives 30 / 2.5 = 12 pixels, truncated to
                        // an int.
                        int upDownBarWidth = (int)(barWidth / (1f + gapWidth));
                        RectangleF barRect = new RectangleF();
                        // If the first series is drawn at or above the last series on screen, the
                        // bar spans down from it using the down-bar format; otherwise it uses the
                        // up-bar format and starts at the last series' position.
                        if ((double)yLowTop <= (double)yLowBottom)
                        {
                            barRect.Width = (float)upDownBarWidth;
                            barRect.Height = yLowBottom - yLowTop;
                            barRect.X = pointX - barRect.Width / 2f;
                            barRect.Y = yLowTop;
                            RenderUpDownBar(g, downBarsInternal, barRect);
                        }
                        else
                        {
                            barRect.Width = (float)upDownBarWidth;
                            barRect.Height = yLowTop - yLowBottom;
                            barRect.X = pointX - barRect.Width / 2f;
                            barRect.Y = yLowBottom;
                            RenderUpDownBar(g, upBarsInternal, barRect);
                        }
                    }
                }
            }
            // Markers are drawn after lines, drop lines and bars, so they paint over all of them.
            RenderMarkerByPointList(g, aSeries, markerPoints, rect);
            return labelInfos;
        }

        /// <summary>
        /// Draws one stacked-column series and returns label entries of five objects (series index,
        /// point index, clipped column rectangle, category axis, above-axis flag) for each drawn
        /// point that is plotted. maxPointsCount sets the category count unless the axis is
        /// combined with scatter data. Returns an empty list when aSeries has no display order
        /// among stacked columns on its axis group.
        /// </summary>
        internal static ArrayList RenderColumnStackeds(
            AbstractGraphics g,
            SeriesRender2003 aSeries,
            Rectangle rect,
            int maxPointsCount)
        {
            ChartRender2003 chart = aSeries.Chart;
            ChartTypeChart chartType = ChartTypeChart.ColumnStacked;
            SeriesCollectionRender2003 nseriesInternal = chart.NSeriesInternal;
            int seriesCount;
            AxisRender2003 valueAxis;
            AxisRender2003 categoryAxis;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // seriesCount counts the stacked-column series on this axis group; it decides how
                // many column slots share one category width.
                seriesCount = nseriesInternal.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nseriesInternal.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
            }
            // Time-scale category axes use date-based placement instead.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
                return RenderTimeScaleColumnStackeds(g, aSeries, rect);
            double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            float axisPosition = 0.0f;
            // axisPosition is the screen Y of value zero. Example: max 100, min -50, rect.Y 10 and
            // height 300 give 10 + 100/150 × 300 = 210. A reversed value axis measures the same
            // distance up from the bottom.
            if (!valueAxis.IsPlotOrderReversed)
            {
                axisPosition = (float)rect.Y + (float)maxValue / (float)(maxValue - minValue) * (float)rect.Height;
            }
            else
            {
                axisPosition = (float)rect.Bottom - (float)maxValue / (float)(maxValue - minValue) * (float)rect.Height;
            }
            // Overlap and gap width arrive as percentages and are turned into fractions of a
            // column width.
            float overlap = (float)aSeries.Overlap / 100f;
            float gapWidth = (float)aSeries.GapWidth / 100f;
            ArrayList labelInfos = new ArrayList();
            int categoryCount = maxPointsCount;
            if (categoryAxis.IsCombineScatter)
            {
                categoryCount = (int)categoryAxis.MaxValue;
            }
            int unitCount;
            // Between-categories placement gives each category a full unit. Otherwise the
            // categories sit on ticks: 5 categories give 4 units, and a single category is raised
            // to 1 unit to avoid dividing by zero.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                unitCount = categoryCount;
            }
            else
            {
                unitCount = categoryCount - 1;
                if (unitCount == 0)
                    unitCount = 1;
            }
            double unitWidth = (double)rect.Width / (double)unitCount;
            float seriesOffset = 0.0f;
            IList specifiedSeriesListByOrder = nseriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
            // The display order is this series' position in the stack and in the side-by-side
            // layout; -1 means the series is not among the stacked columns of this group.
            int specifiedDisplayOrder = nseriesInternal.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, chartType);
            if (specifiedDisplayOrder == -1)
                return new ArrayList();
            int seriesIndex = aSeries.Index;
            ChartPointCollectionRender2003 pointsInternal = aSeries.PointsInternal;
            // Holds the last drawn column's rectangle and above-axis flag across iterations so
            // RenderSeriesLine can join consecutive columns.
            ArrayList previousLine = new ArrayList();
            for (int ptIdx = 0; ptIdx < pointsInternal.Count; ++ptIdx)
            {
                ChartPointRender2003 internalChartPoint = pointsInternal.getInternalChartPoint(ptIdx);
                // The unit holds seriesCount columns minus the overlapped parts, plus one gap.
                // Example: unitWidth 90, 3 series, overlap 0, gap 1.5 gives 90 / 4.5 = 20 pixels
                // per column, a 30-pixel gap and, for display order 2, a 40-pixel offset.
                float columnWidth = (float)unitWidth / ((float)seriesCount - overlap * (float)(seriesCount - 1) + gapWidth);
                float overlapWidth = columnWidth * overlap;
                float gapSpace = columnWidth * gapWidth;
                seriesOffset = (float)specifiedDisplayOrder * (columnWidth - overlapWidth);
                // Continuing the example, point 1 starts at 90 + 15 + 40 = 145 pixels from the
                // plot's left edge.
                float columnX = (float)unitWidth * (float)ptIdx + gapSpace / 2f + seriesOffset;
                // On-tick placement shifts the column left by half a unit so the category is
                // centred on its tick.
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown)
                    columnX -= (float)(unitWidth / 2.0);
                if (categoryAxis.IsPlotOrderReversed)
                {
                    // When mirrored, the column's right edge lands where its left edge would be,
                    // so subtracting columnWidth keeps it inside its slot.
                    columnX = (float)rect.X + (float)rect.Width - columnX - columnWidth;
                }
                else
                {
                    columnX = (float)rect.X + columnX;
                }
                ArrayList currentLine = new ArrayList();
                double yValue = internalChartPoint.YValue;
                double stackedValue = yValue;
                // Positive values stack only on the positive values of series earlier in the
                // display order, and negative values stack only on the non-positive ones. Example:
                // earlier values 5, -3 and 4 with a current value of 2 give a stack top of 11.
                if (yValue >= 0.0)
                {
                    for (int orderIdx = 0; orderIdx < specifiedDisplayOrder; ++orderIdx)
                    {
                        ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[orderIdx]).PointsInternal.getInternalChartPoint(ptIdx);
                        if (lowerPoint != null)
                        {
                            double lowerValue = lowerPoint.YValue;
                            if (lowerValue > 0.0)
                                stackedValue += lowerValue;
                        }
                    }
                }
                else
                {
                    for (int orderIdx = 0; orderIdx < specifiedDisplayOrder; ++orderIdx)
                    {
                        ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[orderIdx]).PointsInternal.getInternalChartPoint(ptIdx);
                        if (lowerPoint != null)
                        {
                            double lowerValue = lowerPoint.YValue;
                            if (lowerValue <= 0.0)
                                stackedValue += lowerValue;
                        }
                    }
                }
                // columnHeight is this segment's own height; stackedHeight reaches from the axis
                // to the segment's outer end. Both are scaled by the value range.
                float columnHeight = (float)(Math.Abs(yValue) / (maxValue - minValue) * (double)rect.Height);
                float stackedHeight = (float)(Math.Abs(stackedValue) / (maxValue - minValue) * (double)rect.Height);
                bool isEmpty = false;
                // A zero-height segment is not painted, but it may still produce a label and a
                // series-line anchor.
                if ((double)columnHeight == 0.0)
                    isEmpty = true;
                ErrorBarRender2003 yerrorBarInternal = aSeries.YErrorBarInternal;
                if (yerrorBarInternal != null && yerrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None)
                {
                    // The error bar starts at the column's centre on the axis and moves to the
                    // outer end of the stack: up for positive values and down for values at or
                    // below zero, the other way on a reversed value axis.
                    PointF point = new PointF(columnX + columnWidth / 2f, axisPosition);
                    double minusAmount = 0.0;
                    double plusAmount = 0.0;
                    float amountH = 0.0f;
                    float amountL = 0.0f;
                    if (yerrorBarInternal != null)
                    {
                        switch (yerrorBarInternal.Type)
                        {
                            case ErrorBarTypeChart.FixedValue:
                                minusAmount = yerrorBarInternal.Amount;
                                plusAmount = minusAmount;
                                break;
                            case ErrorBarTypeChart.Percent:
                                // A Percent error bar uses the point's own value, not the stacked
                                // total.
                                minusAmount = yerrorBarInternal.Amount * yValue / 100.0;
                                plusAmount = minusAmount;
                                break;
                            case ErrorBarTypeChart.Custom:
                                double customValue = yerrorBarInternal.MinusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.MinusValue[ptIdx]) : 0.0;
                                minusAmount = customValue;
                                customValue = yerrorBarInternal.PlusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.PlusValue[ptIdx]) : 0.0;
                                plusAmount = customValue;
                                break;
                        }
                        amountH = (float)minusAmount / (float)(maxValue - minValue) * (float)rect.Height;
                        amountL = (float)plusAmount / (float)(maxValue - minValue) * (float)rect.Height;
                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            if (yValue <= 0.0)
                            {
                                point.Y += stackedHeight;
                            }
                            else
                            {
                                point.Y -= stackedHeight;
                            }
                        }
                        else
                        {
                            if (yValue <= 0.0)
                            {
                                point.Y -= stackedHeight;
                            }
                            else
                            {
                                point.Y += stackedHeight;
                            }
                        }
                    }
                    yerrorBarInternal.AddErrorBarInfo(point, amountH, amountL);
                }
                // For a positive value the top edge is the stack top, so the column runs from the
                // axis minus stackedHeight down by columnHeight. For a negative value the column
                // ends at the stack bottom. Example: earlier -3 and current -2 give a top of axis
                // + 5×scale - 2×scale.
                float columnY;
                if (!valueAxis.IsPlotOrderReversed)
                {
                    if (yValue < 0.0)
                    {
                        columnY = axisPosition + stackedHeight - columnHeight;
                    }
                    else
                    {
                        columnY = axisPosition - stackedHeight;
                    }
                }
                else
                {
                    if (yValue < 0.0)
                    {
                        columnY = axisPosition - stackedHeight;
                    }
                    else
                    {
                        columnY = axisPosition + stackedHeight - columnHeight;
                    }
                }
                // With a visible border the height loses one pixel, which cancels the +1 added
                // when the rectangle is built.
                if (internalChartPoint.BorderInternal.IsVisible)
                    --columnHeight;
                RectangleF columnRect = new RectangleF(columnX, columnY, columnWidth, columnHeight + 1f);
                // The unclipped rectangle is kept for deciding which side of the axis the column
                // lies on.
                RectangleF originalRect = new RectangleF(columnRect.X, columnRect.Y, columnRect.Width, columnRect.Height);
                // Vertical clipping trims the column to the top of the plot, and trims the bottom
                // only when it reaches more than one pixel past the plot's bottom edge.
                if ((double)columnRect.Y < (double)rect.Y)
                {
                    columnRect.Height -= (float)rect.Y - columnRect.Y;
                    columnRect.Y = (float)rect.Y;
                }
                if ((double)columnRect.Bottom > (double)rect.Bottom + 1.0)
                {
                    columnRect.Height -= columnRect.Bottom - (float)rect.Bottom;
                }
                // Columns wholly outside the plot horizontally are neither drawn nor labelled;
                // partly visible ones are trimmed on the side that sticks out.
                if ((double)columnRect.Right >= (double)rect.X && (double)columnRect.Left <= (double)rect.Right)
                {
                    if ((double)columnRect.X < (double)rect.X)
                    {
                        columnRect.Width -= (float)rect.X - columnRect.X;
                        columnRect.X = (float)rect.X;
                    }
                    else if ((double)columnRect.Right > (double)rect.Right)
                    {
                        columnRect.Width -= columnRect.Right - (float)rect.Right;
                    }
                    // A clipped column is kept only if about a third of its width remains.
                    // Example: a 20-pixel column needs Width + 1 ≥ 19/3, so at least about 5.3
                    // pixels. Negative heights left by clipping are rejected here.
                    if (columnRect.Width + 1f >= (columnWidth - 1f) / 3f && columnRect.Height >= 0f)
                    {
                        if (!isEmpty)
                            RenderColumn(g, internalChartPoint, columnRect, chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex), axisPosition, valueAxis);
                        bool isAboveAxis;
                        // A column is above the axis when its unclipped centre is above the zero
                        // line. A zero value has no side, so it counts as above unless the value
                        // axis is reversed.
                        if (originalRect.Y + originalRect.Height / 2f < axisPosition)
                            isAboveAxis = true;
                        else if (yValue != 0.0)
                            isAboveAxis = false;
                        else
                            isAboveAxis = !valueAxis.IsPlotOrderReversed;
                        object[] labelInfo = new object[5]
                        {
                            (object) seriesIndex,
                            (object) ptIdx,
                            (object) columnRect,
                            (object) categoryAxis,
                            (object) isAboveAxis
                        };
                        if (!internalChartPoint.NotPlotted)
                            labelInfos.Add((object)labelInfo);
                        // The current line entry holds the rectangle followed by the flag, the
                        // layout RenderSeriesLine reads.
                        if (aSeries.HasSeriesLines)
                        {
                            currentLine.Add((object)columnRect);
                            currentLine.Add((object)isAboveAxis);
                        }
                    }
                }
                // Called for every point, even when currentLine is empty; the previous column is
                // then kept so the next drawn column joins back to it.
                RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
            }
            return labelInfos;
        }

        /// <summary>
        /// Joins the previous and current columns of one series with a series line, using the top
        /// corner for columns above the axis and the bottom corner otherwise. Each list is either
        /// empty or holds a rectangle followed by a bool. Afterwards previous is replaced by
        /// current only when current is not empty.
        /// </summary>
        private static void RenderSeriesLine(
            AbstractGraphics g,
            SeriesRender2003 aSeries,
            ref ArrayList previous,
            ArrayList current)
        {
            if (previous.Count > 0 && current.Count > 0 && aSeries.HasSeriesLines)
            {
                RectangleF previousRect = (RectangleF)previous[0];
                bool previousAbove = (bool)previous[1];
                RectangleF currentRect = (RectangleF)current[0];
                bool currentAbove = (bool)current[1];
                PointF pt1;
                PointF pt2;
                // When the previous column lies to the left, its right edge is joined to the
                // current column's left edge; on a reversed layout the edges are swapped.
                if ((double)previousRect.X < (double)currentRect.X)
                {
                    pt1 = previousAbove ? new PointF(previousRect.Right, previousRect.Top) : new PointF(previousRect.Right, previousRect.Bottom);
                    pt2 = currentAbove ? new PointF(currentRect.Left, currentRect.Top) : new PointF(currentRect.Left, currentRect.Bottom);
                }
                else
                {
                    pt1 = previousAbove ? new PointF(previousRect.Left, previousRect.Top) : new PointF(previousRect.Left, previousRect.Bottom);
                    pt2 = currentAbove ? new PointF(currentRect.Right, currentRect.Top) : new PointF(currentRect.Right, currentRect.Bottom);
                }
                LineHelperChart2003.RenderLine(g, pt1, pt2, aSeries.SeriesLinesInternal);
            }
            if (current.Count <= 0)
                return;
            previous = current;
        }

        /// <summary>
        /// Time-scale version of the stacked-column layout. Each column's slot comes from the count
        /// of base time units between its date and the axis minimum, not from its point index. It
        /// returns the same five-object label entries. Value positions here use the raw axis
        /// limits, with no logarithm applied.
        /// </summary>
        private static ArrayList RenderTimeScaleColumnStackeds(
            AbstractGraphics g,
            SeriesRender2003 aSeries,
            Rectangle rect)
        {
            ChartRender2003 chart = aSeries.Chart;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart chartType = ChartTypeChart.ColumnStacked;
            SeriesCollectionRender2003 nseriesInternal = chart.NSeriesInternal;
            float overlap = (float)aSeries.Overlap / 100f;
            float gapWidth = (float)aSeries.GapWidth / 100f;
            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            int seriesCount;
            ArrayList categoryValues;
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                seriesCount = nseriesInternal.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, chartType);
                categoryValues = Chart2DHelperChart2003.ConvertObjectToInt((IList)chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                seriesCount = nseriesInternal.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, chartType);
                categoryValues = Chart2DHelperChart2003.ConvertObjectToInt((IList)chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
            }
            float axisPosition = 0.0f;
            // Same zero-line position as in the category path, computed from the raw maximum and
            // minimum.
            if (!valueAxis.IsPlotOrderReversed)
            {
                axisPosition = (float)rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
            }
            else
            {
                axisPosition = (float)rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
            }
            ArrayList labelInfos = new ArrayList();
            // One column position is computed for each category label; a series with no point at a
            // label produces no column there.
            int pointCount = categoryValues.Count;
            TimeUnitChart baseUnitScale = categoryAxis.BaseUnitScale;
            int categoryMin = (int)categoryAxis.MinValue;
            int categoryMax = (int)categoryAxis.MaxValue;
            int unitCount;
            // Between-categories placement adds one unit so the last date keeps a full slot.
            // Otherwise a zero span is raised to 1 to avoid dividing by zero.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, categoryMax, categoryMin, aSeries.Chart.IsDate1904) + 1;
            }
            else
            {
                unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, categoryMax, categoryMin, aSeries.Chart.IsDate1904);
                if (unitCount == 0)
                    unitCount = 1;
            }
            double unitWidth = (double)rect.Width / (double)unitCount;
            ArrayList previousLine = new ArrayList();
            for (int ptIdx = 0; ptIdx < pointCount; ++ptIdx)
            {
                ChartPointRender2003 internalChartPoint = aSeries.PointsInternal.getInternalChartPoint(ptIdx);
                // Same slot split as the category path: the unit width divided by seriesCount
                // minus the overlaps plus one gap.
                float columnWidth = (float)(unitWidth / ((float)seriesCount - overlap * (float)(seriesCount - 1) + gapWidth));
                float overlapWidth = columnWidth * overlap;
                float gapSpace = columnWidth * gapWidth;
                // The label is parsed as an integer date serial, normalised to the base unit, and
                // counted from the axis minimum. Example: 3 units at 40 pixels gives an offset of
                // 120.
                int dateValue = int.Parse(categoryValues[ptIdx].ToString());
                dateValue = AxisHelperChart2003.FormatDateTime(baseUnitScale, dateValue, aSeries.Chart.IsDate1904);
                int countOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, dateValue, categoryMin, aSeries.Chart.IsDate1904);
                float offset = (float)(unitWidth * (double)countOfBaseUnit);
                // On-tick placement pulls the slot back by half a unit so the group is centred on
                // the date's tick.
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown)
                {
                    offset -= (float)(unitWidth / 2.0);
                }
                float columnX = 0.0f;
                // A one-pixel inset is applied on both sides. When reversed, the slot is measured
                // from the right edge and the first column ends at that point.
                if (categoryAxis.IsPlotOrderReversed)
                {
                    columnX = (float)rect.X + (float)rect.Width - offset - gapSpace / 2f - columnWidth - 1f;
                }
                else
                {
                    columnX = (float)rect.X + offset + gapSpace / 2f + 1f;
                }
                IList specifiedSeriesListByOrder = nseriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, chartType);
                int specifiedDisplayOrder = nseriesInternal.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, chartType);
                // A series outside the stacked-column order returns the labels collected so far
                // and ends drawing.
                if (specifiedDisplayOrder == -1)
                    return labelInfos;
                int seriesIndex = aSeries.Index;
                // Later series in the display order move right, or left when reversed, by one
                // column width minus the overlapped part.
                if (categoryAxis.IsPlotOrderReversed)
                {
                    columnX -= (float)specifiedDisplayOrder * (columnWidth - overlapWidth);
                }
                else
                {
                    columnX += (float)specifiedDisplayOrder * (columnWidth - overlapWidth);
                }
                ArrayList currentLine = new ArrayList();
                // A missing point draws nothing, and the empty line list keeps the previous
                // series-line anchor.
                if (internalChartPoint != null)
                {
                    double yValue = internalChartPoint.YValue;
                    double stackedValue = yValue;
                    // Stacking follows the same sign rule as the category path: positive values
                    // add the earlier positive values, and others add the earlier non-positive
                    // ones.
                    if (yValue >= 0.0)
                    {
                        for (int orderIdx = 0; orderIdx < specifiedDisplayOrder; ++orderIdx)
                        {
                            ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[orderIdx]).PointsInternal.getInternalChartPoint(ptIdx);
                            if (lowerPoint != null)
                            {
                                double lowerValue = lowerPoint.YValue;
                                if (lowerValue > 0.0)
                                    stackedValue += lowerValue;
                            }
                        }
                    }
                    else
                    {
                        for (int orderIdx = 0; orderIdx < specifiedDisplayOrder; ++orderIdx)
                        {
                            ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[orderIdx]).PointsInternal.getInternalChartPoint(ptIdx);
                            if (lowerPoint != null)
                            {
                                double lowerValue = lowerPoint.YValue;
                                if (lowerValue <= 0.0)
                                    stackedValue += lowerValue;
                            }
                        }
                    }
                    // Heights are scaled by the raw value range. Example: range 0 to 200, plot
                    // height 400, value 50 gives 100 pixels.
                    float columnHeight = (float)(Math.Abs(yValue) / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
                    float stackedHeight = (float)(Math.Abs(stackedValue) / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
                    bool isEmpty = false;
                    if ((double)columnHeight == 0.0)
                        isEmpty = true;
                    ErrorBarRender2003 yerrorBarInternal = aSeries.YErrorBarInternal;
                    if (yerrorBarInternal != null && yerrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None)
                    {
                        // The error bar is anchored at the column centre on the axis and then
                        // moved by stackedHeight to the outer end of the stack.
                        PointF point = new PointF(columnX + columnWidth / 2f, axisPosition);
                        double minusAmount = 0.0;
                        double plusAmount = 0.0;
                        float amountH = 0.0f;
                        float amountL = 0.0f;
                        if (yerrorBarInternal != null)
                        {
                            switch (yerrorBarInternal.Type)
                            {
                                case ErrorBarTypeChart.FixedValue:
                                    minusAmount = yerrorBarInternal.Amount;
                                    plusAmount = minusAmount;
                                    break;
                                case ErrorBarTypeChart.Percent:
                                    minusAmount = yerrorBarInternal.Amount * yValue / 100.0;
                                    plusAmount = minusAmount;
                                    break;
                                case ErrorBarTypeChart.Custom:
                                    double customValue = yerrorBarInternal.MinusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.MinusValue[ptIdx]) : 0.0;
                                    minusAmount = customValue;
                                    customValue = yerrorBarInternal.PlusValue.Count > ptIdx ? yerrorBarInternal.ConvertObjectToDouble(yerrorBarInternal.PlusValue[ptIdx]) : 0.0;
                                    plusAmount = customValue;
                                    break;
                            }
                            amountH = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
                            amountL = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
                            if (!valueAxis.IsPlotOrderReversed)
                            {
                                if (yValue <= 0.0)
                                {
                                    point.Y += stackedHeight;
                                }
                                else
                                {
                                    point.Y -= stackedHeight;
                                }
                            }
                            else
                            {
                                if (yValue <= 0.0)
                                {
                                    point.Y -= stackedHeight;
                                }
                                else
                                {
                                    point.Y += stackedHeight;
                                }
                            }
                        }
                        yerrorBarInternal.AddErrorBarInfo(point, amountH, amountL);
                    }
                    // Same edge rule as the category path: positive segments hang down from the
                    // stack top, and negative segments rise up from the stack bottom.
                    float columnY;
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        if (yValue < 0.0)
                        {
                            columnY = axisPosition + stackedHeight - columnHeight;
                        }
                        else
                        {
                            columnY = axisPosition - stackedHeight;
                        }
                    }
                    else
                    {
                        if (yValue < 0.0)
                        {
                            columnY = axisPosition - stackedHeight;
                        }
                        else
                        {
                            columnY = axisPosition + stackedHeight - columnHeight;
                        }
                    }
                    // A visible border costs one pixel of height, which the +1 in the rectangle
                    // below cancels.
                    if (internalChartPoint.BorderInternal.IsVisible)
                        --columnHeight;
                    RectangleF columnRect = new RectangleF(columnX, columnY, columnWidth, columnHeight + 1f);
                    RectangleF originalRect = new RectangleF(columnRect.X, columnRect.Y, columnRect.Width, columnRect.Height);
                    // Clipping matches the category path: the top is clipped to the plot, and the
                    // bottom only past a one-pixel allowance.
                    if ((double)columnRect.Y < (double)rect.Y)
                    {
                        columnRect.Height -= (float)rect.Y - columnRect.Y;
                        columnRect.Y = (float)rect.Y;
                    }
                    if ((double)columnRect.Bottom > (double)rect.Bottom + 1.0)
                    {
                        columnRect.Height -= columnRect.Bottom - (float)rect.Bottom;
                    }
                    if ((double)columnRect.Right >= (double)rect.X && (double)columnRect.Left <= (double)rect.Right)
                    {
                        if ((double)columnRect.X < (double)rect.X)
                        {
                            columnRect.Width -= (float)rect.X - columnRect.X;
                            columnRect.X = (float)rect.X;
                        }
                        else if ((double)columnRect.Right > (double)rect.Right)
                        {
                            columnRect.Width -= columnRect.Right - (float)rect.Right;
                        }
                        // Unlike the category path, this check does not reject negative heights;
                        // only the one-third width rule applies.
                        if (columnRect.Width + 1f >= (columnWidth - 1f) / 3f)
                        {
                            if (!isEmpty)
                                RenderColumn(g, internalChartPoint, columnRect, chart.Palette(aSeries.UseExcel4Palette).GetColor(seriesIndex), axisPosition, valueAxis);
                            bool isAboveAxis;
                            // Same side rule: the unclipped centre is compared with the zero line,
                            // and zero values follow the value axis direction.
                            if (originalRect.Y + originalRect.Height / 2f < axisPosition)
                                isAboveAxis = true;
                            else if (yValue != 0.0)
                                isAboveAxis = false;
                            else
                                isAboveAxis = !valueAxis.IsPlotOrderReversed;
                            object[] labelInfo = new object[5]
                            {
                                (object) seriesIndex,
                                (object) ptIdx,
                                (object) columnRect,
                                (object) categoryAxis,
                                (object) isAboveAxis
                            };
                            if (!internalChartPoint.NotPlotted)
                                labelInfos.Add((object)labelInfo);
                            if (aSeries.HasSeriesLines)
                            {
                                currentLine.Add((object)columnRect);
                                currentLine.Add((object)isAboveAxis);
                            }
                        }
                    }
                }
                // Every category passes through here, so series lines skip categories where no
                // column was drawn.
                RenderSeriesLine(g, aSeries, ref previousLine, currentLine);
            }
            return labelInfos;
        }
    }
}
