/*
 * Renders two pie-family chart layouts onto an AbstractGraphics. The first is a bar-of-pie, where
 * some points of one series leave the pie and are stacked in a bar beside it. The second is a
 * doughnut of concentric rings, one ring per series. Both methods paint fills in one pass and
 * borders in a later pass, save and restore graphics state around the drawing, write geometry back
 * onto each point (PositionRect, StartAngle, EndAngle), and then append label records to
 * paramOfDataLabels. The doughnut method also spreads out crowded outside-end labels of its
 * outermost ring and collects leader-line paths into paramOfLeaderlines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Aspose.Cells.Collections;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// internal class. serve PieChart 
    /// </summary>
    internal partial struct PieHelperChart2007
    {
        #region Pie methods
        /// <summary>
        /// Splits the series' points between the pie and the bar according to SplitType, draws the
        /// pie with a leading virtual slice that stands for the whole bar, and draws the bar as
        /// stacked rectangles. It then joins the two with series lines and computes a label
        /// rectangle for every drawn point. Points moved to the bar are flagged IsSecondaryPlot on
        /// the internal point. Drawing angles run clockwise in screen degrees, while label
        /// placement uses counterclockwise math angles with y flipped, so the two angle walks are
        /// derived separately.
        /// </summary>
        private static void DrawBarOfPie
            (
            AbstractGraphics g,
            ChartRender2007 chart,
            Rectangle rect,
            SeriesRender2007 aSeries,
            System.Collections.ArrayList paramOfDataLabels,
            System.Collections.ArrayList paramOfLeaderlines
            )
        {
            // radius2 serves both as the bar width and as half the bar height.
            int radius1 = chart.RadiusFirst;
            int radius2 = chart.RadiusSecond;
            int gap = chart.GapWidthBetween2Plots;
            ChartPointRender2007 virtualPoint = aSeries.VirtualPointInternal;

            // This is the horizontal space left after the pie diameter, the gap and the bar width;
            // half of it pads each side so the pair is centred. Example: Width 400, radius1 100,
            // gap 50 and radius2 60 give newWidth 90, centerX1 = X+145 and centerX2 = X+295.
            int newWidth = rect.Width - (2 * radius1 + gap + radius2);

            int centerX1 = rect.X + newWidth / 2 + radius1;
            int centerY1 = rect.Y + rect.Height / 2;

            // centerX2 is the left edge of the bar, not a centre: bar rectangles start here and
            // are radius2 wide. With the numbers above, the pie ends at X+245 and the bar spans
            // X+295 to X+355, leaving exactly the 50 pixel gap.
            int centerX2 = rect.Right - (newWidth / 2) - radius2;
            int centerY2 = centerY1;

            SeriesCollectionRender2007 nSeriesInternal = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;

            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            int cpCount = (int)points.Count;

            Aspose.Cells.Collections.DoubleArrayList valuesFirstPlot = new Aspose.Cells.Collections.DoubleArrayList(16);
            Aspose.Cells.Collections.DoubleArrayList valuesSecondPlot = new Aspose.Cells.Collections.DoubleArrayList(16);

            System.Collections.ArrayList points1 = new System.Collections.ArrayList();
            System.Collections.ArrayList points2 = new System.Collections.ArrayList();

            double sum1 = 0;
            double sum2 = 0;
            // This is the total of absolute values over all points. PercentValue splitting uses
            // it, and so does the percent recorded for every label, including labels in the bar.
            double sumCategory = 0;
            for(int i=0;i<cpCount;i++)
            {
                sumCategory +=Math.Abs(points[i].YValue);
            }

            // Each branch below puts every point into exactly one of the two lists. It keeps
            // points1/valuesFirstPlot and points2/valuesSecondPlot index-aligned and accumulates
            // their absolute totals in sum1 and sum2.
            if (aSeries.SplitType == SliceSplitTypeChart.Custom)
            {
                for (int j = 0; j < cpCount; j++)
                {
                    // k is declared outside the inner loop so the check after it can tell whether
                    // the point matched: k equals the array length only when no entry matched. A
                    // null or empty SecondPlotPoints sends every point to the pie.
                    int k = 0;
                    for (; aSeries.SecondPlotPoints != null && k < aSeries.SecondPlotPoints.Length; k++)
                    {
                        if (j == aSeries.SecondPlotPoints[k])
                        {
                            points.getInternalChartPoint(j).IsSecondaryPlot = true;
                            points2.Add(points[j]);
                            valuesSecondPlot.Add(Math.Abs(points[j].YValue));
                            sum2 += Math.Abs(points[j].YValue);
                            break;
                        }
                    }
                    if ((aSeries.SecondPlotPoints == null || aSeries.SecondPlotPoints.Length == 0) || k == aSeries.SecondPlotPoints.Length)
                    {
                        points1.Add(points[j]);
                        valuesFirstPlot.Add(Math.Abs(points[j].YValue));
                        sum1 += Math.Abs(points[j].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.PercentValue)
            {
                for (int l = 0; l < cpCount; l++)
                {
                    // A point stays in the pie when its percentage of sumCategory reaches
                    // SplitValue. Example: values 50, 30, 15 and 5 with SplitValue 10 keep 50, 30
                    // and 15 in the pie and move 5 to the bar. The comparison uses the signed
                    // YValue, while the stored value is absolute.
                    if (points[l].YValue / sumCategory * 100.0 >= aSeries.SplitValue)
                    {
                        points1.Add(points[l]);
                        valuesFirstPlot.Add(Math.Abs(points[l].YValue));
                        sum1 += Math.Abs(points[l].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(l).IsSecondaryPlot = true;
                        points2.Add(points[l]);
                        valuesSecondPlot.Add(Math.Abs(points[l].YValue));
                        sum2 += Math.Abs(points[l].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.Value)
            {
                for (int m = 0; m < cpCount; m++)
                {
                    // For a Value split, points whose signed YValue is at least SplitValue stay in
                    // the pie and all others go to the bar.
                    if (points[m].YValue >= aSeries.SplitValue)
                    {
                        points1.Add(points[m]);
                        valuesFirstPlot.Add(Math.Abs(points[m].YValue));
                        sum1 += Math.Abs(points[m].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(m).IsSecondaryPlot = true;
                        points2.Add(points[m]);
                        valuesSecondPlot.Add(Math.Abs(points[m].YValue));
                        sum2 += Math.Abs(points[m].YValue);
                    }
                }
            }
            else
            {
                // For Position and any other split type, the last numberPoints2 points go to the
                // bar. Position takes SplitValue truncated to int and capped at the point count.
                // Otherwise a third of the points, rounded up, is moved: 7 points give ceil(2.33)
                // = 3, so points 0-3 stay in the pie and 4-6 go to the bar.
                int numberPoints2;
				if(aSeries.SplitType == SliceSplitTypeChart.Position) 
				{
					numberPoints2 = (int)aSeries.SplitValue;
					if (numberPoints2 > (int)cpCount)
						numberPoints2 = (int)cpCount;
				}
				else
				{
					numberPoints2 = UtilDrawing.ToCeilingInt(cpCount / 3.0f);
				}
                for (int n = 0; n < cpCount; n++)
                {
                    if (n < cpCount - numberPoints2)
                    {
                        points1.Add(points[n]);
                        valuesFirstPlot.Add(Math.Abs(points[n].YValue));
                        sum1 += Math.Abs(points[n].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(n).IsSecondaryPlot = true;
                        points2.Add(points[n]);
                        valuesSecondPlot.Add(Math.Abs(points[n].YValue));
                        sum2 += Math.Abs(points[n].YValue);
                    }
                }
            }

            // add virtual point , for pie covered by second plot

            if (valuesSecondPlot.Count == 0)
            {
                // With an empty bar the virtual slot is still added, with value 0. Index 0
                // therefore always belongs to the virtual point and real pie points start at index
                // 1, and the zero value makes the drawing loops skip it.
                valuesFirstPlot.Insert(0, 0);
                points1.Insert(0, virtualPoint);
            }
            else
            {
                // The virtual slice takes the whole bar total and sum1 is raised by it, so pie
                // points plus the bar share the 360 degrees. Example: pie points 60 and 30 with a
                // bar total of 30 give sum1 120 and a 90 degree virtual slice.
                valuesFirstPlot.Insert(0, sum2);
                sum1 += sum2;
                points1.Insert(0, virtualPoint);
            }

            System.Drawing.Drawing2D.GraphicsState gsave = g.Save();
            g.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            // draw first plot pie series
            double startAngle1 ;
            double sweepAngle1, size1;
            RectangleF ellipseRect;
            // Starting at minus half the virtual slice centres that slice on 0 degrees, the
            // direction facing the bar: a 90 degree slice runs from -45 to 45. When only the
            // virtual slot exists, the start is 0.
            if (sum1 == 0)
                startAngle1 = 0;
            else startAngle1 = -Math.Abs((double)valuesFirstPlot[0]) / sum1 * 360f / 2;

            if (valuesFirstPlot.Count == 1)
                startAngle1 = 0;

            
            sweepAngle1 = 0;
            // The pie radius is shrunk by the series explosion percentage so exploded slices stay
            // inside radius1: radius1 100 with Explosion 25 gives size1 80.
            size1 = (double)radius1 / (1f + aSeries.Explosion / 100f);
            ellipseRect = new RectangleF((float)(centerX1 - size1), (float)(centerY1 - size1), (float)(2 * size1), (float)(2 * size1));
            // ttt1 starts as the negated start angle and decreases by each sweep. It is passed to
            // TranslatePie alongside startAngle1.
            double ttt1 = -startAngle1;
            for (int i = 0; i < (int)valuesFirstPlot.Count; i++)
            { if (valuesFirstPlot[i] == 0) continue; 
                if (i == 0)
                {
                    // The virtual point gets the theme colour one past the real points:
                    // GetSeriesColor is asked for cpCount+1 colours and entry cpCount is used, so
                    // it does not repeat a real point's colour. In black and white mode its fill
                    // is converted and its border forced to automatic black.
                    if (virtualPoint != null)
                    {
                        Color[] cols = chart.Themes.ThemeColors.GetSeriesColor(chart.StyleIndex, (int)cpCount + 1);
                        Color col = cols[(int)cpCount];
                        virtualPoint.AreaInternal.SetAutomaticForegroundColor(col);
                        if (chart.IsBlackAndWhite)
                        {
                            if (virtualPoint.AreaInternal.IsAutomatic() || virtualPoint.AreaInternal.IsAccentColor)
                            {
                                virtualPoint.AreaInternal.SetBlackAndWhite(cpCount);
                                virtualPoint.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                virtualPoint.BorderInternal.SetAutomaticLineColor(Color.Black);
                            }
                            else
                            {
                                virtualPoint.AreaInternal.SetBlackAndWhite();
                                virtualPoint.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                virtualPoint.BorderInternal.SetAutomaticLineColor(Color.Black);
                            }
                        }
                    }
                }
                ChartPointRender2007 aPoint = (ChartPointRender2007)points1[i];
                sweepAngle1 = (double)GetSweepAngle((double)valuesFirstPlot[i], sum1);
				// A zero sweep from GetSweepAngle is widened to 0.001 degrees so the pie path
				// still has a sweep.
				if(sweepAngle1 == 0)sweepAngle1 = 0.001;
                System.Drawing.PointF pointDraw = new System.Drawing.PointF((float)centerX1, (float)centerY1);
                System.Drawing.Drawing2D.GraphicsState gSave = null;
                // Exploded slices are drawn under a saved graphics state because TranslatePie
                // moves the drawing for this slice. The state is restored right after the fill so
                // later slices are not shifted, and pointDraw then holds the slice's drawing
                // origin.
                if (aPoint.Explosion > 0)
                {
                    gSave = g.Save();
                    pointDraw = TranslatePie(aPoint, ellipseRect,startAngle1, (float)(sweepAngle1 == 0?0.01:sweepAngle1), ttt1);
                }
                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                gp.AddPie(ellipseRect.X, ellipseRect.Y, ellipseRect.Width, ellipseRect.Height, (float)startAngle1, (float)sweepAngle1);


                aPoint.AreaInternal.Paint(gp);

                if (aPoint.Explosion > 0 && gSave != null)
                    g.Restore(gSave);
                // The stored PositionRect holds the slice origin in its location and the ellipse
                // half-size in its size, i.e. centre and radius rather than a bounding box.
                // StartAngle and EndAngle record the clockwise span used here.
                aPoint.PositionRect = new System.Drawing.RectangleF(pointDraw.X, pointDraw.Y, ellipseRect.Width / 2, ellipseRect.Height / 2);
                aPoint.StartAngle = (float)startAngle1;
                aPoint.EndAngle = (float)(startAngle1 + sweepAngle1);
                startAngle1 = startAngle1 + sweepAngle1;
                ttt1 -= sweepAngle1;


            }
            // draw border first plot pie series
            if (sum1 == 0)
                startAngle1 = 0;
            else startAngle1 = -Math.Abs((double)valuesFirstPlot[0]) / sum1 * 360f / 2;
            if (valuesFirstPlot.Count == 1)
                startAngle1 = 0;

            // The border pass repeats the same angle walk as the fill pass so outlines land on the
            // filled slices. Running it after all fills keeps neighbouring fills from covering
            // borders.
            ttt1 = -startAngle1;
            for (int i = 0; i < (int)valuesFirstPlot.Count; i++)
            { if (valuesFirstPlot[i] == 0) continue; 
                ChartPointRender2007 aPoint = (ChartPointRender2007)points1[i];
                sweepAngle1 = (double)GetSweepAngle((double)valuesFirstPlot[i], sum1);
				if(sweepAngle1 == 0)sweepAngle1 = 0.001;
                System.Drawing.Drawing2D.GraphicsState gSave = null;
                if (aPoint.Explosion > 0)
                {
                    gSave = g.Save();
                    TranslatePie(aPoint, ellipseRect, startAngle1, (float)(sweepAngle1 == 0?0.01:sweepAngle1), ttt1);
                }
                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                // A slice covering the whole circle is outlined as a plain arc, so no radius line
                // is drawn from the centre.
                if(sweepAngle1 == 360)
                    gp.AddArc(ellipseRect, (float)startAngle1, (float)sweepAngle1);
                else  gp.AddPie(ellipseRect.X, ellipseRect.Y, ellipseRect.Width, ellipseRect.Height, (float)startAngle1, (float)sweepAngle1);
                aPoint.BorderInternal.Paint(gp);
                if (aPoint.Explosion > 0)
                    g.Restore(gSave);
                startAngle1 = startAngle1 + sweepAngle1;
                ttt1 -= sweepAngle1;

            }

            // draw second plot pie series

            double currHeight2 = centerY2 - radius2;

            // Bar segments are stacked downward from the top of the bar; each is as tall as its
            // share of sum2 times the bar height 2*radius2. Example: sum2 30, radius2 60 and
            // values 10 and 20 give heights 40 and 80, filling exactly 120. currHeight2 tracks the
            // top of the next segment.
            for (int j = 0; j < (int)valuesSecondPlot.Count; j++)
            { if (valuesSecondPlot[j] == 0) continue; 
                ChartPointRender2007 aPoint = (ChartPointRender2007)points2[j];
                double size2 = Math.Abs((double)valuesSecondPlot[j]) / sum2 * 2 * radius2;

                RectangleF ellipseRect2 = new RectangleF((float)centerX2, (float)currHeight2, (float)radius2, (float)size2);
                aPoint.AreaInternal.Paint(ellipseRect2);
                aPoint.BorderInternal.Paint(ellipseRect2);
                // Unlike pie slices, a bar point's PositionRect is its full drawn rectangle.
                aPoint.PositionRect = new RectangleF(ellipseRect2.X, ellipseRect2.Y, ellipseRect2.Width, ellipseRect2.Height);
                currHeight2 += size2;
            }
            RectangleF bpie;
            Brush brush;
            Aspose.Cells.Internal.Rendering.GarmenixPen pen;
            // When nothing was split off, a dark grey rectangle with a 3 pixel black border is
            // drawn where the bar would be. currHeight2 is still the bar top here because no
            // segment was added, and the brush and pen are disposed right after use.
            if (valuesSecondPlot.Count == 0)
            {
                bpie = new RectangleF((float)centerX2, (float)currHeight2, (float)radius2, 2 * radius2);

                brush = new SolidBrush(Color.FromArgb(64, 64, 64));
                g.FillRectangle(brush, bpie.X, bpie.Y, bpie.Width, bpie.Height);
                brush.Dispose();
                pen = new Aspose.Cells.Internal.Rendering.GarmenixPen(Color.FromArgb(00, 00, 00), 3);
                g.DrawRectangle(pen, bpie.X, bpie.Y, bpie.Width, bpie.Height);
                pen.Dispose();
            }
            // Draw the Series Lines
            PointF p1;
            PointF p2;
            double axAngle;
            PointF p3;
            PointF p4;
            float gapX;
            // Series lines are drawn only when they are enabled, the pie total is nonzero and the
            // bar has points. p1 and p2 are the bar's top-left and bottom-left corners.
            if (aSeries.HasSeriesLines && sum1 != 0 && valuesSecondPlot.Count > 0)
            {
                p1 = new PointF((float)centerX2, (float)(centerY2 - radius2));
                p2 = new PointF((float)centerX2, (float)(centerY2 + radius2));
                // When the virtual slice exceeds 180 degrees, half its sweep would pass 90
                // degrees. The attachment angle is then computed instead from the distance between
                // the two centres, the pie radius size1 and the bar half-height radius2.
                if (Math.Abs((double)valuesFirstPlot[0]) / sum1 * 2 * Math.PI > Math.PI)
                {
                    if (sum1 == 0)
                        startAngle1 = 0;
                    else startAngle1 = Math.Abs((double)valuesFirstPlot[0]) / sum1 * Math.PI;
                    if (valuesFirstPlot.Count == 1)
                        startAngle1 = 0;
                    double distBetween = Math.Sqrt(Math.Pow(centerY2 - centerY1, 2) + Math.Pow(centerX2 - centerX1, 2));
                    axAngle = Math.Acos(size1 / distBetween) + Math.Asin(radius2 / distBetween);
                    // The two ends are mirrored above and below the centre line, and y is
                    // subtracted because screen y grows downward. An exploded virtual slice moves
                    // both line ends right by size1 times its explosion percentage.
                    p3 = new PointF((float)(centerX1 + size1 * Math.Cos(axAngle)), (float)(centerY1 - size1 * Math.Sin(axAngle)));
                    p4 = new PointF((float)(centerX1 + size1 * Math.Cos(-axAngle)), (float)(centerY1 - size1 * Math.Sin(-axAngle)));
                    if(virtualPoint.Explosion>0)
                    {
                        gapX = (float)(size1*virtualPoint.Explosion/100);
                        p3.X =p3.X+ gapX;
                        p4.X =p4.X+ gapX;
                    }
                    aSeries.SeriesLinesInternal.Paint(p3, p1);// top
                    aSeries.SeriesLinesInternal.Paint(p4, p2);//bottom
                }
                else
                {
                    // Otherwise the lines start at the two edges of the virtual slice, half its
                    // sweep in radians. Example: a 90 degree slice gives axAngle pi/4, so the
                    // lines leave the pie 45 degrees above and below the horizontal.
                    axAngle = Math.Abs((double)valuesFirstPlot[0]) / sum1 * Math.PI;
                    PointF xxp1 = new PointF((float)(centerX1 + size1 * Math.Cos(axAngle)), (float)(centerY1 - size1 * Math.Sin(axAngle)));
                    PointF xxp2 = new PointF((float)(centerX1 + size1 * Math.Cos(-axAngle)), (float)(centerY1 - size1 * Math.Sin(-axAngle)));
                    if(virtualPoint.Explosion>0)
                    {
                        gapX = (float)(size1*virtualPoint.Explosion/100);
                        xxp1.X =xxp1.X+ gapX;
                        xxp2.X =xxp2.X+ gapX;
                    }
                    aSeries.SeriesLinesInternal.Paint(xxp1, p1);
                    aSeries.SeriesLinesInternal.Paint(xxp2, p2);
                }
            }

            // Restores the state saved before drawing, undoing the antialiasing setting before
            // labels are measured.
            g.Restore(gsave);

            DataLabelsRender2007 dLabels = (DataLabelsRender2007)aSeries.DataLabelsInternal;
            SizeF dLabelsSize = new SizeF(0, 0);
            double xx = 0, yy = 0;
            // Label angles run counterclockwise from the positive x axis. The walk starts at half
            // the virtual slice and subtracts each sweep, which matches the clockwise drawing
            // order. With a 90 degree virtual slice, its label midpoint is 45 - 45 = 0 degrees,
            // facing the bar. sweepTotal starts at the negated value.
            if (sum1 == 0)
                startAngle1 = 0;
            else startAngle1 = Math.Abs((double)valuesFirstPlot[0]) / sum1 * 180;
            double sweepTotal = -startAngle1;
            if (valuesFirstPlot.Count == 1)
                startAngle1 = 0;
            sweepAngle1 = 0;
            float h_chart = chart.Height;

            for (int i = 0; i < (int)valuesFirstPlot.Count; i++)
            {
                // The virtual point at index 0 is kept even with a zero value so it still gets a
                // label record; other zero entries are skipped.
                if (((double)valuesFirstPlot[i]) == 0 && i != 0) continue;
                ChartPointRender2007 aPoint = (ChartPointRender2007)points1[i];

                if (IsNAOrNotPlottedChartPoint(aPoint))
                    continue;

                // The virtual point is reported with index -1 to GetDataLabelsSize and in
                // paramOfDataLabels, since it is not a real point of the series.
                int index = aPoint.Index;
                if (i == 0)
                    index = -1;

                double explosion = 0;
                if (aPoint != null)
                {
                    dLabels = aPoint.DataLabelsInternal;
                    explosion = (float)aPoint.Explosion / 100;
                }
                // Labels may use 17.5% of the chart width when their frame border is visible and
                // 20% otherwise.
                float maxWidth_3;
                if (dLabels.ChartFrameInternal.BorderInternal.IsVisible)
                    maxWidth_3 = chart.Width * 0.175f;
                else
                    maxWidth_3 = chart.Width * 0.2f;
                // The percent is taken against all points. For the virtual point,
                // valuesFirstPlot[0] is the bar total, so its label carries the bar's share.
                double percent = sumCategory == 0.0 ? 0 : ((double)valuesFirstPlot[i]) / sumCategory;
                dLabelsSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, index, percent, maxWidth_3, h_chart, (double)valuesFirstPlot[0]);
                sweepAngle1 = sum1 == 0?0: (double)valuesFirstPlot[i] / sum1 * 360;
                // po is the slice's outward shift from explosion, measured against radius1. Each
                // label distance below adds it, so labels follow exploded slices.
                double po = radius1 * explosion;
                double midAngle = (startAngle1 - sweepAngle1 / 2) % 360;
                double angle = midAngle * Math.PI / 180;
                bool isDone = false;
                LabelPositionTypeChart position = dLabels.LabelPosition;
                xx = 0;
                yy = 0;
                // xx and yy are computed relative to the pie centre with y pointing up. Every case
                // except the default ends the loop. The default tries an inside placement and
                // accepts it if CanPlaceFine agrees; otherwise it asks PlaceFinePosition, and if
                // that returns an empty point it retries as OutsideEnd, which always finishes, so
                // at most two iterations run.
                while (!isDone)
                {
                    switch (position)
                    {
                        case LabelPositionTypeChart.Center:
                            double dist = po + (size1 * 0.5);
                            xx = dist * Math.Cos(angle);
                            yy = dist * Math.Sin(angle);
                            xx -= dLabelsSize.Width / 2;
                            yy += dLabelsSize.Height / 2;
                            isDone = true;
                            break;
                        case LabelPositionTypeChart.InsideEnd:
                            dist = po + (size1 * (1f - DLOutsideOff));
                            xx = dist * Math.Cos(angle);
                            yy = dist * Math.Sin(angle);
                            FixInsidePosition(ref xx, ref yy, midAngle, dLabelsSize);
                            isDone = true;
                            break;
                        case LabelPositionTypeChart.OutsideEnd:
                        case LabelPositionTypeChart.Custom:
                            dist = po + (size1 * (1f + DLOutsideOff));
                            xx = dist * Math.Cos(angle);
                            yy = dist * Math.Sin(angle);
                            FixOutsidePosition(ref xx, ref yy, midAngle, dLabelsSize);

                            isDone = true;
                            break;
                        default:
                            dist = po + (size1 * (1f - DLOutsideOff));
                            xx = dist * Math.Cos(angle);
                            yy = dist * Math.Sin(angle);
                            FixInsidePosition(ref xx, ref yy, midAngle, dLabelsSize);
                            RectangleF bounds = new RectangleF((float)xx, (float)yy, dLabelsSize.Width, dLabelsSize.Height);
                            bool isFine = CanPlaceFine(g, (float)sweepTotal, (float)startAngle1, (float)sweepAngle1, radius1, (float)po, bounds, dLabels);
                            if (isFine)
                                isDone = true;
                            else
                            {
                                PointF point = PlaceFinePosition(g, (float)sweepTotal, (float)startAngle1, (float)sweepAngle1, radius1, (float)po, dLabelsSize, dLabels);
                                if (point.IsEmpty)
                                {
                                    isDone = false;
                                    position = LabelPositionTypeChart.OutsideEnd;
                                }
                                else
                                {
                                    xx = point.X;
                                    yy = point.Y;
                                    isDone = true;
                                }
                            }
                            break;
                    }
                }
                // Converts from centre-relative, y-up coordinates to screen coordinates.
                xx = centerX1 + xx;
                yy = centerY1 - yy;
                // AdjustPoint lies on the slice's mid-angle ray at size1*(1+AdjustOff) beyond the
                // explosion shift.
                double dispX = (po + (double)(size1 * (1f + AdjustOff))) * Math.Cos(angle);
                double dispY = (po + (double)(size1 * (1f + AdjustOff))) * Math.Sin(angle);
                dispX = centerX1 + dispX;
                dispY = centerY1 - dispY;
                dLabels.AdjustPoint = new PointF((float)dispX, (float)dispY);
                // For custom positions, the computed rectangle becomes the frame's default, and
                // the frame's resolved ActualRect supplies the final location.
                if (dLabels.LabelPosition == LabelPositionTypeChart.Custom)
                {
                    dLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToCeilingInt(xx), UtilDrawing.ToCeilingInt(yy), UtilDrawing.ToCeilingInt(dLabelsSize.Width), UtilDrawing.ToCeilingInt(dLabelsSize.Height));
                    dLabels.ChartFrameInternal.SetActualRect();
                    xx = dLabels.ChartFrameInternal.ActualRect.X;
                    yy = dLabels.ChartFrameInternal.ActualRect.Y;
                }
                RectangleF rectValueDL = new RectangleF((float)xx, (float)yy, dLabelsSize.Width, dLabelsSize.Height);
                // Each record is {series index, point index or -1, percent, label rectangle,
                // virtual slice value}.
                paramOfDataLabels.Add(new object[] { seriesIndex, index, percent, rectValueDL, valuesFirstPlot[0] });
                startAngle1 -= sweepAngle1;
                sweepTotal += sweepAngle1;
            }
            // Bar labels repeat the top-down stacking walk of the bar drawing so each label
            // matches its segment. dLabels is reset to the series labels before the loop.
            currHeight2 = centerY2 - radius2;
            h_chart = chart.Height;
            dLabels = (DataLabelsRender2007)aSeries.DataLabelsInternal;
            for (int j = 0; j < (int)valuesSecondPlot.Count; j++)
            {
                if (((double)valuesSecondPlot[j]) == 0) continue;
                ChartPointRender2007 aPoint = (ChartPointRender2007)points2[j];

                if (IsNAOrNotPlottedChartPoint(aPoint))
                    continue;

                int index = aPoint.Index;
                if (aPoint != null)
                    dLabels = aPoint.DataLabelsInternal;
                float maxWidth_3;
                if (dLabels.ChartFrameInternal.BorderInternal.IsVisible)
                    maxWidth_3 = chart.Width * 0.175f;
                else
                    maxWidth_3 = chart.Width * 0.2f;
                // This uses the same height rule as the bar drawing; sum2 is nonzero here because
                // this entry's value is nonzero.
                double size2 = Math.Abs((double)valuesSecondPlot[j]) / sum2 * 2 * radius2;
                xx = centerX2;
                yy = currHeight2;
                currHeight2 += size2;
                double percent = sumCategory == 0.0 ? 0 : ((double)valuesSecondPlot[j]) / sumCategory;
                dLabelsSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, index, percent, maxWidth_3, h_chart, (double)valuesFirstPlot[0]);
                // xx starts at the bar's left edge and yy at the segment top. Center centres the
                // label in the segment, InsideEnd centres it horizontally at the segment top, and
                // every other position puts it one pixel right of the bar, vertically centred.
                // Example: segment top 100, height 40 and label height 20 give yy 110.
                switch (dLabels.LabelPosition)
                {
                    case LabelPositionTypeChart.Center:
                        dLabels.AdjustPoint = new PointF((float)(xx - radius2 * AdjustOff), (float)(yy + ((size2 - dLabelsSize.Height) / 2)));
                        xx += (radius2 - dLabelsSize.Width) / 2;
                        yy += ((size2 - dLabelsSize.Height) / 2);
                        break;
                    case LabelPositionTypeChart.InsideEnd:
                        dLabels.AdjustPoint = new PointF((float)(xx - radius2 * AdjustOff), (float)(yy + ((size2 - dLabelsSize.Height) / 2)));
                        xx += (radius2 - dLabelsSize.Width) / 2;
                        break;
                    default:
                        dLabels.AdjustPoint = new PointF((float)(xx + radius2 * (1f + AdjustOff)), (float)(yy + ((size2 - dLabelsSize.Height) / 2)));
                        xx = xx + radius2 + 1;
                        yy += ((size2 - dLabelsSize.Height) / 2);
                        break;
                }
                if (dLabels.LabelPosition == LabelPositionTypeChart.Custom)
                {
                    dLabels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToCeilingInt(xx), UtilDrawing.ToCeilingInt(yy), UtilDrawing.ToCeilingInt(dLabelsSize.Width), UtilDrawing.ToCeilingInt(dLabelsSize.Height));
                    dLabels.ChartFrameInternal.SetActualRect();
                    xx = dLabels.ChartFrameInternal.ActualRect.X;
                    yy = dLabels.ChartFrameInternal.ActualRect.Y;
                }
                RectangleF rectValueDL = new RectangleF((float)xx, (float)yy, dLabelsSize.Width, dLabelsSize.Height);
                // Bar labels use the same record layout as pie labels, with the real point index.
                paramOfDataLabels.Add(new object[] { seriesIndex, index, percent, rectValueDL, valuesFirstPlot[0] });
            }
        }

        /// <summary>
        /// Draws each series in list as a ring, innermost first, taking the first-slice angle and
        /// hole size from the first series only. The space between hole and outer radius is shared
        /// equally: width 200 gives radius 100, a 50% hole gives radius_0 50, and two series get sw
        /// 25, i.e. rings 50-75 and 75-100. After painting, it computes label rectangles, spreads
        /// crowded outside-end labels of the outermost ring, and emits label records and
        /// leader-line paths.
        /// </summary>
        private static void DrawDoughnut
            (
            AbstractGraphics g,
            ChartRender2007 chart,
            Rectangle rect,
            IList list,
            System.Collections.ArrayList paramOfDataLabels,
            System.Collections.ArrayList paramOfLeaderlines
            )
        {
            SeriesRender2007 series0 = (SeriesRender2007)list[0];
            int angleOfFirstSlice = series0.AngleOfFirstSlice;
            int holeSize = series0.DoughnutHoleSize;
            double radius = rect.Width / 2f;
            double radius_0 = radius * holeSize / 100f;

            double sw = (radius - radius_0) / list.Count;

            double centerX = rect.X + rect.Width / 2f;
            double centerY = rect.Y + rect.Height / 2f;

            // rectSec begins as the hole's bounding square and grows by sw on each side after
            // every ring, so it stays the inner boundary of the ring being drawn.
            RectangleF rectSec = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            rectSec.X += (float)(radius - radius_0);
            rectSec.Y += (float)(radius - radius_0);
            rectSec.Width -= 2 * (float)(radius - radius_0);
            rectSec.Height -= 2 * (float)(radius - radius_0);
            double curRadius = radius_0;

            System.Collections.ArrayList pointsr = new System.Collections.ArrayList();
            System.Collections.ArrayList leftLinePoints = new System.Collections.ArrayList();

            System.Drawing.Drawing2D.GraphicsState gsave = g.Save();
            g.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2007 aSeries = (SeriesRender2007)list[i];
                int seriesIndex = aSeries.Index;

                double sum = 0;
                ChartPointCollectionRender2007 points = aSeries.PointsInternal;
                int cpCount = (int)points.Count;
                for(int k=0;k<points.Count;k++)
                {
                    sum +=Math.Abs(points[k].YValue);
                }

                // GDI+ angles run clockwise from 3 o'clock, so subtracting 90 starts the first
                // slice at 12 o'clock, rotated clockwise by AngleOfFirstSlice.
                double currAngle = angleOfFirstSlice - 90;
                double sweepAngle = 0;
                for (int j = 0; j < points.Count; j++)
                {

                    ChartPointRender2007 aPoint = points.getInternalChartPoint(j);
                    sweepAngle = GetSweepAngle(points[j].YValue, sum);
					if(sweepAngle == 0)sweepAngle = 0.001;
                    // Only the outermost ring honours point explosion: its centre is moved along
                    // the slice's mid-angle by radius*Explosion/100. 360 minus the clockwise angle
                    // gives the counterclockwise angle used with cos and sin, and y is subtracted
                    // for screen coordinates. rectSec is rebuilt around the shifted centre for
                    // each point.
                    if (i == list.Count - 1)
                    {
                        double angleMid = (360 - currAngle - sweepAngle / 2) * Math.PI / 180;
                        double poMid = radius * aPoint.Explosion / 100;
                        double dispXMid = poMid * Math.Cos(angleMid);
                        double dispYMid = poMid * Math.Sin(angleMid);
                        centerX = rect.X + rect.Width / 2f + dispXMid;
                        centerY = rect.Y + rect.Height / 2f - dispYMid;
                        rectSec.X = (float)(centerX - curRadius);
                        rectSec.Y = (float)(centerY - curRadius);
                        rectSec.Width = (float)(2 * curRadius);
                        rectSec.Height = (float)(2 * curRadius);
                    }

                    // The slice path runs along the inner arc clockwise, out along a radial line
                    // at the end angle, back along the outer arc with a negative sweep, and in
                    // along a radial line at the start angle, and is then closed. The inner arc is
                    // omitted when its rectangle has no size, as with a 0% hole on the first ring.
                    System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                    RectangleF rectSecChart = UtilDrawing.DeepClone(rectSec);
                    if (rectSecChart.Width > 0 && rectSecChart.Height > 0)
                        gp.AddArc(rectSecChart, (float)currAngle, (float)sweepAngle);
                    double angle = (360 - currAngle - sweepAngle) * Math.PI / 180;
                    double dispX = curRadius * Math.Cos(angle);
                    double dispY = curRadius * Math.Sin(angle);
                    dispX = centerX + dispX;
                    dispY = centerY - dispY;
                    System.Drawing.PointF beginLine = new PointF((float)dispX, (float)dispY);
                    dispX = (curRadius + sw) * Math.Cos(angle);
                    dispY = (curRadius + sw) * Math.Sin(angle);
                    dispX = centerX + dispX;
                    dispY = centerY - dispY;
                    System.Drawing.PointF endLine = new PointF((float)dispX, (float)dispY);
                    gp.AddLine(beginLine, endLine);
                    RectangleF rectSecChart1 = UtilDrawing.DeepClone(rectSec);
                    rectSecChart1.X -= (float)sw;
                    rectSecChart1.Y -= (float)sw;
                    rectSecChart1.Width += 2 * (float)sw;
                    rectSecChart1.Height += 2 * (float)sw;
                    gp.AddArc(rectSecChart1, (float)(currAngle + sweepAngle), -(float)sweepAngle);
                    angle = (360 - currAngle) * Math.PI / 180;
                    dispX = curRadius * Math.Cos(angle);
                    dispY = curRadius * Math.Sin(angle);
                    dispX = centerX + dispX;
                    dispY = centerY - dispY;
                    System.Drawing.PointF beginLine1 = new PointF((float)dispX, (float)dispY);
                    dispX = (curRadius + sw) * Math.Cos(angle);
                    dispY = (curRadius + sw) * Math.Sin(angle);
                    dispX = centerX + dispX;
                    dispY = centerY - dispY;
                    System.Drawing.PointF endLine1 = new PointF((float)dispX, (float)dispY);
                    gp.AddLine(endLine1, beginLine1);
                    gp.CloseFigure();
                    // Zero-valued points get no fill, but their path is still kept so borders and
                    // label calculation see every point in order.
                    if (points[j].YValue != 0)
                        aPoint.AreaInternal.Paint(gp);
                    // pointsr and leftLinePoints stay index-aligned, with one entry per point
                    // across all rings in drawing order.
                    pointsr.Add(aPoint);
                    leftLinePoints.Add(gp);
                    // PositionRect stores the ring centre in its location and the outer radius in
                    // its size; InnerR is the inner radius.
                    aPoint.PositionRect = (new RectangleF(rectSecChart1.X + rectSecChart1.Width / 2, rectSecChart1.Y + rectSecChart1.Height / 2, rectSecChart1.Width / 2, rectSecChart1.Height / 2));
                    aPoint.InnerR = rectSecChart.Width / 2;
                    aPoint.StartAngle = (float)currAngle;
                    aPoint.EndAngle = (float)(currAngle + sweepAngle);
                    currAngle += sweepAngle;
                }
                // Moves outward to the next ring.
                curRadius += sw;
                rectSec.X -= (float)sw;
                rectSec.Y -= (float)sw;
                rectSec.Width += 2 * (float)sw;
                rectSec.Height += 2 * (float)sw;
            }

            // Borders are painted after every ring's fill so neighbouring fills cannot cover them.
            for (int i = 0; i < pointsr.Count; i++)
            {
                ChartPointRender2007 aPoint = (ChartPointRender2007)pointsr[i];
                System.Drawing.Drawing2D.GraphicsPath gp = (System.Drawing.Drawing2D.GraphicsPath)leftLinePoints[i];
                aPoint.BorderInternal.Paint(gp);
            }
            g.Restore(gsave);

            // Adjust layout of labels

            // Calculate the label rectangle
            CalculateDoughnutDataLabel(g, chart, rect, list, leftLinePoints);
            // The paths are disposed only after CalculateDoughnutDataLabel, which receives them.
            foreach (System.Drawing.Drawing2D.GraphicsPath path in leftLinePoints)
                path.Dispose();
            // Overlap handling applies only to the outermost ring, and only when it has more than
            // two OutsideEnd labels; counting stops at three.
            SeriesRender2007 nSeriesV = (SeriesRender2007)list[list.Count - 1];
            int countNSeries = 0;
            for (int p = 0; p < nSeriesV.PointsInternal.Count; p++)
            {

                ChartPointRender2007 aPointDl = nSeriesV.PointsInternal.getInternalChartPoint(p);
                if (aPointDl.DataLabels.LabelPosition == LabelPositionTypeChart.OutsideEnd)
                {
                    countNSeries = countNSeries + 1;
                    if (countNSeries > 2)
                        break;
                }

            }
            if (countNSeries > 2)
            {

                // GetCrossCollections returns groups of point indices whose OutsideEnd labels
                // cross. Within each group, a label is dropped when its Radian differs from the
                // next one's by more than 2 degrees, unless either label is IsNeverOverlap; k--
                // rechecks the same slot against its new neighbour. Groups left with fewer than
                // two indices are removed, and iterating j backward keeps removal from skipping
                // groups.
                ArrayList lastDataLabelsList = GetCrossCollections(nSeriesV, rect, LabelPositionTypeChart.OutsideEnd);


                for (int j = lastDataLabelsList.Count - 1; j >= 0; j--)
                {
                    IntArrayList l = (IntArrayList)lastDataLabelsList[j];
                    for (int k = 0; k < l.Count - 1; k++)
                    {
                        DataLabelsRender2007 currentDataLabel = nSeriesV.PointsInternal.getInternalChartPoint(l[k]).DataLabelsInternal;
                        DataLabelsRender2007 nextDataLabel = nSeriesV.PointsInternal.getInternalChartPoint(l[k + 1]).DataLabelsInternal;
                        if (currentDataLabel.IsNeverOverlap || nextDataLabel.IsNeverOverlap)
                        {
                            continue;
                        }

                        double currentValue = Aspose.Cells.Internal.Rendering.MathUtil.RadiansToDegrees(currentDataLabel.Radian);
                        double nextValue = Aspose.Cells.Internal.Rendering.MathUtil.RadiansToDegrees(nextDataLabel.Radian);
                        if (Math.Abs(currentValue - nextValue) > 2)
                            l.RemoveAt(k--);
                    }
                    if (l.Count < 2)
                    {
                        lastDataLabelsList.RemoveAt(j);
                        continue;
                    }
                }

                // Runs up to ten adjustment passes. Each pass moves labels through
                // AdjustLeaderLine, which lists the adjusted indices in adjustResult, and then
                // regroups all crossing labels. The loop ends early when no groups remain or when
                // the number of adjusted labels equals the number of labels still grouped.
                for (int ix = 0; ix < 10; ix++)
                {
                    if (lastDataLabelsList.Count <= 0)
                    {
                        break;
                    }

                    // This snapshots the pass's groups before lastDataLabelsList is replaced;
                    // leader lines are added for every label in the snapshot that was not
                    // reported adjusted.
                    List<IntArrayList> listDataLabels = new List<IntArrayList>();
                    for (int i = 0; i < lastDataLabelsList.Count; i++)
                    {
                        IntArrayList newDataLabels = new IntArrayList();
                        IntArrayList temlp = (IntArrayList)lastDataLabelsList[i];
                        for (int j = 0; j < temlp.Count; j++)
                        {
                            newDataLabels.Add(temlp[j]);
                        }
                        listDataLabels.Add(newDataLabels);
                    }

                    IntArrayList adjustResult = new IntArrayList();


                    AdjustLeaderLine(nSeriesV, lastDataLabelsList, rect, rect, adjustResult);

                    lastDataLabelsList = GetCrossCollections(nSeriesV, rect);



                    for (int i = 0; i < listDataLabels.Count; i++)
                    {
                        SeriesRender2007 nSeries = nSeriesV;
                        IntArrayList tmpcol = (IntArrayList)listDataLabels[i];
                        for (int j = 0; j < tmpcol.Count; j++)
                        {
                            bool isBreak = false;
                            for (int k = 0; k < adjustResult.Count; k++)
                            {

                                if (tmpcol[j] == adjustResult[k])
                                {
                                    isBreak = true;
                                    break;
                                }
                            }

                            // Labels from this pass's snapshot that were not reported as adjusted
                            // get a leader line, built against the outer radius.
                            if (!isBreak)
                                AddLeaderLineForDoughnutWithOutSideEnd(nSeries, tmpcol[j], radius);
                        }
                    }
                    int adjustCount = 0;
                    foreach (IntArrayList col in lastDataLabelsList)
                    {
                        adjustCount += col.Count;
                    }
                    if (adjustResult.Count == adjustCount)
                        break;
                }

            }

            // Draw the label lines
            float h_chart = chart.Height;
            int foundIndex = -1;
            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2007 aSeries = (SeriesRender2007)list[i];
                int seriesIndex = aSeries.Index;
                // Get the points in the series
                ChartPointCollectionRender2007 points = aSeries.PointsInternal;

                // Label angles use the counterclockwise math convention. 90 minus
                // AngleOfFirstSlice is the same 12 o'clock start as the drawing, and each slice's
                // sweep is subtracted.
                double currAngle = (double)90 - (double)angleOfFirstSlice;

                // Calculate sum value of all the data points.
                double sum = 0;
                for (int k = 0; k < (int)points.Count; k++)
                {
                    sum += Math.Abs(points[k].YValue);
                }

                // curRadius is the radius at the middle of ring i: radius_0 50 and sw 25 give 87.5
                // for ring 1.
                curRadius = radius_0 + i * sw + sw / 2;

                int j = 0;
                for (; j < (int)points.Count; j++)
                {
                    ChartPointRender2007 aPoint = points.getInternalChartPoint(j);
                    // Check visibility of DataLabels object
                    DataLabelsRender2007 dLabels = aPoint.DataLabelsInternal;
                    // Points with no value to plot, or with hidden labels, get neither a label
                    // record nor a leader line.
                    if (IsNAOrNotPlottedChartPoint(aPoint))
                        continue;
                    if (!dLabels.IsVisible)
                        continue;

                    // Label value
                    double percent = sum == 0.0 ? 0 : aPoint.YValue / sum;

                    // Calculate sweep angle for this slice
                    double sweepAngle = GetSweepAngle(aPoint.YValue, sum);

                    // Calculate the label angle.

                    double angle = ((currAngle - sweepAngle / 2) * Math.PI / 180) % (2 * Math.PI);
                    double explosion = aPoint.Explosion / 100;
                    double disX = (1 + explosion) * radius * Math.Cos(angle);
                    double disY = (1 + explosion) * radius * Math.Sin(angle);
                    // TempRect is read as the label rectangle. The local copy goes through the
                    // chart's layout-area adjustment by reference before being recorded, leaving
                    // TempRect itself unchanged.
                    RectangleF recttmpy = dLabels.TempRect;
                    PointF firstdirss = dLabels.LeaderLineStart;
                    chart.FixLayoutArea(ref recttmpy);

                    // Doughnut records carry the point's index within its series and 0 in the last
                    // slot.
                    paramOfDataLabels.Add(new object[] { seriesIndex, j, percent, recttmpy, 0d });
                    if (aSeries.HasLeaderLines)
                    {
                        // A leader line is emitted only when the series shows leader lines and
                        // both the end and middle points are set. It runs from LeaderLineStart
                        // through the middle to the end, and the path is handed over in
                        // paramOfLeaderlines without being disposed here.
                        if (!dLabels.LeaderLineEnd.IsEmpty)
                        {
                            float leaderGap = (float)(curRadius * leaderLineLengthRate);
                            if (!dLabels.LeaderLineMiddle.IsEmpty)
                            {

                                System.Drawing.Drawing2D.GraphicsPath gp1 = new System.Drawing.Drawing2D.GraphicsPath();
                                gp1.AddLine(firstdirss, dLabels.LeaderLineMiddle);
                                gp1.AddLine(dLabels.LeaderLineMiddle, dLabels.LeaderLineEnd);
                                paramOfLeaderlines.Add(new object[] { gp1, aSeries.LeaderLinesInternal, null, null, null });


                            }

                        }

                    }
                    // Moves currAngle to the start of the next slice.
                    currAngle -= sweepAngle;
                }
            }
        }
        #endregion
    }
}
