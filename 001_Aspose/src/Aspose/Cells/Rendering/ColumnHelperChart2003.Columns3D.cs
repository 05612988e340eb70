/*
 * Draws the 3D column charts (100% stacked and per-series) and the 3D line charts of a 2003-style
 * chart inside the walls rectangle. The walls' Y is the bottom edge and Y minus Height is the top
 * edge. Each entry point first takes the value axis bounds, converted to logarithms on a
 * logarithmic axis. It then walks series and categories and turns each point's Y value into a
 * pixel offset from the category-axis baseline. The shapes go to RenderShape3D, RenderColumn3D or
 * RenderLine3D, and label anchors go to RenderDataLabelsForColumn3D. On a time-scale category axis
 * each entry point hands off to a variant that places columns by base-unit distance from the axis
 * minimum. Drawing order is chosen from chart.Rotation and the plot-order flags of the three axes.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        /// <summary>
        /// Draws 100% stacked 3D columns. Each category's series segments are gathered, ordered by
        /// AddShapeToList, drawn, and then labelled before the next category is handled. The
        /// baseline (categoryAxisY) is worked out here from the value-axis bounds, not taken from
        /// the caller.
        /// </summary>
        internal static void RenderColumn3DStack100s(AbstractGraphics g, ChartRender2003 chart, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            // The baseline is |max / (max - min)| of the wall height away from one edge. With
            // Y=400, Height=300 and an axis of 0..100, it lies at 400 when not reversed (the
            // bottom edge) and at 100 when reversed (the top edge). With an axis of -100..100 it
            // lies at 250 either way.
            float categoryAxisY = 0;
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                categoryAxisY = chart.WallsInternal.Y - (float)Math.Abs(valueAxis.MaxValue / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height;
            }
            else
            {
                categoryAxisY = chart.WallsInternal.Y - chart.WallsInternal.Height + (float)Math.Abs(valueAxis.MaxValue / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height;
            }

            // A time-scale axis gets the baseline computed above but positions its columns by date
            // slots instead of point indexes.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeColumn3DStack100s(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            else
            {
                ArrayList DataLabels = new ArrayList();

                // Each point index gets an equal share of the wall width. With maxPointsCount of
                // zero the loop below draws nothing.
                float categoryWidth = chart.WallsInternal.Width / maxPointsCount;

                double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

                // Stacked columns share one width and one depth per category, so every series in a
                // category is drawn at the same X.
                float columnWidth = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, 1);

                float columnDepth = chart.WallsInternal.GetShapeDepth();
                // The gap is a percentage of the column width. With columnWidth 40 and GapWidth
                // 150 this gives 60, and the column starts 30 pixels into its category.
                float columnSpacing = columnWidth * chart.GapWidth / 100f;

                for (int pointsLoop = 0; pointsLoop < maxPointsCount; pointsLoop++)
                {
                    int temppointsLoop = pointsLoop;
                    // Past 180 degrees of rotation the categories are visited from the last to the
                    // first. Only the visiting order changes, because each column's X still comes
                    // from its own index.
                    if (chart.Rotation > 180)
                        temppointsLoop = maxPointsCount - 1 - pointsLoop;

                    float offetOfCategory = categoryWidth * temppointsLoop;

                    float columnX = chart.WallsInternal.X + offetOfCategory + columnSpacing / 2;

                    // Collects this category's segments, so they can be drawn in the order
                    // AddShapeToList gives them rather than in series order.
                    ArrayList Shapes = new ArrayList();

                    IList seriesCollection = nSeries.GetSeriesByOrder();

                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[i];
                        int seriesIndex = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        int pointIndex = temppointsLoop;
                        // With a reversed category axis, a slot shows the mirrored point. With 5
                        // points, slot 0 draws point 4.
                        if (categoryAxis.IsPlotOrderReversed)
                            pointIndex = maxPointsCount - 1 - temppointsLoop;

                        ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                        // Missing, unplotted and #N/A points add no segment and no label, and the
                        // rest of the stack is still drawn.
                        if (point == null || point.NotPlotted || point.YValueIsErrorNA)
                            continue;

                        // The percent total for this point index is taken across all series. A
                        // zero total skips the series here, and since the total is the same for
                        // every series, the whole category ends up without segments.
                        double totalAll = ChartUtil.GetStackedPercentTotalAll(seriesCollection, pointIndex);
                        if (totalAll == 0.0)
                            continue;

                        double upYVal = point.YValue;
                        double downYVal = point.YValue;
                        // The helper rewrites upYVal and fills downYVal for series i. When it
                        // returns false, this series adds nothing to the category.
                        if (!ChartUtil.GetStackedPercentValTotal(ref upYVal, out downYVal, seriesCollection, i, pointIndex, valueAxis, totalAll))
                            continue;

                        // A value becomes a share of the total, scaled to the axis span and the
                        // wall height. With upYVal 30, totalAll 60, an axis of 0..100 and Height
                        // 300, this gives 30*100/60 = 50, then 50/100*300 = 150 pixels.
                        float upValueOffset = (float)(upYVal * 100 / totalAll / (maxValue - minValue) * chart.WallsInternal.Height);
                        float downValueOffset = (float)(downYVal * 100 / totalAll / (maxValue - minValue) * chart.WallsInternal.Height);

                        float columnY;
                        // The segment top is moved from the baseline by the difference of the two
                        // offsets. In the non-reversed case the height is negated, so the segment
                        // extends upward from columnY. With baseline 400, down 150 and up 60,
                        // columnY = 310 and the height is -60, which puts bottomY at 250.
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            columnY = categoryAxisY + (downValueOffset - upValueOffset);
                        }
                        else
                        {
                            columnY = categoryAxisY - (downValueOffset - upValueOffset);
                            upValueOffset = -upValueOffset;
                        }

                        float bottomY = columnY + upValueOffset;

                        // Both ends are clamped to the wall's vertical range. A segment that runs
                        // past the axis limits is cut off, and one lying wholly outside shrinks to
                        // zero height.
                        if (columnY > chart.WallsInternal.Y) columnY = chart.WallsInternal.Y;
                        if (columnY < chart.WallsInternal.Y - chart.WallsInternal.Height) columnY = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        if (bottomY > chart.WallsInternal.Y) bottomY = chart.WallsInternal.Y;
                        if (bottomY < chart.WallsInternal.Y - chart.WallsInternal.Height) bottomY = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        // The height is recomputed from the clamped ends. It keeps its sign, which
                        // is negative for upward segments on a normal axis.
                        upValueOffset = bottomY - columnY;

                        // The draw loop below reads this array by position and with casts: point,
                        // x, y, signed height, downYVal. The order and the types must match there.
                        object[] ShapeInfo = new object[] { point, columnX, columnY, upValueOffset, downYVal };
                        AddShapeToList(upYVal, ShapeInfo, Shapes, valueAxis);

                        // The label anchor uses the clamped geometry, so labels stay at the part
                        // of the segment that is actually drawn.
                        PointF center = GetDataLabelRectCenterForStack(chart, columnX, columnWidth, columnDepth, columnY, upValueOffset);

                        object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                        DataLabels.Add(DataLabelInfo);
                    }

                    // Alpha restarts at 1 for each category. It is passed by reference, so
                    // RenderShape3D can carry a changed value from one segment to the next.
                    double alpha = 1;
                    for (int shapeLoop = 0; shapeLoop < Shapes.Count; shapeLoop++)
                    {
                        object[] ShapeInfo = (object[])Shapes[shapeLoop];

                        ChartPointRender2003 point = (ChartPointRender2003)ShapeInfo[0];
                        RenderShape3D(g, point,
                            chart,
                            (float)ShapeInfo[1],
                            columnWidth,
                            columnDepth,
                            (float)ShapeInfo[2],
                            (float)ShapeInfo[3],
                            (double)ShapeInfo[4], ref alpha);
                    }
                    Shapes.Clear();

                    // The labels of a category are drawn right after its segments and before the
                    // next category's segments are drawn.
                    RenderDataLabelsForColumn3D(g, chart, DataLabels);
                    DataLabels.Clear();
                }
            }
        }

        /// <summary>
        /// Time-scale version of the 100% stacked columns. The date range of the category axis is
        /// split into base-unit slots, and each category label is placed in the slot its date falls
        /// in.
        /// </summary>
        private static void RenderTimeColumn3DStack100s(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            ArrayList DataLabels = new ArrayList();

            // The axis bounds are truncated to whole date serials before the base units between
            // them are counted.
            int max = (int)categoryAxis.MaxValue;
            int min = (int)categoryAxis.MinValue;
            TimeUnitChart unit = categoryAxis.BaseUnitScale;
            // One is added so both end dates get a slot. If GetCountOfbaseUnit yields 9 for the
            // range, the wall width is divided into 10 slots.
            int countOfbaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(unit, max, min, chart.IsDate1904) + 1;
            float categoryWidth = chart.WallsInternal.Width / countOfbaseUnit;

            double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            float columnWidth = chart.WallsInternal.GetShapeWidth(false, countOfbaseUnit, 1);

            float columnDepth = chart.WallsInternal.GetShapeDepth();
            float columnSpacing = columnWidth * chart.GapWidth / 100f;

            // The loop runs over the converted category labels, not over maxPointsCount, so the
            // number of labels decides how many categories are drawn.
            ArrayList categoryLabelsInt = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            for (int pointsLoop = 0, cnt = categoryLabelsInt.Count; pointsLoop < cnt; pointsLoop++)
            {
                int temppointsLoop = pointsLoop;
                // Past 180 degrees of rotation the labels are visited in reverse, which mirrors
                // the order used for ordinary categories.
                if (chart.Rotation > 180)
                    temppointsLoop = cnt - 1 - pointsLoop;
                // The label is read back as an int through its string form, normalised to the base
                // unit, and measured in base units from the axis minimum. That count is its slot
                // index, so labels that fall in the same slot are drawn at the same X.
                int xVal = int.Parse(categoryLabelsInt[temppointsLoop].ToString());
                xVal = AxisHelperChart2003.FormatDateTime(unit, xVal, chart.IsDate1904);
                int offsetOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(unit, xVal, (int)categoryAxis.MinValue, chart.IsDate1904);
                float offetOfCategory = (float)(categoryWidth * offsetOfBaseUnit);

                float columnX = chart.WallsInternal.X + columnSpacing / 2 + offetOfCategory;

                ArrayList Shapes = new ArrayList();

                IList seriesCollection = nSeries.GetSeriesByOrder();

                for (int i = 0; i < seriesCollection.Count; i++)
                {
                    SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[i];
                    int seriesIndex = aSeries.Index;
                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    int pointIndex = temppointsLoop;
                    if (categoryAxis.IsPlotOrderReversed)
                        pointIndex = cnt - 1 - temppointsLoop;

                    ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                    if (point == null || point.NotPlotted || point.YValueIsErrorNA)
                        continue;

                    double totalAll = ChartUtil.GetStackedPercentTotalAll(seriesCollection, pointIndex);
                    if (totalAll == 0.0)
                        continue;

                    double upYVal = point.YValue;
                    double downYVal = point.YValue;
                    if (!ChartUtil.GetStackedPercentValTotal(ref upYVal, out downYVal, seriesCollection, i, pointIndex, valueAxis, totalAll))
                        continue;

                    // The same percent-to-pixel scaling as the category version. For example, a
                    // 25% share on a 0..100 axis with Height 300 gives 75 pixels.
                    float upValueOffset = (float)(upYVal * 100 / totalAll / (maxValue - minValue) * chart.WallsInternal.Height);
                    float downValueOffset = (float)(downYVal * 100 / totalAll / (maxValue - minValue) * chart.WallsInternal.Height);

                    float columnY;
                    if (valueAxis.IsPlotOrderReversed)
                    {
                        columnY = categoryAxisY + (downValueOffset - upValueOffset);
                    }
                    else
                    {
                        columnY = categoryAxisY - (downValueOffset - upValueOffset);
                        upValueOffset = -upValueOffset;
                    }

                    float bottomY = columnY + upValueOffset;

                    // Clamps the segment to the walls, as in the category version, before the
                    // clamped height is stored.
                    if (columnY > chart.WallsInternal.Y) columnY = chart.WallsInternal.Y;
                    if (columnY < chart.WallsInternal.Y - chart.WallsInternal.Height) columnY = chart.WallsInternal.Y - chart.WallsInternal.Height;

                    if (bottomY > chart.WallsInternal.Y) bottomY = chart.WallsInternal.Y;
                    if (bottomY < chart.WallsInternal.Y - chart.WallsInternal.Height) bottomY = chart.WallsInternal.Y - chart.WallsInternal.Height;

                    upValueOffset = bottomY - columnY;

                    object[] ShapeInfo = new object[] { point, columnX, columnY, upValueOffset, downYVal };
                    AddShapeToList(upYVal, ShapeInfo, Shapes, valueAxis);

                    PointF center = GetDataLabelRectCenterForStack(chart, columnX, columnWidth, columnDepth, columnY, upValueOffset);

                    object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                    DataLabels.Add(DataLabelInfo);
                }

                // Each date slot starts a fresh alpha, which RenderShape3D may change between that
                // slot's segments.
                double alpha = 1;

                for (int shapeLoop = 0; shapeLoop < Shapes.Count; shapeLoop++)
                {
                    object[] ShapeInfo = (object[])Shapes[shapeLoop];

                    ChartPointRender2003 point = (ChartPointRender2003)ShapeInfo[0];
                    RenderShape3D(g, point,
                        chart,
                        (float)ShapeInfo[1],
                        columnWidth,
                        columnDepth,
                        (float)ShapeInfo[2],
                        (float)ShapeInfo[3],
                        (double)ShapeInfo[4], ref alpha);
                }
                Shapes.Clear();

                RenderDataLabelsForColumn3D(g, chart, DataLabels);
                DataLabels.Clear();
            }
        }

        /// <summary>
        /// Draws standard 3D columns, where each series gets its own depth row. RenderColumn3D
        /// receives the 1-based series index and the series count to pick that row. Each column is
        /// drawn and labelled before the next one.
        /// </summary>
        internal static void RenderColumn3Ds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesCount = nSeries.Count;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeColumn3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            else
            {
                // The depth, gap-depth and gap-width settings are percentages and are turned into
                // fractions here.
                float depthPercent = chart.DepthPercent / 100f;
                float gapDepth = chart.GapDepth / 100f;
                float gapWidth = chart.GapWidth / 100f;

                ArrayList DataLabel = new ArrayList();

                float categoryWidth = chart.WallsInternal.Width / maxPointsCount;

                double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

                // The column and its gap together fill the category. With categoryWidth 100 and
                // GapWidth 150, the column is 100/2.5 = 40 wide, the spacing is 60, and the column
                // covers 30..70 within the category.
                float columnWidth = categoryWidth / (1f + gapWidth);

                float columnSpacing = columnWidth * gapWidth;
                // The depth follows the category width. With categoryWidth 100, DepthPercent 100
                // and GapDepth 150, the column depth is 100*1/2.5 = 40.
                float columnDepth = categoryWidth * depthPercent / (1f + gapDepth);

                IList seriesCollection = nSeries.GetSeriesByOrder();

                // The rotation quadrant picks the loop nesting. In [0,90) and [180,270) series are
                // the outer loop, and in [90,180) and [270,360) categories are. A rotation outside
                // 0..360 matches neither branch, and nothing is drawn.
                if ((chart.Rotation >= 0 && chart.Rotation < 90) ||
                    (chart.Rotation >= 180 && chart.Rotation < 270))
                {
                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        // Series start from the last one. In [180,270) the order is flipped back
                        // to first-to-last, and a reversed series axis flips it once more. With 3
                        // series at 30 degrees the order is 2,1,0, at 200 degrees it is 0,1,2, and
                        // at 200 degrees with a reversed series axis it is 2,1,0.
                        int seriesLoop = seriesCollection.Count - 1 - i;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }

                        SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];
                        int seriesIndex = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        for (int pointsLoop = 0; pointsLoop < maxPointsCount; pointsLoop++)
                        {
                            int temppointsLoop = pointsLoop;
                            // In the [180,270) quadrant the categories inside each series are also
                            // visited from right to left.
                            if (chart.Rotation >= 180 && chart.Rotation < 270)
                            {
                                temppointsLoop = maxPointsCount - 1 - temppointsLoop;
                            }
                            float offetOfCategory = categoryWidth * (temppointsLoop);

                            float columnX = offetOfCategory + columnSpacing / 2;
                            columnX = chart.WallsInternal.X + columnX;
                            int pointIndex = temppointsLoop;
                            // A reversed category axis draws the mirrored point in this slot, as
                            // in the stacked version.
                            if (categoryAxis.IsPlotOrderReversed)
                                pointIndex = maxPointsCount - 1 - temppointsLoop;
                            ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                            if (point == null || point.NotPlotted || point.YValueIsErrorNA)
                                continue;

                            // The height runs from the crossing value to the limited Y value,
                            // scaled to the wall. With the crossing value 0, a value of 50, an
                            // axis of 0..100 and Height 300, the height is -150, so a value above
                            // the crossing gives a negative height. A reversed value axis flips
                            // the sign.
                            double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                            float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                columnHeight = -columnHeight;
                            }

                            // The column is drawn in the depth row given by the 1-based series
                            // index, out of the total number of series.
                            RenderColumn3D(g, point, chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            PointF center = GetDataLabelRectCenter(chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            // The label list is emptied and refilled with this single point, so
                            // each label is drawn right after its own column and before the next
                            // column.
                            DataLabel.Clear();
                            object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                            DataLabel.Add(DataLabelInfo);

                            RenderDataLabelsForColumn3D(g, chart, DataLabel);
                        }
                    }
                }
                else if ((chart.Rotation >= 90 && chart.Rotation < 180) ||
                    (chart.Rotation >= 270 && chart.Rotation < 360))
                {
                    // In this quadrant each category is finished across all series before moving
                    // on. In [270,360) the categories run from right to left.
                    for (int pointsLoop = 0; pointsLoop < maxPointsCount; pointsLoop++)
                    {
                        int temppointsLoop = pointsLoop;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            temppointsLoop = maxPointsCount - 1 - temppointsLoop;
                        }
                        float offetOfCategory = categoryWidth * (temppointsLoop);

                        float columnX = offetOfCategory + columnSpacing / 2;

                        columnX = chart.WallsInternal.X + columnX;
                        for (int i = 0; i < seriesCollection.Count; i++)
                        {
                            // Series run first to last. They are flipped in [270,360) and flipped
                            // again by a reversed series axis.
                            int seriesLoop = i;
                            if (chart.Rotation >= 270 && chart.Rotation < 360)
                            {
                                seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                            }
                            if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                            {
                                seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                            }
                            SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];
                            int seriesIndex = aSeries.Index;
                            ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                            int pointIndex = temppointsLoop;
                            if (categoryAxis.IsPlotOrderReversed)
                                pointIndex = maxPointsCount - 1 - temppointsLoop;
                            ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                            if (point == null || point.NotPlotted || point.YValueIsErrorNA)
                                continue;

                            // The same height formula as the other quadrant. Both quadrants must
                            // keep the same sign rules for reversed axes.
                            double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                            float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                columnHeight = -columnHeight;
                            }

                            RenderColumn3D(g, point, chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            PointF center = GetDataLabelRectCenter(chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            DataLabel.Clear();
                            object[] dataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                            DataLabel.Add(dataLabelInfo);

                            RenderDataLabelsForColumn3D(g, chart, DataLabel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Time-scale version of the standard 3D columns. The geometry and quadrant ordering match
        /// RenderColumn3Ds, but X comes from each label's base-unit offset from the axis minimum,
        /// and the category loop runs over the label count.
        /// </summary>
        private static void RenderTimeColumn3Ds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesCount = nSeries.Count;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;

            float depthPercent = chart.DepthPercent / 100f;
            float gapDepth = chart.GapDepth / 100f;
            float gapWidth = chart.GapWidth / 100f;

            ArrayList DataLabel = new ArrayList();

            int max = (int)categoryAxis.MaxValue;
            int min = (int)categoryAxis.MinValue;
            TimeUnitChart unit = categoryAxis.BaseUnitScale;
            // Adds one slot so both end dates of the axis range have room. The wall width is then
            // split evenly among the slots.
            int countOfbaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(unit, max, min, chart.IsDate1904) + 1;
            float categoryWidth = chart.WallsInternal.Width / countOfbaseUnit;

            double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // The column width and depth formulas are the same as in the category version, but
            // they are based on the slot width.
            float columnWidth = categoryWidth / (1f + gapWidth);

            float columnSpacing = columnWidth * gapWidth;
            float columnDepth = categoryWidth * depthPercent / (1f + gapDepth);

            IList seriesCollection = nSeries.GetSeriesByOrder();
            ArrayList categoryLabelsInt = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int countLoop = categoryLabelsInt.Count;
            // The quadrant split follows RenderColumn3Ds: series are the outer loop in [0,90) and
            // [180,270), and dates are the outer loop otherwise.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) ||
                (chart.Rotation >= 180 && chart.Rotation < 270))
            {
                for (int i = 0; i < seriesCollection.Count; i++)
                {
                    int seriesLoop = seriesCollection.Count - 1 - i;
                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                    }
                    if (seriesAxis.IsPlotOrderReversed)
                    {
                        seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                    }

                    SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];
                    int seriesIndex = aSeries.Index;
                    ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                    for (int pointsLoop = 0; pointsLoop < countLoop; pointsLoop++)
                    {
                        int temppointsLoop = pointsLoop;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            temppointsLoop = countLoop - 1 - temppointsLoop;
                        }
                        // Converts the label to a slot index counted in base units from the
                        // category axis minimum, then multiplies by the slot width.
                        int xVal = int.Parse(categoryLabelsInt[temppointsLoop].ToString());
                        xVal = AxisHelperChart2003.FormatDateTime(unit, xVal, chart.IsDate1904);
                        int offsetOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(unit, xVal, (int)categoryAxis.MinValue, chart.IsDate1904);
                        float offetOfCategory = (float)(categoryWidth * offsetOfBaseUnit);

                        float columnX = offetOfCategory + columnSpacing / 2; ;
                        columnX = chart.WallsInternal.X + columnX;
                        int pointIndex = temppointsLoop;
                        if (categoryAxis.IsPlotOrderReversed)
                            pointIndex = countLoop - 1 - temppointsLoop;

                        ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                        // Only missing and unplotted points are skipped here. Any other point,
                        // whatever its Y value, goes on to GetLimitYValue and is drawn.
                        if (point == null || point.NotPlotted)
                            continue;

                        double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                        float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            columnHeight = -columnHeight;
                        }

                        RenderColumn3D(g, point, chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                        PointF center = GetDataLabelRectCenter(chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                        // One label per column, drawn right after that column, as in the category
                        // version.
                        DataLabel.Clear();
                        object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                        DataLabel.Add(DataLabelInfo);

                        RenderDataLabelsForColumn3D(g, chart, DataLabel);
                    }
                }
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) ||
            (chart.Rotation >= 270 && chart.Rotation < 360))
            {
                for (int pointsLoop = 0; pointsLoop < countLoop; pointsLoop++)
                {
                    int temppointsLoop = pointsLoop;
                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        temppointsLoop = countLoop - 1 - temppointsLoop;
                    }
                    // In the dates-outer quadrant, each label's slot is computed once and then
                    // shared by all series drawn at that date.
                    int xVal = int.Parse(categoryLabelsInt[temppointsLoop].ToString());
                    xVal = AxisHelperChart2003.FormatDateTime(unit, xVal, chart.IsDate1904);
                    int offsetOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(unit, xVal, (int)categoryAxis.MinValue, chart.IsDate1904);
                    float offetOfCategory = (float)(categoryWidth * offsetOfBaseUnit);

                    float columnX = offetOfCategory + columnSpacing / 2;

                    columnX = chart.WallsInternal.X + columnX;
                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        int seriesLoop = i;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }
                        if (seriesAxis.IsPlotOrderReversed)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }
                        SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];
                        int seriesIndex = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        int pointIndex = temppointsLoop;
                        if (categoryAxis.IsPlotOrderReversed)
                            pointIndex = countLoop - 1 - temppointsLoop;

                        ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                        // The skip rule is the same as in the other quadrant: only null and
                        // unplotted points are left out.
                        if (point == null || point.NotPlotted)
                            continue;

                        double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                        float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            columnHeight = -columnHeight;
                        }

                        RenderColumn3D(g, point, chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                        PointF center = GetDataLabelRectCenter(chart, categoryAxisY, columnHeight, columnX, columnWidth, columnDepth, seriesIndex + 1, seriesCollection.Count);

                        DataLabel.Clear();
                        object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, center };
                        DataLabel.Add(DataLabelInfo);

                        RenderDataLabelsForColumn3D(g, chart, DataLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Draws 3D line ribbons, one series at a time. Points are collected per series into
        /// CentralPoints, with null entries at gaps. The whole series is passed to RenderLine3D,
        /// and then that series' labels are drawn.
        /// </summary>
        internal static void RenderLine3Ds(AbstractGraphics g, ChartRender2003 chart, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesCount = nSeries.Count;
            AxisRender2003 valueAxis = chart.ValueAxisInternal;
            AxisRender2003 categoryAxis = chart.CategoryAxisInternal;

            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeLine3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            else
            {
                float depthPercent = chart.DepthPercent / 100f;
                float gapDepth = chart.GapDepth / 100f;

                ArrayList DataLabel = new ArrayList();

                double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
                double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
                categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

                int lp = 0;
                // A data table forces between-category placement even when the axis is set to
                // place points on the tick marks.
                bool isBetweenCategories = categoryAxis.AxisBetweenCategories || chart.IsDataTableShown;
                // Between categories, each point sits in the middle of its own slot. Otherwise,
                // points sit on slot boundaries, so there is one slot fewer than there are points.
                // With width 600 and 4 points this gives slots of 150 with X at 75, 225, 375 and
                // 525 in the first case, and slots of 200 with X at 0, 200, 400 and 600 in the
                // second.
                if (isBetweenCategories)
                {
                    lp = maxPointsCount;
                }
                else
                {
                    lp = maxPointsCount - 1;
                    // A single point would give zero intervals. Forcing one interval keeps the
                    // width division finite.
                    if (lp == 0) lp = 1;
                }

                float categoryWidth = chart.WallsInternal.Width / lp;

                // The ribbon depth uses the same formula as the column depth. There is no gap
                // width here, because lines have no column width.
                float columnDepth = categoryWidth * depthPercent / (1f + gapDepth);

                ArrayList CentralPoints = new ArrayList();
                IList seriesCollection = nSeries.GetSeriesByOrder();

                // The same quadrant split and series ordering as RenderColumn3Ds. Here, though, a
                // series is always the outer loop, because each one is drawn as a single line.
                if ((chart.Rotation >= 0 && chart.Rotation < 90) ||
                    (chart.Rotation >= 180 && chart.Rotation < 270))
                {
                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        int seriesLoop = seriesCollection.Count - 1 - i;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }

                        SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];

                        int seriesIndex = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        for (int pointsLoop = 0; pointsLoop < maxPointsCount; pointsLoop++)
                        {
                            int temppointsLoop = pointsLoop;
                            if (chart.Rotation >= 180 && chart.Rotation < 270)
                            {
                                temppointsLoop = maxPointsCount - 1 - temppointsLoop;
                            }
                            float offetOfCategory = categoryWidth * (temppointsLoop);

                            float lineX = offetOfCategory;
                            lineX = chart.WallsInternal.X + lineX;
                            if (isBetweenCategories)
                            {
                                // Moves the point to the centre of its slot, matching the slot
                                // count chosen above.
                                lineX += categoryWidth / 2;
                            }

                            int pointIndex = temppointsLoop;
                            if (categoryAxis.IsPlotOrderReversed)
                                pointIndex = maxPointsCount - 1 - temppointsLoop;

                            ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                            // Adds a null so RenderLine3D sees the gap at this position.
                            if (point == null || point.NotPlotted)
                            {
                                CentralPoints.Add(null);
                                continue;
                            }

                            double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                            float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                columnHeight = -columnHeight;
                            }

                            // Each entry pairs the point with the PointF array returned by
                            // GetLine3DPoints for that position and depth row. RenderLine3D reads
                            // the entries in this order.
                            object[] nReturn = new object[2];
                            nReturn[0] = point;
                            nReturn[1] = GetLine3DPoints(g, chart, categoryAxisY, columnHeight, lineX, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            CentralPoints.Add(nReturn);

                            // Picks which of the returned points anchors the label. Rotations in
                            // [90,270) use the second point, and all others use the first.
                            int min = 0;
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                min = 1;
                            }

                            object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, ((PointF[])nReturn[1])[min] };
                            DataLabel.Add(DataLabelInfo);
                        }

                        // The series' line is drawn once all of its positions are collected. Both
                        // lists are then cleared, so the next series starts empty.
                        RenderLine3D(g, chart, CentralPoints);
                        CentralPoints.Clear();
                        RenderDataLabelsForColumn3D(g, chart, DataLabel);
                        DataLabel.Clear();
                    }
                }
                else if ((chart.Rotation >= 90 && chart.Rotation < 180) ||
                    (chart.Rotation >= 270 && chart.Rotation < 360))
                {
                    // In these quadrants the series run first to last. They are flipped in
                    // [270,360) and flipped again by a reversed series axis, while the points
                    // inside each series follow the same rotation rule.
                    for (int i = 0; i < seriesCollection.Count; i++)
                    {
                        int seriesLoop = i;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            seriesLoop = seriesCollection.Count - 1 - seriesLoop;
                        }

                        SeriesRender2003 aSeries = (SeriesRender2003)seriesCollection[seriesLoop];

                        int seriesIndex = aSeries.Index;
                        ChartPointCollectionRender2003 points = aSeries.PointsInternal;
                        for (int pointsLoop = 0; pointsLoop < maxPointsCount; pointsLoop++)
                        {
                            int temppointsLoop = pointsLoop;
                            // In [270,360) the positions along the line are visited from right to
                            // left, but each one keeps its own X.
                            if (chart.Rotation >= 270 && chart.Rotation < 360)
                            {
                                temppointsLoop = maxPointsCount - 1 - temppointsLoop;
                            }
                            float offetOfCategory = categoryWidth * (temppointsLoop);

                            float lineX = offetOfCategory;

                            lineX = chart.WallsInternal.X + lineX;
                            if (isBetweenCategories)
                            {
                                lineX += categoryWidth / 2;
                            }

                            int pointIndex = temppointsLoop;
                            if (categoryAxis.IsPlotOrderReversed)
                                pointIndex = maxPointsCount - 1 - temppointsLoop;

                            ChartPointRender2003 point = points.getInternalChartPoint(pointIndex);

                            // As in the branch above, a missing point adds a null entry, so the
                            // line breaks there instead of bridging the gap.
                            if (point == null || point.NotPlotted)
                            {
                                CentralPoints.Add(null);
                                continue;
                            }

                            // Point heights use the same crossing-based formula and sign rule as
                            // the columns, so lines and columns line up on a shared axis.
                            double _limitYValue = valueAxis.GetLimitYValue(point.YValue);
                            float columnHeight = (float)((categoryAxisCrossAt - _limitYValue) / (maxValue - minValue) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                columnHeight = -columnHeight;
                            }

                            object[] nReturn = new object[2];
                            nReturn[0] = point;
                            nReturn[1] = GetLine3DPoints(g, chart, categoryAxisY, columnHeight, lineX, columnDepth, seriesIndex + 1, seriesCollection.Count);

                            CentralPoints.Add(nReturn);

                            // The label anchor index follows the same rotation rule as the other
                            // branch. In this branch it only comes into play for rotations from 90
                            // up to 180.
                            int min = 0;
                            if (chart.Rotation >= 90 && chart.Rotation < 270)
                            {
                                min = 1;
                            }

                            object[] DataLabelInfo = new object[] { seriesIndex, pointIndex, ((PointF[])nReturn[1])[min] };
                            DataLabel.Add(DataLabelInfo);
                        }

                        // As in the first branch, each series is drawn and labelled before the
                        // next series is processed.
                        RenderLine3D(g, chart, CentralPoints);
                        CentralPoints.Clear();
                        RenderDataLabelsForColumn3D(g, chart, DataLabel);
                        DataLabel.Clear();
                    }
                }
            }
        }
    }
}
