/*
 * Draws 3-D charts onto an AbstractGraphics: 100% stacked columns, columns with one depth row per
 * series, and 3-D lines. Each entry method hands off to a time-scale variant when the category
 * axis is a time scale. Every method turns values into pixel heights inside the WallsInternal
 * rectangle and walks the categories and series in an order set by chart.Rotation and by axis
 * reversal. It draws through RenderShape3D, RenderColumn3D or RenderLine3D. It returns an
 * ArrayList of object[] records holding the series index, the point index, and label-center and
 * leader-line anchor points for each plotted point.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2007
    {
        #region Methods
        /// <summary>
        /// Draws a 100% stacked 3-D column chart and returns one label record per plotted point.
        /// Unlike the other entry methods, it works out the category-axis row itself from the wall
        /// rectangle and passes that row to the time-scale variant. Inside each category, every
        /// series' segment is collected first and drawn only after all series have been visited.
        /// The segments of one column are therefore drawn together and share one shadow scale.
        /// </summary>
        internal static ArrayList RenderColumn3DStack100S(AbstractGraphics g, ChartRender2007 chart, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count; //Series Count

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;

            float categoryAxisY = 0;
                        
            // WallsInternal.Y is the bottom edge and Y - Height the top. The axis row sits at the
            // fraction max/(max - min) of the height, measured down from the top in normal order
            // and up from the bottom when reversed. With max 100, min -50 and a 300-pixel wall,
            // the fraction is 2/3. The row lands 200 pixels below the top in normal order, or 200
            // pixels above the bottom when reversed.
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                categoryAxisY = chart.WallsInternal.Y - (float)Math.Abs((valueAxis.MaxValue) / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height;
            }
            else
            {
                categoryAxisY = chart.WallsInternal.Y - chart.WallsInternal.Height + (float)Math.Abs((valueAxis.MaxValue) / ((float)(valueAxis.MaxValue - valueAxis.MinValue))) * chart.WallsInternal.Height;
            }

            // A time-scale category axis places columns by date distance rather than by point
            // index, so it takes a separate path that reuses the axis row just computed.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeColumn3DStack100S(g, chart, categoryAxisY, categoryAxisCrossAt);
            }

            ArrayList labelsCenterAndLeaderlines = new ArrayList();
            // Each category owns an equal slice of the wall width; for example, 600 pixels over 4
            // categories gives 150 pixels per slice.
            float oneSeriesTotalWidth = chart.WallsInternal.Width / maxPointsCount;

            // On a logarithmic axis the bounds are moved into log space, so that maxValue -
            // minValue below is the span actually drawn.
            double maxValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // The column width comes from the wall helper for maxPointsCount categories. The gap
            // is that width times the GapWidth percentage, and half of it offsets each column from
            // the start of its slice.
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, maxPointsCount, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gap = shapeWidth * chart.GapWidth / 100.0f;
            // GetSeriesByOrder fixes the stacking order; the position j in this list, not
            // series.Index, is passed to the stacking helper as the stacking position.
            IList indexs = seriesCollection.GetSeriesByOrder();
            for (int i = 0; i < maxPointsCount; i++)//for each category
            {
                // When Rotation exceeds 180 the categories are visited from last to first, but
                // each one keeps its own slice because step, not i, sets pointX.
                int step = i;
                if (chart.Rotation > 180) step = maxPointsCount - 1 - i;
                float pointX = chart.WallsInternal.X + oneSeriesTotalWidth * step + gap / 2;
                ArrayList vs = new ArrayList(); //存储每个ChartPoint的一些信息，用于最后的渲染阴影
                double shadowScale; //每个chartPoint进行阴影渲染的尺寸的比例值

                for (int j = 0; j < indexs.Count; j++) //for each series
                {
                    SeriesRender2007 series = (SeriesRender2007)indexs[j];
                    int index = series.Index;
                    ChartPointCollectionRender2007 points = series.PointsInternal;

                    // xIndex picks which data point fills slice step; with a reversed category
                    // axis it comes from the mirrored end, so slice 0 of 5 shows point 4.
                    int xIndex = step;
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xIndex = maxPointsCount - 1 - step;
                    }

                    ChartPointRender2007 point = points.getInternalChartPoint(xIndex);
                    int zIndex = j;

                    // A missing point, or one flagged NotPlotted, adds neither a segment nor a
                    // label record.
                    if (point != null && !point.NotPlotted)
                    {
                        // The total across all series for this point is the 100% reference. A zero
                        // total cannot be scaled, so the point is skipped.
                        double totalValue = ChartUtil.GetStackedPercentTotalAll(indexs, xIndex);
                        if (totalValue == 0) continue;

                        double temY = point.YValue;
                        double tempX = temY;
                        // GetStackedPercentValTotal can rewrite temY and supplies tempX; together
                        // they fix where this segment starts and ends. When it returns false the
                        // point is skipped.
                        bool flag = ChartUtil.GetStackedPercentValTotal(ref temY, out tempX, indexs, zIndex, xIndex, valueAxis, totalValue);
                        if (!flag) continue;
                        // Both values are divided by the total and then by the axis span, so on a
                        // 0..1 axis a share of 0.3 on a 300-pixel wall becomes 90 pixels.
                        float height = (float)(((temY / totalValue) / (maxValue - minValue)) * chart.WallsInternal.Height);
                        float height2 = (float)(((tempX / totalValue) / (maxValue - minValue)) * chart.WallsInternal.Height);
                        float cubeTop;

                        // Reversed order keeps height positive and the segment extends downward
                        // from cubeTop. In normal order the segment runs upward from categoryAxisY
                        // - (height2 - height), and height is negated because screen Y grows
                        // downward. With a 100-pixel wall on a 0..1 axis, total 10, temY 3 and
                        // tempX 5: height is 30 and height2 is 50. cubeTop ends 20 pixels above
                        // the axis row and the stored height is -30.
                        if (valueAxis.IsPlotOrderReversed)
                        {
                            cubeTop = categoryAxisY + (height2 - height);
                        }
                        else
                        {
                            cubeTop = categoryAxisY - (height2 - height);
                            height = -height;
                        }

                        #region 对两个阴影上下边界进行判断
                        // Both ends are clamped to the wall band [Y - Height, Y] before the height
                        // is rebuilt from them. A segment that overshoots the wall is cut to its
                        // visible part, and one lying wholly outside ends with zero height.
                        float shadowBottom = cubeTop + height;

                        if (cubeTop > chart.WallsInternal.Y)
                            cubeTop = chart.WallsInternal.Y;

                        if (cubeTop < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            cubeTop = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        if (shadowBottom > chart.WallsInternal.Y)
                            shadowBottom = chart.WallsInternal.Y;

                        if (shadowBottom < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shadowBottom = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        height = shadowBottom - cubeTop;
                        #endregion

                        // The tuple holds point, x, top, height and tempX in the positions
                        // RenderShape3D reads them from below; reordering it breaks the casts in
                        // the drawing loop.
                        object[] v1 = new object[] { point, pointX, cubeTop, height, tempX };

                        // AddShapeToList receives temY, the value axis and the list vs. Nothing in
                        // vs is drawn until every series of this category has been handled.
                        AddShapeToList((double)temY, v1, vs, valueAxis);

                        PointF cubeDataLabelRectCenter = GetDataLabelRectCenterForStack(chart, pointX, shapeWidth, shapeDepth, cubeTop, height);

                        // Smooth-shaped series anchor their leader lines at zero depth instead of
                        // the full shape depth.
                        float depth = shapeDepth;
                        if (series.IsSmoothShape())
                            depth = 0;

                        // The leader anchors are taken at the left and right edges of the column,
                        // at half the segment height measured from categoryAxisY.
                        PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX, depth, categoryAxisY + height / 2);
                        PointF leaderLineCenter2 = GetDataLabelRectLeaderline(chart, pointX + shapeWidth, depth, categoryAxisY + height / 2);

                        // Record layout: series index, point index, label center, then the two
                        // leader anchors.
                        object[] v2 = new object[] { index, xIndex, cubeDataLabelRectCenter, leaderLineCenter, leaderLineCenter2 };
                        labelsCenterAndLeaderlines.Add(v2);
                    }
                }
                // shadowScale restarts at 1 for each category and is passed by reference. Each
                // RenderShape3D call therefore sees whatever value the previous segment of the
                // same column left.
                shadowScale = 1;
                for (int m = 0; m < vs.Count; m++)
                {
                    object[] v = (object[])vs[m];
                    ChartPointRender2007 p = (ChartPointRender2007)v[0];
                    RenderShape3D(g, p, chart, (float)v[1], shapeWidth, shapeDepth, (float)v[2], (float)v[3], (double)v[4], ref shadowScale);
                }
                vs.Clear();  //清空，存储下一个category的chartpoint信息
            }

            return labelsCenterAndLeaderlines;
        }

        /// <summary>
        /// Time-scale form of the 100% stacked column chart. Slices are one base time unit wide,
        /// and each category is placed by how many units its date lies after the axis minimum, so
        /// gaps in the dates leave empty slices. Stacking, clamping, deferred drawing and label
        /// records work as in RenderColumn3DStack100S, using the axis row that method passes in.
        /// </summary>
        private static ArrayList RenderTimeColumn3DStack100S(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count; //Series Count

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            ArrayList labelsCenterAndLeaderlines = new ArrayList();
            // On a time axis MaxValue and MinValue are date serials, truncated to whole numbers
            // here. The slice count is the helper's unit count between them plus one: if it counts
            // 4 units, there are 5 slices, and a 500-pixel wall gives 100 pixels each.
            int maxPointsCount = (int)categoryAxis.MaxValue;
            int minPointCount = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            int countOfUnit = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxPointsCount, minPointCount, chart.IsDate1904) + 1;
            float oneCategoryTotalWidth = chart.WallsInternal.Width / (countOfUnit);

            double maxValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;

            // The column width is computed for countOfUnit slots rather than for the number of
            // points.
            float shapeWidth = chart.WallsInternal.GetShapeWidth(false, countOfUnit, 1);
            float shapeDepth = chart.WallsInternal.GetShapeDepth();
            float gap = shapeWidth * chart.GapWidth / 100.0f;

            IntArrayList intPoints; //记录点序列
            // The category labels are converted to integer date values, honouring the 1904 date
            // system. Their count, not the slot count, drives the category loop.
            intPoints = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            int pointCount = intPoints.Count;
            for (int i = 0; i < pointCount; i++)//for each category, i就是categoyr的编号
            {
                // A Rotation over 180 visits the categories backwards; step indexes the date list
                // and, unless the category axis is reversed, the data points too.
                int step = i;
                if (chart.Rotation > 180) step = pointCount - 1 - i;
                // The date is normalised to the base unit, and its whole-unit distance from the
                // axis minimum becomes the x offset. A date 2 units past the minimum with
                // 100-pixel slices starts at X + 200 + gap/2.
                int timeValue = intPoints[step];
                //收集时分秒
                timeValue = AxisHelperChart2007.FormatDateTime(baseUnit, timeValue, chart.IsDate1904);

                //同一横坐标下的值

                int offOfOffset = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, timeValue, (int)categoryAxis.MinValue, chart.IsDate1904);

                float offset = (float)(oneCategoryTotalWidth * offOfOffset);
                float pointX = chart.WallsInternal.X + gap / 2 + offset;

                ArrayList vs = new ArrayList(); //存储每个ChartPoint的一些信息，用于最后的渲染阴影
                double shadowScale; //每个chartPoint进行阴影渲染的尺寸的比例值
                //按照指定顺序得到所有点
                IList indexs = seriesCollection.GetSeriesByOrder();
                for (int j = 0; j < indexs.Count; j++) //for each series
                {
                    SeriesRender2007 series = (SeriesRender2007)indexs[j];
                    int index = series.Index;
                    ChartPointCollectionRender2007 points = series.PointsInternal;
                    int xIndex = step;
                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        xIndex = pointCount - 1 - step;
                    }
                    ChartPointRender2007 point = points.getInternalChartPoint(xIndex);
                    int zIndex = j;

                    if (point != null && !point.NotPlotted)
                    {
                        // As in the non-time form, a zero total or a false result from
                        // GetStackedPercentValTotal skips the point without adding a label record.
                        double totalValue = ChartUtil.GetStackedPercentTotalAll(indexs, xIndex);
                        if (totalValue == 0) continue;

                        double temY = point.YValue;
                        double tempX = temY;
                        bool flag = ChartUtil.GetStackedPercentValTotal(ref temY, out tempX, indexs, zIndex, xIndex, valueAxis, totalValue);
                        if (!flag) continue;
                        // Heights use the same share-of-total scaling and the same segment
                        // placement as the non-time form.
                        float height = (float)(((temY / totalValue) / (maxValue - minValue)) * chart.WallsInternal.Height);
                        float height2 = (float)(((tempX / totalValue) / (maxValue - minValue)) * chart.WallsInternal.Height);
                        float cubeTop;

                        if (valueAxis.IsPlotOrderReversed)
                        {
                            cubeTop = categoryAxisY + (height2 - height);
                        }
                        else
                        {
                            cubeTop = categoryAxisY - (height2 - height);
                            height = -height;
                        }

                        #region 对两个阴影上下边界进行判断
                        // Clamping keeps every segment inside the wall band even when the axis
                        // bounds cut off part of the stack.
                        float shadowBottom = cubeTop + height;

                        if (cubeTop > chart.WallsInternal.Y)
                            cubeTop = chart.WallsInternal.Y;

                        if (cubeTop < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            cubeTop = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        if (shadowBottom > chart.WallsInternal.Y)
                            shadowBottom = chart.WallsInternal.Y;

                        if (shadowBottom < chart.WallsInternal.Y - chart.WallsInternal.Height)
                            shadowBottom = chart.WallsInternal.Y - chart.WallsInternal.Height;

                        height = shadowBottom - cubeTop;
                        #endregion

                        // The same positional tuple layout as the non-time form, read back by
                        // index in the drawing loop below.
                        object[] v1 = new object[] { point, pointX, cubeTop, height, tempX };

                        AddShapeToList((double)temY, v1, vs, valueAxis);

                        PointF cubeDataLabelRectCenter = GetDataLabelRectCenterForStack(chart, pointX, shapeWidth, shapeDepth, cubeTop, height);

                        float depth = shapeDepth;
                        if (series.IsSmoothShape())
                            depth = 0;

                        PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX, depth, categoryAxisY + height / 2);
                        PointF leaderLineCenter2 = GetDataLabelRectLeaderline(chart, pointX + shapeWidth, depth, categoryAxisY + height / 2);

                        object[] v2 = new object[] { index, xIndex, cubeDataLabelRectCenter, leaderLineCenter, leaderLineCenter2 };
                        labelsCenterAndLeaderlines.Add(v2);
                    }
                }

                // shadowScale restarts at 1 for each date and is shared by reference across that
                // date's segments.
                shadowScale = 1;
                for (int m = 0; m < vs.Count; m++)
                {
                    object[] v = (object[])vs[m];
                    ChartPointRender2007 p = (ChartPointRender2007)v[0];
                    RenderShape3D(g, p, chart, (float)v[1], shapeWidth, shapeDepth, (float)v[2], (float)v[3], (double)v[4], ref shadowScale);
                }
                vs.Clear();  //清空，存储下一个category的chartpoint信息
            }

            return labelsCenterAndLeaderlines;
        }
        /// <summary>
        /// Renders the 3-D column charts.
        /// </summary>
        internal static ArrayList RenderColumn3Ds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            // Draws each series as its own row of columns, at depth row index + 1 out of
            // indexs.Count, and returns one label record per plotted point. The caller supplies
            // the axis row categoryAxisY.
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count; //Series Count
            AxisRender2007 valueAxis = chart.ValueAxisInternal;

            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            // A time-scale category axis is handed to RenderTimeColumn3Ds with the same axis row
            // and crossing value.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeColumn3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            // The three chart percentages become fractions: column depth relative to the slot, gap
            // between depth rows, and gap between columns.
            float depth = chart.DepthPercent / 100.0f;
            float guage = chart.GapDepth / 100.0f;
            float gap = chart.GapWidth / 100.0f;

            ArrayList labelsCenterAndLeaderlines = new ArrayList();

            float oneSeriesTotalWidth = chart.WallsInternal.Width / maxPointsCount;

            double maxValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // Column plus gap fills the slot exactly. With a 100-pixel slot and GapWidth 150, gap
            // is 1.5, the column is 40 wide and the gap 60, and pointX leaves 30 on each side.
            // Depth uses the same slot: DepthPercent 100 with GapDepth 150 gives 100 * 1 / 2.5 =
            // 40.
            float shapeWidth = oneSeriesTotalWidth / (1 + gap);
            float gapWidth = shapeWidth * gap;
            float shapeDepth = oneSeriesTotalWidth * depth / (1 + guage);

            // The drawing order depends on the rotation range. For [0,90) and [180,270) the series
            // loop is outermost; for [90,180) and [270,360) the category loop is. A rotation
            // outside 0 to 360 matches neither branch, so nothing is drawn and an empty list is
            // returned.
            IList indexs = seriesCollection.GetSeriesByOrder();

            //Work out in which order need to print series.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || ((chart.Rotation >= 180) && (chart.Rotation < 270)))
            {
                // In [0,90) the series go from last to first. In [180,270) a second flip restores
                // first to last and the categories run right to left. A reversed series axis flips
                // the series order once more. With 3 series at rotation 200, s = 0 gives step 2,
                // then 0, so series 0 is drawn first.
                for (int s = 0; s < indexs.Count; s++)//for each Series
                {
                    //if [rotation <90] draw from last to first;
                    //if [rotation >180] draw from first to last;

                    int step = indexs.Count - 1 - s;
                    if (chart.Rotation >= 180 && chart.Rotation < 270) step = (indexs.Count - 1 - step);

                    //reverse order
                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        step = indexs.Count - 1 - step;
                    }
                    SeriesRender2007 series = (SeriesRender2007)indexs[step];

                    int index = series.Index;
                    ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
                    for (int i = 0; i < maxPointsCount; i++) //for each category
                    {
                        int pointnumber = i;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            pointnumber = maxPointsCount - 1 - i;
                        }

                        // pointX follows the visiting position pointnumber. num, mirrored when the
                        // category axis is reversed, chooses which point's data goes there.
                        float pointX = oneSeriesTotalWidth * pointnumber + gapWidth / 2;
                        pointX = chart.WallsInternal.X + pointX; //Chart left + space
                        int num = pointnumber;
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            num = maxPointsCount - 1 - pointnumber;
                        }

                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(num);
                        if (point != null && !point.NotPlotted)
                        {
                            // GetLimitYValue is applied to the raw value before scaling. The
                            // height is Reduce2Double of the crossing value and that value,
                            // divided by the axis span and multiplied by the wall height, then
                            // negated for a reversed value axis.
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            float height = (float)((UtilDrawing.Reduce2Double(categoryAxisCrossAt, originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height;//使高度反转
                            }
                            // index + 1 and indexs.Count give the series' depth row out of all
                            // rows; index is series.Index, not the loop position.
                            RenderColumn3D(g, point, chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count);

                            // isBelow stays true unless Reduce2Double(height, 0) is positive, so a
                            // zero-height column counts as below. The flag goes into both the
                            // label center and the label record.
                            bool isBelow = true;
                            if (UtilDrawing.Reduce2Double(height, 0) > 0)
                            {
                                isBelow = false;
                            }

                            PointF cubeDataLabelRectCenter = GetDataLabelRectCenter(chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count, isBelow);
                            // The leader anchor sits at the column's horizontal center, at full
                            // shape depth, at the column's end row categoryAxisY + height.
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX + shapeWidth / 2, shapeDepth, categoryAxisY + height);

                            // Record layout differs from the stacked form: series index, point
                            // index, label center, isBelow, and a single leader anchor.
                            object[] v = new object[] { index, num, cubeDataLabelRectCenter, isBelow, leaderLineCenter };
                            labelsCenterAndLeaderlines.Add(v);
                        }
                    }
                }//for s
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) || ((chart.Rotation >= 270) && (chart.Rotation < 360)))
            {
                // For [90,180) the categories are outer and the series inner. [270,360) reverses
                // both loops, and a reversed series axis flips the series order again.
                for (int i = 0; i < maxPointsCount; i++)//for each category
                {
                    int step = i;

                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        step = maxPointsCount - 1 - step;
                    }

                    for (int s = 0; s < indexs.Count; s++)//for each Series
                    {
                        int sIndex = s;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            sIndex = indexs.Count - 1 - sIndex;
                        }

                        //reverse order
                        if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                        {
                            sIndex = indexs.Count - 1 - sIndex;
                        }

                        SeriesRender2007 series = (SeriesRender2007)indexs[sIndex];

                        int index = series.Index;

                        // pointX is fixed per category, so all series in the category share it and
                        // are separated only by their depth row.
                        float pointX = oneSeriesTotalWidth * step + gapWidth / 2.0f;
                        pointX = chart.WallsInternal.X + pointX; //Chart left + space
                        ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
                        int xIndex = step;
                        // The category index is mirrored for a reversed category axis, exactly as
                        // num is in the other branch.
                        if (categoryAxis.IsPlotOrderReversed) xIndex = maxPointsCount - 1 - step;
                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(xIndex);
                        if (point != null && !point.NotPlotted)
                        {
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            float height = (float)((UtilDrawing.Reduce2Double(categoryAxisCrossAt, originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);

                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height; //使高度反转
                            }

                            RenderColumn3D(g, point, chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count);


                            bool isBelow = true;
                            if (UtilDrawing.Reduce2Double(height, 0) > 0)
                            {
                                isBelow = false;
                            }

                            // Calculates data label center.
                            PointF cubeDataLabelRectCenter = GetDataLabelRectCenter(chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count, isBelow);
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX + shapeWidth / 2, shapeDepth, categoryAxisY + height);
                            // Same five-entry record layout as the series-outer branch.
                            object[] v = new object[] { index, xIndex, cubeDataLabelRectCenter, isBelow, leaderLineCenter };
                            labelsCenterAndLeaderlines.Add(v);
                        }
                    }
                }
            }
            return labelsCenterAndLeaderlines;
        }
        /// <summary>
        /// Render column3D for time type
        /// </summary>
        private static ArrayList RenderTimeColumn3Ds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt)
        {
            // Time-scale form of RenderColumn3Ds. Slots are one base unit wide and number the
            // units from axis minimum to maximum plus one; each category is placed by its date's
            // distance from the minimum. Loop order, sizing, heights and isBelow follow
            // RenderColumn3Ds. The loops run over the converted category dates, and each label
            // record carries its leader anchor twice.
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count; //Series Count

            AxisRender2007 valueAxis = chart.ValueAxisInternal;
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            AxisRender2007 seriesAxis = chart.SeriesAxisInternal;
            float depth = chart.DepthPercent / 100.0f;
            float guage = chart.GapDepth / 100.0f;
            float gap = chart.GapWidth / 100.0f;

            ArrayList labelsCenterAndLeaderlines = new ArrayList();

            int maxPointsCount = (int)categoryAxis.MaxValue;
            int minPointCount = (int)categoryAxis.MinValue;
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;

            int countOfUnit = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxPointsCount, minPointCount, chart.IsDate1904) + 1;

            // The slot width comes from the unit count, so with 7 slots on a 700-pixel wall and
            // GapWidth 100, each column is 50 wide.
            float oneSeriesTotalWidth = chart.WallsInternal.Width / countOfUnit;

            double maxValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            float shapeWidth = oneSeriesTotalWidth / (1 + gap);
            float gapWidth = shapeWidth * gap;
            float shapeDepth = oneSeriesTotalWidth * depth / (1 + guage);

            IList indexs = seriesCollection.GetSeriesByOrder();

            IntArrayList intPoints; //记录点序列
            // The loops run over these converted dates, so pointCount can differ from the number
            // of slots.
            intPoints = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);

            int pointCount = intPoints.Count;

            // The same rotation ranges as RenderColumn3Ds choose whether the series or the
            // categories form the outer loop; any other rotation draws nothing.
            if ((chart.Rotation >= 0) && (chart.Rotation < 90) || ((chart.Rotation >= 180) && (chart.Rotation < 270)))
            {
                for (int s = 0; s < indexs.Count; s++)//for each Series
                {
                    int step = indexs.Count - 1 - s;

                    if (chart.Rotation >= 180 && chart.Rotation < 270)
                    {
                        step = indexs.Count - 1 - step;
                    }

                    //reverse order
                    if (seriesAxis.IsPlotOrderReversed)
                    {
                        step = indexs.Count - 1 - step;
                    }
                    SeriesRender2007 series = (SeriesRender2007)indexs[step];

                    int index = series.Index;
                    ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
                    for (int i = 0; i < pointCount; i++) //for each category
                    {
                        int pointnumber = i;

                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            pointnumber = pointCount - 1 - i;
                        }

                        // In this series-outer branch the date offset is recomputed for every
                        // category of every series.
                        int timeValue = intPoints[pointnumber];
                        //收集时分秒
                        timeValue = AxisHelperChart2007.FormatDateTime(baseUnit, timeValue, chart.IsDate1904);

                        //同一横坐标下的值

                        int offOfOffset = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, timeValue, (int)categoryAxis.MinValue, chart.IsDate1904);

                        // The offset is the whole-unit distance times the slot width; 3 units with
                        // 50-pixel slots puts the column at X + 150 + gapWidth/2.
                        float offset = (float)(oneSeriesTotalWidth * offOfOffset);
                        float pointX = chart.WallsInternal.X + offset + gapWidth / 2;

                        int num = pointnumber;
                        // A reversed category axis mirrors the data point index over the date list
                        // length.
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            num = pointCount - 1 - pointnumber;
                        }

                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(num);
                        if (point != null && !point.NotPlotted)
                        {
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            float height = (float)((UtilDrawing.Reduce2Double(categoryAxisCrossAt, originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height;//使高度反转
                            }
                            RenderColumn3D(g, point, chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count);
                            bool isBelow = true;
                            if (UtilDrawing.Reduce2Double(height, 0) > 0)
                            {
                                isBelow = false;
                            }

                            PointF cubeDataLabelRectCenter = GetDataLabelRectCenter(chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count, isBelow);
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX + shapeWidth / 2, shapeDepth, categoryAxisY + height); //for leader line
                            // The leader anchor is stored twice, so this record has six entries.
                            object[] v = new object[] { index, num, cubeDataLabelRectCenter, isBelow, leaderLineCenter, leaderLineCenter };
                            labelsCenterAndLeaderlines.Add(v);
                        }
                    }
                }//for s
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) || (chart.Rotation >= 270 && chart.Rotation < 360))
            {
                // Category-outer branch: the categories are reversed for [270,360), along with the
                // series order below.
                for (int i = 0; i < pointCount; i++)//for each category
                {
                    int step = i;

                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        step = pointCount - 1 - step;
                    }

                    // Here the date offset is computed once per category and shared by all of its
                    // series.
                    int timeValue = intPoints[step];
                    //收集时分秒
                    timeValue = AxisHelperChart2007.FormatDateTime(baseUnit, timeValue, chart.IsDate1904);

                    //同一横坐标下的值

                    int offOfOffset = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, timeValue, (int)categoryAxis.MinValue, chart.IsDate1904);

                    float offset = (float)(oneSeriesTotalWidth * offOfOffset);
                    float pointX = chart.WallsInternal.X + offset + gapWidth / 2;

                    for (int s = 0; s < indexs.Count; s++)//for each Series
                    {
                        int sIndex = s;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            sIndex = indexs.Count - 1 - sIndex;
                        }
                        //reverse order
                        if (seriesAxis.IsPlotOrderReversed)
                        {
                            sIndex = indexs.Count - 1 - sIndex;
                        }
                        SeriesRender2007 series = (SeriesRender2007)indexs[sIndex];

                        int index = series.Index;
                        ChartPointCollectionRender2007 chartPoints = series.PointsInternal;

                        int xIndex = step; // xIndex is the final index showed in chart for x axis as well as datapoint index for every series
                        if (categoryAxis.IsPlotOrderReversed) xIndex = pointCount - 1 - step;
                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(xIndex);
                        if (point != null && !point.NotPlotted)
                        {
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            float height = (float)((UtilDrawing.Reduce2Double(categoryAxisCrossAt, originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);

                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height; //使高度反转
                            }

                            RenderColumn3D(g, point, chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count);

                            bool isBelow = true;
                            if (UtilDrawing.Reduce2Double(height, 0) > 0)
                            {
                                isBelow = false;
                            }

                            PointF cubeDataLabelRectCenter = GetDataLabelRectCenter(chart, categoryAxisY, height, pointX, shapeWidth, shapeDepth, index + 1, indexs.Count, isBelow);
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX + shapeWidth / 2, shapeDepth, categoryAxisY + height); //for leader line
                            // Same six-entry record as the other branch, with the leader anchor
                            // repeated.
                            object[] v = new object[] { index, xIndex, cubeDataLabelRectCenter, isBelow, leaderLineCenter, leaderLineCenter };
                            labelsCenterAndLeaderlines.Add(v);
                        }
                    }
                }
            }
            return labelsCenterAndLeaderlines;

        }

        /// <summary>
        /// Draws 3-D lines one series at a time. Each series collects one entry per category, null
        /// where a point is missing or not plotted, and passes that list to RenderLine3D in a
        /// single call. Returns one label record per plotted point; time-scale axes go to
        /// RenderTimeLine3Ds.
        /// </summary>
        internal static ArrayList RenderLine3Ds(AbstractGraphics g, ChartRender2007 chart, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesCount = seriesCollection.Count; //Series Count
            AxisRender2007 valueAxis = chart.ValueAxisInternal; //Y value
            //check if it's the case of time axis
            AxisRender2007 categoryAxis = chart.CategoryAxisInternal;
            // A time-scale category axis is handed to RenderTimeLine3Ds with the same axis row and
            // crossing value.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeLine3Ds(g, chart, categoryAxisY, categoryAxisCrossAt);
            }
            float depth = chart.DepthPercent / 100.0f;
            float guage = chart.GapDepth / 100.0f;

            ArrayList labelsCenterAndLeaderlines = new ArrayList();

            double maxValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            categoryAxisCrossAt = (valueAxis.IsLogarithmic) ? valueAxis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            int tickCount = 0;
            // Points sit at slot centers when the axis falls between categories or a data table is
            // shown; otherwise they sit on tick marks, with the end points on the wall edges. With
            // 5 points on a 400-pixel wall: 80-pixel slots with points at 40, 120, and so on, or
            // 100-pixel intervals with points at 0, 100 through 400. A single on-tick point keeps
            // tickCount at 1, so the width is the whole wall.
            bool betweenCategories = (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown);
            if (betweenCategories)
            {
                tickCount = maxPointsCount;
            }
            else
            {
                tickCount = maxPointsCount - 1;
                if (tickCount == 0)
                {
                    tickCount = 1;
                }

            }
            float width = chart.WallsInternal.Width / tickCount;
            // Line depth is derived from the per-point width, using the same depth and gap-depth
            // fractions as the column methods.
            float shapeDepth = width * depth / (1 + guage);

            // center is reused by every series: filled during the category loop, drawn by
            // RenderLine3D, then cleared. Its entries stay aligned with the categories because a
            // null is added for each skipped point.
            ArrayList center = new ArrayList();
            IList indexs = seriesCollection.GetSeriesByOrder();
            //Work out in which order need to print series.
            if ((chart.Rotation >= 0 && chart.Rotation < 90) || ((chart.Rotation >= 180) && (chart.Rotation < 270)))
            {
                // The same rotation ranges as the column chart pick the series order here; the
                // category loop is inner in both branches.
                for (int s = 0; s < indexs.Count; s++)//for each Series
                {
                    //if [rotation <90] draw from last to first;
                    //if [rotation >180] draw from first to last;

                    int step = indexs.Count - 1 - s;
                    if (chart.Rotation >= 180 && chart.Rotation < 270) step = (indexs.Count - 1 - step);
                    //reverse order
                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        step = indexs.Count - 1 - step;
                    }
                    SeriesRender2007 series = (SeriesRender2007)indexs[step];

                    int index = series.Index;
                    ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
                    for (int i = 0; i < maxPointsCount; i++) //for each category
                    {
                        int pointnumber = i;
                        if (chart.Rotation >= 180 && chart.Rotation < 270)
                        {
                            pointnumber = maxPointsCount - 1 - pointnumber;
                        }

                        // The x position follows the visiting position, shifted by half a slot
                        // when points are centred between categories.
                        float pointX = width * pointnumber;
                        pointX = chart.WallsInternal.X + pointX; //Chart left + space


                        if (betweenCategories)
                        {
                            pointX += width / 2;
                        }

                        int num = pointnumber;
                        if (categoryAxis.IsPlotOrderReversed)
                        {
                            num = maxPointsCount - 1 - pointnumber;
                        }

                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(num);
                        if (point != null && !point.NotPlotted)
                        {
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            // Unlike the column methods, the height is the plain difference
                            // crossAt - value scaled by the span. On a 0..100 axis crossing at 0
                            // with a 200-pixel wall, a value of 25 gives -50, i.e. 50 pixels above
                            // the axis row.
                            float height = (float)(((categoryAxisCrossAt - originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height; //使高度反转
                            }

                            // Creates 2 points on next line points.
                            object[] v = new object[] { point, GetLine3DPoints(g, chart, categoryAxisY, height, pointX, shapeDepth, index + 1, indexs.Count) };
                            center.Add(v);

                            // In this branch both leader anchors are then replaced by the midpoint
                            // of the first two points GetLine3DPoints returned, so the two anchors
                            // coincide.
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX, 0, categoryAxisY + height);
                            PointF leaderLineCenter2 = GetDataLabelRectLeaderline(chart, pointX, shapeDepth, categoryAxisY + height);

                            PointF[] points = (PointF[])v[1];
                            leaderLineCenter.Y = (points[0].Y + points[1].Y) / 2;
                            leaderLineCenter.X = (points[0].X + points[1].X) / 2;
                            leaderLineCenter2.Y = leaderLineCenter.Y;

                            leaderLineCenter2.X = leaderLineCenter.X;

                            // The line record holds series index, point index and two leader
                            // anchors, with no label center or isBelow flag.
                            object[] vx = new object[] { index, num, leaderLineCenter, leaderLineCenter2 };
                            labelsCenterAndLeaderlines.Add(vx);
                        }
                        else
                        {
                            // The null keeps this category's slot, so RenderLine3D receives one
                            // entry per category.
                            center.Add(null);
                        }
                    }
                    // Each series is drawn as soon as its categories are collected, so series
                    // visited later paint over earlier ones.
                    RenderLine3D(g, chart, center);
                    center.Clear();
                }
            }
            else if ((chart.Rotation >= 90 && chart.Rotation < 180) || ((chart.Rotation >= 270) && (chart.Rotation < 360)))
            {
                // For [90,180) and [270,360) the series loop still stays outermost. [270,360)
                // reverses both the series and category order, and a reversed series axis flips
                // the series order again.
                for (int s = 0; s < indexs.Count; s++)//for each Series
                {
                    int sIndex = s;
                    if (chart.Rotation >= 270 && chart.Rotation < 360)
                    {
                        sIndex = indexs.Count - 1 - sIndex;
                    }
                    //reverse order
                    if (chart.SeriesAxisInternal.IsPlotOrderReversed)
                    {
                        sIndex = indexs.Count - 1 - sIndex;
                    }
                    SeriesRender2007 series = (SeriesRender2007)indexs[sIndex];

                    int index = series.Index;
                    ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
                    for (int i = 0; i < maxPointsCount; i++) //for each category
                    {
                        int pointnumber = i;
                        if (chart.Rotation >= 270 && chart.Rotation < 360)
                        {
                            pointnumber = maxPointsCount - 1 - pointnumber;
                        }

                        float pointX = width * pointnumber;
                        pointX = chart.WallsInternal.X + pointX; //Chart left + space


                        if (betweenCategories)
                        {
                            pointX += width / 2;
                        }

                        int num = pointnumber;
                        if (categoryAxis.IsPlotOrderReversed) num = maxPointsCount - 1 - pointnumber;
                        ChartPointRender2007 point = chartPoints.getInternalChartPoint(num);
                        if (point != null && !point.NotPlotted)
                        {
                            double originalYValue = (valueAxis.GetLimitYValue(point.YValue));
                            float height = (float)(((categoryAxisCrossAt - originalYValue) / ((maxValue - minValue))) * chart.WallsInternal.Height);
                            if (valueAxis.IsPlotOrderReversed)
                            {
                                height = -height; //使高度反转
                            }

                            // Creates 2 points on next line points.
                            object[] v = new object[] { point, GetLine3DPoints(g, chart, categoryAxisY, height, pointX, shapeDepth, index + 1, indexs.Count) };
                            center.Add(v);
                            // In this branch the two anchors are kept as
                            // GetDataLabelRectLeaderline gives them, at depth 0 and at shapeDepth.
                            PointF leaderLineCenter = GetDataLabelRectLeaderline(chart, pointX, 0, categoryAxisY + height);
                            PointF leaderLineCenter2 = GetDataLabelRectLeaderline(chart, pointX, shapeDepth, categoryAxisY + height);


                            object[] vx = new object[] { index, num, leaderLineCenter, leaderLineCenter2 };
                            labelsCenterAndLeaderlines.Add(vx);
                        }
                        else
                        {
                            center.Add(null);
                        }
                    }
                    // The series is drawn from its collected entries before center is cleared for
                    // the next series.
                    RenderLine3D(g, chart, center);
                    center.Clear();
                }
            }
            // A rotation outside 0 to 360 reaches here with an empty list, having drawn nothing.
            return labelsCenterAndLeaderlines;
        }
        #endregion
    }
}
