/*
 * Lays out and paints the columns of one 2D column series, then positions and draws each column's
 * data label. RenderColumns picks the primary or secondary axis pair for the series and sends
 * time-scale category axes to RenderTimeScaleColumns. Otherwise it divides the plot width into
 * category slots, sizes columns with CalcColumnWidth, and walks the points, clipping each
 * rectangle to the plot area before RenderColumn fills and borders it. Both layout methods queue
 * error-bar geometry on the series' Y error bar. They return a list of five-element object arrays:
 * series index, point index, unclipped rectangle, category axis and an above-axis flag.
 * RenderDataLabelAsColumn consumes that list afterwards, and RenderDataLabelsForColumn places and
 * draws each label and its leader line.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds only static routines and a constant, so no instance state is shared between calls.
    /// </summary>
    internal struct ColumnHelperChart2007
    {
		#region 2007


        private const float CLOSE_POINT = 0.001f;


        /// <summary>
        /// Computes a rectangle for every plotted point of aSeries inside rect, paints it and
        /// returns label parameters for the points whose label should appear. categoryAxisY is the
        /// pixel y of the line that columns grow from, and categoryAxisCrossAt is the value at that
        /// line. maxPointsCount is the default slot count and is also passed to the error-bar
        /// amount calculation.
        /// </summary>
        internal static ArrayList RenderColumns(AbstractGraphics g,
            SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            ChartRender2007 chart = aSeries.Chart;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;

            int columnSeriesCount;

            AxisRender2007 axisX, axisY;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;

            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
                // Every column series on the same axis group shares one category slot, so this
                // count drives the column width.
                columnSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.PrimaryAxis);
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
                columnSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.SecondaryAxis);
            }

            // A time-scale axis places columns by date value rather than by point index, so the
            // whole layout goes to the dedicated routine.
            if (axisX.CategoryType == CategoryTypeChart.TimeScale)
            {
                return RenderTimeScaleColumns(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt);
            }

            // On a logarithmic axis, GetLogValue converts the limits and the crossing value so
            // that the height formula below stays a linear mapping to pixels; yValue is used as
            // stored on the point.
            double maxValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MaxValue) : axisY.MaxValue;
            double minValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MinValue) : axisY.MinValue;
            categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            // With no column series found, overlap is 0 and the gap is 1.5 column widths.
            // Otherwise the first column series' percentages become fractions, e.g. GapWidth 150
            // gives 1.5 and Overlap -20 gives -0.2.
            float overlap = 0;
            float gap = 150 / 100f;

            SeriesRender serie = chart.NSeriesInternal.GetFirstColumnSeries(axisGroup);
            if (serie != null)
            {
                overlap = serie.Overlap / 100f;
                gap = serie.GapWidth / 100f;
            }


            // Each entry is an object[5] built further down; RenderDataLabelAsColumn casts the
            // elements back in the same order.
            ArrayList g_paramOfDataLabels = new ArrayList();

            float rows = 0;

            // Slot count. A scatter combination uses the truncated axis maximum, or the category
            // label count for the connected-lines combo type. A fixed axis minimum and maximum
            // with DiffFromPoint also switches to the label count.
            int columnNumber = maxPointsCount;
            if (axisX.IsCombineScatter)
            {
                columnNumber = (int)axisX.MaxValue;
                if (axisX.SpecialCombineSeriesType == ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker)
                {
                    columnNumber = chart.NSeriesInternal.CategoryLabelsInternal.Count;
                }
            }
            if (!axisX.IsAutoMinimum && !axisX.IsAutoMaximum && axisX.DiffFromPoint)
            {
                columnNumber = chart.NSeriesInternal.CategoryLabelsInternal.Count;
            }

            // rows is the number of slot widths across the plot. Between categories, or with a
            // data table, each category gets a full slot. On tick marks n categories span n-1
            // intervals, e.g. 5 points give 4 slots. One point is forced to 1 so the division
            // below stays finite, and IsAddUnit adds half a slot.
            if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
            {
                rows = columnNumber;
            }
            else
            {
                rows = columnNumber - 1;
                if (rows == 0)
                {
                    rows = 1;
                }

                if (axisX.IsAddUnit)
                {
                    rows += 0.5f;
                }
            }


            // Pixel width per slot, e.g. a 400 px plot with 4 rows gives 100.
            double unitWidth = (double)rect.Width / rows;

            int zoomScale = 1;

            float columnWidth = CalcColumnWidth(unitWidth, columnSeriesCount, overlap, gap);

            // minColumn is one device pixel in chart units. A too-narrow column first loses its
            // gap. If it is still too narrow, zoomScale becomes the truncated ratio: only every
            // zoomScale-th point is drawn, and slot and column widths grow by that factor.
            // Example: minColumn 1 and width 0.3 give zoomScale 3, so points 0, 3, 6 are drawn
            // three times wider. A ratio below 2 truncates to 1 and changes nothing.
            float minColumn = 1 / chart.scaleX;
            if (columnWidth < minColumn)
            {
                gap = 0;
                columnWidth = CalcColumnWidth(unitWidth, columnSeriesCount, overlap, gap);
                if (columnWidth < minColumn)
                {
                    zoomScale = (int)(minColumn / columnWidth);
                }
                unitWidth *= zoomScale;
                columnWidth *= zoomScale;
            }

            // displayOrder is this series' position among the column series of the axis group. A
            // value of -1 stops before any point is drawn and returns the empty list.
            int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, ChartTypeChart.Column);
            if (displayOrder == -1)
            {
                return g_paramOfDataLabels;
            }

            int seriesIndex = aSeries.Index;

            ChartPointCollectionRender2007 aSeriesPoints = aSeries.PointsInternal;

            // With a fixed axis range and DiffFromPoint, the axis minimum picks the first point: a
            // minimum of 3 gives iStart 2, so point 2 lands in slot 0. A minimum of 0 sets iEnd 1,
            // which shifts every column one slot to the right.
            int iStart = 0, iEnd = 0;
            if (!axisX.IsAutoMinimum && !axisX.IsAutoMaximum && axisX.DiffFromPoint)
            {
                int lowerLimit = (int)axisX.MinValue;
                if (lowerLimit > 0)
                {
                    iStart = lowerLimit - 1;
                }
                if (lowerLimit == 0)
                {
                    iEnd = 1;
                }
            }
            // The step equals zoomScale, so skipped points are neither drawn nor labeled.
            for (int i = iStart; i < aSeriesPoints.Count; i += zoomScale)
            {
                ChartPointRender2007 aPoint = aSeriesPoints.getInternalChartPoint(i);

                float columnWidthTemp = columnWidth;

                // Overlap and gap are fractions of a column width. The offset moves this series
                // past the earlier ones by one width minus the overlap per step, e.g. width 20,
                // overlap 0.25 and displayOrder 2 give 2 × (20 − 5) = 30.
                float actualOverlap = columnWidthTemp * overlap;
                float actualGap = columnWidthTemp * gap;
                float offset = displayOrder * (columnWidthTemp - actualOverlap);
                // unitWidth already includes zoomScale, so dividing the slot index by zoomScale
                // restores the original spacing. Example: unitWidth 100, slot 2, width 20 and gap
                // 1.5 give 200 + 15 + offset.
                float x = ((float)unitWidth) * ((float)(i - iStart + iEnd) / (float)zoomScale) + actualGap / 2 + offset;

                // On tick-mark placement each slot is centered on its tick, so the column moves
                // left by half a slot.
                if (!axisX.AxisBetweenCategories && !chart.IsDataTableShown)
                    x -= (float)(unitWidth / 2);

                // Reversed order mirrors the column within rect; subtracting the width makes the
                // mirrored span start at its left edge.
                if (axisX.IsPlotOrderReversed)
                {
                    x = rect.X + rect.Width - x - columnWidthTemp;
                }
                else
                {
                    x = rect.X + x;
                }

                // Null or NotPlotted points leave their slot empty, but later columns keep their
                // slot positions.
                if (aPoint != null && !aPoint.NotPlotted)
                {
                    //region 画矩形
                    //2012/01/12 当X轴坐标不与Y轴坐标相交时，X轴的Y=这条直线，与Y=0这根直线相比，直线Y=X轴最小值上移
                    // Validation
                    double yValue = aPoint.YValue;

                    //2011/8/29 Logarithmic
                    float height = (float)(((double)categoryAxisCrossAt - yValue) / (maxValue - minValue) * rect.Height);

                    // Other methods can get same accuracy (such as use rect.Bottom) but need much time, here only prevents height = -1 + (-double.Epsilon)
                    if (height < 0 && height > -1)
                        height = -1;

                    //这里是为了修复chart.Axes.CategoryAxis.Ticks.CrossAt = 0.99999999999776333; 的情形下图形的高度恢复到与 0这根线逼近
                    if (height > 0 && height < 1)
                        height = 1;

                    // Height is (crossAt − y) / (max − min) × rect.Height, negative for values
                    // above the crossing. With crossAt 0, y 50, range 0–100 and rect.Height 200,
                    // it is −100. Clamping makes any nonzero height at least one pixel, so only an
                    // exact 0 sets this flag. That skips painting but still lets the point get a
                    // label.
                    bool heightIsNull = false;
                    if (height == 0)
                    {
                        heightIsNull = true;
                    }


                    // ---- Set error bar render infomation
                    ErrorBarRender2007 eb = aSeries.YErrorBarInternal;
                    // Error-bar data is recorded only for a series error bar with a display type
                    // and a point whose Y is not an error value. The center starts on the axis
                    // line at the column's mid x.
                    if (eb != null
                        && eb.DisplayType != ErrorBarDisplayTypeChart.None
                        && !aPoint.IsYValueError)
                    {
                        PointF center = new PointF(x + columnWidthTemp / 2, categoryAxisY);
                        double errorAmount1 = 0;
                        double errorAmount2 = 0;
                        float errorLine1 = 0;
                        float errorLine2 = 0;
                        if (eb != null)
                        {
                            // On a linear axis each returned amount is scaled to pixels like the
                            // height. On a log axis the amounts are treated as positions, and each
                            // line is the pixel distance between the value position yPos and that
                            // bound.
                            UtilChart2007.GetErrorBarAmount(axisY, eb, yValue, i, aSeriesPoints, maxPointsCount, out errorAmount1, out errorAmount2);

                            if (!axisY.IsLogarithmic)
                            {
                                errorLine1 = (float)errorAmount1 / (float)(maxValue - minValue) * rect.Height;
                                errorLine2 = (float)errorAmount2 / (float)(maxValue - minValue) * rect.Height;
                            }
                            else
                            {
                                float yPos = (float)yValue / (float)(maxValue - minValue) * rect.Height;
                                errorLine1 = yPos - (float)errorAmount1 / (float)(maxValue - minValue) * rect.Height;
                                errorLine2 = (float)errorAmount2 / (float)(maxValue - minValue) * rect.Height - yPos;
                            }

                            // The signed height moves the center to the column's value end: a
                            // negative height moves it up on a normal axis, and a reversed axis
                            // moves it the other way.
                            if (!axisY.IsPlotOrderReversed)
                            {
                                center.Y += height;
                            }
                            else
                            {
                                center.Y -= height;
                            }
                        }
                        // The bar is only recorded here; drawing it is left to the error bar
                        // object.
                        eb.AddErrorBarInfo(center, errorLine1, errorLine2);
                    }
                    // Ending

                    float y = categoryAxisY;
                    // Makes the height positive and y the top edge. On a normal axis a value above
                    // the crossing grows upward from the axis line, and a value below it hangs
                    // down from the line. A reversed axis swaps the two cases.
                    if (!axisY.IsPlotOrderReversed)
                    {
                        if (height < 0)
                        {
                            height = -height;
                            y -= height;
                        }
                    }
                    else
                    {
                        if (height < 0)
                        {
                            height = -height;
                        }
                        else
                        {
                            y -= height;
                        }
                    }
                    RectangleF rectF = new RectangleF(x, y, columnWidthTemp, height);

                    // The unclipped copy goes into the label parameters, so a label stays at the
                    // value end even when the visible column is cut off by the plot.
                    RectangleF backupRectF = new RectangleF(rectF.X, rectF.Y, rectF.Width, rectF.Height);
                    // Clips to the plot top. The bottom is trimmed to exactly rect.Bottom only
                    // when it overshoots by more than one pixel.
                    if (rectF.Y < rect.Y)
                    {
                        rectF.Height -= rect.Y - rectF.Y;
                        rectF.Y = rect.Y;
                    }

                    if (rectF.Bottom > rect.Bottom + 1)
                    {
                        rectF.Height -= rectF.Bottom - rect.Bottom;
                    }
                    //endregion

                    if ((rectF.Right < rect.X || rectF.Left > rect.Right))
                        continue;                   // 如果整型不显示

                    // A column wholly outside the plot horizontally was skipped just above;
                    // partial overlaps are trimmed to the plot edge.
                    if (rectF.X < rect.X)
                    {
                        rectF.Width -= rect.X - rectF.X;
                        rectF.X = rect.X;
                    }
                    else if (rectF.Right > rect.Right)
                    {
                        rectF.Width -= rectF.Right - rect.Right;
                    }
                    // Skips the point, label included, when less than about a third of the column
                    // remains. For a width of 30 the threshold is 9.67, so 8 remaining pixels (8 +
                    // 1 = 9) are dropped.
                    if (rectF.Width + 1 < (columnWidthTemp - 1) / 3)
                        continue;                       // 如果整形不显示

                    // Render column
                    if (!heightIsNull)
                    {
                        // Zero-height columns are not painted but still pass through label
                        // selection.
                        RenderColumn(g, aPoint, rectF, categoryAxisY, axisY, rect);
                    }

                    //Collect parameter of data labels
                    object[] objs = new object[5] { seriesIndex, i, backupRectF, axisX, backupRectF.Y + (backupRectF.Height - 1) / 2 < categoryAxisY || (yValue == 0 && backupRectF.Height <= 1 && !axisY.IsPlotOrderReversed) };// Points of value 0 will display a slim rect.

                    // The fifth element is true when the unclipped rectangle's middle lies above
                    // categoryAxisY, or when the value is 0 with a slim rectangle on a normal
                    // axis; label placement reads it as "column above the axis".
                    if (IsColumnDataLabelShown(backupRectF, rect, aPoint.DataLabelsInternal, heightIsNull))
                    {
                        g_paramOfDataLabels.Add(objs);
                    }
                }
            }
            return g_paramOfDataLabels;
        }

        /// <summary>
        /// Keeps a label when the chart shows labels beyond the maximum, when the position is
        /// InsideBase, or when the column's unclipped top is above the plot bottom. At exactly the
        /// bottom it is kept only for a zero-height column. Anything starting below the plot bottom
        /// gets no label.
        /// </summary>
        private static bool IsColumnDataLabelShown(RectangleF rectDataLabel, Rectangle plotRect, DataLabelsRender2007 dl, bool isHeightNull)
        {
            ChartRender2007 chart = dl.ChartFrameInternal.Chart;
            if (chart.ShowDLblsOverMax)
                return true;

            if (dl.LabelPosition == LabelPositionTypeChart.InsideBase)
                return true;

            if (rectDataLabel.Y < plotRect.Bottom)
                return true;

            if (rectDataLabel.Y == plotRect.Bottom & isHeightNull)
                return true;

            return false;
        }

        /// <summary>
        /// Fills the bar's area, then, for a visible border, narrows the width by half the border
        /// width when the bar is wider than that. Heights under one pixel are raised to 1 before
        /// the border is painted.
        /// </summary>
        private static void RenderUpDownBar(AbstractGraphics g, ChartFrameRender2007 bars, RectangleF rect)
        {
            // Paint interior
            bars.AreaInternal.Paint(rect);

            if (bars.BorderInternal.IsVisible)
            {
                // Adjust the size in order to draw the border
                if (rect.Width > bars.BorderInternal.Width / 2d)
                    rect.Width -= (float)bars.BorderInternal.Width / 2;

                // Paint border
                if (rect.Height < 1)
                {
                    rect.Height = 1;

                    bars.BorderInternal.Paint(rect);
                    return;
                }

                bars.BorderInternal.Paint(rect);
            }
        }

        /// <summary>
        /// Same flow as RenderColumns, but the slots are base time units between the axis minimum
        /// and maximum, and each column's x comes from its category's date value rather than its
        /// index.
        /// </summary>
        private static ArrayList RenderTimeScaleColumns(AbstractGraphics g,
            SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt)
        {
            ChartRender2007 chart = aSeries.Chart;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            int columnSeriesCount;

            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;

            float overlap = 0;
            float gap = 150 / 100f;

            SeriesRender serie = chart.NSeriesInternal.GetFirstColumnSeries(axisGroup);
            if (serie != null)
            {
                overlap = serie.Overlap / 100f;
                gap = serie.GapWidth / 100f;
            }

            AxisRender2007 axisX, axisY;
            IntArrayList timeScaleVals;

            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
                columnSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.PrimaryAxis);
                // Category labels become integer date serials using the workbook's 1904 setting;
                // the secondary group reads its own labels.
                timeScaleVals = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
                columnSeriesCount = nSeries.GetColumnSeriesCount(AxisGroupTypeChart.SecondaryAxis);
                timeScaleVals = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
            }
            double maxValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MaxValue) : axisY.MaxValue;
            double minValue = axisY.IsLogarithmic ? axisY.GetLogValue(axisY.MinValue) : axisY.MinValue;
            categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            ArrayList g_paramOfDataLabels = new ArrayList();

            // The loop walks the category values, and getInternalChartPoint fetches the point with
            // the same index.
            int columnNumber = timeScaleVals.Count;

            TimeUnitChart baseUnitScale = axisX.BaseUnitScale;
            int axisMinValue = (int)axisX.MinValue;
            int axisMaxValue = (int)axisX.MaxValue;

            float rows = 0;

            // Slots come from the number of base units GetCountOfbaseUnit reports between the axis
            // maximum and minimum. Between categories one slot is added for the end value, so a
            // reported 30 gives 31 slots. On tick marks a 0 count becomes 1, and IsAddUnit adds
            // half a slot.
            if (axisX.AxisBetweenCategories || chart.IsDataTableShown)
            {
                rows = Math.Abs(
                    AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, axisMaxValue, axisMinValue, chart.IsDate1904)) + 1;
            }
            else
            {
                rows = AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, axisMaxValue, axisMinValue, chart.IsDate1904);
                if (rows == 0)
                    rows = 1;
                if (axisX.IsAddUnit)
                {
                    rows += 0.5f;
                }
            }

            double unitWidth = (double)rect.Width / (double)rows;


            int zoomScale = 1;

            float columnWidth = CalcColumnWidth(unitWidth, columnSeriesCount, overlap, gap);

            float minColumn = 1 / chart.scaleX;
            // The narrowing test uses 0.85 × minColumn, while zoomScale still compares against the
            // full minColumn. With minColumn 1, a width of 0.9 is left alone and 0.8 loses its
            // gap.
            if (columnWidth < minColumn * 0.85f)
            {
                gap = 0;
                columnWidth = CalcColumnWidth(unitWidth, columnSeriesCount, overlap, gap);
                if (columnWidth < minColumn)
                {
                    zoomScale = (int)(minColumn / columnWidth);
                }
                unitWidth *= zoomScale;
                columnWidth *= zoomScale;
            }

            for (int i = 0; i < columnNumber; i += zoomScale)
            {
                ChartPointRender2007 aPoint = aSeries.PointsInternal.getInternalChartPoint(i);

                float columnWidthTemp = columnWidth;

                float actualOverlap = columnWidthTemp * overlap;
                float actualGap = columnWidthTemp * gap;
                // valueXTemp keeps the unconverted date for the label range check. The date is
                // then normalized to the base unit, and its unit distance from the axis minimum,
                // times unitWidth / zoomScale, is the slot offset.
                int rawValue = timeScaleVals[i];
                int valueXTemp=rawValue;
                rawValue = AxisHelperChart2007.FormatDateTime(baseUnitScale, rawValue, chart.IsDate1904);
                int unitNumber = AxisHelperChart2007.GetCountOfbaseUnit(
                    baseUnitScale, rawValue, axisMinValue, chart.IsDate1904);
                float offsetOfRawValue = (float)(unitWidth * ((double)unitNumber / zoomScale));
                if (!axisX.AxisBetweenCategories && !chart.IsDataTableShown)
                {
                    offsetOfRawValue -= (float)(unitWidth / 2);
                }
                float x = 0;
                // Both branches add a one-pixel shift in the drawing direction; reversed order
                // places the column from the right edge, leaving the half gap and the width.
                if (axisX.IsPlotOrderReversed)
                {
                    x = rect.X + rect.Width - offsetOfRawValue - actualGap / 2 - columnWidthTemp - 1;
                }
                else
                {
                    x = rect.X + offsetOfRawValue + actualGap / 2 + 1;
                }


                //Consider to overlap.
                int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, ChartTypeChart.Column);
                // The lookup runs per category. A -1 returns immediately, and on the first pass
                // the list is still empty.
                if (displayOrder == -1) return g_paramOfDataLabels;

                int seriesIndex = aSeries.Index;
                // The series offset follows the drawing direction, moving left under reversed
                // order.
                if (axisX.IsPlotOrderReversed)
                {
                    x -= displayOrder * (columnWidthTemp - actualOverlap);
                }
                else
                {
                    x += displayOrder * (columnWidthTemp - actualOverlap);
                }

                // Draw rectangle.
                if (aPoint != null && !aPoint.NotPlotted)
                {
                    double yValue = aPoint.YValue;

                    // Same height mapping and one-pixel clamping as in RenderColumns.
                    float height = (float)((categoryAxisCrossAt - yValue) / (maxValue - minValue) * rect.Height);

                    if (height < 0 && height > -1)
                        height = -1;


                    if (height > 0 && height < 1)
                        height = 1;

                    bool heightIsNull = false;
                    if (height == 0)
                    {
                        heightIsNull = true;
                    }

                    // - Set error bar render infomation
                    ErrorBarRender2007 eb = aSeries.YErrorBarInternal;
                    // Same error-bar recording as RenderColumns, but the category count is passed
                    // as the point count.
                    if (eb != null
                        && eb.DisplayType != ErrorBarDisplayTypeChart.None
                        && !aPoint.IsYValueError)
                    {
                        PointF center = new PointF(x + columnWidthTemp / 2, categoryAxisY);
                        double errorAmount1 = 0;
                        double errorAmount2 = 0;
                        float errorLine1 = 0;
                        float errorLine2 = 0;
                        if (eb != null)
                        {
                            UtilChart2007.GetErrorBarAmount(axisY, eb, yValue, i, aSeries.PointsInternal, columnNumber, out errorAmount1, out errorAmount2);

                            if (!axisY.IsLogarithmic)
                            {
                                errorLine1 = (float)errorAmount1 / (float)(maxValue - minValue) * rect.Height;
                                errorLine2 = (float)errorAmount2 / (float)(maxValue - minValue) * rect.Height;
                            }
                            else
                            {
                                float yPos = (float)yValue / (float)(maxValue - minValue) * rect.Height;
                                errorLine1 = yPos - (float)errorAmount1 / (float)(maxValue - minValue) * rect.Height;
                                errorLine2 = (float)errorAmount2 / (float)(maxValue - minValue) * rect.Height - yPos;
                            }

                            if (!axisY.IsPlotOrderReversed)
                            {
                                center.Y += height;
                            }
                            else
                            {
                                center.Y -= height;
                            }
                        }
                        eb.AddErrorBarInfo(center, errorLine1, errorLine2);
                    }
                    // - Ending

                    float y = categoryAxisY;
                    if (!axisY.IsPlotOrderReversed)
                    {
                        if (height < 0)
                        {
                            height = -height;
                            y -= height;
                        }
                    }
                    else
                    {
                        if (height < 0)
                        {
                            height = -height;
                        }
                        else
                        {
                            y -= height;
                        }
                    }
                    RectangleF rectF = new RectangleF(x, y, columnWidthTemp, height); // origen and calculated rectangle
                    // Backup value is a must, for correcting actual rect of data labels later.
                    RectangleF backupRectF = new RectangleF(rectF.X, rectF.Y, rectF.Width, rectF.Height);
                    if (rectF.Y < rect.Y)
                    {
                        rectF.Height -= rect.Y - rectF.Y;
                        rectF.Y = rect.Y;
                    }

                    if (rectF.Bottom > rect.Bottom + 1)
                    {
                        rectF.Height -= rectF.Bottom - rect.Bottom;
                    }

                    // The last category's column, when its left edge sits less than one pixel past
                    // the plot's right side, is kept at full width instead of being dropped or
                    // trimmed.
                    bool changeWidth = false;
                    if (i == columnNumber - 1 && (rectF.Left > rect.Right && rectF.Left - rect.Right < 1))
                    {
                        changeWidth = true;
                    }

                    // Only columns overlapping the plot horizontally go on. Trimming and the
                    // one-third width rule match RenderColumns, except that the kept last column
                    // is not narrowed.
                    if (rectF.Right >= rect.X && (rectF.Left <= rect.Right || changeWidth))
                    {
                        if (rectF.X < rect.X)
                        {
                            rectF.Width -= rect.X - rectF.X;
                            rectF.X = rect.X;
                        }
                        else if (rectF.Right > rect.Right)
                        {
                            if (!changeWidth)
                                rectF.Width -= rectF.Right - rect.Right;
                        }
                        if (rectF.Width + 1 >= (columnWidthTemp - 1) / 3)
                        {

                            if (!heightIsNull)
                            {
                                RenderColumn(g, aPoint, rectF, categoryAxisY, axisY, rect);
                            }


                            // Unlike RenderColumns, the flag uses the clipped top and treats every
                            // zero value on a normal axis as above. The entry is kept only when
                            // IsColumnDataLabelShown agrees, the raw date is at or above the axis
                            // minimum and the normalized date is at or below the maximum.
                            object[] objs1 = new object[5] { seriesIndex, i, backupRectF, axisX, rectF.Y < categoryAxisY || (yValue == 0 && !axisY.IsPlotOrderReversed) };// Points of value 0 will display a slim rect.
                            if (IsColumnDataLabelShown(backupRectF, rect, aPoint.DataLabelsInternal, heightIsNull) &&
                                valueXTemp >= axisMinValue && rawValue <= axisMaxValue)
                            {
                                g_paramOfDataLabels.Add(objs1);
                            }
                        }
                    }
                }
            }
            return g_paramOfDataLabels;
        }

        /// <summary>
        /// A slot holds n columns, where each neighbour overlaps by the overlap fraction, plus one
        /// gap: width = unit / (n − overlap × (n − 1) + gap). Unit 100 with 3 series, overlap 0 and
        /// gap 1.5 gives 22.2; overlap 0.5 gives 100 / 3.5 ≈ 28.6. Negative overlap widens the
        /// spacing.
        /// </summary>
        private static float CalcColumnWidth(double unitWidth, int columnSeriesCount, float overlap, float gap)
        {
            float columnWidth = (float)(unitWidth / (columnSeriesCount - overlap * (columnSeriesCount - 1) + gap));

            return columnWidth;
        }

        private static void RenderColumn(AbstractGraphics g,
            ChartPointRender2007 point, RectangleF rect, float categoryAxisY, AxisRender2007 axis, Rectangle plotRect)
        {
            // Near-zero heights and #N/A values draw nothing, and this happens before the graphics
            // state is saved.
            if (rect.Height < 0.0001 || point.YValueIsErrorNA)
                return;

            // Cliping
            Rectangle clipRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
            // The clip is the plot area grown by one pixel on each side, so borders on its edges
            // survive. The state saved here is restored at the end so the clip does not affect
            // later drawing.
            clipRect.Inflate(1, 1);
            var state = g.Save();
            g.SetClip(clipRect);

            // Gets fill, border, markers, etc.            
            if (point.AreaInternal.Formatting != FormattingTypeChart.None
                || point.BorderInternal.IsVisible)
            {
                // The painted rectangle is recorded on the point only when it has fill formatting
                // or a visible border.
                point.PositionRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            }

            // #region["SetBarInvert"]
            SetInvertBar(point);

            // If formatting covers ground, let's draw the interior etc.            
            if (point.AreaInternal.Formatting != FormattingTypeChart.None)
            {
                // Without a drawn border the fill is cut back to the plot bottom. The fill itself
                // is painted only when more than 0.1 pixel of height remains.
                if (rect.Bottom > plotRect.Bottom && !point.BorderInternal.IsDraw())
                {
                    rect.Height -= rect.Bottom - plotRect.Bottom;
                }
                if (point.AreaInternal.IsFillFormat
                    && point.AreaInternal.FillFormatInternal.FormattingType == FormattingTypeChart.PictureOrTexture)
                {
                    // A picture or texture fill receives the point's value before painting.
                    point.AreaInternal.FillFormatInternal.TextureFillInernal.YValue = point.YValue;
                }
                if (rect.Height > 0.1)
                {
                    point.AreaInternal.Paint(rect);
                }
            }

            // The border uses the same rectangle as the fill, including any bottom trim.
            point.BorderInternal.Paint(rect);

            g.Restore(state);
        }

        /// <summary>
        /// Changes the point's area and border in place, and only when the area uses its background
        /// color with non-fill formatting. For style index 16 or lower, an empty background takes
        /// the series area's background and a non-gradient border turns black. Higher styles copy
        /// the foreground color into the background.
        /// </summary>
        internal static void SetInvertBar(ChartPointRender2007 point)
        {
     
            AreaRender2007 areaInternal = point.AreaInternal;
            LineRender2007 borderInternal = point.BorderInternal;
            bool isUseBackgroundColor = areaInternal.IsUsingBgColor();
            if (isUseBackgroundColor)
            {
                //Try change forecolor and line color:
                if (!areaInternal.IsFillFormat &&
                    areaInternal.Formatting != FormattingTypeChart.None)
                {
                    if (point.Chart.StyleIndex <= 16)
                    {
                        if (areaInternal.BackgroundColor.IsEmpty)
                        {
                            areaInternal.BackgroundColor =
                                point.ChartPoints.ASeries.Area.BackgroundColor;
                        }
                        if (borderInternal.Formatting != FormattingTypeChart.Gradient)
                        {
                            borderInternal.Color = Color.Black;
                        }
                    }
                    else
                    {
                        areaInternal.BackgroundColor = areaInternal.ForegroundColor;
                    }
                }
            }

        }

        /// <summary>
        /// Unpacks each entry in the order the layout routines wrote them, prepares the point's
        /// label source with SetSourceDataLabels and renders it. The list index, not the point
        /// index, is passed on as the Pareto label index.
        /// </summary>
        internal static void RenderDataLabelAsColumn(AbstractGraphics g, ChartRender2007 chart,
            ArrayList paramOfDataLabels, bool updateAllPoints)
        {
            for (int i = 0; i < paramOfDataLabels.Count; i++)
            {
                object[] objs = (object[])paramOfDataLabels[i];

                // Analysis objects
                int seriesIndex = (int)objs[0];
                int pointIndex = (int)objs[1];
                RectangleF rectPoint = (RectangleF)objs[2];
                AxisRender2007 axisX = (AxisRender2007)objs[3];
                bool isAtCategoryAxisUp = (bool)objs[4];

                // Paraeto extend to 20% plot width.
                int paretoScaleWidth = (int)(chart.Width * 0.2f);
                DataLabelsHelperChart2007.SetSourceDataLabels(chart, seriesIndex, pointIndex, updateAllPoints);
                // Render data label
                RenderDataLabelsForColumn(g, axisX, seriesIndex, pointIndex, rectPoint, isAtCategoryAxisUp, paretoScaleWidth, i);
            }
        }

        /// <summary>
        /// Computes the label's top-left from its measured size and the column rectangle according
        /// to the label position, stores it as the frame's default rect, and draws the label when
        /// its actual rect stays inside the chart. Labels above the axis maximum are dropped, and a
        /// leader line is added for manually placed labels that do not sit on the column.
        /// </summary>
        private static void RenderDataLabelsForColumn(AbstractGraphics g, AxisRender2007 axisX, int seriesIndex, int chartPointIndex,
            RectangleF rectPoint, bool isAtCategoryAxisUp, int scaleWidth, int paretoLabelIndex)
        {
            // Get characteristic size
            SeriesCollectionRender2007 nSeries = axisX.Chart.NSeriesInternal;
            SeriesRender2007 currentSeries = nSeries.GetInternalSeries(seriesIndex);
            ChartPointRender2007 aPoint = nSeries.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(chartPointIndex);
            DataLabelsRender2007 dl = aPoint.DataLabelsInternal;
            // 2012/3/9
            if (dl.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.Line)
            {
                return;
            }

            SizeF size = DataLabelsHelperChart2007.GetDataLabelsSize(g, axisX, nSeries, seriesIndex, chartPointIndex, scaleWidth, paretoLabelIndex);

            // Define left
            float left = rectPoint.X + rectPoint.Width / 2 - size.Width / 2;

            // Define top
            float top = 0;
            // left centers the label on the column, e.g. column x 100, width 20 and label width 30
            // give 95.
            bool autoLblPosType = dl.OriginalLabelPosition == LabelPositionTypeChart.Auto;
            bool isAuto = dl.ChartFrameInternal.IsSizeAuto;

            SizeF frameSize = new SizeF(size.Width, size.Height);

            // A manually sized frame replaces the measured size. left moves so the frame stays
            // centered, and for auto or center positions top starts half the height difference
            // higher.
            if (!isAuto)
            {
                #region Auto 属性为false时，标签对于偏移量的计算
                frameSize.Width = (float)dl.ChartFrameInternal.GetPixelWidth();
                frameSize.Height = (float)dl.ChartFrameInternal.GetPixelHeight();

                left -= (frameSize.Width - size.Width) / 2;
                if (autoLblPosType || dl.OriginalLabelPosition == LabelPositionTypeChart.Center)
                {
                    top -= (frameSize.Height - size.Height) / 2;
                }
                #endregion
            }


            int deltaY = 0;

            LabelPositionTypeChart labelPosition = dl.LabelPosition;
            // A Custom position is laid out as the series type's automatic position.
            // dl.LabelPosition itself is unchanged and is read again further down.
            if (labelPosition == LabelPositionTypeChart.Custom)
            {
                labelPosition = DataLabelsHelperChart2007.GetAutoLabelPosition(currentSeries.Type);
            }
            // isAtCategoryAxisUp picks which edge of the column is its value end, and each case
            // measures from there. deltaY adds a small gap: outside labels sit 5 px away from the
            // column, and inside labels move 5 px or 1 px inward.
            switch (labelPosition)
            {
                case LabelPositionTypeChart.Center:
                    // Centered vertically on the column; a manual frame undoes the earlier
                    // half-difference shift only when the original position was not Auto.
                    top += rectPoint.Y + rectPoint.Height / 2 - size.Height / 2;
                    if (!isAuto && !autoLblPosType)
                    {
                        top += (frameSize.Height - size.Height) / 2;
                    }
                    break;
                case LabelPositionTypeChart.InsideBase:

                    // Inside base: the label sits against the axis-side edge, which is the bottom
                    // for columns above the axis and the top for columns below it.
                    if (isAtCategoryAxisUp)
                    {
                        top += rectPoint.Y + rectPoint.Height - size.Height;
                        deltaY = -1;
                        if (!isAuto && !autoLblPosType)
                        {
                            top -= frameSize.Height - size.Height;
                        }
                    }
                    else
                    {
                        top += rectPoint.Y;
                        deltaY = 5;
                        if (!isAuto && !autoLblPosType)
                        {
                            top += frameSize.Height - size.Height;
                        }
                    }
                    break;

                // Inside end: the label sits against the value-end edge inside the column.
                case LabelPositionTypeChart.InsideEnd:
                    if (isAtCategoryAxisUp)
                    {
                        top += rectPoint.Y;
                        deltaY = 5;
                        if (!isAuto && !autoLblPosType)
                        {
                            top += frameSize.Height - size.Height;
                        }
                    }
                    else
                    {
                        top += rectPoint.Y + rectPoint.Height - size.Height;
                        deltaY = -1;
                        if (!isAuto && !autoLblPosType)
                        {
                            top -= frameSize.Height - size.Height;
                        }

                    }
                    break;
                default:
                    // Outside end and other positions: above the top for columns above the axis,
                    // below the bottom otherwise.
                    if (isAtCategoryAxisUp)
                    {
                        top += rectPoint.Y - size.Height;
                        deltaY = -5;
                        if (!isAuto && !autoLblPosType)
                        {
                            top -= frameSize.Height - size.Height;
                        }
                    }
                    else
                    {
                        top += rectPoint.Y + rectPoint.Height;
                        deltaY = 5;
                        if (!isAuto && !autoLblPosType)
                        {
                            top += frameSize.Height - size.Height;
                        }
                    }
                    break;
            }

            // Waterfall charts use no extra spacing.
            if (axisX.Chart.Type == ChartTypeChart.Waterfall)
            {
                deltaY = 0;
            }

            top += deltaY;


            // 227614
            if (aPoint.YValue < 0 && dl.LabelPosition == LabelPositionTypeChart.Custom &&
                rectPoint.Height < 5 && nSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line)
            {
                // A negative value with a Custom position on a column shorter than 5 px in a
                // stacked-column-and-line combination is pushed down by half the column plus a
                // label height.
                top += rectPoint.Height / 2f + size.Height;
            }


            // For column series the label is kept from crossing the column's far edge. Above the
            // axis, a label ending below the bottom moves up: with a column bottom of 110, a
            // height of 20, FrameBlank 2 and a top of 95, the end is 117, so top becomes 88. Below
            // the axis, top is raised to at least the column top.
            if (nSeries.GetInternalSeries(seriesIndex).IsSpecifedSeries(ChartTypeChart.Column))
            {
                if (isAtCategoryAxisUp)
                {
                    if (top + DataLabelsHelperChart2007.FrameBlank + size.Height > rectPoint.Bottom)
                    {
                        top -= top + DataLabelsHelperChart2007.FrameBlank + size.Height - rectPoint.Bottom;
                    }
                }
                else
                {
                    if (top < rectPoint.Y)
                    {
                        top += rectPoint.Y - top;
                    }
                }
            }

            // Position is rounded with ToGeneralInt and size with ToCeilingInt. SetActualRect then
            // produces ActualRect, which every later step reads.
            ChartRender2007 chart = axisX.Chart;
            //chart relative rect
            dl.ChartFrameInternal.DefaultRect = new Rectangle(
                UtilDrawing.ToGeneralInt(left), UtilDrawing.ToGeneralInt(top),
                UtilDrawing.ToCeilingInt(size.Width), UtilDrawing.ToCeilingInt(size.Height));

            // Check whether data label frame clips outer of the chart.	
            dl.ChartFrameInternal.SetActualRect();

            RectangleF rectF = new RectangleF((float)dl.ChartFrameInternal.ActualRect.X, (float)dl.ChartFrameInternal.ActualRect.Y, (float)dl.ChartFrameInternal.ActualRect.Width, (float)dl.ChartFrameInternal.ActualRect.Height);

            //Just for adjust point
            float y;
            // AdjustPoint is one label height inside the column's value end. For a wedge callout
            // whose frame starts right of the column's center, it is the middle of the column's
            // right edge.
            float x = rectPoint.X + rectPoint.Width / 2;
            if (isAtCategoryAxisUp)
            {

                y = rectPoint.Y + size.Height;        // Inside end
                if (dl.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout && dl.ChartFrameInternal.ActualRect.X > rectPoint.X + rectPoint.Width / 2f)
                {
                    y = rectPoint.Y + rectPoint.Height / 2;
                    x = rectPoint.X + rectPoint.Width;
                }
            }
            else
            {
                y = rectPoint.Bottom - size.Height;        // Inside end
            }

            dl.AdjustPoint = new PointF(x, y);
            // Nothing is drawn when the label's actual rectangle falls outside the chart.
            if (!chart.IsOutOfChart(rectF))
            {
                //215061 is actual "0" value of overflow possibility; 
                //not the maxvalue of axis ( sometime before last bar, and not covers last bar )
                bool drawMax = true;
                // Outside-end labels of non-waterfall, non-Pareto series are dropped for values
                // above the value axis maximum. A percent axis compares against max × 100, and a
                // log axis against the log of max in its base. With a maximum of 100, a value of
                // 120 gets no label.
                if (currentSeries.Type != ChartTypeChart.Waterfall &&
                    currentSeries.Type != ChartTypeChart.ParetoLine &&
                    dl.LabelPosition == LabelPositionTypeChart.OutsideEnd)
                {

                    AxisRender2007 axis = currentSeries.AxisGroup == AxisGroupTypeChart.PrimaryAxis ? chart.ValueAxisInternal : chart.Value2AxisInternal;
                    if (axis.IsPercent)
                        drawMax = aPoint.YValue <= axis.MaxValue * 100;
                    else if (axis.IsLogarithmic)
                        drawMax = aPoint.YValue <= System.Math.Log(axis.MaxValue, axis.LogBase);
                    else
                        drawMax = aPoint.YValue <= axis.MaxValue;
                }
                if (!drawMax)
                {
                    return;
                }
                // The rectangle is adjusted to the layout area by reference before the label text
                // is drawn.
                chart.FixLayoutArea(ref rectF);
                // Draw outer paragraph label
                DataLabelsHelperChart2007.RenderDataLabels(g, axisX, nSeries, seriesIndex, chartPointIndex, rectF);

                // Leader lines start at the center of the column's value-end edge and are
                // considered only when the frame's x or y is not automatic.
                bool isAutoLoc = dl.ChartFrameInternal.IsXAuto && dl.ChartFrameInternal.IsYAuto;
                PointF centerPoint = PointF.Empty;
                centerPoint.X = rectPoint.X + rectPoint.Width / 2;
                if (isAtCategoryAxisUp)
                {
                    centerPoint.Y = rectPoint.Y;
                }
                else
                {
                    centerPoint.Y = rectPoint.Bottom;
                }

                // The label counts as sitting on the column when its vertical center lies within 2
                // px of the column's center and its right edge falls inside the column; frames
                // under 5 px wide use x + 10 as the right edge. Such labels get no leader line.
                bool isAdjust = false;
                float yCenterFrame = dl.ChartFrameInternal.ActualRect.Y + dl.ChartFrameInternal.ActualRect.Height / 2;
                if (yCenterFrame > rectPoint.Y && yCenterFrame < rectPoint.Bottom &&
                    Math.Abs(yCenterFrame - rectPoint.Y - (rectPoint.Bottom - yCenterFrame)) < 2)
                {
                    float xRight = dl.ChartFrameInternal.ActualRect.X + dl.ChartFrameInternal.ActualRect.Width;
                    if (dl.ChartFrameInternal.ActualRect.Width < 5)
                    {
                        xRight = dl.ChartFrameInternal.ActualRect.X + 10;
                    }
                    if (xRight > rectPoint.X && xRight < rectPoint.Right)
                    {
                        isAdjust = true;
                    }
                }
                // Draw leaderLines                
                if (currentSeries.HasLeaderLines
                    && !isAutoLoc && !isAdjust
                    )
                {
                    // Wedge callouts draw no leader line; for other shapes the line runs from the
                    // actual frame to the column's value-end center.
                    if (dl.ShapeType == Aspose.Cells.Drawing.DataLabelShapeType.WedgeRectCallout) { return; }
                    DataLabelsHelperChart2007.DrawLeaderLine(g, currentSeries.LeaderLinesInternal,
                       dl.ChartFrameInternal.ActualRect, centerPoint, 4, rectPoint);
                }
            }
        }

        #endregion
    }
}
