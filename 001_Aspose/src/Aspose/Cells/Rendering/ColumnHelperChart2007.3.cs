/*
 * Maps line-chart series values to pixel points inside a plot rectangle, draws one series' line
 * and markers, and collects the data-label requests for later drawing. RenderLines covers ordinary
 * category axes and passes time-scale axes to RenderTimeScaleLines. Both walk the line series of
 * the same axis group, measure each value as a pixel offset from the category-axis line, feed
 * error-bar geometry, and then use the gathered point lists to draw high-low lines, drop lines and
 * up/down bars. Each returned label entry is an object array of series index, point index, anchor
 * point and category axis, which RenderDataLabelAsLine passes to RenderDataLabelsForLine one at a
 * time. When onlySetErrorBar is true, only the error bar is fed and null is returned.
 */
using System;
using System.Drawing;
using System.Collections;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{

    /// <summary>
    /// 主要负责绘制线， 主要由RenderLines方法提供外部的接口，返回一组绘制点，就能将折线绘制出来
    /// </summary>
    internal struct ColumnHelperChart2007
    {

        #region  turn all the points to the datas which are supposed to be painted as the lines


        /// <summary>
        /// 绘制折线
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="aSeries">数据序列</param>
        /// <param name="rect">数据区域</param>
        /// <param name="categoryAxisY">X轴在Y轴上坐标值</param>
        /// <param name="categoryAxisCrossAt"></param>
        /// <param name="maxPointsCount"></param>
        internal static ArrayList RenderLines(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount, bool onlySetErrorBar)
        {
            // The chart owns both axis pairs and the series collection that every later step
            // reads.
            ChartRender2007 chart = aSeries.Chart;

            // Only Line and LineWithDataMarkers series are requested from the collection below, so
            // only those series take part in the shared high-low, drop-line and up/down-bar
            // calculations.
            ChartTypeChart[] charts = new ChartTypeChart[2] { ChartTypeChart.Line, ChartTypeChart.LineWithDataMarkers };


            AxisRender2007 axisY;
            AxisRender2007 axisX;
            // A secondary-group series is measured against the secondary category and value axes,
            // so mixed charts place each series on its own scale.
            AxisGroupTypeChart aGroup = aSeries.AxisGroup;
            if (aGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
            }

            // A date axis spaces points by elapsed time units rather than by index, so it has its
            // own path; maxPointsCount is not forwarded because that path counts points from the
            // category labels.
            if (axisX.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleLines(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, onlySetErrorBar);
            }

            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            // GapWidth is a percentage; 150 becomes 1.5 and later shrinks up/down bars to step /
            // 2.5.
            float gapWidth = (float)aSeries.GapWidth / 100;
            // On logarithmic axes the bounds and the crossing value are converted with
            // GetLogValue, so the linear pixel mapping below works in the axis's log space.
            double maxValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MaxValue) : axisY.MaxValue;
            double minValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MinValue) : axisY.MinValue;
            categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;
            LineRender hightLowLines = aSeries.HighLowLinesInternal;
            ChartFrameRender2007 upBar = aSeries.UpBarsInternal;
            ChartFrameRender2007 downBar = aSeries.DownBarsInternal;

            // Holds one object array per point of aSeries whose label should be drawn; this list
            // is the method's return value.
            ArrayList paramOfDataLabels = new ArrayList();


            #region calc the drawing area

            /*the maxPointsCount is identical to the Value1 which is the point's  number.
             * the numOfCategroy is CategoryLabelsInternal's number*/
            float numOfDrawGround = 0;
            // Normally one slot per point; when the category axis is combined with a scatter its
            // MaxValue, truncated to int, sets the slot count instead.
            int len = maxPointsCount;
            if (axisX.IsCombineScatter)
            {
                len = (int)axisX.MaxValue;
            }
            // Between categories each point sits in the middle of its own slot, so 5 points need 5
            // slots; on tick marks 5 points span only 4 intervals. A single on-tick point gives 0
            // intervals, which is forced to 1 so the division below never divides by zero;
            // IsAddUnit widens the span by half an interval.
            if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
            {
                numOfDrawGround = len;
            }
            else if (!axisX.AxisBetweenCategories)
            {
                numOfDrawGround = len - 1;
                if (numOfDrawGround == 0)
                {
                    numOfDrawGround = 1;
                }
                if (axisX.IsAddUnit)
                {
                    numOfDrawGround += 0.5f;
                }
            }

            // Pixel width of one category step. Example: width 400 with 5 points gives 80 between
            // categories and 100 on tick marks.
            double stepOneUnit = (double)rect.Width / (double)numOfDrawGround;
            #endregion

            // One point list per series in seriesList order; the high-low, drop-line and
            // up/down-bar pass reads them by the same index as seriesList.
            ArrayList lineList = new ArrayList();
            // Points of aSeries only, with null for gaps, used for markers.
            ArrayList movedPointList = new ArrayList();


            #region turn all the points to the datas which are supposed to be painted as the lines

            // The ordered list of line series on this axis group; other series are measured so
            // shared lines and bars can compare values across series.
            IList seriesList = nSeries.GetSpecifiedSeriesListByOrder(aGroup, charts);
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2007 currentSeries = (SeriesRender2007)seriesList[i];

                // While the chart is only calculating, other series are skipped; lineList then has
                // fewer entries than seriesList, which is harmless because the shared-line pass
                // also requires that the chart is not calculating.
                if (chart.IsCalculating && !currentSeries.Equals(aSeries))
                    continue;

                int seriesIndex = currentSeries.Index;
                // pointList and indexList stay parallel: each entry, point or null, is paired with
                // its category index j.
                ArrayList pointList = new ArrayList();
                IntArrayList indexList = new IntArrayList();
                ChartPointCollectionRender2007 points = currentSeries.PointsInternal;
                bool isContainDataLabel = false;
                // The loop runs to maxPointsCount even for shorter series; a missing point comes
                // back as null and becomes a gap.
                for (int j = 0; j < maxPointsCount; j++)
                {
                    ChartPointRender2007 currentPoint = points.getInternalChartPoint(j);
                    // Points marked NotPlotted are treated like missing ones and become null gaps
                    // in the else branch.
                    if (currentPoint != null && currentPoint.NotPlotted == false)
                    {
                        // Example: step 80, j = 2 gives 160, plus 40 when between categories, so
                        // the point sits at 200 pixels into the plot.
                        double x = (float)stepOneUnit * j;
                        if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
                            x += (float)stepOneUnit / 2;
                        // A reversed category axis measures the same distance leftwards from the
                        // right edge of the rectangle.
                        if (axisX.IsPlotOrderReversed)
                        {
                            x = rect.X + rect.Width - x;
                        }
                        else
                        {
                            x = (rect.X + x);
                        }
                        double y = categoryAxisY;
                        double yValue = currentPoint.YValue;
                        // Pixel distance of the value from the category-axis line. Example: axis 0
                        // to 100, crossing at 0, height 300, value 25 gives 75 pixels.
                        double outGap = ((double)(yValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height);
                        // Clamps the offset to ten plot heights either way, so far-out-of-range
                        // values still produce bounded coordinates.
                        outGap = Math.Max(-rect.Height * 10, Math.Min(outGap, rect.Height * 10));
                        // Error bars belong to aSeries, so they are computed only while the loop
                        // is on that series and only for points whose Y value is not an error.
                        ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                        if ((errorBar != null)
                            && (currentSeries.Equals(aSeries))
                            && (errorBar.DisplayType != ErrorBarDisplayTypeChart.None)
                            && !currentPoint.IsYValueError)
                        {
                            // The error-bar anchor starts on the axis line and is moved by the
                            // same offset as the data point, so it lands on the point.
                            PointF p0 = new PointF((float)x, categoryAxisY);
                            double m = 0;
                            double n = 0;
                            float n1=0, n2=0, n3=0, n4=0;
                            // GetErrorBarAmount returns the two bar amounts through m and n.
                            UtilChart2007.GetErrorBarAmount(axisY, errorBar, yValue, j, aSeries.PointsInternal, maxPointsCount,
                                ref m, ref n);
                            // On a linear axis m and n scale straight to pixels; on a log axis n3
                            // becomes the pixel distance from yValue down to m and n4 the distance
                            // from yValue up to n.
                            if (!axisY.IsLogarithmic)
                            {
                                n3 = (float)m / (float)(maxValue - minValue) * rect.Height;
                                n4 = (float)n / (float)(maxValue - minValue) * rect.Height;
                            }
                            else
                            {
                                n1 = (float)yValue / (float)(maxValue - minValue) * rect.Height;
                                n2 = (float)m / (float)(maxValue - minValue) * rect.Height;
                                n3 = n1 - n2;
                                n4 = (float)n / (float)(maxValue - minValue) * rect.Height - n1;
                            }
                            if (!axisY.IsPlotOrderReversed)
                            {
                                p0.Y -= (float)outGap;
                            }
                            else
                            {
                                p0.Y += (float)outGap;
                            }
                            errorBar.AddErrorBarInfo(p0, n3, n4);
                        }
                        // In error-bar-only mode nothing is added to the point lists, so no line,
                        // marker or label is produced.
                        if (onlySetErrorBar)
                            continue;

                        // Screen Y grows downward, so a positive offset moves the point up unless
                        // the value axis is reversed.
                        if (!axisY.IsPlotOrderReversed)
                        {
                            y -= outGap;
                        }
                        else
                        {
                            y += outGap;
                        }
                        PointF lineLocPoint = new PointF((float)x, (float)y);
                        pointList.Add(lineLocPoint);
                        indexList.Add(j);
                        // Only aSeries contributes markers and label requests; the other series
                        // are measured just for the shared lines and bars.
                        if (currentSeries.Equals(aSeries))
                        {
                            movedPointList.Add(lineLocPoint);
                            // Slot 0 is the series index, 1 the point index, 2 the label anchor
                            // and 3 the category axis; RenderDataLabelAsLine reads them in this
                            // order.
                            object[] export = new object[4];
                            export[0] = seriesIndex;
                            export[1] = j;
                            export[2] = lineLocPoint;

                            // The new logical of data label location
                            // In Excel 2007, if the first or last data marker has a long data label, left half or right half part of the entire label will exceed the chart area. At this situation, the label will be partly displayed.
                            if ((j == (maxPointsCount - 1)) && (j > 10))
                            {
                                if (currentPoint.DataLabelsInternal.IsShown)
                                {
                                    if (!isContainDataLabel)
                                    {
                                        float scale;
                                        float newXPosition;

                                        LabelPositionTypeChart dataLabelShowPosition = currentPoint.DataLabelsInternal.LabelPosition;
                                        switch (dataLabelShowPosition)
                                        {
                                            case LabelPositionTypeChart.Right:
                                                scale = 0.85F;
                                                if (g is GarmenixGraphics)
                                                {
                                                    scale = 0.35F;
                                                }
                                                newXPosition = lineLocPoint.X + (float)stepOneUnit * scale;
                                                export[2] = new PointF(newXPosition, lineLocPoint.Y);
                                                break;
                                            case LabelPositionTypeChart.Center:
                                                scale = 0.30F;
                                                if (g is GarmenixGraphics)
                                                {
                                                    scale = 0.35F;
                                                }
                                                newXPosition = lineLocPoint.X - (float)stepOneUnit * scale;
                                                export[2] = new PointF(newXPosition, lineLocPoint.Y);
                                                break;
                                        }
                                    }
                                }
                            }
                            // The flag is set after the first shown label, so the last-point shift
                            // above is skipped for any series that already showed a label earlier.
                            if (!isContainDataLabel)
                            {
                                if (currentPoint.DataLabelsInternal.IsShown)
                                {
                                    isContainDataLabel = true;
                                }
                            }

                            export[3] = axisX;
                            
                            // Labels for values outside the value-axis range are left out of the
                            // returned list.
                            if (IsLineDataLabelShown(currentPoint, maxValue, minValue))
                            {
                                paramOfDataLabels.Add(export);
                            }
                        }
                    }
                    else
                    {
                        // The null keeps every list aligned with category indices, which the
                        // shared-line pass relies on when it reads lineInfo[m].
                        pointList.Add(null);
                        indexList.Add(j);
                        if (currentSeries.Equals(aSeries))
                        {
                            movedPointList.Add(null);
                        }
                    }
                }

                if (onlySetErrorBar)
                    continue;

                // Only aSeries is drawn; the other series' lists are kept only for the shared
                // lines and bars below.
                if (currentSeries.Equals(aSeries))
                {
                    RenderLineByPointList(g, aSeries, pointList, indexList, rect);
                }
                lineList.Add(pointList);
            }

            if (onlySetErrorBar)
                return null;

            // With a visible border the markers are drawn now; otherwise the point list is stored
            // on the series as PointMarkerList instead.
            if (!chart.IsCalculating)
            {
                if (aSeries.BorerIsVisible)
                {
                    XYScatterHelperChart2007.RenderMarkerByPointList(g, aSeries, movedPointList, rect);
                }
                else
                {
                    aSeries.PointMarkerList = movedPointList;
                }
            }

            #endregion


            #region render the dropLines and the highLowLines
            // Shared lines and bars compare all line series at each category, so this runs only
            // after every list is built and only outside calculation mode.
            if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasDropLines || aSeries.HasUpDownBars))
            {

                // With up/down bars, series that lack them are removed from both lists. The loop
                // runs backwards so removals do not shift unvisited indices, and both lists stay
                // aligned because every series was kept outside calculation mode.
                if (aSeries.HasUpDownBars)
                {
                    for (int i = lineList.Count - 1; i >= 0; i--)
                    {
                        SeriesRender2007 seriesData = (SeriesRender2007)seriesList[i];
                        if (!seriesData.HasUpDownBars)
                        {
                            lineList.RemoveAt(i);
                            seriesList.RemoveAt(i);
                        }
                    }
                }

                // For each category m, the scan gathers the highest and lowest screen Y across
                // series, the Y of the first series and the Y of the last series.
                for (int m = 0; m < maxPointsCount; m++)
                {
                    bool hasMaxY = false;
                    bool hasMinY = false;
                    float maxY = 0;
                    float minY = 0;
                    float x = 0;
                    bool hasFirstY = false;
                    bool hasLastY = false;
                    float firstY = 0;
                    float lastY = 0;
                    for (int n = 0; n < lineList.Count; n++)
                    {
                        ArrayList lineInfo = (ArrayList)lineList[n];
                        SeriesRender2007 seriesInfo = (SeriesRender2007)seriesList[n];
                        ChartPointRender2007 cp = seriesInfo.PointsInternal.getInternalChartPoint(m);
                        // Points whose X value is an error or whose Y value is #N/A are skipped
                        // for this category.
                        if (cp != null && (cp.IsXValueError || cp.YValueIsErrorNA)) continue; //当X或Y坐标不存在，则跳过。
                        if (lineInfo.Count > m && m < lineInfo.Count)
                        {
                            if (lineInfo[m] != null)
                            {
                                PointF p = (PointF)lineInfo[m];
                                x = p.X;
                                // The first point sets both extremes but hasMinY only turns true
                                // at a second point, so a high-low line needs at least two series
                                // with a point in this category.
                                if (!hasMaxY)
                                {
                                    maxY = p.Y;
                                    minY = p.Y;
                                    hasMaxY = true;
                                }
                                else
                                {
                                    if (!hasMinY)
                                    {
                                        if (maxY < p.Y)
                                        {
                                            minY = maxY;
                                            maxY = p.Y;
                                            hasMinY = true;
                                        }
                                        else
                                        {
                                            minY = p.Y;
                                            hasMinY = true;
                                        }
                                    }
                                    else
                                    {
                                        if (maxY < p.Y)
                                        {
                                            maxY = p.Y;
                                        }
                                        if (minY > p.Y)
                                        {
                                            minY = p.Y;
                                        }
                                    }
                                }
                                // firstY comes only from the first series and lastY only from the
                                // last one. With a single series index 0 is also the last, but
                                // only the first branch runs, so no up/down bar is drawn.
                                if (n == 0)
                                {
                                    firstY = p.Y;
                                    hasFirstY = true;
                                }
                                else if (n == lineList.Count - 1)
                                {
                                    lastY = p.Y;
                                    hasLastY = true;
                                }
                            }
                        }
                    }
                    // High-low and drop lines are drawn only when aSeries is the last series in
                    // order, so each category gets these lines once rather than once per series.
                    if (seriesList.Count > 0 && aSeries.Equals(seriesList[seriesList.Count - 1]))
                    {
                        // The high-low line runs between the extreme screen Ys. Drop lines apply
                        // only when no high-low line is drawn and run from minY, the topmost
                        // point, down to the axis line.
                        if (aSeries.HasHighLowLines && ((hasMaxY) & (hasMinY)))
                        {
                            hightLowLines.Paint(x, maxY, x, minY);
                        }
                        else if (hasDropLines && hasMaxY)
                        {
                            dropLines.Paint(x, minY, x, categoryAxisY);
                        }
                    }

                    if (aSeries.HasUpDownBars)
                    {
                        if (hasFirstY & hasLastY)
                        {
                            // Bar width is the step shrunk by the gap; step 80 with gap 150% gives
                            // 80 / 2.5 = 32 pixels, centred on the category's x.
                            int useWidth = (int)(stepOneUnit / (1 + gapWidth));
                            RectangleF aRect = new RectangleF();
                            aRect.Width = useWidth;
                            // When the first series' point is at or above the last series' point
                            // on screen, the down-bar style fills the span between them; otherwise
                            // the up-bar style does.
                            if (firstY <= lastY)
                            {
                                aRect.Height = lastY - firstY;
                                aRect.X = x - aRect.Width / 2;
                                aRect.Y = firstY;
                                RenderUpDownBar(g, downBar, aRect);
                            }
                            else
                            {
                                aRect.Height = firstY - lastY;
                                aRect.X = x - aRect.Width / 2;
                                aRect.Y = lastY;
                                RenderUpDownBar(g, upBar, aRect);
                            }
                        }
                    }
                }
            }
            #endregion

            return paramOfDataLabels;
        }

        /// <summary>
        /// A label is hidden for #N/A values and for values outside the axis bounds; all three
        /// numbers are rounded first.
        /// </summary>
        private static bool IsLineDataLabelShown(ChartPointRender2007 point, double maxValue, double minValue)
        {
            if (point.YValueIsErrorNA)
            {
                return false;
            }
            else
            {
                double dataLabelShowValue = GetComparableValue(point.YValue);
                double max = GetComparableValue(maxValue);
                double min = GetComparableValue(minValue);
                if (dataLabelShowValue > max)
                {
                    return false;
                }
                else
                    if (dataLabelShowValue < min)
                    {
                        return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// Rounding to 12 decimals makes float noise such as 0.30000000000000004 compare equal to
        /// the bound 0.3, so values sitting exactly on the axis edge keep their labels.
        /// </summary>
        private static double GetComparableValue(double _value)
        {
            double compareValue = _value;
            int readablePrecision = 12;
            compareValue = Math.Round(_value, readablePrecision);
            return compareValue;
        }

        /// <summary>
        /// 绘制折线对应的Label
        /// </summary>
        /// <param name="g"></param>
        /// <param name="axisX"></param>
        /// <param name="seriesIndex"></param>
        /// <param name="chartPointIndex"></param>
        /// <param name="linePosition"></param>
        /// <param name="scaleWidth"></param>
        internal static void RenderDataLabelsForLine(AbstractGraphics g, AxisRender2007 axisX, int seriesIndex, int chartPointIndex, PointF linePosition, int scaleWidth)
        {
            // Series and point are looked up again by index from the chart that owns axisX, so
            // only the indices and anchor need to travel in a label request.
            SeriesCollectionRender2007 seriesCollection = axisX.Chart.NSeriesInternal;
            SeriesRender2007 currentSeries = seriesCollection.GetInternalSeries(seriesIndex);

            ChartPointRender2007 currentPoint = currentSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
            DataLabelsRender2007 dl = currentPoint.DataLabelsInternal;
            // Labels whose shape type is Line are not laid out here.
            if (dl.ShapeType == DataLabelShapeType.Line)//在DataLabelsInternal的ShapeType为Line时忽略
                return;

            //计算文字的范围
            SizeF dLSize = DataLabelsHelperChart2007.GetDataLabelsSize(g, axisX, seriesCollection, seriesIndex, chartPointIndex, scaleWidth, 0);
            float leftX = 0; float topY = 0; 
            // Gap between the anchor and the label edge. It grows by half the bubble size for
            // bubble series or half the marker size otherwise; marker size 7 gives 4 + 3 = 7,
            // since the half is cast to int.
            float border = 4; //边框与数据点的偏移
            #region estimate the Adjust Point
            // The anchor is copied into AdjustPoint except for scatter, percent-area and
            // stacked-area series.
            if ((currentSeries.Type != ChartTypeChart.XYScatter) 
                && (!currentSeries.IsAreaPercentSeries) 
                && (!currentSeries.IsAreaStatckedSeries))
                dl.AdjustPoint=UtilDrawing.DeepClone(linePosition);
            #endregion
            if ((currentSeries.Type == ChartTypeChart.Bubble) 
                || (currentSeries.Type == ChartTypeChart.Bubble3D))
            {
                border += currentPoint.BubbleSizePixel / 2f;
            }
            else
            {
                if (currentPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.None)
                {
                    border += (int)(currentPoint.MarkerInternal.MarkerSize/2);
                }
            }            
            // Set leftX and topY according dl.LabelPosition
            LabelPositionTypeChart labelPosition = dl.LabelPosition;
            // A custom position is replaced by the automatic position for the series type, so the
            // switch below always starts from a concrete position.
            if (labelPosition == LabelPositionTypeChart.Custom)
            {
                labelPosition = DataLabelsHelperChart2007.GetAutoLabelPosition(seriesCollection.GetInternalSeries(seriesIndex).Type);
            }
            //一系列的设置，为这个DataLabel设置默认的位置，大小
            switch (labelPosition)
            {
                case LabelPositionTypeChart.Center:
                    leftX = linePosition.X - dLSize.Width / 2;
                    topY = linePosition.Y - dLSize.Height / 2;
                    break;
                case LabelPositionTypeChart.Above:
                    leftX = linePosition.X - dLSize.Width / 2;
                    topY = linePosition.Y - dLSize.Height - border;
                    topY -= DataLabelsHelperChart2007.FrameBlank;
                    break;
                case LabelPositionTypeChart.Below:
                    leftX = linePosition.X - dLSize.Width / 2;
                    topY = linePosition.Y+border;
                    topY += DataLabelsHelperChart2007.FrameBlank;
                    break;
                case LabelPositionTypeChart.Left:
                    leftX = linePosition.X - dLSize.Width - border;
                    topY = linePosition.Y - dLSize.Height / 2;
                    if (dl.IsLegendKeyShown)
                    {
                        leftX -= DataLabelsHelperChart2007.FrameBlank;
                    }
                    break;
                default:
                    leftX = linePosition.X + border;
                    topY = linePosition.Y - dLSize.Height / 2;
                    if (dl.IsLegendKeyShown)
                    {
                        leftX += DataLabelsHelperChart2007.FrameBlank;
                    }
                    break;
            }
            // Captured before the frame is set up: only a label with a manual X or Y position gets
            // a leader line.
            bool isAutoPostion = dl.ChartFrameInternal.IsXAuto && dl.ChartFrameInternal.IsYAuto;

            // DefaultRect holds the computed position with width and height rounded up.
            // SetActualRect and AdjustActualRectPos then derive ActualRect, which is the rectangle
            // actually rendered.
            dl.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToGeneralInt(leftX),
                UtilDrawing.ToGeneralInt(topY),
                UtilDrawing.ToCeilingInt(dLSize.Width),
                UtilDrawing.ToCeilingInt(dLSize.Height));
            dl.ChartFrameInternal.SetActualRect();
            dl.ChartFrameInternal.AdjustActualRectPos(linePosition, labelPosition, 
                border,dl.IsLegendKeyShown);

            DataLabelsHelperChart2007.RenderDataLabels(
                g, axisX, seriesCollection, seriesIndex, chartPointIndex, 
                dl.ChartFrameInternal.ActualRect);

            #region Render LeaderLines
            // The leader line runs from the label frame to a tiny rectangle at the anchor.
            if (currentSeries.HasLeaderLines && !isAutoPostion)
            {
                DataLabelsHelperChart2007.DrawLeaderLine(
                    g, currentSeries.LeaderLinesInternal, 
                    dl.ChartFrameInternal.ActualRect, 
                    linePosition,
                    4F,
                    new RectangleF(linePosition,new SizeF(0.1F,0.1F)));
            }
            #endregion
        }

        /// <summary>
        /// Consumes the object arrays returned by the render methods. Each label's source is set up
        /// before it is rendered, and updateAllPoints is passed to that setup.
        /// </summary>
        internal static void RenderDataLabelAsLine(AbstractGraphics g, ChartRender2007 chart,ArrayList paramOfDataLabels, bool updateAllPoints)
        {

            for (int j = 0; j < paramOfDataLabels.Count; j++)
            {
                object[] info = (object[])paramOfDataLabels[j];
                int seriesIndexForDataLabel = (int)info[0];
                int chartPointIndexForDataLabel = (int)info[1];
                PointF linePosition = (PointF)info[2];
                AxisRender2007 ax = (AxisRender2007)info[3];

                // Each label gets one fifth of the chart width; a 500-pixel chart gives 100.
                int scaleWidth = (int)(chart.Width * 0.2F);
                DataLabelsHelperChart2007.SetSourceDataLabels(chart, seriesIndexForDataLabel, chartPointIndexForDataLabel, updateAllPoints);
                RenderDataLabelsForLine(g, ax, seriesIndexForDataLabel, chartPointIndexForDataLabel, linePosition, scaleWidth);
            }
        
        }

        /// <summary>
        /// 绘制数据序列为Line的图标
        /// </summary>
        /// <param name="g">Graphics对象</param>
        /// <param name="aSeries">数据序列</param>
        /// <param name="rect">数据区域</param>
        /// <param name="categoryAxisY">X轴在Y轴上坐标值</param>
        /// <param name="categoryAxisCrossAt"></param>
        internal static ArrayList RenderTimeScaleLines(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect,
            float categoryAxisY, double categoryAxisCrossAt, bool onlySetErrorBar)
        {
            // Mirrors RenderLines, but x positions come from each point's date counted in base
            // time units from the axis minimum.
            ChartRender2007 chart = aSeries.Chart;

            ChartTypeChart[] charts = new ChartTypeChart[2] { ChartTypeChart.Line, ChartTypeChart.LineWithDataMarkers };


            AxisGroupTypeChart aGroup = aSeries.AxisGroup;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            float gapWidth = (float)aSeries.GapWidth / 100;
            AxisRender2007 axisY, axisX;
            IntArrayList xDateArray;
            if (aGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
                // Category labels are turned into integer dates, honouring the 1904 date system;
                // their count sets how many points are walked.
                xDateArray = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
                xDateArray = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }
            double maxValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MaxValue) : axisY.MaxValue;
            double minValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MinValue) : axisY.MinValue;
            categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            bool hasDropLines = aSeries.HasDropLines;
            LineRender dropLines = aSeries.DropLinesInternal;
            LineRender hightLowLines = aSeries.HighLowLinesInternal;
            ChartFrameRender2007 upBar = aSeries.UpBarsInternal;
            ChartFrameRender2007 downBar = aSeries.DownBarsInternal;

            ArrayList paramOfDataLabels = new ArrayList();


            #region calc the drawing area

            //the number of XValuesInternal is identical to the drawing dot's number
            int numOfTimes = xDateArray.Count;

            // Axis bounds are truncated to whole date numbers before counting units between them.
            TimeUnitChart baseUnit = axisX.BaseUnitScale;
            int minDate = (int)axisX.MinValue;
            int maxDate = (int)axisX.MaxValue;
            float numOfDrawGround = 0;//表示水平方向划分的份数
            // The plot width is divided by the number of base units GetCountOfbaseUnit reports
            // between the axis minimum and maximum. Between categories one extra slot is added; on
            // tick marks zero becomes 1, and IsAddUnit adds half a unit.
            if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
            {
                numOfDrawGround = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904) + 1;
            }
            else
            {
                numOfDrawGround = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxDate, minDate, chart.IsDate1904);
                if (numOfDrawGround == 0)
                {
                    numOfDrawGround = 1;
                }
                if (axisX.IsAddUnit)
                {
                    numOfDrawGround += 0.5f;
                }
            }

            // Pixels per base unit; with a width of 300 over 30 units, each unit is 10 pixels.
            double unitValue = (double)rect.Width / (double)numOfDrawGround;
            // Overwritten for every present point, so the width of all up/down bars comes from the
            // last present point processed.
            double barGapValue = 0;
            #endregion
            ArrayList lineList = new ArrayList();
            ArrayList movedPointList = new ArrayList();


            #region turn all the points to the datas which are supposed to be painted as the lines

            // The whole line-series list is needed only for high-low lines or up/down bars outside
            // calculation mode; otherwise aSeries is processed alone, so drop lines then see only
            // its own points.
            IList seriesList = new ArrayList();
            if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasUpDownBars))
            {
                seriesList = nSeries.GetSpecifiedSeriesListByOrder(aGroup, charts);
            }
            else
            {
                seriesList.Add(aSeries);
            }
            for (int i = 0; i < seriesList.Count; i++)
            {
                SeriesRender2007 currentSeries = (SeriesRender2007)seriesList[i];

                int seriesIndex = currentSeries.Index;

                if (chart.IsCalculating && !currentSeries.Equals(aSeries))
                    continue;

                ArrayList pointList = new ArrayList();
                IntArrayList indexList = new IntArrayList();
                IntArrayList shieldList = new IntArrayList();
                for (int j = 0; j < numOfTimes; j++)
                {
                    ChartPointRender2007 currentPoint = currentSeries.PointsInternal.getInternalChartPoint(j);
                    if (currentPoint != null)
                    {
                        // The raw date is kept for the lower-bound label check before
                        // FormatDateTime snaps it to the base unit.
                        int xValue = (int)currentPoint.XValue;
                        int xValueBeforFormat = xValue;
                        xValue = AxisHelperChart2007.FormatDateTime(baseUnit, xValue,chart.IsDate1904);
                        // Example: 10 pixels per unit and a point 3 units after the minimum gives
                        // 30 pixels, plus 5 when between categories.
                        int offsetOfFirstGround = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, xValue, minDate, chart.IsDate1904);
                        double time = unitValue * offsetOfFirstGround;
                        // Pixel span from this date to the next major step, used later for up/down
                        // bar width.
                        barGapValue = unitValue * AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, AxisHelperChart2007.GetNextScale(axisX.BaseUnitScale, axisX.MajorUnitScale, (int)axisX.MajorUnit, xValue, chart.IsDate1904), xValue, chart.IsDate1904);
                        if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
                        {
                            time += (float)unitValue / 2;
                        }
                        double timePoint = 0;
                        if (axisX.IsPlotOrderReversed)
                        {
                            timePoint = rect.X + rect.Width - time;
                        }
                        else
                        {
                            timePoint = rect.X + time;
                        }
                        double y = categoryAxisY;
                        double yValue = currentPoint.YValue;
                        double outGap = ((double)(yValue - categoryAxisCrossAt) / (maxValue - minValue) * rect.Height);
                        outGap = Math.Max(-rect.Height * 10, Math.Min(outGap, rect.Height * 10));
                        ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
                        // NotPlotted is tested here because, unlike the category path, not-plotted
                        // points reach this branch and are still positioned.
                        if ((errorBar != null)
                         && (currentSeries.Equals(aSeries))
                         && (errorBar.DisplayType != ErrorBarDisplayTypeChart.None)
                         && !currentPoint.IsYValueError
                         && !currentPoint.NotPlotted)
                        {
                            PointF p0 = new PointF((float)timePoint, categoryAxisY);
                            double m = 0;
                            double n = 0;
                            float n1=0, n2=0, n3=0, n4=0;
                            UtilChart2007.GetErrorBarAmount(axisY, errorBar, yValue, j, 
                                aSeries.PointsInternal, numOfTimes,ref m, ref n);
                            if (!axisY.IsLogarithmic)
                            {
                                n3 = (float)m / (float)(maxValue - minValue) * rect.Height;
                                n4 = (float)n / (float)(maxValue - minValue) * rect.Height;
                            }
                            else
                            {
                                n1 = (float)yValue / (float)(maxValue - minValue) * rect.Height;
                                n2 = (float)m / (float)(maxValue - minValue) * rect.Height;
                                n3 = n1 - n2;
                                n4 = (float)n / (float)(maxValue - minValue) * rect.Height - n1;
                            }
                            if (!axisY.IsPlotOrderReversed)
                            {
                                p0.Y -= (float)outGap;
                            }
                            else
                            {
                                p0.Y += (float)outGap;
                            }
                            errorBar.AddErrorBarInfo(p0, n3, n4);
                        }
                        if (onlySetErrorBar)
                            continue;

                        if (!axisY.IsPlotOrderReversed)
                        {
                            y -= outGap;
                        }
                        else
                        {
                            y += outGap;
                        }

                        PointF linePoint = new PointF((float)timePoint, (float)y);
                        // A not-plotted point is still inserted so its slot and index exist; its
                        // index is recorded and the point is turned into null after the loop.
                        if (currentPoint.NotPlotted)
                        {
                            shieldList.Add(j);
                        }
                        // Adds the point and its index j to the parallel lists, passing the
                        // reversal flag so placement follows the plot direction.
                        ChartUtil.InsertToPointList(linePoint, pointList, indexList, j, axisX.IsPlotOrderReversed);
                        if (currentSeries.Equals(aSeries))
                        {
                            // Markers get null for not-plotted points so movedPointList still has
                            // one entry per point.
                            if (!currentPoint.NotPlotted)
                            {
                                movedPointList.Add(linePoint);
                            }
                            else
                            {
                                movedPointList.Add(null);
                            }
                            object[] eOld = new object[4];
                            eOld[0] = seriesIndex;
                            eOld[1] = j;
                            eOld[2] = linePoint;
                            eOld[3] = axisX;

                            // A label needs a plotted point within the value range and a date
                            // within the axis range; the raw date is tested against the minimum
                            // and the snapped date against the maximum.
                            if (!currentPoint.NotPlotted && IsLineDataLabelShown(currentPoint, maxValue, minValue)
                                && xValueBeforFormat >= minDate
                                && xValue <= maxDate)
                            {
                                paramOfDataLabels.Add(eOld);                               
                            }
                        }
                    }
                    else
                    {
                        // On a reversed axis a missing point goes to the front of the lists,
                        // otherwise to the end; movedPointList is always appended.
                        if (axisX.IsPlotOrderReversed)
                        {
                            pointList.Insert(0, null);
                            indexList.Insert(0, j);
                        }
                        else
                        {
                            pointList.Add(null);
                            indexList.Add(j);
                        }
                        if (currentSeries.Equals(aSeries))
                        {
                            movedPointList.Add(null);
                        }
                    }
                }

                // Entries whose indices were recorded as not plotted are replaced with null,
                // leaving gaps in the drawn line.
                ChartUtil.SetNotPlottedPointToNull(pointList, indexList, shieldList);

                if (currentSeries.Equals(aSeries))
                {
                    RenderLineByPointList(g, aSeries, pointList, indexList, rect);
                }
                lineList.Add(pointList);
            }

            if (onlySetErrorBar)
                return null;

            // Markers here are drawn whenever the chart is not calculating, without the border
            // check used on the category path.
            if (!chart.IsCalculating)
            {
                XYScatterHelperChart2007.RenderMarkerByPointList(g, aSeries, movedPointList, rect);
            }
            #endregion


            #region render the dropLines and the highLowLines

            // Same per-date scan as in RenderLines, but series without up/down bars are not
            // removed first, so firstY and lastY come from the first and last line series in
            // order.
            if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasDropLines || aSeries.HasUpDownBars))
            {
                for (int m = 0; m < numOfTimes; m++)
                {
                    bool hasMaxY = false;
                    bool hasMinY = false;
                    float maxY = 0;
                    float minY = 0;
                    float x = 0;
                    bool hasFirstY = false;
                    bool hasLastY = false;
                    float firstY = 0;
                    float lastY = 0;
                    for (int n = 0; n < lineList.Count; n++)
                    {
                        ArrayList lineInfo = (ArrayList)lineList[n];
                        SeriesRender2007 seriesInfo = (SeriesRender2007)seriesList[n];
                        ChartPointRender2007 cp = seriesInfo.PointsInternal.getInternalChartPoint(m);
                        if (cp != null && (cp.IsXValueError || cp.YValueIsErrorNA)) continue; //当X或Y坐标不存在，则跳过。
                        if (lineInfo.Count > m && m < lineInfo.Count)
                        {
                            if (lineInfo[m] != null)
                            {
                                PointF p = (PointF)lineInfo[m];
                                x = p.X;
                                if (!hasMaxY)
                                {
                                    maxY = p.Y;
                                    minY = p.Y;
                                    hasMaxY = true;
                                }
                                else
                                {
                                    if (!hasMinY)
                                    {
                                        if (maxY < p.Y)
                                        {
                                            minY = maxY;
                                            maxY = p.Y;
                                            hasMinY = true;
                                        }
                                        else
                                        {
                                            minY = p.Y;
                                            hasMinY = true;
                                        }
                                    }
                                    else
                                    {
                                        if (maxY < p.Y)
                                        {
                                            maxY = p.Y;
                                        }
                                        if (minY > p.Y)
                                        {
                                            minY = p.Y;
                                        }
                                    }
                                }
                                if (n == 0)
                                {
                                    firstY = p.Y;
                                    hasFirstY = true;
                                }
                                else if (n == lineList.Count - 1)
                                {
                                    lastY = p.Y;
                                    hasLastY = true;
                                }
                            }
                        }
                    }
                    // Lines are drawn only when aSeries is the last series, so each date gets them
                    // once.
                    if (aSeries.Equals(seriesList[seriesList.Count - 1]))
                    {
                        if (aSeries.HasHighLowLines && ((hasMaxY) & (hasMinY)))
                        {
                            hightLowLines.Paint(x, maxY, x, minY);
                        }
                        else if (hasDropLines && hasMaxY)
                        {
                            dropLines.Paint(x, minY, x, categoryAxisY);
                        }
                    }

                    if (aSeries.HasUpDownBars)
                    {
                        if (hasFirstY & hasLastY)
                        {
                            // Width comes from the major-step span in pixels rather than one
                            // category step, shrunk by the gap as before.
                            int useWidth = (int)(barGapValue / (1 + gapWidth));
                            RectangleF aRect = new RectangleF();
                            aRect.Width = useWidth;
                            if (firstY <= lastY)
                            {
                                aRect.Height = lastY - firstY;
                                aRect.X = x - aRect.Width / 2;
                                aRect.Y = firstY;
                                RenderUpDownBar(g, downBar, aRect);
                            }
                            else
                            {
                                aRect.Height = firstY - lastY;
                                aRect.X = x - aRect.Width / 2;
                                aRect.Y = lastY;
                                RenderUpDownBar(g, upBar, aRect);
                            }
                        }
                    }
                }
            }
            #endregion

            return paramOfDataLabels;
        }

        #endregion

        #region move point which is at the longitude
        /// <summary>
        /// 将传进来的点 p 按照 x 轴的顺序从小到大的插入到 list 中的 start 和 end 之间，当 p.X 相等的时候，两个只会增加后面一个
        /// </summary>
        /// <param name="p"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="list"></param>
        private static void InsertToPointList(PointF p, int start, int end, ArrayList list)
        {
            // Cases depend on the span size. Null entries are gaps with no X, so they are skipped
            // to find real neighbours. A point whose X equals an existing X goes after it.
            switch (end - start)
            {
                // Single slot: after a null slot or an equal-or-smaller X, otherwise before it;
                // appending when the slot is last avoids inserting past the end.
                case 0:
                    if (list[start] == null)
                    {
                        if (end == list.Count - 1)
                            list.Add(p);
                        else
                            list.Insert(end + 1, p);
                        break;
                    }
                    PointF p0 = (PointF)list[start];
                    if (p.X >= p0.X)
                    {
                        if (end == list.Count - 1)
                            list.Add(p);
                        else
                            list.Insert(end + 1, p);
                    }
                    else
                        list.Insert(start, p);
                    break;
                // Two slots: a null end narrows to the single-slot case; otherwise p goes after
                // the larger X, between the two, or before the smaller.
                case 1:
                    if (list[start] == null)
                    {
                        InsertToPointList(p, start + 1, end, list);
                    }
                    else if (list[end] == null)
                    {
                        InsertToPointList(p, start, end - 1, list);
                    }
                    else
                    {
                        PointF p1 = (PointF)list[start];
                        PointF p2 = (PointF)list[end];
                        if (p.X >= p2.X)
                        {
                            if (end == list.Count - 1)
                                list.Add(p);
                            else
                                list.Insert(end + 1, p);
                        }
                        else if (p.X >= p1.X)
                            list.Insert(end, p);
                        else
                            list.Insert(start, p);
                    }
                    break;
                default:
                    // Leading nulls are skipped; if start reaches end, the single-slot case
                    // decides and the method returns.
                    while (list[start] == null)
                    {
                        start++;
                        if (start == end)
                        {
                            InsertToPointList(p, start, end, list); //由于存在的结点比插入的结点还小，故没必要了
                            return; //此方法结束。
                        }
                    }
                    // Trailing nulls are skipped the same way, so both ends now hold real points.
                    while (list[end] == null)
                    {
                        end--;
                        if (start == end)
                        {
                            InsertToPointList(p, start, end, list); //由于存在的结点比插入的结点还小，故没必要了
                            return; //此方法结束。
                        }
                    }



                    PointF p3 = (PointF)list[start];
                    PointF p4 = (PointF)list[end];
                    // Points beyond either end are placed directly; only points strictly inside
                    // the end values need the middle probe.
                    if (p.X >= p4.X)
                    {
                        if (end == list.Count - 1)
                            list.Add(p);
                        else
                            list.Insert(end + 1, p);
                    }
                    else
                        if (p.X < p3.X)
                        {
                            list.Insert(start, p);
                        }
                        else
                        {
                            // Probes from the midpoint forward and backward to the nearest real
                            // points. Both walks stop at the latest at end or start, because those
                            // entries were made non-null above.
                            int temp = (end + start) / 2;//这两个数就是start和end的中间结点
                            int temp0 = temp;
                            while (list[temp0] == null)
                            {
                                temp0++;
                            }
                            // If p is at or beyond the forward neighbour, it goes just before end
                            // when adjacent, otherwise the search recurses on the slots between
                            // that neighbour and end. Example: [(1), null, (5), (9)], X 6, start
                            // 0, end 3: the midpoint probe finds 5 at index 2, which is adjacent
                            // to end, so 6 is inserted at index 3, before 9.
                            if (temp0 < end)
                            {
                                PointF p5 = (PointF)list[temp0];
                                if (p.X >= p5.X)
                                {
                                    if (end - temp0 == 1)
                                        list.Insert(end, p);
                                    else
                                        InsertToPointList(p, temp0 + 1, end - 1, list);
                                    break; //此方法结束。
                                }
                            }
                            int temp1 = temp;
                            while (list[temp1] == null)
                            {
                                temp1--;
                            }
                            // If p is at or beyond the backward neighbour it goes right after it;
                            // otherwise it is placed just before it, or the search recurses on the
                            // slots between start and that neighbour.
                            if (temp1 > start)
                            {
                                PointF p6 = (PointF)list[temp1];
                                if (p.X >= p6.X)
                                    list.Insert(temp1 + 1, p);
                                else
                                {
                                    if (temp - start == 1)
                                        list.Insert(temp1, p);
                                    else
                                        //将点插入到 start 到 temp1 中间，由于这段数据都小于 x。
                                        InsertToPointList(p, start + 1, temp1 - 1, list);
                                    break; //此方法结束。
                                }
                            }
                            // When both probes ran to the outer ends, only gaps lie between them
                            // and p goes just before end.
                            if ((temp0 == end) && (temp1 == start))
                            {
                                list.Insert(end, p);
                            }
                            /*end temp0 temp1 start
                             * temp 为它们中间的结点*/
                        }
                    break;
            }
        }
        #endregion
    }
}
