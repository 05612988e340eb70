/*
 * Lays out one radar-style series. ComputeRadialLabels places each point on a circle around the
 * centre of bounds and draws its marker. It then draws the outline or the filled area and returns
 * one label record per drawn point. DrawRadialLabels consumes those records afterwards, so it must
 * receive the list ComputeRadialLabels produced. Points start at angle π/2 and step by
 * 2π/pointCount, in a direction chosen by the category axis.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Drawing;

internal struct RadialLabelLayout
{
    internal static ArrayList ComputeRadialLabels(RenderContext context, ChartSeries series, Rectangle bounds, int pointCount)
    {
        ChartContext2 owner = series.GetOwner();
        AxisGroup axisGroup = series.aqgv();
        SheetComponentSet categoryAxis;
        SheetComponentSet valueAxis;
        // The axis group decides which pair of owner components serves as category axis and value
        // axis.
        if (axisGroup == AxisGroup.Secondary)
        {
            categoryAxis = owner.GetButtonA();
            valueAxis = owner.GetSlider();
        }
        else
        {
            categoryAxis = owner.GetButtonB();
            valueAxis = owner.GetTrackB();
        }
        // When bskp() is true, both limits pass through DrawingUtils.Log10Safe before distances
        // are computed.
        double maximum = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bskw()) : valueAxis.bskw();
        double minimum = valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsla()) : valueAxis.bsla();
        SeriesCollection2 seriesCollection = owner.GetMeter();
        ArrayList labels = new ArrayList();
        double centerX = bounds.X + bounds.Width / 2.0;
        double centerY = bounds.Y + bounds.Height / 2.0;
        // The radius comes from the width alone. A point's distance from the centre is radius *
        // |value - minimum| / (maximum - minimum). With radius 100, minimum 0, maximum 50 and
        // value 25, the point lies 50 units out.
        double radius = bounds.Width / 2.0;
        double angleStep = 2.0 * Math.PI / (double)pointCount;
        int seriesIndex = series.GetIndex();
        ArrayList outlinePoints = new ArrayList();
        IndexList indexMap = new IndexList();
        ArrayList fillPoints = new ArrayList();
        EntryCollection9 points = series.GetAxisSetting();
        double angle = Math.PI / 2.0;
        for (int j = 0; j < pointCount; j++)
        {
            ChartBuilder point = points.ItemAt(j);
            if (point != null && !point.bcib() && !point.bciz())
            {
                double offset = Math.Abs(point.bcio() - minimum);
                double distance = radius * offset / (maximum - minimum);
                double x = centerX + distance * Math.Cos(angle);
                // Subtracting the sine places angle π/2 straight above the centre in y-down
                // drawing coordinates.
                double y = centerY - distance * Math.Sin(angle);
                PointF valuePoint = new PointF((float)x, (float)y);
                outlinePoints.Add(valuePoint);
                // indexMap gets one index per outlinePoints entry, keeping the two lists parallel
                // for ArcRenderer.aesk.
                indexMap.lxu(j);
                fillPoints.Add(valuePoint);
                SeriesPainter2.DrawMarker(context, (float)x, (float)y, series.GetSeriesLayout(), (float)series.GetSeriesLayout().bpim(), false);
                point.GetLabelSet();
                SizeF sizeF = CellRenderer.MeasureCellSize(context, categoryAxis, seriesCollection, seriesIndex, j, (int)radius);
                // The label anchor lies further out than the point by half the measured width plus
                // half the height.
                double labelDistance = distance + sizeF.Width / 2f + sizeF.Height / 2f;
                double labelX = centerX + labelDistance * Math.Cos(angle);
                double labelY = centerY - labelDistance * Math.Sin(angle);
                // DrawRadialLabels reads these five slots by position, so their order and types
                // must stay in step with it.
                object[] value = new object[5] { seriesIndex, j, new PointF((float)labelX, (float)labelY), categoryAxis, radius };
                labels.Add(value);
            }
            else
            {
                // A null point, or one where bcib() or bciz() is true, adds a null gap to the
                // outline and the centre to the fill polygon. It gets no marker or label.
                outlinePoints.Add(null);
                indexMap.lxu(j);
                fillPoints.Add(new PointF((float)centerX, (float)centerY));
            }
            // After the last point, point 0 is added again at π/2 to close the outline, and its
            // index is recorded as j.
            if (j == pointCount - 1)
            {
                point = points.ItemAt(0);
                if (point != null && !point.bcib() && !point.bciz())
                {
                    double firstOffset = Math.Abs(point.bcio() - minimum);
                    double firstDistance = radius * firstOffset / (maximum - minimum);
                    double firstX = centerX + firstDistance * Math.Cos(1.5707963267948966);
                    double firstY = centerY - firstDistance * Math.Sin(1.5707963267948966);
                    PointF item = new PointF((float)firstX, (float)firstY);
                    outlinePoints.Add(item);
                }
                else
                {
                    outlinePoints.Add(null);
                }
                indexMap.lxu(j);
            }
            if (categoryAxis.bskq())
            {
                angle += angleStep;
            }
            else
            {
                angle -= angleStep;
            }
        }
        // Only RadarFilled fills; other types draw the outline, where null entries leave gaps.
        if (series.aqgw() != ChartType2.RadarFilled)
        {
            LinePen pen = LineDrawer.CreatePen(series.aqev());
            ArcRenderer.aesk(context, series, outlinePoints, indexMap, pen, bounds);
            pen.Dispose();
        }
        else
        {
            FillRadarArea(context, fillPoints, series);
        }
        return labels;
    }

    internal static void DrawRadialLabels(RenderContext context, ChartContext2 chart, ArrayList labels)
    {
        for (int i = 0; i < labels.Count; i++)
        {
            object[] obj = (object[])labels[i];
            int seriesIndex = (int)obj[0];
            int pointIndex = (int)obj[1];
            PointF valuePoint = (PointF)obj[2];
            SheetComponentSet categoryAxis = (SheetComponentSet)obj[3];
            // Convert.ToInt32 rounds the stored double radius to the nearest integer.
            int scaleAxisValue = Convert.ToInt32(obj[4]);
            CellRenderer.RefreshDataLabel(chart, seriesIndex, pointIndex);
            ArcRenderer.PositionDataLabel(context, categoryAxis, seriesIndex, pointIndex, valuePoint, scaleAxisValue);
        }
    }

    /// <summary>
    /// Each fill point is also stored on its data point as a zero-size rectangle. The brush is
    /// built for the polygon's bounding rectangle; the polygon is filled, then outlined.
    /// </summary>
    private static void FillRadarArea(RenderContext context, IList points, ChartSeries series)
    {
        PointF[] array = new PointF[points.Count];
        DrawingUtils.ProcessPoints(array);
        for (int i = 0; i < points.Count; i++)
        {
            PointF pointF = (PointF)points[i];
            array[i] = pointF;
            ChartBuilder point = series.GetAxisSetting().ItemAt(i);
            point?.bcib(new RectangleF(pointF.X, pointF.Y, 0f, 0f));
        }
        RectangleF rect = LinePainter.bffc(array);
        Brush brush = BrushFactory.avxc(series.GetLineMetadata(), rect);
        try
        {
            context.FillPolygon(brush, array);
        }
        finally
        {
            brush?.Dispose();
        }
        LinePen outlinePen = LineDrawer.CreatePen(series.aqev());
        context.DrawPolygon(outlinePen, array);
        outlinePen.Dispose();
    }
}
