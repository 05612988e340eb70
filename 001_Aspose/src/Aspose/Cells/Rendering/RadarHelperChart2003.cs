/*
 * Draws one radar-chart series around the centre of the plot rectangle. RenderRadars turns each
 * data point into a vertex on its own spoke and draws the markers as it goes. It then either
 * strokes the outline as a line or hands the vertices to FillRadar, which fills and outlines a
 * polygon. Labels are not drawn here: RenderRadars returns one object array per plotted point, and
 * RenderDataLabel later unpacks those arrays in the same field order to draw them.
 */
using Aspose.Cells.Internal.Rendering;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal struct RadarHelperChart2003
    {
        /// <summary>
        /// maxPointsCount sets the number of spokes, and angleStep = 2π / maxPointsCount between
        /// them. The axis pair is taken from the series' axis group.
        /// </summary>
        internal static ArrayList RenderRadars(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, int maxPointsCount)
        {
            ChartRender2003 chart = aSeries.Chart;
            AxisGroupTypeChart group = aSeries.AxisGroup;
            ChartTypeChart[] types = new ChartTypeChart[3] { ChartTypeChart.Radar, ChartTypeChart.RadarWithDataMarkers, ChartTypeChart.RadarFilled };
            AxisRender2003 valueAxis, categoryAxis;
            if (group == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryAxis = chart.CategoryAxisInternal;
                valueAxis = chart.ValueAxisInternal;
            }
            else
            {
                categoryAxis = chart.Category2AxisInternal;
                valueAxis = chart.Value2AxisInternal;
            }
            // On a logarithmic axis the bounds are converted with GetLogValue before they are used
            // as the radial scale.
            double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
            double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
            SeriesCollectionRender2003 series = chart.NSeriesInternal;
            int seriesCount = series.Count;
            ArrayList paramOfDataLabels = new ArrayList();
            double centerX = rect.X + rect.Width / 2.0;
            double centerY = rect.Y + rect.Height / 2.0;
            // The full radius is half the rectangle's width; the height is not consulted.
            double maxLength = rect.Width / 2.0;
            double angleStep = Math.PI * 2 / maxPointsCount;

            int serieIndex = aSeries.Index;

            ArrayList points = new ArrayList();
            Aspose.Cells.Collections.IntArrayList indexList = new Aspose.Cells.Collections.IntArrayList();
            ArrayList pointsToFill = new ArrayList();

            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;

            // Start at π/2, the top spoke. Screen y grows downward, so y is centre minus
            // length·sin, and decreasing the angle moves clockwise: with 4 points, indices 0..3
            // land at top, right, bottom and left.
            double angle = Math.PI / 2;
            for (int pointIndex = 0; pointIndex < maxPointsCount; pointIndex++)
            {
                ChartPointRender2003 aPoint = chartPoints.getInternalChartPoint(pointIndex);
                if (aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
                {
                    double yValueOffsetFromMin = Math.Abs(aPoint.YValue - minValue);
                    // The distance from the centre scales the offset from the axis minimum to the
                    // full radius: maxLength 100, min 0, max 10 and Y 5 give a length of 50.
                    double length = maxLength * yValueOffsetFromMin / (maxValue - minValue);
                    double xValue = centerX + length * Math.Cos(angle);
                    double yValue = centerY - length * Math.Sin(angle);
                    PointF point = new PointF((float)xValue, (float)yValue);
                    points.Add(point);
                    indexList.Add(pointIndex);
                    pointsToFill.Add(point);
                    LegendHelperChart2003.RenderMarker(g, (float)xValue, (float)yValue, aSeries.MarkerInternal, aSeries.MarkerInternal.MarkerSize, false);
                    DataLabelsRender2003 aLabel = aPoint.DataLabelsInternal;
                    {
                        SizeF labelSize = DataLabelsHelperChart2003.GetDataLabelsSize(g, categoryAxis, series, serieIndex, pointIndex, (int)(maxLength));
                        // The label anchor is pushed outward along the same spoke by half the
                        // label's width plus half its height, so it sits beyond the vertex.
                        double rectLength = length +
                            labelSize.Width / 2f + labelSize.Height / 2f;

                        double xValue2 = centerX + rectLength * Math.Cos(angle);
                        double yValue2 = centerY - rectLength * Math.Sin(angle);
                        // RenderDataLabel casts these fields back in this exact order (series
                        // index, point index, anchor, category axis, radius), so change both
                        // together.
                        object[] data = new object[] { serieIndex, pointIndex, new PointF((float)xValue2, (float)yValue2), categoryAxis, maxLength };
                        paramOfDataLabels.Add(data);
                    }
                }
                else
                {
                    // A missing, not-plotted or #N/A point leaves a null gap in the outline. The
                    // fill list gets the centre instead, so the filled polygon dips to the middle
                    // rather than skipping the spoke.
                    points.Add(null);
                    indexList.Add(pointIndex);
                    pointsToFill.Add(new PointF((float)(centerX), (float)(centerY)));
                }
                // After the last spoke, point 0 is appended again at the top angle to close the
                // outline. indexList gets the last index once more so it stays the same length as
                // points.
                if (pointIndex == maxPointsCount - 1)
                {
                    aPoint = chartPoints.getInternalChartPoint(0);
                    if (aPoint != null && !aPoint.NotPlotted && !aPoint.YValueIsErrorNA)
                    {
                        double yValueOffsetFromMin = Math.Abs(aPoint.YValue - minValue);
                        double length = maxLength * yValueOffsetFromMin / (maxValue - minValue);
                        double xValue2 = centerX + length * Math.Cos(Math.PI / 2);
                        double yValue2 = centerY - length * Math.Sin(Math.PI / 2);
                        PointF point2 = new PointF((float)xValue2, (float)yValue2);
                        points.Add(point2);
                    }
                    else
                    {
                        points.Add(null);
                    }
                    indexList.Add(pointIndex);
                }
                // Reversed plot order steps counter-clockwise instead.
                if (categoryAxis.IsPlotOrderReversed)
                {
                    angle += angleStep;
                }
                else
                {
                    angle -= angleStep;
                }
            }

            // Non-filled types draw only the outline, with null entries breaking the line; the pen
            // is disposed after use.
            if (aSeries.ResembleType != ChartTypeChart.RadarFilled)
            {
                GarmenixPen pen = LineHelperChart2003.GetLinePen(aSeries.LineInternal);
                ColumnHelperChart2003.RenderLineByPointList(g, aSeries, points, indexList, pen, rect);
                pen.Dispose();
            }
            else
            {
                FillRadar(g, pointsToFill, aSeries);
            }
            return paramOfDataLabels;
        }

        /// <summary>
        /// Takes the list returned by RenderRadars. Source data labels are set for each point
        /// before it is drawn. maxLength was stored as a double and is rounded back to int by
        /// Convert.ToInt32.
        /// </summary>
        internal static void RenderDataLabel(AbstractGraphics g, ChartRender2003 chart, ArrayList paramOfDataLabels)
        {
            foreach (object[] data in paramOfDataLabels)
            {
                int serieIndex = (int)data[0];
                int pointIndex = (int)data[1];
                PointF point = (PointF)data[2];
                AxisRender2003 ar = (AxisRender2003)data[3];
                int maxLength = Convert.ToInt32(data[4]);
                DataLabelsHelperChart2003.SetSourceDataLabels(chart, serieIndex, pointIndex);
                ColumnHelperChart2003.RenderDataLabelsForLine(g, ar, serieIndex, pointIndex, point, maxLength);
            }

        }

        /// <summary>
        /// Vertices come from pointsToFill: one entry per spoke, with missing points at the centre
        /// and no closing duplicate, since FillPolygon and DrawPolygon close the shape themselves.
        /// Each chart point's PositionRect becomes a zero-size rectangle at the vertex with the
        /// same list index.
        /// </summary>
        private static void FillRadar(AbstractGraphics g, IList list, SeriesRender2003 aSeries)
        {
            PointF[] points = new PointF[list.Count];
            UtilDrawing.InitPointFArray(points);

            for (int i = 0; i < list.Count; i++)
            {
                PointF point = (PointF)list[i];
                points[i] = point;
                ChartPointRender2003 aPoint = aSeries.PointsInternal.getInternalChartPoint(i);
                if (aPoint != null)
                {
                    aPoint.PositionRect = new RectangleF(point.X, point.Y, 0, 0);
                }
            }

            // The brush is sized to the vertices' bounds and disposed after the fill. The outline
            // is drawn afterwards with the series' line pen, so it sits on top of the fill.
            RectangleF brushR = AreaChartHelperChart2003.GetBrushRect(points);
            using (Brush brush = AreaHelperChart2003.GetAreaBrush(aSeries.AreaInternal, brushR))
            {
                g.FillPolygon(brush, points);
            }
            GarmenixPen pen = LineHelperChart2003.GetLinePen(aSeries.LineInternal);
            g.DrawPolygon(pen, points);
            pen.Dispose();
        }
    }
}
