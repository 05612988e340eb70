/*
 * Renders the pie family of chart types and the sunburst chart onto an AbstractGraphics surface.
 * RenderPies sends a series to the draw routine that matches its chart type, and it does so only
 * for the first series of its type in the axis group. For doughnut types it passes every such
 * series, so one call covers them all. RenderSunburst does three passes: it builds a category
 * hierarchy from the points' category labels, paints filled ring sectors and their borders, and
 * then draws rotated text labels. The text pass reuses the angles the paint pass used. The private
 * helpers recurse over SunburstChartPoints trees to add separator lines, collect leaf points and
 * place labels for each level.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections.Generic;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct PieHelperChart2007
    {
        /// <summary>
        /// Dispatches one series to the drawing routine for its chart type; only the first series
        /// of a type in its axis group triggers drawing.
        /// </summary>
        internal static void RenderPies(AbstractGraphics g, Rectangle rect, SeriesRender2007 aSeries, ArrayList paramOfDataLabels, ArrayList paramOfLeaderlines)
        {
            ChartRender2007 chart = aSeries.Chart;
            // All series that share this series' axis group and chart type, in display order. Only
            // the doughnut routines use it, because they draw every ring in one call.
            IList AllSeriesPies = chart.NSeriesInternal.GetSpecifiedSeriesListByOrder(aSeries.AxisGroup, aSeries.Type);
            // Zero means this series comes first among its siblings. Later siblings return without
            // drawing, which stops a shared doughnut from being drawn once per series.
            int aSeriesDisplayOrder = chart.NSeriesInternal.GetSpecifiedSeriesDisplayOrder(aSeries, aSeries.AxisGroup, aSeries.Type);

            // Runs for every series, before the display-order check, so each series gets it even
            // when a sibling does the drawing.
            SetRevisePercentage(aSeries.PointsInternal);
            if (aSeriesDisplayOrder == 0)
            {
                switch (aSeries.Type)
                {
                    case ChartTypeChart.Pie:
                        // The rectangle is passed by reference, so DrawPie receives whatever
                        // AdjustPieRectByDataLabel leaves in it. Only the plain and exploded pie
                        // cases make this adjustment before drawing.
                        AdjustPieRectByDataLabel(g, chart, ref rect, aSeries);
                        DrawPie(g, chart, rect, aSeries, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    case ChartTypeChart.PieExploded:
                        AdjustPieRectByDataLabel(g, chart, ref rect, aSeries);
                        DrawPieExploded(g, chart, rect, aSeries, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    case ChartTypeChart.PiePie:
                        DrawPieOfPie(g, chart, rect, aSeries, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    case ChartTypeChart.PieBar:
                        DrawBarOfPie(g, chart, rect, aSeries, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    case ChartTypeChart.Doughnut:
                        // Gets the whole list of sibling series rather than aSeries, because each
                        // series is one ring of the doughnut.
                        DrawDoughnut(g, chart, rect, AllSeriesPies, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    case ChartTypeChart.DoughnutExploded:
                        DrawDoughnutExploded(g, chart, rect, AllSeriesPies, paramOfDataLabels, paramOfLeaderlines);
                        break;
                    // The 3D pie types fall through with no drawing in this method.
                    case ChartTypeChart.Pie3D:
                        break;
                    case ChartTypeChart.Pie3DExploded:
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a sunburst inside the largest square centred in rect. When the category axis has
        /// multi-level labels, points are grouped by their root category and drawn as nested rings.
        /// Otherwise each point is a sector of one ring, sorted by value. Each drawn point's
        /// PositionRect, InnerR, StartAngle and EndAngle are set for use after this method.
        /// </summary>
        internal static void RenderSunburst(AbstractGraphics g, Rectangle rect, SeriesRender2007 aSeries)
        {
            // The chart is a circle, so the shorter side of rect sets its size. For a 200 x 100
            // rect this gives xSpace 100, OuterR 50, centre (X+100, Y+50).
            int xSpace = rect.Width < rect.Height ? rect.Width : rect.Height;
            double OuterR = xSpace / 2.0;
            double xOfCircleCenter = rect.X + rect.Width / 2.0;
            double yOfCircleCenter = rect.Y + rect.Height / 2.0;
            RectangleF rectInner = new RectangleF((float)(xOfCircleCenter - OuterR), (float)(yOfCircleCenter - OuterR), xSpace, xSpace);
            // Default split with one label level: the hole radius is half the outer radius, so the
            // ring is 25 wide when OuterR is 50.
            double InnerR = OuterR / 2.0;
            //R is the width of the sunburst's area, namely the width of the multile categories of one doughnut
            double R = OuterR - InnerR;
            //The width of one doughnut's which only has one level category 
            double SingleCategoryLevelR = InnerR;
            // These three lists run in parallel, one entry per drawn sector. The border pass after
            // the fill pass uses them, so borders are drawn on top of every fill.
            ArrayList pointsOfDonut = new ArrayList();
            ArrayList pathsOfDonut = new ArrayList();
            ArrayList pathsOfMultileCategory = new ArrayList();
            GraphicsState state = g.Save();
            g.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            ChartRender2007 chart = aSeries.Chart;
            AxisRender2007 catAxis = chart.CategoryAxisInternal;
            ArrayList catLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            // Sum of absolute Y values. The flat branch uses it as the whole circle when it
            // converts values to angles, and the hierarchical branch recomputes it from group
            // totals.
            double allValues = 0;
            // GDI+ measures angles clockwise from the positive x axis, so -90 starts the first
            // sector at the top of the circle.
            double startAngle = -90;
            double sweepAngle = 0;
            ArrayList sortedSunburstChartPoints = new ArrayList();
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            for (int i = 0; i < points.Count; i++)
            {
                allValues += Math.Abs(points[i].YValue);
            }
            //Set the data structure
            bool hasMultiLevelLabels = aSeries.Chart.SourceChart.CategoryAxis.HasMultiLevelLabels;
            ArrayList sunburstClassifiedByFirstCategory = new ArrayList();
            string lastCategoryName2 = null;
            //Only get the hierarchy
            int maxCategoryLabelCount = 1;
            if (hasMultiLevelLabels)
            {
                // Assumes catLabels has at least points.Count entries, since it is indexed by the
                // point index.
                for (int j = 0; j < points.Count; j++)
                {
                    ChartPointRender2007 chartPoint = (ChartPointRender2007)points[j];
                    CategoryLabelRender2007 categoryLabel = (CategoryLabelRender2007)catLabels[j];
                    CategoryLabelRender label = categoryLabel.Parent;
                    // Points whose category label has no parent are left out of the hierarchy
                    // entirely.
                    if (label != null)
                    {
                        // The walk goes up from the immediate parent to the root, so the stack
                        // ends with the root on top. Popping it later builds the tree from root to
                        // leaf.
                        Stack stack = new Stack();
                        stack.Push(label);
                        // Starts at 2 to count the point's own label plus its immediate parent;
                        // each further ancestor adds one. A label with a parent and a grandparent
                        // gives 3.
                        int level = 2;
                        while (label.Parent != null)
                        {
                            label = label.Parent;
                            stack.Push(label);
                            level++;
                        }

                        if (level > maxCategoryLabelCount)
                        {
                            maxCategoryLabelCount = level;
                        }
                        // After the loop, label is the root ancestor, and its value names the
                        // top-level group.
                        string categName = label.LabelValue.ToString();

                        SunburstChartPoints renderingPoints = null;
                        // Only the last group created is compared, so points join a group only
                        // while they stay consecutive. The same root name appearing again after
                        // another root starts a second group.
                        if (categName == lastCategoryName2)
                        {
                            renderingPoints = (SunburstChartPoints)sunburstClassifiedByFirstCategory[sunburstClassifiedByFirstCategory.Count - 1];
                        }
                        else
                        {
                            renderingPoints = new SunburstChartPoints();
                            renderingPoints.CategoryName = categName;
                            sunburstClassifiedByFirstCategory.Add(renderingPoints);
                            lastCategoryName2 = categName;
                        }
                        SunburstChartPoint renderingPoint = new SunburstChartPoint(chartPoint, label);
                        renderingPoints.SunburstPoints.Add(renderingPoint);

                        CategoryLabelRender parentLabel = null;
                        // The first pop is the root itself, so each group node gets a child for
                        // its own root label. Each later pop goes one level deeper, and
                        // renderingPoints follows the newly returned child.
                        while (stack.Count > 0)
                        {
                            parentLabel = (CategoryLabelRender)stack.Pop();
                            SunburstChartPoints childrenSunburstPoints = renderingPoints.AddOuterSunburstChartPoints(chartPoint, parentLabel, true);
                            renderingPoints = childrenSunburstPoints;
                        }
                        // Attaches the point's own label, with false instead of true, below the
                        // deepest ancestor node.
                        renderingPoints = renderingPoints.AddOuterSunburstChartPoints(chartPoint, categoryLabel, false);
                    }
                }

                // When no point had a parent, the code falls back to the flat layout with the
                // default radii. Otherwise the radius is split into maxCategoryLabelCount + 1
                // equal bands: OuterR 50 with 3 levels gives a hole of 12.5 and rings 12.5 wide,
                // covering R = 37.5.
                if (sunburstClassifiedByFirstCategory.Count == 0)
                {
                    hasMultiLevelLabels = false;
                }
                else
                {
                    //The width of one doughnut is decided by the number of levels of categories.
                    InnerR = OuterR / (maxCategoryLabelCount + 1);
                    R = OuterR - InnerR;
                    SingleCategoryLevelR = InnerR;
                }
            }

            // Shrinks the centred square by the ring width on every side, so rectInner bounds the
            // hole circle of radius InnerR that every inner arc uses.
            rectInner.X += (float)(OuterR - InnerR);
            rectInner.Y += (float)(OuterR - InnerR);
            rectInner.Width -= 2f * (float)(OuterR - InnerR);
            rectInner.Height -= 2f * (float)(OuterR - InnerR);

            //It is need to sort
            if (hasMultiLevelLabels)
            {
                // Sorts a copy, so sunburstClassifiedByFirstCategory keeps the original order. The
                // palette lookup further down depends on that order.
                sortedSunburstChartPoints = new ArrayList(sunburstClassifiedByFirstCategory);
                SunburstPointsComparer comparer = new SunburstPointsComparer();
                sortedSunburstChartPoints.Sort(comparer);

                // From here the full circle is the sum of group totals, so the angles for groups,
                // sub-nodes and leaf labels all share one scale.
                allValues = 0;
                foreach (SunburstChartPoints renderingPoints in sortedSunburstChartPoints)
                {
                    allValues += renderingPoints.TotalYValue;
                }
                for (int i = 0; i < sortedSunburstChartPoints.Count; i++)
                {
                    SunburstChartPoints renderingPoints = (SunburstChartPoints)sortedSunburstChartPoints[i];
                    // Zero-total groups are skipped without moving startAngle, so they take up no
                    // space.
                    if (renderingPoints.TotalYValue == 0)
                        continue;
                    //startAngle to endAngle
                    ArrayList outerSunburstChartPointsArray = renderingPoints.GetSortedOuterPoints(maxCategoryLabelCount);
                    bool hasMultiLevelLabel = true;

                    for (int j = 0; j < outerSunburstChartPointsArray.Count; j++)
                    {
                        SunburstChartPoints outerSunburstChartPoints = (SunburstChartPoints)outerSunburstChartPointsArray[j];
                        if (outerSunburstChartPoints.IsNull)
                        {
                            hasMultiLevelLabel = false;
                            break;
                        }
                    }


                    // The angle is negated before GDI+ uses it as a sweep. A zero sweep becomes
                    // 0.001 so the arcs still have extent and the path can be closed.
                    sweepAngle = -GetSweepAngle(renderingPoints.TotalYValue, allValues);
                    if (sweepAngle == 0)
                        sweepAngle = 0.001;
                    // doughnutPath is the filled ring sector. doughnutLinePath collects the inner
                    // ring arcs and the radial separators that are stroked later as borders.
                    GraphicsPath doughnutPath = new GraphicsPath();
                    GraphicsPath doughnutLinePath = new GraphicsPath();
                    RectangleF rectInnerInsideRing = UtilDrawing.DeepClone(rectInner);
                    doughnutPath.AddArc(rectInnerInsideRing, (float)startAngle, (float)sweepAngle);

                    // Converts the GDI+ end angle a = startAngle + sweepAngle into a point.
                    // cos(360-a) = cos a and sin(360-a) = -sin a, so x = cx + r cos a and y = cy +
                    // r sin a. Example: start -90 and sweep -90 give a = -180, the leftmost point
                    // (cx - r, cy).
                    double theta = (360 - startAngle - sweepAngle) * Math.PI / 180;
                    double x = InnerR * Math.Cos(theta);
                    double y = InnerR * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF pInner = new PointF((float)x, (float)y);

                    int flagNum = 0;
                    for (int j = maxCategoryLabelCount; j > 0; j--)
                    {
                        ArrayList outmostChartPointsArray = renderingPoints.GetSortedOuterPoints(j);
                        for (int k = 0; k < outmostChartPointsArray.Count; k++)
                        {
                            SunburstChartPoints outmostSunburstChartPoints = (SunburstChartPoints)outmostChartPointsArray[k];
                            if (outmostSunburstChartPoints.CategoryName != "")
                                flagNum++;

                        }
                    }
                    // InnerR + R equals OuterR, so this radial edge runs from the hole to the
                    // outer rim at the sector's end angle.
                    x = (InnerR + R) * Math.Cos(theta);
                    y = (InnerR + R) * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF p = new PointF((float)x, (float)y);
                    doughnutPath.AddLine(pInner, p);

                    RectangleF outerSunburstRectInside = UtilDrawing.DeepClone(rectInner);

                    // Adds one arc for each ring boundary inside the sector, growing by InnerR
                    // each time. With 3 levels the loop runs twice, giving radii 2*InnerR and
                    // 3*InnerR (25 and 37.5 when InnerR is 12.5). Each arc starts its own figure
                    // so no connecting lines appear.
                    int rlevel = maxCategoryLabelCount;

                    while (rlevel-- > 1)//from outter to inner
                    {
                        outerSunburstRectInside.X -= (float)InnerR;
                        outerSunburstRectInside.Y -= (float)InnerR;
                        outerSunburstRectInside.Width += 2f * (float)InnerR;
                        outerSunburstRectInside.Height += 2f * (float)InnerR;
                        doughnutLinePath.StartFigure();
                        doughnutLinePath.AddArc(outerSunburstRectInside, (float)(startAngle + sweepAngle), -(float)sweepAngle);
                    }
                    // Outer edge of the sector: the hole circle grown by R reaches radius OuterR.
                    // When the group lacks the deepest level, the edge is pulled in one band so
                    // that the per-node outer bands drawn below fill the outermost ring.
                    outerSunburstRectInside = UtilDrawing.DeepClone(rectInner);
                    outerSunburstRectInside.X -= (float)R;
                    outerSunburstRectInside.Y -= (float)R;
                    outerSunburstRectInside.Width += 2f * (float)R;
                    outerSunburstRectInside.Height += 2f * (float)R;
                    if (!hasMultiLevelLabel)
                    {
                        outerSunburstRectInside.X += (float)InnerR;
                        outerSunburstRectInside.Y += (float)InnerR;
                        outerSunburstRectInside.Width += -2f * (float)InnerR;
                        outerSunburstRectInside.Height += -2f * (float)InnerR;
                    }
                    // The arc runs backwards from the end angle to the start angle, so closing the
                    // figure joins it back to the start of the inner arc and gives a ring sector.
                    doughnutPath.AddArc(outerSunburstRectInside, (float)(startAngle + sweepAngle), -(float)sweepAngle);
                    doughnutPath.CloseFigure();
                    // The group's first point stands in for the whole sector when filling, storing
                    // geometry and drawing borders.
                    SunburstChartPoint sc = (SunburstChartPoint)renderingPoints.SunburstPoints[0];
                    ChartPointRender2007 chartPointFirst = (ChartPointRender2007)sc.ChartPoint;
                    // Looks up the group's position in the unsorted group list by root name. The
                    // third group in series order takes the fill colour of the series' third
                    // point. If no name matches, the index equals the group count.
                    int paletteIndexFirst = 0;
                    for (paletteIndexFirst = 0; paletteIndexFirst < sunburstClassifiedByFirstCategory.Count; paletteIndexFirst++)
                    {
                        SunburstChartPoints rp = (SunburstChartPoints)sunburstClassifiedByFirstCategory[paletteIndexFirst];
                        if (rp.CategoryName == sc.Label.LabelValue.ToString())
                            break;
                    }
                    // Changes the stored foreground colour of the group's first point before
                    // painting, so its later uses see that colour too.
                    chartPointFirst.Area.ForegroundColor = points[paletteIndexFirst].Area.ForegroundColor;
                    chartPointFirst.AreaInternal.Paint(doughnutPath);

                    // Draws one outer band per deepest-level node, each InnerR wide, from radius
                    // OuterR - InnerR out to OuterR. All bands use the group's first point's area.
                    if (!hasMultiLevelLabel)
                    {
                        double tempLast = startAngle;
                        for (int j = 0; j < outerSunburstChartPointsArray.Count; j++)
                        {
                            SunburstChartPoints outerSunburstChartPoints = (SunburstChartPoints)outerSunburstChartPointsArray[j];
                            GraphicsPath outerDoughnutPath = new GraphicsPath();

                            double outerSweepAngle = -GetSweepAngle(outerSunburstChartPoints.TotalYValue, allValues);
                            // Null nodes still advance tempLast by their own angle, so the nodes
                            // after them stay aligned with their values.
                            if (outerSunburstChartPoints.IsNull)
                            {
                                tempLast += outerSweepAngle;
                                outerDoughnutPath.Dispose();
                                continue;
                            }
                            if (outerSweepAngle == 0)
                                outerSweepAngle = 0.001;
                            RectangleF outerRect1 = UtilDrawing.DeepClone(outerSunburstRectInside);

                            double theta1 = (360 - tempLast - outerSweepAngle) * Math.PI / 180;

                            // Radius of the pulled-in outer edge. The radial line runs from here
                            // out by InnerR, at the end angle of the node.
                            double radius1 = outerRect1.Width / 2f;

                            outerDoughnutPath.AddArc(outerRect1, (float)tempLast, (float)outerSweepAngle);
                            RectangleF outerRectClone = UtilDrawing.DeepClone(outerRect1);

                            x = radius1 * Math.Cos(theta1);
                            y = radius1 * Math.Sin(theta1);
                            x = xOfCircleCenter + x;
                            y = yOfCircleCenter - y;
                            pInner = new PointF((float)x, (float)y);


                            x = (radius1 + InnerR) * Math.Cos(theta1);
                            y = (radius1 + InnerR) * Math.Sin(theta1);
                            x = xOfCircleCenter + x;
                            y = yOfCircleCenter - y;
                            p = new PointF((float)x, (float)y);
                            outerDoughnutPath.AddLine(pInner, p);


                            // Grows the band outward by one level width, which is the same as
                            // InnerR in this branch.
                            outerRectClone.X -= (float)SingleCategoryLevelR;
                            outerRectClone.Y -= (float)SingleCategoryLevelR;
                            outerRectClone.Width += 2f * (float)SingleCategoryLevelR;
                            outerRectClone.Height += 2f * (float)SingleCategoryLevelR;
                            // tempLast moves to the node's end angle first, so the reversed outer
                            // arc runs back from that end angle.
                            tempLast += outerSweepAngle;
                            outerDoughnutPath.AddArc(outerRectClone, (float)tempLast, -(float)outerSweepAngle);

                            outerDoughnutPath.CloseFigure();


                            chartPointFirst.AreaInternal.Paint(outerDoughnutPath);
                            outerDoughnutPath.Dispose();
                        }
                    }

                    // The line path goes into the list before AddMulitLevelLabelsPath adds more
                    // figures to it. The list holds the same object, so the border pass strokes
                    // those later additions too.
                    pointsOfDonut.Add(chartPointFirst);
                    pathsOfDonut.Add(doughnutPath);
                    pathsOfMultileCategory.Add(doughnutLinePath);

                    // PositionRect stores the centre in X and Y and the outer radius in Width and
                    // Height, not a bounding box.
                    chartPointFirst.PositionRect = new RectangleF(outerSunburstRectInside.X + outerSunburstRectInside.Width / 2, outerSunburstRectInside.Y + outerSunburstRectInside.Height / 2, outerSunburstRectInside.Width / 2, outerSunburstRectInside.Height / 2);
                    chartPointFirst.InnerR = rectInnerInsideRing.Width / 2;
                    chartPointFirst.StartAngle = (float)startAngle;
                    chartPointFirst.EndAngle = (float)(startAngle + sweepAngle);

                    #region Sunburst label set
                    //Sunburst label set
                    double tempForLabel = startAngle;
                    // Adds radial separators for the nodes two levels below the group node. They
                    // start at radius 2*SingleCategoryLevelR, and each nested level goes one band
                    // further out.
                    foreach (SunburstChartPoints childrenRenderingPoints in renderingPoints.SortedOuterSunburstPoints)
                    {
                        foreach (SunburstChartPoints outterRenderingPoints in childrenRenderingPoints.SortedOuterSunburstPoints)
                        {
                            AddMulitLevelLabelsPath(doughnutLinePath, outterRenderingPoints, SingleCategoryLevelR, SingleCategoryLevelR + SingleCategoryLevelR, xOfCircleCenter, yOfCircleCenter, ref tempForLabel, allValues);
                        }
                    }
                    #endregion

                    // Groups are laid out one after another, each starting where the previous one
                    // ended.
                    startAngle += sweepAngle;

                }
            }
            else
            {
                startAngle = -90;
                sweepAngle = 0;
                // Insertion sort into ascending YValue order. A point goes before the first entry
                // that is strictly greater, so equal values keep their series order: Y 5, 2, 5, 1
                // becomes 1, 2, 5(first), 5(second).
                for (int i = 0; i < points.Count; i++)
                {
                    ChartPointRender2007 renderingPoint = points.getInternalChartPoint(i);
                    if (i == 0)
                    {
                        sortedSunburstChartPoints.Add(renderingPoint);
                    }
                    else
                    {
                        bool isInserted = false;
                        for (int j = 0; j < sortedSunburstChartPoints.Count; j++)
                        {
                            ChartPointRender2007 tempChartPoint = (ChartPointRender2007)sortedSunburstChartPoints[j];
                            if (tempChartPoint.YValue > renderingPoint.YValue)
                            {
                                sortedSunburstChartPoints.Insert(j, renderingPoint);
                                isInserted = true;
                                break;
                            }
                        }
                        if (!isInserted)
                        {
                            sortedSunburstChartPoints.Add(renderingPoint);
                        }
                    }
                }
                for (int i = 0; i < sortedSunburstChartPoints.Count; i++)
                {
                    ChartPointRender2007 renderingPoint = (ChartPointRender2007)sortedSunburstChartPoints[i];
                    // Zero-valued points get no sector and do not move startAngle.
                    if (renderingPoint.YValue == 0)
                        continue;

                    sweepAngle = -GetSweepAngle(renderingPoint.YValue, allValues);
                    if (sweepAngle == 0)
                        sweepAngle = 0.001;
                    GraphicsPath doughnutPath = new GraphicsPath();
                    RectangleF rectInnerInsideRing = UtilDrawing.DeepClone(rectInner);
                    doughnutPath.AddArc(rectInnerInsideRing, (float)startAngle, (float)sweepAngle);

                    double theta = (360 - startAngle - sweepAngle) * Math.PI / 180;
                    double x = InnerR * Math.Cos(theta);
                    double y = InnerR * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF pInner = new PointF((float)x, (float)y);

                    x = (InnerR + R) * Math.Cos(theta);
                    y = (InnerR + R) * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF p = new PointF((float)x, (float)y);
                    doughnutPath.AddLine(pInner, p);

                    // In this branch InnerR is still OuterR / 2, so growing the hole by InnerR
                    // reaches OuterR.
                    RectangleF outerSunburstRectInside = UtilDrawing.DeepClone(rectInner);
                    outerSunburstRectInside.X -= (float)InnerR;
                    outerSunburstRectInside.Y -= (float)InnerR;
                    outerSunburstRectInside.Width += 2f * (float)InnerR;
                    outerSunburstRectInside.Height += 2f * (float)InnerR;
                    doughnutPath.AddArc(outerSunburstRectInside, (float)(startAngle + sweepAngle), -(float)sweepAngle);

                    // Unlike the hierarchical branch, this closes the sector with an explicit
                    // radial line at the start angle, from the outer rim back to the hole.
                    theta = (360 - startAngle) * Math.PI / 180;
                    x = InnerR * Math.Cos(theta);
                    y = InnerR * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF rPInner = new PointF((float)x, (float)y);

                    x = (InnerR + R) * Math.Cos(theta);
                    y = (InnerR + R) * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    PointF rP = new PointF((float)x, (float)y);
                    doughnutPath.AddLine(rP, rPInner);
                    doughnutPath.CloseFigure();

                    renderingPoint.AreaInternal.Paint(doughnutPath);
                    pointsOfDonut.Add(renderingPoint);
                    pathsOfDonut.Add(doughnutPath);
                    renderingPoint.PositionRect = new RectangleF(outerSunburstRectInside.X + outerSunburstRectInside.Width / 2, outerSunburstRectInside.Y + outerSunburstRectInside.Height / 2, outerSunburstRectInside.Width / 2, outerSunburstRectInside.Height / 2);
                    renderingPoint.InnerR = rectInnerInsideRing.Width / 2;
                    renderingPoint.StartAngle = (float)startAngle;
                    renderingPoint.EndAngle = (float)(startAngle + sweepAngle);

                    startAngle += sweepAngle;
                }

            }

            // Borders are stroked only after all fills, and each path is disposed once used.
            // pathsOfMultileCategory is read only when hasMultiLevelLabels is true, because the
            // flat branch never fills it.
            for (int i = 0; i < pointsOfDonut.Count; i++)
            {
                ChartPointRender2007 renderingPoint = (ChartPointRender2007)pointsOfDonut[i];
                GraphicsPath pathRenderingPoints = (GraphicsPath)pathsOfDonut[i];
                renderingPoint.BorderInternal.Paint(pathRenderingPoints);
                pathRenderingPoints.Dispose();
                if (hasMultiLevelLabels)
                {
                    renderingPoint.BorderInternal.Paint((GraphicsPath)pathsOfMultileCategory[i]);
                    ((GraphicsPath)pathsOfMultileCategory[i]).Dispose();
                }
            }

            // Restores the anti-aliasing state saved at the start. Labels are drawn with whatever
            // state the caller had.
            g.Restore(state);

            //Start drawing the labels of sunburst chart
            string name2 = aSeries.Name;
            // The width of one band, used as the width of the text box for outermost labels.
            float ringWidth = (float)InnerR;

            if (hasMultiLevelLabels)
            {
                // Restarts from the top so the label angles repeat the sequence the fill pass
                // used.
                startAngle = -90;
                sweepAngle = 0;

                for (int i = 0; i < sortedSunburstChartPoints.Count; i++)
                {
                    SunburstChartPoints renderingPoints = (SunburstChartPoints)sortedSunburstChartPoints[i];

                    //start drawing category label
                    foreach (SunburstChartPoints childrenRenderingPoints in renderingPoints.SortedOuterSunburstPoints)
                    {
                        // Category labels for the inner levels. Each top-level child starts at the
                        // group's startAngle, and the recursion divides the angle among its
                        // children.
                        double tempForLabel = startAngle;
                        RenderSunburstLabelsWithMultiLevel(g, childrenRenderingPoints, aSeries, 1, ref tempForLabel, InnerR, xOfCircleCenter, yOfCircleCenter, allValues);
                    }

                    //start drawing series values and names
                    ArrayList outerSunburstChartPointsArray = new ArrayList();
                    // Collects the leaf points in sorted depth-first order. Their value labels
                    // advance startAngle one leaf at a time, and this is what moves the group on
                    // to the next one.
                    GetOutmostChartPoints(outerSunburstChartPointsArray, renderingPoints.SortedOuterSunburstPoints);

                    // The following codes drawing the labels of sunburst
                    foreach (SunburstChartPoint outermostSunburstPoint in outerSunburstChartPointsArray)
                    {
                        ChartPointRender2007 chartPoint = ((ChartPointRender2007)outermostSunburstPoint.ChartPoint);
                        DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;
                        // Zero-valued leaves are skipped; their sweep would be zero, so the angle
                        // sequence is unchanged.
                        if (chartPoint.YValue == 0)
                            continue;
                        // With a linked source, the category is formatted with the category
                        // label's own source format and the value with the point's Y format.
                        // Otherwise the data labels' format is used, or an empty format when
                        // percentages are shown.
                        bool flag1 = dataLabels.LinkedSource;
                        string format1 = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
                        string categoryName = flag1 ? (chartPoint.Index < catLabels.Count ? ((CategoryLabelRender2007)catLabels[chartPoint.Index]).SourceFormat : "") : format1;
                        bool isCulture = chartPoint.Index < catLabels.Count ? ((CategoryLabelRender2007)catLabels[chartPoint.Index]).IsCulture : false;
                        string strCategory = flag1 ? DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, catAxis.Scales[chartPoint.Index], categoryName, isCulture, chart.IsDate1904) : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, catAxis.Scales[chartPoint.Index], categoryName, dataLabels.IsCulture, chart.IsDate1904);
                        bool flag2 = dataLabels.LinkedSource;
                        string format2 = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
                        string str4 = flag2 ? DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)chartPoint.YValue, chartPoint.YFormat, chartPoint.YValueIsCulture, chart.IsDate1904) : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)chartPoint.YValue, format2, dataLabels.IsCulture, chart.IsDate1904);
                        string str6 = dataLabels.SeparatorValue;
                        string str7 = "";
                        // DisplayText is cleared unless the source labels are default rich text,
                        // and then it is set to the text built here.
                        if (dataLabels.SourceDataLabels == null || !dataLabels.SourceDataLabels.IsDefaultRich)
                            dataLabels.DisplayText = null;
                        // With no fixed text, the label joins series name, category and value, in
                        // that order, with the separator. With a separator of ", " this gives "S,
                        // A, 5".
                        if (dataLabels.Text == null)
                        {
                            if (dataLabels.IsSeriesNameShown)
                            {
                                str7 += name2;
                            }
                            if (dataLabels.IsCategoryNameShown)
                            {
                                if (str7 != "")
                                    str7 += str6;
                                str7 = str7 + strCategory;
                            }
                            if (dataLabels.IsValueShown)
                            {
                                if (str7 != "")
                                    str7 += str6;
                                str7 = str7 + str4;
                            }
                        }
                        else
                            str7 = dataLabels.Text;
                        dataLabels.DisplayText = str7;
                        Font font3 = dataLabels.ChartFrameInternal.Font;
                        TextAlignmentTypeChart textAlignmentH2 = TextAlignmentTypeChart.Left;
                        TextAlignmentTypeChart textAlignmentV2 = TextAlignmentTypeChart.Top;

                        sweepAngle = -GetSweepAngle(chartPoint.YValue, allValues);

                        // Chord length by the law of cosines for two radii of InnerR separated by
                        // the sweep. With InnerR 12.5 and a sweep of -60 degrees, cos is 0.5 and
                        // the height is 12.5.
                        double height = Math.Sqrt((InnerR * InnerR) + (InnerR * InnerR) - 2 * InnerR * InnerR * Math.Cos(sweepAngle * Math.PI / 180));
                        SizeF textBoxSize = new SizeF(ringWidth, (float)height);
                        Size geometryBoxSize = TextHelperChart2007.GetTextBorderSize(g, str7, 0, font3, textBoxSize, textAlignmentH2, textAlignmentV2, 0, chart.IsCallByPdf);

                        double theta = (360 - startAngle - sweepAngle / 2) * Math.PI / 180;
                        // Places the label at the middle of the outermost band: with InnerR 12.5,
                        // R 37.5 and 3 levels, r = 50 - 6.25 = 43.75, inside the band from 37.5 to
                        // 50. The angle is the middle of the sweep.
                        double x = (InnerR + R - R / maxCategoryLabelCount / 2) * Math.Cos(theta);
                        double y = (InnerR + R - R / maxCategoryLabelCount / 2) * Math.Sin(theta);
                        x = xOfCircleCenter + x;
                        y = yOfCircleCenter - y;
                        RectangleF labelBounds = new RectangleF((float)x - geometryBoxSize.Width / 2, (float)y - geometryBoxSize.Height / 2, geometryBoxSize.Width, geometryBoxSize.Height);
                        StringFormat format3 = new StringFormat(StringFormat.GenericTypographic);
                        format3.Trimming |= StringTrimming.EllipsisCharacter;
                        GraphicsState previousState = g.Save();
                        Matrix m1 = new Matrix();
                        PointF pCenter = new PointF((float)x, (float)y);
                        // Rotates the text to follow the radius through mid-sweep, reduced into a
                        // small range with C#'s sign-keeping remainder. 120 becomes 30 - 90 = -60,
                        // and -135 becomes -45.
                        float transAngle = (float)(startAngle + sweepAngle / 2);
                        if (transAngle < 180 && transAngle > 90)
                        {
                            transAngle = transAngle % 90 - 90;
                        }
                        else
                        {
                            transAngle = transAngle % 90;
                        }
                        m1.RotateAt(transAngle, pCenter);

                        // The rotation is about the label's centre. It is undone by the Restore
                        // after drawing, so it does not build up across labels.
                        g.MultiplyTransform(m1);
                        SolidBrush sb = new SolidBrush(dataLabels.ChartFrameInternal.FontColor);
                        g.DrawString(str7, font3, sb, labelBounds, format3);
                        g.Restore(previousState);
                        sb.Dispose();
                        format3.Dispose();
                        m1.Dispose();
                        startAngle += sweepAngle;
                    }
                }
            }
            else
            {
                // Same label text rules as the hierarchical pass. Here each sorted point is
                // labelled at the middle of the single ring, in the same order the fill pass used.
                startAngle = -90;
                sweepAngle = 0;
                for (int i = 0; i < sortedSunburstChartPoints.Count; i++)
                {
                    ChartPointRender2007 renderingPoint = (ChartPointRender2007)sortedSunburstChartPoints[i];
                    //start drawing series values and names

                    DataLabelsRender2007 dataLabels = renderingPoint.DataLabelsInternal;
                    // Points this check flags are skipped before the angle advances, so their
                    // labels are not drawn.
                    if (IsNAOrNotPlottedChartPoint(renderingPoint))
                        continue;

                    bool flag1 = dataLabels.LinkedSource;
                    string format1 = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
                    string categoryName = flag1 ? (renderingPoint.Index < catLabels.Count ? ((CategoryLabelRender2007)catLabels[renderingPoint.Index]).SourceFormat : "") : format1;
                    bool isCulture = renderingPoint.Index < catLabels.Count ? ((CategoryLabelRender2007)catLabels[renderingPoint.Index]).IsCulture : false;
                    string strCategory = flag1 ? DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, catAxis.Scales[renderingPoint.Index], categoryName, isCulture, chart.IsDate1904) : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, catAxis.Scales[renderingPoint.Index], categoryName, dataLabels.IsCulture, chart.IsDate1904);
                    bool flag2 = dataLabels.LinkedSource;
                    string format2 = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
                    string str4 = flag2 ? DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)renderingPoint.YValue, renderingPoint.YFormat, renderingPoint.YValueIsCulture, chart.IsDate1904) : DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, (object)renderingPoint.YValue, format2, dataLabels.IsCulture, chart.IsDate1904);
                    string str6 = dataLabels.SeparatorValue;
                    string str7 = "";
                    if (dataLabels.SourceDataLabels == null || !dataLabels.SourceDataLabels.IsDefaultRich)
                        dataLabels.DisplayText = null;
                    if (dataLabels.Text == null)
                    {
                        if (dataLabels.IsSeriesNameShown)
                        {
                            str7 += name2;
                        }
                        if (dataLabels.IsCategoryNameShown)
                        {
                            if (str7 != "")
                                str7 += str6;
                            str7 = str7 + strCategory;
                        }
                        if (dataLabels.IsValueShown)
                        {
                            if (str7 != "")
                                str7 += str6;
                            str7 = str7 + str4;
                        }
                    }
                    else
                        str7 = dataLabels.Text;
                    dataLabels.DisplayText = str7;
                    Font font3 = dataLabels.ChartFrameInternal.Font;
                    TextAlignmentTypeChart textAlignmentH2 = TextAlignmentTypeChart.Left;
                    TextAlignmentTypeChart textAlignmentV2 = TextAlignmentTypeChart.Top;

                    sweepAngle = -GetSweepAngle(renderingPoint.YValue, allValues);
                    double width = R;
                    // Third side of a triangle with sides InnerR and R and the sweep between them,
                    // used as the text box height; the width is R.
                    double height = Math.Sqrt((InnerR * InnerR) + (R * R) - 2 * InnerR * R * Math.Cos((sweepAngle) * Math.PI / 180));
                    SizeF textBoxSize = new SizeF((float)width, (float)height);
                    Size geometryBoxSize = TextHelperChart2007.GetTextBorderSize(g, str7, 0, font3, textBoxSize, textAlignmentH2, textAlignmentV2, 0, chart.IsCallByPdf);
                    double theta = (360 - startAngle - sweepAngle / 2) * Math.PI / 180;
                    // Radius InnerR + R/2 is the middle of the ring; with OuterR 50 that is 37.5.
                    double x = (InnerR + R / 2) * Math.Cos(theta);
                    double y = (InnerR + R / 2) * Math.Sin(theta);
                    x = xOfCircleCenter + x;
                    y = yOfCircleCenter - y;
                    RectangleF labelBounds = new RectangleF((float)x - geometryBoxSize.Width / 2, (float)y - geometryBoxSize.Height / 2, geometryBoxSize.Width, geometryBoxSize.Height);
                    StringFormat format3 = new StringFormat(StringFormat.GenericTypographic);
                    format3.Trimming |= StringTrimming.EllipsisCharacter;
                    GraphicsState previousState = g.Save();
                    Matrix m1 = new Matrix();
                    PointF pCenter = new PointF((float)x, (float)y);
                    float transAngle = (float)(startAngle + sweepAngle / 2); ;
                    // Unlike the inline rotation used in the hierarchical pass, this helper first
                    // moves negative angles up by 360, so the two give different rotations for the
                    // same angle.
                    transAngle = GetTransAngleForSunburstLabel(transAngle);
                    m1.RotateAt(transAngle, pCenter);
                    g.MultiplyTransform(m1);
                    SolidBrush sb = new SolidBrush(dataLabels.ChartFrameInternal.FontColor);
                    g.DrawString(str7, font3, sb, labelBounds, format3);
                    g.Restore(previousState);
                    sb.Dispose();
                    format3.Dispose();
                    m1.Dispose();

                    startAngle += sweepAngle;
                }
            }
        }
        /// <summary>
        /// Turns a mid-sweep angle into a label rotation. Negative input gets one +360, so -60
        /// becomes 300 and then 30. Values in (90, 180) map to the remainder minus 90, so 135
        /// becomes -45. Every other value maps to the remainder mod 90, so 200 becomes 20. Input
        /// below -360 stays negative after the single shift.
        /// </summary>
        private static float GetTransAngleForSunburstLabel(float transAngle)
        {
            if (transAngle < 0f)
            {
                transAngle += 360f;
            }
            float transFinalAngle;
            if (transAngle < 180f && transAngle > 90f)
            {
                transFinalAngle = transAngle % 90f - 90f;
            }
            else
            {
                transFinalAngle = transAngle % 90f;
            }
            return transFinalAngle;
        }
        /// <summary>
        /// Depth-first walk that appends leaf-level SunburstChartPoint entries to the caller's
        /// list. It follows SortedOuterSunburstPoints into any node that has children and takes
        /// SortedSunburstPoints only from nodes with none, so the leaves come out in the order
        /// their sectors are laid out.
        /// </summary>
        private static void GetOutmostChartPoints(ArrayList outerSunburstChartPointsArray, ArrayList sunburstChartPoints)
        {

            foreach (SunburstChartPoints sunburstPoints in sunburstChartPoints)
            {
                ArrayList array = sunburstPoints.SortedSunburstPoints;
                if (sunburstPoints.OuterSunburstChartPoints.Count > 0)
                {
                    GetOutmostChartPoints(outerSunburstChartPointsArray, sunburstPoints.SortedOuterSunburstPoints);
                }
                else
                {
                    foreach (SunburstChartPoint sunburstPoint2 in array)
                    {
                        outerSunburstChartPointsArray.Add(sunburstPoint2);
                    }
                }
            }
        }
        /// <summary>
        /// Adds the radial separator at the end angle of one node, spanning the band from OuterR to
        /// OuterR + R. It then recurses into the node's children one band further out. Children
        /// start at this node's start angle, so their separators divide its span. At the end the
        /// caller's angle moves past this node.
        /// </summary>
        private static void AddMulitLevelLabelsPath(GraphicsPath doughnutPath, SunburstChartPoints outerSunburstChartPoints, double R, double OuterR, double xOfCircleCenter, double yOfCircleCenter, ref double startAngle, double allValues)
        {
            double sweepAngle = -GetSweepAngle(outerSunburstChartPoints.TotalYValue, allValues);
            if (sweepAngle == 0)
                sweepAngle = 0.001;

            // Uses the same angle-to-point conversion as the main sector drawing; here the two
            // radii bound one band instead of the whole ring.
            double theta = (360 - startAngle - sweepAngle) * Math.PI / 180;
            double x = OuterR * Math.Cos(theta);
            double y = OuterR * Math.Sin(theta);
            x = xOfCircleCenter + x;
            y = yOfCircleCenter - y;
            PointF pInner = new PointF((float)x, (float)y);

            x = (OuterR + R) * Math.Cos(theta);
            y = (OuterR + R) * Math.Sin(theta);
            x = xOfCircleCenter + x;
            y = yOfCircleCenter - y;
            PointF p = new PointF((float)x, (float)y);
            // A new figure per separator keeps the path from joining it to the previous line.
            doughnutPath.StartFigure();
            doughnutPath.AddLine(pInner, p);
            // A copy of the start angle, so the children advance their own cursor and leave the
            // caller's angle to move by the full node sweep below.
            double tempLast = startAngle;

            foreach (SunburstChartPoints children in outerSunburstChartPoints.SortedOuterSunburstPoints)
            {
                AddMulitLevelLabelsPath(doughnutPath, children, R, OuterR + R, xOfCircleCenter, yOfCircleCenter, ref tempLast, allValues);
            }
            startAngle = startAngle + sweepAngle;
        }

        #region sunburst label set
        //sunburst label set
        private static void RenderSunburstLabelsWithMultiLevel(AbstractGraphics g, SunburstChartPoints sunburstChartPoints, SeriesRender2007 aSeries, int level, ref double startAngle, double holeSize, double xOfCircleCenter, double yOfCircleCenter, double allValues)
        {
            // Draws the series name and category label for one inner node at band number level,
            // then recurses into its children. Leaf nodes return at once because the value pass
            // labels them. A zero-total node returns before advancing startAngle, so the node
            // after it starts at the same angle.
            if (sunburstChartPoints.OuterSunburstChartPoints.Count == 0)
            {
                return;
            }
            SunburstChartPoint sunburstChartPoint = (SunburstChartPoint)sunburstChartPoints.SunburstPoints[0];
            ChartPointRender2007 chartPoint = (ChartPointRender2007)sunburstChartPoint.ChartPoint;
            if (sunburstChartPoints.TotalYValue == 0)
                return;
            // The node's text comes from the label on its first point, formatted with the data
            // labels' number format (empty when percentages are shown).
            CategoryLabelRender cllabel = sunburstChartPoint.Label;

            ChartRender2007 chart = chartPoint.Chart;

            DataLabelsRender2007 dataLabels = (DataLabelsRender2007)chartPoint.DataLabels;
            string numberFormat = dataLabels.IsPercentageShown ? "" : dataLabels.Format;

            string category = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, cllabel.LabelValue, numberFormat, dataLabels.IsCulture, chart.IsDate1904);

            string separator = dataLabels.SeparatorValue;
            string labelsString = string.Empty;
            string seriesName = aSeries.Name;

            // Only the series name and category are joined here; values are never shown on inner
            // levels.
            if (dataLabels.IsSeriesNameShown)
            {
                labelsString += seriesName;
            }
            if (dataLabels.IsCategoryNameShown)
            {
                if (labelsString.Length > 0)
                    labelsString += separator;
                labelsString += category;
            }
            double radius = holeSize;
            Font labelFont = dataLabels.ChartFrameInternal.Font;
            TextAlignmentTypeChart labelAlignHorizontal = TextAlignmentTypeChart.Left;
            TextAlignmentTypeChart labelAlignVertical = TextAlignmentTypeChart.Top;

            double sweepAngle = -GetSweepAngle(sunburstChartPoints.TotalYValue, allValues);
            double width = radius;
            // Chord between two radii of holeSize separated by the sweep, used as the text box
            // height; the width is one band.
            double height = Math.Sqrt((radius * radius) + (radius * radius) - 2 * radius * radius * Math.Cos((sweepAngle) * Math.PI / 180));
            SizeF textBoxSize = new SizeF((float)width, (float)height);
            Size geometryBoxSize = TextHelperChart2007.GetTextBorderSize(g, labelsString, 0, labelFont, textBoxSize, labelAlignHorizontal, labelAlignVertical, 0, chart.IsCallByPdf);

            double theta = (360 - startAngle - sweepAngle / 2) * Math.PI / 180;
            // Middle of band number level: with holeSize 12.5, level 1 gives radius 18.75, inside
            // the band from 12.5 to 25.
            double x = (radius * level + radius / 2) * Math.Cos(theta);
            double y = (radius * level + radius / 2) * Math.Sin(theta);
            x = xOfCircleCenter + x;
            y = yOfCircleCenter - y;
            RectangleF labelBounds = new RectangleF((float)x - geometryBoxSize.Width / 2, (float)y - geometryBoxSize.Height / 2, geometryBoxSize.Width, geometryBoxSize.Height);
            StringFormat format3 = new StringFormat(StringFormat.GenericTypographic);
            format3.Trimming |= StringTrimming.EllipsisCharacter;
            GraphicsState previousState = g.Save();
            Matrix m1 = new Matrix();
            PointF pCenter = new PointF((float)x, (float)y);
            float transAngle = (float)(startAngle + sweepAngle / 2); ;

            // Same inline rotation rule as the outermost labels, without moving negative angles up
            // by 360.
            if (transAngle < 180 && transAngle > 90)
            {
                transAngle = transAngle % 90 - 90;
            }
            else
            {
                transAngle = transAngle % 90;
            }
            m1.RotateAt(transAngle, pCenter);
            g.MultiplyTransform(m1);
            SolidBrush sb = new SolidBrush(dataLabels.ChartFrameInternal.FontColor);
            g.DrawString(labelsString, labelFont, sb, labelBounds, format3);
            g.Restore(previousState);
            sb.Dispose();
            format3.Dispose();
            m1.Dispose();

            // recursive call
            double tempLast = startAngle;
            // Children start at this node's start angle and move only the local copy, so each
            // level divides its parent's span the same way the fill pass did.
            foreach (SunburstChartPoints childrenRenderingPoints in sunburstChartPoints.SortedOuterSunburstPoints)
            {
                RenderSunburstLabelsWithMultiLevel(g, childrenRenderingPoints, aSeries, level + 1, ref tempLast, holeSize, xOfCircleCenter, yOfCircleCenter, allValues);
            }
            startAngle = startAngle + sweepAngle;
        }
        #endregion
    }
}
