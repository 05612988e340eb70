/*
 * Renders area charts in three forms (plain, stacked and 100% stacked), in both 2D and 3D, onto an
 * AbstractGraphics surface. Each entry point first picks the primary or secondary axes. When the
 * category axis is a time scale it hands off to a time-scale twin. Otherwise it turns each
 * category into a pixel x and each value into a distance from the crossing line. The 2D paths
 * build parallel lists of positions and category indices, record error-bar extents, and pass the
 * lists to FillArea or FillAreaStacked; those fill polygons, draw outlines and drop lines, store
 * geometry on the chart points and append data-label parameters for the caller. The 3D paths build
 * pairs of projected points per category (a baseline pair and a top pair) and pass them to
 * RenderArea3D or RenderStackArea3D, which paint top, side and front faces in an order set by
 * rotation and elevation; labels are then drawn through ColumnHelperChart2003.
 */
using System;
using System.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Declares no fields and every member is static, so the struct carries no state of its own
    /// between calls; each routine works only on its arguments, its locals and the chart point
    /// objects it updates.
    /// </summary>
    internal struct AreaChartHelperChart2003
    {
        /// <summary>
        /// group with area chart in specified axis group
        /// </summary>
        internal static ArrayList RenderAreas(AbstractGraphics g, ChartRender2003 chart,
            SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt,
            int maxPointsCount)
        {
            // Collects label requests for the caller; FillArea appends one object[4] per label
            // holding series index, category index, anchor point and category axis. The caller
            // gets this list back even when nothing was drawn.
            ArrayList paramOfDataLabels = new ArrayList();
            // An area needs at least two categories, so with fewer the method returns the empty
            // list at once; no chart point gets position data and no error-bar info is recorded.
            if (maxPointsCount < 2) return paramOfDataLabels;

            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            // A series on the secondary group is measured against the second category and value
            // axes; everything below reads only these two locals, so both scale and orientation
            // follow the series' own group.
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
            // A time-scale category axis places points by date rather than by index, so the work
            // moves to RenderTimeScaleAreas. It receives the crossing value as given, before the
            // log conversion further down.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleAreas(g, chart, aSeries, rect, categoryAxisY, (Single)categoryAxisCrossAt);
            }

            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;

            // On a logarithmic value axis, the axis limits and the crossing value are converted
            // once with UtilDrawing.GetLogValue, so each point's converted value can be measured
            // linearly against them; the difference of the converted limits is later the divisor
            // for both point heights and error-bar lengths.
            double valueAxisMaxValue = (valueAxis.IsLogarithmic) ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double valueAxisMinValue = (valueAxis.IsLogarithmic) ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = (valueAxis.IsLogarithmic) ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;

            // I must render whole area
            int xValueNumber = 0;
            // maxSeriesValue is the number of categories walked. When the category axis is
            // combined with a scatter chart, the axis MaxValue, truncated to int, replaces the
            // point count passed in.
            int maxSeriesValue = maxPointsCount;
            if (categoryAxis.IsCombineScatter)
            {
                maxSeriesValue = (int)categoryAxis.MaxValue;
            }
            // Between categories, or with a data table shown, each category owns a whole slot and
            // its point sits in the slot middle, so the width is cut into N slots; otherwise
            // points sit on slot edges and the width is cut into N-1 gaps. Example with 5
            // categories and width 400: slots give a step of 80 and x offsets 40, 120 ... 360;
            // gaps give a step of 100 and offsets 0, 100 ... 400.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = maxSeriesValue;
            }
            else
            {
                xValueNumber = maxSeriesValue - 1;
                // With a single category, N-1 would be zero and the step below would divide by
                // zero, so one gap is used; the lone point then sits at the left edge.
                if (xValueNumber == 0) xValueNumber = 1; // maxValues=1
            }
            // xValueStep is the pixel distance between neighbouring categories; every x below is a
            // multiple of it, plus a half step when points are centred in slots.
            double xValueStep = (double)rect.Width / (double)xValueNumber;

            int displayOrder = aSeries.Index;

            // pointList and indextList are handed to FillArea as a pair; FillArea reads entry k of
            // each together, taking a PointF from the first and the category index as an int from
            // the second.
            ArrayList pointList = new ArrayList();
            ArrayList indextList = new ArrayList();
            // Categories that have no point object at all go into nullPointList by index and get
            // no position; FillArea consults this list to split the fill into separate runs and to
            // skip labels.
            ArrayList nullPointList = new ArrayList();
            ChartPointCollectionRender2003 points = aSeries.PointsInternal;

            // Sign trackers for the series: positivePoint starts at -1 and becomes 1 once a
            // positive value is met; negativePoint starts at 1 and becomes -1 once a negative
            // value is met. Zero values change neither of them.
            int positivePoint = -1;
            int negativePoint = 1;

            for (int i = 0; i < maxSeriesValue; i++)
            {
                ChartPointRender2003 point = points.getInternalChartPoint(i);
                // Offset from the plot's left edge for category i: the step times i, then half a
                // step more when points sit in slot middles. Example: step 80, i = 2, centred
                // gives 160 + 40 = 200.
                float xPos = (float)xValueStep * i;
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    xPos += (float)xValueStep / 2;
                }
                //convert pos
                if (categoryAxis.IsPlotOrderReversed)
                {
                    // Reversed category order mirrors the offset inside the plot rectangle.
                    // Example: rect X 10, width 400, offset 40 gives 370 instead of 50.
                    xPos = rect.X + rect.Width - xPos;
                }
                else
                {
                    xPos = rect.X + xPos;
                }

                // Only a point that exists and is not flagged NotPlotted gets a real height; the
                // two other cases are handled in the else branch below.
                if (point != null && !point.NotPlotted)
                {
                    // Once a tracker has flipped it is left alone, so its test fails and the
                    // else-if is checked instead, which only matches negative values.
                    if (point.YValue > 0 && positivePoint != 1)
                        positivePoint = 1;
                    else if (point.YValue < 0 && negativePoint != -1)
                        negativePoint = -1;
                    // The y coordinate starts on the category axis line and moves by the value's
                    // distance from the crossing value. The whole axis range maps to rect.Height.
                    // Example: range 0..100, height 200, crossing 0, value 50 gives 50 / 100 * 200
                    // = 100 pixels.
                    double yPos = categoryAxisY;
                    double yValue = point.YValue;

                    // On a log axis the point value is converted the same way the limits and
                    // crossing value were, so all four numbers are on one scale before
                    // subtracting.
                    double value = (((valueAxis.IsLogarithmic) ? UtilDrawing.GetLogValue(yValue) : yValue) - categoryAxisCrossAt) / (valueAxisMaxValue - valueAxisMinValue) * rect.Height;
                    // In normal order, larger values go up the screen, so the distance is
                    // subtracted from the axis line; a reversed value axis adds it, placing larger
                    // values lower.
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        yPos -= value;
                    }
                    else
                    {
                        yPos += value;
                    }
                    PointF pos = new PointF(xPos, (float)yPos);
                    //last range
                    if (!aSeries.LineInternal.IsVisible
                        && i == maxSeriesValue - 1 && rect.Right - pos.X <= 1f)
                    {
                        pos.X += 1f;
                    }

                    // Stores the position together with its category index i, so that FillArea can
                    // look up the matching chart point later.
                    ChartUtil.AddPointToList(pos, pointList, indextList, i);

                    // Error-bar extents are worked out in value units first, then scaled to pixels
                    // with the same factor as the point height.
                    ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                    double errorValue = 0f;
                    double errorValuePlus = 0f;
                    float drawValue = 0f;
                    float drawValuePlus = 0f;

                    if (yErrorBar != null)
                    {
                        // Error-bar types other than the three handled here leave both extents at
                        // 0.
                        switch (yErrorBar.Type)
                        {
                            case ErrorBarTypeChart.FixedValue:
                                // A fixed amount gives the same length below and above the point.
                                errorValue = yErrorBar.Amount;
                                errorValuePlus = errorValue;
                                break;
                            case ErrorBarTypeChart.Percent:
                                // Percent is taken of the point's own value: amount 5 on a value
                                // of 80 gives 4 value units each way. A negative value gives a
                                // negative length.
                                errorValue = yErrorBar.Amount * yValue / 100;
                                errorValuePlus = errorValue;
                                break;
                            case ErrorBarTypeChart.Custom:
                                // Custom bars read their own minus and plus lists by category
                                // index; an index past the end of either list counts as 0, so
                                // short lists give no bar for the remaining categories.
                                double value3 = yErrorBar.MinusValue.Count > i
                                    ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                    : 0;
                                errorValue = value3;
                                value3 = yErrorBar.PlusValue.Count > i
                                    ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                    : 0;
                                errorValuePlus = value3;
                                break;
                        }
                        // Value units to pixels: amount 10 on an axis range of 100 and a plot
                        // height of 200 gives 10 / 100 * 200 = 20 pixels. On a log axis the
                        // divisor is the range of the converted limits.
                        drawValue = (Single)errorValue / (Single)(valueAxisMaxValue - valueAxisMinValue) * rect.Height;
                        drawValuePlus = (Single)errorValuePlus / (Single)(valueAxisMaxValue - valueAxisMinValue) * rect.Height;
                    }
                    // Records the point's position with its lower and upper pixel extents for the
                    // error-bar pass.
                    yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                }
                else
                {
                    // A missing point only records its index. A point that exists but is
                    // NotPlotted still gets a position, pinned to the axis line, so the area falls
                    // to zero height there instead of breaking.
                    if (point == null)
                    {
                        nullPointList.Add(i);
                    }
                    else
                    {
                        PointF pos = new PointF(xPos, categoryAxisY);
                        ChartUtil.AddPointToList(pos, pointList, indextList, i);
                    }
                }
            }

            // Sums up the trackers. Only positives seen: (1, 1) gives 1. Only negatives: (-1, -1)
            // gives 2. Both signs: (1, -1) gives 3. No non-zero value: (-1, 1) leaves 0.
            int multiValueType = 0;
            if (positivePoint > 0 && negativePoint > 0)
            {
                multiValueType = 1;
            }
            else if (positivePoint < 0 && negativePoint < 0)
            {
                multiValueType = 2;
            }
            else if (positivePoint > 0 && negativePoint < 0)
            {
                multiValueType = 3;
            }

            // FillArea does the drawing and appends the label entries into paramOfDataLabels,
            // which is then returned.
            FillArea(g, aSeries, pointList, indextList, nullPointList, categoryAxisY, hasDropLines,
                dropLines, paramOfDataLabels, categoryAxis, rect, multiValueType);

            return paramOfDataLabels;
        }

        //time category axis
        private static ArrayList RenderTimeScaleAreas(AbstractGraphics g, ChartRender2003 chart,
            SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, float categoryAxisCrossAt)
        {
            // Label list returned to the caller, filled by FillArea in the same object[4] form as
            // RenderAreas.
            ArrayList indexListOfDataLabels = new ArrayList();
            AxisGroupTypeChart axisGroupType = aSeries.AxisGroup;
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            ArrayList timeLabels;
            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // Category labels become integer date serials through ConvertObjectToInt, which
                // takes the 1904 date-system flag. Secondary-group series read the second label
                // set instead.
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }

            // Unlike RenderAreas, no log conversion happens on this path; limits and the crossing
            // value are used as they are.
            double valueAxisMinValue = valueAxis.MinValue;
            double valueAxisMaxValue = valueAxis.MaxValue;

            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;
            // The loop runs once per time label rather than once per point, so a series with fewer
            // points than labels gets null lookups for the extra labels.
            int seriesValueNumber = timeLabels.Count;

            // the process of time scale

            TimeUnitChart timeBaseUnit = categoryAxis.BaseUnitScale;
            // Axis limits are truncated to whole serials before counting base units between them.
            int minValueNumber = (int)categoryAxis.MinValue;
            int maxValueNumber = (int)categoryAxis.MaxValue;
            int xValueNumber = 0;
            // I must render whole area
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904) + 1;
            }
            else
            {
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904);
                // A span of zero base units would make the step below divide by zero, so one unit
                // is used instead.
                if (xValueNumber == 0) xValueNumber = 1;
            }

            double xValueStep = (double)rect.Width / (double)xValueNumber;

            float xPos = 0f;
            int displayOrder = aSeries.Index;

            ArrayList list = new ArrayList();
            ArrayList indexList = new ArrayList();
            ArrayList nullPointList = new ArrayList();

            //start to check down.
            for (int i = 0; i < seriesValueNumber; i++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(i);

                // Each label is parsed back from its string, snapped by FormatDateTime to the base
                // unit, then counted in base units from the axis minimum. Example: a label 3 days
                // after the minimum on a day axis gives count 3 and an offset of 3 steps.
                int date = int.Parse(timeLabels[i].ToString());
                date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, minValueNumber, chart.IsDate1904);

                float baseUnitWidth = (Single)(xValueStep * (Single)count);
                xPos = (Single)(xValueStep * (Single)AxisHelperChart2003.GetCountOfbaseUnit(
                    timeBaseUnit, AxisHelperChart2003.GetNextScale(categoryAxis.BaseUnitScale, categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                    date, chart.IsDate1904), date, chart.IsDate1904));
                if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    // Centred mode shifts the point half a step into its slot, as in RenderAreas.
                    baseUnitWidth = baseUnitWidth + (float)(xValueStep / 2);
                }

                float xpoint = 0f;
                //convert pos
                if (categoryAxis.IsPlotOrderReversed)
                {
                    // Reversed category order measures the offset from the right edge: rect X 10,
                    // width 400, offset 90 gives 320.
                    xpoint = rect.X + rect.Width - baseUnitWidth;
                }
                else
                {
                    xpoint = rect.X + baseUnitWidth;
                }

                //test point markers
                if (point != null && !point.NotPlotted)
                {
                    float yPos = categoryAxisY;
                    Single rowvalue = (Single)point.YValue;

                    // Height in pixels for the point: its distance from the crossing value over
                    // the axis range, times the plot height. The arithmetic runs in single
                    // precision.
                    Single value = (Single)((rowvalue - categoryAxisCrossAt) / (valueAxisMaxValue - valueAxisMinValue) * rect.Height);
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        yPos -= value;
                    }
                    else
                    {
                        yPos += value;
                    }

                    PointF pos = new PointF(xpoint, yPos);
                    // Position and label index go into list and indexList, which FillArea reads in
                    // parallel.
                    ChartUtil.AddPointToList(pos, list, indexList, i);

                    ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                    double errorValue = 0f;
                    double errorValuePlus = 0f;
                    float drawValue = 0f;
                    float drawValuePlus = 0f;

                    if (yErrorBar != null)
                    {
                        switch (yErrorBar.Type)
                        {
                            case ErrorBarTypeChart.FixedValue:
                                errorValue = yErrorBar.Amount;
                                errorValuePlus = errorValue;
                                break;
                            case ErrorBarTypeChart.Percent:
                                errorValue = yErrorBar.Amount * rowvalue / 100;
                                errorValuePlus = errorValue;
                                break;
                            case ErrorBarTypeChart.Custom:
                                double value3 = yErrorBar.MinusValue.Count > i
                                    ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                    : 0;
                                errorValue = value3;
                                value3 = yErrorBar.PlusValue.Count > i
                                    ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                    : 0;
                                errorValuePlus = value3;
                                break;
                        }
                        // Error lengths are scaled by the raw axis range, matching the point
                        // heights on this path.
                        drawValue = (Single)errorValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                        drawValuePlus = (Single)errorValuePlus / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                    }
                    yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                }
                else
                {
                    if (point == null)
                    {
                        // Missing points only mark their index; NotPlotted points land on the axis
                        // line, as in RenderAreas.
                        nullPointList.Add(i);
                    }
                    else
                    {
                        //compute and fill NaNPoint
                        PointF pos = new PointF(xpoint, categoryAxisY);
                        ChartUtil.AddPointToList(pos, list, indexList, i);
                    }
                }
            }

            // The value-sign summary is not worked out on this path; 1 is passed as the last
            // argument instead.
            FillArea(g, aSeries, list, indexList, nullPointList, categoryAxisY, hasDropLines, dropLines, indexListOfDataLabels, categoryAxis, rect, 1);

            return indexListOfDataLabels;
        }

        //Area stackeds
        internal static ArrayList RenderAreaStackeds(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisY, int maxPointsCount)
        {
            // Label list in the same object[4] form, filled by FillAreaStacked.
            ArrayList paramOfDataLabels = new ArrayList();
            // Fewer than two categories cannot form a band, so nothing is drawn.
            if (maxPointsCount < 2) return paramOfDataLabels;

            AxisGroupTypeChart axisGroupType = aSeries.AxisGroup;
            // The chart type picks which series count as members of this stack in the collection
            // lookups below; series of other types in the same group are ignored.
            ChartTypeChart chartType = ChartTypeChart.AreaStacked;
            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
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
                // Time-scale stacking is handled by RenderTimeScaleAreaStackeds, which needs the
                // axis group to find the stack members itself.
                return RenderTimeScaleAreaStackeds(g, chart, aSeries, rect, categoryAxisY, axisGroupType);
            }

            // Stacks grow from the value-axis zero, not from the crossing value. Its pixel row is
            // the top edge plus max / (max - min) of the height. Example: rect Y 20, height 300,
            // range -50..100 gives 20 + 100 / 150 * 300 = 220. When reversed, it is measured up
            // from the bottom: 320 - 200 = 120.
            float categroyCrossValueY = 0f;
            if (!valueAxis.IsPlotOrderReversed)
            {
                categroyCrossValueY = rect.Y + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }
            else
            {
                categroyCrossValueY = rect.Bottom - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }

            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            double valueAxisMinValue = valueAxis.MinValue;
            double valueAxisMaxValue = valueAxis.MaxValue;

            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;

            int xValueNumber = 0;
            // I must render whole area
            int maxSeriesValue = maxPointsCount;
            // In a scatter combination the axis maximum sets the category count used for the
            // spacing; the point loop below still walks maxPointsCount entries.
            if (categoryAxis.IsCombineScatter)
            {
                maxSeriesValue = (int)categoryAxis.MaxValue;
            }
            // Same slot versus gap choice as RenderAreas: N slots when centred, otherwise N-1 gaps
            // with at least 1.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = maxSeriesValue;
            }
            else
            {
                xValueNumber = maxSeriesValue - 1;
                if (xValueNumber == 0) xValueNumber = 1; // maxValues=1
            }
            double xValueStep = (double)rect.Width / (double)xValueNumber;

            // pointList gets one ArrayList of positions per layer in theSeries, and indextList a
            // matching list of category indices, both in layer order.
            ArrayList pointList = new ArrayList();
            ArrayList indextList = new ArrayList();

            // Stack members of this group and type in display order; for a series at display order
            // d, entries 0..d-1 are the series stacked beneath it.
            IList series2 = series.GetSpecifiedSeriesListByOrder(axisGroupType, chartType);
            // theSeries holds at most two layers: the series directly beneath aSeries in display
            // order, if there is one, then aSeries itself. The lower layer's line becomes the
            // bottom edge of aSeries' band.
            ArrayList theSeries = new ArrayList();
            {
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, chartType);
                SeriesRender aPreSeries = null;
                if (displayOrder1 > 0)
                {
                    aPreSeries = series.GetSpecifiedSeriesByOrder(displayOrder1 - 1, axisGroupType, chartType);
                }
                if (aPreSeries != null)
                {
                    theSeries.Add(aPreSeries);
                }
                theSeries.Add(aSeries);
            }

            // Each layer's positions are worked out on its own cumulative totals, so the lower
            // layer's line matches the top of that layer's own band.
            for (int j = 0; j < theSeries.Count; j++)
            {
                SeriesRender2003 aSeries2 = (SeriesRender2003)theSeries[j];
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, chartType);
                int displayOrder2 = aSeries2.Index;

                ArrayList list = new ArrayList();
                ArrayList indexList = new ArrayList();
                // Points are fetched through the collection by the series' Index rather than
                // straight from aSeries2.
                ChartPointCollectionRender2003 points = series.GetInternalSeries(displayOrder2).PointsInternal;

                for (int i = 0; i < maxPointsCount; i++)
                {
                    ChartPointRender2003 point = points.getInternalChartPoint(i);
                    float xPos = (float)xValueStep * i;
                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        xPos += (float)xValueStep / 2;
                    }
                    //convert pos
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xPos = rect.X + rect.Width - xPos;
                    }
                    else
                    {
                        xPos = rect.X + xPos;
                    }

                    if (point != null && !point.NotPlotted)
                    {
                        double yValue = point.YValue;
                        double yValuesSum = yValue;
                        // Cumulative value: this series' value plus the values of every stack
                        // member beneath it at the same category. Missing points below add
                        // nothing. Example: members below holding 30 and 10, this value 20, gives
                        // 60.
                        for (int k = 0; k < displayOrder1; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)series2[k]).PointsInternal.getInternalChartPoint(i);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                yValuesSum += curYValue;
                            }
                        }

                        // The size of the sum sets the distance from the zero line and its sign
                        // sets the side. Example: sum 60, range 0..100, height 200 gives 120
                        // pixels. A sum of exactly 0 takes the "below" branch with zero distance.
                        float yPos = (Single)(Math.Abs(yValuesSum) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);

                        // Normal order draws positive totals above the zero line (smaller y) and
                        // non-positive ones below; a reversed value axis swaps the two sides.
                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            if (yValuesSum <= 0)
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                        }
                        else
                        {
                            if (yValuesSum <= 0)
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                        }

                        PointF pos = new PointF(xPos, yPos);
                        ChartUtil.AddPointToList(pos, list, indexList, i);

                        // Error bars belong only to aSeries. The lower layer in theSeries only
                        // supplies its boundary line and records no error-bar info here.
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                            double errorValue = 0f;
                            double errorValuePlus = 0f;
                            float drawValue = 0f;
                            float drawValuePlus = 0f;
                            if (yErrorBar != null)
                            {
                                switch (yErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        errorValue = yErrorBar.Amount;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        // The percent amount is taken of the point's own value,
                                        // not of the cumulative total, while the bar is anchored
                                        // at the stacked position.
                                        errorValue = yErrorBar.Amount * yValue / 100;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        double value1 = yErrorBar.MinusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                            : 0;
                                        errorValue = value1;
                                        value1 = yErrorBar.PlusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                            : 0;
                                        errorValuePlus = value1;
                                        break;
                                }
                                drawValue = (Single)errorValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                                drawValuePlus = (Single)errorValuePlus / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                            }
                            yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                        }
                    }
                    else
                    {
                        //if the point is null. So what am I going to compare?.
                        //Maybe the last point?.
                        PointF pos = new PointF(xPos, categoryAxisY);
                        for (int l = j; l > 0; l--)
                        {
                            if (((ArrayList)pointList[l - 1])[i] != null)
                            {
                                pos = (PointF)((ArrayList)pointList[l - 1])[i];
                                break;
                            }
                        }
                        // For the bottom layer the loop above does not run; this keeps its missing
                        // points on the category axis.
                        if (j == 0)
                        {
                            pos = new PointF(xPos, categoryAxisY);
                        }
                        ChartUtil.AddPointToList(pos, list, indexList, i);
                    }
                }

                // Layer lists are appended in theSeries order, so FillAreaStacked can read the
                // previous layer at position j - 1.
                pointList.Add(list);
                indextList.Add(indexList);
            }

            // FillAreaStacked draws only the last layer, which is aSeries, using the earlier layer
            // as its lower edge.
            FillAreaStacked(g, theSeries, pointList, indextList, categoryAxisY, hasDropLines, dropLines, paramOfDataLabels, categoryAxis, rect);
            return paramOfDataLabels;
        }

        //Area stackeds: Time scale
        private static ArrayList RenderTimeScaleAreaStackeds(AbstractGraphics g, ChartRender2003 chart,
            SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, AxisGroupTypeChart axisGroupType)
        {
            // Label list filled by FillAreaStacked.
            ArrayList indexListOfDataLabels = new ArrayList();

            ChartTypeChart chartType = ChartTypeChart.AreaStacked;
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            // When the group holds no series of this chart type, there is no stack to draw and the
            // empty list is returned.
            SeriesRender series2 = chart.NSeriesInternal.GetFirstSeries(axisGroupType, chartType);
            if (series2 == null) return indexListOfDataLabels;

            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            ArrayList timeLabels;
            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // Labels become integer date serials with the 1904 flag, from the label set of the
                // series' group.
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }

            // Pixel row of value zero, worked out as in RenderAreaStackeds: rect Y 20, height 300,
            // range -50..100 gives 220, or 120 when reversed.
            float categroyCrossValueY = 0f;
            if (!valueAxis.IsPlotOrderReversed)
            {
                categroyCrossValueY = rect.Y + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }
            else
            {
                categroyCrossValueY = rect.Bottom - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }

            double valueAxisMinValue = valueAxis.MinValue;
            double valueAxisMaxValue = valueAxis.MaxValue;

            // Drop-line settings come from the first stack member of the group, not from aSeries,
            // so every layer of the stack shares them.
            bool hasDropLines = series2.HasDropLines;
            LineRender dropLines = series2.DropLinesInternal;
            // One position per time label; the loop below runs over labels, not points.
            int seriesValueNumber = timeLabels.Count;

            // the process of time scale

            TimeUnitChart timeBaseUnit = categoryAxis.BaseUnitScale;
            int minValueNumber = (int)categoryAxis.MinValue;
            int maxValueNumber = (int)categoryAxis.MaxValue;
            int xValueNumber = 0;
            // I must render whole area
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904) + 1;
            }
            else
            {
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904);
                // A zero-unit span is widened to one unit to keep the step finite.
                if (xValueNumber == 0) xValueNumber = 1;
            }

            double xValueStep = (double)rect.Width / (double)xValueNumber;

            float xPos = 0f;

            ArrayList pointList = new ArrayList();
            ArrayList indextList = new ArrayList();

            //start to check down.
            IList series3 = series.GetSpecifiedSeriesListByOrder(axisGroupType, chartType);
            // Two-layer list built as in RenderAreaStackeds: the series just beneath aSeries in
            // display order, if any, then aSeries.
            ArrayList theSeries = new ArrayList();
            {
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, chartType);
                SeriesRender aPreSeries = null;
                if (displayOrder1 > 0)
                {
                    aPreSeries = series.GetSpecifiedSeriesByOrder(displayOrder1 - 1, axisGroupType, chartType);
                }
                if (aPreSeries != null)
                {
                    theSeries.Add(aPreSeries);
                }
                theSeries.Add(aSeries);
            }

            for (int j = 0; j < theSeries.Count; j++)
            {
                SeriesRender2003 aSeries2 = (SeriesRender2003)theSeries[j];
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, chartType);
                int displayOrder2 = aSeries2.Index;

                ArrayList list = new ArrayList();
                ArrayList indexList = new ArrayList();

                for (int i = 0; i < seriesValueNumber; i++)
                {
                    ChartPointRender2003 point = series.GetInternalSeries(displayOrder2).PointsInternal.getInternalChartPoint(i);

                    // Label to date serial, snapped to the base unit, then counted from the axis
                    // minimum to give the slot number.
                    int date = int.Parse(timeLabels[i].ToString());
                    date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                    int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, minValueNumber, chart.IsDate1904);

                    float baseUnitWidth = (Single)(xValueStep * (Single)count);
                    xPos = (Single)(xValueStep * (Single)AxisHelperChart2003.GetCountOfbaseUnit(
                        timeBaseUnit, AxisHelperChart2003.GetNextScale(categoryAxis.BaseUnitScale, categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                        date, chart.IsDate1904), date, chart.IsDate1904));
                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        // Half-step shift for centred points.
                        baseUnitWidth = baseUnitWidth + (float)(xValueStep / 2);
                    }


                    float xPoint = 0f;
                    //convert pos
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xPoint = rect.X + rect.Width - baseUnitWidth;
                    }
                    else
                    {
                        xPoint = rect.X + baseUnitWidth;
                    }

                    //test point markers
                    if (point != null && !point.NotPlotted)
                    {
                        double rowYValue = point.YValue;

                        double tempYValue = rowYValue;
                        // Cumulative total over the stack members beneath this layer, read from
                        // series3 by display order.
                        for (int k = 0; k < displayOrder1; k++)
                        {
                            ChartPointRender2003 tempPoint = ((SeriesRender2003)series3[k]).PointsInternal.getInternalChartPoint(i);

                            if (tempPoint != null)
                            {
                                double tempYValue2 = tempPoint.YValue;
                                tempYValue += tempYValue2;
                            }
                        }
                        // Distance from the zero line comes from the size of the total; the
                        // branches below pick the side from its sign and the axis direction.
                        Single yPos = (Single)(Math.Abs(tempYValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            if (tempYValue <= 0)
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                        }
                        else
                        {
                            if (tempYValue <= 0)
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                        }

                        PointF pos = new PointF(xPoint, yPos);
                        ChartUtil.AddPointToList(pos, list, indexList, i);

                        //errorbar
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                            double errorValue = 0f;
                            double errorValuePlus = 0f;
                            float drawValue = 0f;
                            float drawValuePlus = 0f;
                            if (yErrorBar != null)
                            {
                                switch (yErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        errorValue = yErrorBar.Amount;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        // The percent amount is applied to the point's own value.
                                        errorValue = yErrorBar.Amount * rowYValue / 100;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        double value1 = yErrorBar.MinusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                            : 0;
                                        errorValue = value1;
                                        value1 = yErrorBar.PlusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                            : 0;
                                        errorValuePlus = value1;
                                        break;
                                }
                                drawValue = (Single)errorValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                                drawValuePlus = (Single)errorValuePlus / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                            }
                            yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                        }
                    }
                    else
                    {
                        //if the point is null. So what am I going to compare?.
                        //Maybe the last point?.
                        PointF pos = new PointF(xPoint, categoryAxisY);
                        // A missing point borrows the lower layer's position at this category, so
                        // the band collapses there; the bottom layer falls back to the axis line.
                        for (int l = j; l > 0; l--)
                        {
                            if (((ArrayList)pointList[l - 1])[i] != null)
                            {
                                pos = (PointF)((ArrayList)pointList[l - 1])[i];
                                break;
                            }
                        }
                        if (j == 0)
                        {
                            pos = new PointF(xPoint, categoryAxisY);
                        }
                        ChartUtil.AddPointToList(pos, list, indexList, i);
                    }
                }
                pointList.Add(list);
                indextList.Add(indexList);
            }
            // Draws aSeries' band between its line and the lower layer's line.
            FillAreaStacked(g, theSeries, pointList, indextList, categoryAxisY, hasDropLines, dropLines, indexListOfDataLabels, categoryAxis, rect);
            return indexListOfDataLabels;
        }

        //Area100 Stackeds
        internal static ArrayList RenderAreaStacked100s(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 aSeries,
            Rectangle rect, float categoryAxisY, int maxPointsCount)
        {
            // Label list filled by FillAreaStacked.
            ArrayList paramOfDataLabels = new ArrayList();
            // Fewer than two categories are not drawn.
            if (maxPointsCount < 2) return paramOfDataLabels;

            AxisGroupTypeChart axisGroupType = aSeries.AxisGroup;
            // Stack members are the 100% stacked series of this group.
            ChartTypeChart chartType = ChartTypeChart.Area100PercentStacked;
            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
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
                // Time-scale categories go to RenderTimeScaleAreaStacked100s.
                return RenderTimeScaleAreaStacked100s(g, chart, aSeries, rect, categoryAxisY, axisGroupType);
            }

            // Pixel row of value zero on the axis, from the same formula as the plain stacked
            // case; the 100% scaling below only changes heights.
            float categroyCrossValueY = 0f;
            if (!valueAxis.IsPlotOrderReversed)
            {
                categroyCrossValueY = rect.Y + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }
            else
            {
                categroyCrossValueY = rect.Bottom - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }

            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            double valueAxisMinValue = valueAxis.MinValue;
            double valueAxisMaxValue = valueAxis.MaxValue;

            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;

            int xValueNumber = 0;
            // I must render whole area
            int maxSeriesValue = maxPointsCount;
            if (categoryAxis.IsCombineScatter)
            {
                maxSeriesValue = (int)categoryAxis.MaxValue;
            }
            // N slots when centred, otherwise N-1 gaps with at least one.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = maxSeriesValue;
            }
            else
            {
                xValueNumber = maxSeriesValue - 1;
                if (xValueNumber == 0) xValueNumber = 1; // maxValues=1
            }
            double xValueStep = (double)rect.Width / (double)xValueNumber;

            ArrayList pointList = new ArrayList();
            ArrayList indextList = new ArrayList();

            // Stack members in display order; both the running total and the grand total below
            // read from this list.
            IList series2 = series.GetSpecifiedSeriesListByOrder(axisGroupType, chartType);
            // At most two layers: the series beneath aSeries, if any, and aSeries.
            ArrayList theSeries = new ArrayList();
            {
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, chartType);
                SeriesRender aPreSeries = null;
                if (displayOrder1 > 0)
                {
                    aPreSeries = series.GetSpecifiedSeriesByOrder(displayOrder1 - 1, axisGroupType, chartType);
                }
                if (aPreSeries != null)
                {
                    theSeries.Add(aPreSeries);
                }
                theSeries.Add(aSeries);
            }

            for (int j = 0; j < theSeries.Count; j++)
            {
                SeriesRender2003 aSeries2 = (SeriesRender2003)theSeries[j];
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, chartType);
                int displayOrder2 = aSeries2.Index;

                ArrayList list = new ArrayList();
                ArrayList indexList = new ArrayList();
                ChartPointCollectionRender2003 points = series.GetInternalSeries(displayOrder2).PointsInternal;

                for (int i = 0; i < maxPointsCount; i++)
                {
                    ChartPointRender2003 point = points.getInternalChartPoint(i);
                    float xPos = (float)xValueStep * i;
                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        xPos += (float)xValueStep / 2;
                    }
                    //convert pos
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xPos = rect.X + rect.Width - xPos;
                    }
                    else
                    {
                        xPos = rect.X + xPos;
                    }

                    if (point != null && !point.NotPlotted)
                    {
                        double yValue = point.YValue;
                        double yValuesSum = yValue;
                        // absYValueSum is the sum of the sizes of all stack members at this
                        // category; it turns the running total into a share.
                        double absYValueSum = 0f;

                        // Running total of this value plus the members beneath it, signs kept.
                        for (int k = 0; k < displayOrder1; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)series2[k]).PointsInternal.getInternalChartPoint(i);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                yValuesSum += curYValue;
                            }
                        }
                        // Grand total of sizes over every member of the stack, including those
                        // above this series. Example: values 30, 20, -50 give 100.
                        for (int k = 0; k < series2.Count; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)series2[k]).PointsInternal.getInternalChartPoint(i);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                absYValueSum += Math.Abs(curYValue);
                            }
                        }

                        Single yPos = 0f;
                        // When every member is zero or missing at this category the share cannot
                        // be formed, so the distance stays 0 and the point sits on the zero line.
                        if (absYValueSum != 0)
                        {
                            // Share in percent, then scaled like a value. Example: values 30, 20,
                            // -50, second layer: running total 50, grand total 100, so 50 percent;
                            // on axis 0..100 with height 200 that is 100 pixels from the zero
                            // line.
                            yPos = (Single)(Math.Abs(yValuesSum) * 100 / absYValueSum / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
                        }


                        // Positive totals go above the zero line in normal order, and below it
                        // when the value axis is reversed.
                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            if (yValuesSum <= 0)
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                        }
                        else
                        {
                            if (yValuesSum <= 0)
                            {
                                yPos = categroyCrossValueY - yPos;
                            }
                            else
                            {
                                yPos = categroyCrossValueY + yPos;
                            }
                        }

                        PointF pos = new PointF(xPos, yPos);
                        ChartUtil.AddPointToList(pos, list, indexList, i);

                        // Error bars are recorded only for aSeries.
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                            double errorValue = 0f;
                            double errorValuePlus = 0f;
                            float drawValue = 0f;
                            float drawValuePlus = 0f;
                            if (yErrorBar != null)
                            {
                                switch (yErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        errorValue = yErrorBar.Amount;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        errorValue = yErrorBar.Amount * yValue / 100;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        double value1 = yErrorBar.MinusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                            : 0;
                                        errorValue = value1;
                                        value1 = yErrorBar.PlusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                            : 0;
                                        errorValuePlus = value1;
                                        break;
                                }
                                // Error lengths are turned into percent of the same grand total as
                                // the point. Example: fixed amount 10 with a grand total of 200
                                // gives 5 percent.
                                errorValuePlus = errorValuePlus * 100 / absYValueSum;
                                errorValue = errorValue * 100 / absYValueSum;
                                drawValue = (Single)errorValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                                drawValuePlus = (Single)errorValuePlus / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
                            }
                            yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                        }
                    }
                    else
                    {
                        //if the point is null. So what am I going to compare?.
                        //Maybe the last point?.
                        PointF pos = new PointF(xPos, categoryAxisY);
                        for (int l = j; l > 0; l--)
                        {
                            if (((ArrayList)pointList[l - 1])[i] != null)
                            {
                                pos = (PointF)((ArrayList)pointList[l - 1])[i];
                                break;
                            }
                        }
                        if (j == 0)
                        {
                            pos = new PointF(xPos, categoryAxisY);
                        }
                        ChartUtil.AddPointToList(pos, list, indexList, i);
                    }
                }

                pointList.Add(list);
                indextList.Add(indexList);
            }

            // Draws the top layer's band and appends the labels.
            FillAreaStacked(g, theSeries, pointList, indextList, categoryAxisY, hasDropLines, dropLines, paramOfDataLabels, categoryAxis, rect);
            return paramOfDataLabels;
        }

        //time category axis
        private static ArrayList RenderTimeScaleAreaStacked100s(AbstractGraphics g, ChartRender2003 chart,
            SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, AxisGroupTypeChart axisGroupType)
        {
            // Label list filled by FillAreaStacked.
            ArrayList indexListOfDataLabels = new ArrayList();

            ChartTypeChart chartType = ChartTypeChart.Area100PercentStacked;
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            SeriesRender series2 = chart.NSeriesInternal.GetFirstSeries(axisGroupType, chartType);
            // No 100% stacked series in this group means nothing to draw.
            if (series2 == null) return indexListOfDataLabels;

            AxisRender2003 categoryAxis;
            AxisRender2003 valueAxis;
            ArrayList timeLabels;
            if (axisGroupType == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                // Time labels to integer serials, honouring the 1904 flag, from the group's own
                // label set.
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }

            // Pixel row of the value-axis zero, as in the other stacked paths.
            float categroyCrossValueY = 0f;
            if (!valueAxis.IsPlotOrderReversed)
            {
                categroyCrossValueY = rect.Y + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }
            else
            {
                categroyCrossValueY = rect.Bottom - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
            }

            double valueAxisMinValue = valueAxis.MinValue;
            double valueAxisMaxValue = valueAxis.MaxValue;

            // Drop-line settings come from the first stack member of the group.
            bool hasDropLines = series2.HasDropLines;
            LineRender dropLines = series2.DropLinesInternal;
            int seriesValueNumber = timeLabels.Count;

            // the process of time scale

            TimeUnitChart timeBaseUnit = categoryAxis.BaseUnitScale;
            int minValueNumber = (int)categoryAxis.MinValue;
            int maxValueNumber = (int)categoryAxis.MaxValue;
            int xValueNumber = 0;
            // I must render whole area
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                // draw the close line for area
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904) + 1;
            }
            else
            {
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904);
                // A zero span becomes one unit so the step stays finite.
                if (xValueNumber == 0) xValueNumber = 1;
            }

            double xValueStep = (double)rect.Width / (double)xValueNumber;

            float xPos = 0f;

            ArrayList pointList = new ArrayList();
            ArrayList indextList = new ArrayList();
            //start to check down.
            IList series3 = series.GetSpecifiedSeriesListByOrder(axisGroupType, chartType);
            // Layer list: the series beneath aSeries, if any, then aSeries.
            ArrayList theSeries = new ArrayList();
            {
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroupType, chartType);
                SeriesRender aPreSeries = null;
                if (displayOrder1 > 0)
                {
                    aPreSeries = series.GetSpecifiedSeriesByOrder(displayOrder1 - 1, axisGroupType, chartType);
                }
                if (aPreSeries != null)
                {
                    theSeries.Add(aPreSeries);
                }
                theSeries.Add(aSeries);
            }

            for (int j = 0; j < theSeries.Count; j++)
            {
                SeriesRender2003 aSeries2 = (SeriesRender2003)theSeries[j];
                int displayOrder1 = series.GetSpecifiedSeriesDisplayOrder(aSeries2, axisGroupType, chartType);
                int displayOrder2 = aSeries2.Index;

                ArrayList list = new ArrayList();
                ArrayList indexList = new ArrayList();

                for (int i = 0; i < seriesValueNumber; i++)
                {
                    ChartPointRender2003 point = series.GetInternalSeries(displayOrder2).PointsInternal.getInternalChartPoint(i);

                    // Each label is parsed, snapped to the base unit, then counted from the axis
                    // minimum to give its slot.
                    int date = int.Parse(timeLabels[i].ToString());
                    date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                    int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, minValueNumber, chart.IsDate1904);

                    float baseUnitWidth = (Single)(xValueStep * (Single)count);
                    xPos = (Single)(xValueStep * (Single)AxisHelperChart2003.GetCountOfbaseUnit(
                        timeBaseUnit, AxisHelperChart2003.GetNextScale(categoryAxis.BaseUnitScale, categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit,
                        date, chart.IsDate1904), date, chart.IsDate1904));
                    if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
                    {
                        baseUnitWidth = baseUnitWidth + (float)(xValueStep / 2);
                    }


                    float xPoint = 0f;
                    //convert pos
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xPoint = rect.X + rect.Width - baseUnitWidth;
                    }
                    else
                    {
                        xPoint = rect.X + baseUnitWidth;
                    }

                    //test point markers
                    if (point != null && !point.NotPlotted)
                    {
                        double rowYValue = point.YValue;

                        double tempYValue = rowYValue;
                        double absYSum = 0f;

                        // Running total with the members beneath, signs kept.
                        for (int k = 0; k < displayOrder1; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)series3[k]).PointsInternal.getInternalChartPoint(i);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                tempYValue += curYValue;
                            }
                        }
                        // Grand total of sizes over the whole stack at this category.
                        for (int k = 0; k < series3.Count; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)series3[k]).PointsInternal.getInternalChartPoint(i);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                absYSum += Math.Abs(curYValue);
                            }
                        }

                        Single yPos2 = 0f;
                        // A zero grand total leaves the distance at 0, putting the point on the
                        // zero line.
                        if (absYSum != 0)
                        {
                            // Percent share over the axis range, times the plot height; example:
                            // share 25 percent on axis 0..100 and height 200 gives 50 pixels.
                            yPos2 = (Single)(Math.Abs(tempYValue) * 100 / absYSum / (valueAxisMaxValue - valueAxisMinValue) * rect.Height);
                        }


                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            if (tempYValue <= 0)
                            {
                                yPos2 = categroyCrossValueY + yPos2;
                            }
                            else
                            {
                                yPos2 = categroyCrossValueY - yPos2;
                            }
                        }
                        else
                        {
                            if (tempYValue <= 0)
                            {
                                yPos2 = categroyCrossValueY - yPos2;
                            }
                            else
                            {
                                yPos2 = categroyCrossValueY + yPos2;
                            }
                        }

                        PointF pos = new PointF(xPoint, yPos2);
                        ChartUtil.AddPointToList(pos, list, indexList, i);

                        //errorbar
                        if (aSeries2.Equals(aSeries))
                        {
                            ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                            double errorValue = 0f;
                            double errorValuePlus = 0f;
                            float drawValue = 0f;
                            float drawValuePlus = 0f;
                            if (yErrorBar != null)
                            {
                                switch (yErrorBar.Type)
                                {
                                    case ErrorBarTypeChart.FixedValue:
                                        errorValue = yErrorBar.Amount;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Percent:
                                        errorValue = yErrorBar.Amount * rowYValue / 100;
                                        errorValuePlus = errorValue;
                                        break;
                                    case ErrorBarTypeChart.Custom:
                                        double value1 = yErrorBar.MinusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[i])
                                            : 0;
                                        errorValue = value1;
                                        value1 = yErrorBar.PlusValue.Count > i
                                            ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[i])
                                            : 0;
                                        errorValuePlus = value1;
                                        break;
                                }
                                // Error lengths become percentages of the same grand total before
                                // scaling.
                                errorValuePlus = errorValuePlus * 100 / absYSum;
                                errorValue = errorValue * 100 / absYSum;
                                drawValue = (Single)errorValue / (Single)(valueAxisMaxValue - valueAxisMinValue) * rect.Height;
                                drawValuePlus = (Single)errorValuePlus / (Single)(valueAxisMaxValue - valueAxisMinValue) * rect.Height;
                            }
                            yErrorBar.AddErrorBarInfo(pos, drawValue, drawValuePlus);
                        }
                    }
                    else
                    {
                        //if the point is null. So what am I going to compare?.
                        //Maybe the last point?.
                        PointF pos = new PointF(xPoint, categoryAxisY);
                        for (int l = j; l > 0; l--)
                        {
                            if (((ArrayList)pointList[l - 1])[i] != null)
                            {
                                pos = (PointF)((ArrayList)pointList[l - 1])[i];
                                break;
                            }
                        }
                        if (j == 0)
                        {
                            pos = new PointF(xPoint, categoryAxisY);
                        }
                        ChartUtil.AddPointToList(pos, list, indexList, i);
                    }
                }
                pointList.Add(list);
                indextList.Add(indexList);
            }
            // Draws aSeries' band between its line and the lower layer's.
            FillAreaStacked(g, theSeries, pointList, indextList, categoryAxisY, hasDropLines, dropLines, indexListOfDataLabels, categoryAxis, rect);
            return indexListOfDataLabels;
        }

        /// <summary>
        /// Returns the bounding box of the points, used to size area brushes. Example: (10,50),
        /// (30,20), (20,80) give X 10, Y 20, width 20, height 60. An empty array gives a zero
        /// rectangle at the origin.
        /// </summary>
        internal static RectangleF GetBrushRect(PointF[] points)
        {
            Single minx = 0;
            Single maxx = 0;
            Single maxy = 0;
            Single miny = 0;
            // Seeding with the first point, rather than with zeros, keeps the origin out of the
            // box when every point lies away from it.
            if (points.Length != 0)
            {
                minx = points[0].X;
                maxx = points[0].X;
                maxy = points[0].Y;
                miny = points[0].Y;
            }
            for (int i = 1; i < points.Length; i++)
            {
                PointF p = points[i];
                if (p.X < minx)
                {
                    minx = p.X;
                }
                if (p.X > maxx)
                {
                    maxx = p.X;
                }
                if (p.Y < miny)
                {
                    miny = p.Y;
                }
                if (p.Y > maxy)
                {
                    maxy = p.Y;
                }
            }
            return new RectangleF(minx, miny, maxx - minx, maxy - miny);
        }

        /// <summary>
        /// Draws one non-stacked area from the positions built by RenderAreas or
        /// RenderTimeScaleAreas: stores geometry on each chart point, appends label entries, fills
        /// each unbroken run of positions down to the category axis line, then draws drop lines.
        /// Drawing state is saved and restored around the work, so the clip set here does not leak
        /// to the caller.
        /// </summary>
        private static void FillArea(AbstractGraphics g, SeriesRender2003 series, IList pointList, IList pointIndexList,
            ArrayList nullPointList, float categoryAxisY, bool hasDropLines, LineRender dropLines,
            ArrayList paramOfDataLabels, AxisRender2003 categoryAxis, Rectangle plotAreaRect, int pointValueType)
        {
            // Every position, including one pinned to the axis, is stored on its chart point as a
            // zero-size PositionRect, a top point and its foot on the axis; this happens before
            // the size check, so a lone point still gets its geometry.
            for (int i = 0; i < pointList.Count; i++)
            {
                PointF pos = (PointF)pointList[i];
                ChartPointRender2003 point = series.PointsInternal.getInternalChartPoint((int)pointIndexList[i]);
                if (point != null)
                {
                    point.PositionRect = new RectangleF(pos.X, pos.Y, 0, 0);
                    point.TopPoints.Add(new PointF(pos.X, pos.Y));
                    point.OnCategoryAxisPoints.Add(new PointF(pos.X, categoryAxisY));
                }
            }

            // One position cannot form a polygon, so drawing stops after the geometry has been
            // stored.
            if (pointList.Count < 2) return;

            // The clip is the plot rectangle moved down 1 pixel and widened by 2, which leaves
            // room for a point nudged 1 pixel past the right edge.
            Rectangle drawingArea = new Rectangle((int)plotAreaRect.X, (int)plotAreaRect.Y + 1, (int)plotAreaRect.Width + 2, (int)plotAreaRect.Height);

            GraphicsState graphicsState = g.Save();
            RectangleF oldClip = g.ClipBounds;
            g.SetClip(drawingArea);

            // Normally each position gets its own label entry, anchored halfway between the point
            // and the axis line: point y 100 and axis y 300 give an anchor at y 200.
            if (!series.IsOnlyShowSeriesName)
            {
                for (int i = 0; i < pointList.Count; i++)
                {
                    PointF pos = (PointF)pointList[i];
                    if (!IsInNullPoint(i, nullPointList))
                    {
                        if (series.Points[i] != null)
                        {
                            // Label entry layout: series index, category index, anchor, category
                            // axis.
                            object[] param = new object[4] { series.Index, (int)pointIndexList[i], new PointF(pos.X, (pos.Y + categoryAxisY) / 2), categoryAxis };
                            paramOfDataLabels.Add(param);
                        }
                    }
                }
            }
            else
            {
                PointF pos = PointF.Empty;
                // In series-name-only mode a single label goes near the middle of the area. With
                // an even count it averages the two middle positions (count 4 uses entries 2 and
                // 1), each first halved toward the axis; with an odd count it uses the middle
                // entry (count 5 uses entry 2).
                if (pointList.Count % 2 == 0)
                {
                    PointF pos1 = (PointF)pointList[pointList.Count / 2];
                    PointF pos2 = (PointF)pointList[pointList.Count / 2 - 1];
                    pos.X = (pos1.X + pos2.X) / 2;
                    pos.Y = ((pos1.Y + categoryAxisY) / 2 + (pos2.Y + categoryAxisY) / 2) / 2;
                }
                else
                {
                    PointF pos1 = (PointF)pointList[pointList.Count / 2];
                    pos = new PointF(pos1.X, (pos1.Y + categoryAxisY) / 2);
                }
                // The single label is tied to category 0 and is added only when the series has a
                // point at index 0.
                if (series.Points[0] != null)
                {
                    object[] param = new object[4] { series.Index, 0, pos, categoryAxis };
                    paramOfDataLabels.Add(param);
                }
            }

            //fill area from valueAxis to categoryAxis
            ArrayList seriesList = new ArrayList();
            // Walks the positions, gathering runs that end at an index found in nullPointList or
            // at the last position; each run with two or more points becomes its own polygon.
            for (int i = 0; i < pointList.Count; i++)
            {
                PointF pos = (PointF)pointList[i];
                // The last position joins the run before it closes, unless its index is in the
                // null list.
                if (IsInNullPoint(i, nullPointList) || i == pointList.Count - 1)
                {
                    if (!IsInNullPoint(i, nullPointList) && i == pointList.Count - 1)
                    {
                        seriesList.Add(pos);
                    }
                    if (seriesList.Count > 1)
                    {
                        // Polygon: the run's points forward, then their feet on the axis line in
                        // reverse. Example: run A, B, C gives A, B, C, C', B', A', where each
                        // primed point shares x with its original and sits on the axis line.
                        PointF[] points = new PointF[2 * seriesList.Count];
                        UtilDrawing.InitPointFArray(points);
                        for (int j = 0; j < seriesList.Count; j++)
                        {
                            PointF point = (PointF)seriesList[j];
                            points[j] = point;
                            points[points.Length - 1 - j] = new PointF(point.X, categoryAxisY);
                        }

                        // The brush is sized to the polygon's bounding box so gradients and
                        // textures span this run only.
                        RectangleF brushRect = GetBrushRect(points);

                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(series.AreaInternal, brushRect))
                        {
                            g.FillPolygon(brush, points);
                            g.DrawPolygon(LineHelperChart2003.GetLinePen(series.LineInternal), points);
                        }
                        PointF oldPoint = points[0];
                        // The outline is followed by a vertical edge from the run's first point
                        // down to the axis line, drawn in the series line style.
                        LineHelperChart2003.RenderLine(g, oldPoint.X, oldPoint.Y, oldPoint.X, categoryAxisY, series.LineInternal);
                    }
                    // A fresh list starts the next run after each break.
                    seriesList = new ArrayList();
                }
                else
                {
                    seriesList.Add(pos);
                }
            }


            if (hasDropLines)
            {
                // Drop lines skip the first and last positions, whose vertical edges already come
                // from the polygon outline; interior positions in the null list are skipped too.
                for (int i = 1; i < pointList.Count - 1; i++)
                {
                    PointF pos = (PointF)pointList[i];
                    if (!IsInNullPoint(i, nullPointList))
                    {
                        LineHelperChart2003.RenderLine(g, pos.X, pos.Y, pos.X, categoryAxisY, dropLines);
                    }
                }
            }
            // Restoring the saved state puts back the caller's clip and transform.
            g.Restore(graphicsState);
        }

        /// <summary>
        /// Linear search for an index in the null list; the list holds boxed ints, so each entry is
        /// unboxed to compare.
        /// </summary>
        private static bool IsInNullPoint(int index, ArrayList nullPointList)
        {
            for (int i = 0; i < nullPointList.Count; i++)
            {
                if ((int)nullPointList[i] == index)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws the top layer of a stacked 2D area. list and pointIndexList hold one position list
        /// and one index list per layer in nSeries order. The band is filled between the last
        /// layer's line and the layer before it, or the axis line when there is only one layer.
        /// Label entries are appended to paramOfDataLabels in the same object[4] form FillArea
        /// uses.
        /// </summary>
        private static void FillAreaStacked(AbstractGraphics g, IList nSeries, IList list, IList pointIndexList,
            float categoryAxisY, bool hasDropLines, LineRender dropLines, ArrayList paramOfDataLabels,
            AxisRender2003 categoryAxis, Rectangle plotAreaRect)
        {
            // The loop starts at the last layer, so it runs once: only that layer's chart points
            // get geometry stored; the lower layer's points are left as they are.
            for (int j = list.Count - 1; j < list.Count; j++)
            {
                ArrayList repeatlist = (ArrayList)list[j];
                ArrayList pointIndexArrayList = (ArrayList)pointIndexList[j];
                SeriesRender2003 aSeries = (SeriesRender2003)nSeries[j];
                for (int i = 0; i < repeatlist.Count; i++)
                {
                    PointF pos = (PointF)repeatlist[i];
                    ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint((int)pointIndexArrayList[i]);
                    if (point != null)
                    {
                        point.PositionRect = new RectangleF(pos.X, pos.Y, 0, 0);
                        point.TopPoints.Add(new PointF(pos.X, pos.Y));
                        point.OnCategoryAxisPoints.Add(new PointF(pos.X, categoryAxisY));
                    }
                }
            }

            // The clip keeps the plot rectangle but moves down half a pixel and adds one pixel of
            // height.
            RectangleF drawingArea = new RectangleF(plotAreaRect.X, plotAreaRect.Y + 0.5f, plotAreaRect.Width, plotAreaRect.Height + 1);

            GraphicsState graphicsState = g.Save();
            RectangleF oldClip = g.ClipBounds;
            g.SetClip(drawingArea);

            for (int j = list.Count - 1; j < list.Count; j++)
            {
                ArrayList repeatlist = (ArrayList)list[j];
                ArrayList pointIndexArrayList = (ArrayList)pointIndexList[j];
                SeriesRender2003 aSeries = (SeriesRender2003)nSeries[j];
                // A layer with fewer than two positions cannot form a band and is skipped.
                if (repeatlist.Count < 2)
                {
                    continue;
                }

                // The previous layer, when present, supplies the band's lower edge point by point;
                // without it the edge is the axis line.
                ArrayList preRepeatList = null;
                if (j > 0)
                {
                    preRepeatList = (ArrayList)list[j - 1];
                }

                PointF start1stPoint = (PointF)repeatlist[0];
                // A vertical edge is drawn from the first top point down to the axis line in the
                // series line style, even when a lower layer exists.
                LineHelperChart2003.RenderLine(g, start1stPoint.X, start1stPoint.Y, start1stPoint.X, categoryAxisY, aSeries.LineInternal);
                // Polygon: this layer's points forward, then the lower edge in reverse, so
                // position length - 1 - i holds the point beneath point i. Example: top A, B, C
                // over lower a, b, c gives A, B, C, c, b, a.
                PointF[] points = new PointF[2 * repeatlist.Count];
                UtilDrawing.InitPointFArray(points);
                for (int i = 0; i < repeatlist.Count; i++)
                {
                    PointF point = (PointF)repeatlist[i];
                    points[i] = point;
                    if (preRepeatList == null)
                    {
                        points[points.Length - 1 - i] = new PointF(point.X, categoryAxisY);
                    }
                    else
                    {
                        points[points.Length - 1 - i] = (PointF)preRepeatList[i];
                    }
                }
                // Normally each category with a point gets a label midway between its top point
                // and the point beneath it in the band, not halfway to the axis.
                if (!aSeries.IsOnlyShowSeriesName)
                {
                    for (int i = 0; i < repeatlist.Count; i++)
                    {
                        if (aSeries.Points[i] != null)
                        {
                            PointF pos = (PointF)repeatlist[i];
                            object[] param = new object[4] { aSeries.Index, (int)pointIndexArrayList[i], new PointF(pos.X, (pos.Y + points[points.Length - 1 - i].Y) / 2), categoryAxis };
                            paramOfDataLabels.Add(param);
                        }
                    }
                }
                else
                {
                    PointF pos = PointF.Empty;
                    // In series-name-only mode one label goes near the band's middle. With an even
                    // count it averages the two middle columns, each taken halfway between the top
                    // and lower edge; with an odd count it uses the middle column alone.
                    if (repeatlist.Count % 2 == 0)
                    {
                        PointF pos1 = (PointF)repeatlist[repeatlist.Count / 2];
                        PointF pos2 = (PointF)repeatlist[repeatlist.Count / 2 - 1];
                        if (preRepeatList == null)
                        {
                            pos.X = (pos1.X + pos2.X) / 2;
                            pos.Y = ((pos1.Y + categoryAxisY) / 2 + (pos2.Y + categoryAxisY) / 2) / 2;
                        }
                        else
                        {
                            PointF pos3 = (PointF)preRepeatList[repeatlist.Count / 2];
                            PointF pos4 = (PointF)preRepeatList[repeatlist.Count / 2 - 1];
                            pos.X = (pos1.X + pos2.X) / 2;
                            pos.Y = ((pos1.Y + pos3.Y) / 2 + (pos2.Y + pos4.Y) / 2) / 2;
                        }
                    }
                    else
                    {
                        PointF pos1 = (PointF)repeatlist[repeatlist.Count / 2];
                        if (preRepeatList == null)
                        {
                            pos = new PointF(pos1.X, (pos1.Y + categoryAxisY) / 2);
                        }
                        else
                        {
                            PointF pos2 = (PointF)preRepeatList[repeatlist.Count / 2];
                            pos = new PointF(pos1.X, (pos1.Y + pos2.Y) / 2);
                        }
                    }
                    // The single label uses category index 0 and is added only when the series has
                    // a point at index 0.
                    if (aSeries.Points[0] != null)
                    {
                        object[] param = new object[4] { aSeries.Index, 0, pos, categoryAxis };
                        paramOfDataLabels.Add(param);
                    }
                }
                // Fill uses a brush sized to this band's bounding box; the outline is drawn after
                // the brush has been disposed.
                RectangleF brushRect = GetBrushRect(points);
                using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(aSeries.AreaInternal, brushRect))
                {
                    g.FillPolygon(brush, points);
                }
                g.DrawPolygon(LineHelperChart2003.GetLinePen(aSeries.LineInternal), points);
            }

            // Drop lines are drawn for every layer in list, not only the drawn one, from interior
            // points down to the axis line; the first and last points are skipped.
            if (hasDropLines)
            {
                for (int k = 0; k < list.Count; k++)
                {
                    ArrayList list1 = (ArrayList)list[k];
                    for (int i = 1; i < list1.Count - 1; i++)
                    {
                        PointF pos = (PointF)list1[i];
                        LineHelperChart2003.RenderLine(g, pos.X, pos.Y, pos.X, categoryAxisY, dropLines);
                    }
                }
            }
            g.Restore(graphicsState);
        }

        internal static void RenderArea3Ds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY,
            double categoryAxisCrossAt, int maxPointsCount)
        {
            // A 3D area needs at least two categories.
            if (maxPointsCount < 2) return;

            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
            // Time-scale axes go to RenderTimeArea3Ds; 3D areas use the primary axes only.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeArea3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            else
            {
                // Depth and gap settings are stored as percentages; dividing by 100 turns them
                // into fractions.
                float depthPercent = (Single)chart.DepthPercent / 100;
                float gapDepth = (Single)chart.GapDepth / 100;

                ArrayList paramOfDataLabels = new ArrayList();
                int xValueNumber = 0;
                // Centred mode follows the category axis setting or a shown data table, as in the
                // 2D paths.
                bool isBetweenValue = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
                if (isBetweenValue)
                {
                    // draw the close line for area
                    xValueNumber = maxPointsCount;
                }
                else
                {
                    xValueNumber = maxPointsCount - 1;
                    if (xValueNumber == 0) xValueNumber = 1; // maxValues=1
                }

                // shapeWidth is the floor width per category. Example: walls width 400 with 5
                // points on edges gives 4 gaps of 100.
                float shapeWidth = chart.WallsInternal.Width / xValueNumber;
                // Depth of one series slab: width times depth fraction over one plus gap fraction.
                // Example: width 100, depth 100 percent, gap 150 percent gives 100 * 1 / 2.5 = 40.
                float wallsDepth = (shapeWidth * depthPercent / (1 + gapDepth));

                ArrayList linesOfAllSeries = new ArrayList();

                //first background
                IList listOfSeries = series.GetSeriesByOrder();

                // Rotation picks the painting order so that nearer series are painted last. In
                // [0,90) and [180,270) series go from last to first; in [90,180) and [270,360)
                // from first to last. A rotation outside 0..359 matches neither branch and nothing
                // is drawn.
                if ((chart.Rotation >= 0 && chart.Rotation < 90) || (chart.Rotation >= 180 && chart.Rotation < 270))
                {
                    for (int j = 0; j < listOfSeries.Count; j++)
                    {
                        //render series2's point
                        //Render 3D
                        int displayOrder = listOfSeries.Count - 1 - j;
                        // Between 180 and 270 the order is flipped back, and a reversed series
                        // axis flips it again. Example with 3 series and rotation 200: j = 0 gives
                        // 2, then flipped to 0.
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            displayOrder = listOfSeries.Count - 1 - displayOrder;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            displayOrder = listOfSeries.Count - 1 - displayOrder;
                        }

                        SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[displayOrder];
                        // The series' Index, plus one, chooses its depth slot among
                        // listOfSeries.Count slots in GetLine3DPoints.
                        int displayOrder2 = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        // firstChartPoint ends up holding the latest plotted point met in the
                        // walk; RenderArea3D takes its fill and border for the whole series and
                        // draws nothing when it stays null.
                        ChartPointRender2003 firstChartPoint = null;
                        ArrayList listChartPoints = new ArrayList();

                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            int index = i;
                            // Between 180 and 270 the categories are walked right to left, still
                            // painting from back to front.
                            if (chart.Rotation >= 180 && chart.Rotation < 270) index = maxPointsCount - 1 - index;

                            // Horizontal position on the walls: category slot times width from the
                            // walls' left edge, plus half a slot when centred.
                            float valsaVo = shapeWidth * index;
                            valsaVo = chart.WallsInternal.X + valsaVo;

                            if (isBetweenValue) valsaVo += shapeWidth / 2;
                            int realIndex = index;
                            // A reversed category axis reads the mirrored point at this slot, so
                            // the data flips while slots stay in place.
                            if (categoryAxis.IsPlotOrderReversed) realIndex = maxPointsCount - 1 - index;
                            ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                            listChartPoints.Add(currentChartPoint);
                            double rowvalue = 0f;
                            // Missing or NotPlotted points count as value 0 for the height, but
                            // their slot still gets geometry.
                            if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                            {
                                rowvalue = currentChartPoint.YValue;
                                firstChartPoint = currentChartPoint;
                            }

                            // shapeHeight is the signed offset from the axis line: (crossing -
                            // value) / range * walls height. Example: crossing 0, value 50, range
                            // 100, height 200 gives -100; a reversed axis flips it to +100.
                            float shapeHeight = (Single)((categoryAxisCrossAt - rowvalue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                shapeHeight = -shapeHeight;
                            }

                            // Two projected pairs go into linesOfAllSeries per category, baseline
                            // first (height 0) and then top; RenderArea3D relies on this even-odd
                            // order.
                            PointF[] points1 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                            linesOfAllSeries.Add(points1);
                            PointF[] points2 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                            linesOfAllSeries.Add(points2);

                            if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                            {
                                if (!aSeries.IsOnlyShowSeriesName)
                                {
                                    PointF point = new PointF(0, 0);
                                    // Rotation between 90 and 270 anchors labels on the back end
                                    // of the pair, otherwise on the front end; the anchor sits
                                    // halfway between baseline and top.
                                    if (chart.Rotation >= 90 && chart.Rotation < 270)
                                    {
                                        point.X = (points1[1].X + points2[1].X) / 2;
                                        point.Y = (points1[1].Y + points2[1].Y) / 2;
                                    }
                                    else
                                    {
                                        point.X = (points1[0].X + points2[0].X) / 2;
                                        point.Y = (points1[0].Y + points2[0].Y) / 2;
                                    }
                                    // 3D label entries carry three items: series index, category
                                    // index and anchor.
                                    object[] param = new object[3] { displayOrder2, realIndex, point };
                                    paramOfDataLabels.Add(param);
                                }
                                else if (realIndex == 0)
                                {
                                    // In series-name-only mode one label is made at category 0,
                                    // placed at the walls' horizontal centre at the height of the
                                    // middle value.
                                    float valsaVo2 = chart.WallsInternal.Width / 2;
                                    valsaVo2 = chart.WallsInternal.X + valsaVo2;
                                    double rowvalue2 = 0f;

                                    ChartPointRender2003 currentChartPoint2;
                                    // With an even count the middle value is the mean of the two
                                    // central points (count 4 uses indices 2 and 1); an odd count
                                    // uses the central point (count 5 uses index 2).
                                    if (maxPointsCount % 2 == 0)
                                    {
                                        currentChartPoint2 = points.getInternalChartPoint(maxPointsCount / 2);
                                        ChartPointRender2003 currentChartPoint3 = points.getInternalChartPoint(maxPointsCount / 2 - 1);
                                        rowvalue2 = (currentChartPoint2.YValue + currentChartPoint3.YValue) / 2;
                                    }
                                    else
                                    {
                                        currentChartPoint2 = points.getInternalChartPoint(maxPointsCount / 2);
                                        rowvalue2 = currentChartPoint2.YValue;
                                    }

                                    // The label height is worked out like a point height, then
                                    // flipped for a reversed axis.
                                    float shapeHeight2 = (Single)(categoryAxisCrossAt - rowvalue2) / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                                    if (valueAxis.IsPlotOrderReversed)
                                    {
                                        shapeHeight2 = -shapeHeight2;
                                    }

                                    PointF[] points2d = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                    PointF[] points2u = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight2, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                    PointF point = new PointF(0, 0);
                                    if (chart.Rotation >= 90 && chart.Rotation < 270)
                                    {
                                        point.X = (points2d[1].X + points2u[1].X) / 2;
                                        point.Y = (points2d[1].Y + points2u[1].Y) / 2;
                                    }
                                    else
                                    {
                                        point.X = (points2d[0].X + points2u[0].X) / 2;
                                        point.Y = (points2d[0].Y + points2u[0].Y) / 2;
                                    }

                                    object[] param = new object[3] { displayOrder2, realIndex, point };
                                    paramOfDataLabels.Add(param);
                                }
                            }
                        }
                        // Draws the finished series, then clears the shared lists so the next
                        // series starts empty.
                        RenderArea3D(g, chart, aSeries, firstChartPoint, linesOfAllSeries, listChartPoints);
                        listChartPoints.Clear();
                        linesOfAllSeries.Clear();
                        // Labels are drawn right after their own series, so a later, nearer series
                        // can paint over them.
                        ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                        paramOfDataLabels.Clear();
                    }
                }
                else if ((chart.Rotation >= 90 && chart.Rotation < 180) ||
                    (chart.Rotation >= 270 && chart.Rotation < 360))
                {
                    // Front-to-back order for the remaining rotations; the flips below mirror
                    // those of the first branch.
                    for (int j = 0; j < listOfSeries.Count; j++)
                    {
                        //render series2's point
                        //Render 3D
                        int displayOrder = j;
                        // Between 270 and 360 series are taken in reverse, and a reversed series
                        // axis undoes that.
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            displayOrder = listOfSeries.Count - 1 - displayOrder;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            displayOrder = listOfSeries.Count - 1 - displayOrder;
                        }

                        SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[displayOrder];
                        int displayOrder2 = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        ChartPointRender2003 firstChartPoint = null;
                        ArrayList listChartPoints = new ArrayList();

                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            int index = i;
                            // Between 270 and 360 categories are walked right to left.
                            if (chart.Rotation >= 270 && chart.Rotation < 360) index = maxPointsCount - 1 - index;

                            float valsaVo = shapeWidth * index;
                            valsaVo = chart.WallsInternal.X + valsaVo;

                            if (isBetweenValue) valsaVo += shapeWidth / 2;
                            int realIndex = index;
                            // A reversed category axis reads the mirrored data point.
                            if (categoryAxis.IsPlotOrderReversed) realIndex = maxPointsCount - 1 - index;
                            ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                            listChartPoints.Add(currentChartPoint);

                            double rowvalue = 0f;
                            if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                            {
                                rowvalue = currentChartPoint.YValue;
                                firstChartPoint = currentChartPoint;
                            }
                            // Signed offset from the axis line, flipped for a reversed value axis.
                            float shapeHeight = (Single)((categoryAxisCrossAt - rowvalue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                shapeHeight = -shapeHeight;
                            }
                            // The baseline pair and the top pair are pushed in that order, keeping
                            // the pairing RenderArea3D reads.
                            PointF[] points1 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                            linesOfAllSeries.Add(points1);
                            PointF[] points2 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                            linesOfAllSeries.Add(points2);

                            if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                            {
                                if (!aSeries.IsOnlyShowSeriesName)
                                {
                                    PointF point = new PointF(0, 0);
                                    // The anchor corner is chosen by rotation, as in the first
                                    // branch.
                                    if (chart.Rotation >= 90 && chart.Rotation < 270)
                                    {
                                        point.X = (points1[1].X + points2[1].X) / 2;
                                        point.Y = (points1[1].Y + points2[1].Y) / 2;
                                    }
                                    else
                                    {
                                        point.X = (points1[0].X + points2[0].X) / 2;
                                        point.Y = (points1[0].Y + points2[0].Y) / 2;
                                    }

                                    object[] param = new object[3] { displayOrder2, realIndex, point };
                                    paramOfDataLabels.Add(param);
                                }
                                else if (realIndex == 0)
                                {
                                    // The single series-name label goes at the walls' centre.
                                    float valsaVo2 = chart.WallsInternal.Width / 2;
                                    valsaVo2 = chart.WallsInternal.X + valsaVo2;
                                    double rowvalue2 = 0f;

                                    ChartPointRender2003 currentChartPoint2;
                                    // Middle value: mean of the two central points for an even
                                    // count, the central point for an odd one.
                                    if (maxPointsCount % 2 == 0)
                                    {
                                        currentChartPoint2 = points.getInternalChartPoint(maxPointsCount / 2);
                                        ChartPointRender2003 currentChartPoint3 = points.getInternalChartPoint(maxPointsCount / 2 - 1);
                                        rowvalue2 = (currentChartPoint2.YValue + currentChartPoint3.YValue) / 2;
                                    }
                                    else
                                    {
                                        currentChartPoint2 = points.getInternalChartPoint(maxPointsCount / 2);
                                        rowvalue2 = currentChartPoint2.YValue;
                                    }

                                    float shapeHeight2 = (Single)(categoryAxisCrossAt - rowvalue2) / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                                    if (valueAxis.IsPlotOrderReversed)
                                    {
                                        shapeHeight2 = -shapeHeight2;
                                    }

                                    PointF[] points2d = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                    PointF[] points2u = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight2, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                    PointF point = new PointF(0, 0);
                                    if (chart.Rotation >= 90 && chart.Rotation < 270)
                                    {
                                        point.X = (points2d[1].X + points2u[1].X) / 2;
                                        point.Y = (points2d[1].Y + points2u[1].Y) / 2;
                                    }
                                    else
                                    {
                                        point.X = (points2d[0].X + points2u[0].X) / 2;
                                        point.Y = (points2d[0].Y + points2u[0].Y) / 2;
                                    }

                                    object[] param = new object[3] { displayOrder2, realIndex, point };
                                    paramOfDataLabels.Add(param);
                                }
                            }
                        }
                        // Draws this series and its labels, then clears the shared lists.
                        RenderArea3D(g, chart, aSeries, firstChartPoint, linesOfAllSeries, listChartPoints);
                        listChartPoints.Clear();
                        linesOfAllSeries.Clear();
                        ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                        paramOfDataLabels.Clear();
                    }
                }
            }
        }

        // time scale category axis
        private static void RenderTimeArea3Ds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY,
            double categoryAxisCrossAt)
        {
            // Time-scale twin of RenderArea3Ds; it places categories by date on the primary
            // category axis.
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            // Depth and gap percentages become fractions.
            float depthPercent = (Single)chart.DepthPercent / 100;
            float gapDepth = (Single)chart.GapDepth / 100;

            ArrayList paramOfDataLabels = new ArrayList();

            // the process of time scale

            TimeUnitChart timeBaseUnit = categoryAxis.BaseUnitScale;
            int minValueNumber = (int)categoryAxis.MinValue;
            int maxValueNumber = (int)categoryAxis.MaxValue;
            int xValueNumber = 0;
            bool isBetweenValue = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            // draw the close line for area
            if (isBetweenValue)
            {
                // Axis span in base units, plus one slot when centred.
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904) + 1;
            }
            else
            {
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904);
                // A zero span becomes one unit so that the width below stays finite.
                if (xValueNumber == 0) xValueNumber = 1;
            }

            // Floor width per base unit across the walls.
            float shapeWidth = chart.WallsInternal.Width / xValueNumber;
            // Slab depth from width, depth fraction and gap fraction.
            float wallsDepth = (shapeWidth * depthPercent / (1 + gapDepth));

            ArrayList linesOfAllSeries = new ArrayList();

            //render every background for timeScale
            IList listOfSeries = series.GetSeriesByOrder();
            // Only the primary label set is read, matching the primary axes used here.
            IList timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int seriesValueNumber = timeLabels.Count;

            // Rotation picks the painting order as in RenderArea3Ds; a rotation outside 0..359
            // draws nothing.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || (chart.Rotation >= 180 && chart.Rotation < 270))
            {
                //render pointList for every point on x-axis, every index is linesOfAllSeries
                for (int j = 0; j < listOfSeries.Count; j++)
                {
                    //render series2's point
                    //Render 3D
                    int displayOrder = listOfSeries.Count - 1 - j;
                    // Same flips of series order by rotation and series-axis direction as in
                    // RenderArea3Ds.
                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        displayOrder = listOfSeries.Count - 1 - displayOrder;
                    }
                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        displayOrder = listOfSeries.Count - 1 - displayOrder;
                    }

                    SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[displayOrder];
                    int displayOrder2 = aSeries.Index;
                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    ChartPointRender2003 firstChartPoint = null;
                    ArrayList listChartPoints = new ArrayList();
                    //start to check down.
                    for (int i = 0; i < seriesValueNumber; i++)
                    {
                        int index = i;
                        // Between 180 and 270 labels are walked from last to first.
                        if (chart.Rotation >= 180 && chart.Rotation < 270) index = seriesValueNumber - 1 - index;

                        int date = int.Parse(timeLabels[index].ToString());
                        date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                        // Slot of the label's date counted in base units from the axis minimum;
                        // the floor position is that count times the unit width.
                        int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, (int)categoryAxis.MinValue, chart.IsDate1904);

                        float baseUnitWidth = (Single)(shapeWidth * (Single)count);
                        float valsaVo = chart.WallsInternal.X + baseUnitWidth;
                        if (isBetweenValue) valsaVo += shapeWidth / 2;
                        int realIndex = index;
                        // A reversed category axis reads the mirrored point for this slot.
                        if (categoryAxis.IsPlotOrderReversed) realIndex = seriesValueNumber - 1 - index;
                        ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                        listChartPoints.Add(currentChartPoint);
                        double rowvalue = 0f;
                        // Missing or NotPlotted points count as 0 but keep their geometry pair.
                        if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                        {
                            rowvalue = currentChartPoint.YValue;
                            firstChartPoint = currentChartPoint;
                        }

                        // Signed offset from the axis line, flipped for a reversed axis.
                        float shapeHeight = (Single)((categoryAxisCrossAt - rowvalue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            shapeHeight = -shapeHeight;
                        }
                        // Baseline pair then top pair per label, in the order RenderArea3D reads.
                        PointF[] points1 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                        linesOfAllSeries.Add(points1);
                        PointF[] points2 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                        linesOfAllSeries.Add(points2);

                        if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                        {
                            if (!aSeries.IsOnlyShowSeriesName)
                            {
                                PointF point = new PointF(0, 0);
                                // Label anchor on the back corner for rotations from 90 to 270,
                                // else the front corner.
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = (points1[1].X + points2[1].X) / 2;
                                    point.Y = (points1[1].Y + points2[1].Y) / 2;
                                }
                                else
                                {
                                    point.X = (points1[0].X + points2[0].X) / 2;
                                    point.Y = (points1[0].Y + points2[0].Y) / 2;
                                }

                                object[] param = new object[3] { displayOrder2, realIndex, point };
                                paramOfDataLabels.Add(param);
                            }
                            else if (realIndex == 0)
                            {
                                // Series-name-only label at the walls' centre for category 0.
                                float valsaVo2 = chart.WallsInternal.Width / 2;
                                valsaVo2 = chart.WallsInternal.X + valsaVo2;
                                double rowvalue2 = 0f;

                                ChartPointRender2003 currentChartPoint2;
                                // Middle value over the labels: mean of the two central points
                                // when even, the central point when odd.
                                if (seriesValueNumber % 2 == 0)
                                {
                                    currentChartPoint2 = points.getInternalChartPoint(seriesValueNumber / 2);
                                    ChartPointRender2003 currentChartPoint3 = points.getInternalChartPoint(seriesValueNumber / 2 - 1);
                                    rowvalue2 = (currentChartPoint2.YValue + currentChartPoint3.YValue) / 2;
                                }
                                else
                                {
                                    currentChartPoint2 = points.getInternalChartPoint(seriesValueNumber / 2);
                                    rowvalue2 = currentChartPoint2.YValue;
                                }

                                float shapeHeight2 = (Single)(categoryAxisCrossAt - rowvalue2) / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                                if (valueAxis.IsPlotOrderReversed)
                                {
                                    shapeHeight2 = -shapeHeight2;
                                }

                                PointF[] points2d = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                PointF[] points2u = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight2, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                PointF point = new PointF(0, 0);
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = (points2d[1].X + points2u[1].X) / 2;
                                    point.Y = (points2d[1].Y + points2u[1].Y) / 2;
                                }
                                else
                                {
                                    point.X = (points2d[0].X + points2u[0].X) / 2;
                                    point.Y = (points2d[0].Y + points2u[0].Y) / 2;
                                }

                                object[] param = new object[3] { displayOrder2, realIndex, point };
                                paramOfDataLabels.Add(param);
                            }
                        }
                    }
                    // Draws this series, clears the shared lists, then draws its labels.
                    RenderArea3D(g, chart, aSeries, firstChartPoint, linesOfAllSeries, listChartPoints);
                    listChartPoints.Clear();
                    linesOfAllSeries.Clear();
                    ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                    paramOfDataLabels.Clear();
                }
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) || (chart.Rotation >= 270 && chart.Rotation < 360))
            {
                //render pointList for every point on x-axis, every index is linesOfAllSeries
                for (int j = 0; j < listOfSeries.Count; j++)
                {
                    //render series2's point
                    //Render 3D
                    int displayOrder = j;
                    // Front-to-back order for rotations 90..179 and 270..359, flipped by rotation
                    // and series-axis direction.
                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        displayOrder = listOfSeries.Count - 1 - displayOrder;
                    }
                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        displayOrder = listOfSeries.Count - 1 - displayOrder;
                    }

                    SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[displayOrder];
                    int displayOrder2 = aSeries.Index;
                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    ChartPointRender2003 firstChartPoint = null;
                    ArrayList listChartPoints = new ArrayList();
                    //start to check down.
                    for (int i = 0; i < seriesValueNumber; i++)
                    {
                        int index = i;
                        // Between 270 and 360 labels are walked from last to first.
                        if (chart.Rotation >= 270 && chart.Rotation < 360) index = seriesValueNumber - 1 - index;

                        int date = int.Parse(timeLabels[index].ToString());
                        date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                        // Base-unit count from the axis minimum gives the slot.
                        int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, (int)categoryAxis.MinValue, chart.IsDate1904);

                        float valsaVo = chart.WallsInternal.X + (Single)(shapeWidth * (Single)count);
                        if (isBetweenValue) valsaVo += shapeWidth / 2;
                        int realIndex = index;
                        if (categoryAxis.IsPlotOrderReversed) realIndex = seriesValueNumber - 1 - index;
                        // Mirrored point for a reversed category axis.
                        ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                        listChartPoints.Add(currentChartPoint);

                        double rowvalue = 0f;
                        if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                        {
                            rowvalue = currentChartPoint.YValue;
                            firstChartPoint = currentChartPoint;
                        }
                        // Signed offset from the axis line, flipped for a reversed value axis.
                        float shapeHeight = (Single)((categoryAxisCrossAt - rowvalue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            shapeHeight = -shapeHeight;
                        }
                        // Baseline then top pair, kept in order for RenderArea3D.
                        PointF[] points1 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                        linesOfAllSeries.Add(points1);
                        PointF[] points2 = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                        linesOfAllSeries.Add(points2);

                        if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                        {
                            if (!aSeries.IsOnlyShowSeriesName)
                            {
                                PointF point = new PointF(0, 0);
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = (points1[1].X + points2[1].X) / 2;
                                    point.Y = (points1[1].Y + points2[1].Y) / 2;
                                }
                                else
                                {
                                    point.X = (points1[0].X + points2[0].X) / 2;
                                    point.Y = (points1[0].Y + points2[0].Y) / 2;
                                }

                                object[] param = new object[3] { displayOrder2, realIndex, point };
                                paramOfDataLabels.Add(param);
                            }
                            else if (realIndex == 0)
                            {
                                // Series-name-only label at the walls' centre.
                                float valsaVo2 = chart.WallsInternal.Width / 2;
                                valsaVo2 = chart.WallsInternal.X + valsaVo2;
                                double rowvalue2 = 0f;

                                ChartPointRender2003 currentChartPoint2;
                                // Middle value by even or odd label count.
                                if (seriesValueNumber % 2 == 0)
                                {
                                    currentChartPoint2 = points.getInternalChartPoint(seriesValueNumber / 2);
                                    ChartPointRender2003 currentChartPoint3 = points.getInternalChartPoint(seriesValueNumber / 2 - 1);
                                    rowvalue2 = (currentChartPoint2.YValue + currentChartPoint3.YValue) / 2;
                                }
                                else
                                {
                                    currentChartPoint2 = points.getInternalChartPoint(seriesValueNumber / 2);
                                    rowvalue2 = currentChartPoint2.YValue;
                                }

                                float shapeHeight2 = (Single)(categoryAxisCrossAt - rowvalue2) / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                                if (valueAxis.IsPlotOrderReversed)
                                {
                                    shapeHeight2 = -shapeHeight2;
                                }

                                PointF[] points2d = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, 0, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                PointF[] points2u = ColumnHelperChart2003.GetLine3DPoints(g, chart, categoryAxisY, shapeHeight2, valsaVo2, wallsDepth, displayOrder2 + 1, listOfSeries.Count);

                                PointF point = new PointF(0, 0);
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = (points2d[1].X + points2u[1].X) / 2;
                                    point.Y = (points2d[1].Y + points2u[1].Y) / 2;
                                }
                                else
                                {
                                    point.X = (points2d[0].X + points2u[0].X) / 2;
                                    point.Y = (points2d[0].Y + points2u[0].Y) / 2;
                                }

                                object[] param = new object[3] { displayOrder2, realIndex, point };
                                paramOfDataLabels.Add(param);
                            }
                        }
                    }
                    // Draws the series, clears the lists, then draws its labels.
                    RenderArea3D(g, chart, aSeries, firstChartPoint, linesOfAllSeries, listChartPoints);
                    listChartPoints.Clear();
                    linesOfAllSeries.Clear();
                    ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                    paramOfDataLabels.Clear();
                }
            }
        }

        //Areas3Ds stackeds And 100s
        internal static void RenderArea3DStacksAndPercents(AbstractGraphics g, ChartRender2003 chart,
            float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount, bool isPercent)
        {
            // Stacking needs at least two categories.
            if (maxPointsCount < 2) return;

            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
            // Time-scale axes go to RenderTimeArea3DStacksAndPercents.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeArea3DStacksAndPercents(g, chart, categoryAxisY, categoryAxisCrossAt, isPercent);
            }
            else
            {
                // Depth and gap percentages become fractions.
                float depthPercent = (Single)chart.DepthPercent / 100;
                float gapDepth = (Single)chart.GapDepth / 100;
                float sumOfWidth = (Single)chart.GapWidth / 100;

                float categroyCrossValueY = 0f;

                // Pixel row of the zero value on the walls, from the walls' Y minus its height
                // plus max / range of the height. Example: walls Y 400, height 300, range -50..100
                // gives 100 + 200 = 300. When reversed it is Y minus that share: 400 - 200 = 200.
                if (!valueAxis.IsPlotOrderReversed)
                {
                    categroyCrossValueY = (Single)(chart.WallsInternal.Y - chart.WallsInternal.Height) + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                }
                else
                {
                    categroyCrossValueY = (Single)chart.WallsInternal.Y - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;

                }
                ArrayList paramOfDataLabels = new ArrayList();

                int xValueNumber = 0;
                // Centred mode follows the category axis setting or a shown data table.
                bool isBetweenValue = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
                // I must render whole area
                if (isBetweenValue)
                {
                    // draw the close line for area
                    xValueNumber = maxPointsCount;
                }
                else
                {
                    // Edge mode uses N-1 gaps, with at least one.
                    xValueNumber = maxPointsCount - 1;
                    if (xValueNumber == 0) xValueNumber = 1; // maxValues=1
                }

                // Floor width per category.
                float shapeWidth = (Single)chart.WallsInternal.Width / xValueNumber;
                // Slab depth from width, depth fraction and gap fraction.
                float wallsDepth = (shapeWidth * depthPercent / (1 + gapDepth));

                // calculatedPoints gets one list of projected pairs per layer: entry 0 is the
                // zero-line baseline, and entry n + 1 is the top line of series n;
                // RenderStackArea3D relies on this layout.
                ArrayList calculatedPoints = new ArrayList();
                ArrayList calculatedPointsFirst = new ArrayList();

                //get first calculatedcategory
                for (int j = 0; j < maxPointsCount; j++)
                {
                    // Baseline pair for each category, at the zero line.
                    float valsaVo = chart.WallsInternal.X + shapeWidth * j;
                    if (isBetweenValue) valsaVo += shapeWidth / 2;
                    PointF[] points1 = GetCategoryStatckPoints(chart, valsaVo, wallsDepth, categroyCrossValueY, g);
                    calculatedPointsFirst.Add(points1);
                }
                calculatedPoints.Add(calculatedPointsFirst);


                IList listOfSeries = series.GetSeriesByOrder();
                // firstChartPoints[j] keeps the latest non-null point of series j, and
                // listsOfChartPoints[j] its per-category points, for RenderStackArea3D.
                ChartPointRender2003[] firstChartPoints = new ChartPointRender2003[listOfSeries.Count];
                ArrayList[] listsOfChartPoints = new ArrayList[listOfSeries.Count];
                // prePoints is the line beneath the current series: the baseline for the first
                // series, then each series' own top line.
                ArrayList prePoints = null;
                for (int j = 0; j < listOfSeries.Count; j++)
                {
                    //render series2's point
                    //Render 3D
                    SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[j];
                    int displayOrder = aSeries.Index;
                    int seriesIndex = j;
                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    ArrayList calculatedPointsOfSeries = new ArrayList();
                    if (j == 0)
                    {
                        // The first series stacks on the zero-line baseline.
                        prePoints = calculatedPointsFirst;
                    }
                    ArrayList listChartPoints = new ArrayList();

                    for (int i = 0; i < maxPointsCount; i++)
                    {
                        int index = i;
                        float valsaVo = shapeWidth * index;
                        valsaVo = chart.WallsInternal.X + valsaVo;
                        if (isBetweenValue) valsaVo += shapeWidth / 2;
                        int realIndex = index;
                        // A reversed category axis reads the mirrored point for the same slot.
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            realIndex = maxPointsCount - 1 - index;
                        }
                        ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                        listChartPoints.Add(currentChartPoint);
                        double rowvalue = 0f;
                        double absYSum = 0;
                        double yValuesSum = 0;

                        // Stacking here uses sizes: the running total adds this value's size to
                        // the sizes of the series before it, so negative values also stack upward.
                        // Example: values 10, -20, 30 give a running total of 60 for the third
                        // series.
                        if (currentChartPoint != null)
                        {
                            firstChartPoints[j] = currentChartPoint;
                            rowvalue = Math.Abs(currentChartPoint.YValue);
                            yValuesSum = rowvalue;
                            for (int k = 0; k < seriesIndex; k++)
                            {
                                ChartPointRender2003 pointCur = ((SeriesRender2003)listOfSeries[k]).PointsInternal.getInternalChartPoint(realIndex);

                                if (pointCur != null)
                                {
                                    double curYValue = Math.Abs(pointCur.YValue);
                                    yValuesSum += curYValue;
                                }
                            }

                        }
                        // Grand total of sizes over all series at this category, the base for the
                        // percent form.
                        for (int k = 0; k < listOfSeries.Count; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)listOfSeries[k]).PointsInternal.getInternalChartPoint(realIndex);

                            if (pointCur != null)
                            {
                                double curYValue = pointCur.YValue;
                                absYSum += Math.Abs(curYValue);
                            }
                        }
                        float shapeHeight;
                        // Plain stacking: running total over the axis range, times walls height.
                        // Example: total 60, range 0..100, height 200 gives 120 pixels.
                        if (!isPercent)
                        {
                            shapeHeight = (Single)yValuesSum / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                        }
                        else
                        {
                            // In percent mode a zero grand total gives no share, so the series
                            // reuses the pair beneath it and adds no label for this category.
                            if (absYSum == 0)
                            {
                                calculatedPointsOfSeries.Add(prePoints[i]);
                                continue;
                            }
                            // Percent form: share of the grand total, scaled as a value. Example:
                            // running total 60 of grand total 60 gives 100 percent, so 200 pixels
                            // on axis 0..100 with height 200.
                            shapeHeight = (Single)yValuesSum * 100 / (Single)absYSum / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
                        }
                        // A reversed value axis turns the offset the other way.
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            shapeHeight = -shapeHeight;
                        }


                        //here points2 is current calculate point.
                        PointF[] points2 = GetCategoryStatckPoints(chart, valsaVo, wallsDepth, categroyCrossValueY - shapeHeight, g);

                        // The new pair sits at the zero line minus the height, and becomes part of
                        // this series' top line.
                        calculatedPointsOfSeries.Add(points2);

                        if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                        {
                            // Label anchor: this point's x, halfway in y between this pair and the
                            // pair beneath it; the back corner is used for rotations from 90 to
                            // 270. The count check guards against a shorter list beneath.
                            if (!aSeries.IsOnlyShowSeriesName && prePoints.Count > i)
                            {

                                PointF point = new PointF(0, 0);
                                PointF[] prePoint = (PointF[])prePoints[i];
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = points2[1].X;
                                    point.Y = (prePoint[1].Y + points2[1].Y) / 2;
                                }
                                else
                                {
                                    point.X = points2[0].X;
                                    point.Y = (prePoint[0].Y + points2[0].Y) / 2;
                                }
                                object[] param = new object[3] { displayOrder, realIndex, point };
                                paramOfDataLabels.Add(param);
                            }

                            // In series-name-only mode one label is built once the last category
                            // is reached, provided that last point is plotted.
                            if (i == maxPointsCount - 1)
                            {
                                // The series-name label averages four corners around the middle:
                                // this line and the line beneath at two central indices. An even
                                // count N uses N/2 - 1 and N/2; an odd count uses N/2 - 1 and N/2
                                // + 1, so 5 categories use indices 1 and 3 around the middle one,
                                // 2.
                                PointF[] points1 = (PointF[])calculatedPointsOfSeries[maxPointsCount / 2 - 1];
                                PointF[] points3 = (PointF[])calculatedPointsOfSeries[maxPointsCount / 2];

                                PointF[] prePoints1 = (PointF[])prePoints[maxPointsCount / 2 - 1];
                                PointF[] prePoints2 = (PointF[])prePoints[maxPointsCount / 2];
                                if (maxPointsCount % 2 != 0)
                                {
                                    points3 = (PointF[])calculatedPointsOfSeries[maxPointsCount / 2 + 1];
                                    prePoints2 = (PointF[])prePoints[maxPointsCount / 2 + 1];
                                }

                                PointF point = new PointF(0, 0);
                                if (chart.Rotation >= 90 && chart.Rotation < 270)
                                {
                                    point.X = (points1[1].X + prePoints1[1].X + points3[1].X + prePoints2[1].X) / 4;
                                    point.Y = (points1[1].Y + prePoints1[1].Y + points3[1].Y + prePoints2[1].Y) / 4;
                                }
                                else
                                {
                                    point.X = (points1[0].X + prePoints1[0].X + points3[0].X + prePoints2[0].X) / 4;
                                    point.Y = (points1[0].Y + prePoints1[0].Y + points3[0].Y + prePoints2[0].Y) / 4;
                                }
                                object[] param = new object[3] { displayOrder, 0, point };
                                paramOfDataLabels.Add(param);
                            }
                        }
                    }
                    // Stores this series' line in calculatedPoints and makes it the base for the
                    // next series.
                    calculatedPoints.Add(calculatedPointsOfSeries);
                    listsOfChartPoints[j] = listChartPoints;
                    prePoints = calculatedPointsOfSeries;
                }
                // Draws every layer at once, then draws all labels after the whole stack.
                RenderStackArea3D(g, chart, listOfSeries, firstChartPoints, calculatedPoints, listsOfChartPoints);
                ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
            }
        }

        //time category axis
        private static void RenderTimeArea3DStacksAndPercents(AbstractGraphics g, ChartRender2003 chart,
            float categoryAxisY, double categoryAxisCrossAt, bool isPercent)
        {
            // Time-scale twin of RenderArea3DStacksAndPercents, placing categories by date on the
            // primary axis.
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;

            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            // Depth and gap percentages become fractions.
            float depthPercent = (Single)chart.DepthPercent / 100;
            float gapDepth = (Single)chart.GapDepth / 100;
            float sumOfWidth = (Single)chart.GapWidth / 100;

            float categroyCrossValueY = 0f;

            // Pixel row of the zero value on the walls, by the same formula as the non-time path:
            // walls Y 400, height 300, range -50..100 gives 300.
            if (!valueAxis.IsPlotOrderReversed)
            {
                categroyCrossValueY = (Single)(chart.WallsInternal.Y - chart.WallsInternal.Height) + (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;
            }
            else
            {
                categroyCrossValueY = (Single)chart.WallsInternal.Y - (Single)valueAxis.MaxValue / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;

            }
            ArrayList paramOfDataLabels = new ArrayList();

            // the process of time scale

            TimeUnitChart timeBaseUnit = categoryAxis.BaseUnitScale;
            int minValueNumber = (int)categoryAxis.MinValue;
            int maxValueNumber = (int)categoryAxis.MaxValue;
            int xValueNumber = 0;
            // I must render whole area
            bool isBetweenValue = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            // Axis span in base units, plus one slot when centred.
            if (isBetweenValue)
            {
                // draw the close line for area
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904) + 1;
            }
            else
            {
                xValueNumber = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, maxValueNumber, minValueNumber, chart.IsDate1904);
                // A zero span becomes one unit so the width stays finite.
                if (xValueNumber == 0) xValueNumber = 1;
            }

            // Floor width per base unit.
            float shapeWidth = (Single)chart.WallsInternal.Width / xValueNumber;
            float wallsDepth = (shapeWidth * depthPercent / (1 + gapDepth));

            // Same layout as the non-time path: baseline list first, then one top line per series.
            ArrayList calculatedPoints = new ArrayList();
            ArrayList calculatedPointsFirst = new ArrayList();

            //get first calculatedcategory
            IList timeLabels = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int seriesValueNumber = timeLabels.Count;
            // Baseline pair at the zero line for each time label, placed by its base-unit count
            // from the axis minimum.
            for (int j = 0; j < seriesValueNumber; j++)
            {
                int date1 = int.Parse(timeLabels[j].ToString());
                date1 = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date1, chart.IsDate1904);
                int count1 = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date1, (int)categoryAxis.MinValue, chart.IsDate1904);

                float baseUnitWidth1 = (Single)(shapeWidth * (Single)count1);
                float valsaVo = chart.WallsInternal.X + baseUnitWidth1;
                if (isBetweenValue) valsaVo += shapeWidth / 2;
                PointF[] points1 = GetCategoryStatckPoints(chart, valsaVo, wallsDepth, categroyCrossValueY, g);
                calculatedPointsFirst.Add(points1);
            }
            calculatedPoints.Add(calculatedPointsFirst);


            IList listOfSeries = series.GetSeriesByOrder();
            // Latest non-null point and per-slot points kept per series for RenderStackArea3D.
            ChartPointRender2003[] firstChartPoints = new ChartPointRender2003[listOfSeries.Count];
            ArrayList[] listsOfChartPoints = new ArrayList[listOfSeries.Count];
            ArrayList prePoints = null;
            for (int j = 0; j < listOfSeries.Count; j++)
            {
                //render series2's point
                //Render 3D
                SeriesRender2003 aSeries = (SeriesRender2003)listOfSeries[j];
                int displayOrder = aSeries.Index;
                int seriesIndex = j;
                ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                ArrayList calculatedPointsOfSeries = new ArrayList();
                // The first series stacks on the baseline.
                if (j == 0)
                {
                    prePoints = calculatedPointsFirst;
                }
                ArrayList listChartPoints = new ArrayList();

                //start to check down.
                for (int i = 0; i < seriesValueNumber; i++)
                {
                    int index = i;
                    // Slot of this label's date, counted in base units from the axis minimum.
                    int date = int.Parse(timeLabels[index].ToString());
                    date = AxisHelperChart2003.FormatDateTime(timeBaseUnit, date, chart.IsDate1904);
                    int count = AxisHelperChart2003.GetCountOfbaseUnit(timeBaseUnit, date, (int)categoryAxis.MinValue, chart.IsDate1904);

                    float baseUnitWidth = (Single)(shapeWidth * (Single)count);
                    float valsaVo = chart.WallsInternal.X + baseUnitWidth;
                    if (isBetweenValue) valsaVo += shapeWidth / 2;
                    int realIndex = index;
                    // A reversed category axis reads the mirrored point.
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        realIndex = seriesValueNumber - 1 - index;
                    }
                    ChartPointRender2003 currentChartPoint = points.getInternalChartPoint(realIndex);
                    listChartPoints.Add(currentChartPoint);
                    double rowvalue = 0f;
                    double absYSum = 0f;
                    double yValuesSum = 0f;


                    // Running total of sizes with the series before this one, so negative values
                    // also stack upward.
                    if (currentChartPoint != null)
                    {
                        firstChartPoints[j] = currentChartPoint;
                        rowvalue = Math.Abs(currentChartPoint.YValue);
                        yValuesSum = rowvalue;
                        for (int k = 0; k < seriesIndex; k++)
                        {
                            ChartPointRender2003 pointCur = ((SeriesRender2003)listOfSeries[k]).PointsInternal.getInternalChartPoint(realIndex);

                            if (pointCur != null)
                            {
                                double curYValue = Math.Abs(pointCur.YValue);
                                yValuesSum += curYValue;
                            }
                        }
                    }
                    for (int k = 0; k < listOfSeries.Count; k++)
                    {
                        ChartPointRender2003 pointCur = ((SeriesRender2003)listOfSeries[k]).PointsInternal.getInternalChartPoint(realIndex);

                        // Unlike the non-time path, the grand total here skips NotPlotted points
                        // as well as missing ones.
                        if (pointCur != null && !pointCur.NotPlotted)
                        {
                            double curYValue = pointCur.YValue;
                            absYSum += Math.Abs(curYValue);
                        }
                    }


                    float shapeHeight = (Single)((categoryAxisCrossAt - rowvalue) / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    float shapeHeight2;
                    // Plain stacking height: running total over the axis range, times walls
                    // height.
                    if (!isPercent)
                    {
                        shapeHeight2 = (Single)(yValuesSum / (valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height);
                    }
                    else
                    {
                        // A zero grand total reuses the pair beneath and adds no label at this
                        // slot.
                        if (absYSum == 0)
                        {
                            calculatedPointsOfSeries.Add(prePoints[i]);
                            continue;
                        }
                        // Percent share of the grand total, scaled as a value.
                        shapeHeight2 = (Single)yValuesSum * 100 / (Single)absYSum / (Single)(valueAxis.MaxValue - valueAxis.MinValue) * chart.WallsInternal.Height;

                    }
                    // A reversed value axis turns the offset the other way.
                    if (valueAxis.IsPlotOrderReversed)
                    {
                        shapeHeight2 = -shapeHeight2;
                    }


                    //here points2 is current calculate point.
                    PointF[] points2 = GetCategoryStatckPoints(chart, valsaVo, wallsDepth, categroyCrossValueY - shapeHeight2, g);

                    // This pair joins the series' top line.
                    calculatedPointsOfSeries.Add(points2);

                    if (currentChartPoint != null && !currentChartPoint.NotPlotted)
                    {
                        // Label halfway between this pair and the pair beneath, at this point's x;
                        // the back corner is used for rotations from 90 to 270.
                        if (!aSeries.IsOnlyShowSeriesName && prePoints.Count > i)
                        {

                            PointF point = new PointF(0, 0);
                            PointF[] prePoint = (PointF[])prePoints[i];
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                point.X = points2[1].X;
                                point.Y = (prePoint[1].Y + points2[1].Y) / 2;
                            }
                            else
                            {
                                point.X = points2[0].X;
                                point.Y = (prePoint[0].Y + points2[0].Y) / 2;
                            }
                            object[] param = new object[3] { displayOrder, realIndex, point };
                            paramOfDataLabels.Add(param);
                        }

                        // The series-name label is built at the last label, averaging four corners
                        // around the middle index as in the non-time path.
                        if (i == seriesValueNumber - 1)
                        {
                            PointF[] points1 = (PointF[])calculatedPointsOfSeries[seriesValueNumber / 2 - 1];
                            PointF[] points3 = (PointF[])calculatedPointsOfSeries[seriesValueNumber / 2];

                            PointF[] prePoints1 = (PointF[])prePoints[seriesValueNumber / 2 - 1];
                            PointF[] prePoints2 = (PointF[])prePoints[seriesValueNumber / 2];
                            if (seriesValueNumber % 2 != 0)
                            {
                                points3 = (PointF[])calculatedPointsOfSeries[seriesValueNumber / 2 + 1];
                                prePoints2 = (PointF[])prePoints[seriesValueNumber / 2 + 1];
                            }

                            PointF point = new PointF(0, 0);
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                point.X = (points1[1].X + prePoints1[1].X + points3[1].X + prePoints2[1].X) / 4;
                                point.Y = (points1[1].Y + prePoints1[1].Y + points3[1].Y + prePoints2[1].Y) / 4;
                            }
                            else
                            {
                                point.X = (points1[0].X + prePoints1[0].X + points3[0].X + prePoints2[0].X) / 4;
                                point.Y = (points1[0].Y + prePoints1[0].Y + points3[0].Y + prePoints2[0].Y) / 4;
                            }
                            object[] param = new object[3] { displayOrder, 0, point };
                            paramOfDataLabels.Add(param);
                        }
                    }
                }
                // This series' line becomes the base for the next one.
                prePoints = calculatedPointsOfSeries;
                listsOfChartPoints[j] = listChartPoints;
                calculatedPoints.Add(calculatedPointsOfSeries);
            }
            // Draws every layer, then all labels.
            RenderStackArea3D(g, chart, listOfSeries, firstChartPoints, calculatedPoints, listsOfChartPoints);
            ColumnHelperChart2003.RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
        }

        //test Render Area3D
        private static void RenderArea3D(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 series,
            ChartPointRender2003 chartPoint, IList listLinePoints, ArrayList listChartPoints)
        {
            // Stores each non-null chart point's 3D geometry: the top pair (odd entry) and
            // baseline pair (even entry) for its category are appended to TopPoints and
            // OnCategoryAxisPoints.
            for (int i = 0; i < listChartPoints.Count; i++)
            {
                ChartPointRender2003 point = (ChartPointRender2003)listChartPoints[i];
                if (point != null)
                {
                    PointF[] topPoints = (PointF[])listLinePoints[i * 2 + 1];
                    PointF[] onCategoryAxisPoints = (PointF[])listLinePoints[i * 2];
                    for (int j = 0; j < topPoints.Length; j++)
                    {
                        point.TopPoints.Add(topPoints[j]);
                        point.OnCategoryAxisPoints.Add(onCategoryAxisPoints[j]);
                    }
                }
            }

            // Fewer than four entries means fewer than two categories, and without a plotted point
            // there is no fill or border style, so drawing stops after the geometry is stored.
            if (listLinePoints.Count < 4 || chartPoint == null) return;

            // Two entries per category, so the number of categories is half the list length.
            int dataPointNumber = listLinePoints.Count / 2;

            PointF[] point2ds = new PointF[dataPointNumber];
            PointF[] point3ds = new PointF[dataPointNumber];
            PointF[] point2us = new PointF[dataPointNumber];
            PointF[] point3us = new PointF[dataPointNumber];

            UtilDrawing.InitPointFArray(point2ds);
            UtilDrawing.InitPointFArray(point3ds);
            UtilDrawing.InitPointFArray(point2us);
            UtilDrawing.InitPointFArray(point3us);

            // Splits the pairs into four lines: baseline front corner, baseline back corner, top
            // front corner and top back corner.
            for (int i = 0; i < listLinePoints.Count; i += 2)
            {
                PointF[] arrayTemp1 = (PointF[])listLinePoints[i];
                PointF[] arrayTemp2 = (PointF[])listLinePoints[i + 1];
                point2ds[i / 2] = arrayTemp1[0];
                point3ds[i / 2] = arrayTemp1[1];
                point2us[i / 2] = arrayTemp2[0];
                point3us[i / 2] = arrayTemp2[1];
            }

            // Each neighbouring pair of categories becomes a slab of eight points: 0 to 3 on the
            // baseline and 4 to 7 on the top line, each group going front, front, back, back.
            for (int i = 1; i < dataPointNumber; i++)
            {
                PointF[] arrayTemp = new PointF[8];
                UtilDrawing.InitPointFArray(arrayTemp);


                PointF crossPoint, crossPoint2;
                // When the value line crosses the baseline inside this segment, the segment is
                // split at the crossing so each part lies wholly on one side of the baseline. The
                // back-corner crossing is only tested when the front corners cross.
                bool isCross = GetTwoPointCross(point2ds[i - 1], point2ds[i], point2us[i - 1], point2us[i], out crossPoint);
                if (isCross)
                {
                    bool isCross2 = GetTwoPointCross(point3ds[i - 1], point3ds[i], point3us[i - 1], point3us[i], out crossPoint2);
                    if (isCross2)
                    {
                        arrayTemp[0] = point2ds[i - 1];
                        arrayTemp[1] = crossPoint;
                        arrayTemp[2] = crossPoint2;
                        arrayTemp[3] = point3ds[i - 1];
                        arrayTemp[4] = point2us[i - 1];
                        arrayTemp[5] = crossPoint;
                        arrayTemp[6] = crossPoint2;
                        arrayTemp[7] = point3us[i - 1];
                        // The first part runs from the left category to the crossing, the second
                        // from the crossing to the right category; both meet at the crossing on
                        // baseline and top, so the face at the split has no area.
                        RenderAreaPolygon(g, chart, chartPoint, arrayTemp);

                        arrayTemp[0] = crossPoint;
                        arrayTemp[1] = point2ds[i];
                        arrayTemp[2] = point3ds[i];
                        arrayTemp[3] = crossPoint2;
                        arrayTemp[4] = crossPoint;
                        arrayTemp[5] = point2us[i];
                        arrayTemp[6] = point3us[i];
                        arrayTemp[7] = crossPoint2;
                        RenderAreaPolygon(g, chart, chartPoint, arrayTemp);

                    }
                }
                else
                {
                    // Without a crossing, the slab spans the whole segment.
                    arrayTemp[0] = point2ds[i - 1];
                    arrayTemp[1] = point2ds[i];
                    arrayTemp[2] = point3ds[i];
                    arrayTemp[3] = point3ds[i - 1];


                    arrayTemp[4] = point2us[i - 1];
                    arrayTemp[5] = point2us[i];
                    arrayTemp[6] = point3us[i];
                    arrayTemp[7] = point3us[i - 1];
                    RenderAreaPolygon(g, chart, chartPoint, arrayTemp);
                }
            }

            // The front or back face is painted last, so it covers the slabs drawn before it.
            RenderFrontArea(g, chart, chartPoint, point2ds, point3ds, point2us, point3us);
        }

        /// <summary>
        /// Tests whether segment 1-2 and segment 3-4 cross, using slope-intercept lines. A vertical
        /// segment or equal slopes returns false. Example: (0,0)-(10,10) with (0,10)-(10,0): k1 =
        /// 1, b1 = 0, k2 = -1, b2 = 10, so x = 5 and y = 5, and the result is true.
        /// </summary>
        private static bool GetTwoPointCross(PointF point1, PointF point2, PointF point3, PointF point4, out PointF crossPoint)
        {
            crossPoint = new PointF(0, 0);
            // Equal end x values would divide by zero in the slope, so such segments never count
            // as crossing.
            if (point1.X != point2.X && point3.X != point4.X)
            {
                float k1 = (point1.Y - point2.Y) / (point1.X - point2.X);
                float b1 = point1.Y - k1 * point1.X;
                float k2 = (point3.Y - point4.Y) / (point3.X - point4.X);
                float b2 = point3.Y - k2 * point3.X;
                if (k1 == k2) return false; //chonghe
                // The crossing x solves k1 x + b1 = k2 x + b2; y comes from the first line.
                crossPoint.X = ((b2 - b1) / (k1 - k2));
                crossPoint.Y = k1 * crossPoint.X + b1;
                // The crossing x must lie strictly inside both segments, with both running left to
                // right or both right to left; a touch at an end point returns false.
                if (point1.X < crossPoint.X && point2.X > crossPoint.X && point3.X < crossPoint.X && point4.X > crossPoint.X
                    || point1.X > crossPoint.X && point2.X < crossPoint.X && point3.X > crossPoint.X && point4.X < crossPoint.X)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Paints one slab of eight points with the chart point's fill and border: the baseline and
        /// top faces in an order set by elevation and which face is lower on screen, then the
        /// vertical face at the slab's right end.
        /// </summary>
        private static void RenderAreaPolygon(AbstractGraphics g, ChartRender2003 chart,
            ChartPointRender2003 chartPoint, PointF[] points)
        {
            AreaRender2003 area = chartPoint.AreaInternal;
            using (GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
            {
                // Screen y grows downward, so isBelow is true when the baseline face's four y
                // values add up to more than the top face's, that is, the baseline face sits lower
                // on screen.
                bool isBelow = (points[0].Y + points[1].Y + points[2].Y + points[3].Y >
                   points[4].Y + points[5].Y + points[6].Y + points[7].Y) ? true : false;

                // With positive elevation, the lower face on screen is painted first and the other
                // over it; zero or negative elevation reverses that, so the face painted last is
                // the one that should show.
                if (chart.Elevation > 0)
                {
                    if (isBelow)
                    {
                        GraphicsPath graph = new GraphicsPath();
                        graph.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });
                        // Both flat faces use the area brush with a factor of 2/3 passed to
                        // GetAreaBrush, while front faces use no factor.
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                        graph.Dispose();

                        GraphicsPath graph2 = new GraphicsPath();
                        graph2.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph2), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph2);
                        }
                        g.DrawPath(pen, graph2);
                        graph2.Dispose();
                    }
                    else
                    {
                        GraphicsPath graph = new GraphicsPath();
                        graph.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                        graph.Dispose();
                        GraphicsPath graph2 = new GraphicsPath();
                        graph2.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph2), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph2);
                        }
                        g.DrawPath(pen, graph2);
                        graph2.Dispose();
                    }
                }
                else
                {
                    if (!isBelow)
                    {
                        GraphicsPath graph = new GraphicsPath();
                        graph.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                        graph.Dispose();

                        GraphicsPath graph2 = new GraphicsPath();
                        graph2.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph2), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph2);
                        }
                        g.DrawPath(pen, graph2);
                        graph2.Dispose();
                    }
                    else
                    {
                        GraphicsPath graph = new GraphicsPath();
                        graph.AddPolygon(new PointF[] { points[4], points[5], points[6], points[7] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                        graph.Dispose();
                        GraphicsPath graph2 = new GraphicsPath();
                        graph2.AddPolygon(new PointF[] { points[0], points[1], points[2], points[3] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph2), (Single)2 / (Single)3))
                        {
                            g.FillPath(brush, graph2);
                        }
                        g.DrawPath(pen, graph2);
                        graph2.Dispose();
                    }
                }
                // Every rotation branch paints the same end face (points 1, 2, 6, 5) with factor
                // 0.5, so only a rotation above 360 leaves it out.
                if (chart.Rotation <= 90 || chart.Rotation == 360)
                {
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), 0.5f))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);
                    graph.Dispose();
                }
                else if (chart.Rotation > 90 && chart.Rotation <= 180)
                {
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), 0.5f))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);
                    graph.Dispose();
                }
                else if (chart.Rotation > 180 && chart.Rotation <= 270)
                {
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), 0.5f))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);
                    graph.Dispose();
                }
                else if (chart.Rotation > 270 && chart.Rotation < 360)
                {
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(new PointF[] { points[1], points[2], points[6], points[5] });
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), 0.5f))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);
                    graph.Dispose();
                }
            }
        }

        /// <summary>
        /// Paints the single front or back face of a series: the baseline line and the top line
        /// joined into one polygon, filled with the chart point's area brush at full strength and
        /// outlined with its border.
        /// </summary>
        private static void RenderFrontArea(AbstractGraphics g, ChartRender2003 chart, ChartPointRender2003 chartPoint,
            PointF[] points1, PointF[] points2, PointF[] points3, PointF[] points4)
        {
            AreaRender2003 area = chartPoint.AreaInternal;

            using (GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
            {
                // Rotations up to 90, exactly 360, or between 270 and 360 show the front-corner
                // lines; rotations from just above 90 up to 270 show the back-corner lines.
                if (!(chart.Rotation > 90 && chart.Rotation != 360) || (chart.Rotation > 270 && chart.Rotation < 360))
                {
                    // Polygon: the baseline forward, then the top line in reverse, as in
                    // FillArea's 2D polygons.
                    PointF[] array = new PointF[points1.Length * 2];
                    UtilDrawing.InitPointFArray(array);
                    for (int i = 0; i < points1.Length; i++)
                    {
                        array[i] = points1[i];
                        array[array.Length - 1 - i] = points3[i];
                    }
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(array);
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph)))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);

                }
                else if ((chart.Rotation > 90 && chart.Rotation <= 180) || (chart.Rotation > 180 && chart.Rotation <= 270))
                {
                    // Back-corner lines in the same forward-then-reverse order.
                    PointF[] array = new PointF[points2.Length * 2];
                    UtilDrawing.InitPointFArray(array);
                    for (int i = 0; i < points2.Length; i++)
                    {
                        array[i] = points2[i];
                        array[array.Length - 1 - i] = points4[i];
                    }
                    GraphicsPath graph = new GraphicsPath();
                    graph.AddPolygon(array);
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph)))
                    {
                        g.FillPath(brush, graph);
                    }
                    g.DrawPath(pen, graph);
                }
            }
        }
        /// <summary>
        /// Returns the pair of projected points at horizontal position valsaVo and height y; index 0
        /// and index 1 are the two ends across the depth. GetOneColumn3DPoint gives corners of a
        /// column centred on the walls, so the width is chosen to put a column edge on valsaVo.
        /// </summary>
        private static PointF[] GetCategoryStatckPoints(ChartRender2003 chart, float valsaVo, float wallsDepth, float y, AbstractGraphics g)
        {
            PointF[] points = new PointF[2];
            UtilDrawing.InitPointFArray(points);
            float wallCenterX = chart.WallsInternal.xCenter;
            float width;
            // A column of width 2 * (centre - valsaVo) around the centre has its left edge on
            // valsaVo. Example: centre 250 and valsaVo 100 give width 300, and corners 0 and 3 lie
            // on that edge.
            if (valsaVo <= wallCenterX)
            {
                width = (wallCenterX - valsaVo) * 2;
                points[0] = ColumnHelperChart2003.GetOneColumn3DPoint(chart, y, width, wallsDepth, 0);
                points[1] = ColumnHelperChart2003.GetOneColumn3DPoint(chart, y, width, wallsDepth, 3);
            }
            else
            {
                // Right of the centre, the column's right edge (corners 1 and 2) is used. Example:
                // centre 250 and valsaVo 400 give width 300.
                width = (valsaVo - wallCenterX) * 2;
                points[0] = ColumnHelperChart2003.GetOneColumn3DPoint(chart, y, width, wallsDepth, 1);
                points[1] = ColumnHelperChart2003.GetOneColumn3DPoint(chart, y, width, wallsDepth, 2);
            }
            return points;
        }

        /// <summary>
        /// Draws a whole 3D stack. seriesLinePoints[0] is the zero-line baseline and
        /// seriesLinePoints[n] is the top line of displaySeries[n - 1]. Geometry is stored on the
        /// chart points first. Then the top face of the last layer is painted, then the end faces
        /// between layers, then the front or back faces between layers.
        /// </summary>
        private static void RenderStackArea3D(AbstractGraphics g, ChartRender2003 chart, IList displaySeries,
            ChartPointRender2003[] chartPoints, IList seriesLinePoints, ArrayList[] seriesListChartPoints)
        {
            for (int i = 0; i < seriesListChartPoints.Length; i++)
            {
                ArrayList listChartPoints = seriesListChartPoints[i];
                IList listLinePoints = (IList)seriesLinePoints[i + 1];
                // Each chart point's foot is taken from the zero-line baseline, not from the line
                // of the series beneath it.
                IList topLine = (IList)seriesLinePoints[0];
                for (int n = 0; n < listChartPoints.Count; n++)
                {
                    ChartPointRender2003 point = (ChartPointRender2003)listChartPoints[n];
                    if (point == null) continue;
                    PointF[] topPoints = (PointF[])listLinePoints[n];
                    PointF[] onCategoryAxisPoints = (PointF[])topLine[n];
                    for (int j = 0; j < topPoints.Length; j++)
                    {
                        point.TopPoints.Add(topPoints[j]);
                        point.OnCategoryAxisPoints.Add(onCategoryAxisPoints[j]);
                    }
                }
            }
            // Without a single layer above the baseline there is nothing to paint.
            if (seriesLinePoints.Count < 2) return;
            IList firstList = (IList)seriesLinePoints[0];
            // The top face is styled by the last series, whose line is the top of the stack.
            SeriesRender2003 series = (SeriesRender2003)displaySeries[displaySeries.Count - 1];
            AreaRender2003 area = series.AreaInternal;
            if (seriesLinePoints.Count >= 2)
            {
                IList secondList = (IList)seriesLinePoints[1];
                IList lastList = (IList)seriesLinePoints[seriesLinePoints.Count - 1];
                PointF[] crossPoints;
                for (int j = 1; j < firstList.Count; j++)
                {

                    // The top face is painted only when elevation is zero or above; a view from
                    // below shows none.
                    if (chart.Elevation >= 0)
                    {
                        int index = seriesLinePoints.Count - 1;

                        using (GarmenixPen pen = LineHelperChart2003.GetLinePen(series.LineInternal))
                        {

                            // The crossing of the last layer with the baseline in this segment is
                            // worked out once; only the reversed-axis branch uses it.
                            bool isCross = IsCross(lastList, firstList, j, out crossPoints);
                            if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                            {
                                // In normal order the top face of the segment is painted when the
                                // last layer lies at or above the baseline on screen at both ends.
                                if (IsGreat(lastList, firstList, j))
                                {
                                    IList topList = (IList)seriesLinePoints[index];
                                    // Segments past the end of a shorter last layer are skipped.
                                    if (topList.Count <= j) continue;
                                    // Top face quad: the last layer's pair at the left category,
                                    // then its pair at the right category in reverse, giving
                                    // front, back, back, front.
                                    PointF[] points = new PointF[4];
                                    UtilDrawing.InitPointFArray(points);
                                    PointF[] bottomPoints = (PointF[])topList[j - 1];
                                    points[0] = bottomPoints[0];
                                    points[1] = bottomPoints[1];
                                    bottomPoints = (PointF[])topList[j];
                                    points[2] = bottomPoints[1];
                                    points[3] = bottomPoints[0];
                                    GraphicsPath path = new GraphicsPath();
                                    path.AddPolygon(points);
                                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(path), (Single)2 / (Single)3))
                                    {
                                        g.FillPath(brush, path);
                                    }
                                    g.DrawPath(pen, path);
                                }
                            }
                            else
                            {
                                // With a reversed value axis the top face is painted only where
                                // the last layer crosses the baseline, as two quads that meet at
                                // the crossing pair.
                                if (isCross)
                                {
                                    IList topList = (IList)seriesLinePoints[index];

                                    PointF[] points = new PointF[4];
                                    UtilDrawing.InitPointFArray(points);

                                    PointF[] bottomPoints = (PointF[])topList[j - 1];
                                    // At each end, the baseline pair is used when the front
                                    // crossing point lies at or below the last layer's front point
                                    // on screen, else the last layer's pair; that pair is joined
                                    // to the two crossing points.
                                    if (crossPoints[0].Y >= bottomPoints[0].Y)
                                    {
                                        PointF[] points1 = (PointF[])firstList[j - 1];
                                        points[0] = points1[0];
                                        points[1] = points1[1];
                                        points[2] = crossPoints[1];
                                        points[3] = crossPoints[0];
                                        GraphicsPath path = new GraphicsPath();
                                        path.AddPolygon(points);
                                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(path), (Single)2 / (Single)3))
                                        {
                                            g.FillPath(brush, path);
                                        }
                                        g.DrawPath(pen, path);
                                    }
                                    else
                                    {
                                        points[0] = bottomPoints[0];
                                        points[1] = bottomPoints[1];
                                        points[2] = crossPoints[1];
                                        points[3] = crossPoints[0];
                                        GraphicsPath path = new GraphicsPath();
                                        path.AddPolygon(points);
                                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(path), (Single)2 / (Single)3))
                                        {
                                            g.FillPath(brush, path);
                                        }
                                        g.DrawPath(pen, path);
                                    }

                                    bottomPoints = (PointF[])topList[j];
                                    if (crossPoints[0].Y >= bottomPoints[0].Y)
                                    {
                                        PointF[] points1 = (PointF[])firstList[j];
                                        points[0] = points1[0];
                                        points[1] = points1[1];
                                        points[2] = crossPoints[1];
                                        points[3] = crossPoints[0];

                                        GraphicsPath path = new GraphicsPath();
                                        path.AddPolygon(points);
                                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(path), (Single)2 / (Single)3))
                                        {
                                            g.FillPath(brush, path);
                                        }
                                        g.DrawPath(pen, path);
                                    }
                                    else
                                    {
                                        points[0] = bottomPoints[0];
                                        points[1] = bottomPoints[1];
                                        points[2] = crossPoints[1];
                                        points[3] = crossPoints[0];
                                        GraphicsPath path = new GraphicsPath();
                                        path.AddPolygon(points);
                                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(path), (Single)2 / (Single)3))
                                        {
                                            g.FillPath(brush, path);
                                        }
                                        g.DrawPath(pen, path);
                                    }
                                }
                            }
                        }
                    }
                }
                //fill second,third area
                for (int n = 1; n < seriesLinePoints.Count; n++)
                {
                    // End faces, one per layer, each styled by the series that owns the upper line
                    // of the band.
                    series = (SeriesRender2003)displaySeries[n - 1];
                    area = series.AreaInternal;
                    using (GarmenixPen pen = LineHelperChart2003.GetLinePen(series.LineInternal))
                    {
                        IList topList = (IList)seriesLinePoints[n - 1];

                        IList bottomList = (IList)seriesLinePoints[n];
                        PointF[] topPoints;
                        PointF[] bottomPoints;
                        // Rotations up to 180 show the end face at the last category; larger
                        // rotations show it at the first category.
                        if (chart.Rotation <= 180)
                        {
                            topPoints = (PointF[])topList[topList.Count - 1];
                            bottomPoints = (PointF[])bottomList[bottomList.Count - 1];

                        }
                        else
                        {
                            topPoints = (PointF[])topList[0];
                            bottomPoints = (PointF[])bottomList[0];
                        }
                        GraphicsPath graph = new GraphicsPath();
                        // End face quad: lower line front and back, then upper line back and
                        // front, with brush factor 0.5.
                        graph.AddPolygon(new PointF[] { topPoints[0], topPoints[1], bottomPoints[1], bottomPoints[0] });
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph), 0.5f))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                    }
                }
                // Front or back faces: for each layer, the band between the line beneath and its
                // own line, filled at full strength with the owning series' style.
                for (int x = 1; x < seriesLinePoints.Count; x++)
                {

                    series = (SeriesRender2003)displaySeries[x - 1];
                    area = series.AreaInternal;
                    using (GarmenixPen pen = LineHelperChart2003.GetLinePen(series.LineInternal))
                    {
                        IList topList = (IList)seriesLinePoints[x - 1];
                        IList bottomList = (IList)seriesLinePoints[x];
                        // The polygon holds twice the upper line's length: the lower line forward
                        // in the first half and the upper line reversed in the second.
                        int bottomNumber = bottomList.Count * 2;
                        PointF[] points = new PointF[bottomNumber];
                        UtilDrawing.InitPointFArray(points);
                        for (int j = 0; j < topList.Count; j++)
                        {
                            // Categories past the end of the upper line are left out of the
                            // polygon.
                            if (bottomList.Count <= j) continue;
                            PointF[] topPoints = (PointF[])topList[j];
                            PointF[] bottomPoints = (PointF[])bottomList[j];
                            // The corner chosen by rotation matches RenderFrontArea: the front
                            // corner up to 90, at 360, or between 270 and 360; else the back
                            // corner.
                            if (!(chart.Rotation > 90 && chart.Rotation != 360) || (chart.Rotation > 270 && chart.Rotation < 360))
                            {
                                points[j] = topPoints[0];
                                points[bottomNumber - j - 1] = bottomPoints[0];
                            }
                            else
                            {
                                points[j] = topPoints[1];
                                points[bottomNumber - j - 1] = bottomPoints[1];
                            }
                        }
                        GraphicsPath graph = new GraphicsPath();
                        graph.AddPolygon(points);
                        using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(area, PalDrawingUtil.GetGraphicsPathBounds(graph)))
                        {
                            g.FillPath(brush, graph);
                        }
                        g.DrawPath(pen, graph);
                    }
                }
            }
        }

        /// <summary>
        /// Compares two lines at a segment on their front corners. Screen y grows downward, so true
        /// means seriesLinePoint1 is at or above seriesLinePoint0 at both ends.
        /// </summary>
        private static bool IsGreat(IList seriesLinePoint1, IList seriesLinePoint0, int j)
        {
            // When the first line has no entry for this segment the answer is true, and the caller
            // then skips the segment on its own length check.
            if (seriesLinePoint1.Count <= j) return true;
            PointF point1 = ((PointF[])seriesLinePoint1[j - 1])[0];
            PointF point2 = ((PointF[])seriesLinePoint1[j])[0];
            PointF point3 = ((PointF[])seriesLinePoint0[j - 1])[0];
            PointF point4 = ((PointF[])seriesLinePoint0[j])[0];
            if (point1.Y <= point3.Y && point2.Y <= point4.Y)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Tests the segment for a crossing of the two lines on the front corners and on the back
        /// corners; crossPoints gets both crossings, front first, and the result is the
        /// front-corner test alone.
        /// </summary>
        private static bool IsCross(IList seriesLinePoint1, IList seriesLinePoint0, int j, out PointF[] crossPoints)
        {
            crossPoints = new PointF[2];
            // A first line too short for this segment counts as no crossing, with crossPoints left
            // at its defaults.
            if (seriesLinePoint1.Count <= j)
            {
                return false;
            }
            PointF point1 = ((PointF[])seriesLinePoint1[j - 1])[0];
            PointF point2 = ((PointF[])seriesLinePoint1[j])[0];
            PointF point3 = ((PointF[])seriesLinePoint0[j - 1])[0];
            PointF point4 = ((PointF[])seriesLinePoint0[j])[0];
            PointF crossPoint1, crossPoint2;
            // The front crossing is computed from corner 0 of each pair, then the same four
            // positions are reread at corner 1 for the back crossing.
            bool isCross1 = GetTwoPointCross(point1, point2, point3, point4, out crossPoint1);
            point1 = ((PointF[])seriesLinePoint1[j - 1])[1];
            point2 = ((PointF[])seriesLinePoint1[j])[1];
            point3 = ((PointF[])seriesLinePoint0[j - 1])[1];
            point4 = ((PointF[])seriesLinePoint0[j])[1];
            bool isCross2 = GetTwoPointCross(point1, point2, point3, point4, out crossPoint2);
            UtilDrawing.InitPointFArray(crossPoints);
            crossPoints[0] = crossPoint1;
            crossPoints[1] = crossPoint2;
            // Callers read the back crossing from crossPoints[1] even though only the front test
            // decides the result.
            return isCross1;
        }
    }
}
