/*
 * Computes the rectangles of clustered column bars for one series, draws each through
 * RenderColumn, and returns a list of object arrays saying where each bar's data label belongs.
 * RenderDataLabelAsColumn takes that list afterwards and places and draws the labels, so bars are
 * drawn before their labels. RenderColumns hands time-scale category axes to
 * RenderTimeScaleColumns, which spaces clusters by date units instead of by point index. Both
 * paths also queue error bar positions on the series and store rectangles on chart points.
 * RenderLineByPointList separately draws a line series from screen points, splitting it into runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing.Charts;
using Aspose.Cells.Internal.Rendering;

using System.Drawing.Imaging;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.Rendering
{
    internal partial struct ColumnHelperChart2003
    {
        /// <summary>
        /// Returns one entry for each column whose clipped rectangle stays wide enough. Each entry
        /// is an object array of series index, point index, unclipped rectangle, category axis and
        /// an above-axis flag. Columns of zero height are not drawn but still get an entry.
        /// categoryAxisY is the screen Y where columns start, and categoryAxisCrossAt is the value
        /// at which that line crosses the value axis.
        /// </summary>
        internal static ArrayList RenderColumns(AbstractGraphics g
            , SeriesRender2003 aSeries
            , Rectangle rect
            , float categoryAxisY
            , double categoryAxisCrossAt
            , int maxPointsCount)
        {
            ArrayList myArrayListOfDataLabels = new ArrayList();
            ChartRender2003 chart = aSeries.Chart;
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int xSeriesCount;
            AxisRender2003 categoryAxis, valueAxis;
            // The series' axis group selects the axis pair and the number of column series on that
            // group, which sets how many slots each cluster is split into.
            AxisGroupTypeChart type = aSeries.AxisGroup;
            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                xSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.PrimaryAxis);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                xSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.SecondaryAxis);
            }


            // Time-scale category axes take a separate path that positions clusters by date value;
            // nothing below runs for them.
            if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleColumns(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt);
            }


            // Get the maximum value of value axis.
            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;

            // Get the minimum value of value axis.
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;

            // If it is logarithmic scale.
            if (valueAxis.IsLogarithmic)
                // Get the log value of category axis cross at value.
                categoryAxisCrossAt = UtilDrawing.GetLogValue(categoryAxisCrossAt);

            // Set default overlap and gap size.
            float overlap = 0;
            // Overlap and gap width come as percentages from the group's first column series, so
            // every column series on the group shares them, e.g. Overlap 25 and GapWidth 150 give
            // 0.25 and 1.5. With no such series the defaults mean no overlap and a gap 1.5 times
            // the column width.
            float gapSize = 1.5f;

            // Find the first column series.
            SeriesRender firstColumnSeries = aSeries.Chart.NSeriesInternal.GetFirstColumnSeries(type);

            // If first column series is not null.
            if (firstColumnSeries != null)
            {
                // Get the overlap value of column series.
                overlap = firstColumnSeries.Overlap / 100f;

                // Get the gap width value of column series.
                gapSize = firstColumnSeries.GapWidth / 100f;
            }

            // Calculate the number of category axis interval.
            int intervalOfCategoryAxis = 0;

            // A category axis combined with scatter uses its maximum, truncated to int, in place
            // of the point count, e.g. MaxValue 7.9 gives 7 categories.
            int pointsCount = maxPointsCount;

            if (categoryAxis.IsCombineScatter)
            {
                pointsCount = (int)categoryAxis.MaxValue;
            }

            // When columns sit between tick marks, or a data table is shown, each category owns a
            // full interval, so N points give N intervals. Otherwise points sit on the ticks and
            // span N−1 intervals, e.g. 5 points give 5 or 4 intervals.
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                intervalOfCategoryAxis = pointsCount;
            }
            else
            {
                // A single point would give zero intervals and a division by zero below, so the
                // count is raised to 1.
                intervalOfCategoryAxis = pointsCount - 1;
                if (intervalOfCategoryAxis == 0) intervalOfCategoryAxis = 1;
            }


            // Get cluster width
            double clusterWidth = rect.Width / (double)intervalOfCategoryAxis;

            // Position of this series among the column series of its axis group; it picks which
            // slot in each cluster the column takes. A series not found among them yields -1 and
            // an empty result.
            int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries
                , type
                , new ChartTypeChart[] { ChartTypeChart.Column });

            // if no series of specified chart type is added, returns.
            if (displayOrder == -1) return myArrayListOfDataLabels;

            // The series index serves both as the palette index for the fill color and as the
            // series index stored with each label entry.
            int index = aSeries.Index;

            // Create a cluster for each category.
            ChartPointCollectionRender2003 points = aSeries.PointsInternal;
            // Column width splits the cluster into xSeriesCount columns, less the overlapped
            // parts, plus one gap. With clusterWidth 100, two series, overlap 0 and gap 1.5 the
            // width is 100 / (2 − 0 + 1.5) ≈ 28.57, the same for every point.
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2003 point = points.getInternalChartPoint(i);

                // Calculate column width.
                float columnWidth = (float)clusterWidth / (float)(xSeriesCount - (float)overlap * (xSeriesCount - 1) + (float)gapSize);


                // Calculate inner gap size.
                float innerGapSize = columnWidth * overlap;
                // Each slot advances by the width minus the overlap, and half the gap pads the
                // cluster's left. In the example above, displayOrder 1 gives 28.57 + 21.43 = 50,
                // and then 100·i is added for category i. When points sit on the ticks, half a
                // cluster is taken off so each cluster centers on its tick.
                float externalGapSize = columnWidth * gapSize;

                // Calculate the left value of column.
                float left = (columnWidth - innerGapSize) * displayOrder + externalGapSize / 2;

                // Calculate the left based on value axis position.
                left = (float)clusterWidth * i + left;


                // Calculate initial position.
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown)
                    left -= (float)(clusterWidth / 2.0);


                // If tick labels postion is reverse,
                if (categoryAxis.IsPlotOrderReversed)
                {
                    // Reversed plot order mirrors the offset from the right edge and subtracts the
                    // column width so the result is still a left edge: offset 50 and width 28.57
                    // in a 400-wide area give X + 321.43.
                    left = rect.X + rect.Width - left - columnWidth;
                }
                else
                {
                    // In normal order the offset is simply added to the plot area's left edge.
                    left = rect.X + left;
                }

                // Null or not-plotted points leave their slot empty and add no label entry. The
                // height is the distance from the crossing value to the point value scaled to the
                // plot height, and it is negative for values above the crossing: crossAt 0, value
                // 50, axis 0..100 and height 200 give −100.
                if (point != null && !point.NotPlotted)
                {
                    // Get point value
                    double value0 = point.YValue;

                    // Calculate height (maybe need to change the base on the min and max in future, now just change from old version)
                    float height0 = (float)((categoryAxisCrossAt - value0) / (valueAxisMax - valueAxisMin) * rect.Height);

                    // Zero height is recorded before the sign is normalized; such a column is not
                    // drawn but still gets a label entry.
                    bool zeroHeight = false;
                    if (height0 == 0) zeroHeight = true;

                    // Draw error bars
                    ErrorBarRender2003 errBar = aSeries.YErrorBarInternal;
                    // The error bar anchor starts at the column's horizontal center on the axis
                    // line and is moved to the column's value end below.
                    if (errBar != null && errBar.DisplayType != ErrorBarDisplayTypeChart.None)
                    {
                        System.Drawing.PointF pt = new System.Drawing.PointF(left + columnWidth / 2f, categoryAxisY);

                        double minus = 0;
                        double plus = 0;
                        float minusHeight = 0;
                        float plusHeight = 0;
                        if (errBar != null)
                        {
                            // Fixed values apply the same distance both ways. Percent scales by
                            // the point value, e.g. Amount 10 at value 50 gives 5. Custom reads
                            // the i-th minus and plus entries and uses 0 where a list has no entry
                            // i.
                            switch (errBar.Type)
                            {
                                case ErrorBarTypeChart.FixedValue:
                                    minus = errBar.Amount;
                                    plus = minus;
                                    break;

                                case ErrorBarTypeChart.Percent:
                                    minus = errBar.Amount * value0 / 100;
                                    plus = minus;
                                    break;

                                case ErrorBarTypeChart.Custom:
                                    double minusTemp;
                                    minusTemp = errBar.MinusValue.Count > i ? errBar.ConvertObjectToDouble(errBar.MinusValue[i]) : 0;
                                    minus = minusTemp;
                                    minusTemp = errBar.PlusValue.Count > i ? errBar.ConvertObjectToDouble(errBar.PlusValue[i]) : 0;
                                    plus = minusTemp;
                                    break;
                            }
                            // Error amounts become pixels on the same scale as the height: 5 on a
                            // 0..100 axis over 200 pixels gives 10 pixels.
                            minusHeight = (float)minus / (float)(valueAxisMax - valueAxisMin) * rect.Height;
                            plusHeight = (float)plus / (float)(valueAxisMax - valueAxisMin) * rect.Height;

                            // The signed height moves the anchor to the column's value end, so
                            // −100 lifts it 100 pixels above the axis. A reversed value axis flips
                            // the direction.
                            if (!valueAxis.IsPlotOrderReversed) pt.Y += height0;
                            else pt.Y -= height0;
                        }

                        // Only the anchor and the pixel lengths are queued on the error bar here.
                        errBar.AddErrorBarInfo(pt, minusHeight, plusHeight);
                    }

                    // Draw columns
                    float top = categoryAxisY;
                    // The height is normalized to a positive value, with top set by direction. On
                    // a normal value axis negative heights grow upward from the axis, so top moves
                    // up by the height, and positive ones hang down from it. On a reversed axis
                    // positive heights grow upward and negative ones hang down.
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        if (height0 < 0f)
                        {
                            height0 = -height0;
                            top -= height0;
                        }
                    }
                    else
                    {
                        if (height0 < 0f) height0 = -height0;
                        else top -= height0;
                    }
                    // One extra pixel of height is added. rect2 keeps this unclipped copy for
                    // placing the label, while rect3 is clipped to the plot area.
                    RectangleF rect3 = new RectangleF(left, top, columnWidth, height0 + 1f);
                    RectangleF rect2 = new RectangleF(rect3.X, rect3.Y, rect3.Width, rect3.Height);

                    // Vertical clipping trims a top that rises above the plot area and a bottom
                    // that passes more than one pixel below it.
                    if (rect3.Y < rect.Y)
                    {
                        rect3.Height -= rect.Y - rect3.Y;
                        rect3.Y = rect.Y;
                    }
                    if (rect3.Bottom > rect.Bottom + 1)
                    {
                        rect3.Height -= rect3.Bottom - rect.Bottom;
                    }

                    // Columns lying wholly outside the plot area horizontally are skipped.
                    // Otherwise only one side is trimmed, and the left edge takes precedence.
                    if (rect3.Right >= rect.X && rect3.Left <= rect.Right)
                    {
                        if (rect3.X < rect.X)
                        {
                            rect3.Width -= rect.X - rect3.X;
                            rect3.X = rect.X;
                        }
                        else if (rect3.Right > rect.Right)
                        {
                            rect3.Width -= rect3.Right - rect.Right;
                        }

                        // Actual width must be at leat 1/3 than the original width
                        if (rect3.Width + 1 >= (columnWidth - 1) / 3)
                        {
                            //将柱状图所占的位置取出来。以后dataLabel的位置。show value from excel
                            if (!zeroHeight) RenderColumn(g, point, rect3, chart.Palette(aSeries.UseExcel4Palette).GetColor(index), categoryAxisY, valueAxis);
                            // A clipped column is kept only while its width plus one reaches a
                            // third of one less than the full width; a 28.57 width needs about
                            // 8.19 pixels left. The entry's element order is the one
                            // RenderDataLabelAsColumn unpacks. The last element marks the label as
                            // above the axis when the column's middle lies above categoryAxisY, or
                            // when the value is exactly zero on a non-reversed value axis.
                            object[] paramOfDataLabels = new object[] { 
                                    index                                   //seriesIndex
                                    , i                                     //chartPointIndex
                                    , rect2                                 //rectPoint
                                    , categoryAxis                         //axisX
                                    , (rect2.Y + (rect2.Height - 1) / 2) < categoryAxisY || (point.YValue==0 && !valueAxis.IsPlotOrderReversed)? true : false
                                    //isAtCategoryAxisUp
                                };
                            myArrayListOfDataLabels.Add(paramOfDataLabels);
                        }

                    }
                }
            }

            return myArrayListOfDataLabels;
        }

        //此方法为渲染时间轴格式的柱形图自己编写。
        //x轴有时间段，故有特别的方法进行处理。主体功能类似RenderColumns
        private static ArrayList RenderTimeScaleColumns(AbstractGraphics g
            , SeriesRender2003 aSeries
            , Rectangle rect
            , float categoryAxisY
            , double categoryAxisCrossAt)
        {
            // Clusters are spaced by base date units between the axis minimum and maximum rather
            // than by point index, so missing dates leave empty clusters. Axis group, overlap, gap
            // and logarithm handling match RenderColumns.
            ChartRender2003 chart = aSeries.Chart;
            int SeriesCount = chart.NSeriesInternal.Count;
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int xSeriesCount;
            AxisRender2003 categoryAxis, valueAxis;
            AxisGroupTypeChart type = aSeries.AxisGroup;
            // Set default overlap and gap size.
            float overlap = 0;
            float gapSize = 1.5f;
            // Find the first column series.
            SeriesRender firstColumnSeries = chart.NSeriesInternal.GetFirstColumnSeries(type);
            // If first column series is not null.
            if (firstColumnSeries != null)
            {
                // Get the overlap value of column series.
                overlap = firstColumnSeries.Overlap / 100f;

                // Get the gap width value of column series.
                gapSize = firstColumnSeries.GapWidth / 100f;
            }
            ArrayList categoryValues;
            if (type == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
                xSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.PrimaryAxis);
                // Category labels of the matching axis group are converted to integers, taking the
                // chart's 1904 date flag into account; one column position is computed per
                // converted value.
                categoryValues
                    = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
                xSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.SecondaryAxis);
                categoryValues
                    = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
            }

            // Get the maximum value of value axis.
            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;

            // Get the minimum value of value axis.
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            // If it is logarithmic scale.
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            ArrayList myArrayListOfDataLabels = new ArrayList();
            // Create a cluster for each category.
            int pointsCount = categoryValues.Count;
            //得到基本单元。
            TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
            // The axis bounds are truncated to integers, and the number of base units between them
            // sets the cluster count, plus one for the between-categories layout. If
            // GetCountOfbaseUnit returns 6 for the range, there are 7 clusters, or 6 with points
            // on the ticks.
            int tickLabelsMin = (int)categoryAxis.MinValue;
            int tickLabelsMax = (int)categoryAxis.MaxValue;
            int intervalOfCategoryAxis = 0;
            if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                intervalOfCategoryAxis = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, tickLabelsMax, tickLabelsMin, aSeries.Chart.IsDate1904) + 1;
            }
            else
            {
                intervalOfCategoryAxis = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, tickLabelsMax, tickLabelsMin, aSeries.Chart.IsDate1904);
                // An empty range would give zero clusters and a division by zero, so at least one
                // is used.
                if (intervalOfCategoryAxis == 0) intervalOfCategoryAxis = 1;
            }

            // Get cluster width
            double clusterWidth = rect.Width / (double)intervalOfCategoryAxis;
            int oderOfBaseUnit;
            for (int i = 0; i < pointsCount; i++)
            {
                ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(i);
                // This uses the same width formula as RenderColumns, computed in double before
                // narrowing to float.
                float columnWidth = (float)(clusterWidth / (xSeriesCount - overlap * (xSeriesCount - 1) + gapSize));

                float innerGapSize = columnWidth * overlap;
                float externalGapSize = columnWidth * gapSize;

                // Each category value is parsed back to an int, snapped to its base unit and
                // turned into a count of base units from the axis minimum. That count times the
                // cluster width is the cluster's offset, e.g. 3 units at a cluster width of 50
                // give 150.
                int categoryValue = int.Parse(categoryValues[i].ToString());
                categoryValue = AxisHelperChart2003.FormatDateTime(baseUnit, categoryValue, aSeries.Chart.IsDate1904);
                oderOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(baseUnit, categoryValue, tickLabelsMin, aSeries.Chart.IsDate1904);
                float left = (float)(clusterWidth * oderOfBaseUnit);
                if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown)
                    left -= (float)(clusterWidth / 2.0);

                if (categoryAxis.IsPlotOrderReversed)
                {
                    // Here half the gap and a one-pixel offset are applied before the series slot.
                    // Reversed plot order mirrors the offset from the right edge and subtracts the
                    // column width so the result is a left edge.
                    left = rect.X + rect.Width - left - externalGapSize / 2 - columnWidth - 1;
                }
                else
                {
                    left = rect.X + left + externalGapSize / 2 + 1;
                }
                // Display order is looked up on each pass, and -1 ends the method with the entries
                // gathered so far. The slot offset, one width minus the overlap per step, is
                // subtracted for reversed plot order so clusters fill from right to left.
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries
                    , type
                    , new ChartTypeChart[] { ChartTypeChart.Column });
                if (displayOrder == -1) return myArrayListOfDataLabels;
                int index = aSeries.Index;
                if (categoryAxis.IsPlotOrderReversed)
                {
                    left -= displayOrder * (columnWidth - innerGapSize);
                }
                else
                {
                    left += displayOrder * (columnWidth - innerGapSize);
                }
                // Height, error bar anchor, normalization and clipping below follow the same rules
                // and numbers as in RenderColumns.
                if (point != null && !point.NotPlotted)
                {
                    // Get point value
                    double value0 = point.YValue;

                    // Calculate height (maybe need to change the base on the min and max in future, now just change from old version)
                    float height0 = (float)((categoryAxisCrossAt - value0) / (valueAxisMax - valueAxisMin) * rect.Height);

                    bool zeroHeight = false;
                    if (height0 == 0) zeroHeight = true;
                    // Draw error bars
                    ErrorBarRender2003 errBar = aSeries.YErrorBarInternal;
                    if (errBar != null && errBar.DisplayType != ErrorBarDisplayTypeChart.None)
                    {
                        PointF pt = new PointF(left + columnWidth / 2f, categoryAxisY);

                        double minus = 0;
                        double plus = 0;
                        float minusHeight = 0;
                        float plusHeight = 0;
                        if (errBar != null)
                        {
                            switch (errBar.Type)
                            {
                                case ErrorBarTypeChart.FixedValue:
                                    minus = errBar.Amount;
                                    plus = minus;
                                    break;

                                case ErrorBarTypeChart.Percent:
                                    minus = errBar.Amount * value0 / 100;
                                    plus = minus;
                                    break;

                                case ErrorBarTypeChart.Custom:
                                    double minusTemp;
                                    minusTemp = errBar.MinusValue.Count > i ? errBar.ConvertObjectToDouble(errBar.MinusValue[i]) : 0;
                                    minus = minusTemp;
                                    minusTemp = errBar.PlusValue.Count > i ? errBar.ConvertObjectToDouble(errBar.PlusValue[i]) : 0;
                                    plus = minusTemp;
                                    break;
                            }
                            minusHeight = (float)minus / (float)(valueAxisMax - valueAxisMin) * rect.Height;
                            plusHeight = (float)plus / (float)(valueAxisMax - valueAxisMin) * rect.Height;

                            if (!valueAxis.IsPlotOrderReversed) pt.Y += height0;
                            else pt.Y -= height0;
                        }

                        errBar.AddErrorBarInfo(pt, minusHeight, plusHeight);
                    }

                    // Draw columns
                    float top = categoryAxisY;
                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        if (height0 < 0)
                        {
                            height0 = -height0;
                            top -= height0;
                        }
                    }
                    else
                    {
                        if (height0 < 0) height0 = -height0;
                        else top -= height0;
                    }
                    RectangleF rect3 = new RectangleF(left, top, columnWidth, height0 + 1f);
                    RectangleF rect2 = new RectangleF(rect3.X, rect3.Y, rect3.Width, rect3.Height);

                    // Clipping and the one-third width test match RenderColumns.
                    if (rect3.Y < rect.Y)
                    {
                        rect3.Height -= rect.Y - rect3.Y;
                        rect3.Y = rect.Y;
                    }
                    if (rect3.Bottom > rect.Bottom + 1)
                    {
                        rect3.Height -= rect3.Bottom - rect.Bottom;
                    }

                    if (rect3.Right >= rect.X && rect3.Left <= rect.Right)
                    {
                        if (rect3.X < rect.X)
                        {
                            rect3.Width -= rect.X - rect3.X;
                            rect3.X = rect.X;
                        }
                        else if (rect3.Right > rect.Right)
                        {
                            rect3.Width -= rect3.Right - rect.Right;
                        }

                        // Actual width must be at leat 1/3 than the original width
                        if (rect3.Width + 1 >= (columnWidth - 1) / 3)
                        {
                            //将柱状图所占的位置取出来。以后dataLabel的位置。show value from excel
                            if (!zeroHeight) RenderColumn(g, point, rect3, chart.Palette(aSeries.UseExcel4Palette).GetColor(index), categoryAxisY, valueAxis);
                            // Here the above-axis flag tests only the unclipped column top against
                            // categoryAxisY, not its middle. Any column starting above the axis
                            // line counts as above, while one hanging down starts exactly on it.
                            object[] paramOfDataLabels = new object[] { 
                                    index                                   //seriesIndex
                                    , i                                     //chartPointIndex
                                    , rect2                                 //rectPoint
                                    , categoryAxis                         //axisX
                                    , rect2.Y < categoryAxisY || (point.YValue==0 && !valueAxis.IsPlotOrderReversed)? true : false
                                    //isAtCategoryAxisUp
                                };
                            myArrayListOfDataLabels.Add(paramOfDataLabels);
                        }
                    }
                }
            }
            return myArrayListOfDataLabels;
        }

        /// <summary>
        /// Fills, borders and shadows one column rectangle, using the axis line position to decide
        /// inversion, border trimming and shadow shape. RectangleF is a struct passed by value, so
        /// the adjustments below change only this drawing.
        /// </summary>
        private static void RenderColumn(
            AbstractGraphics g
            , ChartPointRender2003 point
            , RectangleF rect
            , 
            Color color, 
            float categoryAxisY,
            AxisRender2003 axis
            )
        {
            //保存用于area中信息。
            if (point.AreaInternal.Formatting != FormattingTypeChart.None || point.BorderInternal.IsVisible)
            {
                // Points with a fill format or a visible border keep their rectangle on the chart
                // point, taken before the adjustments below.
                point.PositionRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            }
            // Columns narrower than 10 pixels have X truncated to a whole pixel; the width is left
            // unchanged.
            if (rect.Width < 10) rect.X = (int)rect.X;
            // The series fill's invert setting applies unless the point's fill is not automatic,
            // in which case the point's own setting wins.
            bool invertIfNegative = point.ChartPoints.ASeries.AreaInternal.InvertIfNegative;
            if (!point.AreaInternal.IsAutoInvertIfNegative) invertIfNegative = point.AreaInternal.InvertIfNegative;
            bool invertFlag = false;
            // A column counts as negative when its bottom lies more than 2 pixels below the axis
            // on a normal value axis, or its top more than 2 pixels above it on a reversed one.
            // Only then, and only with invert enabled, is the inverted brush requested.
            if (((rect.Bottom - 2 > categoryAxisY && invertIfNegative) && !axis.IsPlotOrderReversed)
                || rect.Y + 2 < categoryAxisY && invertIfNegative && axis.IsPlotOrderReversed)
                invertFlag = true;

            if ((point.AreaInternal.Formatting != FormattingTypeChart.None))
            {
                using (Brush brush = AreaHelperChart2003.GetAreaBrush(point.AreaInternal, rect, invertFlag))
                {
                    // The fill is shifted up half a pixel, and the shift stays in rect for the
                    // border and shadow drawn after it.
                    rect.Y -= 0.5f;
                    g.FillRectangle(brush, rect);
                }
            }
            // A column whose middle is above the axis but whose bottom passes below it loses half
            // the border width from its height, if it is taller than that.
            if (rect.Y + rect.Height / 2 < categoryAxisY && rect.Bottom > categoryAxisY)//图形跨轴。
            {
                if (rect.Height > point.BorderInternal.LineStyle.Width / 2)
                {
                    rect.Height -= (float)point.BorderInternal.LineStyle.Width / 2;
                }
            }


            point.BorderInternal.Paint(g, rect);

            // A bottom within 2 pixels above the axis line, or higher, counts as above the axis
            // and drops the bottom edge of the shadow.
            bool isAboveXAxis = false;
            if (rect.Bottom - 2 < categoryAxisY)
            {
                isAboveXAxis = true;
            }

            //Render shadow
            if (point.IsShadow &&
                (point.AreaInternal.Formatting != FormattingTypeChart.None || (point.BorderInternal.Formatting != FormattingTypeChart.None)))
            {
                using (GarmenixPen pen = new GarmenixPen(Color.Black, 2f))
                {
                    int gap = 2;
                    int offset = 1;
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

                    path.AddLine(rect.Right + offset, rect.Y + gap, rect.Right + offset, rect.Bottom + offset);
                    if (!isAboveXAxis)
                    {
                        path.AddLine(rect.X + gap, rect.Bottom + offset, rect.Right + offset, rect.Bottom + offset);
                    }
                    g.DrawPath(pen, path);
                    path.Dispose();

                }
            }

        }

        /// <summary>
        /// Fills a bar frame with its area brush. If its border is visible, the rectangle is then
        /// narrowed by half the border width, when wider than that, and given at least 1 pixel of
        /// height before the border is painted, so flat bars still show a line.
        /// </summary>
        private static void RenderUpDownBar(
            AbstractGraphics g,
            ChartFrameRender2003 bars,
            RectangleF rect)
        {
            if (bars.AreaInternal.Formatting != FormattingTypeChart.None)
            {
                using (Brush brush = AreaHelperChart2003.GetAreaBrush(bars.AreaInternal, rect))
                {
                    g.FillRectangle(brush, rect);
                }
            }

            if (bars.BorderInternal.IsVisible)
            {
                if (rect.Width > bars.BorderInternal.LineStyle.Width / 2) rect.Width -= (float)bars.BorderInternal.LineStyle.Width / 2;
                if (rect.Height < 1)
                {
                    rect.Height = 1;
                }
                bars.BorderInternal.Paint(g, rect);
            }
        }

        /// <summary>
        /// Consumes the list returned by RenderColumns or RenderTimeScaleColumns and unpacks each
        /// entry by position, so the element order must match the arrays built there. Labels are
        /// limited to a fifth of the chart width, e.g. 100 pixels on a 500-wide chart. The label
        /// source for each point is set before the label is measured and drawn.
        /// </summary>
        internal static void RenderDataLabelAsColumn(AbstractGraphics g, ChartRender2003 chart, ArrayList paramOfDataLabels)
        {
            for (int i = 0; i < paramOfDataLabels.Count; i++)
            {
                object[] os = (object[])paramOfDataLabels[i];
                int seriesIndex = (int)os[0];
                int chartPointIndex = (int)os[1];
                RectangleF rectPoint = (RectangleF)os[2];
                AxisRender2003 axisX = (AxisRender2003)os[3];
                bool isAtCategoryAxisUp = (bool)os[4];
                int maxLabelWidth = (int)(chart.Width * 0.2f);
                DataLabelsHelperChart2003.SetSourceDataLabels(chart, seriesIndex, chartPointIndex);
                RenderDataLabelsForColumn(g, axisX, seriesIndex, chartPointIndex, rectPoint, isAtCategoryAxisUp, maxLabelWidth);
            }
        }

        /// <summary>
        /// Places one column's label relative to its unclipped rectangle. It is drawn only if the
        /// bottom-right corner of the resulting frame lies inside the chart.
        /// </summary>
        private static void RenderDataLabelsForColumn(AbstractGraphics g, AxisRender2003 axisX, int seriesIndex, int chartPointIndex,
            RectangleF rectPoint, bool isAtCategoryAxisUp, int maxLabelWidth
            )
        {
            SeriesCollectionRender2003 serieses = axisX.Chart.NSeriesInternal;
            ChartPointRender2003 point = serieses.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(chartPointIndex);
            DataLabelsRender2003 myDataLabels = point.DataLabelsInternal;
            SizeF size = DataLabelsHelperChart2003.GetDataLabelsSize(g, axisX, serieses, seriesIndex, chartPointIndex, maxLabelWidth);

            // The label is centered on the column: X 50, width 28 and label width 20 give x 54.
            float x = rectPoint.X + (rectPoint.Width) / 2 - (size.Width) / (2);
            float y = 0;


            int space = 0;
            int space2 = 0;
            // A Custom position is replaced by the automatic position for the series type before
            // the switch.
            LabelPositionTypeChart position = myDataLabels.LabelPosition;
            if (position == LabelPositionTypeChart.Custom)
                position = DataLabelsHelperChart2003.GetAutoLabelPosition(serieses[seriesIndex].Type);
            // An above-axis column grows upward, so its value end is its top. Inside base puts the
            // label at the axis end: label height plus 1 above the bottom for upward columns, or 5
            // below the top for downward ones. Inside end mirrors that at the value end. Other
            // positions place the label outside the value end: label height plus 1 above the top,
            // or 5 below the bottom.
            switch (position)
            {

                case LabelPositionTypeChart.Center:
                    y = rectPoint.Y + rectPoint.Height / 2 - size.Height / 2;
                    break;

                case LabelPositionTypeChart.InsideBase:
                    if (isAtCategoryAxisUp)
                    {
                        y = (float)(rectPoint.Y + rectPoint.Height - size.Height);
                        space = -1;
                        y += space;
                    }
                    else
                    {
                        y = (float)(rectPoint.Y);//为符合excel加设5个象素空间。
                        space2 = 5;
                        y += space2;
                    }
                    break;
                case LabelPositionTypeChart.InsideEnd:
                    if (isAtCategoryAxisUp)
                    {
                        y = (float)(rectPoint.Y);
                        space = 5;
                        y += space;
                    }
                    else
                    {
                        y = (float)(rectPoint.Y + rectPoint.Height - size.Height);
                        space2 = -1;
                        y += space2;
                    }
                    break;

                default:
                    if (isAtCategoryAxisUp)
                    {
                        y = (float)(rectPoint.Y - size.Height);
                        space = -1;
                        y += space;
                    }
                    else
                    {
                        y = (float)(rectPoint.Y + rectPoint.Height);
                        space2 = 5;//让dataValue与column之间有间隔。
                        y += space2;
                    }

                    break;
            }
            //dataLabel的最低控制

            if (serieses.GetInternalSeries(seriesIndex).IsSpecifedSeries(ChartTypeChart.Column))
            {
                // For column series the label is kept within reach of the column. Upward columns
                // pull it up until label bottom plus FrameBlank meets the column bottom, and
                // downward columns push it down to at least the column top.
                if (isAtCategoryAxisUp)
                {
                    if (y + DataLabelsHelperChart2003.FrameBlank + size.Height > rectPoint.Bottom)
                    {
                        y -= y + DataLabelsHelperChart2003.FrameBlank + size.Height - rectPoint.Bottom;
                    }
                }
                else
                {
                    if (y < rectPoint.Y)
                    {
                        y += rectPoint.Y - y;
                    }
                }
            }





            // The frame's default rectangle is rounded for position and ceiled for size.
            // SetActualRect then derives the actual rectangle that the bounds test and drawing
            // use.
            myDataLabels.ChartFrameInternal.DefaultRect = new Rectangle((int)UtilDrawing.ToGeneralInt(x), (int)UtilDrawing.ToGeneralInt(y),
                (int)UtilDrawing.ToCeilingInt(size.Width), (int)UtilDrawing.ToCeilingInt(size.Height));
            myDataLabels.ChartFrameInternal.SetActualRect();

            bool outOfSpace = false;
            PointF curDataLabelLocation = new PointF(myDataLabels.ChartFrameInternal.ActualRect.X + myDataLabels.ChartFrameInternal.ActualRect.Width
                , myDataLabels.ChartFrameInternal.ActualRect.Y + myDataLabels.ChartFrameInternal.ActualRect.Height);
            // Only the frame's bottom-right corner is tested against the chart's width and height.
            if (curDataLabelLocation.X < 0 || curDataLabelLocation.X > axisX.Chart.Width
                || curDataLabelLocation.Y < 0 || curDataLabelLocation.Y > axisX.Chart.Height)
                outOfSpace = true;

            if (!outOfSpace) DataLabelsHelperChart2003.RenderDataLabels(g, axisX, serieses, seriesIndex, chartPointIndex, myDataLabels.ChartFrameInternal.ActualRect);
        }


        // Render Line Series by PointList and PointIndexList
        // One line uses the same PointList and PointIndexList
        // But there maybe more than one line with different style.
        // So, it is necessary to review at this point that, is it drawable between this point and next point.
        internal static void RenderLineByPointList(AbstractGraphics g
            , SeriesRender2003 aSeries
            , IList list
            , IntArrayList pointIndexList
            , GarmenixPen pen
            , Rectangle rect)
        {

            //ClipBounds 值错误与竖坐标值过大有关，所以采用GraphicsPath中判断点是否出界的方式将点串削减。
            //但要处理列表中有null的情况，所以要将削减后的值置空。
            RectangleF rect1 = g.ClipBounds;
            // Each non-null screen point is stored as a zero-size rectangle on its chart point,
            // found through pointIndexList at the same position. The entry is nulled in the
            // caller's list when its coordinates divided by 10 fall outside the clip bounds, and
            // both drawing loops treat such entries as gaps.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    PointF pf = (PointF)list[i];
                    ChartPointRender2003 point1 = aSeries.PointsInternal.getInternalChartPoint(pointIndexList[i]);
                    if (point1 != null)
                    {
                        point1.PositionRect = new RectangleF(pf.X, pf.Y, 0, 0);
                    }
                    if (LineHelperChart2003.IsNotInRectangle(new PointF(pf.X / 10, pf.Y / 10), rect1))
                    {
                        list[i] = null;
                    }
                }
            }
            // Fewer than two entries draw nothing.
            if (list.Count < 2)
            {
            }
            else
            {
                // The graphics state is saved, clipped to the plot rectangle and restored after
                // drawing, so the caller's clip is unchanged afterwards.
                GraphicsState gs = g.Save();
                g.SetClip(rect);

                //For judging whether draw point with value error, NA and interpolated points.
                bool valueErrorNotPlotted = false;
                // For stacked and 100% stacked line types this flag turns off the skipping of
                // error, #N/A and interpolated points below, so those points are drawn like any
                // other.
                if (aSeries.Type == ChartTypeChart.Line100PercentStacked
                    || aSeries.Type == ChartTypeChart.Line100PercentStackedWithDataMarkers
                    || aSeries.Type == ChartTypeChart.LineStacked
                    || aSeries.Type == ChartTypeChart.LineStackedWithDataMarkers)
                {
                    valueErrorNotPlotted = true;
                }


                // Smooth lines gather consecutive drawable points in al. Each group goes to
                // DrawCurveByGroup with its start index iPreItem, the current index and the
                // indexes of skipped points collected in alToBeChanged.
                if (aSeries.Smooth)
                {
                    if (list.Count > 1) //曲线应该至少两个点。
                    {
                        //start state.
                        object preItem = list[0];
                        ArrayList al = new ArrayList();
                        int iPreItem = 0;
                        ArrayList alToBeChanged = new ArrayList();
                        int i = 0;
                        while (i < list.Count)
                        {
                            ChartPointRender2003 curPoint = aSeries.PointsInternal.getInternalChartPoint(pointIndexList[i]);
                            // On the last entry of a radar series the chart point is taken from
                            // index 0, so the closing point is judged by the first point's state.
                            if (i == list.Count - 1)
                            {
                                if (aSeries.Type == ChartTypeChart.Radar
                                    || aSeries.Type == ChartTypeChart.RadarWithDataMarkers)
                                {
                                    curPoint = aSeries.PointsInternal.getInternalChartPoint(0);
                                }
                            }
                            // A missing chart point ends the group, and a group of a single point
                            // is dropped because a curve needs at least two.
                            if (curPoint == null)
                            {
                                if (al.Count > 1)
                                {
                                    DrawCurveByGroup(g, pen, al, rect, iPreItem, i, alToBeChanged, aSeries);
                                }
                                al.Clear();
                                alToBeChanged.Clear();
                            }
                            else if (curPoint != null && !valueErrorNotPlotted && ((curPoint.IsXValueError || curPoint.YValueIsErrorNA) || curPoint.Interpolated))
                            {
                                //statement of value error point and NA point and Interpolated.
                                //these points will not line plot.
                                alToBeChanged.Add(i);
                            }
                            else if (list[i] != null)
                            {
                                // A point within half a pixel of the group's last point in both X
                                // and Y ends that group and starts a new one with this point. For
                                // example, (10, 20) followed by (10.3, 20.2) splits the curve
                                // there.
                                PointF curItem = (PointF)list[i];
                                if (al.Count > 1)
                                {
                                    PointF preSmoothPoint = (PointF)al[al.Count - 1];
                                    if (System.Math.Abs(preSmoothPoint.X - curItem.X) < 0.5F && System.Math.Abs(preSmoothPoint.Y - curItem.Y) < 0.5F)
                                    {
                                        DrawCurveByGroup(g, pen, al, rect, iPreItem, i, alToBeChanged, aSeries);
                                        al.Clear();
                                        al.Add(curItem);
                                        i++;
                                        continue;
                                    }
                                }

                                al.Add(curItem);
                                // The first point added to a group records its index as the
                                // group's start.
                                if (al.Count == 1)
                                {
                                    iPreItem = i;
                                }
                            }
                            else
                            {
                                // A nulled entry, such as one removed by the clip test above,
                                // flushes the group and starts over.
                                if (al.Count > 1)
                                {
                                    DrawCurveByGroup(g, pen, al, rect, iPreItem, i, alToBeChanged, aSeries);
                                }
                                //start state.
                                al.Clear();
                                alToBeChanged.Clear();
                            }
                            i++;
                        }
                        // The last open group is closed at the final list index.
                        if (al.Count > 1)
                        {
                            DrawCurveByGroup(g, pen, al, rect, iPreItem, list.Count - 1, alToBeChanged, aSeries);
                        }
                    }
                }
                else
                {
                    // Straight lines keep the current run of screen points in prevs and, in
                    // preChartPoint, the chart point passed to DrawsLines with that run.
                    if (list.Count > 1) //应至少两个Point
                    {
                        //第一个位置
                        ArrayList prevs = new ArrayList();
                        object preItem = null;
                        ChartPointRender2003 preChartPoint = null;
                        int iPreItem = 0;
                        int i = 0;
                        // The first loop finds the start entry and passes over skipped-type points
                        // and points with negative X. The first other entry becomes the start even
                        // if it is null, in which case prevs stays empty.
                        while (i < list.Count)
                        {
                            ChartPointRender2003 curPoint = aSeries.PointsInternal.getInternalChartPoint(pointIndexList[i]);
                            //For judging whether draw line for value error, NA and interpolated points.
                            if (curPoint != null && !valueErrorNotPlotted && ((curPoint.IsXValueError || curPoint.YValueIsErrorNA) || curPoint.Interpolated))
                            {
                                //statement of value error point and NA point and Interpolated.
                                //these points will not line plot.
                                i++;
                                continue;
                            }
                            preItem = list[i];
                            if (preItem != null && ((PointF)preItem).X < 0)
                            {
                                i++;
                                continue;
                            }
                            preChartPoint = curPoint;
                            if (preItem != null) prevs.Add(preItem);
                            iPreItem = i + 1;
                            break;
                        }
                        // Scanning resumes right after the start entry.
                        int n = i + 1;
                        iPreItem = 1;
                        while (n < list.Count)
                        {
                            object curItem = list[n];
                            ChartPointRender2003 curPoint = aSeries.PointsInternal.getInternalChartPoint(pointIndexList[n]);
                            if (n == list.Count - 1)
                            {
                                if (aSeries.Type == ChartTypeChart.Radar
                                    || aSeries.Type == ChartTypeChart.RadarWithDataMarkers)
                                {
                                    curPoint = aSeries.PointsInternal.getInternalChartPoint(0);
                                }
                            }
                            //For judging whether draw line for value error, NA and interpolated points.
                            if (curPoint != null && !valueErrorNotPlotted && ((curPoint.IsXValueError || curPoint.YValueIsErrorNA) || curPoint.Interpolated))
                            {
                                //statement of value error point and NA point and Interpolated.
                                //these points will not line plot.
                                n++;
                                continue;
                            }
                            if (curItem != null && ((PointF)curItem).X < 0)
                            {
                                n++;
                                continue;
                            }
                            // A missing chart point or a nulled entry is a gap: the run so far is
                            // drawn if it holds at least two points, and a new run begins.
                            if (curPoint == null || curItem == null)
                            {
                                preItem = curItem;
                                if (prevs.Count > 1)
                                {
                                    //用于在图表存在空值之后的一条线。
                                    GraphicsPath path2 = new GraphicsPath();
                                    PointF[] points2 = ArrayListToPointArray(prevs);
                                    DrawsLines(g, points2, preChartPoint, rect);
                                    path2.Dispose();
                                }
                                prevs.Clear();
                                preChartPoint = curPoint;
                            }
                            else
                            {
                                //change the curPointF's BorderInternal.
                                if (preChartPoint != null && !preChartPoint.BorderInternal.IsEquals(curPoint.BorderInternal) && prevs.Count > 1)
                                {
                                    GraphicsPath path1 = new GraphicsPath();
                                    PointF[] points1 = ArrayListToPointArray(prevs);
                                    DrawsLines(g, points1, preChartPoint, rect);
                                    path1.Dispose();
                                    preChartPoint = curPoint;
                                    PointF lastPoint = (PointF)prevs[prevs.Count - 1];
                                    prevs.Clear();
                                    if (curItem != null)
                                    {
                                        prevs.Add(lastPoint);
                                        prevs.Add(curItem);
                                        n++;
                                        continue;
                                    }
                                }
                                //status空到非空的状态。                
                                if (curItem != null) prevs.Add(curItem);

                                preChartPoint = curPoint;
                            }
                            n++;
                        }

                        // Whatever run remains once the list is exhausted is drawn here.
                        if (prevs.Count > 1)
                        {
                            //用于直接画一条线。
                            GraphicsPath path2 = new GraphicsPath();
                            PointF[] points2 = ArrayListToPointArray(prevs);
                            DrawsLines(g, points2, preChartPoint, rect);
                            path2.Dispose();
                        }
                    }
                }
                g.Restore(gs);
            }

        }
    }
}
