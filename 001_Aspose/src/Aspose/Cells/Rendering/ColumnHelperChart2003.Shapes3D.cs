/*
 * Builds projected outline points for 3D column-style chart shapes and hands them to shared
 * painters. RenderSmoothColumn3D samples an ellipse at each whole degree to make a round column
 * whose top ellipse is scaled by paraTop. RenderPlaneShape3D builds the eight corners of a box
 * whose top and bottom faces are narrowed by paraTop and paraBottom. Both project through
 * GetOneColumn3DPoint relative to the walls' xCenter and store the points on the
 * ChartPointRender2003. RenderLine3D walks line entries pairwise and shades each ribbon quad in
 * RenderLine3DRect by chart rotation; the remaining helpers place data labels and compute depth
 * ratios and stacked totals across all series.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering.MathBox;
using Aspose.Cells;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering.Painter;
using Aspose.Cells.Rendering.DataLabelSetting;
using Aspose.Cells.Rendering.DataLabelSetting.DisplayItem;
using Aspose.Cells.Rendering.DataLabelSetting.PositionParsing;
using Aspose.Cells.Rendering.DataLabelSetting.PositionParsing.MathOper;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        /// <summary>
        /// Samples the column's base ellipse and its paraTop-scaled top ellipse at each whole
        /// degree and keys the projected points by angle from 0 to 360. The symmetric i and 360 - i
        /// insertion fills every key from 0 to 359, which the final copy loop reads.
        /// </summary>
        private static void RenderSmoothColumn3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart,
            float categoryAxisY, float height, float valsaVo, float shapeWidth, float shapeDepth,
            int seriesIndex, int seriesCount, float paraTop)
        {
            float temp;
            //建壁的中心线
            float centerLineX = chart.WallsInternal.xCenter;
            //建立临时的点结构
            Hashtable lowCylinderPoint = new Hashtable();
            Hashtable topCylinderPoint = new Hashtable();
            // valsaVo is the column's left edge, so a column at 100 with width 20 is centered at
            // 110.
            float shapeCenter = valsaVo + shapeWidth / 2f;
            // GapDepth is a percentage of the shape depth: depth 10 with GapDepth 150 gives a gap
            // of 15.
            float gapWidth = (float)shapeDepth * chart.GapDepth / 100f;
            float newWallsDepth;

            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;
            // Each series gets an equal slice of the walls' depth; Depth 100 with 4 series gives
            // 25 per series.
            float columnShapeSpace = (float)chart.WallsInternal.Depth / (float)seriesCount;

            float halfnum = seriesCount / 2.0f;
            // Reversed plot order mirrors the index (1 of 4 becomes 4), and the flag test below
            // then always leaves flagLow false for reversed axes.
            if (seriesAxis.IsPlotOrderReversed)
                seriesIndex = seriesCount + 1 - seriesIndex;
            bool flagLow = false;
            if (seriesIndex <= halfnum && !seriesAxis.IsPlotOrderReversed)
                flagLow = true;

            // Doubled depth of the column's center, measured from the middle of the series slots.
            // With 4 series, slot 25, gap 15 and depth 10, series 3 gives (25 - 7.5 - 5) * 2 = 25;
            // series 1 gives -75, which the low branch negates to 75.
            newWallsDepth = ((float)seriesIndex - halfnum) * columnShapeSpace - gapWidth / 2f - (float)shapeDepth / 2f;
            newWallsDepth *= 2f;

            // Face indices for GetOneColumn3DPoint: 0 and 1 for the lower half of the series
            // indices, 3 and 2 otherwise. The first of each pair is used left of the center line
            // and the second right of it.
            int numLowColor, numHighColor;
            if (flagLow)
            {
                newWallsDepth = -newWallsDepth;
                numLowColor = 0;
                numHighColor = 1;
            }
            else
            {
                numLowColor = 3;
                numHighColor = 2;
            }

            //把椭圆360等分
            for (int i = 0; i <= 180; i++)
            {
                double theta = i * Math.PI / 180;//弧度的转换，1度=P/180
                float newShapeDepth = (float)(shapeDepth * Math.Sin(theta));//分别算出这等份里等分点伸缩后的长短轴

                float shapeY = (float)(shapeCenter + shapeWidth / 2f * Math.Cos(theta));

                if (shapeY <= centerLineX)//判断该点属于哪组，(前==高，后==低)左边的面为低，右边为高
                {
                    // temp is twice the horizontal distance from the walls' center line and is
                    // never negative; the side is carried by the face index instead of a sign.
                    temp = 2f * (centerLineX - shapeY);
                    // The ContainsKey guards matter at i = 180, where 360 - i and i are the same
                    // key and a second Hashtable.Add would throw; i = 0 fills both 0 and 360.
                    if (!lowCylinderPoint.ContainsKey(360 - i))
                    {
                        lowCylinderPoint.Add(360 - i, GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(360 - i, flagLow, newWallsDepth, newShapeDepth),
                            numLowColor));

                    }
                    if (!lowCylinderPoint.ContainsKey(i))
                    {
                        lowCylinderPoint.Add(i, GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(i, flagLow, newWallsDepth, newShapeDepth),
                            numLowColor));

                    }
                }
                else
                {
                    temp = 2f * (shapeY - centerLineX);
                    if (!lowCylinderPoint.ContainsKey(360 - i))
                    {
                        lowCylinderPoint.Add(360 - i, GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(360 - i, flagLow, newWallsDepth, newShapeDepth),
                            numHighColor));
                    }
                    if (!lowCylinderPoint.ContainsKey(i))
                    {
                        lowCylinderPoint.Add(i, GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(i, flagLow, newWallsDepth, newShapeDepth),
                            numHighColor));
                    }
                }

                // The top ellipse shrinks around the same center by paraTop: 1 keeps the base
                // size, 0.5 halves both width and depth, and 0 collapses it to the center.
                shapeY = (float)(shapeCenter + shapeWidth / 2f * paraTop * Math.Cos(theta));
                newShapeDepth = (float)(shapeDepth * paraTop * Math.Sin(theta));
                if (shapeY <= centerLineX)
                {
                    temp = 2f * (centerLineX - shapeY);
                    if (!topCylinderPoint.ContainsKey(360 - i))
                    {
                        PointF pointEnd = GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(360 - i, flagLow, newWallsDepth, newShapeDepth),
                            numLowColor);
                        // Top points are the base projection shifted by height in Y, so height is
                        // applied after projection rather than through the depth.
                        pointEnd.Y += height;
                        topCylinderPoint.Add(360 - i, pointEnd);
                    }

                    if (!topCylinderPoint.ContainsKey(i))
                    {
                        PointF pointEnd = GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(i, flagLow, newWallsDepth, newShapeDepth),
                            numLowColor);
                        pointEnd.Y += height;
                        topCylinderPoint.Add(i, pointEnd);
                    }

                }
                else
                {
                    temp = 2f * (shapeY - centerLineX);
                    if (!topCylinderPoint.ContainsKey(360 - i))
                    {
                        PointF pointEnd = GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(360 - i, flagLow, newWallsDepth, newShapeDepth),
                            numHighColor);
                        pointEnd.Y += height;
                        topCylinderPoint.Add(360 - i, pointEnd);
                    }
                    if (!topCylinderPoint.ContainsKey(i))
                    {
                        PointF pointEnd = GetOneColumn3DPoint(chart,
                            categoryAxisY, temp,
                            GetNewDepthForCylinder(i, flagLow, newWallsDepth, newShapeDepth),
                            numHighColor);
                        pointEnd.Y += height;
                        topCylinderPoint.Add(i, pointEnd);
                    }
                }

            }
            // Key 360 repeats the angle-0 position and is not copied, so each list receives 360
            // points in angle order.
            for (int i = 0; i < 360; i++)
            {
                chartPoint.BottomPoints.Add(lowCylinderPoint[i]);
                chartPoint.TopPoints.Add(topCylinderPoint[i]);
            }
            //创建立体感
            RenderSmoothShape3DByPoints(g, chartPoint, lowCylinderPoint, topCylinderPoint, height, 180, 360);
        }

        /// <summary>
        /// wallsDepth is the column's center depth and newWallsDepth is this sample's offset.
        /// Angles 0 to 180 lie on one side and 181 to 359 on the other, and the low series flips
        /// which side adds. For example, center 25, offset 5 and angle 90 give 30 for a non-low
        /// series and 20 for a low one.
        /// </summary>
        private static float GetNewDepthForCylinder(int angle, bool isLowSeriesIndex, float wallsDepth, float newWallsDepth)
        {
            //本例中z轴正方向向下,90-270为前面.如果绘图顺序不反向
            //则uSeriesNum数值是高序号系列.如果幕据进行过反向操作
            //则查找的位置需要基于反向之后的情况进行判断

            if (isLowSeriesIndex)
            {
                if (angle <= 180)
                    return wallsDepth - newWallsDepth;
                else
                    return wallsDepth + newWallsDepth;
            }
            else
            {
                if (angle <= 180)
                    return wallsDepth + newWallsDepth;
                else
                    return wallsDepth - newWallsDepth;
            }
        }

        /// <summary>
        /// Moves a depth by the part of shapeDepth that a top scaled by paraTop no longer covers:
        /// toward smaller depth for low series and larger otherwise. Depth 10 with paraTop 0.4
        /// shifts by 6.
        /// </summary>
        private static float GetTopWallsDepth(float wallsDepth, bool isLowSeriesIndex, float shapeDepth, float paraTop)
        {
            if (isLowSeriesIndex)
            {
                wallsDepth -= shapeDepth * (1f - paraTop);
            }
            else
            {
                wallsDepth += shapeDepth * (1f - paraTop);
            }
            return wallsDepth;
        }

        //line
        //function: RenderLine3D
        //parameter : IList listLinePoints
        private static void RenderLine3D(
            AbstractGraphics g,
            ChartRender2003 chart,
            IList listLinePoints)
        {
            if (listLinePoints.Count > 1)//至少有两个点才能画折线
            {
                PointF[] points1 = null;
                int i;
                //找到第一个i值
                for (i = 0; i < listLinePoints.Count; i++)
                {
                    if (listLinePoints[i] != null)
                    {
                        // Each non-null entry is an object array with the ChartPointRender2003 at
                        // index 0 and its PointF edge pair at index 1; null entries mark missing
                        // points.
                        PointF[] points2 = (PointF[])(((object[])listLinePoints[i])[1]);
                        points1 = points2;
                        // i is advanced past the first valid entry before breaking, so the drawing
                        // loop starts at the next one; if no entry is valid, i ends at Count and
                        // nothing is drawn.
                        i++;
                        break;
                    }
                }
                //渲染从第一个有效点开始
                for (int j = i; j < listLinePoints.Count; j++)
                {
                    if (listLinePoints[j] != null)
                    {
                        ChartPointRender2003 pointTemp = (ChartPointRender2003)((object[])listLinePoints[j])[0];
                        PointF[] points2 = (PointF[])(((object[])listLinePoints[j])[1]);
                        RenderLine3DRect(g, chart, pointTemp, points1, points2);
                        points1 = points2;
                    }
                    else
                    {
                        // A null entry clears the previous pair, so the next valid entry reaches
                        // RenderLine3DRect with no previous points and draws nothing, leaving a
                        // gap in the ribbon.
                        points1 = null;
                    }
                }
            }
        }

        //line
        //function: RenderLine3DRect
        //把控制细节的任务并入此函数
        private static void RenderLine3DRect(
            AbstractGraphics g,
            ChartRender2003 chart,
            ChartPointRender2003 chartPoint,
            PointF[] previousPoints,
            PointF[] points)
        {
            // Each pair holds the ribbon's two edges at one point; a missing piece, such as right
            // after a gap, skips this segment.
            if (previousPoints == null || points == null
             || chartPoint == null)
            {
                return;
            }

            AreaRender2003 areaTemp = chartPoint.AreaInternal;
            GraphicsPath path = new GraphicsPath();
            // The quad runs along edge 0 from the previous point to the current one and back along
            // edge 1, so its outline does not cross itself.
            path.AddPolygon(new PointF[4] { previousPoints[0], points[0], points[1], previousPoints[1] });
            path.CloseAllFigures();
            Brush brush = null;
            using (GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
            {
                // Picks either the plain area brush or the variant with the 2/3 factor, depending
                // on how the segment lies at this rotation; 360 is handled as 0.
                if ((chart.Rotation == 0 || chart.Rotation == 360) || chart.Rotation == 180)
                {
                    // At 0 degrees, a segment whose edge 1 lies lower on screen than edge 0 gets
                    // the 2/3 variant; at 180 the same test picks the plain brush, and the other
                    // branch swaps them.
                    if (points[1].Y > points[0].Y)
                    {
                        if (chart.Rotation == 0 || chart.Rotation == 360)
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds(), 2 / 3f);
                        }
                        else
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds());
                        }
                    }
                    //points[1].Y<=points[0].Y
                    else
                    {
                        if (chart.Rotation == 0 || chart.Rotation == 360)
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds());
                        }
                        else
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds(), 2 / 3f);
                        }
                    }
                }
                else if (chart.Rotation == 90 || chart.Rotation == 270)
                {
                    // At 90 and 270 the choice depends on whether edge 0 moves down the screen
                    // from the previous point: down gets the plain brush, level or up gets the 2/3
                    // variant.
                    if (points[0].Y > previousPoints[0].Y)
                    {
                        brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds());
                    }
                    //points[0].Y<=previousPoints[0].Y
                    else
                    {
                        brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds(), 2 / 3f);
                    }
                }
                else
                {
                    //non-zero rotation situation
                    if (previousPoints[1].X != points[1].X && previousPoints[1].Y != points[1].Y)
                    {
                        //create line
                        float zeroY = 0;
                        //按照过points[1]及previousPoints[1]建立直线的方式判断是否属于多边形包含的面
                        float k = (zeroY - previousPoints[1].Y - (zeroY - points[1].Y)) / (previousPoints[1].X - points[1].X);//斜率
                        // Slope and intercept use a flipped Y where up is positive. For previous
                        // edge 1 at (0, 10) and current edge 1 at (10, 20), the slope is -1 and b
                        // is -10.
                        float b = zeroY - points[1].Y - k * points[1].X;//y轴截距
                        float yByX = zeroY - points[0].Y;// coor need opersite
                        // Compares edge 0's flipped Y with the line at the same X. For edge 0 at
                        // (10, 0), yByX is 0 and yByLine is -20, so edge 0 lies above the line and
                        // rotations in 0-90 or 270-360 take the 2/3 variant.
                        float yByLine = k * points[0].X + b;// coor already opersite

                        if (((chart.Rotation > 0 && chart.Rotation < 90) || (chart.Rotation > 270 && chart.Rotation < 360))
                            && yByX > yByLine)
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds(), 2 / 3f);
                        }
                        else if (chart.Rotation > 90 && chart.Rotation < 270
                            && yByX < yByLine)
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds(), 2 / 3f);
                        }
                        else
                        {
                            brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds());
                        }
                    }
                }
                // When the non-zero rotation branch meets an edge 1 that is vertical or
                // horizontal, no brush is chosen there and the plain brush is used.
                if (brush == null) brush = AreaHelperChart2003.GetAreaBrush(areaTemp, path.GetBounds());
                g.FillPath(brush, path);
                // The outline is drawn after the fill so the border stays on top, edge by edge
                // around the same quad.
                g.DrawLine(pen, previousPoints[0], points[0]);
                g.DrawLine(pen, points[0], points[1]);
                g.DrawLine(pen, points[1], previousPoints[1]);
                g.DrawLine(pen, previousPoints[1], previousPoints[0]);
                // The brush and path are created per segment and released here; the pen is
                // released by the using block.
                if (brush != null) brush.Dispose();
                path.Dispose();
            }
        }

        /// <summary>
        /// Returns the suggested projected point for a column's data label: at mid-height, on a
        /// face chosen in 45-degree steps of chart rotation.
        /// </summary>
        private static PointF GetDataLabelRectCenter(ChartRender2003 chart,
            float categoryAxisY, float height,
            float valsaVo, float shapeWidth, float shapeDepth,
            int seriesIndex, int seriesCount)
        {
            PointF resultPoint;//中点作为suggestion返回
            // Integer division buckets rotation into 45-degree steps: 100 gives 2, and 360 gives
            // 8, which shares the 0 case. Values outside 0 to 8 leave all offsets at zero.
            int rotationMethod = chart.Rotation / 45;
            //根据旋转对此参数进行设置。
            //0-0  valsaVo+0.5*Width
            //45-1  valsaVo+Width
            //90-2  valsaVo+Width depth0.5 height0.5
            //135-3  valsaVo+0.5*Width depth0.5 height0
            //180-4  valsaVo+0.5*Width depth height
            //225-5  ValsaVo height0.5
            //270-6  ValsaVo height0.5
            //315-7  showX+0.5Wdith

            float xToAddWidth = 0;
            float yToAddDepth = 0;
            float zToAddHeight = 0;
            switch (rotationMethod)
            {
                case 0:
                case 8:
                    xToAddWidth = shapeWidth / 2;
                    break;
                case 1:
                    xToAddWidth = shapeWidth;
                    yToAddDepth = shapeDepth / 2;
                    break;
                case 2:
                    xToAddWidth = shapeWidth;
                    yToAddDepth = shapeDepth / 2;
                    break;
                case 3:
                    xToAddWidth = shapeWidth / 2;
                    yToAddDepth = shapeDepth;
                    break;
                case 4:
                    xToAddWidth = shapeWidth / 2;
                    yToAddDepth = shapeDepth;
                    break;
                case 5:
                    xToAddWidth = 0;
                    yToAddDepth = shapeDepth / 2;
                    break;
                case 6:
                    xToAddWidth = 0;
                    yToAddDepth = shapeDepth / 2;
                    break;
                case 7:
                    xToAddWidth = shapeWidth / 2;
                    break;
            }

            //caculate as before and do the operation after finished
            float centerLineX = chart.WallsInternal.xCenter;
            // valsaVo becomes the label's horizontal position, and halving height puts the point
            // at categoryAxisY plus half the column height.
            valsaVo += xToAddWidth;
            height /= 2;

            float temp;
            float newWallsDepth;
            AxisRender2003 seriesAxis = chart.SeriesAxisInternal;
            float gapWidth = (float)shapeDepth * chart.GapDepth / 100f;
            float columnShapeSpace = (float)chart.WallsInternal.Depth / (float)seriesCount;

            float halfnum = seriesCount / 2.0f;
            if (seriesAxis.IsPlotOrderReversed)
                seriesIndex = seriesCount + 1 - seriesIndex;

            if (seriesIndex <= halfnum && !seriesAxis.IsPlotOrderReversed)
            {
                // Uses the same doubled-depth slot layout as the cylinder, but measured to the
                // column's face and pulled back by yToAddDepth. With 4 series, slot 25, gap 15 and
                // depth 10, series 1 at rotation 0 gives (25 + 7.5 + 10) * 2 = 85.
                newWallsDepth = ((halfnum - (float)seriesIndex) * columnShapeSpace + gapWidth / 2f + shapeDepth - yToAddDepth) * 2f;//位置
                // Face indices follow the cylinder's convention: 0 or 1 for the low series and 3
                // or 2 otherwise, chosen by side of the center line.
                if (valsaVo <= centerLineX)
                {
                    temp = 2f * (centerLineX - valsaVo);
                    resultPoint = GetOneColumn3DPoint(chart, categoryAxisY + height,
                        temp, newWallsDepth, 0);
                }
                else
                {//如果大于，则对1号的高低面进行判断
                    temp = 2f * (valsaVo - centerLineX);
                    resultPoint = GetOneColumn3DPoint(chart, categoryAxisY + height,
                        temp, newWallsDepth, 1);
                }
            }
            else
            {
                // For the other series the sign flips: series 3 with the same numbers at rotation
                // 0 gives (25 - 7.5 - 10) * 2 = 15, and at rotation 100 a yToAddDepth of 5 raises
                // it to 25.
                newWallsDepth = ((float)seriesIndex - halfnum) * columnShapeSpace - gapWidth / 2f - shapeDepth + yToAddDepth;//位置
                newWallsDepth *= 2;
                if (valsaVo <= centerLineX)
                {
                    temp = 2f * (centerLineX - valsaVo);
                    resultPoint = GetOneColumn3DPoint(chart, categoryAxisY + height,
                        temp, newWallsDepth, 3);

                }
                else
                {//如果大于，则对1号的高低面进行判断
                    temp = 2f * (valsaVo - centerLineX);
                    resultPoint = GetOneColumn3DPoint(chart, categoryAxisY + height,
                        temp, newWallsDepth, 2);
                }
            }

            return resultPoint;
        }

        /// <summary>
        /// Gives how far this point's value falls short of the largest distance on its side of the
        /// axis crossing, as a fraction of that distance. With crossing 0, values 2, 5 and -4, and
        /// GetLimitYValue yielding 2, the result is (5 - 2) / 5 = 0.6. The largest value gives 0,
        /// and an empty side gives 1.
        /// </summary>
        internal static double GetToMaxDepthRate(ChartPointRender2003 chartPoint)
        {
            double maxPlusNum = 0;//最大正数
            double maxMinusNum = 0;//最大负数
            AxisRender2003 valueAxisTemp = chartPoint.Chart.ValueAxisInternal;
            double axisOrigin = valueAxisTemp.LogCrossAt;
            SeriesCollectionRender2003 chartSeriesTemp = chartPoint.Chart.NSeriesInternal;
            // Every point index up to the longest series is scanned across all series, and null
            // points are skipped.
            int totalCount = chartSeriesTemp.GetMaxPointsCount();//get dynamic points
            //stacked三种类型的处理必须是逐点的否则算不出比值
            for (int j = 0; j < totalCount; j++)
            {
                for (int i = 0; i < chartSeriesTemp.Count; i++)
                {
                    ChartPointRender2003 pointTemp
                        = chartSeriesTemp.GetInternalSeries(i)
                        .PointsInternal.getInternalChartPoint(j);
                    if (pointTemp != null)
                    {
                        double yValueTemp = pointTemp.YValue;
                        if (yValueTemp > axisOrigin && maxPlusNum < (yValueTemp - axisOrigin))
                        {
                            maxPlusNum = yValueTemp - axisOrigin;
                        }
                        if (yValueTemp < axisOrigin && maxMinusNum < (axisOrigin - yValueTemp))
                        {
                            maxMinusNum = axisOrigin - yValueTemp;
                        }
                    }
                }
            }
            double xdbl = (double)valueAxisTemp.GetLimitYValue(chartPoint.YValue);
            // A value equal to the crossing is measured on the positive side.
            if (chartPoint.YValue >= axisOrigin)
                return (maxPlusNum == 0 ? 1 : ((maxPlusNum - (xdbl - axisOrigin)) / maxPlusNum));
            else
                return (maxMinusNum == 0 ? 1 : ((maxMinusNum - (axisOrigin - xdbl)) / maxMinusNum));
        }

        /// <summary>
        /// Sums positive and negative values separately at one point index across series, skipping
        /// series too short to have that index; zeros count toward neither. Values 3, -2, 4 and 0
        /// give 7 and -2.
        /// </summary>
        internal static void GetMaxYValueStackedByIndex(SeriesCollectionRender2003 nSeries,
            int pointIndex, out double totalPositiveYValue, out double totalMinusYValue)
        {
            totalPositiveYValue = 0;//
            totalMinusYValue = 0;//
            for (int i = 0; i < nSeries.Count; i++)
            {
                SeriesRender2003 currentSeries = nSeries.GetInternalSeries(i);
                if (currentSeries.PointsInternal.Count <= pointIndex) continue;
                double yValueTemp = currentSeries.PointsInternal[pointIndex].YValue;
                if (yValueTemp > 0)
                {
                    totalPositiveYValue = totalPositiveYValue + yValueTemp;
                }
                if (yValueTemp < 0)
                {
                    totalMinusYValue = totalMinusYValue + yValueTemp;
                }
            }
        }

        /// <summary>
        /// Takes the tallest positive stack and the deepest negative stack over every point index.
        /// Both start at 0, so with no positive values the first result stays 0. Stacks (7, -2) and
        /// (5, -6) give 7 and -6.
        /// </summary>
        internal static void GetMaxYValueStacked(SeriesCollectionRender2003 nSeries, int pointIndex,
            out double totalPositiveYValue, out double totalMinusYValue)
        {
            totalPositiveYValue = 0;//
            totalMinusYValue = 0;//
            int iCount = nSeries.GetMaxPointsCount();
            for (int j = 0; j < iCount; j++)
            {
                double yValueTemp1, yValueTemp2;
                GetMaxYValueStackedByIndex(nSeries, j, out yValueTemp1, out yValueTemp2);
                if (yValueTemp1 > totalPositiveYValue) totalPositiveYValue = yValueTemp1;
                if (yValueTemp2 < totalMinusYValue) totalMinusYValue = yValueTemp2;
            }
        }

        /// <summary>
        /// Builds the eight projected corners of a box whose bottom face is narrowed by paraBottom
        /// and whose top face is narrowed by paraTop, stores them on the chart point and draws
        /// them.
        /// </summary>
        private static void RenderPlaneShape3D(AbstractGraphics g, ChartPointRender2003 chartPoint, ChartRender2003 chart,
            float valsaVo, float shapeWidth, float wallsDepth, float categoryAxisY, float height,
            float paraTop, float paraBottom)
        {
            PointF[] points = new PointF[8];
            UtilDrawing.InitPointFArray(points);

            float temp;
            float clineX = chart.WallsInternal.xCenter;
            // num links each corner on faces 0 or 1 to its partner on faces 3 or 2. On the first
            // pass 3 pairs corner 0 with 3 and 4 with 7; on the second pass 1 pairs 1 with 2 and 5
            // with 6.
            int num = 3;
            PointF pointF = PointF.Empty;
            // base number for color setting
            float filterTop = valsaVo + shapeWidth * (1f - paraTop) / 2f;
            float filterBottom = valsaVo + shapeWidth * (1f - paraBottom) / 2f;
            for (int i = 0; i < 2; i++)
            {
                if (filterBottom <= clineX)
                {
                    temp = 2f * (clineX - filterBottom);
                    // The face depth is scaled by the same factor as the width, so both shrink
                    // together.
                    points[i] = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraBottom, 0);
                    points[i + num] = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraBottom, 3);

                }
                else
                {
                    temp = 2f * (filterBottom - clineX);
                    points[i] = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraBottom, 1);
                    points[i + num] = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraBottom, 2);
                }
                if (filterTop <= clineX)
                {
                    temp = 2f * (clineX - filterTop);
                    pointF = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraTop, 0);
                    points[i + 4].X = pointF.X;
                    // Top-face corners are offset by height in Y after projection, as in the
                    // cylinder.
                    points[i + 4].Y = pointF.Y + height;
                    pointF = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraTop, 3);
                    points[i + num + 4].X = pointF.X;
                    points[i + num + 4].Y = pointF.Y + height;
                }
                else
                {
                    temp = 2f * (filterTop - clineX);
                    pointF = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraTop, 1);
                    points[i + 4].X = pointF.X;
                    points[i + 4].Y = pointF.Y + height;
                    pointF = GetOneColumn3DPoint(chart, categoryAxisY, temp, wallsDepth * paraTop, 2);
                    points[i + num + 4].X = pointF.X;
                    points[i + num + 4].Y = pointF.Y + height;
                }
                num = 1;
                filterBottom += shapeWidth * paraBottom;
                filterTop += shapeWidth * paraTop;
            }

            // Corners 0 to 3, taken at categoryAxisY, go into TopPoints, and corners 4 to 7,
            // offset by height, go into BottomPoints, each copied in array order.
            chartPoint.TopPoints.Add(new PointF(points[0].X, points[0].Y));
            chartPoint.TopPoints.Add(new PointF(points[1].X, points[1].Y));
            chartPoint.TopPoints.Add(new PointF(points[2].X, points[2].Y));
            chartPoint.TopPoints.Add(new PointF(points[3].X, points[3].Y));

            chartPoint.BottomPoints.Add(new PointF(points[4].X, points[4].Y));
            chartPoint.BottomPoints.Add(new PointF(points[5].X, points[5].Y));
            chartPoint.BottomPoints.Add(new PointF(points[6].X, points[6].Y));
            chartPoint.BottomPoints.Add(new PointF(points[7].X, points[7].Y));

            // The full eight-point array, in the order filled above, goes to the painter together
            // with the height.
            RenderlaneShape3DByPoints(g, chart, chartPoint, points, height);
        }
    }
}
