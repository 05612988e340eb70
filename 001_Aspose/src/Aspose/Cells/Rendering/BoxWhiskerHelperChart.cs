/*
 * Draws box-and-whisker charts and the data labels that go with them. Each series is reduced to
 * quartiles, a median, a mean and whisker ends, and these values are mapped onto the plot
 * rectangle. The code then draws the box, the whiskers, the mean marker and any inner or outlier
 * dots. RenderOneGroup draws one box for a whole series, while Render first groups the points by
 * distinct category and draws one box per category. Both return a list of label requests, each an
 * object array of series, point, rectangle, axis and null. RenderDataLabels draws those requests
 * afterwards, using the unrotated size that GetDataLabelsSize stored on each label while the boxes
 * were laid out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System;
using System.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;
using Pen = Aspose.Cells.Internal.Rendering.GarmenixPen;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds no instance state; every member is static, so the struct only serves as a container
    /// for the box-and-whisker helpers.
    /// </summary>
    internal struct BoxWhiskerHelperChart
    {

        /// <summary>
        /// Counts how often each category value occurs on the primary category axis, including
        /// points whose Y value is blank. For example, scales A, B, A, C give distinct [A, B, C]
        /// with counts [2, 1, 1]. Render uses the number of distinct entries to divide the plot
        /// width into slots.
        /// </summary>
        internal static void GetDistinctCategoryForDraw(SeriesRender2007 aSeries, out System.Collections.ArrayList distinctCategory, out System.Collections.ArrayList categoryCounts)
        {
            // Works on a clone of the scale list, so the loop below does not touch the axis's own
            // list.
            System.Collections.ArrayList categoryScales = (System.Collections.ArrayList)aSeries.Chart.CategoryAxisInternal.Scales.Clone();
            distinctCategory = new System.Collections.ArrayList();          
            categoryCounts = new System.Collections.ArrayList();
            System.Collections.IList pointsList = aSeries.PointsInternal.ListPoints;
            foreach (object scale in categoryScales)
            {

                // ArrayList.IndexOf compares with Equals, so two scales count as the same category
                // only when their objects are equal, not merely when their text matches.
                int idx = distinctCategory.IndexOf(scale);
                if (idx >= 0)
                {
                    int categoryCount = (int)categoryCounts[idx];
                    categoryCounts[idx] = ++categoryCount;
                    continue;
                }
                // The first time a value is seen, it is appended with a count of 1, so distinct
                // categories keep their first-seen order.
                distinctCategory.Add(scale);
                categoryCounts.Add(1);
            }
        }

        /// <summary>
        /// Does the same as GetDistinctCategoryForDraw but ignores points with a blank Y value, so
        /// the counts are the number of values each box is computed from. The scales and the points
        /// are walked in step through n, which assumes the point list is at least as long as the
        /// scale list.
        /// </summary>
        internal static void GetDistinctCategoryForCal(SeriesRender2007 aSeries, out System.Collections.ArrayList distinctCategory, out System.Collections.ArrayList categoryCounts)
        {
            System.Collections.ArrayList categoryScales = (System.Collections.ArrayList)aSeries.Chart.CategoryAxisInternal.Scales.Clone();
            distinctCategory = new System.Collections.ArrayList();           
            categoryCounts = new System.Collections.ArrayList();
            System.Collections.IList pointsList = aSeries.PointsInternal.ListPoints;
            int n = 0;
            foreach (object scale in categoryScales)
            {

                // For example, scales A, B, A, C with the third point blank give [A, B, C] with
                // counts [1, 1, 1]. If a category's first point is blank, the category is added at
                // its first non-blank point instead.
                int idx = distinctCategory.IndexOf(scale);
                if (idx >= 0)
                {
                    // A repeated category is counted again only when this point actually has a Y
                    // value.
                    if (((ChartPointRender2007)pointsList[n]).YValueType != CellValueTypeChart.IsNull)
                    {
                        int categoryCount = (int)categoryCounts[idx];
                        categoryCounts[idx] = ++categoryCount;
                    }
                }
                else if (((ChartPointRender2007)pointsList[n]).YValueType != CellValueTypeChart.IsNull)
                {
                    distinctCategory.Add(scale);
                    categoryCounts.Add(1);
                }

                // n advances for every scale, blank or not, which keeps the point index aligned
                // with the scale index.
                n++;
            }
        }


        /// <summary>
        /// Draws a single box-and-whisker figure from all non-blank Y values of aSeries, placed in
        /// this series' column slot among the count series of the same type on the same axis group.
        /// It returns label requests for the dots, the whisker ends and the four statistics it
        /// appends to the series (q1, median, q3, mean). displaySeries is the ordered list used to
        /// count the preceding series.
        /// </summary>
        internal static System.Collections.ArrayList RenderOneGroup(AbstractGraphics g, System.Collections.IList displaySeries, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart type = aSeries.Type;
            ChartRender2007 chart = aSeries.Chart;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            int realSeriesCount = nSeries.Count;

            AxisRender2007 axisX;
            AxisRender2007 axisY;
            int count;
            System.Collections.ArrayList paramOfDataLabels = new System.Collections.ArrayList();
            // A series with no points produces no drawing and an empty label list.
            if (aSeries.Points.Count == 0)
            {
                return paramOfDataLabels;
            }
            // The category/value axis pair and the series count used for column layout come from
            // the series' own axis group.
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
                count = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, type);
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
                count = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, type);
            }
            double med;
            double sum = 0, mean;
            int n;
            double min, q1, q3, max;
            System.Collections.IList points;
            ArrayList values;
            points = aSeries.PointsInternal.ListPoints;
            values = new System.Collections.ArrayList(points.Count);
            mean = 0;
            // Collects only non-blank Y values and sums them for the mean; blank points do not
            // count toward n.
            for (n = 0; n < points.Count; n++)
            {
                if (((ChartPointRender2007)points[n]).YValueType != CellValueTypeChart.IsNull)
                {
                    double value = ((ChartPointRender2007)points[n]).YValue;
                    values.Add(value);
                    sum += value;
                }
            }
            // The values are sorted ascending because the percentile ranks, the first/last lookups
            // and the contiguous whisker slice below all rely on that order.
            values.Sort();

            // Copies the boxed doubles into a plain array for CalcStat.PERCENTILE.
            double[] values2 = new double[values.Count];
            for (int j = 0; j < values.Count; j++)
            {
                values2[j] = Convert.ToDouble(values[j]);
            }
            // A series whose Y values are all blank draws nothing.
            if (values2.Length == 0)
            {
                // An empty label list is returned here, before any statistics are computed from an
                // empty array.
                return paramOfDataLabels;
            }
            // The mean covers every non-blank value, outliers included.
            mean = sum / values2.Length;


            // Exclusive and inclusive quartiles differ only in the fractional zero-based rank
            // passed to CalcStat.PERCENTILE.
            bool bexclusive = aSeries.LayoutProperties.QuartileCalculation == QuartileCalculationType.Exclusive;
            if (bexclusive)
            {
                // With fewer than three values, exclusive ranks would fall outside the data.
                // Instead, the box spans the whole data and the median is the midpoint: values 3
                // and 7 give q1 3, q3 7, med 5.
                if (values2.Length > 0 && values2.Length < 3)
                {
                    min = values2[0];
                    max = values2[values2.Length - 1];
                    q1 = min;
                    q3 = max;
                    med = (q1 + q3) / 2;
                }
                else
                {
                    // The exclusive rank is (n+1)p−1. For example, n = 5 gives ranks 0.5, 2.0 and
                    // 3.5 for q1, the median and q3.
                    q1 = CalcStat.PERCENTILE(values2, (values2.Length + 1) * 0.25 - 1);
                    med = CalcStat.PERCENTILE(values2, (values2.Length + 1) * 0.5 - 1);
                    q3 = CalcStat.PERCENTILE(values2, (values2.Length + 1) * 0.75 - 1);
                }
            }
            else
            {
                // The inclusive rank is (n−1)p. For example, n = 5 gives ranks 1.0, 2.0 and 3.0.
                q1 = CalcStat.PERCENTILE(values2, (values2.Length - 1) * 0.25);
                med = CalcStat.PERCENTILE(values2, (values2.Length - 1) * 0.5);
                q3 = CalcStat.PERCENTILE(values2, (values2.Length - 1) * 0.75);
            }

            // The fences lie 1.5 interquartile ranges beyond the box. For example, q1 2 and q3 4
            // give iqr 2, so the fences are −1 and 7.
            double iqr = q3 - q1;
            double Max = q3 + 1.5 * iqr;
            double Min = q1 - 1.5 * iqr;

            int count2 = 0;
            // Counts the values strictly inside the fences; a value equal to a fence is treated as
            // outside.
            for (int i = 0; i < values2.Length; i++)
            {
                if (values2[i] > Min && values2[i] < Max)
                {
                    count2++;
                }
            }
            double[] data = new double[count2];
            // Because values2 is sorted, the in-fence values form one contiguous run. Copying
            // count2 items from the first in-fence index therefore captures all of them: for 1, 2,
            // 3, 4, 100 with fences −1 and 7, data becomes 1, 2, 3, 4.
            for (int i = 0; i < values2.Length; i++)
            {
                if (values2[i] > Min && values2[i] < Max)
                {
                    int j = i;
                    for (int i2 = 0; i2 < count2; i2++)
                    {
                        data[i2] = values2[j];
                        j++;
                    }
                    break;
                }
            }
            // The whisker ends are the smallest and largest values inside the fences; if no value
            // lies inside, they fall back to the overall minimum and maximum.
            if (data.Length == 0)
            {
                min = values2[0];
                max = values2[values2.Length - 1];
            }
            else
            {
                min = data[0];
                max = data[data.Length - 1];
            }

            double majorUnit = axisY.IsLogarithmic ? UtilDrawing.GetLogValue(axisY.MajorUnit) : axisY.MajorUnit;
            categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
            // index is this series' position among the displayed series of the same type and axis
            // group, and it selects the column slot.
            int index =
                        nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, new ChartTypeChart[] { type });
            // A series missing from that display order is not drawn.
            if (index == -1)
            {
                return paramOfDataLabels;
            }
            // Overlap and gap width are stored as percentages; dividing by 100 turns, for example,
            // 150 into 1.5 column widths.
            float groupOverlap = aSeries.Overlap / 100.0f;
            float groupGapWidth = aSeries.GapWidth / 100.0f;
            double chartWidth = rect.Width;
            double groupWidth = chartWidth / count;
            int indexChart = aSeries.Index;
            // range is the value-axis span that maps onto rect.Height pixels.
            double range = axisY.MaxValue - axisY.MinValue;

            float y0 = 0.0f;
            float q10 = 0.0f;
            float med1 = 0.0f;
            float q30 = 0.0f;
            float y = 0.0f;
            float meany = 0.0f;

            // When the axis does not include zero, positions are measured down from the axis
            // maximum. Otherwise they are measured up from categoryAxisY in proportion to the
            // value: with a 0 to 10 axis and a height of 200, a value of 5 lies 100 pixels above
            // categoryAxisY.
            if (axisY.MaxValue < 0 || axisY.MinValue > 0)
            {
                y0 = categoryAxisY + (float)((axisY.MaxValue - min) / range * rect.Height);
                q10 = categoryAxisY + (float)((axisY.MaxValue - q1) / range * rect.Height);
                med1 = categoryAxisY + (float)((axisY.MaxValue - med) / range * rect.Height);
                q30 = categoryAxisY + (float)((axisY.MaxValue - q3) / range * rect.Height);
                y = categoryAxisY + (float)((axisY.MaxValue - max) / range * rect.Height);
                meany = categoryAxisY + (float)((axisY.MaxValue - mean) / range * rect.Height);
            }
            else
            {
                // Larger values get smaller Y coordinates, so q30 lies above q10 on screen and the
                // box rectangle below runs from q30 down to q10.
                y0 = categoryAxisY - (float)(min / range * rect.Height);
                q10 = categoryAxisY - (float)(q1 / range * rect.Height);
                med1 = categoryAxisY - (float)(med / range * rect.Height);
                q30 = categoryAxisY - (float)(q3 / range * rect.Height);
                y = categoryAxisY - (float)(max / range * rect.Height);
                meany = categoryAxisY - (float)(mean / range * rect.Height);
            }

            // Width per column after sharing the plot among count series with overlap and one gap.
            // For example, width 300, count 2, overlap 0 and gap 1.5 give 300/2/2.5 = 60.
            float columnWidth = rect.Width / (count - groupOverlap * (count - 1)) / (1 + groupGapWidth);
            float overlapWidth = columnWidth * groupOverlap;
            float gapWidth = columnWidth * groupGapWidth;
            float blankWidth = 0;
            // With more than one series, 10% of each column is kept blank as spacing between
            // neighbouring boxes; in the example 6 pixels, leaving a 54-pixel box.
            if (count > 1)
            {
                blankWidth = columnWidth * 0.1f;
            }

            columnWidth = columnWidth - blankWidth;

            // Counts the displayed series before this one whose first point carries an X format;
            // that count is subtracted from index when choosing the slot.
            int nCategoryCount = 0;
            for (int i = 0; i < index; i++)
            {
                SeriesRender2007 ser;
                ser = (SeriesRender2007)displaySeries[i];
                if (ser.Points.Count > 0 && ser.Points[0].XFormat != null)
                {
                    nCategoryCount++;
                }
            }
            float left;
            // The group of columns is centred and then shifted by one slot per preceding series.
            // In the example above, (300 − 108 + 6)/2 = 99, so index 0 starts at 99 and index 1 at
            // 159, before rect.X is added.
            left = (rect.Width - columnWidth * (count) + blankWidth) / 2 + (columnWidth + blankWidth) * (index - nCategoryCount);
            left += rect.X;

            ChartPointCollectionRender2007 pts = aSeries.PointsInternal;
            ChartPointRender2007 point = pts.getInternalChartPoint(0);
            // x is the centre line of the box; the whisker caps and the mean marker are 30% of the
            // column wide.
            float x = left + columnWidth / 2;
            float deltaX = columnWidth * 0.3f;

            SeriesLayoutProperties layoutProperties = aSeries.LayoutProperties;

            ShadingColorConvert convert = new ShadingColorConvert();
            // The outline colour for the box, whiskers and dots is taken from the border of the
            // series' first point.
            System.Drawing.Color color = convert.Convert(point.BorderInternal.Color);
            Pen pen = new Pen(color);
            System.Drawing.RectangleF rc;
            // The box fill is painted before its outline, so the outline stays visible.
            rc = new System.Drawing.RectangleF(left, q30, columnWidth, q10 - q30);
            point.AreaInternal.Paint(rc);
            g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
            // Horizontal caps are drawn at the lower whisker end (y0) and the upper whisker end
            // (y).
            g.DrawLine(pen, x - deltaX / 2, y0, x + deltaX / 2, y0);
            g.DrawLine(pen, x - deltaX / 2, y, x + deltaX / 2, y);
            // The vertical whiskers join q1 to the lower end and q3 to the upper end.
            g.DrawLine(pen, x, q10, x, y0);
            g.DrawLine(pen, x, q30, x, y);
            // The median is drawn as a line across the full box width.
            g.DrawLine(pen, rc.X, med1, rc.Right, med1);
            // The mean marker is an 8 by 8 pixel X centred on the mean.
            if (layoutProperties.ShowMeanMarker)
            {

                g.DrawLine(pen, x - 4, meany - 4, x + 4, meany + 4);
                g.DrawLine(pen, x - 4, meany + 4, x + 4, meany - 4);
            }
            int count3 = points.Count;
            {
                int point2 = 0;
                SizeF size = SizeF.Empty;
                RectangleF textBoundrect = RectangleF.Empty;
                ChartPointRender2007 pt = null;

                // Dots are drawn only when inner points or outlier points are enabled; values
                // outside the fences are outliers.
                if (layoutProperties.ShowInnerPoints || layoutProperties.ShowOutlierPoints)
                {
                    for (int k = 0; k < values2.Length; k++)
                    {
                        double v = values2[k];
                        bool outlier = v > Max || v < Min;
                        if (outlier)
                        {

                            if (!aSeries.LayoutProperties.ShowOutlierPoints)
                                continue;
                        }
                        else
                        {
                            if (!aSeries.LayoutProperties.ShowInnerPoints && (k != 0 || !(k == values2.Length - 1)))
                                continue;

                            // An inner value equal to a whisker end gets no dot, since the whisker
                            // cap already marks that value.
                            if (v == min || v == max)
                                continue;
                        }
                        // The dot's Y is always measured up from categoryAxisY, the zero-crossing
                        // form of the mapping above.
                        float yo = categoryAxisY - (float)(v / range * rect.Height);
                        RectangleF r = new RectangleF(x - 2, yo - 2, 4, 4);
                        g.DrawEllipse(pen, r);
                        // Dots lying outside the box are filled with the series area colour; dots
                        // inside the box are only outlined.
                        if(v < q1 || v > q3)
                            point.AreaInternal.Paint(r);

                        // This scan finds the first point whose Y value equals v, so duplicate
                        // values all resolve to the same point for labelling.
                        count3 = points.Count;
                        point2 = 0;
                        while (count3 > 0)
                        {
                            pt = (ChartPointRender2007)points[point2];

                            if (pt.YValue == v)
                            {
                                break;
                            }
                            count3--;
                            point2++;
                        }
                        pt = (ChartPointRender2007)points[point2];
                        // Measuring the label also stores its unrotated size on the point's data
                        // labels, which RenderDataLabels needs later.
                        size = GetDataLabelsSize(g, axisX, aSeries, pt);
                        // The label rectangle starts just right of the dot and is centred
                        // vertically on it.
                        textBoundrect = new RectangleF(r.Right, r.Top - size.Height / 2, size.Width, size.Height);
                        if (pt.DataLabelsInternal.IsShown)
                        {
                            paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                        }

                    }
                }


                // Looks up the first point holding the lower whisker value so that its label sits
                // beside the lower cap.
                count3 = points.Count;
                point2 = 0;
                while (count3 > 0)
                {
                    pt = (ChartPointRender2007)points[point2];

                    if (pt.YValue == min)
                    {
                        break;
                    }
                    count3--;
                    point2++;
                }
                // The lower whisker label starts at the right end of the cap and is centred on y0.
                size = GetDataLabelsSize(g, axisX, aSeries, pt);
                textBoundrect = new RectangleF(x + deltaX / 2, y0 - size.Height / 2, size.Width, size.Height);
                if (pt.DataLabelsInternal.IsShown)
                {
                    paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                }



                // The same lookup and placement is done for the upper whisker value at y.
                count3 = points.Count;
                point2 = 0;
                while (count3 > 0)
                {
                    pt = (ChartPointRender2007)points[point2];

                    if (pt.YValue == max)
                    {
                        break;
                    }
                    count3--;
                    point2++;
                }
                size = GetDataLabelsSize(g, axisX, aSeries, pt);
                textBoundrect = new RectangleF(x + deltaX / 2, y - size.Height / 2, size.Width, size.Height);
                if (pt.DataLabelsInternal.IsShown)
                {
                    paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                }

                // The chart data is rebuilt from the source chart so the statistic points can be
                // written back to the matching source series, whose index equals aSeries.Index.
                ChartsToImageChart chartsToImage = new ChartsToImageChart(chart.ImageOptions);
                chartsToImage.UpdateChartData(chart.SourceChart);
                SeriesCollection sers = chart.SourceChart.NSeries;
                Series ser0 = sers[indexChart];

                Aspose.Cells.Charts.ChartPointCollection cc = ser0.GetInternalPoints();
                int historyCount = aSeries.Points.Count;
                // originCount is the source series' point count, or the render count when the
                // source has no points. The loop below appends only historyCount + 4 − originCount
                // statistic points: with 10 rendered and 10 source points all four are appended,
                // while with 10 rendered and 14 source points none are.
                int originCount = cc != null && cc.Count != 0 ? cc.Count : historyCount;

                // The four statistics become new chart points in the fixed order q1, median, q3,
                // mean, which matches the ys array below.
                ChartPointCollectionRender2007 pts1 = new ChartPointCollectionRender2007(chart, aSeries);
                pts1.Add(q1);
                pts1.Add(med);
                pts1.Add(q3);
                pts1.Add(mean);
                // YValueOriginal is copied from YValue so label formatting sees the computed
                // statistic as the point's original value.
                for (int i = 0; i < historyCount + pts1.Count - originCount; i++)
                {
                    pts1[i].YValueOriginal = pts1[i].YValue;
                    aSeries.PointsInternal.Add((ChartPointRender2007)pts1[i]);

                }
                // Each statistic's label is centred vertically on its line and starts at the box's
                // right edge.
                float[] ys = new float[] { q10, med1, q30, meany };
                for (int i = 0; i < pts1.Count; i++)
                {
                    pt = (ChartPointRender2007)pts1[i];
                    // The statistic points are written to the source series at positions after the
                    // existing points, starting at historyCount.
                    chartsToImage.SetPoint(ser0, pt, historyCount + i);

                    size = GetDataLabelsSize(g, axisX, aSeries, pt);
                    textBoundrect = new RectangleF(rc.Right, ys[i] - size.Height / 2, size.Width, size.Height);
                    if (pt.DataLabelsInternal.IsShown)
                    {
                        // The mean is the last statistic. Its label is dropped when the mean
                        // marker is hidden; otherwise it starts at the box centre line instead of
                        // the box edge.
                        if (i == pts1.Count - 1)
                        {
                            if (!layoutProperties.ShowMeanMarker)
                                continue;
                            textBoundrect.X = x;
                        }
                        paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                    }

                }

            }
            return paramOfDataLabels;
        }

        /// <summary>
        /// Draws one box per distinct category within a series, each in its own horizontal slot,
        /// using the same statistics, fences and labelling steps as RenderOneGroup. The category
        /// order comes from GetDistinctCategoryForCal, so categories whose values are all blank get
        /// no box. The slot width comes from GetDistinctCategoryForDraw, which counts every
        /// category.
        /// </summary>
        internal static System.Collections.ArrayList Render(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect,float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
        {
            AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
            ChartTypeChart type = aSeries.Type;
            ChartRender2007 chart = aSeries.Chart;
            SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
            int realSeriesCount = nSeries.Count;

            AxisRender2007 axisX;
            AxisRender2007 axisY;
            int count;
            System.Collections.ArrayList paramOfDataLabels = new System.Collections.ArrayList();
            if (aSeries.Points.Count == 0)
            {
                return paramOfDataLabels;
            }
            if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                axisX = chart.CategoryAxisInternal;
                axisY = chart.ValueAxisInternal;
                count = nSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, type);
            }
            else
            {
                axisX = chart.Category2AxisInternal;
                axisY = chart.Value2AxisInternal;
                count = nSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, type);
            }
            double min, q1, med, q3, max;            
            double mean = 0;
            System.Collections.IList points;
            points = aSeries.PointsInternal.ListPoints;
            System.Collections.ArrayList distinctCategory;
            System.Collections.ArrayList categoryCounts;
            // This clone is scanned for each category to collect the matching point indices.
            System.Collections.ArrayList categoryScales = (System.Collections.ArrayList)aSeries.Chart.CategoryAxisInternal.Scales.Clone();
            // distinctCategory includes categories with only blank values and sets how many slots
            // the width is divided into.
            Aspose.Cells.Rendering.BoxWhiskerHelperChart.GetDistinctCategoryForDraw(aSeries, out distinctCategory, out categoryCounts);            
            System.Collections.ArrayList categorys;
            System.Collections.ArrayList categoryCounts2;
            // categorys and categoryCounts2 list only categories with at least one value; a is the
            // slot index passed to the layout below.
            Aspose.Cells.Rendering.BoxWhiskerHelperChart.GetDistinctCategoryForCal(aSeries, out categorys, out categoryCounts2);
            // Every step below repeats per category, so each category gets its own statistics, box
            // and labels.
            for (int a = 0; a < categorys.Count; a++)
            {
                double sum = 0;
                // The list is pre-sized to the category's non-blank count.
                System.Collections.ArrayList values = new ArrayList((int)categoryCounts2[a]);      
                string categoryName = categorys[a].ToString();
                // Points are matched to the category by ToString text, unlike the Equals
                // comparison used to build categorys.
                for (int i = 0; i < categoryScales.Count; i++)
                {
                    if(categoryScales[i].ToString() == categoryName)
                    {
                        // Point i is paired with scale i, so the point list is assumed to line up
                        // with the category scales.
                        if (((ChartPointRender2007)points[i]).YValueType != CellValueTypeChart.IsNull)
                        {
                            double value = ((ChartPointRender2007)points[i]).YValue;
                            values.Add(value);
                            sum += value;
                        }
                    }
                }
                // Sorting is required for the percentile ranks, the whisker slice and the
                // first/last lookups below.
                values.Sort();
                if (values.Count > 0)
                {
                    // The mean divides by the non-blank count recorded for this category by
                    // GetDistinctCategoryForCal.
                    mean = sum / (int)categoryCounts2[a];
                    double[] values2 = new double[values.Count];
                    for (int j = 0; j < values.Count; j++)
                    {
                        values2[j] = Convert.ToDouble(values[j]);
                    }

                    // The quartile ranks match RenderOneGroup: exclusive uses (n+1)p−1 with a
                    // whole-range box under three values, and inclusive uses (n−1)p.
                    bool bexclusive = aSeries.LayoutProperties.QuartileCalculation == QuartileCalculationType.Exclusive;
                    if (bexclusive)
                    {
                        if (values.Count > 0 && values.Count < 3)
                        {
                            min = values2[0];
                            max = values2[values.Count - 1];
                            q1 = min;
                            q3 = max;
                            med = (q1 + q3) / 2;
                        }
                        else
                        {
                            q1 = CalcStat.PERCENTILE(values2, (values.Count + 1) * 0.25 - 1);
                            med = CalcStat.PERCENTILE(values2, (values.Count + 1) * 0.5 - 1);
                            q3 = CalcStat.PERCENTILE(values2, (values.Count + 1) * 0.75 - 1);
                        }
                    }
                    else
                    {
                        q1 = CalcStat.PERCENTILE(values2, (values.Count - 1) * 0.25);
                        med = CalcStat.PERCENTILE(values2, (values.Count - 1) * 0.5);
                        q3 = CalcStat.PERCENTILE(values2, (values.Count - 1) * 0.75);
                    }

                    // The fences and the contiguous in-fence slice work as in RenderOneGroup; for
                    // example, 1, 2, 3, 4, 100 with q1 2 and q3 4 give whiskers from 1 to 4.
                    double iqr = q3 - q1;
                    double Max = q3 + 1.5 * iqr;
                    double Min = q1 - 1.5 * iqr;

                    int count2 = 0;
                    for (int i = 0; i < values2.Length; i++)
                    {
                        if (values2[i] > Min && values2[i] < Max)
                        {
                            count2++;
                        }
                    }
                    double[] data = new double[count2];
                    for (int i = 0; i < values2.Length; i++)
                    {
                        if (values2[i] > Min && values2[i] < Max)
                        {
                            int j = i;
                            for (int i2 = 0; i2 < count2; i2++)
                            {
                                data[i2] = values2[j];
                                j++;
                            }
                            break;
                        }
                    }
                    // If no value lies inside the fences, the whiskers fall back to the smallest
                    // and largest values.
                    if (data.Length == 0)
                    {
                        min = values2[0];
                        max = values2[values2.Length - 1];
                    }
                    else
                    {
                        min = data[0];
                        max = data[data.Length - 1];
                    }

                    double majorUnit = axisY.IsLogarithmic ? UtilDrawing.GetLogValue(axisY.MajorUnit) : axisY.MajorUnit;
                    categoryAxisCrossAt = axisY.IsLogarithmic ? axisY.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
                    // A series missing from the display order stops the whole method, including
                    // any remaining categories.
                    int index =
                                nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, new ChartTypeChart[] { type });
                    if (index == -1)
                    {
                        return paramOfDataLabels;
                    }
                    float groupOverlap = aSeries.Overlap / 100.0f;
                    float groupGapWidth = aSeries.GapWidth / 100.0f;
                    int indexChart = aSeries.Index;
                    double range = axisY.MaxValue - axisY.MinValue;

                    float y0 = 0.0f;
                    float q10 = 0.0f;
                    float med1 = 0.0f;
                    float q30 = 0.0f;
                    float y = 0.0f;
                    float meany = 0.0f;

                    // Value-to-pixel mapping is the same as in RenderOneGroup: from the axis
                    // maximum when zero is outside the axis, otherwise up from categoryAxisY.
                    if (axisY.MaxValue < 0 || axisY.MinValue > 0)
                    {
                        y0 = categoryAxisY + (float)((axisY.MaxValue - min) / range * rect.Height);
                        q10 = categoryAxisY + (float)((axisY.MaxValue - q1) / range * rect.Height);
                        med1 = categoryAxisY + (float)((axisY.MaxValue - med) / range * rect.Height);
                        q30 = categoryAxisY + (float)((axisY.MaxValue - q3) / range * rect.Height);
                        y = categoryAxisY + (float)((axisY.MaxValue - max) / range * rect.Height);
                        meany = categoryAxisY + (float)((axisY.MaxValue - mean) / range * rect.Height);                        

                    }
                    else
                    {
                        y0 = categoryAxisY - (float)(min / range * rect.Height);
                        q10 = categoryAxisY - (float)(q1 / range * rect.Height);
                        med1 = categoryAxisY - (float)(med / range * rect.Height);
                        q30 = categoryAxisY - (float)(q3 / range * rect.Height);
                        y = categoryAxisY - (float)(max / range * rect.Height);
                        meany = categoryAxisY - (float)(mean / range * rect.Height);
                    }


                    // The plot is split first into one slot per distinct category and then into
                    // series columns within each slot. With a single series the divisor uses gap +
                    // 2 instead of gap + 1: width 600, count 1, gap 1.5 and 3 categories give
                    // 600/3.5/3 ≈ 57.1.
                    float columnWidth = 1;
                    if(!(count == 1))
                        columnWidth = rect.Width / (count - groupOverlap * (count - 1)) / (groupGapWidth + 1) / distinctCategory.Count;
                    else
                        columnWidth = rect.Width / (count - groupOverlap * (count - 1)) / (groupGapWidth + 2) / distinctCategory.Count;

                    float blankWidth = 0;
                    // With several categories, 10% of the column is kept blank; in the example
                    // about 5.7 pixels, leaving a box about 51.4 pixels wide.
                    if (distinctCategory.Count > 1)
                    {
                        blankWidth = columnWidth * 0.1f;
                    }
                    columnWidth = columnWidth - blankWidth;

                    float left;
                    // The slot start is width/categories × a, offset by the gap. In the example,
                    // 200a + 57.1 × 1.5 ≈ 200a + 85.7, then shifted one column per preceding
                    // series and finally by rect.X.
                    left = rect.Width / distinctCategory.Count * a + (columnWidth + blankWidth) * (groupGapWidth);
                    if (index > 0)
                    {
                        left += index * (columnWidth + blankWidth);
                    }
                    left += rect.X;

                    ChartPointCollectionRender2007 pts = aSeries.PointsInternal;
                    // Every category box uses the first point's border colour and area fill, so
                    // all boxes in the series look alike.
                    ChartPointRender2007 point = pts.getInternalChartPoint(0);
                    float x = 0;
                    x = left + columnWidth / 2;
                    float deltaX = columnWidth * 0.3f;

                    SeriesLayoutProperties layoutProperties = aSeries.LayoutProperties;

                    ShadingColorConvert convert = new ShadingColorConvert();
                    System.Drawing.Color color = convert.Convert(point.BorderInternal.Color);
                    Pen pen = new Pen(color);
                    System.Drawing.RectangleF rc;
                    // Box, caps, whiskers, median line and mean marker are drawn exactly as in
                    // RenderOneGroup.
                    rc = new System.Drawing.RectangleF(left, q30, columnWidth, q10 - q30);
                    point.AreaInternal.Paint(rc);

                    g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                    g.DrawLine(pen, x - deltaX / 2, y0, x + deltaX / 2, y0);
                    g.DrawLine(pen, x - deltaX / 2, y, x + deltaX / 2, y);
                    g.DrawLine(pen, x, q10, x, y0);
                    g.DrawLine(pen, x, q30, x, y);
                    g.DrawLine(pen, rc.X, med1, rc.Right, med1);
                    if (layoutProperties.ShowMeanMarker)
                    {

                        g.DrawLine(pen, x - 4, meany - 4, x + 4, meany + 4);
                        g.DrawLine(pen, x - 4, meany + 4, x + 4, meany - 4);
                    }
                    int count3 = points.Count;
                    {
                        int point2 = 0;
                        SizeF size = SizeF.Empty;
                        RectangleF textBoundrect = RectangleF.Empty;
                        ChartPointRender2007 pt = null;




                        // Dot drawing, colouring and labelling for inner and outlier values follow
                        // RenderOneGroup, using this category's values and fences.
                        if (layoutProperties.ShowInnerPoints || layoutProperties.ShowOutlierPoints)
                        {
                            for (int k = 0; k < values.Count; k++)
                            {
                                double v = (double)values[k];
                                bool outlier = v > Max ||  v < Min;
                                if (outlier)
                                {

                                    if (!aSeries.LayoutProperties.ShowOutlierPoints)
                                        continue;
                                }
                                else
                                {

                                    if (!aSeries.LayoutProperties.ShowInnerPoints && (k != 0 || !(k == values.Count - 1)))
                                        continue;

                                    if (v == min || v == max)
                                        continue;

                                }
                                float yo = categoryAxisY - (float)(v / range * rect.Height);
                                RectangleF r = new RectangleF(x - 2, yo - 2, 4, 4);
                                g.DrawEllipse(pen, r);
                                if (v < q1 || v > q3)
                                    point.AreaInternal.Paint(r);

                                // The point for each dot's label is the first point in the whole
                                // series whose Y equals v, which may belong to another category
                                // when values repeat.
                                count3 = points.Count;
                                point2 = 0;
                                while (count3 > 0)
                                {
                                    pt = (ChartPointRender2007)points[point2];

                                    if (pt.YValue == v)
                                    {
                                        break;
                                    }
                                    count3--;
                                    point2++;
                                }
                                pt = (ChartPointRender2007)points[point2];
                                size = GetDataLabelsSize(g, axisX, aSeries, pt);
                                textBoundrect = new RectangleF(r.Right, r.Top - size.Height / 2, size.Width, size.Height);
                                if (pt.DataLabelsInternal.IsShown)
                                {
                                    paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                                }

                            }
                        }
                        // The labels for the lower and upper whisker ends are attached to the
                        // first series point holding each value.
                        count3 = points.Count;
                        point2 = 0;
                        while (count3 > 0)
                        {
                            pt = (ChartPointRender2007)points[point2];

                            if (pt.YValue == min)
                            {
                                break;
                            }
                            count3--;
                            point2++;
                        }
                        size = GetDataLabelsSize(g, axisX, aSeries, pt);
                        textBoundrect = new RectangleF(x + deltaX / 2, y0 - size.Height / 2, size.Width, size.Height);
                        if (pt.DataLabelsInternal.IsShown)
                        {
                            paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                        }


                        // The upper whisker label is centred on y, just right of the cap.
                        count3 = points.Count;
                        point2 = 0;
                        while (count3 > 0)
                        {
                            pt = (ChartPointRender2007)points[point2];

                            if (pt.YValue == max)
                            {
                                break;
                            }
                            count3--;
                            point2++;
                        }
                        size = GetDataLabelsSize(g, axisX, aSeries, pt);
                        textBoundrect = new RectangleF(x + deltaX / 2, y - size.Height / 2, size.Width, size.Height);
                        if (pt.DataLabelsInternal.IsShown)
                        {
                            paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                        }

                        // As in RenderOneGroup, the four statistic points for each category are
                        // appended and written back to the source series.
                        ChartsToImageChart chartsToImage = new ChartsToImageChart(chart.ImageOptions);
                        chartsToImage.UpdateChartData(chart.SourceChart);
                        SeriesCollection sers = chart.SourceChart.NSeries;
                        Series ser0 = sers[indexChart];

                        Aspose.Cells.Charts.ChartPointCollection cc = ser0.GetInternalPoints();
                        int historyCount = aSeries.Points.Count;
                        int originCount = cc != null && cc.Count != 0 ? cc.Count : historyCount;

                        ChartPointCollectionRender2007 pts1 = new ChartPointCollectionRender2007(chart, aSeries);
                        pts1.Add(q1);
                        pts1.Add(med);
                        pts1.Add(q3);
                        pts1.Add(mean);
                        // All four statistics are appended to the series for every category drawn,
                        // so a series with several categories grows by four points per category.
                        for (int i = 0; i < pts1.Count; i++)
                        {
                            pts1[i].YValueOriginal = pts1[i].YValue;
                            aSeries.PointsInternal.Add((ChartPointRender2007)pts1[i]);

                        }
                        float[] ys = new float[] { q10, med1, q30, meany };
                        for (int i = 0; i < pts1.Count; i++)
                        {
                            pt = (ChartPointRender2007)pts1[i];
                            // Here the source positions are 0 to 3 on every pass, unlike
                            // RenderOneGroup, which writes them after historyCount.
                            chartsToImage.SetPoint(ser0, pt, i);

                            size = GetDataLabelsSize(g, axisX, aSeries, pt);
                            textBoundrect = new RectangleF(rc.Right, ys[i] - size.Height / 2, size.Width, size.Height);
                            if (pt.DataLabelsInternal.IsShown)
                            {
                                // The mean label is skipped when the mean marker is hidden and is
                                // otherwise moved to the box centre line.
                                if (i == pts1.Count - 1)
                                {
                                    if (!layoutProperties.ShowMeanMarker)
                                        continue;
                                    textBoundrect.X = x;
                                }
                                paramOfDataLabels.Add(new object[] { aSeries, pt, textBoundrect, axisX, null });
                            }

                        }

                    }   
                }
            }
            return paramOfDataLabels;
        }
        
        /// <summary>
        /// Builds the label text for chartPoint the same way RenderDataLabels does and measures it.
        /// It stores the padded, unrotated size in SizeOfNoRotation and returns the bounding box of
        /// that size after rotation. It also updates the label's DisplayText and RichCharactersList
        /// as it goes. It returns an empty size when the label is hidden.
        /// </summary>
        internal static SizeF GetDataLabelsSize(AbstractGraphics g, AxisRender2007 axisX, SeriesRender2007 aSeries, ChartPointRender2007 chartPoint)
        {
            ChartRender2007 chart = aSeries.Chart;
            DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;
            // Hidden labels return an empty size and leave SizeOfNoRotation unchanged.
            if (!dataLabels.IsShown)
            {
                return SizeF.Empty;
            }
            bool isCategoryScaleDate = false;
            System.Collections.ArrayList categoryData;
            System.Collections.ArrayList categoryDataBak;
            {
                // The axis type selects whether primary or secondary category labels are read.
                if (axisX.AxisType == AxisTypeChart.X)
                {
                    isCategoryScaleDate = chart.NSeriesInternal.HasCustomCategoryLabels;
                    categoryData = chart.NSeriesInternal.CategoryLabelsInternal;
                    categoryDataBak = categoryData;
                }
                else
                {
                    isCategoryScaleDate = chart.NSeriesInternal.HasCustomCategory2Labels;
                    categoryData = chart.NSeriesInternal.Category2LabelsInternal;
                    categoryDataBak = categoryData;
                    if (!chart.Category2AxisInternal.IsVisible & isCategoryScaleDate)
                    {
                        categoryDataBak = chart.NSeriesInternal.OriginalCategory2Labels;
                    }
                }
            }

            // Unless the label is linked to its source, the category and value text use the
            // label's own number format.
            string format = dataLabels.Format;
            bool isCulture = dataLabels.IsCulture;
            bool linkedSource = dataLabels.LinkedSource;

            string seriesName = aSeries.Name;
            string xValue = string.Empty;
            bool xValueIsRedFont = false;
            object obj = chartPoint.XValueOriginal;

            // The category text is formatted from XValueOriginal; a linked label replaces it with
            // the point's own X format and checks whether that format asks for red.
            xValue = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, obj, format, isCulture, chart.IsDate1904);
            if (linkedSource)
            {
                xValue = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, obj,
                    chartPoint.XFormat,
                    chartPoint.XValueIsCulture,
                    chart.IsDate1904);
                xValueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(obj, chartPoint.XFormat);
            }


            AxisRender2007 otherAxis = AxisHelperChart2007.GetOtherAxis(axisX);
            // On a logarithmic value axis the stored Y is converted back through GetPowerValue.
            // Otherwise it is scaled by 10 to the display-unit log, so the shown number follows
            // the axis display unit.
            double yValue = chartPoint.YValue;

            yValue = otherAxis.IsLogarithmic ? otherAxis.GetPowerValue(yValue) : yValue;
            yValue = otherAxis.IsLogarithmic ? yValue
                : yValue * Math.Pow(10, otherAxis.DisplayUnitInternal.GetDisplayUnitLog());
            string value;
            bool valueIsRedFont = false;
            bool valueIsWhiteFont = false;
            // A linked label formats the value with the point's Y format; otherwise the label
            // format is used. Both also check whether the format implies red or white text.
            if (linkedSource)
            {
                value = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, yValue,
                    chartPoint.YFormat,
                    chartPoint.YValueIsCulture,
                    chart.IsDate1904);
                valueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(yValue, chartPoint.YFormat);
                valueIsWhiteFont = DataLabelsHelperChart2007.IsWhiteFontColor(yValue, chartPoint.YFormat);
            }
            else
            {
                value = DataLabelsHelperChart2007.FormatScale(
                                chart.FormatRelInfo, yValue, format, isCulture, chart.IsDate1904);
                valueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(yValue, format);
                valueIsWhiteFont = DataLabelsHelperChart2007.IsWhiteFontColor(yValue, format);
            }

            // For an #N/A-type error value, the label shows the point's original value as text
            // instead of a formatted number.
            if (chartPoint.YValueIsErrorNA)
            {
                value = chartPoint.YValueOriginal.ToString();
            }
            // The bubble size is formatted the same way, and is overridden with the point's own
            // format when linked.
            string bubbleSize = DataLabelsHelperChart2007.FormatScale(
                chart.FormatRelInfo, chartPoint.BubbleSizeValue,
                format, isCulture, chart.IsDate1904);

            if (linkedSource)
            {
                bubbleSize = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, chartPoint.BubbleSizeValue,
                    chartPoint.BubbleSizeFormat,
                    chartPoint.BubbleSizeIsCulture,
                    chart.IsDate1904);
            }
            string separator = dataLabels.SeparatorValue;
            System.Drawing.Font font = dataLabels.ChartFrameInternal.Font;

            Color fontColor = dataLabels.ChartFrameInternal.FontColor;
            TextAlignmentTypeChart textH = dataLabels.TextHorizontalAlignment;
            TextAlignmentTypeChart textV = dataLabels.TextVerticalAlignment;

            // The wrap box defaults to 20% of the chart width and 50% of the chart height.
            double widthRatio = chart.Width * 0.2f;
            double heightRatio = chart.Height * 0.5f;
            // flag is the rotation modulo 90. Near-vertical text (|flag| above 86, or an exact
            // multiple of 90) swaps width and height. Steep angles scale the width by |sin| and
            // shallow ones by |cos|: at 30° on a 500-pixel chart the width is 100 × 0.866 ≈ 86.6.
            double flag = dataLabels.Rotation % 90;

            if (dataLabels.Rotation != 0)
            {
                double textAngle_rad = dataLabels.Rotation * Math.PI / 180;
                if (Math.Abs(flag) > 86 || flag == 0)
                {
                    double temp = heightRatio;
                    heightRatio = widthRatio;
                    widthRatio = temp;

                }
                else if (Math.Abs(flag) > 55)
                {
                    // An angle whose remainder is above 55 and at most 86 uses the sine of the
                    // full angle.
                    widthRatio = chart.Width * 0.2f * Math.Abs(Math.Sin(textAngle_rad));
                }
                else
                {
                    widthRatio = chart.Width * 0.2f * Math.Abs(Math.Cos(textAngle_rad));
                }
            }
            // Unwrapped labels get a 10000-pixel width so the text stays on one line.
            if (!dataLabels.IsTextWrapped)
            {
                widthRatio = 10000;
            }
            SizeF ratioSize = new SizeF((float)widthRatio, (float)heightRatio);
            string textstr = string.Empty;
            // DisplayText is cleared unless the source labels use default rich text, so it is
            // rebuilt below.
            if (dataLabels.SourceDataLabels == null || !dataLabels.SourceDataLabels.IsDefaultRich)
            {
                dataLabels.DisplayText = null;
            }
            Size size = Size.Empty;
            // With no custom text, the label is assembled from the enabled parts in the fixed
            // order series name, category, value, bubble size, with the separator placed only
            // between parts.
            if (dataLabels.Text == null)
            {
                dataLabels.RichCharactersList.Clear();                
                // Red wins when either the shown value or the shown category requests it; white
                // applies only to the value; otherwise the frame's font colour is used.
                if ((valueIsRedFont && dataLabels.IsValueShown) || (xValueIsRedFont && dataLabels.IsCategoryNameShown))
                {
                    fontColor = Color.Red;
                }
                else if (valueIsWhiteFont && dataLabels.IsValueShown)
                {
                    fontColor = Color.White;
                }
                else
                {
                    fontColor = dataLabels.ChartFrameInternal.FontColor;
                }

                if (dataLabels.IsSeriesNameShown)
                {
                    textstr += seriesName;
                    dataLabels.RichCharactersList.Add(seriesName, dataLabels.ChartFrameInternal.Font,
                        fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                }
                if (dataLabels.IsCategoryNameShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + xValue;
                        dataLabels.RichCharactersList.Add(separator + xValue, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                    else
                    {
                        textstr += xValue;
                        dataLabels.RichCharactersList.Add(xValue, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                }
                if (dataLabels.IsValueShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + value;
                        dataLabels.RichCharactersList.Add(separator + value, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                    else
                    {
                        textstr += value;
                        dataLabels.RichCharactersList.Add(value, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                }
                if (dataLabels.IsBubbleSizeShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + bubbleSize;
                        dataLabels.RichCharactersList.Add(separator + bubbleSize, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                    else
                    {
                        textstr += bubbleSize;
                        dataLabels.RichCharactersList.Add(bubbleSize, dataLabels.ChartFrameInternal.Font,
                            fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    }
                }
                // The assembled text becomes the label's display text, which the later drawing
                // pass rebuilds the same way.
                dataLabels.DisplayText = textstr;

                bool isRtl = UtilDrawing.IsRTL(textstr);
                // Stacked or East Asian vertical text is measured with the vertical text helper
                // against the wrap box.
                if (dataLabels.IsStackedText || dataLabels.IsEaVertText)
                {
                    size = TextHelperChart2007.GetTextBorderSize(dataLabels.ChartFrameInternal.Chart.Graphics,
                        textstr, 255, dataLabels.ChartFrameInternal.Font, ratioSize,
                        dataLabels.TextHorizontalAlignment, dataLabels.TextVerticalAlignment, dataLabels.VertType,chart.IsCallByPdf);
                }
                else
                {

                    // For horizontal text, the parts are measured as one run in the frame font and
                    // colour.
                    dataLabels.RichCharactersList.Clear();
                    dataLabels.RichCharactersList.Add(textstr,
                        dataLabels.ChartFrameInternal.Font, dataLabels.ChartFrameInternal.FontColor,
                        dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word, 0);
                    RichAlignmentChart align = new RichAlignmentChart();
                    align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(textH);
                    align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(textV);
                    RectangleF rect = new RectangleF(0, 0, ratioSize.Width, ratioSize.Height);
                    // The rich text is laid out in the wrap box at the origin, so only its
                    // calculated width and height are used.
                    RichTextChart richText = new RichTextChart(rect, align, dataLabels.RichCharactersList, dataLabels.ChartFrameInternal.Font, UtilDrawing.IsRTL(textstr), true);
                    richText.TextOpt = dataLabels.CellFont;
                    richText.warningCallback = chart.ImageOptions.WarningCallback;
					RectangleF rect2 = richText.Calculate(dataLabels.ChartFrameInternal.Chart.Graphics,chart.IsCallByPdf);
                    // The measured size is rounded to whole pixels.
                    size = new Size((int)(rect2.Width + 0.5), (int)(rect2.Height + 0.5));
                }
            }
            else if (dataLabels.IsRichText)
            {
                // In each rich-text run, only the first placeholder found in the order [SERIES
                // NAME], [CATEGORY NAME], [VALUE], [XVALUE], [YVALUE] is replaced. The
                // substitution changes the run itself, so the drawing pass later sees the replaced
                // text.
                string textstrr = string.Empty;
                for (int i = 0; i < dataLabels.RichCharactersList.Count; i++)
                {
                    IRichCharactersChart one = dataLabels.RichCharactersList[i];
                    if (one.Text.IndexOf("[SERIES NAME]") >= 0)
                    {
                        one.Text = one.Text.Replace("[SERIES NAME]", seriesName);
                    }
                    else if (one.Text.IndexOf("[CATEGORY NAME]") >= 0)
                    {
                        one.Text = one.Text.Replace("[CATEGORY NAME]", xValue);
                    }
                    else if (one.Text.IndexOf("[VALUE]") >= 0)
                    {
                        one.Text = one.Text.Replace("[VALUE]", value);
                    }
                    else if (one.Text.IndexOf("[XVALUE]") >= 0)
                    {
                        one.Text = one.Text.Replace("[XVALUE]", xValue);
                    }
                    else if (one.Text.IndexOf("[YVALUE]") >= 0)
                    {
                        one.Text = one.Text.Replace("[YVALUE]", value);
                    }
                    textstrr += one.Text;
                }
                // Rich labels are measured centred in both directions, whatever alignment the
                // label sets.
                RichAlignmentChart align = new RichAlignmentChart();
                align.TextHorizontalAlignment = StringAlignment.Center;
                align.TextVerticalAlignment = StringAlignment.Center;
                RectangleF rect = new RectangleF(0, 0, ratioSize.Width, ratioSize.Height);
                RichTextChart richText = new RichTextChart(rect, align, dataLabels.RichCharactersList, dataLabels.ChartFrameInternal.Font, UtilDrawing.IsRTL(textstrr), true);
                richText.TextOpt = dataLabels.CellFont;
                richText.warningCallback = chart.ImageOptions.WarningCallback;
				RectangleF rect2 = richText.Calculate(dataLabels.ChartFrameInternal.Chart.Graphics,chart.IsCallByPdf);
                size = new Size((int)(rect2.Width + 0.5), (int)(rect2.Height + 0.5));
            }
            else
            {
                // Custom plain text gets the same single-placeholder substitution. An empty custom
                // text returns a zero size before SizeOfNoRotation is updated.
                textstr = dataLabels.Text;


                if (textstr == string.Empty)
                {
                    return new SizeF(0f, 0f);
                }
                if (textstr.IndexOf("[SERIES NAME]") >= 0)
                {
                    textstr = textstr.Replace("[SERIES NAME]", seriesName);
                }
                else if (textstr.IndexOf("[CATEGORY NAME]") >= 0)
                {
                    textstr = textstr.Replace("[CATEGORY NAME]", xValue);
                }
                else if (textstr.IndexOf("[VALUE]") >= 0)
                {
                    textstr = textstr.Replace("[VALUE]", value);
                }
                else if (textstr.IndexOf("[XVALUE]") >= 0)
                {
                    textstr = textstr.Replace("[XVALUE]", xValue);
                }
                else if (textstr.IndexOf("[YVALUE]") >= 0)
                {
                    textstr = textstr.Replace("[YVALUE]", value);
                }
                if (dataLabels.IsStackedText || dataLabels.IsEaVertText)
                {
                    size = TextHelperChart2007.GetTextBorderSize(dataLabels.ChartFrameInternal.Chart.Graphics,
                        textstr, 255, dataLabels.ChartFrameInternal.Font, ratioSize,
                        dataLabels.TextHorizontalAlignment, dataLabels.TextVerticalAlignment, dataLabels.VertType,chart.IsCallByPdf);

                }
                else
                {
                    // Horizontal custom text is measured exactly with the given graphics, font and
                    // alignment.
                    size = TextHelperChart2007.GetExactTextBorderSize(g, textstr, 0, font, ratioSize, textH, textV,chart.IsCallByPdf);
                }
            }

            // FrameBlank padding is added on every side; this padded size is what RenderDataLabels
            // centres and later shrinks again by the same margin.
            SizeF sizeTextTemp = new SizeF((float)size.Width, (float)size.Height);
            sizeTextTemp.Width += 2 * DataLabelsHelperChart2007.FrameBlank;
            sizeTextTemp.Height += 2 * DataLabelsHelperChart2007.FrameBlank;
            // The unrotated size must be stored here, because RenderDataLabels draws the frame
            // from it rather than from the rectangle it is given.
            dataLabels.SizeOfNoRotation = new Size((int)(sizeTextTemp.Width + 0.5), (int)(sizeTextTemp.Height + 0.5));

            // calculate new size after rotate    
            double temp_angle_rad = dataLabels.Rotation * Math.PI / 180;
            // The rotated bounding box is w|cos|+h|sin| by w|sin|+h|cos|. For example, 40 × 20 at
            // 90° gives 20 × 40, and at 45° about 60 × 0.707 + 0.5, which truncates to 42 in both
            // directions.
            int area_width = (int)(sizeTextTemp.Width * Math.Abs(Math.Cos(temp_angle_rad)) + sizeTextTemp.Height * Math.Abs(Math.Sin(temp_angle_rad)) + 0.5);
            int area_height = (int)(sizeTextTemp.Width * Math.Abs(Math.Sin(temp_angle_rad)) + sizeTextTemp.Height * Math.Abs(Math.Cos(temp_angle_rad)) + 0.5);

            return new SizeF(area_width, area_height);
        }

        /// <summary>
        /// Draws every label request collected by Render or RenderOneGroup, in collection order.
        /// Each entry is read as series, point, rectangle and axis; the fifth slot is not used.
        /// </summary>
        internal static void RenderDataLabels(AbstractGraphics g, ChartRender2007 chart, System.Collections.ArrayList paramOfDataLabels)
        {
            for (int i = 0; i < paramOfDataLabels.Count; i++)
            {
                object[] temp = (object[])paramOfDataLabels[i];
                SeriesRender2007 aSeries = (SeriesRender2007)temp[0];
                ChartPointRender2007 chartPoint = (ChartPointRender2007)temp[1];
                RectangleF clientRect = (RectangleF)temp[2];
                AxisRender2007 axisX = (AxisRender2007)temp[3];
                BoxWhiskerHelperChart.RenderDataLabels(g, axisX, aSeries, chartPoint, clientRect);
            }
        }
        /// <summary>
        /// Draws one data label whose rotated bounding box is rect. It centres the unrotated frame
        /// from SizeOfNoRotation on rect's centre, rotates about that centre, paints the frame or
        /// shape, and draws the text. GetDataLabelsSize must already have run for this point so the
        /// stored size is current.
        /// </summary>
        internal static void RenderDataLabels(AbstractGraphics g, AxisRender2007 axisX, SeriesRender2007 aSeries, ChartPointRender2007 chartPoint, RectangleF rect)
        {
            ChartRender2007 chart = aSeries.Chart;
            DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;
            // Hidden labels return before the graphics state is saved, so no Save is left without
            // its Restore.
            if (!dataLabels.IsShown)
            {
                return;
            }

            // The rectangle is first adjusted by the chart's layout rules before it is used as the
            // label area.
            chart.FixLayoutArea(ref rect);
            RectangleF textBoundrect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
          
            // The state is saved so the text hint and rotation changes below are undone by the
            // single Restore at the end.
            GraphicsState oldState = g.Save();
            // Labels judged transparent are drawn with antialiased text.
            if (DataLabelsHelperChart2007.DataLabelIsTranprent(aSeries,chartPoint, dataLabels, textBoundrect))
            {
                if (g.TextRenderingHint != TextRenderingHint.AntiAlias)
                {
                    g.SetTextRenderingHint(TextRenderingHint.AntiAlias, false);
                }
            }
            // ax and ay are the centre of the bounding box and serve as the pivot for rotation.
            float ax = textBoundrect.X + textBoundrect.Width / 2;
            float ay = textBoundrect.Y + textBoundrect.Height / 2;
            // The frame keeps its unrotated size and is centred on the pivot, so a 20 × 40 box for
            // a 90° label holds a 40 × 20 frame.
            RectangleF textBoundrect1 = new RectangleF(ax - dataLabels.SizeOfNoRotation.Width / 2f,
                ay - dataLabels.SizeOfNoRotation.Height / 2f, dataLabels.SizeOfNoRotation.Width,
                dataLabels.SizeOfNoRotation.Height);
            bool rotated = false;
            // With a rotation, the origin moves to the pivot and turns by the negative angle, so
            // later rectangles are shifted by −ax, −ay into that frame.
            if (dataLabels.Rotation != 0)
            {
                rotated = true;
                g.TranslateTransform(ax, ay);
                g.RotateTransform(-dataLabels.Rotation);
            }

            bool isCategoryScaleDate = false;
            System.Collections.ArrayList categoryData;
            System.Collections.ArrayList categoryDataBak;
            if (axisX.AxisType == AxisTypeChart.X)
            {
                isCategoryScaleDate = chart.NSeriesInternal.HasCustomCategoryLabels;
                categoryData = chart.NSeriesInternal.CategoryLabelsInternal;
                categoryDataBak = categoryData;
            }
            else
            {
                isCategoryScaleDate = chart.NSeriesInternal.HasCustomCategory2Labels;
                categoryData = chart.NSeriesInternal.Category2LabelsInternal;
                categoryDataBak = categoryData;
                if (!chart.Category2AxisInternal.IsVisible & isCategoryScaleDate)
                {
                    categoryDataBak = chart.NSeriesInternal.OriginalCategory2Labels;
                }
            }

            string format = dataLabels.Format;
            bool isCulture = dataLabels.IsCulture;
            bool linkedSource = dataLabels.LinkedSource;

            string seriesName = aSeries.Name;
            string xValue = string.Empty;
            bool xValueIsRedFont = false;
            object obj = chartPoint.XValueOriginal;

            xValue = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, obj, format, isCulture, chart.IsDate1904);
            if (linkedSource)
            {
                xValue = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, obj,
                    chartPoint.XFormat,
                    chartPoint.XValueIsCulture,
                    chart.IsDate1904);
                xValueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(obj, chartPoint.XFormat);
            }


            AxisRender2007 otherAxis = AxisHelperChart2007.GetOtherAxis(axisX);
            double yValue = chartPoint.YValue;

            yValue = otherAxis.IsLogarithmic ? otherAxis.GetPowerValue(yValue) : yValue;
            yValue = otherAxis.IsLogarithmic ? yValue
                : yValue * Math.Pow(10, otherAxis.DisplayUnitInternal.GetDisplayUnitLog());
            string value;
            bool valueIsRedFont = false;
            bool valueIsWhiteFont = false;
            if (linkedSource)
            {
                value = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, yValue,
                    chartPoint.YFormat,
                    chartPoint.YValueIsCulture,
                    chart.IsDate1904);
                valueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(yValue, chartPoint.YFormat);
                valueIsWhiteFont = DataLabelsHelperChart2007.IsWhiteFontColor(yValue, chartPoint.YFormat);
            }
            else
            {
                value = DataLabelsHelperChart2007.FormatScale(
                            chart.FormatRelInfo, yValue, format, isCulture, chart.IsDate1904);
                valueIsRedFont = DataLabelsHelperChart2007.IsRedFontColor(yValue, format);
                valueIsWhiteFont = DataLabelsHelperChart2007.IsWhiteFontColor(yValue, format);
            }

            if (chartPoint.YValueIsErrorNA)
            {
                value = chartPoint.YValueOriginal.ToString();
            }
            string bubbleSize = DataLabelsHelperChart2007.FormatScale(
                chart.FormatRelInfo, chartPoint.BubbleSizeValue,
                format, isCulture, chart.IsDate1904);

            if (linkedSource)
            {
                bubbleSize = DataLabelsHelperChart2007.FormatScale(
                    chart.FormatRelInfo, chartPoint.BubbleSizeValue,
                    chartPoint.BubbleSizeFormat,
                    chartPoint.BubbleSizeIsCulture,
                    chart.IsDate1904);
            }
            string separator = dataLabels.SeparatorValue;
            System.Drawing.Font font = dataLabels.ChartFrameInternal.Font;

            Color fontColor = dataLabels.ChartFrameInternal.FontColor;
            TextAlignmentTypeChart textH = dataLabels.TextHorizontalAlignment;
            TextAlignmentTypeChart textV = dataLabels.TextVerticalAlignment;

            SizeF symbolKeySize = new SizeF(
               (float)dataLabels.KeyWidth,
                (float)dataLabels.KeyHeight);




            // A frame background or border is drawn only when the frame has a non-empty actual
            // rectangle.
            if (dataLabels.ChartFrameInternal.ActualRect.Width > 0 && dataLabels.ChartFrameInternal.ActualRect.Height > 0)
            {
                RectangleF tempRect = new RectangleF(textBoundrect1.X, textBoundrect1.Y, textBoundrect1.Width, textBoundrect1.Height);
                // A shown legend key takes space at the left of the frame: its width plus two
                // FrameBlank margins.
                if (dataLabels.IsLegendKeyShown)
                {
                    tempRect.X += (int)(symbolKeySize.Width + 2 * DataLabelsHelperChart2007.FrameBlank);
                    tempRect.Width -= (int)(symbolKeySize.Width + 2 * DataLabelsHelperChart2007.FrameBlank);
                }
                // Under rotation, frame coordinates are expressed relative to the pivot.
                if (rotated)
                {
                    tempRect.X -= (int)ax;
                    tempRect.Y -= (int)ay;
                }

                // Rectangular labels paint the frame's area and border; other shapes are drawn by
                // the shape helper.
                if (dataLabels.ShapeType == DataLabelShapeType.Rect)
                {
                    dataLabels.ChartFrameInternal.AreaInternal.Paint(tempRect);
                    dataLabels.ChartFrameInternal.BorderInternal.Paint(tempRect);
                }
                else
                {
                    DataLabelsHelperChart2007.DrawShape(g, dataLabels, tempRect);
                }
            }

            // The text rectangle is shifted into pivot coordinates in the same way as the frame.
            if (rotated)
            {
                textBoundrect1.X -= (int)ax;
                textBoundrect1.Y -= (int)ay;
            }
            // The text area is the frame inset by FrameBlank on every side, which reverses the
            // padding added in GetDataLabelsSize.
            int x = (int)textBoundrect1.X + DataLabelsHelperChart2007.FrameBlank;
            int y = (int)textBoundrect1.Y + DataLabelsHelperChart2007.FrameBlank;
            int width = (int)textBoundrect1.Width - 2 * DataLabelsHelperChart2007.FrameBlank;
            int height = (int)textBoundrect1.Height - 2 * DataLabelsHelperChart2007.FrameBlank;
            System.Drawing.Rectangle textBoundrectInt = new Rectangle(x, y, width, height);

            string textstr = string.Empty;
            // DisplayText is reset under the same condition used during measuring, so both passes
            // build it from the same inputs.
            if (dataLabels.SourceDataLabels == null || !dataLabels.SourceDataLabels.IsDefaultRich)
            {
                dataLabels.DisplayText = null;
            }
            // Auto-built text repeats the part order, separator and colour choice of
            // GetDataLabelsSize, so the drawn text matches what was measured.
            if (dataLabels.Text == null)
            {                
                dataLabels.RichCharactersList.Clear();                
                // Red takes priority over white; both depend on which parts are shown.
                if ((valueIsRedFont && dataLabels.IsValueShown) || (xValueIsRedFont && dataLabels.IsCategoryNameShown))
                {
                    fontColor = Color.Red;
                }
                else if (valueIsWhiteFont && dataLabels.IsValueShown)
                {
                    fontColor = Color.White;
                }
                else
                {
                    fontColor = dataLabels.ChartFrameInternal.FontColor;
                }

                if (dataLabels.IsSeriesNameShown)
                {
                    textstr += seriesName;
                    dataLabels.RichCharactersList.Add(seriesName, dataLabels.ChartFrameInternal.Font,
                        fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                }
                if (dataLabels.IsCategoryNameShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + xValue;
                        dataLabels.RichCharactersList.Add(separator + xValue, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                    else
                    {
                        textstr += xValue;
                        dataLabels.RichCharactersList.Add(xValue, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                }
                if (dataLabels.IsValueShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + value;
                        dataLabels.RichCharactersList.Add(separator + value, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                    else
                    {
                        textstr += value;
                        dataLabels.RichCharactersList.Add(value, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                }
                if (dataLabels.IsBubbleSizeShown)
                {
                    if (textstr != string.Empty)
                    {
                        textstr += separator + bubbleSize;
                        dataLabels.RichCharactersList.Add(separator + bubbleSize, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                    else
                    {
                        textstr += bubbleSize;
                        dataLabels.RichCharactersList.Add(bubbleSize, dataLabels.ChartFrameInternal.Font,
							fontColor, dataLabels.ChartFrameInternal.FontEffect, RichTextTypeChart.Word,0);
                    }
                }
                dataLabels.DisplayText = textstr;

                bool isRtl = UtilDrawing.IsRTL(textstr);
                // Vertical text is drawn with the frame's font colour, so the red or white choice
                // affects only the rich-text path.
                if (dataLabels.IsStackedText || dataLabels.IsEaVertText)
                {
                    TextHelperChart2007.RenderText(g, textBoundrectInt, textstr, 255, dataLabels.ChartFrameInternal.Font,
                        dataLabels.ChartFrameInternal.FontColor, dataLabels.TextHorizontalAlignment,
                        dataLabels.TextVerticalAlignment, dataLabels.VertType, dataLabels.TextDirection);
                }
                else
                {
                    // Horizontal text is drawn as rich text, using the per-part runs and the
                    // label's own alignment.
                    RichAlignmentChart align = new RichAlignmentChart();
                    align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(dataLabels.TextHorizontalAlignment);
                    align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(dataLabels.TextVerticalAlignment);
                    RichTextChart richText = new RichTextChart(textBoundrectInt, align, dataLabels.RichCharactersList, dataLabels.ChartFrameInternal.Font, isRtl,true);
                    richText.TextOpt = dataLabels.CellFont;
                    richText.warningCallback = chart.ImageOptions.WarningCallback;
					richText.Render(g,chart.IsCallByPdf);

                    // The runs are cleared after drawing, so they are not carried over to the next
                    // use of this label.
                    dataLabels.RichCharactersList.Clear();
                }


            }
            else if (dataLabels.IsRichText)
            {

                // Rich labels draw the runs already substituted during measuring, using the
                // label's alignment and direction.
                RichAlignmentChart align = new RichAlignmentChart();
                align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(dataLabels.TextHorizontalAlignment);
                align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(dataLabels.TextVerticalAlignment);
                RichTextChart richText = new RichTextChart(textBoundrectInt, align, dataLabels.RichCharactersList, dataLabels.ChartFrameInternal.Font, dataLabels.IsRtl,true);
                richText.TextOpt = dataLabels.CellFont;
                richText.warningCallback = chart.ImageOptions.WarningCallback;
				richText.Render(g,chart.IsCallByPdf);
            }
            else
            {
                // Custom plain text substitutes only the first placeholder found, matching the
                // measuring pass; empty text draws nothing but the frame.
                textstr = dataLabels.Text;
                if (textstr != string.Empty)
                {
                    if (textstr.IndexOf("[SERIES NAME]") >= 0)
                    {
                        textstr = textstr.Replace("[SERIES NAME]", seriesName);
                    }
                    else if (textstr.IndexOf("[CATEGORY NAME]") >= 0)
                    {
                        textstr = textstr.Replace("[CATEGORY NAME]", xValue);
                    }
                    else if (textstr.IndexOf("[VALUE]") >= 0)
                    {
                        textstr = textstr.Replace("[VALUE]", value);
                    }
                    else if (textstr.IndexOf("[XVALUE]") >= 0)
                    {
                        textstr = textstr.Replace("[XVALUE]", xValue);
                    }
                    else if (textstr.IndexOf("[YVALUE]") >= 0)
                    {
                        textstr = textstr.Replace("[YVALUE]", value);
                    }
                    // For custom text, red is used when either the value or the category requests
                    // it, whether or not that part is shown.
                    if (valueIsRedFont || xValueIsRedFont)
                    {
                        fontColor = Color.Red;
                    }
                    // Stacked or vertical custom text uses the vertical renderer with the frame
                    // font colour.
                    if (dataLabels.IsStackedText || dataLabels.IsEaVertText)
                    {
                        TextHelperChart2007.RenderText(g, textBoundrectInt, textstr, 255, dataLabels.ChartFrameInternal.Font,
                            dataLabels.ChartFrameInternal.FontColor, dataLabels.TextHorizontalAlignment,
                            dataLabels.TextVerticalAlignment, dataLabels.VertType, dataLabels.TextDirection);
                    }
                    else
                    {


                        // Horizontal custom text uses typographic string formatting aligned by the
                        // label's horizontal and vertical settings.
                        StringFormat format2 = new StringFormat(StringFormat.GenericTypographic);
                        format2.Alignment = TextHelperChart2007.GetStringAlignment(textH);
                        format2.LineAlignment = TextHelperChart2007.GetStringAlignment(textV);
                        System.Drawing.Brush brush = new System.Drawing.SolidBrush(fontColor);
                        // Labels at exactly ±90° get one extra pixel of height.
                        if (Math.Abs(dataLabels.Rotation) == 90)
                        {
                            textBoundrectInt.Height += 1;
                        }
                        bool isRtl = UtilDrawing.IsRTL(textstr);
                        // When the text splits into direction runs, it is drawn as rich text built
                        // from those runs; otherwise a plain DrawString is used.
                        System.Collections.ArrayList list3 = UtilDrawing.GetArabicDataFormatRunList(textstr, dataLabels.TextDirection, dataLabels.CellFont, false);
                        if (list3.Count > 0)
                        {
                            GraphicsState innerState = g.Save();

                            System.Drawing.RectangleF rect2 = new RectangleF(textBoundrectInt.X, textBoundrectInt.Y, textBoundrectInt.Width, textBoundrectInt.Height);
                            // With a rotation, the run text is laid out in a box with width and
                            // height swapped and centred on the text area's centre, under an
                            // additional transform.
                            if (dataLabels.Rotation != 0)
                            {
                                ax = rect2.X + rect2.Width / 2;
                                ay = rect2.Y + rect2.Height / 2;
                                rect2 = new RectangleF(-rect2.Height / 2, -rect2.Width / 2, rect2.Height, rect2.Width);
                                g.TranslateTransform(ax, ay);
                                g.RotateTransform(-dataLabels.Rotation);

                            }

                            RichCharactersCollection collection = new RichCharactersCollection();
                            UtilDrawing.ToArabicRichText(list3, collection, font, fontColor, new FontEffectChart());
                            RichAlignmentChart align = new RichAlignmentChart();
                            align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(textH);
                            align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(textV);
                            RichTextChart richText = new RichTextChart(rect2, align, collection, font, isRtl,true);
                            richText.TextOpt = dataLabels.CellFont;
                            richText.warningCallback = chart.ImageOptions.WarningCallback;
							richText.Render(g,chart.IsCallByPdf);
                            // The inner state is restored so the additional transform does not
                            // affect what follows.
                            g.Restore(innerState);
                        }
                        else
                        {
                            // Plain text is drawn with the possibly red brush into the inset text
                            // rectangle.
                            g.DrawString(textstr, font, brush, textBoundrectInt, format2);
                        }
                        brush.Dispose();
                        format2.Dispose();


                    }
                }
            }

            // Restoring the state saved at the start undoes the rotation and the text-rendering
            // hint.
            g.Restore(oldState);
        }
	}
}
