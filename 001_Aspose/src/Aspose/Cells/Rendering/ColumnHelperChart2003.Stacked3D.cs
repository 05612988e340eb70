/*
 * Draws two kinds of chart series. One is 100%-stacked line series on a time-scale category axis.
 * The other is 3D columns, clustered or stacked, on category or time-scale axes. The line method
 * places each point by how many base time units its date lies from the axis minimum. It then draws
 * the series' line, drop lines, high-low lines and up-down bars, records error bars and returns
 * label entries to its caller. Each column entry method handles the normal axis itself and passes
 * a time-scale axis on to its time variant. That variant puts columns at date offsets instead of
 * category indexes. All column paths hand shapes to RenderShape3D and label positions to
 * RenderDataLabelsForColumn3D.
 */
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using System.Drawing;
using System;
using Aspose.Cells.Tables;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        #region Render TimeScale LineStacked100
        /// <summary>
        /// Render LineStacked100 charts on a time scale category axis
        /// </summary>
        private static ArrayList RenderTimeScaleLineStacked100s(AbstractGraphics g,
            SeriesRender2003 aSeries, Rectangle rect,
            float categoryAxisY)
        {

            // The chart owns the axes, the series collection and the 1904 date setting used by
            // every date conversion below.
            ChartRender2003 chart = aSeries.Chart;

            // Only series of these two line types are stacked together, so the neighbours summed
            // below come from this filter.
            ChartTypeChart[] charts = new ChartTypeChart[] { 
							ChartTypeChart.Line100PercentStacked, 
							ChartTypeChart.Line100PercentStackedWithDataMarkers
						};

            // The axis group picks the primary or secondary axis pair and the matching category
            // labels.
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;

            SeriesCollectionRender2003 allSeries = chart.NSeriesInternal;
            int seriesCount = allSeries.Count;
            // Gap width is stored as a percentage, so 150 becomes 1.5. It is used later to narrow
            // the up-down bars.
            float overlap = aSeries.Overlap / 100f;
            float gapWidth = aSeries.GapWidth / 100f;

            AxisRender2003 valueAxis;
            AxisRender2003 categoryAxis;
            ArrayList displayedData;

            //get the axis
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                // Category labels are turned into integers, using the chart's 1904 date setting,
                // so each point can be placed by date arithmetic.
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                displayedData = Chart2DHelperChart2003.ConvertObjectToInt(
                    chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                displayedData = Chart2DHelperChart2003.ConvertObjectToInt(
                    chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
            }

            // This is the pixel row where the value axis reads zero, which is where the stacked
            // heights are measured from.
            float xValuesAxisPosY = 0;

            //get xvalue position
            if (valueAxis.IsPlotOrderReversed == false)
            {
                // The row is measured down from the top edge. With Max 100, Min 0, Height 200 and
                // rect.Y 10 it is 10 + 1 × 200 = 210, the bottom. With Min -100 it is 10 + 0.5 ×
                // 200 = 110, the middle.
                xValuesAxisPosY = rect.Y +
                    (float)valueAxis.MaxValue /
                    (float)(valueAxis.MaxValue - valueAxis.MinValue) *
                    rect.Height;

            }
            else
            {
                // When the value axis is reversed, the same distance is measured up from the
                // bottom edge instead.
                xValuesAxisPosY = rect.Bottom -
                    (float)valueAxis.MaxValue /
                    (float)(valueAxis.MaxValue - valueAxis.MinValue) *
                    rect.Height;
            }



            // These bounds are only used to decide whether a point's data label is shown.
            double valuesAxisMinValue = valueAxis.MinValue;
            double valuesAxisMaxValue = valueAxis.MaxValue;

            // Drop lines, high-low lines and up-down bars all take their formats from the series
            // being rendered, not from the other stacked series.
            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLineFormat = aSeries.DropLinesInternal;
            LineRender highlowLineLines = aSeries.HighLowLinesInternal;
            ChartFrameRender2003 upBarFormat = aSeries.UpBarsInternal;
            ChartFrameRender2003 downBarFormat = aSeries.DownBarsInternal;

            int count = displayedData.Count;

            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            // The axis bounds are truncated to whole date serials before counting base units
            // between them.
            int min = (int)categoryAxis.MinValue;
            int max = (int)categoryAxis.MaxValue;

            int countOfBaseUnit = 0;

            //get the count of time scale divided by base units
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // With points between categories, or with a data table shown, one extra slot is
                // added so that each point can sit in the middle of its slot.
                countOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(
                    baseUnit, max, min, aSeries.Chart.IsDate1904) + 1;
            }
            else
            {
                // Points sit on the unit boundaries here, so no extra slot is added.
                countOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(
                    baseUnit, max, min, aSeries.Chart.IsDate1904);

                // This guards the width division below when the axis spans less than one base
                // unit.
                if (countOfBaseUnit == 0)
                    countOfBaseUnit = 1;
            }

            //the width of per base unit
            double shapeWidth = (double)rect.Width / (double)countOfBaseUnit;
            // The width of the previous statement gives the pixels per base unit. This variable is
            // overwritten for every plotted point, so the bar width used after the loop comes from
            // the last point processed.
            float nextDateBaseWidth = 0;

            // Each label entry is an object array of series index, point index, pixel point and
            // category axis. The caller receives the whole list.
            ArrayList dataLabels = new ArrayList();
            // This list holds one entry per point index for the rendered series only. Missing or
            // unplotted points are null, so marker positions stay aligned with point indexes.
            ArrayList allPoints = new ArrayList();
            // This list collects one point list per processed series. The high-low line and
            // up-down bar pass reads it by the same index as charts1.
            ArrayList highLowLinePoints = new ArrayList();

            // These are the stacked line series of this axis group, in display order. A series'
            // position in this list is what the stacking sums rely on.
            IList charts1 = allSeries.GetSpecifiedSeriesListByOrder(axisGroup, charts);
            for (int seriesIndex = 0; seriesIndex < charts1.Count; seriesIndex++)
            {
                SeriesRender2003 bSeries = (SeriesRender2003)charts1[seriesIndex];

                // While the chart is only calculating, the other series' geometry is not needed,
                // so only the requested series is processed.
                if (chart.IsCalculating && !bSeries.Equals(aSeries))
                    continue;

                // Other series are only needed for high-low lines or up-down bars. Without either,
                // only the requested series is walked.
                if (!aSeries.HasUpDownBars &&
                    !aSeries.HasHighLowLines &&
                    !bSeries.Equals(aSeries))
                {
                    continue;
                }

                // The display order says how many series come before this one in charts1. Their
                // values at the same point are added beneath it.
                int intXValuesOrder =
                    allSeries.GetSpecifiedSeriesDisplayOrder(bSeries, axisGroup, charts);
                int seriesIdx = bSeries.Index;

                // The two lists stay parallel: each point or null placeholder has its point index
                // at the same position.
                ArrayList linePointlist = new ArrayList();
                IntArrayList pointsIndexes = new IntArrayList();

                for (int pointIndex = 0; pointIndex < count; pointIndex++)
                {

                    // A missing point goes to the else branch and gets a null placeholder, so gaps
                    // stay in the line.
                    ChartPointRender2003 chartPoint = bSeries.PointsInternal.getInternalChartPoint(pointIndex);

                    if (chartPoint != null)
                    {
                        // The label is parsed back to an integer and then passed through
                        // FormatDateTime for the axis base unit, before its unit offset is
                        // counted.
                        int displayValue = int.Parse(displayedData[pointIndex].ToString());
                        displayValue
                            = AxisHelperChart2003.FormatDateTime(baseUnit,
                            displayValue, aSeries.Chart.IsDate1904);

                        // This is the number of base units from the axis minimum to this date,
                        // which is the point's slot number.
                        int countOfBaseUnitOfPoint =
                            AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, displayValue, min, aSeries.Chart.IsDate1904);

                        // The horizontal offset is slot number times unit width. With 20 px per
                        // unit and a date three units after the minimum, x is 60, or 70 once the
                        // half-slot shift below is added.
                        float x = (float)(shapeWidth * countOfBaseUnitOfPoint);

                        // This is the pixel width from this date to the next major-unit step.
                        // After the loop it sizes the up-down bars.
                        nextDateBaseWidth =
                            (float)(shapeWidth * AxisHelperChart2003.GetCountOfbaseUnit(baseUnit,
                            AxisHelperChart2003.GetNextScale(
                            categoryAxis.BaseUnitScale,
                            categoryAxis.MajorUnitScale,
                            (int)categoryAxis.MajorUnit,
                            displayValue, aSeries.Chart.IsDate1904),
                            displayValue, aSeries.Chart.IsDate1904));

                        if (categoryAxis.AxisBetweenCategories ||
                            chart.IsDataTableShown)
                        {
                            x += (float)(shapeWidth / 2.0);
                        }

                        float xValue = 0;
                        // A reversed category axis measures the same offset from the right edge.
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            xValue = rect.X +
                                rect.Width -
                                x;
                        }
                        else
                        {
                            xValue = rect.X + x;
                        }

                        double yValue = chartPoint.YValue;
                        // The raw value is kept for the sign tests and the percent error bar,
                        // while tempYValue becomes the cumulative stack value.
                        double tempYValue = yValue;//store the original yvalue
                        double allPositive = 0;
                        float dataPointHeight;

                        ErrorBarRender2003 errorBarFormat;

                        // A positive value sits on the positive values of earlier series. A
                        // negative value sits on their zero or negative values. Values with the
                        // opposite sign are left out. For example, earlier values 30 and -10 with
                        // this value 20 give 50.
                        if (yValue >= 0)
                        {
                            for (int displayOrderIndex = 0; displayOrderIndex < intXValuesOrder; displayOrderIndex++)
                            {
                                ChartPointRender2003 neiPoint =
                                    ((SeriesRender2003)charts1[displayOrderIndex])
                                    .PointsInternal.getInternalChartPoint(pointIndex);

                                if (neiPoint != null)
                                {
                                    double nValue = neiPoint.YValue;
                                    if (nValue > 0)
                                    {
                                        tempYValue += nValue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int displayOrderIndex = 0; displayOrderIndex < intXValuesOrder; displayOrderIndex++)
                            {
                                ChartPointRender2003 neiPoint =
                                    ((SeriesRender2003)charts1[displayOrderIndex])
                                    .PointsInternal.getInternalChartPoint(pointIndex);

                                if (neiPoint != null)
                                {
                                    double nValue = neiPoint.YValue;
                                    if (nValue <= 0)
                                    {
                                        tempYValue += nValue;
                                    }
                                }
                            }
                        }

                        // Despite its name, this is the sum of the absolute values of every series
                        // at this point. It is the 100% base that the stack is divided by.
                        for (int num = 0; num < charts1.Count; num++)
                        {

                            ChartPointRender2003 stackedPoint = ((SeriesRender2003)charts1[num]).PointsInternal.getInternalChartPoint(pointIndex);

                            if (stackedPoint != null)
                            {
                                double stackedpy = stackedPoint.YValue;

                                allPositive += Math.Abs(stackedpy);
                            }
                        }

                        // When every series is zero at this point, the height is zero, which
                        // avoids dividing by zero.
                        if (allPositive == 0)
                        {
                            dataPointHeight = 0;
                        }
                        else
                        {
                            // The cumulative value becomes a percentage of the total and then
                            // pixels. With values 30, 20 and 50, this series second, axis 0 to 100
                            // and height 200: (20 + 30) × 100 / 100 = 50%, which gives 100 px.
                            dataPointHeight = (float)Math.Abs(tempYValue) * 100 / (float)allPositive /
                                (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                        }

                        // Error bar settings come from the rendered series, and bars are recorded
                        // only while that series itself is walked.
                        errorBarFormat = aSeries.YErrorBarInternal;
                        //render the error bar
                        if (errorBarFormat != null &&
                            errorBarFormat.DisplayType != ErrorBarDisplayTypeChart.None &&
                            bSeries.Equals(aSeries)
                            )
                        {

                            // The anchor starts at the zero row and is moved to the top of this
                            // point's stack further down.
                            PointF pt = new PointF((float)xValue, xValuesAxisPosY);
                            double minusValue = 0;
                            double plusValue = 0;
                            float minusPixel = 0;
                            float plusPixel = 0;

                            if (errorBarFormat != null && !chartPoint.NotPlotted)
                            {
                                switch (errorBarFormat.Type)
                                {
                                    // A fixed amount is applied equally below and above the point.
                                    case ErrorBarTypeChart.FixedValue:
                                        minusValue = errorBarFormat.Amount;
                                        plusValue = minusValue;
                                        break;
                                    // The percent is taken of the point's own raw value, not of
                                    // its cumulative stack value.
                                    case ErrorBarTypeChart.Percent:
                                        minusValue = errorBarFormat.Amount * yValue / 100;
                                        plusValue = minusValue;
                                        break;
                                    // Custom amounts are read per point. Lists shorter than the
                                    // point index give 0 for that side. Any other type leaves both
                                    // amounts at 0.
                                    case ErrorBarTypeChart.Custom:
                                        double re = ((errorBarFormat.MinusValue.Count > pointIndex) ?
                                            errorBarFormat.ConvertObjectToDouble(
                                            errorBarFormat.MinusValue[pointIndex]) : 0);
                                        minusValue = re;
                                        re = ((errorBarFormat.PlusValue.Count > pointIndex) ?
                                            errorBarFormat.ConvertObjectToDouble(
                                            errorBarFormat.PlusValue[pointIndex]) : 0);
                                        plusValue = re;
                                        break;
                                }
                                if (allPositive == 0)
                                {
                                    plusValue = 0;
                                    minusValue = 0;
                                }
                                else
                                {
                                    // The amounts are turned into percentages of the same total as
                                    // the line. For example, 5 against a total of 200 becomes 2.5,
                                    // so the bars match the 100% scale.
                                    plusValue = plusValue * 100 / allPositive;
                                    minusValue = minusValue * 100 / allPositive;
                                }
                                // Percentages become pixels with the same scale as
                                // dataPointHeight.
                                minusPixel = (float)(minusValue / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                                plusPixel = (float)(plusValue / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                                // The anchor moves from the zero row to the top of the stack.
                                // Negative stacks go toward the bottom unless the value axis is
                                // reversed.
                                if (valueAxis.IsPlotOrderReversed == false)
                                {
                                    if (yValue < 0)
                                        pt.Y += dataPointHeight;
                                    else
                                        pt.Y -= dataPointHeight;
                                }
                                else
                                {
                                    if (yValue < 0)
                                        pt.Y -= dataPointHeight;
                                    else
                                        pt.Y += dataPointHeight;
                                }
                            }
                            // The bar is recorded on the error bar object with its pixel lengths,
                            // not drawn here. Unplotted points record nothing.
                            if (bSeries.Equals(aSeries) && !chartPoint.NotPlotted)
                                errorBarFormat.AddErrorBarInfo(pt, minusPixel, plusPixel);
                        }

                        // This uses the same placement rule as the error bar anchor, giving the
                        // point's on-screen row.
                        float upperPointYPos;
                        if (valueAxis.IsPlotOrderReversed == false)
                        {
                            if (yValue < 0)
                                upperPointYPos = xValuesAxisPosY + dataPointHeight;
                            else
                                upperPointYPos = xValuesAxisPosY - dataPointHeight;
                        }
                        else
                        {
                            if (yValue < 0)
                                upperPointYPos = xValuesAxisPosY - dataPointHeight;
                            else
                                upperPointYPos = xValuesAxisPosY + dataPointHeight;
                        }

                        // The point is placed into the line list by InsertToPointList, which is
                        // also given the category-axis reversal flag. Missing points in the else
                        // branch below are placed at the front when the axis is reversed and at
                        // the end otherwise.
                        PointF point = new PointF(xValue, upperPointYPos);

                        //insert the point to list
                        ChartUtil.InsertToPointList(point, linePointlist, pointsIndexes,
                            pointIndex, categoryAxis.IsPlotOrderReversed);

                        // Drop lines, markers and labels belong to the rendered series only. Other
                        // series only contribute their point lists.
                        if (bSeries.Equals(aSeries))
                        {
                            if (hasDropLines)
                            {
                                // A drop line runs straight down (or up) from the point to the
                                // category axis row given by the caller.
                                LineHelperChart2003.RenderLine(g, xValue, upperPointYPos, xValue, categoryAxisY,
                                    dropLineFormat);
                            }

                            if (!chartPoint.NotPlotted)
                            {
                                //store the point for makers
                                allPoints.Add(point);
                            }
                            else
                            {
                                // An unplotted point still takes a slot, so marker positions keep
                                // matching point indexes.
                                allPoints.Add(null);
                            }

                            // A label entry is added only when the point is plotted and
                            // IsLineDataLabelShown accepts it for the value-axis bounds.
                            if (!chartPoint.NotPlotted &&
                                IsLineDataLabelShown(chartPoint, valuesAxisMaxValue, valuesAxisMinValue))
                            {

                                object[] obs = new object[] { seriesIdx, pointIndex, point, categoryAxis };
                                dataLabels.Add(obs);

                            }
                        }
                    }
                    else
                    {
                        // The placeholder and its index are placed at the front on a reversed
                        // category axis and at the end otherwise.
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            linePointlist.Insert(0, null);
                            pointsIndexes.Insert(0, pointIndex);
                        }
                        else
                        {
                            linePointlist.Add(null);
                            pointsIndexes.Add(pointIndex);
                        }

                        // Missing points also take a null slot in the marker list.
                        if (bSeries.Equals(aSeries))
                        {
                            allPoints.Add(null);
                        }
                    }
                }

                //create lines
                if (bSeries.Equals(aSeries))
                {
                    // The line is drawn only for the rendered series. The pen is created from its
                    // line format and disposed right after drawing.
                    GarmenixPen aPen = LineHelperChart2003.GetLinePen(bSeries.LineInternal);

                    RenderLineByPointList(g, bSeries, linePointlist, pointsIndexes, aPen, rect);

                    aPen.Dispose();
                }
                // Every processed series adds its list, so the index here matches the series'
                // index in charts1 for the pass below.
                highLowLinePoints.Add(linePointlist);
            }

            //render highlowlines
            for (int pointIndex = 0; pointIndex < count; pointIndex++)
            {
                // Per point index, these track the extreme rows for the high-low line and the
                // first and last series' rows for the up-down bar.
                bool hasFirstVaildPointInHighLowLines = false;
                bool hasSecondVaildPointInHighLowLines = false;
                float firstPointYValue = 0;
                float secondPointYValue = 0;
                float xValue = 0;
                bool hasFirstVaildPointInUpDowmBars = false;
                bool hasSecondVaildPointInUpDowmBars = false;
                float firstPointYValueInUpDownBars = 0;
                float secondPointYValueInUpDownBars = 0;

                for (int seriesIndex = 0; seriesIndex < highLowLinePoints.Count; seriesIndex++)
                {
                    // The series at the same index in charts1 is looked up, so points whose X
                    // value is an error or whose Y value is #N/A can be skipped.
                    ArrayList vList = ((ArrayList)highLowLinePoints[seriesIndex]);
                    SeriesRender2003 s = (SeriesRender2003)charts1[seriesIndex];
                    ChartPointRender2003 cp = s.PointsInternal.getInternalChartPoint(pointIndex);
                    if (cp != null && (cp.IsXValueError || cp.YValueIsErrorNA))
                        continue;
                    // A list shorter than the point index, or a null entry, means this series has
                    // no point here.
                    if (vList.Count > pointIndex && vList[pointIndex] != null)
                    {
                        PointF curPoint = (PointF)vList[pointIndex];
                        // The x of the last valid point found is kept, and both the line and the
                        // bar are centred on it.
                        xValue = curPoint.X;

                        // After the loop, firstPointYValue holds the largest screen row and
                        // secondPointYValue the smallest. A single valid point sets only the
                        // first, so no high-low line is drawn.
                        if (!hasFirstVaildPointInHighLowLines)
                        {
                            firstPointYValue = curPoint.Y;
                            hasFirstVaildPointInHighLowLines = true;
                        }
                        else
                        {
                            if (!hasSecondVaildPointInHighLowLines)
                            {
                                // The second point fixes the order of the pair: the larger row
                                // goes into firstPointYValue.
                                if (firstPointYValue < curPoint.Y)
                                {
                                    secondPointYValue = firstPointYValue;
                                    firstPointYValue = curPoint.Y;
                                    hasSecondVaildPointInHighLowLines = true;
                                }
                                else
                                {
                                    secondPointYValue = curPoint.Y;
                                    hasSecondVaildPointInHighLowLines = true;
                                }
                            }
                            else
                            {
                                // From the third point on, each row widens the range in whichever
                                // direction it exceeds.
                                if (firstPointYValue < curPoint.Y)
                                {
                                    firstPointYValue = curPoint.Y;
                                }
                                if (secondPointYValue > curPoint.Y)
                                {
                                    secondPointYValue = curPoint.Y;
                                }
                            }
                        }

                        // The bar runs from the point of the first list to the point of the list
                        // at index charts1.Count - 1, the last listed stacked line series. A bar
                        // is drawn only when both are found.
                        if (seriesIndex == 0)
                        {
                            // The first list supplies the bar's first row.
                            firstPointYValueInUpDownBars = curPoint.Y;
                            hasFirstVaildPointInUpDowmBars = true;
                        }
                        else if (seriesIndex == charts1.Count - 1)
                        {
                            // The last list, at index charts1.Count - 1, supplies the bar's second
                            // row.
                            secondPointYValueInUpDownBars = curPoint.Y;
                            hasSecondVaildPointInUpDowmBars = true;
                        }
                    }
                }

                // The line needs the option turned on and two valid rows. The bitwise & evaluates
                // all three operands.
                if (aSeries.HasHighLowLines & hasFirstVaildPointInHighLowLines &
                    hasSecondVaildPointInHighLowLines)
                {
                    // The end points are passed by ref to ReviseLineByPlotArea with the rectangle
                    // and tick length. The line is drawn only when it returns true.
                    if (ReviseLineByPlotArea(valueAxis.MajorTickLength, rect, ref xValue, ref firstPointYValue, ref xValue, ref secondPointYValue))
                        LineHelperChart2003.RenderLine(g, xValue, firstPointYValue, xValue, secondPointYValue,
                        highlowLineLines);
                }

                if (aSeries.HasUpDownBars)
                {
                    if (hasFirstVaildPointInUpDowmBars &
                        hasSecondVaildPointInUpDowmBars)
                    {

                        // The bar width is the next-date width divided by 1 + gap. For example, 40
                        // px with a 150% gap gives 40 / 2.5 = 16 px, cut to an integer.
                        int width = (int)(nextDateBaseWidth / (1 + gapWidth));

                        RectangleF rectf = new RectangleF();

                        // Screen rows grow downward. A first row at or above the last row means
                        // the first series' value is at least as high, so a down bar is drawn from
                        // the first row down to the last.
                        if (firstPointYValueInUpDownBars <=
                            secondPointYValueInUpDownBars)
                        {
                            rectf.Width = width;
                            rectf.Height = (secondPointYValueInUpDownBars -
                                firstPointYValueInUpDownBars);
                            rectf.X = xValue - rectf.Width / 2;
                            rectf.Y = firstPointYValueInUpDownBars;
                            RenderUpDownBar(g, downBarFormat, rectf);
                        }
                        else
                        {
                            // Otherwise the last series is higher, and an up bar runs from its row
                            // down to the first series' row.
                            rectf.Width = width;
                            rectf.Height = (firstPointYValueInUpDownBars -
                                secondPointYValueInUpDownBars);
                            rectf.X = xValue - rectf.Width / 2;
                            rectf.Y = secondPointYValueInUpDownBars;
                            RenderUpDownBar(g, upBarFormat, rectf);
                        }
                    }
                }
            }

            // Markers are drawn last, over the line and bars, from the aligned marker list of the
            // rendered series.
            RenderMarkerByPointList(g, aSeries, allPoints, rect);

            // The labels are returned rather than drawn, so the caller can render them after
            // everything else.
            return dataLabels;
        }
        #endregion


        #region RenderColumn3D
        /// <summary>
        /// Render Column3D Clustered charts
        /// </summary>
        /// <param name="g">Graphics of the Chart Surface</param>
        /// <param name="chart">The Chart object</param>
        /// <param name="categoryAxisY">The vertical position of the category axis</param>
        /// <param name="categoryAxisCrossAt">The value at which the category axis crosses</param>
        /// <param name="maxPointsCount">The maximum count of points in a series</param>
        internal static void RenderColumn3DClustereds(AbstractGraphics g,
                ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt,
                int maxPointsCount)
        {
            // The series count is passed to GetShapeWidth so that each category slot is split
            // among all series.
            SeriesCollectionRender2003 allSeries = chart.NSeriesInternal;

            int seriesCount = allSeries.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            // A time-scale category axis places columns by date rather than by index, so that path
            // handles the whole chart and returns.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeColumn3DClustereds(g, chart, categoryAxisY, categoryAxisCrossAt);
                return;
            }

            ArrayList dataLabels = new ArrayList();

            // On a logarithmic value axis, the bounds and crossing value are turned into log
            // values before heights are computed from them.
            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // The wall width is split evenly among categories. Series columns are then laid side
            // by side inside each category.
            float shapeSpanWidth = chart.WallsInternal.Width / maxPointsCount;//the width for per category
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, seriesCount);//the column's base width
            float depth = chart.WallsInternal.GetShapeDepth();
            // Half of this gap is put before the first column of each category.
            float gapBetweenShapes = shapeWidth * chart.GapWidth / 100;
            // This value is passed by ref to every RenderShape3D call in this method, so it
            // carries over from shape to shape across all categories.
            double num = 1.0;

            for (int count = 0; count < maxPointsCount; count++)
            {
                // When rotation is over 180 degrees, categories are walked from last to first.
                // Positions are unchanged, only the drawing order is reversed.
                int pointCount = count;
                if (chart.Rotation > 180)
                    pointCount = maxPointsCount - 1 - count;
                ArrayList charts = allSeries.GetSeriesByOrder();

                for (int seriesOrder = 0; seriesOrder < charts.Count; seriesOrder++)
                {
                    int chartIndex = seriesOrder;

                    // The series order is also reversed under that rotation. The x offset below
                    // still uses the series' own list index, so each column keeps its place.
                    if (chart.Rotation > 180)
                        chartIndex = charts.Count - 1 - seriesOrder;

                    SeriesRender2003 aSeries = (SeriesRender2003)charts[chartIndex];
                    int intXValuesOrder = aSeries.Index;
                    float offsetX = chartIndex * shapeWidth;
                    // For example, with 60 px per category, category 2, a 12 px gap and 16 px
                    // columns, series index 1 starts at 120 + 6 + 16 = 142 px from the wall's
                    // left.
                    float x = shapeSpanWidth * pointCount + gapBetweenShapes / 2 + offsetX;

                    x = chart.WallsInternal.X + x;

                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    int index = pointCount;

                    // On a reversed category axis, slot pointCount shows the point counted from
                    // the other end.
                    if (categoryAxis.IsPlotOrderReversed)
                        index = maxPointsCount - 1 - pointCount;

                    ChartPointRender2003 chartPoint = points.getInternalChartPoint(index);

                    // Missing, unplotted and #N/A points get neither a column nor a label.
                    if (chartPoint != null && !chartPoint.NotPlotted
                        && !chartPoint.YValueIsErrorNA)
                    {

                        // The height is the distance from the crossing value as a share of the
                        // axis span. Crossing 0, value 50, span 100 and wall height 200 give -100,
                        // so the sign of the value's side of the crossing sets the column's
                        // direction.
                        double yValue = valueAxis.GetLimitYValue(chartPoint.YValue);
                        //Get the height of the column
                        float dataPointHeight = (float)((categoryAxisCrossAt - yValue) /
                            (valueAxisMax - valueAxisMin)
                            * chart.WallsInternal.Height);

                        // A reversed value axis flips the direction of every column.
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            dataPointHeight = -dataPointHeight;
                        }
                        RenderShape3D(g, chartPoint, chart, x, shapeWidth, depth, categoryAxisY, dataPointHeight, double.NaN, ref num);

                        // Each label entry holds series index, point index and label centre.
                        // RenderDataLabelsForColumn3D draws all of them after every column is
                        // drawn.
                        PointF labelpos = GetDataLabelRectCenter(chart, x, shapeWidth, categoryAxisY, dataPointHeight);
                        //controls the data label's index
                        object[] obm = new object[] { intXValuesOrder, index, labelpos };
                        dataLabels.Add(obm);
                    }
                }
            }

            //renderDataLabel
            RenderDataLabelsForColumn3D(g, chart, dataLabels);
        }

        /// <summary>
        /// Render Column3D Clustered charts the time scale
        /// </summary>
        /// <param name="g">Graphics of the Chart Surface</param>
        /// <param name="chart">The Chart object</param>
        /// <param name="categoryAxisY">The vertical position of the category axis</param>
        /// <param name="categoryAxisCrossAt">The value at which the category axis crosses</param>
        private static void RenderTimeColumn3DClustereds(AbstractGraphics g,
                ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            // The clustered layout is reused with date slots: each base time unit gets one slot,
            // and the series are spread inside it.
            SeriesCollectionRender2003 allSeries = chart.NSeriesInternal;

            int seriesCount = allSeries.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
            ArrayList dataLabels = new ArrayList();

            int max = (int)categoryAxis.MaxValue;
            int min = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;

            // One extra slot is added so the last date on the axis still has room for its columns.
            int countOfBaseUnit =
                AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, max, min, chart.IsDate1904) + 1;

            // For example, a 300 px wall with 10 units gives 30 px per slot.
            float shapeSpanWidth = chart.WallsInternal.Width / countOfBaseUnit;//the width for per category

            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            // GetShapeWidth receives the date slot count instead of the number of points.
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, countOfBaseUnit, seriesCount);//the column's base width
            float depth = chart.WallsInternal.GetShapeDepth();
            float gapBetweenShapes = shapeWidth * chart.GapWidth / 100;

            // Category labels are turned into integer date serials, using the chart's 1904
            // setting, and each one positions a group of columns.
            ArrayList displayedData = Chart2DHelperChart2003.ConvertObjectToInt(
                chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int dataCount = displayedData.Count;


            for (int count = 0; count < dataCount; count++)
            {
                // Rotation over 180 degrees walks the labels from last to first, reversing only
                // the drawing order.
                int innerCount = count;
                if (chart.Rotation > 180)
                    innerCount = dataCount - 1 - count;

                // The label is passed through FormatDateTime for the base unit, and its unit
                // offset from the axis minimum is its slot number.
                int displayValue = int.Parse(displayedData[innerCount].ToString());
                displayValue = AxisHelperChart2003.FormatDateTime(baseUnit, displayValue, chart.IsDate1904);
                int countOfBaseUnitOfPoint =
                    AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, displayValue,
                    (int)categoryAxis.MinValue, chart.IsDate1904);

                // For example, 30 px per slot and a date four units after the minimum put the
                // group at 120 px.
                float offsetX = (float)(shapeSpanWidth * countOfBaseUnitOfPoint);

                float x = offsetX + chart.WallsInternal.X + gapBetweenShapes / 2;

                ArrayList charts = allSeries.GetSeriesByOrder();
                // Unlike the non-time path, this by-ref value restarts for each category's group
                // of columns.
                double num = 1.0;

                for (int seriesOrder = 0; seriesOrder < charts.Count; seriesOrder++)
                {
                    int chartIndex = seriesOrder;

                    if (chart.Rotation > 180)
                        chartIndex = charts.Count - 1 - seriesOrder;

                    SeriesRender2003 aSeries = (SeriesRender2003)charts[chartIndex];
                    int intXValuesOrder = aSeries.Index;
                    // Each series is moved right by its list index times the column width inside
                    // the date slot.
                    float subOffsetX = chartIndex * shapeWidth;
                    float x1 = x + subOffsetX;

                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    int index = innerCount;

                    // A reversed category axis reads the point from the other end of the series,
                    // while the x position still comes from label innerCount.
                    if (categoryAxis.IsPlotOrderReversed)
                        index = dataCount - 1 - innerCount;

                    ChartPointRender2003 chartPoint = points.getInternalChartPoint(index);

                    if (chartPoint != null && !chartPoint.NotPlotted
                        && !chartPoint.YValueIsErrorNA)
                    {

                        // The same crossing-based signed height as in the non-time path is used,
                        // flipped below for a reversed value axis.
                        double yValue = valueAxis.GetLimitYValue(chartPoint.YValue);
                        //Get the height of the column
                        float dataPointHeight = (float)((categoryAxisCrossAt - yValue) /
                            (valueAxisMax - valueAxisMin) *
                            chart.WallsInternal.Height);

                        if (valueAxis.IsPlotOrderReversed)
                        {
                            dataPointHeight = -dataPointHeight;
                        }
                        RenderShape3D(g, chartPoint, chart, x1, shapeWidth, depth, categoryAxisY, dataPointHeight, double.NaN, ref num);

                        // Label entries are collected for all dates and drawn together once the
                        // loop ends.
                        PointF labelpos = GetDataLabelRectCenter(chart, x1, shapeWidth, categoryAxisY, dataPointHeight);
                        //controls the data label's index
                        object[] obm = new object[] { intXValuesOrder, index, labelpos };
                        dataLabels.Add(obm);
                    }
                }
            }

            //renderDataLabel
            RenderDataLabelsForColumn3D(g, chart, dataLabels);

        }


        #endregion


        #region RenderColumn3DStacks
        /// <summary>
        /// Render Column3D Stacked charts
        /// </summary>
        /// <param name="g">Graphics of the Chart Surface</param>
        /// <param name="chart">The Chart object</param>
        /// <param name="categoryAxisCrossAt">The value at which the category axis crosses</param>
        /// <param name="maxPointsCount">The maximum count of points in a series</param>
        internal static void RenderColumn3DStacks(AbstractGraphics g,
            ChartRender2003 chart,
            double categoryAxisCrossAt,
            int maxPointsCount)
        {
            // Stacked 3D columns share one slot per category. Each series adds a segment on top of
            // the ones before it.
            SeriesCollectionRender2003 allSeries = chart.NSeriesInternal;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            // This list holds every series in display order, and the stacking totals are computed
            // against it.
            ArrayList invalidCharts = allSeries.GetSeriesByOrder();

            // Type 1 starts stacks at the value-axis minimum, type 2 at the maximum, and any other
            // result at zero.
            int pointValueType = Chart2DHelperChart2003.GetPointValueType(invalidCharts, valueAxis);

            double shapeStartVal = 0;
            if (pointValueType == 1) shapeStartVal = valueAxis.MinValue;
            else if (pointValueType == 2) shapeStartVal = valueAxis.MaxValue;

            // WallsInternal.Y is the bottom row of the wall and rows above it are smaller. startY
            // is the row of the stack start value, measured up from that bottom.
            float startY = 0;
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                // On a reversed value axis, the distance is taken from the maximum. For example,
                // Max 50, start 0, span 100 and height 200 give startY = Y - 100.
                startY = chart.WallsInternal.Y -
                    (float)Math.Abs((
                    valueAxis.MaxValue - shapeStartVal) /
                    (float)(valueAxis.MaxValue -
                    valueAxis.MinValue)) * chart.WallsInternal.Height;
            }
            else
            {
                // Otherwise, the distance is taken from the minimum. For example, Min -50 and
                // start 0 give |(-50 - 0) / 100| × 200 = 100, so startY = Y - 100.
                startY = chart.WallsInternal.Y -
                    (float)Math.Abs((
                    valueAxis.MinValue - shapeStartVal) /
                    (float)(valueAxis.MaxValue -
                    valueAxis.MinValue)) * chart.WallsInternal.Height;
            }

            // The time-scale variant receives startY as its base row along with the start
            // settings, then handles the whole chart.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeColumn3DStacks(g, chart, startY, categoryAxisCrossAt, pointValueType, shapeStartVal);
                return;
            }

            ArrayList dataLabels = new ArrayList();

            // The wall width is split evenly among categories. Only one stacked column occupies
            // each slot.
            float shapeSpanWidth = chart.WallsInternal.Width /
                maxPointsCount;//the width for per category

            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // A series count of 1 is passed because all series share a single column per category.
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, 1);//the column's base width
            float depth = chart.WallsInternal.GetShapeDepth();
            float gapBetweenShapes = shapeWidth * chart.GapWidth / 100;

            // Segments and labels are collected for one category and drawn before the next one
            // starts.
            for (int cc = 0; cc < maxPointsCount; cc++)
            {
                //turn the coordinates of the columns when rotation greater than 180
                int count = cc;
                if (chart.Rotation > 180)
                    count = maxPointsCount - 1 - cc;

                float x = chart.WallsInternal.X + shapeSpanWidth *
                    count + gapBetweenShapes / 2;

                // Segment descriptors for this category are gathered here. RenderShape3D draws
                // them in the order they end up in.
                ArrayList aShapes = new ArrayList();

                for (int num = 0; num < invalidCharts.Count; num++)
                {
                    SeriesRender2003 aSeries = (SeriesRender2003)invalidCharts[num];
                    //controls the data label's index
                    int intXValuesOrder = aSeries.Index;

                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    int index = count;

                    if (categoryAxis.IsPlotOrderReversed)
                        index = maxPointsCount - 1 - count;

                    ChartPointRender2003 chartPoint = points.getInternalChartPoint(index);
                    if (chartPoint != null && !chartPoint.NotPlotted
                        && !chartPoint.YValueIsErrorNA)
                    {

                        double pValue = chartPoint.YValue;
                        double otPv;
                        // GetStackedValTotal decides whether the segment is built at all. Below,
                        // pValue is used as the segment's length and otPv as the stack value at
                        // its far end.
                        bool needBuildColumn3d = ChartUtil.GetStackedValTotal(ref pValue, out otPv,
                            invalidCharts, num, index, valueAxis.MaxValue,
                            valueAxis.MinValue);

                        // Skipped segments also get no label entry.
                        if (!needBuildColumn3d)
                            continue;

                        // Only the first series is measured from the start value, so the bottom
                        // segment begins at the axis minimum or maximum instead of zero. The two
                        // branches do the same subtraction.
                        if (pointValueType == 1 && num == 0)
                            pValue = pValue - shapeStartVal;
                        else if (pointValueType == 2 && num == 0)
                            pValue = pValue - shapeStartVal;

                        // For example, with axis 0 to 100, wall height 200, start 0, pValue 30 and
                        // otPv 80: nextHeight is 60 and totalHeight is 160. On a normal axis y =
                        // startY - 100 and the segment runs up 60 px to startY - 160.
                        float nextHeight = (float)(pValue/
                        (valueAxisMax - valueAxisMin) * chart.WallsInternal.Height);
                        float totalHeight = (float)((otPv - shapeStartVal)/
                        (valueAxisMax - valueAxisMin) * chart.WallsInternal.Height);

                        float y;
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            y = startY + (totalHeight-nextHeight);
                        }
                        else
                        {
                            // On a normal axis, segments grow upward, toward smaller rows, so the
                            // height is made negative.
                            y = startY - (totalHeight - nextHeight);
                            nextHeight = -nextHeight;
                        }

                        float nextY = y+nextHeight;

                        // Both ends are clamped to the wall, between its bottom row Y and its top
                        // row Y - Height. The height is then recomputed from the clamped ends.
                        if (y > chart.WallsInternal.Y)
                            y = chart.WallsInternal.Y;
                        if (y < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            y = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        if (nextY > chart.WallsInternal.Y)
                            nextY = chart.WallsInternal.Y;
                        if (nextY < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            nextY = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        nextHeight = nextY - y;


                        // The descriptor is: point, x, starting row, signed height, stack total.
                        // The drawing loop below reads it by these positions.
                        object[] obs = new object[] {chartPoint, x, y, nextHeight, otPv};
                        // AddShapeToList places the descriptor into aShapes, given the segment
                        // value and the value axis.
                        AddShapeToList(pValue, obs, aShapes, valueAxis);

                        // The label is centred on the clamped segment, so a clipped segment still
                        // gets its label inside the wall.
                        PointF labelpos = GetDataLabelRectCenterForStack(chart, x, shapeWidth, depth, y, nextHeight);

                        object[] obm = new object[] { intXValuesOrder, index, labelpos };
                        dataLabels.Add(obm);

                    }
                }

                // This by-ref value restarts for each category and carries over between its
                // segments.
                double num3 = 1.0;
                for (int containerIdx = 0; containerIdx < aShapes.Count; containerIdx++)
                {
                    object[] ob = (object[])aShapes[containerIdx];
                    ChartPointRender2003 o = (ChartPointRender2003)ob[0];

                    // The segment's starting row is passed in the base-row argument, and the stack
                    // total goes in the last value argument.
                    RenderShape3D(g, o, chart, (float)ob[1], shapeWidth,
                        depth, (float)ob[2], (float)ob[3], (double)ob[4], ref num3);
                }

                aShapes.Clear();

                //renderDataLabel
                RenderDataLabelsForColumn3D(g, chart, dataLabels);
                dataLabels.Clear();
            }
        }

        /// <summary>
        /// Does the stacked 3D layout on a time-scale axis, one stacked column per date slot.
        /// categoryAxisY is the stack base row computed by RenderColumn3DStacks, and pointValueType
        /// and shapeStartVal keep the same meaning as there.
        /// </summary>
        private static void RenderTimeColumn3DStacks(AbstractGraphics g,
            ChartRender2003 chart,
            float categoryAxisY,
            double categoryAxisCrossAt,
            int pointValueType,
            double shapeStartVal)
        {
            SeriesCollectionRender2003 allSeries = chart.NSeriesInternal;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            ArrayList dataLabels = new ArrayList();

            int max = (int)categoryAxis.MaxValue;
            int min = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;

            // One extra slot is added so the last date on the axis still has room for its column.
            int countOfBaseUnit =
            AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, max, min, chart.IsDate1904) + 1;

            float shapeSpanWidth = chart.WallsInternal.Width / countOfBaseUnit;//the width for per category

            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // A series count of 1 gives one stacked column per date slot.
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, countOfBaseUnit, 1);//the column's base width
            float depth = chart.WallsInternal.GetShapeDepth();
            float gapBetweenShapes = shapeWidth * chart.GapWidth / 100;

            // Category labels are turned into integer date serials, using the chart's 1904
            // setting, and each one places a stacked column.
            ArrayList dispalyedData = Chart2DHelperChart2003.ConvertObjectToInt(
                chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int dataCount = dispalyedData.Count;

            for (int count = 0; count < dataCount; count++)
            {
                //turn the coordinates of the columns when rotation greater than 180
                int pCount = count;
                // Rotation over 180 degrees walks dates from last to first, changing only the
                // drawing order.
                if (chart.Rotation > 180)
                    pCount = dataCount - 1 - count;
                // The label is passed through FormatDateTime for the base unit. Its unit offset
                // from the axis minimum times the slot width gives the column's x.
                int displayValue = int.Parse(dispalyedData[pCount].ToString());
                displayValue = AxisHelperChart2003.FormatDateTime(baseUnit, displayValue, chart.IsDate1904);
                int countOfBaseUnitOfPoint =
                    AxisHelperChart2003.GetCountOfbaseUnit(
                                    baseUnit, displayValue, (int)categoryAxis.MinValue, chart.IsDate1904);

                float offsetX = (float)(shapeSpanWidth * countOfBaseUnitOfPoint);

                float x = chart.WallsInternal.X + gapBetweenShapes / 2 + offsetX;

                ArrayList aShapes = new ArrayList();

                ArrayList charts = allSeries.GetSeriesByOrder();
                for (int num = 0; num < charts.Count; num++)
                {
                    //controls the data label's index
                    SeriesRender2003 aSeries = (SeriesRender2003)charts[num];
                    int intXValuesOrder = aSeries.Index;

                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    int index = pCount;

                    // A reversed category axis reads the point from the other end of each series.
                    if (categoryAxis.IsPlotOrderReversed)
                        index = dataCount - 1 - pCount;

                    ChartPointRender2003 chartPoint = points.getInternalChartPoint(index);
                    if (chartPoint != null && !chartPoint.NotPlotted
                        && !chartPoint.YValueIsErrorNA)
                    {
                        double pValue = chartPoint.YValue;
                        double otPv;
                        // As in the non-time path, a false result skips the segment, and otPv is
                        // the stack value at the segment's far end.
                        bool needBuildColumn3d = ChartUtil.GetStackedValTotal(ref pValue,
                            out otPv, charts, num, index, valueAxis.MaxValue,
                            valueAxis.MinValue);

                        if (!needBuildColumn3d)
                            continue;

                        // Only the first series is measured from the start value, so the bottom
                        // segment begins at the axis minimum or maximum when the point value type
                        // asks for it.
                        if (pointValueType == 1 && num == 0)
                            pValue = pValue - shapeStartVal;
                        else if (pointValueType == 2 && num == 0)
                            pValue = pValue - shapeStartVal;

                        // For example, with axis 0 to 100, wall height 200 and start 0, pValue 30
                        // and otPv 80 give 60 px and 160 px, so the segment begins 100 px above
                        // the base row.
                        float nextHeight = (float)(pValue/
                            (valueAxisMax - valueAxisMin) * chart.WallsInternal.Height);
                        float totalHeight = (float)((otPv - shapeStartVal)/
                            (valueAxisMax - valueAxisMin) * chart.WallsInternal.Height);

                        float y;
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            // Segments are placed from the passed base row, not from a fresh
                            // startY.
                            y = categoryAxisY + (totalHeight-nextHeight);
                        }
                        else
                        {
                            y = categoryAxisY - (totalHeight-nextHeight);
                            nextHeight = -nextHeight;
                        }

                        float nextY = y+nextHeight;

                        // Both ends are clamped to the wall's bottom and top rows, then the height
                        // is recomputed from them.
                        if (y > chart.WallsInternal.Y)
                            y = chart.WallsInternal.Y;
                        if (y < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            y = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        if (nextY > chart.WallsInternal.Y)
                            nextY = chart.WallsInternal.Y;
                        if (nextY < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            nextY = chart.WallsInternal.Y - chart.WallsInternal.Height;
                        nextHeight = nextY - y;

                        // The same descriptor layout as the non-time path is used: point, x,
                        // starting row, signed height, stack total.
                        object[] obs = new object[] {chartPoint, x, y, nextHeight, otPv};
                        AddShapeToList(pValue, obs, aShapes, valueAxis);

                        // Label positions use the clamped segment, so they stay inside the wall.
                        PointF labelpos = GetDataLabelRectCenterForStack(chart, x, shapeWidth, depth, y, nextHeight);

                        object[] obm = new object[] { intXValuesOrder, index, labelpos };
                        dataLabels.Add(obm);

                    }
                }

                // This by-ref value restarts for each date's column and carries over between its
                // segments.
                double num3 = 1.0;
                for (int containerIdx = 0; containerIdx < aShapes.Count; containerIdx++)
                {
                    object[] ob = (object[])aShapes[containerIdx];
                    ChartPointRender2003 o = (ChartPointRender2003)ob[0];

                    RenderShape3D(g, o, chart, (float)ob[1], shapeWidth,
                        depth, (float)ob[2], (float)ob[3], (double)ob[4], ref num3);
                }

                aShapes.Clear();

                //renderDataLabel
                RenderDataLabelsForColumn3D(g, chart, dataLabels);
                // Labels for this date are drawn after its segments, then cleared so they are not
                // drawn again.
                dataLabels.Clear();
            }
        }
        #endregion

    }
}
