/*
 * Positions and draws 3D needles, column shapes and their data labels. It does this by projecting
 * an axis-aligned floor rectangle, centred on the walls, through the chart's Rotation and
 * Elevation in GetOneColumn3DPoint, then taking one of its four corners. RenderTimeLine3Ds walks
 * the series and the date categories and turns each point's value into a screen height. It asks
 * GetLine3DPoints for the two ends of a needle. For each series it passes the needles to
 * RenderLine3D and the label anchors to RenderDataLabelsForColumn3D, then clears both lists.
 * RenderColumn3D and RenderShape3D choose taper values from the series bar shape and hand the
 * geometry to plane or smooth drawing helpers. No state is kept between calls; everything flows
 * through the chart, the graphics object, and the lists and ref values passed in.
 */
using System;
using System.Drawing;
using System.Collections;
namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        /// <summary>
        /// Draws a 3D line chart on a date category axis, with one needle per plotted point. A
        /// category's horizontal position comes from how many base time units its date lies after
        /// the axis minimum. Its height comes from the value axis range, and its depth slot from
        /// the series position handled by GetLine3DPoints. For each series the needles are drawn
        /// first and then that series' data labels, before the next series starts. A Rotation
        /// outside 0 to 359 matches neither branch, and nothing is drawn.
        /// </summary>
        private static void RenderTimeLine3Ds(AbstractGraphics g,ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            SeriesCollectionRender2003 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;

            // Both settings are percentages, so a DepthPercent of 100 becomes 1.0 and a GapDepth
            // of 150 becomes 1.5.
            float depthPercent = (float)chart.DepthPercent / 100;
            float gapDepth = (float)chart.GapDepth / 100;
            ArrayList paramOfDataLabels = new ArrayList();

            TimeUnitChart timeUnit = categoryAxis.BaseUnitScale;
            int minCategory = (int)categoryAxis.MinValue;
            int maxCategory = (int)categoryAxis.MaxValue;

            // Get the count of the valid category.
            int maxOfBaseUnit = 0;
            // A shown data table forces the between-categories layout even when the axis itself
            // does not ask for it.
            bool isAxisBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
            if (isAxisBetweenCategories)
            {
                // Between categories, each date sits in the middle of its own slot, so one slot
                // more than the unit count is needed: if the helper reports 3 units, the walls are
                // split into 4 slots.
                maxOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(timeUnit, maxCategory, minCategory, chart.IsDate1904) + 1;
            }
            else
            {
                maxOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(timeUnit, maxCategory, minCategory, chart.IsDate1904);
                // A count of 0 is raised to 1 so the width division below never divides by zero.
                if (maxOfBaseUnit == 0)
                    maxOfBaseUnit = 1;
            }
            // Horizontal width of one base-unit slot; walls 400 wide with 4 slots give 100 per
            // slot.
            float seriesWidth = (float)chart.WallsInternal.Width / maxOfBaseUnit;
            // On a logarithmic value axis the bounds and the crossing value are converted by
            // GetLogValue before the height ratio below uses them.
            double endValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double beginValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // Needle length along the depth axis. With a slot of 100, DepthPercent 100 and
            // GapDepth 150 this is 100 * 1.0 / 2.5 = 40. It is passed to GetLine3DPoints as its
            // shapeDepth argument.
            float shapeWidth = seriesWidth * depthPercent / (1 + gapDepth);

            ArrayList paramOfColumns = new ArrayList();
            IList seriesArray = seriesCollection.GetSeriesByOrder();

            // Category labels become integers, using the chart's 1904 date flag, so each can be
            // measured against the axis minimum in base units.
            ArrayList categoryLabels = Chart2DHelperChart2003.ConvertObjectToInt((IList)chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);

            int categoryCount = categoryLabels.Count;
            // The rotation quadrant decides the order in which series and categories are visited.
            // In this branch, at Rotation 0 to 89 series run from the last in plot order to the
            // first and categories from first to last. At 180 to 269 series run first to last and
            // categories last to first.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || (chart.Rotation >= 180 && chart.Rotation < 270))
            {
                for (int j = 0; j < seriesArray.Count; j++)
                {
                    // p starts reversed; the 180 to 269 flip undoes that, and a reversed series
                    // axis flips the result once more. With 3 series at Rotation 30 and a reversed
                    // series axis, the order is therefore 0, 1, 2.
                    int p = seriesArray.Count - 1 - j;
                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        p = seriesArray.Count - 1 - p;
                    }
                    if (seriesAxis.IsPlotOrderReversed)
                    {
                        p = seriesArray.Count - 1 - p;
                    }
                    SeriesRender2003 seriesTemp = (SeriesRender2003)seriesArray[p];

                    // seriesIndex is the series' own Index, not its place p in the ordered list;
                    // the needle depth and the label tuple both use it.
                    int seriesIndex = seriesTemp.Index;
                    ChartPointCollectionRender2003 chartPoints = seriesTemp.PointsInternal;

                    for (int i = 0; i < categoryCount; i++)
                    {
                        int pi = i;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            pi = categoryCount - 1 - pi;
                        }
                        // int.Parse throws a FormatException if a label's text is not an integer.
                        int value = int.Parse(categoryLabels[pi].ToString());
                        value = AxisHelperChart2003.FormatDateTime(timeUnit, value, chart.IsDate1904);
                        // Get the offset of the first category
                        int CountOfbaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(timeUnit, value, (int)categoryAxis.MinValue, chart.IsDate1904);
                        // With slots of 100 and a date two units after the minimum, offset is 200,
                        // so the needle sits at walls X + 200, or X + 250 between categories.
                        float offset = seriesWidth * CountOfbaseUnit;

                        float valsaVo = chart.WallsInternal.X + offset;
                        if (isAxisBetweenCategories)
                        {
                            valsaVo = valsaVo + seriesWidth / 2;
                        }
                        // pii mirrors the category index when the category axis is reversed. The
                        // date above still comes from pi, while the chart point and the label
                        // tuple use pii.
                        int pii = pi;
                        if (categoryAxis.IsPlotOrderReversed)
                            pii = categoryCount - 1 - pi;
                        ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(pii);

                        // Missing or NotPlotted points add no needle and no label. A null keeps
                        // their slot in paramOfColumns, so the list always gets exactly one entry
                        // per category visited.
                        if (chartPoint != null && !chartPoint.NotPlotted)
                        {
                            double pointValue = valueAxis.GetLimitYValue(chartPoint.YValue);

                            // Screen Y grows downward, so a value above the crossing gives a
                            // negative height that lifts the needle. Crossing 0, value 50, an axis
                            // from 0 to 100 and walls 200 high give (0 - 50) / 100 * 200 = -100,
                            // which is 100 pixels above categoryAxisY.
                            float shapeHeight = (float)(((categoryAxisCrossAt - pointValue) / (endValue - beginValue)) * chart.WallsInternal.Height);

                            // On a reversed value axis the sign of the height is flipped, so
                            // values move the needle the other way from the crossing.
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                shapeHeight = -shapeHeight;
                            }

                            //Draw the needle graphic
                            object[] cellsOfColumns = new object[2];
                            cellsOfColumns[0] = chartPoint;
                            // GetLine3DPoints expects a 1-based series index, hence the + 1. Both
                            // returned ends lie at floor height categoryAxisY + shapeHeight.
                            cellsOfColumns[1] = GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, shapeWidth, seriesIndex + 1, seriesArray.Count);

                            paramOfColumns.Add(cellsOfColumns);

                            int j1 = 0;
                            // The label anchors on needle end 0 below Rotation 90 or from 270 on,
                            // and on end 1 from 90 to 269. In this branch, Rotation 0 to 89 uses
                            // end 0 and 180 to 269 uses end 1.
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                j1 = 1;
                            }
                            // Label tuple read by RenderDataLabelsForColumn3D: series Index, point
                            // index and anchor point, in that order.
                            object[] paramOfDataLabel = new object[3];
                            paramOfDataLabel[0] = seriesIndex;
                            paramOfDataLabel[1] = pii;
                            paramOfDataLabel[2] = ((PointF[])cellsOfColumns[1])[j1];
                            paramOfDataLabels.Add(paramOfDataLabel);
                        }
                        else
                        {
                            paramOfColumns.Add(null);
                        }
                    }
                    // The series' needles are drawn, then its labels, and both lists are emptied
                    // so the next series starts with none.
                    RenderLine3D(g, chart, paramOfColumns);
                    paramOfColumns.Clear();

                    RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                    paramOfDataLabels.Clear();
                }
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) || (chart.Rotation >= 270 && chart.Rotation < 360))
            {
                for (int j = 0; j < seriesArray.Count; j++)
                {
                    // p starts in list order; the 270 to 359 case reverses it, and a reversed
                    // series axis flips it again.
                    int p = j;
                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        p = seriesArray.Count - 1 - p;
                    }
                    if (seriesAxis.IsPlotOrderReversed)
                    {
                        p = seriesArray.Count - 1 - p;
                    }
                    SeriesRender2003 seriesTemp = (SeriesRender2003)seriesArray[p];

                    int seriesIndex = seriesTemp.Index;
                    ChartPointCollectionRender2003 chartPoints = seriesTemp.PointsInternal;

                    for (int i = 0; i < categoryCount; i++)
                    {
                        int pi = i;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            pi = categoryCount - 1 - pi;
                        }
                        int value = int.Parse(categoryLabels[pi].ToString());
                        value = AxisHelperChart2003.FormatDateTime(timeUnit, value, chart.IsDate1904);
                        // Get the offset of the first category
                        int CountOfbaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(timeUnit, value, (int)categoryAxis.MinValue, chart.IsDate1904);
                        float offset = seriesWidth * CountOfbaseUnit;

                        float valsaVo = chart.WallsInternal.X + offset;
                        if (isAxisBetweenCategories)
                        {
                            valsaVo = valsaVo + seriesWidth / 2;
                        }

                        int pii = pi;
                        if (categoryAxis.IsPlotOrderReversed)
                            pii = categoryCount - 1 - pi;
                        ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(pii);

                        if (chartPoint != null && !chartPoint.NotPlotted)
                        {
                            double pointValue = valueAxis.GetLimitYValue(chartPoint.YValue);

                            float shapeHeight = (float)(((categoryAxisCrossAt - pointValue) / (endValue - beginValue)) * chart.WallsInternal.Height);

                            if (valueAxis.IsPlotOrderReversed)
                            {
                                shapeHeight = -shapeHeight;
                            }

                            //Draw the needle graphic
                            object[] cellsOfColumns = new object[2];
                            cellsOfColumns[0] = chartPoint;
                            cellsOfColumns[1] = GetLine3DPoints(g, chart, categoryAxisY, shapeHeight, valsaVo, shapeWidth, seriesIndex + 1, seriesArray.Count);

                            paramOfColumns.Add(cellsOfColumns);

                            int j1 = 0;
                            // In this branch, Rotation 90 to 179 anchors labels on needle end 1
                            // and 270 to 359 on end 0.
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                j1 = 1;
                            }
                            object[] paramOfDataLabel = new object[3];
                            paramOfDataLabel[0] = seriesIndex;
                            paramOfDataLabel[1] = pii;
                            paramOfDataLabel[2] = ((PointF[])cellsOfColumns[1])[j1];
                            paramOfDataLabels.Add(paramOfDataLabel);
                        }
                        else
                        {
                            paramOfColumns.Add(null);
                        }
                    }
                    RenderLine3D(g, chart, paramOfColumns);
                    paramOfColumns.Clear();

                    RenderDataLabelsForColumn3D(g, chart, paramOfDataLabels);
                    paramOfDataLabels.Clear();
                }
            }
        }

        /// <summary>
        /// Inserts one tuple into a list kept sorted by a rounded key: elements 2 and 3 of the
        /// tuple, added and rounded to an integer. With Elevation 0 or more the list runs from
        /// largest key to smallest; below 0 it runs from smallest to largest. Ties are broken by
        /// the sign of val and the value axis direction. Elements 2 and 3 must be boxed floats, or
        /// the unboxing casts throw.
        /// </summary>
        private static void AddShapeToList(double val, object[] aParamOfColumns, ArrayList paramOfColumns, AxisRender2003 valueAxis)
        {
            ChartRender2003 chart = valueAxis.Chart;
            // Adding 0.5 before the int cast rounds half up for non-negative sums: 12.4 + 3.3 =
            // 15.7 gives 16. For negative sums the cast truncates toward zero, so -15.7 gives -15.
            int i1 = ((int)((float)aParamOfColumns[2] + (float)aParamOfColumns[3] + 0.5));
            if (paramOfColumns.Count == 0)
            {
                paramOfColumns.Add(aParamOfColumns);
            }
            else
            {
                for (int j = 0; j < paramOfColumns.Count; j++)
                {
                    object[] paramOfColumnTemp = (object[])paramOfColumns[j];
                    int i2 = ((int)((float)paramOfColumnTemp[2] + (float)paramOfColumnTemp[3] + 0.5));
                    if (chart.Elevation >= 0)
                    {
                        // Descending order: the tuple goes before the first entry with a smaller
                        // key. With keys 300 and 250 present, a new key of 280 passes 300 and is
                        // inserted at position 1, giving 300, 280, 250.
                        if (i1 > i2)
                        {
                            paramOfColumns.Insert(j, aParamOfColumns);
                            break;
                        }
                        else if (i1 == i2)
                        {
                            // On an equal key only the first equal entry is compared. With a
                            // normal value axis, a negative val goes before it and anything else
                            // goes right after it; a reversed axis changes the test to val > 0.
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                if (val > 0)
                                {
                                    paramOfColumns.Insert(j, aParamOfColumns);
                                    break;
                                }
                                else
                                {
                                    paramOfColumns.Insert(j + 1, aParamOfColumns);
                                    break;
                                }
                            }
                            else
                            {
                                if (val < 0)
                                {
                                    paramOfColumns.Insert(j, aParamOfColumns);
                                    break;
                                }
                                else
                                {
                                    paramOfColumns.Insert(j + 1, aParamOfColumns);
                                    break;
                                }
                            }
                        }
                        else if (j == paramOfColumns.Count - 1)
                        {
                            paramOfColumns.Add(aParamOfColumns);
                            break;
                        }
                    }
                    else
                    {
                        // Below zero elevation the order is ascending: the tuple goes before the
                        // first larger key, and ties use the opposite sign tests from the branch
                        // above.
                        if (i1 < i2)
                        {
                            paramOfColumns.Insert(j, aParamOfColumns);
                            break;
                        }
                        else if (i1 == i2)
                        {
                            if (!valueAxis.IsPlotOrderReversed)
                            {
                                if (val > 0)
                                {
                                    paramOfColumns.Insert(j, aParamOfColumns);
                                    break;
                                }
                                else
                                {
                                    paramOfColumns.Insert(j + 1, aParamOfColumns);
                                    break;
                                }
                            }
                            else
                            {
                                if (val < 0)
                                {
                                    paramOfColumns.Insert(j, aParamOfColumns);
                                    break;
                                }
                                else
                                {
                                    paramOfColumns.Insert(j + 1, aParamOfColumns);
                                    break;
                                }
                            }
                        }
                        else if (j == paramOfColumns.Count - 1)
                        {
                            paramOfColumns.Add(aParamOfColumns);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the screen point on which a column's data label is centred, at floor height
        /// categoryAxisY + height. The octant of Rotation decides how far across the column the
        /// anchor sits and whether it uses the full height or half of it. The result is one floor
        /// corner from GetOneColumn3DPoint with zero depth.
        /// </summary>
        private static PointF GetDataLabelRectCenter(ChartRender2003 chart, float valsaVo, float shapeWidth, float categoryAxisY, float height)
        {
            // Rotation / 45 is the octant: 0 to 44 gives 0, 90 to 134 gives 2, and 360 gives 8,
            // which is handled like 0.
            int index = chart.Rotation / 45;
            float x = 0;
            switch (index)
            {
                // In octants 0, 3, 4, 7 and 8 the anchor is halfway across the width, at the full
                // height.
                case 0:
                case 3:
                case 4:
                case 7:
                case 8:
                    x = shapeWidth / 2;
                    break;
                // Octants 1 and 2 take the edge at valsaVo + shapeWidth and half the height, so
                // the label sits midway up the column.
                case 1:
                case 2:
                    x = shapeWidth;
                    height /= 2;
                    break;
                // Octants 5 and 6 take the edge at valsaVo itself, also at half the height.
                case 5:
                case 6:
                    x = 0;
                    height /= 2;
                    break;
            }
            float wallsWidth;
            float xCenter = chart.WallsInternal.xCenter;
            valsaVo = valsaVo + x;
            // A centred rectangle twice as wide as the distance from the centre puts corner 0 or 1
            // exactly at valsaVo. With xCenter 300 and valsaVo 240 the width is 120, and at Rotation
            // 0 the corner lands at 300 - 60 = 240. This relies on xCenter matching X + Width / 2,
            // which GetOneColumn3DPoint uses.
            if (valsaVo <= xCenter)
            {
                wallsWidth = 2 * (xCenter - valsaVo);
                return ColumnHelperChart2003.GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, 0, 0);
            }
            else
            {
                wallsWidth = 2 * (valsaVo - xCenter);
                return ColumnHelperChart2003.GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, 0, 1);
            }
        }

        /// <summary>
        /// Stacked variant of GetDataLabelRectCenter. The anchor is always at half the segment
        /// height, and shapeDepth gives the floor rectangle a depth. In octants 3 and 4 the corner
        /// switches from 0 or 1 to 3 or 2.
        /// </summary>
        internal static PointF GetDataLabelRectCenterForStack(ChartRender2003 chart, float valsaVo, float shapeWidth, float shapeDepth, float categoryAxisY, float height)
        {
            int index = chart.Rotation / 45;
            float x = 0;
            int order = 0;
            switch (index)
            {
                case 0:
                case 8:
                    x = shapeWidth / 2;
                    break;
                // Octants 1, 2, 5 and 6 drop the depth to 0, so there the result depends only on
                // the horizontal distance from the walls centre.
                case 1:
                    x = shapeWidth;
                    shapeDepth = 0;
                    break;
                case 2:
                    x = shapeWidth;
                    shapeDepth = 0;
                    break;
                // order is set to 1 in octant 3 and 2 in octant 4; below, only whether it is zero
                // matters, choosing corner 3 or 2 instead of 0 or 1.
                case 3:
                    x = shapeWidth / 2;
                    order = 1;
                    break;
                case 4:
                    x = shapeWidth / 2;
                    order = 2;
                    break;
                case 5:
                    x = 0;
                    shapeDepth = 0;
                    break;
                case 6:
                    x = 0;
                    shapeDepth = 0;
                    break;
                case 7:
                    x = shapeWidth / 2;
                    break;
            }
            float wallsWidth;
            float xCenter = chart.WallsInternal.xCenter;
            valsaVo = valsaVo + x;
            int pos;
            if (valsaVo <= xCenter)
            {
                wallsWidth = 2 * (xCenter - valsaVo);
                if (order == 0)
                    pos = 0;
                else
                    pos = 3;
                // Half the height puts the anchor at the middle of the stacked segment rather than
                // at its end.
                return ColumnHelperChart2003.GetOneColumn3DPoint(chart, categoryAxisY + height / 2, wallsWidth, shapeDepth, pos);
            }
            else
            {
                wallsWidth = 2 * (valsaVo - xCenter);
                if (order == 0)
                    pos = 1;
                else
                    pos = 2;
                return ColumnHelperChart2003.GetOneColumn3DPoint(chart, categoryAxisY + height / 2, wallsWidth, shapeDepth, pos);
            }
        }

        /// <summary>
        /// Positions and draws data labels from the tuples built by RenderTimeLine3Ds: series
        /// Index, point index and anchor. Each label is measured, centred on its anchor, stored as
        /// the frame's default rectangle, and then drawn in the frame's actual rectangle. The point
        /// lookup is dereferenced directly, so every tuple must name a point that exists.
        /// </summary>
        internal static void RenderDataLabelsForColumn3D(AbstractGraphics g, ChartRender2003 chart, ArrayList paramOfDataLabels)
        {
            SeriesCollectionRender2003 seriesCollection = chart.NSeriesInternal;
            for (int m = 0; m < paramOfDataLabels.Count; m++)
            {
                object[] paramOfDataLabel = (object[])paramOfDataLabels[m];
                int seriesIndex = (int)paramOfDataLabel[0];
                int pointIndex = (int)paramOfDataLabel[1];
                PointF point = (PointF)paramOfDataLabel[2];
                DataLabelsRender2003 dataLabels = seriesCollection.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(pointIndex).DataLabelsInternal;
                // The size is needed before the position, because the rectangle is centred with
                // it; the walls width is passed truncated to an integer.
                SizeF dataLabelsSize = DataLabelsHelperChart2003.GetDataLabelsSize(g, chart.CategoryAxisInternal, seriesCollection, seriesIndex, pointIndex, (int)chart.WallsInternal.Width);

                // Centring example: anchor (200, 150) and a 40 x 20 label give a box whose corner
                // is at (180, 140).
                float x = point.X - dataLabelsSize.Width / 2;
                float y = point.Y - dataLabelsSize.Height / 2;


                dataLabels.ChartFrameInternal.DefaultRect =
                    new Rectangle(UtilDrawing.ToGeneralInt(x),
                    UtilDrawing.ToGeneralInt(y),
                    UtilDrawing.ToCeilingInt(dataLabelsSize.Width),
                    UtilDrawing.ToCeilingInt(dataLabelsSize.Height));
                // SetActualRect is called between setting DefaultRect and reading ActualRect; that
                // actual rectangle is what RenderDataLabels receives.
                dataLabels.ChartFrameInternal.SetActualRect();

                DataLabelsHelperChart2003.SetSourceDataLabels(chart, seriesIndex, pointIndex);
                DataLabelsHelperChart2003.RenderDataLabels(g, chart.CategoryAxisInternal, seriesCollection, seriesIndex, pointIndex, dataLabels.ChartFrameInternal.ActualRect);
            }
        }

        /// <summary>
        /// Draws one column segment in the shape its series asks for, passing two ratios, paraTop
        /// and topRate, to the plane or smooth helper; both are 1 for an untapered shape. For
        /// tapered shapes in stacked or percent series the ratios come from the stack totals.
        /// preParaTop carries the last paraTop from one call to the next, and a zero-valued point
        /// reuses it for both ratios. Shapes not listed in the switch are not drawn.
        /// </summary>
        private static void RenderShape3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart
            , float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY, float height
            , double totalValue, ref double preParaTop)
        {
            SeriesRender2003 series = chartPoint.ChartPoints.ASeries;
            double paraTop = 1, topRate = 1;
            switch (series.BarShape)
            {
                case Bar3DShapeTypeChart.Box:
                    RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
                case Bar3DShapeTypeChart.PyramidToPoint:
                    // In a stacked or percent series the ratios come from maxValue and minValue
                    // returned by GetMaxYValueStackedByIndex for this point's index.
                    if (series.IsStatckedSeries || series.IsPercentSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        // A zero value reuses the previous segment's paraTop for both ratios,
                        // continuing the taper from where the last segment ended.
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            // Worked numbers: maxValue 100, totalValue 60 and YValue 20 give
                            // paraTop (100 - 60) / 100 = 0.4 and topRate (100 - 40) / 100 = 0.6. A
                            // maxValue of 0 would divide by zero, so both fall back to 1.
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            // Negative values use minValue the same way: minValue -100, totalValue
                            // -60 and YValue -20 give 0.4 and 0.6 again.
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else
                    {
                        // A pyramid on its own narrows to a point: paraTop is 0 while topRate
                        // stays 1.
                        paraTop = 0;
                    }
                    // Every case except Box updates preParaTop, so a Box segment leaves the
                    // previous value in place.
                    preParaTop = paraTop;
                    RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
                case Bar3DShapeTypeChart.PyramidToMax:
                    // For ToMax shapes, stacked series use GetMaxYValueStacked while percent
                    // series use GetMaxYValueStackedByIndex; the ratio formulas are the same.
                    if (series.IsStatckedSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else if (series.IsPercentSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else
                    {
                        // Unstacked ToMax shapes take paraTop from GetToMaxDepthRate, narrowed to
                        // float, with topRate 1.
                        paraTop = (float)GetToMaxDepthRate(chartPoint);
                        topRate = 1;
                    }

                    preParaTop = paraTop;
                    RenderPlaneShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
                case Bar3DShapeTypeChart.Cylinder:
                    // A cylinder never tapers and sets preParaTop to 1 for the next call.
                    preParaTop = paraTop;
                    RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
                // Cones follow the pyramid rules exactly but are drawn by the smooth helper.
                case Bar3DShapeTypeChart.ConeToPoint:
                    if (series.IsStatckedSeries || series.IsPercentSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else
                    {
                        paraTop = 0;
                    }
                    preParaTop = paraTop;
                    RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
                case Bar3DShapeTypeChart.ConeToMax:
                    if (series.IsStatckedSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStacked(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else if (series.IsPercentSeries)
                    {
                        double maxValue, minValue;
                        GetMaxYValueStackedByIndex(series.NSeries, chartPoint.Index, out maxValue, out minValue);
                        if (chartPoint.YValue == 0)
                        {
                            paraTop = preParaTop;
                            topRate = preParaTop;
                        }
                        else if (chartPoint.YValue > 0)
                        {
                            paraTop = maxValue == 0 ? 1 : (maxValue - totalValue) / maxValue;
                            topRate = maxValue == 0 ? 1 : (maxValue - (totalValue - chartPoint.YValue)) / maxValue;
                        }
                        else
                        {
                            paraTop = minValue == 0 ? 1 : (minValue - totalValue) / minValue;
                            topRate = minValue == 0 ? 1 : (minValue - (totalValue - chartPoint.YValue)) / minValue;
                        }
                    }
                    else
                    {
                        paraTop = (float)GetToMaxDepthRate(chartPoint);
                        topRate = 1;
                    }

                    preParaTop = paraTop;
                    RenderSmoothShape3D(g, chartPoint, chart, valsaVo, shapeWidth, wallsDepth, categoryAxisY, height, (float)paraTop, (float)topRate);
                    break;
            }
        }

        /// <summary>
        /// Projects an axis-aligned floor rectangle, wallsWidth wide and wallsDepth deep, centred
        /// on the walls' horizontal middle at height yFloor. It returns the corner chosen by order
        /// (0 to 3). The depth edge is sheared sideways by depth times the sine of the rotation
        /// folded into 0 to 45 degrees, and shifted vertically by depth times the sine of the
        /// elevation. Callers pass a width of twice a distance from the centre so that a chosen
        /// corner lands on a wanted X.
        /// </summary>
        internal static PointF GetOneColumn3DPoint(ChartRender2003 chart, float yFloor, float wallsWidth, float wallsDepth, int order)
        {
            PointF zero = new PointF(chart.WallsInternal.X + chart.WallsInternal.Width / 2, yFloor);
            // Rotation is folded into 0 to 45: 20 stays 20, 50 becomes 40, 100 becomes 10.
            int rDegree = chart.Rotation % 90;
            if (rDegree >= 45)
            {
                rDegree = 90 - rDegree;
            }
            float width;
            float depth;
            int item = chart.Rotation / 45;
            // In octants 1, 2, 5 and 6 width and depth swap roles, so wallsDepth runs along the
            // screen and wallsWidth becomes the sheared edge.
            switch (item)
            {
                case 0:
                case 3:
                case 4:
                case 7:
                case 8:
                    width = wallsWidth;
                    depth = wallsDepth;
                    break;
                default:
                    width = wallsDepth;
                    depth = wallsWidth;
                    break;
            }
            // bltRepV is the sideways shift between the rectangle's two depth edges, and bltAggV
            // is their vertical shift. Each is split evenly on either side of the centre point
            // below.
            float bltRepV = depth * (float)System.Math.Sin(rDegree * Math.PI / 180);
            float bltAggV = depth * (float)System.Math.Sin(chart.Elevation * Math.PI / 180);
            PointF[] points = new PointF[4];
            UtilDrawing.InitPointFArray(points);
            switch (item)
            {
                // Worked example at Rotation 20, Elevation 15, width 100, depth 50 and centre
                // (300, 200): bltRepV = 50 * sin 20° ≈ 17.1 and bltAggV ≈ 12.9. Corners 0 to 3 get
                // X ≈ 241.4, 341.4, 358.6, 258.6 and Y ≈ 206.5, 206.5, 193.5, 193.5. Corners 0 and
                // 1 form the lower edge, and 2 and 3 the upper edge, shifted right.
                case 0:
                case 8:
                    points[0].X = zero.X - (width + bltRepV) / 2;
                    points[1].X = points[0].X + width;
                    points[2].X = points[1].X + bltRepV;
                    points[3].X = points[0].X + bltRepV;

                    points[0].Y = zero.Y + bltAggV / 2;
                    points[1].Y = points[0].Y;
                    points[2].Y = points[1].Y - bltAggV;
                    points[3].Y = points[2].Y;
                    break;
                // In octant 1, corners 0 and 3 share the upper Y and corners 1 and 2 the lower Y;
                // 1 and 2 sit bltRepV to the right of 0 and 3.
                case 1:
                    points[0].X = zero.X - (width + bltRepV) / 2;
                    points[1].X = points[0].X + bltRepV;
                    points[2].X = points[1].X + width;
                    points[3].X = points[0].X + width;

                    points[0].Y = zero.Y - bltAggV / 2;
                    points[1].Y = points[0].Y + bltAggV;
                    points[2].Y = points[1].Y;
                    points[3].Y = points[0].Y;
                    break;

                case 2:
                    points[1].X = zero.X - (width + bltRepV) / 2;
                    points[0].X = points[1].X + bltRepV;
                    points[2].X = points[1].X + width;
                    points[3].X = points[0].X + width;

                    points[0].Y = zero.Y - bltAggV / 2;
                    points[1].Y = points[0].Y + bltAggV;
                    points[2].Y = points[1].Y;
                    points[3].Y = points[0].Y;
                    break;
                case 3:
                    points[1].X = zero.X - (width + bltRepV) / 2;
                    points[0].X = points[1].X + width;
                    points[2].X = points[1].X + bltRepV;
                    points[3].X = points[2].X + width;

                    points[0].Y = zero.Y - bltAggV / 2;
                    points[1].Y = points[0].Y;
                    points[2].Y = points[1].Y + bltAggV;
                    points[3].Y = points[2].Y;
                    break;
                // In octants 4 to 7 the corners are laid out starting from the right-hand side. In
                // octant 4, corner 0 is the rightmost point of the upper edge.
                case 4:

                    points[0].X = zero.X + (width + bltRepV) / 2;
                    points[1].X = points[0].X - width;
                    points[2].X = points[1].X - bltRepV;
                    points[3].X = points[2].X + width;

                    points[0].Y = zero.Y - bltAggV / 2;
                    points[1].Y = points[0].Y;
                    points[2].Y = points[1].Y + bltAggV;
                    points[3].Y = points[2].Y;
                    break;
                case 5:
                    points[0].X = zero.X + (width + bltRepV) / 2;
                    points[1].X = points[0].X - bltRepV;
                    points[2].X = points[1].X - width;
                    points[3].X = points[0].X - width;

                    points[0].Y = zero.Y + bltAggV / 2;
                    points[1].Y = points[0].Y - bltAggV;
                    points[2].Y = points[1].Y;
                    points[3].Y = points[0].Y;
                    break;
                case 6:
                    points[1].X = zero.X + (width + bltRepV) / 2;
                    points[0].X = points[1].X - bltRepV;
                    points[2].X = points[1].X - width;
                    points[3].X = points[0].X - width;

                    points[0].Y = zero.Y + bltAggV / 2;
                    points[1].Y = points[0].Y - bltAggV;
                    points[2].Y = points[1].Y;
                    points[3].Y = points[0].Y;
                    break;
                case 7:
                    points[1].X = zero.X + (width + bltRepV) / 2;
                    points[0].X = points[1].X - width;
                    points[2].X = points[1].X - bltRepV;
                    points[3].X = points[2].X - width;

                    points[0].Y = zero.Y + bltAggV / 2;
                    points[1].Y = points[0].Y;
                    points[2].Y = points[1].Y - bltAggV;
                    points[3].Y = points[2].Y;
                    break;
            }
            // order must be 0 to 3; any other value throws IndexOutOfRangeException.
            return points[order];
        }

        /// <summary>
        /// Returns the two ends of one needle. Both lie at floor height categoryAxisY + height over
        /// the column position valsaVo, and they differ only in depth, shapeDepth apart within the
        /// series' slot. seriesIndex is 1-based. The walls depth is split evenly into seriesCount
        /// slots, counted outward from the centre.
        /// </summary>
        internal static PointF[] GetLine3DPoints(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY, float height
            , float valsaVo, float shapeDepth, int seriesIndex, int seriesCount)
        {
            // The gap scales with the needle length: shapeDepth 20 and GapDepth 150 give 30.
            float gapDepth = shapeDepth * (float)chart.GapDepth / 100;
            PointF[] points = new PointF[2];
            UtilDrawing.InitPointFArray(points);
            float wallsWidth, seriesDepth;
            float xCenter = chart.WallsInternal.xCenter;
            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;
            float shapeOffect = ((float)chart.WallsInternal.Depth) / seriesCount;
            float median = (float)seriesCount / 2;
            // A reversed series axis mirrors the index, so with 4 series index 1 becomes 4. The
            // first branch then never runs, because it also requires a non-reversed axis.
            if (seriesAxis.IsPlotOrderReversed)
            {
                seriesIndex = seriesCount + 1 - seriesIndex;
            }
            if (seriesIndex <= median && !seriesAxis.IsPlotOrderReversed)
            {
                // seriesDepth is a full centred depth, twice the wanted distance from the centre.
                // With 4 series and walls depth 200 (slots of 50, median 2), index 1, shapeDepth
                // 20 and gap 30: ((2 - 1) * 50 + 15 + 20) * 2 = 170, then 130. Corner 0 or 1
                // therefore puts the ends 85 and 65 from the centre.
                seriesDepth = ((median - seriesIndex) * shapeOffect + gapDepth / 2 + shapeDepth) * 2;
                if (valsaVo <= xCenter)
                {
                    wallsWidth = 2 * (xCenter - valsaVo);
                    points[0] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 0);
                    seriesDepth -= shapeDepth * 2;
                    points[1] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 0);
                }
                else
                {
                    wallsWidth = 2 * (valsaVo - xCenter);
                    points[0] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 1);
                    seriesDepth -= shapeDepth * 2;
                    points[1] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 1);
                }
            }
            else
            {
                // Second-half series count the other way and use corners 3 or 2. Index 3 with the
                // same numbers gives ((3 - 2) * 50 - 15 - 20) * 2 = 30, then 70, which is 15 and
                // 35 from the centre.
                seriesDepth = ((seriesIndex - median) * shapeOffect - gapDepth / 2 - shapeDepth) * 2;
                if (valsaVo <= xCenter)
                {
                    wallsWidth = 2 * (xCenter - valsaVo);
                    points[0] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 3);
                    seriesDepth = seriesDepth + shapeDepth * 2;
                    points[1] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 3);
                }
                else
                {
                    wallsWidth = 2 * (valsaVo - xCenter);
                    points[0] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 2);
                    seriesDepth += shapeDepth * 2;
                    points[1] = GetOneColumn3DPoint(chart, categoryAxisY + height, wallsWidth, seriesDepth, 2);
                }
            }
            return points;
        }

        /// <summary>
        /// Chooses the drawing helper from the series bar shape: boxes and pyramids go to the plane
        /// helper, cylinders and cones to the smooth one. The last argument is 1 for an untapered
        /// top and 0 for one that narrows to a point. PyramidToMax, ConeToMax and any other shape
        /// draw nothing here.
        /// </summary>
        private static void RenderColumn3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart, float categoryAxisY, float height
            , float valsaVo, float shapeWidth, float shapeDepth, int seriesIndex, int seriesCount)
        {
            SeriesRender2003 series = chartPoint.ChartPoints.ASeries;
            switch (series.BarShape)
            {
                case Bar3DShapeTypeChart.Box:
                    RenderPlaneColumn3D(g, chartPoint, chart, categoryAxisY, height, valsaVo, shapeWidth, shapeDepth, seriesIndex, seriesCount, 1);
                    break;
                case Bar3DShapeTypeChart.Cylinder:
                    RenderSmoothColumn3D(g, chartPoint, chart, categoryAxisY, height, valsaVo, shapeWidth, shapeDepth, seriesIndex, seriesCount, 1);
                    break;
                case Bar3DShapeTypeChart.PyramidToPoint:
                    RenderPlaneColumn3D(g, chartPoint, chart, categoryAxisY, height, valsaVo, shapeWidth, shapeDepth, seriesIndex, seriesCount, 0);
                    break;
                case Bar3DShapeTypeChart.ConeToPoint:
                    RenderSmoothColumn3D(g, chartPoint, chart, categoryAxisY, height, valsaVo, shapeWidth, shapeDepth, seriesIndex, seriesCount, 0);
                    break;
            }
        }

        /// <summary>
        /// Builds and draws the eight corners of a flat-sided column or pyramid. Corners 0 to 3 lie
        /// at categoryAxisY and go into the point's TopPoints. Corners 4 to 7 take their width from
        /// paraTop and their depth from GetTopWallsDepth, are moved by height in Y, and go into
        /// BottomPoints. The depth formula is the same one GetLine3DPoints uses.
        /// </summary>
        private static void RenderPlaneColumn3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart, float categoryAxisY, float height
            , float valsaVo, float shapeWidth, float shapeDepth, int seriesIndex, int seriesCount, float paraTop)
        {
            float gapDepth = shapeDepth * (float)chart.GapDepth / 100;
            PointF[] points = new PointF[8];
            UtilDrawing.InitPointFArray(points);
            float wallsWidth, seriesDepth;
            float xCenter = chart.WallsInternal.xCenter;
            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;
            float shapeBX = valsaVo;
            // Top edge X: with valsaVo 100, shapeWidth 40 and paraTop 1, the top runs from 100 to
            // 140 like the base. With paraTop 0, both top edges sit at 120, the middle.
            float shapeTX = (valsaVo + shapeWidth * (1 - paraTop) / 2);
            float shapeOffect = (float)chart.WallsInternal.Depth / seriesCount;
            float median = (float)seriesCount / 2;
            if (seriesAxis.IsPlotOrderReversed)
            {
                seriesIndex = seriesCount + 1 - seriesIndex;
            }
            bool flag = false;
            // flag marks a first-half series on a normal axis. Such series get the negated depth
            // and corners 0 and 1; the others use corners 3 and 2, as in GetLine3DPoints.
            if (seriesIndex <= median && !seriesAxis.IsPlotOrderReversed)
            {
                flag = true;
            }
            seriesDepth = ((seriesIndex - median) * shapeOffect - gapDepth / 2 - shapeDepth) * 2;
            int rightOrder, leftOrder;
            if (flag)
            {
                seriesDepth = -seriesDepth;
                rightOrder = 0;
                leftOrder = 1;
            }
            else
            {
                rightOrder = 3;
                leftOrder = 2;
            }
            // bkIndex pairs each corner with the one shapeDepth further along the depth. The first
            // pass pairs 0 with 3 and 4 with 7; the second pairs 1 with 2 and 5 with 6.
            int bkIndex = 3;
            PointF pf = PointF.Empty;
            // Pass 0 handles the edge at valsaVo and pass 1 the edge at valsaVo + shapeWidth. On
            // each side of the walls centre, the corner is chosen with the doubled-distance width
            // described in GetDataLabelRectCenter.
            for (int i = 0; i < 2; i++)
            {
                if (shapeBX <= xCenter)
                {
                    wallsWidth = 2 * (xCenter - shapeBX);
                    points[i] = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, seriesDepth, rightOrder);
                    if (flag)
                    {
                        seriesDepth -= shapeDepth * 2;
                    }
                    else
                    {
                        seriesDepth += shapeDepth * 2;
                    }
                    points[i + bkIndex] = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, seriesDepth, rightOrder);
                }
                else
                {
                    wallsWidth = 2 * (shapeBX - xCenter);
                    points[i] = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, seriesDepth, leftOrder);
                    if (flag)
                    {
                        seriesDepth -= shapeDepth * 2;
                    }
                    else
                    {
                        seriesDepth += shapeDepth * 2;
                    }
                    points[i + bkIndex] = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, seriesDepth, leftOrder);
                }

                // seriesDepth was shifted for the paired corner, so it is recomputed before the
                // top corners use it.
                seriesDepth = ((seriesIndex - median) * shapeOffect - gapDepth / 2 - shapeDepth) * 2;
                if (flag)
                {
                    seriesDepth = -seriesDepth;
                }

                if (shapeTX <= xCenter)
                {
                    wallsWidth = 2 * (xCenter - shapeTX);
                    pf = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, GetTopWallsDepth(seriesDepth, flag, shapeDepth, paraTop), rightOrder);
                    points[i + 4].X = pf.X;
                    points[i + 4].Y = pf.Y + height;

                    // Only an untapered top gets a second depth. With paraTop below 1, both top
                    // corners pass the same arguments to GetTopWallsDepth.
                    if (paraTop == 1)
                    {
                        if (flag)
                        {
                            seriesDepth -= shapeDepth * 2;
                        }
                        else
                        {
                            seriesDepth += shapeDepth * 2;
                        }
                    }

                    pf = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, GetTopWallsDepth(seriesDepth, flag, shapeDepth, paraTop), rightOrder);
                    points[i + bkIndex + 4].X = pf.X;
                    points[i + bkIndex + 4].Y = pf.Y + height;
                }
                else
                {
                    wallsWidth = 2 * (shapeTX - xCenter);
                    pf = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, GetTopWallsDepth(seriesDepth, flag, shapeDepth, paraTop), leftOrder);
                    points[i + 4].X = pf.X;
                    points[i + 4].Y = pf.Y + height;

                    if (paraTop == 1)
                    {
                        if (flag)
                        {
                            seriesDepth -= shapeDepth * 2;
                        }
                        else
                        {
                            seriesDepth += shapeDepth * 2;
                        }
                    }

                    pf = GetOneColumn3DPoint(chart, categoryAxisY, wallsWidth, GetTopWallsDepth(seriesDepth, flag, shapeDepth, paraTop), leftOrder);
                    points[i + bkIndex + 4].X = pf.X;
                    points[i + bkIndex + 4].Y = pf.Y + height;
                }
                // Before the second pass, both edges move right (the top by shapeWidth * paraTop)
                // and the depth is recomputed again.
                bkIndex = 1;
                shapeBX = shapeBX + shapeWidth;
                shapeTX = shapeTX + shapeWidth * paraTop;
                seriesDepth = ((seriesIndex - median) * shapeOffect - gapDepth / 2 - shapeDepth) * 2;
                if (flag)
                {
                    seriesDepth = -seriesDepth;
                }
            }

            // The corners are copied onto the chart point, base corners into TopPoints and shifted
            // corners into BottomPoints, before the shape is drawn from the same array.
            chartPoint.TopPoints.Add(new PointF(points[0].X, points[0].Y));
            chartPoint.TopPoints.Add(new PointF(points[1].X, points[1].Y));
            chartPoint.TopPoints.Add(new PointF(points[2].X, points[2].Y));
            chartPoint.TopPoints.Add(new PointF(points[3].X, points[3].Y));
            chartPoint.BottomPoints.Add(new PointF(points[4].X, points[4].Y));
            chartPoint.BottomPoints.Add(new PointF(points[5].X, points[5].Y));
            chartPoint.BottomPoints.Add(new PointF(points[6].X, points[6].Y));
            chartPoint.BottomPoints.Add(new PointF(points[7].X, points[7].Y));
            RenderlaneShape3DByPoints(g, chart, chartPoint, points, height);
        }
    }
}
