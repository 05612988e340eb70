/*
 * RenderXYScatters maps each point of one scatter series to a pixel position inside rect, using
 * the primary or secondary axis pair chosen by the series' axis group. Along the way it records X
 * and Y error-bar information for each plotted point and collects a label entry for each point
 * whose data label is shown. It then draws the connecting line and the markers through
 * ColumnHelperChart2003. It returns the label entries, each an object array of series index, point
 * index, pixel point and category axis.
 */
using System;
using Aspose.Cells.Collections;
using System.Drawing;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    using System.Collections;
    using Aspose.Cells;
    using Aspose.Cells.Charts;
    using Aspose.Cells.Internal.Rendering;


    internal struct XYScatterHelperChart2003
    {
        internal static ArrayList RenderXYScatters(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {

            ChartRender2003 chart = aSeries.Chart;
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            AxisRender2003 categoryAxis, valueAxis;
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


            // Axis bounds and the cross-at value go through UtilDrawing.GetLogValue when their
            // axis is logarithmic; the point X and Y values below are used as stored, without
            // conversion.
            double valueAxisMin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            double valueAxisMax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;

            double categoryAxisMin = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
            double categoryAxisMax = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;

            bool bEnableDropLines = aSeries.HasDropLines;
            LineRender dropLine = aSeries.DropLinesInternal;
            LineRender highLowLine = aSeries.HighLowLinesInternal;
            ChartFrameRender2003 upBars = (ChartFrameRender2003)aSeries.UpBarsInternal;
            ChartFrameRender2003 downBars = (ChartFrameRender2003)aSeries.DownBarsInternal;
            ArrayList labels = new ArrayList();

            // Pixels per X unit. For example, width 400 over an axis from 0 to 10 gives 40, so X
            // 2.5 lands 100 px from the left edge, or 100 px from the right edge when the plot
            // order is reversed.
            double gap = rect.Width / (categoryAxisMax - categoryAxisMin);
            int maxPoints = maxPointsCount;

            // For combined scatter, the point count comes from the truncated axis maximum. Between
            // categories, the span gets one extra slot: an axis from 1 to 4 over 400 px gives a
            // gap of 100, and the half-gap shift puts X 1 at 50.
            if (categoryAxis.IsCombineScatter)
            {
                maxPoints = (int)categoryAxis.MaxValue;
                if (categoryAxis.AxisBetweenCategories)
                {
                    gap = rect.Width / (categoryAxisMax - categoryAxisMin + 1);
                }
            }
            // for draw line

            ArrayList drawingPoints = new ArrayList();
            IntArrayList drawingIndexArr = new IntArrayList();

            ChartPointCollectionRender2003 points = aSeries.PointsInternal;

            for (int index = 0; index < maxPoints; index++)
            {
                ChartPointRender2003 pt = (ChartPointRender2003)points.getInternalChartPoint(index);
                // Null points, points flagged not plotted on X or Y, and #N/A Y values add no
                // position, only a null placeholder in the else branch.
                if (pt != null && !pt.NotPlotted && !pt.XNotPlotted && !pt.YValueIsErrorNA)
                {
                    double x = (float)gap * (double)(pt.XValue - categoryAxisMin);
                    if (categoryAxis.AxisBetweenCategories)
                    {
                        x += (float)gap / 2;
                    }

                    if (categoryAxis.IsPlotOrderReversed)
                    {
                        x = rect.X + rect.Width - x;
                    }
                    else
                    {
                        x = rect.X + x;
                    }


                    double _y = (double)categoryAxisY;
                    double _yAmount = pt.YValue;
                    // Pixel distance from the category-axis line. For example, cross-at 0, a value
                    // range of 0 to 100, height 300 and Y 50 give 150, so the point sits 150 px
                    // above categoryAxisY, or below it when the value axis is reversed.
                    double _yHeight = (_yAmount - categoryAxisCrossAt) / (valueAxisMax - valueAxisMin) * (double)(rect.Height);


                    //Collect the X error bar
                    ErrorBarRender2003 xErrorBar = aSeries.XErrorBarInternal;
                    // The error-bar origin starts on the category-axis line and is moved to the
                    // point's Y inside the X error-bar block; the Y error bar reuses the same
                    // origin.
                    PointF errYPt = new PointF((float)x, categoryAxisY);
                    double plusValue = 0;
                    double minusValue = 0;
                    float plusHeight = 0;
                    float minusHeight = 0;

                    if (xErrorBar != null)
                    {
                        switch (xErrorBar.Type)
                        {
                            case ErrorBarTypeChart.FixedValue:
                                minusValue = plusValue = xErrorBar.Amount;
                                break;

                            case ErrorBarTypeChart.Percent:
                                //the errBar's value is a percent of the pt.XValue
                                minusValue = plusValue = xErrorBar.Amount * pt.XValue / 100;
                                break;

                            case ErrorBarTypeChart.Custom:
                                double tempV; ;
                                // Custom amounts are read by point index, and an index past the
                                // end of a list gives 0.
                                tempV = xErrorBar.MinusValue.Count > index ? xErrorBar.ConvertObjectToDouble(xErrorBar.MinusValue[index]) : 0;
                                plusValue = tempV;
                                tempV = xErrorBar.PlusValue.Count > index ? xErrorBar.ConvertObjectToDouble(xErrorBar.PlusValue[index]) : 0;
                                minusValue = tempV;
                                break;
                        }

                        // Turns X units into pixels with the same scale as the positions, e.g. 1
                        // unit on a 0 to 10 axis over 400 px gives 40 px.
                        plusHeight = (float)(plusValue / (categoryAxisMax - categoryAxisMin) * rect.Width);
                        minusHeight = (float)(minusValue / (categoryAxisMax - categoryAxisMin) * rect.Width);

                        if (!valueAxis.IsPlotOrderReversed)
                        {
                            errYPt.Y -= (float)(_yHeight);
                        }
                        else
                        {
                            errYPt.Y += (float)(_yHeight);
                        }
                    }

                    xErrorBar.AddErrorBarInfo(errYPt, plusHeight, minusHeight);

                    ErrorBarRender2003 yErrorBar = aSeries.YErrorBarInternal;
                    plusValue = 0;
                    minusValue = 0;
                    plusHeight = 0;
                    minusHeight = 0;
                    if (yErrorBar != null)
                    {
                        switch (yErrorBar.Type)
                        {
                            case ErrorBarTypeChart.FixedValue:
                                minusValue = plusValue = yErrorBar.Amount;
                                break;

                            case ErrorBarTypeChart.Percent:
                                //the errBar's value is a percent of the pt.YValue
                                minusValue = plusValue = yErrorBar.Amount * pt.YValue / 100;
                                break;

                            case ErrorBarTypeChart.Custom:
                                double tempV; ;
                                tempV = yErrorBar.MinusValue.Count > index ? yErrorBar.ConvertObjectToDouble(yErrorBar.MinusValue[index]) : 0;
                                plusValue = tempV;
                                tempV = yErrorBar.PlusValue.Count > index ? yErrorBar.ConvertObjectToDouble(yErrorBar.PlusValue[index]) : 0;
                                minusValue = tempV;
                                break;
                        }

                        // Y error lengths use the value-axis range and the rect height, e.g. 10
                        // units on a 0 to 100 axis over 300 px give 30 px.
                        plusHeight = (float)plusValue / (float)(valueAxisMax - valueAxisMin) * rect.Height;
                        minusHeight = (float)minusValue / (float)(valueAxisMax - valueAxisMin) * rect.Height;

                    }
                    yErrorBar.AddErrorBarInfo(errYPt, plusHeight, minusHeight);

                    if (!valueAxis.IsPlotOrderReversed)
                    {
                        _y -= _yHeight;
                    }
                    else
                    {
                        _y += _yHeight;
                    }


                    PointF rp = new PointF((float)x, (float)_y);
                    /////////////////////////  for draw line
                    if (drawingPoints != null)
                    {

                        // drawingPoints and drawingIndexArr grow together, one entry per index
                        // including null placeholders, so position k in one matches position k in
                        // the other.
                        drawingPoints.Add(rp);
                        drawingIndexArr.Add(index);
                    }


                    DataLabelsRender2003 pDlbLabel = pt.DataLabelsInternal;

                    if (pDlbLabel.IsShown)
                    {
                        // Only the data needed to place the label later is stored here; the label
                        // itself is not drawn by this method.
                        labels.Add(new object[] { aSeries.Index, index, rp, categoryAxis });
                    }



                }
                else
                {
                    if (drawingPoints != null)
                    {
                        drawingPoints.Add(null);
                        drawingIndexArr.Add(index);
                    }

                    continue;
                }
            }

            // The pen comes from the series line format and is disposed only after both the line
            // and the markers have been drawn.
            GarmenixPen aPen = LineHelperChart2003.GetLinePen(aSeries.LineInternal);
            ColumnHelperChart2003.RenderLineByPointList(g, aSeries, drawingPoints, drawingIndexArr, aPen, rect);
            ColumnHelperChart2003.RenderMarkerByPointList(g, aSeries, drawingPoints, rect);
            aPen.Dispose();
            return labels;
        }
    }
}
