using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Has only static members and no instance fields. The two static floats at the end are the
    /// only shared values, and the methods here only read them.
    /// </summary>
    internal struct PieHelperChart2003
    {
        /// <summary>
        /// Picks the drawing routine from the series type. Pie types draw only aSeries, while the
        /// doughnut branches receive the whole ordered list so that one call draws every ring. The
        /// rect argument is a copy, so the shrinking done for pie labels affects only this call and
        /// the plot area's DefaultRect.
        /// </summary>
        internal static void RenderPies(AbstractGraphics g, Rectangle rect, SeriesRender2003 aSeries)
        {
            ChartRender2003 chart = aSeries.Chart;
            // Series of the same axis group and type, in display order; only the doughnut branches
            // use this list.
            System.Collections.IList seriesList = chart.NSeriesInternal.GetSpecifiedSeriesListByOrder(aSeries.AxisGroup, aSeries.Type);
            // Position of aSeries within that list; 0 means it is the first one drawn.
            int seriesOrder = chart.NSeriesInternal.GetSpecifiedSeriesDisplayOrder(aSeries, aSeries.AxisGroup, aSeries.Type);
            // Later series of the group fall through without drawing. For doughnuts they are drawn
            // by the call made for the first series; for the pie types nothing else draws them.
            if (seriesOrder == 0)
            {
                switch (aSeries.Type)
                {
                    case ChartTypeChart.Pie:
                        // Must run before any label is rendered, because RenderDataLabels adds
                        // each label's RevisePercentage to the percent it prints.
                        SetRevisePercentage(aSeries.PointsInternal);

                        // Lays out the labels and shrinks rect so they fit. The frame and the
                        // slices below use the reduced rectangle, and DrawPie relies on the
                        // TempRect and leader points this call leaves behind.
                        AdjustPieRectByDataLabel(g, chart, ref rect, aSeries);
                        chart.PlotAreaInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                        // The plot-area frame is drawn before the slices, so the slices paint over
                        // it.
                        ChartFrameHelperChart2003.Render(g, chart.PlotAreaInternal);
                        DrawPie(g, chart, rect, aSeries);
                        break;
                    case ChartTypeChart.PieExploded:
                        SetRevisePercentage(aSeries.PointsInternal);
                        AdjustPieRectByDataLabel(g, chart, ref rect, aSeries);
                        chart.PlotAreaInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                        ChartFrameHelperChart2003.Render(g, chart.PlotAreaInternal);
                        DrawPieExploded(g, chart, rect, aSeries);
                        break;
                    case ChartTypeChart.PiePie:
                        // Pie-of-pie and bar-of-pie skip percentage revision and the rect
                        // adjustment; they size and place their labels themselves inside the
                        // drawing routine.
                        DrawPieOfPie(g, chart, rect, aSeries);
                        break;
                    case ChartTypeChart.PieBar:
                        DrawBarOfPie(g, chart, rect, aSeries);
                        break;
                    case ChartTypeChart.Doughnut:
                        // Doughnuts use the full series list and compute labels inline, without
                        // the overlap layout used for pies.
                        DrawDoughnut(g, chart, rect, seriesList);
                        break;
                    case ChartTypeChart.DoughnutExploded:
                        DrawDoughnutExploded(g, chart, rect, seriesList);
                        break;
                    // Three-dimensional pies are not drawn by this helper; both cases leave the
                    // surface unchanged.
                    case ChartTypeChart.Pie3D:
                        break;
                    case ChartTypeChart.Pie3DExploded:
                        break;
                }
            }
        }

        /// <summary>
        /// Shrinks rect in place for a pie series whose plot area is sized automatically;
        /// otherwise, or when the rectangle is empty, rect is left untouched. It first insets by 9
        /// on every side, then by an amount that depends on the shorter side, and finally keeps
        /// width and height at least 10. Example: 300 by 200 becomes 282 by 182 after the first
        /// inset. The shorter side, 182, lies between 80 and 200, so the second inset is
        /// ceiling(102 / 100 * 7) = 8, which leaves 266 by 166.
        /// </summary>
        internal static void AdjustRectByPie(ChartRender2003 chart, ref Rectangle rect, SeriesRender2003 aSeries)
        {
            if (rect.Width > 0 && rect.Height > 0)
                if (aSeries.IsPieSeries)
                {
                    if (chart.PlotAreaInternal.IsSizeAuto)
                    {
                        int radiusAdjust = 9;
                        rect.X += radiusAdjust;
                        rect.Y += radiusAdjust;
                        rect.Width -= 2 * radiusAdjust;
                        rect.Height -= 2 * radiusAdjust;

                        int blankOfDataLabels = 0;
                        // The shorter side decides the second inset, so a wide rectangle is
                        // treated like a square of its height.
                        int lDiameter = rect.Width;
                        if (rect.Width > rect.Height)
                        {
                            lDiameter = rect.Height;
                        }
                        // Below 80 the inset turns negative and the rectangle grows: a shorter
                        // side of 50 gives -floor(30 / 100 * 6) = -1. From 200 up the result is
                        // rounded down, so 300 gives floor(220 / 100 * 7) = 15.
                        if (lDiameter < 80)
                        {
                            blankOfDataLabels = -UtilDrawing.ToFloorInt((80 - lDiameter) / 100f * 6);
                        }
                        else if (lDiameter < 200)
                        {
                            blankOfDataLabels = UtilDrawing.ToCeilingInt((lDiameter - 80) / 100f * 7);
                        }
                        else
                        {
                            blankOfDataLabels = UtilDrawing.ToFloorInt((lDiameter - 80) / 100f * 7);
                        }
                        rect.X += blankOfDataLabels;
                        rect.Y += blankOfDataLabels;
                        rect.Width -= 2 * blankOfDataLabels;
                        rect.Height -= 2 * blankOfDataLabels;
                        // Only the size is clamped; X and Y keep their shifted values, so a
                        // clamped rectangle is no longer centred on the original one.
                        int minSide = 10;
                        if (rect.Width < minSide)
                            rect.Width = (int) minSide;
                        if (rect.Height < minSide)
                            rect.Height = (int) minSide;
                    }
                }
        }

        /// <summary>
        /// Draws a non-exploded pie in three passes over the points: fill every slice, then outline
        /// each slice and mark the centre, then draw labels and leader lines. Each slice sweeps |y|
        /// / sum * 360 degrees, with sum the total of absolute values, so negative values draw as
        /// positive slices. Points with their own Explosion are shifted by TranslatePie, which
        /// changes the graphics transform and has to be undone after each slice. The third pass
        /// reads the label boxes prepared by AdjustPieRectByDataLabel, so that call must come
        /// first.
        /// </summary>
        private static void DrawPie(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, SeriesRender2003 aSeries)
        {
            int seriesIndex = aSeries.Index;
            // Total of absolute values. Each slice's share is taken of the total magnitude, and a
            // zero total gives every slice a zero sweep.
            double sum = 0;
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int i;
            for (i = 0; i < chartPoints.Count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }

            // Two running angles describe the same boundary: startAngle is in GDI+ degrees
            // (clockwise from three o'clock) for AddPie, and actualAngle is in counter-clockwise
            // degrees for GetCirclePoint. With AngleOfFirstSlice 0 they are -90 and 90, and both
            // point at twelve o'clock. Each slice adds its sweep to one and subtracts it from the
            // other.
            double startAngle = aSeries.AngleOfFirstSlice - 90;
            double sweepAngle = 0;
            double actualAngle = 90 - aSeries.AngleOfFirstSlice;

            // allAreaPath gathers every slice so that its bounds give the pie centre used by
            // DrawLeaderLine. areaPathList keeps the slices separately for the leader-line
            // intersection test.
            GraphicsPath allAreaPath = new GraphicsPath();
            System.Collections.ArrayList areaPathList = new System.Collections.ArrayList();

            // Despite its name this is a radius: half the width, reduced so that slices exploded
            // by the series Explosion percentage still fit. Width 200 with Explosion 25 gives 100
            // / 1.25 = 80, so dataRect is a 160 square centred in rect. Only the width is used, so
            // rect is treated as square.
            double dataDia = rect.Width / 2.0 / (1 + aSeries.Explosion / 100.0f);
            double XOfCircleCenter = rect.X + rect.Width / 2.0;
            double YOfCircleCenter = rect.Y + rect.Height / 2.0;
            RectangleF dataRect = new RectangleF(
                (float) (XOfCircleCenter - dataDia),
                (float) (YOfCircleCenter - dataDia),
                (float) (2 * dataDia),
                (float) (2 * dataDia)
            );

            // First pass: fill each slice and record its geometry on the point.
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                GraphicsPath areaPath = new GraphicsPath();
                // A zero sweep is replaced by 0.01 degrees, so a zero-valued point still yields a
                // non-empty path and brush bounds. The running angles still advance by the real
                // sweep of 0.
                areaPath.AddPie(dataRect.X, dataRect.Y, dataRect.Width, dataRect.Height, (float) startAngle,(float)(sweepAngle==0?0.01:sweepAngle));
                // The area brush is fitted to the slice's own bounding box, not to the whole
                // pie's.
                RectangleF tRect = GetRectangle(dataRect, (float) startAngle, sweepAngle == 0 ? 0.01 : sweepAngle);
                using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, tRect))
                {
                    // The state is saved so that, in the exploded branch, the translation
                    // TranslatePie multiplies into the transform can be removed by Restore right
                    // after the fill.
                    GraphicsState gs = g.Save();
                    PointF pCenter = new PointF((float) XOfCircleCenter, (float) YOfCircleCenter);

                    if (chartPoint.Explosion > 0)
                    {
                        // Fills the slice under the translated transform and records the moved
                        // centre. TranslatePie may have pulled this centre back so the slice stays
                        // inside the chart.
                        pCenter = TranslatePie(chartPoint, dataRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                        g.FillPath(brush, areaPath);
                        allAreaPath.AddPath(areaPath, false);
                        areaPathList.Add(areaPath); // for render leader line 
                        g.Restore(gs);
                    }
                    else
                    {
                        g.FillPath(brush, areaPath);
                        allAreaPath.AddPath(areaPath, false);
                        areaPathList.Add(areaPath); // for render leader lines
                    }
                    // PositionRect is not a real rectangle: X and Y hold the slice centre, and
                    // Width and Height both hold the radius.
                    chartPoint.PositionRect = new RectangleF(
                        (float) pCenter.X,
                        (float) pCenter.Y,
                        (float) dataDia,
                        (float) dataDia);
                    // Angles are stored in GDI+ degrees. For a zero-valued point EndAngle equals
                    // StartAngle, because the 0.01 substitute is not used here.
                    chartPoint.StartAngle = (float) startAngle;
                    chartPoint.EndAngle = (float) (startAngle + sweepAngle);
                }
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // Second pass: both running angles restart so the outlines match the filled slices
            // exactly.
            startAngle = aSeries.AngleOfFirstSlice - 90;
            sweepAngle = 0;
            // start and end are the slice's two boundary points on the untranslated circle; each
            // slice's end becomes the next slice's start.
            PointF start = PointF.Empty, end = PointF.Empty;
            PointF center = new PointF((float) XOfCircleCenter, (float) YOfCircleCenter);
            actualAngle = 90 - aSeries.AngleOfFirstSlice;
            bool hasCenterPoint = false;
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                GraphicsState gs = null;
                // One pen per point, built from that point's border and disposed once the outline
                // is drawn.
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                    if (i == 0)
                    {
                        // Only the first slice computes its start point; later slices reuse the
                        // previous end.
                        start = GetCirclePoint(XOfCircleCenter, YOfCircleCenter, actualAngle, dataDia);
                    }
                    end = GetCirclePoint(XOfCircleCenter, YOfCircleCenter, actualAngle - sweepAngle, dataDia);
                    // The same translation as in the fill pass is applied again, so the outline
                    // lands on the moved slice. The state is restored after the centre-dot step.
                    if (chartPoint.Explosion > 0)
                    {
                        gs = g.Save();
                        TranslatePie(chartPoint, dataRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                    }
                    // A zero-sweep point is outlined as a single radius from the centre to its
                    // boundary.
                    if (sweepAngle == 0 && chartPoint.BorderInternal.IsVisible)
                    {
                        g.DrawLine(pen, center.X, center.Y, end.X, end.Y);
                    }
                    else if (chartPoint.BorderInternal.IsVisible)
                    {
                        // draw two borders lines
                        GraphicsPath gp = new GraphicsPath();
                        // A single slice covering the whole circle is outlined by its arc alone,
                        // so no radius is drawn from the centre.
                        if (sweepAngle == 360)
                            gp.AddArc(dataRect, (float) startAngle, (float) sweepAngle);
                        else
                        {
                            // Otherwise the outline runs from the centre to start, along the arc,
                            // and back from end to the centre. These points are in untranslated
                            // coordinates, and the active transform moves them together with the
                            // slice.
                            gp.AddLine(center, start);
                            gp.AddArc(dataRect, (float) startAngle, (float) sweepAngle);
                            gp.AddLine(end, center);
                        }
                        g.DrawPath(pen, gp);
                    }
                }

                // Paints a one-unit dot at the pie centre in the border colour. It is painted
                // once, for the first point whose border is drawn and which is not exploded.
                if (!hasCenterPoint && chartPoint.BorderInternal.IsDraw() && chartPoint.Explosion <= 0)
                {
                    SolidBrush brush = new SolidBrush(chartPoint.BorderInternal.Color);
                    g.FillPie(brush, center.X - 0.5f, center.Y - 0.5f, 1, 1, 0.0f, 360.0f);
                    brush.Dispose();
                    hasCenterPoint = true;
                }
                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gs);
                }
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
                start = end;
            }

            // The third pass uses the counter-clockwise convention only. startAngle begins at 90 -
            // AngleOfFirstSlice, and each slice's bisector is startAngle - sweep / 2. With
            // AngleOfFirstSlice 0 and a first slice of 90 degrees the bisector is 45, up and to
            // the right.
            startAngle = 90 - aSeries.AngleOfFirstSlice;
            sweepAngle = 0;
            PointF[] pointArray = new PointF[chartPoints.Count];
            UtilDrawing.InitPointFArray(pointArray);
            // Length of the leader line's straight run next to the label: the radius times 0.05,
            // so a radius of 80 gives 4.
            float turnLength = (float) (dataDia * leaderLineLengthRate);

            // draw data labels and leader line
            RectangleF pieRect = PalDrawingUtil.GetGraphicsPathBounds(allAreaPath);
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                // A hidden label is skipped, but its sweep is still subtracted so later bisectors
                // stay correct.
                if (!dataLabels.IsVisible)
                {
                    startAngle -= GetSweepAngle(chartPoints[i].YValue, sum);
                    continue;
                }
                // A fraction between 0 and 1, or 0 when every value is zero. RenderDataLabels
                // formats it and adds RevisePercentage.
                double percent = sum == 0 ? 0 : (Math.Abs(chartPoints[i].YValue) / sum);


                sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                // The modulo keeps the sign, so the angle stays within (-2π, 2π); cos and sin are
                // unaffected.
                double radian = ((startAngle - sweepAngle / 2.0) * Math.PI / 180) % (Math.PI * 2);
                double explosion = chartPoint.Explosion / 100f;
                // The leader starts on the slice's outer edge: the circle radius scaled by 1 plus
                // the point's explosion fraction. y is subtracted below because screen y grows
                // downward.
                double x = (1 + explosion) * dataDia * Math.Cos(radian);
                double y = (1 + explosion) * dataDia * Math.Sin(radian);
                dataLabels.LeaderLineStart = new PointF((float) (XOfCircleCenter + x), (float) (YOfCircleCenter - y));
                // TempRect holds the position left by layout and overlap adjustment, so the label
                // is drawn where that step placed it.
                RectangleF rtDl = dataLabels.TempRect;
                RenderDataLabels(g, chart, seriesIndex, i, percent, rtDl, 0);

                // A leader is drawn only when the series has leader lines and the layout gave this
                // label both a middle and an end point. Labels that never needed moving have empty
                // points and get no leader.
                if (aSeries.HasLeaderLines && !dataLabels.LeaderLineMiddle.IsEmpty && !dataLabels.LeaderLineEnd.IsEmpty)
                    DrawLeaderLine(g, pieRect, areaPathList, aSeries.LeaderLinesInternal,
                                   rtDl, dataLabels.LeaderLineStart, turnLength);
                startAngle -= sweepAngle;
            }
        }

        /// <summary>
        /// Draws one leader line as two segments: from the midpoint of one side of the label box
        /// straight out by turnLength, then to the slice point start. The side depends on where the
        /// label sits relative to start, as coded by GetPositionOfDl. Diagonal placements try a
        /// horizontal run first and fall back to a vertical one. A candidate is drawn only when
        /// ChartUtil.IsNotIntersect accepts its points against the slice paths and its middle does
        /// not pass start.
        /// </summary>
        private static void DrawLeaderLine(AbstractGraphics g, RectangleF rectPie, System.Collections.ArrayList allPieList, LineRender leaderLine,
                                           RectangleF rectDl, PointF start, float turnLength)
        {
            // With no drawable leader style there is nothing to draw and no pen to dispose.
            if (!leaderLine.IsDraw())
            {
                return;
            }
            // Centre of the pie's bounds, used only to push the test endpoint away from the pie.
            PointF center = new PointF(rectPie.X + rectPie.Width / 2, rectPie.Y + rectPie.Height / 2);
            PointF endPoint = UtilDrawing.DeepClone(start);
            // endPoint is start moved by 1 on each axis, away from the centre. It is used only in
            // the intersection test, so the tested line stops just outside the slice edge while
            // the drawn line still ends exactly at start.
            if (start.X < center.X)
            {
                endPoint.X -= 1;
            }
            else
            {
                endPoint.X += 1;
            }
            if (start.Y < center.Y)
            {
                endPoint.Y -= 1;
            }
            else
            {
                endPoint.Y += 1;
            }

            // Midpoints of the four sides of the label box; these are the possible anchors for the
            // line's first segment.
            PointF dlLeft = new PointF(rectDl.Left, rectDl.Top + rectDl.Height / 2);
            PointF dlTop = new PointF(rectDl.Left + rectDl.Width / 2, rectDl.Top);
            PointF dlRight = new PointF(rectDl.Right, rectDl.Top + rectDl.Height / 2);
            PointF dlBottom = new PointF(rectDl.Left + rectDl.Width / 2, rectDl.Bottom);

            int positionOfDl = GetPositionOfDl(start, rectDl);
            // arrayPen goes to the intersection check, is read back as arrayPen[0] for drawing,
            // and is disposed at the end if an entry is present.
            System.Collections.ArrayList arrayPen = new System.Collections.ArrayList();
            bool okToDraw = false;
            System.Collections.ArrayList pointList = new System.Collections.ArrayList();
            PointF middle = PointF.Empty;

            // Codes from GetPositionOfDl: 1 means the label is left of start, 2 upper left, 3
            // above, 4 upper right, 5 right, 6 lower right, 7 below, 8 lower left. Code 0 has no
            // case and draws nothing.
            switch (positionOfDl)
            {
                // Label to the left: run rightward from its right side. Example: a label at X 10,
                // Y 40, 50 by 20, with start at (100, 50), gives dlRight (60, 50). With turnLength
                // 4 the middle is (64, 50), which is left of start, so the line is drawn.
                case (1):
                    middle = new PointF(dlRight.X + turnLength, dlRight.Y);
                    pointList.Clear();
                    pointList.Add(dlRight);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    // The middle must not pass start horizontally, otherwise the second segment
                    // would head back toward the label.
                    if (okToDraw && middle.X <= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlRight, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen) arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    break;
                // Upper left: first try a rightward run from the right side; if that is rejected,
                // try a downward run from the bottom side.
                case (2):
                    middle = new PointF(dlRight.X + turnLength, dlRight.Y);
                    pointList.Clear();
                    pointList.Add(dlRight);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.X <= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlRight, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    else
                    {
                        // Fallback: a vertical run from the bottom side, accepted only when the
                        // middle is not below start.
                        middle = new PointF(dlBottom.X, dlBottom.Y + turnLength);
                        pointList.Clear();
                        pointList.Add(dlBottom);
                        pointList.Add(middle);
                        pointList.Add(endPoint);
                        okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                        if (okToDraw && middle.Y <= start.Y)
                        {
                            GraphicsPath pieArrowLine = new GraphicsPath();
                            pieArrowLine.AddLine(dlBottom, middle);
                            pieArrowLine.AddLine(middle, start);
                            g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                            pieArrowLine.Dispose();
                        }
                    }
                    break;
                // Above: a downward run from the bottom side only.
                case (3):
                    middle = new PointF(dlBottom.X, dlBottom.Y + turnLength);
                    pointList.Clear();
                    pointList.Add(dlBottom);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.Y <= start.Y)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlBottom, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    break;
                // Upper right: first a leftward run from the left side, which needs its middle not
                // left of start, with a downward run from the bottom side as fallback.
                case (4):
                    middle = new PointF(dlLeft.X - turnLength, dlLeft.Y);
                    pointList.Clear();
                    pointList.Add(dlLeft);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.X >= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlLeft, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    else
                    {
                        middle = new PointF(dlBottom.X, dlBottom.Y + turnLength);
                        pointList.Clear();
                        pointList.Add(dlBottom);
                        pointList.Add(middle);
                        pointList.Add(endPoint);
                        okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                        if (okToDraw && middle.Y <= start.Y)
                        {
                            GraphicsPath pieArrowLine = new GraphicsPath();
                            pieArrowLine.AddLine(dlBottom, middle);
                            pieArrowLine.AddLine(middle, start);
                            g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                            pieArrowLine.Dispose();
                        }
                    }
                    break;
                // Right: a leftward run from the left side only.
                case (5):
                    middle = new PointF(dlLeft.X - turnLength, dlLeft.Y);
                    pointList.Clear();
                    pointList.Add(dlLeft);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.X >= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlLeft, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    break;
                // Lower right: first a leftward run, then an upward run from the top side, which
                // needs its middle not above start.
                case (6):
                    middle = new PointF(dlLeft.X - turnLength, dlLeft.Y);
                    pointList.Clear();
                    pointList.Add(dlLeft);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.X >= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlLeft, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    else
                    {
                        middle = new PointF(dlTop.X, dlTop.Y - turnLength);
                        pointList.Clear();
                        pointList.Add(dlTop);
                        pointList.Add(middle);
                        pointList.Add(endPoint);
                        okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                        if (okToDraw && middle.Y >= start.Y)
                        {
                            GraphicsPath pieArrowLine = new GraphicsPath();
                            pieArrowLine.AddLine(dlTop, middle);
                            pieArrowLine.AddLine(middle, start);
                            g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                            pieArrowLine.Dispose();
                        }
                    }
                    break;
                // Below: an upward run from the top side only.
                case (7):
                    middle = new PointF(dlTop.X, dlTop.Y - turnLength);
                    pointList.Clear();
                    pointList.Add(dlTop);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.Y >= start.Y)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlTop, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    break;
                // Lower left: first a rightward run, with an upward run from the top side as
                // fallback.
                case (8):
                    middle = new PointF(dlRight.X + turnLength, dlRight.Y);
                    pointList.Clear();
                    pointList.Add(dlRight);
                    pointList.Add(middle);
                    pointList.Add(endPoint);
                    okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);
                    if (okToDraw && middle.X <= start.X)
                    {
                        GraphicsPath pieArrowLine = new GraphicsPath();
                        pieArrowLine.AddLine(dlRight, middle);
                        pieArrowLine.AddLine(middle, start);
                        g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                        pieArrowLine.Dispose();
                    }
                    else
                    {
                        middle = new PointF(dlTop.X, dlTop.Y - turnLength);
                        pointList.Clear();
                        pointList.Add(dlTop);
                        pointList.Add(middle);
                        pointList.Add(endPoint);
                        okToDraw = ChartUtil.IsNotIntersect(g, pointList, leaderLine, allPieList, arrayPen);

                        if (okToDraw && middle.Y >= start.Y)
                        {
                            GraphicsPath pieArrowLine = new GraphicsPath();
                            pieArrowLine.AddLine(dlTop, middle);
                            pieArrowLine.AddLine(middle, start);
                            g.DrawPath((GarmenixPen)arrayPen[0], pieArrowLine);
                            pieArrowLine.Dispose();
                        }
                    }
                    break;
            }
            // The pen read from arrayPen is disposed here whether or not a line was drawn.
            if (arrayPen.Count > 0 && arrayPen[0] != null)
            {
                ((GarmenixPen)arrayPen[0]).Dispose();
            }
            arrayPen = null;
        }

        // Get the relative position of the data labels and current
        // point if the data labels' position is Best_Fit
        private static int GetPositionOfDl(PointF start, RectangleF rectDl)
        {
            // Compares the label box with start on each axis separately. The outer branch decides
            // whether the box is left of, right of or overlapping start horizontally; the inner
            // branch decides above, below or overlapping vertically, with screen y growing
            // downward. Example: a box whose Right is less than start.X and whose Bottom is less
            // than start.Y lies up and to the left, which gives 2.
            int positionOfDl = 0;
            if (rectDl.Right < start.X)
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionOfDl = 2;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionOfDl = 8;
                }
                else
                {
                    positionOfDl = 1;
                }
            }
            else if (rectDl.Left > start.X)
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionOfDl = 4;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionOfDl = 6;
                }
                else
                {
                    positionOfDl = 5;
                }
            }
            else
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionOfDl = 3;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionOfDl = 7;
                }
                else
                {
                    // 0 means start falls inside both ranges of the box, that is, inside the label
                    // itself.
                    positionOfDl = 0;
                }
            }

            return positionOfDl;
        }

        // Calculate the coordinate of the circle to which the angle corresponds
        private static PointF GetCirclePoint(double XOfCircleCenter, double YOfCircleCenter, double angle, double r)
        {
            // Counter-clockwise degrees, with y flipped for the screen. Centre (100, 100), angle
            // 90 and r 50 give (100, 50), straight above the centre. Negative angles work the same
            // way, turning clockwise.
            double radian = angle * Math.PI / 180 % (Math.PI * 2);
            double x = r * Math.Cos(radian);
            double y = r * Math.Sin(radian);
            x = XOfCircleCenter + x;
            y = YOfCircleCenter - y;
            return new PointF((float) x, (float) y);
        }

        /// <summary>
        /// Converts the integer rectangle and defers to the float overload.
        /// </summary>
        private static bool IsRectangleIn(RectangleF a, Rectangle b)
        {
            RectangleF c = new RectangleF((float) b.X, (float) b.Y, (float) b.Width, (float) b.Height);
            return IsRectangleIn(a, c);
        }

        /// <summary>
        /// True when a lies wholly inside b; shared edges count as inside.
        /// </summary>
        private static bool IsRectangleIn(RectangleF a, RectangleF b)
        {
            if (a.Left >= b.Left
                && a.Right <= b.Right
                && a.Top >= b.Top
                && a.Bottom <= b.Bottom)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Multiplies a translation into chart.Graphics so the slice given by startAngle and
        /// sweepAngle (GDI+ degrees) is drawn pushed out along its bisector, and returns the
        /// slice's moved centre. The bisector is actualAngle - sweepAngle / 2 in counter-clockwise
        /// degrees, so both angle arguments must describe the same slice. The push is the point's
        /// Explosion percent of the radius. It is lowered one step at a time, down to 0, until the
        /// slice's bounding box lies inside the chart's 0, 0, Width, Height area. Callers save and
        /// restore state on their own graphics argument, so this matches only when that argument is
        /// chart.Graphics.
        /// </summary>
        private static PointF TranslatePie(ChartPointRender2003 chartPoint, RectangleF rect, double startAngle, double sweepAngle, double actualAngle)
        {
            ChartRender2003 chart = chartPoint.Chart;
            AbstractGraphics g = chart.Graphics;
            Rectangle rtChart = new Rectangle(0, 0, chart.Width, chart.Height);
            float explosion = chartPoint.Explosion;
            double XOfCircleCenter = rect.X + rect.Width / 2.0;
            double YOfCircleCenter = rect.Y + rect.Height / 2.0;
            // Half the width, that is, the radius of the unexploded circle.
            double dia = rect.Width / 2.0;
            // Distance the slice centre moves: a radius of 80 with Explosion 25 gives 20.
            double dwFact = (dia * explosion) / 100;
            // The new slice centre, found by walking dwFact along the bisector from the circle
            // centre.
            PointF dataRectCenter = GetCirclePoint(XOfCircleCenter, YOfCircleCenter, actualAngle - sweepAngle / 2.0, dwFact);
            RectangleF dataRect = new RectangleF(
                (float) (dataRectCenter.X - dia),
                (float) (dataRectCenter.Y - dia),
                rect.Width,
                rect.Height);
            RectangleF tRect = GetRectangle(dataRect, startAngle, sweepAngle);
            // A positive explosion shrinks toward 0 while the slice sticks out of the chart. Zero
            // or negative values use the mirror loop, which grows toward 0.
            if (explosion > 0)
            {
                // Each step recomputes the moved box. If no value above 0 fits, the loop ends at 0
                // and the translation is zero.
                while (!IsRectangleIn(tRect, rtChart) && explosion > 0)
                {
                    explosion--;
                    dwFact = (dia * explosion) / 100;
                    dataRectCenter = GetCirclePoint(XOfCircleCenter, YOfCircleCenter, actualAngle - sweepAngle / 2.0, dwFact);
                    dataRect = new RectangleF(
                        (float) (dataRectCenter.X - dia),
                        (float) (dataRectCenter.Y - dia),
                        rect.Width,
                        rect.Height);
                    tRect = GetRectangle(dataRect, startAngle, sweepAngle);
                }
            }
            else
            {
                while (!IsRectangleIn(tRect, rtChart) && explosion < 0)
                {
                    explosion++;
                    dwFact = (dia * explosion) / 100;
                    dataRectCenter = GetCirclePoint(XOfCircleCenter, YOfCircleCenter, actualAngle - sweepAngle / 2.0, dwFact);
                    dataRect = new RectangleF(
                        (float) (dataRectCenter.X - dia),
                        (float) (dataRectCenter.Y - dia),
                        rect.Width,
                        rect.Height);
                    tRect = GetRectangle(dataRect, startAngle, sweepAngle);
                }
            }
            // The translation is the gap between the new and old centres, passed through
            // UtilDrawing.ToPointNetNoChange before it is applied.
            Matrix mtx = new Matrix();
            float translateX = (float)(dataRectCenter.X - XOfCircleCenter);
            float translateY = (float)(dataRectCenter.Y - YOfCircleCenter);
            translateX = UtilDrawing.ToPointNetNoChange(translateX);
            translateY = UtilDrawing.ToPointNetNoChange(translateY);

            mtx.Translate(translateX, translateY);
            g.MultiplyTransform(mtx);
            // Callers use the returned centre as the PositionRect origin of exploded slices.
            return dataRectCenter;
        }

        /// <summary>
        /// Draws a pie in which each slice has its own offset centre, without touching the graphics
        /// transform. Each path is built directly at the moved position, then filled and outlined
        /// in the same pass. The offset is the point's Explosion percent of the radius along the
        /// slice bisector, with no check against the chart bounds. A second pass renders every
        /// label at the TempRect set by the layout step and draws leader lines for the Auto and
        /// Custom positions.
        /// </summary>
        private static void DrawPieExploded(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, SeriesRender2003 aSeries)
        {
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;
            double sum = 0;
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int i;
            for (i = 0; i < chartPoints.Count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }
            double XOfCircleCenter = rect.X + rect.Width / 2.0;
            double YOfCircleCenter = rect.Y + rect.Height / 2.0;
            double startAngle = aSeries.AngleOfFirstSlice - 90;
            double sweepAngle = 0;
            double actualAngle = 90 - aSeries.AngleOfFirstSlice;

            GraphicsPath allAreaPath = new GraphicsPath();
            System.Collections.ArrayList areaPathList = new System.Collections.ArrayList();

            // Radius left after reserving room for the series Explosion: width 200 with Explosion
            // 25 gives 80.
            double dataDia = rect.Width / 2.0 / (1 + aSeries.Explosion / 100.0);
            // draw pie and border lines
            for (i = 0; i < chartPoints.Count; i++)
            {
                DataLabelsRender2003 dataLabels = chartPoints.getInternalChartPoint(i).DataLabelsInternal;
                sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                // Bisector of the slice in counter-clockwise radians, used as the offset
                // direction.
                double radian = (actualAngle - sweepAngle / 2.0) * Math.PI / 180 % (Math.PI * 2);
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                double explosion = chartPoint.Explosion / 100f;
                // Offset distance: with radius 80 and a point Explosion of 10, the slice centre
                // moves 8 along the bisector.
                double dwFact = dataDia * explosion;
                double x = dwFact * Math.Cos(radian);
                double y = dwFact * Math.Sin(radian);
                double dataRectCenterX = XOfCircleCenter + x;
                double dataRectCenterY = YOfCircleCenter - y;
                RectangleF dataRect = new RectangleF(
                    (float) (dataRectCenterX - dataDia),
                    (float) (dataRectCenterY - dataDia),
                    (float) (2 * dataDia),
                    (float) (2 * dataDia));
                // A zero sweep becomes 0.001 degrees for the path, the stored EndAngle and the
                // running angles alike. Each zero point therefore advances the later slices by
                // that tiny amount.
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.001;
                }
                GraphicsPath areaPath = new GraphicsPath();
                areaPath.AddPie(
                    dataRect.X,
                    dataRect.Y,
                    dataRect.Width,
                    dataRect.Height,
                    (float) startAngle,
                    (float) sweepAngle);
                RectangleF tRect = GetRectangle(dataRect, startAngle, sweepAngle);
                using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, tRect))
                {
                    g.FillPath(brush, areaPath);
                }
                allAreaPath.AddPath(areaPath, false);
                areaPathList.Add(areaPath); //for draw leaderLines


                // The border follows the full slice path, so each slice's radii are drawn, even
                // for a whole-circle slice.
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    g.DrawPath(pen, areaPath);
                }
                // Stores the moved centre and radius in PositionRect, as DrawPie does.
                chartPoint.PositionRect = new RectangleF((float) dataRectCenterX, (float) dataRectCenterY, (float) dataDia, (float) dataDia);
                chartPoint.StartAngle = (float) startAngle;
                chartPoint.EndAngle = (float) (startAngle + sweepAngle);
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // The label pass restarts the counter-clockwise angle and walks the same sweeps again.
            actualAngle = 90 - aSeries.AngleOfFirstSlice;
            RectangleF pieRect = PalDrawingUtil.GetGraphicsPathBounds(allAreaPath);
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                double percent = sum == 0 ? 0 : (Math.Abs(chartPoints[i].YValue) / sum);
                sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                // The bisector is stored as the label's Radian, replacing the value
                // CalculateDataLabel computed with the same formula.
                double myActualAngle = (actualAngle - sweepAngle / 2.0) % 360;
                double radian = myActualAngle * Math.PI / 180;
                dataLabels.Radian = radian;
                double explosion = chartPoint.Explosion / 100f;
                // The leader starts on the outer edge of the exploded slice, (1 + explosion) times
                // the radius from the pie centre.
                double dwFact = (1 + explosion) * dataDia;
                double x = dwFact * Math.Cos(radian);
                double y = dwFact * Math.Sin(radian);
                x = XOfCircleCenter + x;
                y = YOfCircleCenter - y;
                RectangleF rtDl = dataLabels.TempRect;
                // This pass renders a label for every point; only RenderDataLabels' own early
                // return for null, unplotted points skips one.
                RenderDataLabels(g, chart, seriesIndex, i, percent, rtDl, 0);
                dataLabels.LeaderLineStart = new PointF((float) x, (float) y);
                // Straight-run length of the leader: 5% of the radius.
                float labelSpan = (float) (dataDia * leaderLineLengthRate);
                // Here leader drawing depends on the label position being Custom or Auto, not on
                // the leader points set during layout as in DrawPie.
                if (aSeries.HasLeaderLines
                    && (dataLabels.LabelPosition == LabelPositionTypeChart.Custom
                        ||
                        dataLabels.LabelPosition == LabelPositionTypeChart.Auto)
                    )
                    DrawLeaderLine(g, pieRect, areaPathList, aSeries.LeaderLinesInternal, rtDl, dataLabels.LeaderLineStart, labelSpan);

                actualAngle = actualAngle - sweepAngle;
            }
        }

        /// <summary>
        /// Draws a pie-of-pie chart: a main pie on the left, and on the right a smaller pie holding
        /// the points split off by SplitType. The split points are summed into one extra slice at
        /// the front of the main pie. That slice is represented by the series' virtual point and
        /// centred on three o'clock, so it faces the second pie. Each pie is filled first and
        /// outlined second, the second pie's angles are kept for the series lines, and the labels
        /// of both pies are then placed and rendered inline. Split points are flagged
        /// IsSecondaryPlot along the way.
        /// </summary>
        private static void DrawPieOfPie(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, SeriesRender2003 aSeries)
        {
            // for radius and position
            int firstPlotWidth = chart.RadiusFirst;
            int secondPlotWidth = chart.RadiusSecond;
            int gapWidth = chart.GapWidthBetween2Plots;
            ChartPointRender2003 virtualPoint = aSeries.VirtualPointInternal;

            // Both centres sit on the vertical middle of rect: the first one radius in from the
            // left edge, the second one radius in from the right edge. RadiusFirst and
            // RadiusSecond come from the chart.
            int XOfCircleFirstPlot = rect.X + firstPlotWidth;
            int YOfCircleFirstPlot = rect.Y + rect.Height / 2;
            int XOfCircleSecondPlot = rect.X + rect.Width - secondPlotWidth;
            int YOfCircleSecondPlot = rect.Y + rect.Height / 2;

            // for data
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int count = chartPoints.Count;
            System.Collections.ArrayList firstPlotPoints = new System.Collections.ArrayList();
            System.Collections.ArrayList secondPlotValues = new System.Collections.ArrayList();
            System.Collections.ArrayList secondPlotPoints = new System.Collections.ArrayList();

            System.Collections.ArrayList firstPlotValues = new System.Collections.ArrayList();


            // firstSum and secondSum are totals of absolute values for each pie. sum is the total
            // over all points and is the base for every printed percentage.
            double firstSum = 0;
            double secondSum = 0;
            double sum = 0;
            int i;
            for (i = 0; i < count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }

            // j for search second plot type
            int j;

            // classify the data
            if (aSeries.SplitType == SliceSplitTypeChart.Custom)
            {
                // Custom split: SecondPlotPoints lists the point indices that go to the second
                // pie. When the inner search finds no match, j ends at the array length, which
                // sends the point to the first pie. A null or empty array sends every point there.
                for (i = 0; i < count; i++)
                {
                    for (j = 0; aSeries.SecondPlotPoints != null && j < aSeries.SecondPlotPoints.Length; j++)
                    {
                        if (i == aSeries.SecondPlotPoints[j])
                        {
                            chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                            secondPlotPoints.Add(chartPoints[i]);
                            secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                            secondSum += Math.Abs(chartPoints[i].YValue);
                            break;
                        }
                    }
                    if (aSeries.SecondPlotPoints == null || aSeries.SecondPlotPoints.Length == 0
                        || j == aSeries.SecondPlotPoints.Length)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.PercentValue)
            {
                for (i = 0; i < count; i++)
                {
                    // The PercentValue split compares the signed value's share of the absolute
                    // total with SplitValue, in percent. Values 50, 30, 15 and 5 with SplitValue
                    // 10 keep 50, 30 and 15 in the main pie and move 5. When all values are zero
                    // the quotient is NaN, the test fails, and every point goes to the second pie.
                    if (chartPoints[i].YValue / sum * 100 >= aSeries.SplitValue)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                        chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.Value)
            {
                for (i = 0; i < count; i++)
                {
                    // Value split: points whose signed value is at least SplitValue stay in the
                    // main pie, so negative values below the split always move.
                    if (chartPoints[i].YValue >= aSeries.SplitValue)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                        chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else
            {
                int positionBoundary;
                if (aSeries.SplitType == SliceSplitTypeChart.Position)
                {
                    // Position split: the last SplitValue points go to the second pie, capped at
                    // the point count. Auto uses ceiling(count / 3), so 7 points send the last 3.
                    positionBoundary = (int) aSeries.SplitValue;
                    if (positionBoundary > count)
                    {
                        positionBoundary = count;
                    }
                }
                else // SliceSplitTypeChart.Auto
                {
                    positionBoundary = UtilDrawing.ToCeilingInt(count / 3.0f);
                }

                for (i = 0; i < count; i++)
                {
                    // Points before the boundary stay in the main pie. With 7 points and a
                    // boundary of 3, indices 0 to 3 stay and 4 to 6 move.
                    if (i < count - positionBoundary)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                        chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }

            // set the first point to deputy atPlotArea of the whole data
            if (secondPlotValues.Count == 0)
            {
                // With nothing split off, the virtual slice gets value 0, so the drawing loops
                // skip it, but it still occupies index 0 of both lists.
                firstPlotValues.Insert(0, 0d);
                firstPlotPoints.Insert(0, virtualPoint);
            }
            else
            {
                // The virtual slice carries the second pie's total, and adding that total to
                // firstSum makes the main pie's sweeps include it.
                firstPlotValues.Insert(0, secondSum);
                firstSum += secondSum;
                firstPlotPoints.Insert(0, virtualPoint);
            }

            // render first plot
            double startAngle = firstSum == 0 ? (0) : (-System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            // The main pie starts at minus half the virtual slice's sweep, so that slice is
            // centred on three o'clock: a 25% share sweeps 90 degrees and starts at -45. When the
            // virtual slice is the only entry, the start is 0.
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            double sweepAngle = 0;
            double offsetAngle = 0;
            // Radius of the main pie after reserving room for the series Explosion, as in DrawPie.
            double firstWidth = firstPlotWidth / (1 + aSeries.Explosion / 100f);
            RectangleF firstPlotRect = new RectangleF(
                (float) (XOfCircleFirstPlot - firstWidth),
                (float) (YOfCircleFirstPlot - firstWidth),
                (float) (2 * firstWidth),
                (float) (2 * firstWidth));
            // Counter-clockwise counterpart of startAngle, which TranslatePie needs for the
            // bisector.
            double actualAngle = -startAngle;
            for (i = 0; i < firstPlotValues.Count; i++)
            {
                // Zero-valued entries are skipped completely: they are neither drawn nor given
                // PositionRect or angles.
                if ((double) firstPlotValues[i] == 0)
                {
                    continue;
                }
                // Before the virtual slice is filled, its automatic colour is set to the palette
                // colour at index count, one past the last real point.
                if (i == 0)
                {
                    System.Drawing.Color fullColor = chart.Palette(aSeries.UseExcel4Palette).GetColor(count);
                    if (virtualPoint != null)
                    {
                        virtualPoint.AreaInternal.SetAutomaticForegroundColor(fullColor);
                    }
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                sweepAngle = GetSweepAngle((double) firstPlotValues[i], firstSum);
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.001;
                }
                PointF newRangularCenter = new PointF((float) XOfCircleFirstPlot, (float) YOfCircleFirstPlot);
                GraphicsState gs = null;
                // Exploded main-pie slices are moved with TranslatePie and restored right after
                // filling, as in DrawPie.
                if (chartPoint.Explosion > 0)
                {
                    gs = g.Save();
                    newRangularCenter = TranslatePie(chartPoint, firstPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                }
                GraphicsPath areaPath = new GraphicsPath();
                areaPath.AddPie(
                    firstPlotRect.X,
                    firstPlotRect.Y,
                    firstPlotRect.Width,
                    firstPlotRect.Height,
                    (float) startAngle,
                    (float) sweepAngle);
                RectangleF tRect = GetRectangle(firstPlotRect, startAngle, sweepAngle);
                System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, tRect);
                g.FillPath(brush, areaPath);
                // The brush may be null, so it is disposed only when present.
                if (brush != null)
                {
                    brush.Dispose();
                }
                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gs);
                }
                // The centre (moved when exploded) and the radius, in the same PositionRect layout
                // as the other pie types.
                chartPoint.PositionRect = new RectangleF(
                    (float) newRangularCenter.X,
                    (float) newRangularCenter.Y,
                    (float) firstPlotRect.Width/2,
                    (float) firstPlotRect.Height/2);
                chartPoint.StartAngle = (float) startAngle;
                chartPoint.EndAngle = (float) (startAngle + sweepAngle);
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // draw first plot borders
            startAngle = firstSum == 0 ? (0) : (-System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            actualAngle = -startAngle;
            // Outline pass over the same slices with the same angles; a whole-circle slice is
            // outlined by its arc alone.
            for (i = 0; i < firstPlotValues.Count; i++)
            {
                if ((double) firstPlotValues[i] == 0)
                {
                    continue;
                }

                ChartPointRender2003 chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    sweepAngle = GetSweepAngle((double) firstPlotValues[i], firstSum);
                    if (sweepAngle == 0)
                    {
                        sweepAngle = 0.001;
                    }
                    GraphicsState gs = null;
                    if (chartPoint.Explosion > 0)
                    {
                        gs = g.Save();
                        TranslatePie(chartPoint, firstPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                    }
                    GraphicsPath areaPath = new GraphicsPath();
                    if (sweepAngle == 360)
                    {
                        areaPath.AddArc(firstPlotRect, (float) startAngle, (float) sweepAngle);
                    }
                    else
                    {
                        areaPath.AddPie(
                            firstPlotRect.X,
                            firstPlotRect.Y,
                            firstPlotRect.Width,
                            firstPlotRect.Height,
                            (float) startAngle,
                            (float) sweepAngle);
                    }
                    g.DrawPath(pen, areaPath);
                    if (chartPoint.Explosion > 0)
                    {
                        g.Restore(gs);
                    }
                }

                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // draw second plot
            startAngle = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            // The second pie starts at plus half the virtual slice's sweep, mirroring the main
            // pie's start; a 90-degree virtual slice gives 45.
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }

            // Radius of the second pie, reduced by the series Explosion in the same way as the
            // first.
            double secondWidth = secondPlotWidth / (1 + aSeries.Explosion / 100f);
            RectangleF secondPlotRect = new RectangleF(
                (float) (XOfCircleSecondPlot - secondWidth),
                (float) (YOfCircleSecondPlot - secondWidth),
                (float) (2 * secondWidth),
                (float) (2 * secondWidth));
            // offsetAngle plays the role for the second pie that actualAngle plays for the main
            // pie.
            offsetAngle = -startAngle;
            for (i = 0; i < secondPlotValues.Count; i++)
            {
                if ((double) secondPlotValues[i] == 0)
                {
                    continue;
                }

                ChartPointRender2003 chartPoint = (ChartPointRender2003) secondPlotPoints[i];
                // Second-pie sweeps are shares of secondSum, so the second pie always closes the
                // full circle.
                sweepAngle = GetSweepAngle((double) secondPlotValues[i], secondSum);
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.001;
                }
                PointF newRangularCenter = new PointF((float) XOfCircleSecondPlot, (float) YOfCircleSecondPlot);
                GraphicsState gs = null;
                if (chartPoint.Explosion > 0)
                {
                    gs = g.Save();
                    newRangularCenter = TranslatePie(chartPoint, secondPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), offsetAngle);
                }
                GraphicsPath areaPath = new GraphicsPath();
                areaPath.AddPie(
                    secondPlotRect.X,
                    secondPlotRect.Y,
                    secondPlotRect.Width,
                    secondPlotRect.Height,
                    (float) startAngle,
                    (float) sweepAngle);
                RectangleF tRect = GetRectangle(secondPlotRect, startAngle, sweepAngle);
                using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, tRect))
                {
                    g.FillPath(brush, areaPath);
                }
                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gs);
                }
                chartPoint.PositionRect = new RectangleF(
                    (float) newRangularCenter.X,
                    (float) newRangularCenter.Y,
                    (float) secondPlotRect.Width/2,
                    (float) secondPlotRect.Height/2);
                chartPoint.StartAngle = (float) startAngle;
                chartPoint.EndAngle = (float) (startAngle + sweepAngle);
                startAngle = startAngle + sweepAngle;
                offsetAngle = offsetAngle - sweepAngle;
            }
            // draw 2pd Plot borders and store start angle for series lines
            startAngle = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            offsetAngle = -startAngle;
            // startArray and sweepArray keep each second-pie slice's GDI+ angles for the
            // series-line lookup. Entries of skipped zero slices stay 0 and can never match a
            // lookup.
            double[] startArray = new double[secondPlotValues.Count];
            double[] sweepArray = new double[secondPlotValues.Count];
            for (i = 0; i < secondPlotValues.Count; i++)
            {
                if ((double) secondPlotValues[i] == 0)
                {
                    continue;
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) secondPlotPoints[i];
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    sweepAngle = GetSweepAngle((double) secondPlotValues[i], secondSum);
                    if (sweepAngle == 0)
                    {
                        sweepAngle = 0.001;
                    }
                    GraphicsState gs = null;
                    if (chartPoint.Explosion > 0)
                    {
                        gs = g.Save();
                        TranslatePie(chartPoint, secondPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), offsetAngle);
                    }
                    GraphicsPath areaPath = new GraphicsPath();
                    if (sweepAngle == 360)
                    {
                        areaPath.AddArc(secondPlotRect, (float) startAngle, (float) sweepAngle);
                    }
                    else
                    {
                        areaPath.AddPie(
                            secondPlotRect.X,
                            secondPlotRect.Y,
                            secondPlotRect.Width,
                            secondPlotRect.Height,
                            (float) startAngle,
                            (float) sweepAngle);
                    }
                    g.DrawPath(pen, areaPath);
                    if (chartPoint.Explosion > 0)
                    {
                        g.Restore(gs);
                    }
                }
                // The recorded angles are the unmoved ones, whether or not the slice was exploded.
                startArray[i] = startAngle;
                sweepArray[i] = sweepAngle;
                startAngle = startAngle + sweepAngle;
                offsetAngle = offsetAngle - sweepAngle;
            }
            // draw an empty second plot
            if (secondPlotValues.Count == 0)
            {
                // With no split points, the second pie is a dark grey disc with a black outline 3
                // wide.
                SolidBrush center = new SolidBrush(Color.FromArgb(64, 64, 64));
                g.FillEllipse(center, secondPlotRect.X, secondPlotRect.Y, secondPlotRect.Width, secondPlotRect.Height);
                center.Dispose();
                Aspose.Cells.Internal.Rendering.GarmenixPen blackPen = new Aspose.Cells.Internal.Rendering.GarmenixPen(Color.FromArgb(0, 0, 0), 3);
                g.DrawEllipse(blackPen, secondPlotRect.X, secondPlotRect.Y, secondPlotRect.Width, secondPlotRect.Height);
                blackPen.Dispose();
            }
            // draw Series Lines
            PointF leftUp;
            PointF rightUp;
            double alpha;
            PointF right;

            PointF lastRight;
            float offset;
            PointF right2;
            int positionIndex;
            ChartPointRender2003 chartPoint2;
            float lastOffset;

            double dValue;
            float tOffset;
            double dResult;

            double pointRadian;
            float ftOffset;
            double dtResult;
            // Series lines need the flag, a non-zero main total and at least one split point. The
            // last condition also keeps secondPlotPoints[0] valid for the lookups below.
            if (aSeries.HasSeriesLines && firstSum != 0 && secondPlotValues.Count > 0)
            {
                // Chooses the line shape from the size of the virtual slice. When it spans more
                // than half of the main pie, the lines are the outer common tangents of the two
                // circles; otherwise they start at the two edges of the virtual slice.
                if (System.Math.Abs((double) firstPlotValues[0])/firstSum*2*Math.PI > Math.PI)
                {
                    // right and left
                    alpha = System.Math.Acos((firstWidth - secondWidth)/(XOfCircleSecondPlot - XOfCircleFirstPlot));
                    // Both centres share one y, so alpha = acos((r1 - r2) / d), with d the
                    // horizontal gap between centres, gives the tangent points at plus and minus
                    // alpha on each circle. Radii 100 and 50 with d 300 give acos(1 / 6), about
                    // 80.4 degrees.
                    leftUp = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth*System.Math.Cos(alpha)),
                        (float) (YOfCircleFirstPlot - firstWidth*System.Math.Sin(alpha)));
                    rightUp = new PointF(
                        (float) (XOfCircleSecondPlot + secondWidth*System.Math.Cos(alpha)),
                        (float) (YOfCircleSecondPlot - secondWidth*System.Math.Sin(alpha)));
                    PointF leftDown = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth*System.Math.Cos(-alpha)),
                        (float) (YOfCircleFirstPlot - firstWidth*System.Math.Sin(-alpha)));
                    PointF rightDown = new PointF(
                        (float) (XOfCircleSecondPlot + secondWidth*System.Math.Cos(-alpha)),
                        (float) (YOfCircleSecondPlot - secondWidth*System.Math.Sin(-alpha)));
                    // An exploded virtual slice is centred on three o'clock, so the main-pie ends
                    // shift right by its explosion share of the radius.
                    if (virtualPoint.Explosion > 0)
                    {
                        offset = (float) (firstWidth*virtualPoint.Explosion/100);
                        leftUp.X += offset;
                        leftDown.X += offset;
                    }
                    // On the second pie the lower tangent point sits at GDI+ angle alpha, and the
                    // slice covering that angle decides whether that end moves with an explosion.
                    positionIndex = GetSeriesLineExprosionIndex(startArray, sweepArray, alpha*180/Math.PI);
                    chartPoint2 = (ChartPointRender2003) secondPlotPoints[positionIndex];
                    if (chartPoint2.Explosion > 0)
                    {
                        lastOffset = (float) (secondWidth*chartPoint2.Explosion/100);
                        // Bisector of that slice in counter-clockwise radians, the direction in
                        // which the slice was pushed.
                        pointRadian = (360 - startArray[positionIndex] - sweepArray[positionIndex]/2.0)*System.Math.PI/180%
                                      (System.Math.PI*2);
                        rightDown.X += (float) (lastOffset*Math.Cos(pointRadian));
                        rightDown.Y -= (float) (lastOffset*Math.Sin(pointRadian));
                    }
                    // The upper tangent point sits at GDI+ angle 360 - alpha.
                    positionIndex = GetSeriesLineExprosionIndex(startArray, sweepArray, 360 - alpha*180/Math.PI);
                    chartPoint2 = (ChartPointRender2003) secondPlotPoints[positionIndex];
                    if (chartPoint2.Explosion > 0)
                    {
                        lastOffset = (float) (secondWidth*chartPoint2.Explosion/100);
                        pointRadian = (360 - startArray[positionIndex] - sweepArray[positionIndex]/2.0)*System.Math.PI/180%
                                      (System.Math.PI*2);
                        rightUp.X += (float) (lastOffset*Math.Cos(pointRadian));
                        rightUp.Y -= (float) (lastOffset*Math.Sin(pointRadian));
                    }
                    LineHelperChart2003.RenderLine(g, leftUp, rightUp, aSeries.SeriesLinesInternal);
                    LineHelperChart2003.RenderLine(g, leftDown, rightDown, aSeries.SeriesLinesInternal);
                }
                else
                {
                    // Half the virtual slice's angle, in radians. The lines start at the slice's
                    // two edges, at plus and minus this angle on the main pie.
                    startAngle = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * Math.PI);
                    if (firstPlotValues.Count == 1)
                    {
                        startAngle = 0;
                    }
                    right = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth*System.Math.Cos(startAngle)),
                        (float) (YOfCircleFirstPlot - firstWidth*System.Math.Sin(startAngle)));
                    // Distance from that edge point to the second centre.
                    dValue = System.Math.Sqrt(
                        System.Math.Pow(right.Y - YOfCircleSecondPlot, 2) +
                        System.Math.Pow(right.X - XOfCircleSecondPlot, 2));
                    // Tangent from an outside point: the direction from the second centre toward
                    // the point, combined with acos(r2 / d), the angle between that direction and
                    // the radius to a tangent point. The acos argument stays within range only
                    // while the point lies outside the second circle.
                    alpha = System.Math.Acos((XOfCircleSecondPlot - right.X)/dValue) + System.Math.Acos(secondWidth/dValue);
                    // Upper tangent point on the second pie, at counter-clockwise angle π - alpha.
                    lastRight = new PointF(
                        (float) (XOfCircleSecondPlot + secondWidth*System.Math.Cos(Math.PI - alpha)),
                        (float) (YOfCircleSecondPlot - secondWidth*System.Math.Sin(Math.PI - alpha)));
                    // right2 and left mirror right and lastRight across the shared horizontal
                    // axis; left sits at alpha + π.
                    right2 = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth*System.Math.Cos(-startAngle)),
                        (float) (YOfCircleFirstPlot - firstWidth*System.Math.Sin(-startAngle)));
                    PointF left = new PointF(
                        (float) (XOfCircleSecondPlot + secondWidth*System.Math.Cos(alpha + Math.PI)),
                        (float) (YOfCircleSecondPlot - secondWidth*System.Math.Sin(alpha + Math.PI)));
                    // The main-pie ends get the same explosion shift as in the tangent case.
                    if (virtualPoint.Explosion > 0)
                    {
                        float firstOffset = (float) (firstWidth * virtualPoint.Explosion / 100d);
                        right.X += firstOffset;
                        right2.X += firstOffset;
                    }
                    // GDI+ angle of left: -(alpha + 180) degrees, which is 180 - alpha once 360 is
                    // added.
                    positionIndex = GetSeriesLineExprosionIndex(startArray, sweepArray, 180 - alpha * 180 / Math.PI);
                    chartPoint2 = (ChartPointRender2003) secondPlotPoints[positionIndex];
                    if (chartPoint2.Explosion > 0)
                    {
                        tOffset = (float) (secondWidth*chartPoint2.Explosion/100);
                        dtResult = (360 - startArray[positionIndex] - sweepArray[positionIndex]/2.0)*System.Math.PI/180%
                                   (2*System.Math.PI);
                        left.X += (float) (tOffset*System.Math.Cos(dtResult));
                        left.Y -= (float) (tOffset*System.Math.Sin(dtResult));
                    }
                    // GDI+ angle of lastRight: alpha - 180 degrees, which equals 180 + alpha
                    // modulo 360.
                    positionIndex = GetSeriesLineExprosionIndex(startArray, sweepArray, 180 + alpha*180/Math.PI);
                    chartPoint2 = (ChartPointRender2003) secondPlotPoints[positionIndex];
                    if (chartPoint2.Explosion > 0)
                    {
                        ftOffset = (float) (secondWidth*chartPoint2.Explosion/100);
                        dResult = (360 - startArray[positionIndex] - sweepArray[positionIndex]/2.0)*System.Math.PI/180%
                                  (System.Math.PI*2);
                        lastRight.X += (float) (ftOffset*Math.Cos(dResult));
                        lastRight.Y -= (float) (ftOffset*Math.Sin(dResult));
                    }
                    LineHelperChart2003.RenderLine(g, right, lastRight, aSeries.SeriesLinesInternal);
                    LineHelperChart2003.RenderLine(g, right2, left, aSeries.SeriesLinesInternal);
                }
            }


            // draw data labels
            DataLabelsRender2003 dataLabels = (DataLabelsRender2003) aSeries.DataLabelsInternal;
            // The label pass covers both pies in one index: first the main-pie entries, with the
            // virtual slice at 0, then the split points. The angle runs counter-clockwise from
            // plus half the virtual sweep, so the bisector of the virtual slice's label lands on
            // 0.
            startAngle = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * 180);
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            sweepAngle = 0;
            float chartHeight = chart.Height;
            // A single index covers both lists, so labels are drawn in order: main pie first, then
            // second pie.
            for (i = 0; i < firstPlotValues.Count + secondPlotValues.Count; i++)
            {
                ChartPointRender2003 chartPoint = null;
                if (i < firstPlotValues.Count)
                {
                    chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                }
                else
                {
                    chartPoint = (ChartPointRender2003) secondPlotPoints[i - firstPlotValues.Count];
                }
                // The virtual slice uses index -1, which makes the label helpers fall back to the
                // virtual point, use chart.OtherOfLocalName as its category, and use
                // firstPlotValues[0] as its value.
                int myPosition = chartPoint.Index;
                if (i == 0)
                {
                    myPosition = -1;
                }
                double explosion = 0;
                if (chartPoint != null)
                {
                    dataLabels = chartPoint.DataLabelsInternal;
                    explosion = chartPoint.Explosion/100f;
                }
                float chartWidth;
                // Maximum label text width: 17.5% of the chart width when the label frame has a
                // visible border, 20% otherwise.
                if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
                {
                    chartWidth = chart.Width*0.175f;
                }
                else
                {
                    chartWidth = chart.Width*0.2f;
                }
                double percent;
                double x = 0;
                double y = 0;
                double crossDistance = 0;
                double scale;
                // Main-pie labels use the main radius and sweeps based on firstSum; percentages
                // are always shares of the grand total.
                if (i < firstPlotValues.Count)
                {
                    percent = sum == 0 ? 0 : ((double) firstPlotValues[i] / sum);
                    sweepAngle = firstSum == 0 ? 0 : ((double) firstPlotValues[i] / firstSum * 360);
                    scale = firstWidth;
                    crossDistance = firstWidth * explosion;
                }
                else
                {
                    percent = sum == 0 ? 0 : ((double) secondPlotValues[i - firstPlotValues.Count] / sum);
                    // At the first split point the angle restarts at minus half the virtual sweep,
                    // matching where the second pie began.
                    if (i == firstPlotValues.Count)
                    {
                        startAngle = firstSum == 0
                                         ? (0)
                                         : (-System.Math.Abs((double) firstPlotValues[0]) / firstSum * 180);
                        if (firstPlotValues.Count == 1) startAngle = 0;
                    }
                    sweepAngle = secondSum == 0
                                     ? 0
                                     : ((double) secondPlotValues[i - firstPlotValues.Count] / secondSum * 360);
                    scale = secondWidth;
                    crossDistance = secondWidth * explosion;
                }
                SizeF dlSize = new SizeF(0, 0);
                // The label size is measured before the zero-sweep skip, so it is computed even
                // for labels that are not drawn.
                dlSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, myPosition, percent, chartWidth, chartHeight, (double) firstPlotValues[0]);
                // Zero-sweep labels are skipped, except the virtual slice's, which is rendered
                // even when nothing was split off.
                if (sweepAngle == 0 && i != 0)
                {
                    continue;
                }
                // Bisector in counter-clockwise degrees. FixInsidePosition and FixOutsidePosition
                // use this value to decide how the box sits around its anchor.
                double myActualAngle = (startAngle - sweepAngle / 2.0) % 360;
                double radian = myActualAngle * Math.PI / 180;
                switch (dataLabels.LabelPosition)
                {
                    // Center: halfway out along the bisector plus the explosion offset, with the
                    // box centred on that point. y is raised by half the height because it is
                    // subtracted from the centre afterwards.
                    case LabelPositionTypeChart.Center:
                        double dwFact = (crossDistance + scale*0.5);
                        x = dwFact * Math.Cos(radian);
                        y = dwFact * Math.Sin(radian);
                        x -= dlSize.Width / 2;
                        y += dlSize.Height / 2;
                        break;
                    // InsideEnd: just inside the rim at 0.97 of the radius, with the box turned
                    // inward by FixInsidePosition.
                    case LabelPositionTypeChart.InsideEnd:
                        double dwFact3 = (crossDistance + scale*0.97);
                        x = dwFact3 * Math.Cos(radian);
                        y = dwFact3 * Math.Sin(radian);
                        FixInsidePosition(ref x, ref y, myActualAngle, dlSize);
                        break;
                    // Every other position: just outside the rim at 1.03 of the radius, with the
                    // box turned outward by FixOutsidePosition.
                    default:
                        double dwFact2 = (crossDistance + scale*1.03);
                        x = dwFact2 * Math.Cos(radian);
                        y = dwFact2 * Math.Sin(radian);
                        FixOutsidePosition(ref x, ref y, myActualAngle, dlSize);
                        // if in custom position
                        if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                        {
                            // Custom: a manual X rotates the bisector clockwise by X degrees, and
                            // a manual Y adds radius * Y / 500 to the distance, so a radius of 100
                            // with Y 250 pushes the label 50 further out. FixOutsidePosition still
                            // receives the unrotated angle.
                            if (!dataLabels.ChartFrameInternal.IsXAuto)
                            {
                                radian -= dataLabels.ChartFrameInternal.X*Math.PI/180;
                                radian %= Math.PI*2;
                            }
                            if (!dataLabels.ChartFrameInternal.IsYAuto)
                            {
                                dwFact2 += scale*dataLabels.ChartFrameInternal.Y/500;
                            }
                            x = dwFact2 * Math.Cos(radian);
                            y = dwFact2 * Math.Sin(radian);
                            FixOutsidePosition(ref x, ref y, myActualAngle, dlSize);
                        }
                        break;
                }
                // Offsets are relative to the pie the label belongs to, and the flip turns
                // counter-clockwise coordinates into screen coordinates.
                if (i < firstPlotValues.Count)
                {
                    x = XOfCircleFirstPlot + x;
                    y = YOfCircleFirstPlot - y;
                }
                else
                {
                    x = XOfCircleSecondPlot + x;
                    y = YOfCircleSecondPlot - y;
                }
                RectangleF dlRect = new RectangleF((float) x, (float) y, dlSize.Width, dlSize.Height);
                RenderDataLabels(g, chart, seriesIndex, myPosition, percent, dlRect, (double) firstPlotValues[0]);
                startAngle = startAngle - sweepAngle;
            }
        }

        // Get the index of the second plot which influenced by explosion
        private static int GetSeriesLineExprosionIndex(double[] startAngelArray, double[] sweepArray, double angle)
        {
            // Returns the first slice whose GDI+ range (start, start + sweep] holds angle; a
            // second round adds 360 to catch angles below the first slice's start. Example: slices
            // starting at 45 and sweeping 120, then 240, match nothing for angle 10, but 370
            // matches the second slice, which spans 165 to 405.
            for (int i = 0; i < startAngelArray.Length; i++)
            {
                if (angle > startAngelArray[i]%360 && angle <= startAngelArray[i] + sweepArray[i]%360)
                {
                    return i;
                }
            }
            angle += 360;
            for (int i = 0; i < startAngelArray.Length; i++)
            {
                if (angle > startAngelArray[i]%360 && angle <= startAngelArray[i] + sweepArray[i]%360)
                {
                    return i;
                }
            }
            // When no slice matches, index 0 is returned, so the first split point decides the
            // shift.
            return 0;
        }

        /// <summary>
        /// Draws a bar-of-pie chart. The main pie is built exactly as in DrawPieOfPie, including
        /// the split rules and the virtual slice, while the split points are stacked as rectangles
        /// in a column on the right. Each rectangle's height is its share of secondSum times 2 *
        /// RadiusSecond, so the column is always that tall. Series lines join the virtual slice to
        /// the column's top and bottom corners, and labels are placed separately for the pie and
        /// the column.
        /// </summary>
        private static void DrawBarOfPie(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, SeriesRender2003 aSeries)
        {
            // for radius and position
            int radiusOfFirstPlot = chart.RadiusFirst;
            int radiusOfSecondPlot = chart.RadiusSecond;
            int distanceOfPlots = chart.GapWidthBetween2Plots;
            ChartPointRender2003 virtualPoint = aSeries.VirtualPointInternal;

            // The column's left edge is the right edge of rect minus RadiusSecond, and its width
            // is RadiusSecond.
            int XOfCircleFirstPlot = rect.X + radiusOfFirstPlot;
            int YOfCircleFirstPlot = rect.Y + rect.Height / 2;
            int XOfCircleSecondPlot = rect.X + rect.Width - radiusOfSecondPlot;
            int YOfCircleSecondPlot = rect.Y + rect.Height / 2;

            // for data
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int count = chartPoints.Count;
            System.Collections.ArrayList firstPlotValues = new System.Collections.ArrayList();
            System.Collections.ArrayList firstPlotPoints = new System.Collections.ArrayList();
            System.Collections.ArrayList secondPlotValues = new System.Collections.ArrayList();
            System.Collections.ArrayList secondPlotPoints = new System.Collections.ArrayList();

            double firstSum = 0;
            double secondSum = 0;
            double sum = 0;
            int i;
            for (i = 0; i < count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }

            // j for search second plot type
            int j;

            // classify the data
            if (aSeries.SplitType == SliceSplitTypeChart.Custom)
            {
                // The split rules match DrawPieOfPie: a custom index list, a percentage share, a
                // value threshold, or a position boundary.
                for (i = 0; i < count; i++)
                {
                    for (j = 0; aSeries.SecondPlotPoints != null && j < aSeries.SecondPlotPoints.Length; j++)
                    {
                        if (i == aSeries.SecondPlotPoints[j])
                        {
                            chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                            secondPlotPoints.Add(chartPoints[i]);
                            secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                            secondSum += Math.Abs(chartPoints[i].YValue);
                            break;
                        }
                    }
                    if (aSeries.SecondPlotPoints == null || aSeries.SecondPlotPoints.Length == 0
                        || j == aSeries.SecondPlotPoints.Length)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.PercentValue)
            {
                for (i = 0; i < count; i++)
                {
                    if (chartPoints[i].YValue / sum * 100 >= aSeries.SplitValue)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                        chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.Value)
            {
                for (i = 0; i < count; i++)
                {
                    if (chartPoints[i].YValue >= aSeries.SplitValue)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                        chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            else
            {
                int positionBoundary;
                if (aSeries.SplitType == SliceSplitTypeChart.Position)
                {
                    positionBoundary = (int) aSeries.SplitValue;
                    if (positionBoundary > count)
                    {
                        positionBoundary = count;
                    }
                }
                else
                {
                    positionBoundary = UtilDrawing.ToCeilingInt(count / 3.0f);
                }

                for (i = 0; i < count; i++)
                {
                    if (i < count - positionBoundary)
                    {
                        firstPlotPoints.Add(chartPoints[i]);
                        firstPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        firstSum += Math.Abs(chartPoints[i].YValue);
                    }
                    else
                    {
                          chartPoints.getInternalChartPoint(i).IsSecondaryPlot = true;
                        secondPlotPoints.Add(chartPoints[i]);
                        secondPlotValues.Add(Math.Abs(chartPoints[i].YValue));
                        secondSum += Math.Abs(chartPoints[i].YValue);
                    }
                }
            }
            // set the first point to deputy the whole data
            if (secondPlotValues.Count == 0)
            {
                firstPlotValues.Insert(0, 0d);
                firstPlotPoints.Insert(0, virtualPoint);
            }
            else
            {
                firstPlotValues.Insert(0, secondSum);
                firstSum += secondSum;
                firstPlotPoints.Insert(0, virtualPoint);
            }

            // render first plot
            double startAngle = firstSum == 0 ? (0) : (-System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            // The virtual slice is centred on three o'clock, facing the column.
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            double sweepAngle = 0;
            double offsetAngle = 0;
            double firstWidth = radiusOfFirstPlot / (1 + aSeries.Explosion / 100f);
            RectangleF firstPlotRect = new RectangleF(
                (float) (XOfCircleFirstPlot - firstWidth),
                (float) (YOfCircleFirstPlot - firstWidth),
                (float) (2 * firstWidth),
                (float) (2 * firstWidth));
            double actualAngle = -startAngle;
            for (i = 0; i < firstPlotValues.Count; i++)
            {
                if ((double) firstPlotValues[i] == 0)
                {
                    continue;
                }
                if (i == 0)
                {
                    System.Drawing.Color fullColor = chart.Palette(aSeries.UseExcel4Palette).GetColor(count);
                    if (virtualPoint != null)
                    {
                        virtualPoint.AreaInternal.SetAutomaticForegroundColor(fullColor);
                    }
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                sweepAngle = GetSweepAngle((double) firstPlotValues[i], firstSum);
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.001;
                }
                PointF newRangularCenter = new PointF((float) XOfCircleFirstPlot, (float) YOfCircleFirstPlot);
                GraphicsState gs = null;
                if (chartPoint.Explosion > 0)
                {
                    gs = g.Save();
                    newRangularCenter = TranslatePie(chartPoint, firstPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                }
                GraphicsPath areaPath = new GraphicsPath();
                areaPath.AddPie(
                    firstPlotRect.X,
                    firstPlotRect.Y,
                    firstPlotRect.Width,
                    firstPlotRect.Height,
                    (float) startAngle,
                    (float) sweepAngle);
                RectangleF tRect = GetRectangle(firstPlotRect, startAngle, sweepAngle);
                // Unlike the pie-of-pie fill, the brush here is fitted to the bounds of the slice
                // path itself.
                System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, PalDrawingUtil.GetGraphicsPathBounds(areaPath));
                g.FillPath(brush, areaPath);
                if (brush != null)
                {
                    brush.Dispose();
                }
                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gs);
                }
                chartPoint.PositionRect = new RectangleF(
                    (float) newRangularCenter.X,
                    (float) newRangularCenter.Y,
                    (float) firstPlotRect.Width/2.0f,
                    (float) firstPlotRect.Height/2.0f);
                chartPoint.StartAngle = (float) startAngle;
                chartPoint.EndAngle = (float) (startAngle + sweepAngle);
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // draw first plot borders
            startAngle = firstSum == 0 ? (0) : (-System.Math.Abs((double) firstPlotValues[0]) / firstSum * 360 / 2);
            if (firstPlotValues.Count == 1)
            {
                startAngle = 0;
            }
            actualAngle = -startAngle;
            for (i = 0; i < firstPlotValues.Count; i++)
            {
                if ((double) firstPlotValues[i] == 0)
                {
                    continue;
                }
                if (i == 0)
                {
                    // Before outlining, the virtual slice's automatic line colour is set to black.
                    System.Drawing.Color fullColor = System.Drawing.Color.Black;
                    if (virtualPoint != null)
                    {
                        virtualPoint.BorderInternal.SetAutomaticLineColor(fullColor);
                    }
                }

                ChartPointRender2003 chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal);
                sweepAngle = GetSweepAngle((double) firstPlotValues[i], firstSum);
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.001;
                }
                GraphicsState gs = null;
                if (chartPoint.Explosion > 0)
                {
                    gs = g.Save();
                    TranslatePie(chartPoint, firstPlotRect, startAngle, (float) (sweepAngle == 0 ? 0.01 : sweepAngle), actualAngle);
                }
                GraphicsPath areaPath = new GraphicsPath();
                if (sweepAngle == 360)
                {
                    areaPath.AddArc(firstPlotRect, (float) startAngle, (float) sweepAngle);
                }
                else
                {
                    areaPath.AddPie(
                        firstPlotRect.X,
                        firstPlotRect.Y,
                        firstPlotRect.Width,
                        firstPlotRect.Height,
                        (float) startAngle,
                        (float) sweepAngle);
                }
                g.DrawPath(pen, areaPath);
                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gs);
                }
                if (pen != null)
                {
                    pen.Dispose();
                }
                startAngle = startAngle + sweepAngle;
                actualAngle = actualAngle - sweepAngle;
            }

            // Stacking starts at the top of the column and moves down by each rectangle's height.
            double upPosition = YOfCircleSecondPlot - radiusOfSecondPlot;
            double secondWidth = radiusOfSecondPlot;
            for (i = 0; i < secondPlotValues.Count; i++)
            {
                if ((double) secondPlotValues[i] == 0)
                {
                    continue;
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) secondPlotPoints[i];
                // Share of the column height: with RadiusSecond 60, values 30 and 10 give heights
                // 90 and 30.
                secondWidth = System.Math.Abs((double) secondPlotValues[i]) / secondSum * 2 * radiusOfSecondPlot;
                RectangleF position = new RectangleF(
                    (float) XOfCircleSecondPlot,
                    (float) upPosition,
                    (float) radiusOfSecondPlot,
                    (float) secondWidth);
                using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, position))
                {
                    g.FillRectangle(brush, position);
                }
                using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                {
                    g.DrawRectangle(pen, XOfCircleSecondPlot, (float) upPosition, radiusOfSecondPlot, (float) secondWidth);
                }
                // For bars PositionRect is a real rectangle, unlike the centre-and-radius form
                // used for slices.
                chartPoint.PositionRect = new RectangleF(position.X, position.Y, position.Width, position.Height);
                upPosition += secondWidth;
            }
            // With no split points, the column is a dark grey rectangle 2 * RadiusSecond tall,
            // with a black outline 3 wide.
            if (secondPlotValues.Count == 0)
            {
                RectangleF center = new RectangleF(
                    (float) XOfCircleSecondPlot,
                    (float) upPosition,
                    radiusOfSecondPlot,
                    (float) (2 * radiusOfSecondPlot));
                SolidBrush brush = new SolidBrush(Color.FromArgb(64, 64, 64));
                g.FillRectangle(brush, center.X, center.Y, center.Width, center.Height);
                brush.Dispose();
                using (Aspose.Cells.Internal.Rendering.GarmenixPen blackPen = new Aspose.Cells.Internal.Rendering.GarmenixPen(Color.FromArgb(0, 0, 0), 3))
                {
                    g.DrawRectangle(blackPen, center.X, center.Y, center.Width, center.Height);
                }
            }
            // draw series lines
            if (aSeries.HasSeriesLines && firstSum != 0 && secondPlotValues.Count > 0)
            {
                // Series lines always end at the column's top-left and bottom-left corners.
                PointF leftUp = new PointF((float) XOfCircleSecondPlot, (float) (YOfCircleSecondPlot - radiusOfSecondPlot));
                PointF leftDown = new PointF((float) XOfCircleSecondPlot, (float) (YOfCircleSecondPlot + radiusOfSecondPlot));

                // Large virtual slice: the start points lie at plus and minus alpha on the main
                // circle, where alpha = acos(r1 / d) + asin(r2 / d) and d is the distance from the
                // pie centre to the midpoint of the column's left edge.
                if (System.Math.Abs((double) firstPlotValues[0])/firstSum*2*Math.PI > Math.PI)
                {
                    startAngle = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * Math.PI);
                    if (firstPlotValues.Count == 1)
                    {
                        startAngle = 0;
                    }
                    double distance = System.Math.Sqrt(
                        System.Math.Pow(YOfCircleSecondPlot - YOfCircleFirstPlot, 2) +
                        System.Math.Pow(XOfCircleSecondPlot - XOfCircleFirstPlot, 2));
                    double alpha = System.Math.Acos(firstWidth / distance) + System.Math.Asin(radiusOfSecondPlot / distance);
                    PointF roundPointLeftUp = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth * System.Math.Cos(alpha)),
                        (float) (YOfCircleFirstPlot - firstWidth * System.Math.Sin(alpha)));
                    PointF roundPointLeftDown = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth * System.Math.Cos(-alpha)),
                        (float) (YOfCircleFirstPlot - firstWidth * System.Math.Sin(-alpha)));
                    // Exploded virtual slice: the start points shift right by its explosion share
                    // of the main radius.
                    if (virtualPoint.Explosion > 0)
                    {
                        float offset = (float) (firstWidth*virtualPoint.Explosion/100);
                        roundPointLeftUp.X += offset;
                        roundPointLeftDown.X += offset;
                    }
                    LineHelperChart2003.RenderLine(g, roundPointLeftUp, leftUp, aSeries.SeriesLinesInternal);
                    LineHelperChart2003.RenderLine(g, roundPointLeftDown, leftDown, aSeries.SeriesLinesInternal);
                }
                else
                {
                    // Small virtual slice: the lines start at its two edges, at plus and minus
                    // half its angle.
                    startAngle = System.Math.Abs((double) firstPlotValues[0]) / firstSum * Math.PI;
                    PointF roundPointUp = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth * System.Math.Cos(startAngle)),
                        (float) (YOfCircleFirstPlot - firstWidth * System.Math.Sin(startAngle)));
                    PointF roundPointDown = new PointF(
                        (float) (XOfCircleFirstPlot + firstWidth * System.Math.Cos(-startAngle)),
                        (float) (YOfCircleFirstPlot - firstWidth * System.Math.Sin(-startAngle)));
                    if (virtualPoint.Explosion > 0)
                    {
                        float offset = (float) (firstWidth*virtualPoint.Explosion/100);
                        roundPointUp.X += offset;
                        roundPointDown.X += offset;
                    }

                    LineHelperChart2003.RenderLine(g, roundPointUp, leftUp, aSeries.SeriesLinesInternal);
                    LineHelperChart2003.RenderLine(g, roundPointDown, leftDown, aSeries.SeriesLinesInternal);
                }
            }
            // draw data labels
            DataLabelsRender2003 dataLabels = (DataLabelsRender2003) aSeries.DataLabelsInternal;
            // Main-pie labels: the counter-clockwise angle starts at plus half the virtual sweep,
            // so the bisector of the virtual label is 0.
            double currentWidth = firstSum == 0 ? (0) : (System.Math.Abs((double) firstPlotValues[0]) / firstSum * 180);
            if (firstPlotValues.Count == 1)
            {
                currentWidth = 0;
            }
            sweepAngle = 0;
            float plotHeight = chart.Height;
            for (i = 0; i < firstPlotValues.Count; i++)
            {
                // Zero-valued entries are skipped, except the virtual slice at index 0.
                if ((double) firstPlotValues[i] == 0 && i != 0)
                {
                    continue;
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) firstPlotPoints[i];
                // The virtual slice is labelled through index -1, as in DrawPieOfPie.
                int myIndex = chartPoint.Index;
                if (i == 0)
                {
                    myIndex = -1;
                }
                double firstExpolosion = 0;
                if (chartPoint != null)
                {
                    dataLabels = chartPoint.DataLabelsInternal;
                    firstExpolosion = chartPoint.Explosion/100f;
                }
                float plotWidth;
                if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
                {
                    plotWidth = chart.Width*0.175f;
                }
                else
                {
                    plotWidth = chart.Width*0.2f;
                }
                double percent;
                percent = sum == 0 ? 0 : ((double) firstPlotValues[i] / sum);
                SizeF dlSize1 = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, myIndex, percent, plotWidth, plotHeight, (double) firstPlotValues[0]);
                // current point position
                sweepAngle = firstSum == 0 ? 0 : ((double) firstPlotValues[i] / firstSum * 2 * 180);
                // The label's explosion offset is measured on RadiusFirst, while the placement
                // distances below use firstWidth.
                double myBlankWidth = radiusOfFirstPlot*firstExpolosion;
                double myActualAngle = (currentWidth - sweepAngle / 2.0) % 360;
                double radian = myActualAngle * Math.PI / 180;
                double x = 0;
                double y = 0;
                //current offset
                switch (dataLabels.LabelPosition)
                {
                    case LabelPositionTypeChart.Center:
                        double dwFact = (myBlankWidth + firstWidth*0.5);
                        x = dwFact * Math.Cos(radian);
                        y = dwFact * Math.Sin(radian);
                        x -= dlSize1.Width / 2;
                        y += dlSize1.Height / 2;
                        break;
                    case LabelPositionTypeChart.InsideEnd:
                        double dwFact3 = (myBlankWidth + firstWidth*0.97);
                        x = dwFact3 * Math.Cos(radian);
                        y = dwFact3 * Math.Sin(radian);
                        FixInsidePosition(ref x, ref y, myActualAngle, dlSize1);
                        break;
                    default:
                        double dwFact2 = (myBlankWidth + firstWidth*1.03);
                        x = dwFact2 * Math.Cos(radian);
                        y = dwFact2 * Math.Sin(radian);
                        FixOutsidePosition(ref x, ref y, myActualAngle, dlSize1);
                        // if in custom position
                        if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                        {
                            if (!dataLabels.ChartFrameInternal.IsXAuto)
                            {
                                radian -= dataLabels.ChartFrameInternal.X*Math.PI/180;
                                radian %= Math.PI*2;
                            }
                            if (!dataLabels.ChartFrameInternal.IsYAuto)
                            {
                                dwFact2 += firstWidth*dataLabels.ChartFrameInternal.Y/500;
                            }
                            x = dwFact2 * Math.Cos(radian);
                            y = dwFact2 * Math.Sin(radian);
                            FixOutsidePosition(ref x, ref y, myActualAngle, dlSize1);
                        }
                        break;
                }
                x = XOfCircleFirstPlot + x;
                y = YOfCircleFirstPlot - y;
                RectangleF dlRect = new RectangleF((float) x, (float) y, dlSize1.Width, dlSize1.Height);
                RenderDataLabels(g, chart, seriesIndex, myIndex, percent, dlRect, (double) firstPlotValues[0]);

                currentWidth = currentWidth - sweepAngle;
            }
            // Column labels restart at the column top and walk down by the same heights used for
            // the bars.
            upPosition = YOfCircleSecondPlot - radiusOfSecondPlot;
            // Resets to the series-level labels; each visited point then replaces this with its
            // own.
            dataLabels = (DataLabelsRender2003) aSeries.DataLabelsInternal;
            for (i = 0; i < secondPlotValues.Count; i++)
            {
                if ((double) secondPlotValues[i] == 0)
                {
                    continue;
                }
                ChartPointRender2003 chartPoint = (ChartPointRender2003) secondPlotPoints[i];
                int myIndex = chartPoint.Index;
                if (chartPoint != null)
                {
                    dataLabels = chartPoint.DataLabelsInternal;
                }
                float plotWidth;
                if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
                {
                    plotWidth = chart.Width*0.175f;
                }
                else
                {
                    plotWidth = chart.Width*0.2f;
                }
                // Same height formula as the bars, so each label lines up with its own rectangle.
                secondWidth = System.Math.Abs((double) secondPlotValues[i]) / secondSum * 2 * radiusOfSecondPlot;
                double x = XOfCircleSecondPlot;
                double y = upPosition;
                upPosition += secondWidth;
                double secondPercent = sum == 0 ? 0 : ((double) secondPlotValues[i] / sum);
                // Column percentages are shares of the grand total, like the pie's.
                SizeF dlSize1 = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, myIndex, secondPercent, plotWidth, plotHeight, (double) firstPlotValues[0]);
                // place the data labels
                switch (dataLabels.LabelPosition)
                {
                    // Center: the box is centred in its bar both ways.
                    case LabelPositionTypeChart.Center:
                        x += (radiusOfSecondPlot - dlSize1.Width) / 2.0f;
                        y += (secondWidth - dlSize1.Height) / 2.0f;
                        break;
                    // InsideEnd: the box is centred horizontally at the bar's top edge.
                    case LabelPositionTypeChart.InsideEnd:
                        x += (radiusOfSecondPlot - dlSize1.Width) / 2.0f;
                        break;
                    default:
                        // Other positions: 1 beyond the column's right edge, centred vertically on
                        // the bar.
                        x = x + radiusOfSecondPlot + 1.0f;
                        y += (secondWidth - dlSize1.Height) / 2.0f;
                        break;
                }
                RectangleF dlPosition1 = new RectangleF((float) x, (float) y, dlSize1.Width, dlSize1.Height);
                RenderDataLabels(g, chart, seriesIndex, myIndex, secondPercent, dlPosition1, (double) firstPlotValues[0]);
            }
        }

        // Render the doughnut chart which not exploded
        private static void DrawDoughnut(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, System.Collections.IList list)
        {
            // Draws one ring per series, with the first series of the list innermost, all using
            // the first series' AngleOfFirstSlice and DoughnutHoleSize. The space between the hole
            // and the outer radius is split evenly into rings. Each slice is closed as an inner
            // arc, a radial line, a reversed outer arc and a radial line back. Only the outermost
            // ring honours per-point Explosion, by moving the ring centre along the slice
            // bisector. Labels follow in a second loop, at each ring's middle radius.
            SeriesRender2003 firstSeries = (SeriesRender2003) list[0];
            int startAngle = firstSeries.AngleOfFirstSlice;
            int doughnutHoleSize = firstSeries.DoughnutHoleSize;
            // Outer radius from the width only: width 200 gives 100, so rect is treated as square.
            double radius = (rect.Width) / 2.0;
            double innerRadius = radius * doughnutHoleSize / 100.0;
            // Ring thickness. Hole size 50 with two series gives an inner radius of 50 and rings
            // 25 thick, the first from 50 to 75 and the second from 75 to 100.
            double blank = (radius - innerRadius) / list.Count;
            double cx = rect.X + rect.Width / 2.0;
            double cy = rect.Y + rect.Height / 2.0;
            // position starts as the hole's bounding square, rect shrunk by the ring band on every
            // side, and grows by blank after each ring.
            RectangleF position = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            position.X += (float) (radius - innerRadius);
            position.Y += (float) (radius - innerRadius);
            position.Width -= 2 * (float) (radius - innerRadius);
            position.Height -= 2 * (float) (radius - innerRadius);
            double innerR = innerRadius;
            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2003 nSeries = (SeriesRender2003) list[i];
                int seriesIndex = nSeries.Index;
                double sum = 0;
                ChartPointCollectionRender2003 chartPoints = nSeries.PointsInternal;
                int j;
                for (j = 0; j < chartPoints.Count; j++)
                {
                    sum += Math.Abs(chartPoints[j].YValue);
                }
                // GDI+ start angle of the first slice; AngleOfFirstSlice 0 gives -90, twelve
                // o'clock.
                double startAngle1 = startAngle - 90;
                double sweepAngle = 0;
                for (j = 0; j < chartPoints.Count; j++)
                {
                    ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(j);
                    // Zero values are skipped, so they get no geometry and do not shift later
                    // slices.
                    if (chartPoints[j].YValue == 0)
                    {
                        continue;
                    }
                    sweepAngle = GetSweepAngle(chartPoints[j].YValue, sum);
                    if (sweepAngle == 0)
                    {
                        sweepAngle = 0.001;
                    }
                    // Outermost ring only: the slice's ring is recentred radius * Explosion / 100
                    // along its bisector, and position is rebuilt around the new centre with the
                    // current inner radius.
                    if (i == list.Count - 1)
                    {
                        //exploded
                        double radian = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                        double btwDist = radius * chartPoint.Explosion / 100;
                        double dataLabelX = btwDist * Math.Cos(radian);
                        double dataLabelY = btwDist * Math.Sin(radian);
                        cx = rect.X + rect.Width / 2.0 + dataLabelX;
                        cy = rect.Y + rect.Height / 2.0 - dataLabelY;
                        position.X = (float) (cx - innerR);
                        position.Y = (float) (cy - innerR);
                        position.Width = (float) (2 * innerR);
                        position.Height = (float) (2 * innerR);
                    }

                    GraphicsPath path = new GraphicsPath();

                    RectangleF innerP = UtilDrawing.DeepClone(position);
                    path.AddArc(innerP, (float) startAngle1, (float) sweepAngle);
                    // Converts the GDI+ end angle into counter-clockwise radians to find where the
                    // closing radial line meets both circles.
                    double repoint = (360 - startAngle1 - sweepAngle) * Math.PI / 180;
                    double innerPointX = innerR * Math.Cos(repoint);
                    double innerPointY = innerR * Math.Sin(repoint);
                    innerPointX = cx + innerPointX;
                    innerPointY = cy - innerPointY;
                    PointF oP1 = new PointF((float) innerPointX, (float) innerPointY);
                    double outPointX = (innerR + blank) * Math.Cos(repoint);
                    double outPointY = (innerR + blank) * Math.Sin(repoint);
                    outPointX = cx + outPointX;
                    outPointY = cy - outPointY;
                    PointF oP2 = new PointF((float) outPointX, (float) outPointY);
                    path.AddLine(oP1, oP2);
                    RectangleF innerP2 = UtilDrawing.DeepClone(position);
                    innerP2.X -= (float) blank;
                    innerP2.Y -= (float) blank;
                    innerP2.Width += 2 * (float) blank;
                    innerP2.Height += 2 * (float) blank;
                    // The outer arc runs backwards from the end angle, so the path goes around the
                    // slice without crossing itself.
                    path.AddArc(innerP2, (float) (startAngle1 + sweepAngle), -(float) sweepAngle);
                    repoint = (360 - startAngle1) * Math.PI / 180;
                    innerPointX = innerR * Math.Cos(repoint);
                    innerPointY = innerR * Math.Sin(repoint);
                    innerPointX = cx + innerPointX;
                    innerPointY = cy - innerPointY;
                    PointF iP1 = new PointF((float) innerPointX, (float) innerPointY);
                    outPointX = (innerR + blank) * Math.Cos(repoint);
                    outPointY = (innerR + blank) * Math.Sin(repoint);
                    outPointX = cx + outPointX;
                    outPointY = cy - outPointY;
                    PointF iP2 = new PointF((float) outPointX, (float) outPointY);
                    path.AddLine(iP2, iP1);
                    path.CloseFigure();
                    RectangleF pathRect = PalDrawingUtil.GetGraphicsPathBounds(path);
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, pathRect))
                    {
                        g.FillPath(brush, path);
                    }
                    using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                    {
                        g.DrawPath(pen, path);
                    }
                    // PositionRect holds the ring centre and the outer radius; InnerR keeps the
                    // inner radius.
                    chartPoint.PositionRect = new RectangleF(
                        (float) (innerP2.X + innerP2.Width/2.0),
                        (float) (innerP2.Y + innerP2.Height/2.0),
                        (float) (innerP2.Width/2.0),
                        (float) (innerP2.Height/2.0));
                    chartPoint.InnerR = (float) (innerP.Width/2.0);
                    chartPoint.StartAngle = (float) startAngle1;
                    chartPoint.EndAngle = (float) (startAngle1 + sweepAngle);
                    startAngle1 = startAngle1 + sweepAngle;
                }
                // The next ring starts where this one ended.
                innerR += blank;
                position.X -= (float) blank;
                position.Y -= (float) blank;
                position.Width += 2 * (float) blank;
                position.Height += 2 * (float) blank;
            }

            // Draw the data labels and legend keys
            // ------------------------------------
            // Short for data labels
            float chartWidth;
            // Label width limit: the outer diameter when the plot-area X is automatic, otherwise
            // 20% of the chart width.
            if (chart.PlotAreaInternal.IsXAuto)
            {
                chartWidth = (float) (2 * radius);
            }
            else
            {
                chartWidth = chart.Width*0.2f;
            }
            float chartHeight = chart.Height;
            for (int k = 0; k < list.Count; k++)
            {
                SeriesRender2003 nSeries = (SeriesRender2003) list[k];
                int seriesIndex = nSeries.Index;
                ChartPointCollectionRender2003 chartPoints = nSeries.PointsInternal;
                // Same angle walk as the drawing loop, but zero values are not skipped, so
                // zero-valued points still get a label at their start angle.
                double startAngle1 = startAngle - 90;
                double sweepAngle = 0;
                double sum = 0;

                // Summarize the sum of value arrays
                for (int l = 0; l < chartPoints.Count; l++)
                {
                    sum += Math.Abs(chartPoints[l].YValue);
                }
                for (int m = 0; m < chartPoints.Count; m++)
                {
                    ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(m);
                    DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                    double percent = sum == 0 ? 0 : (Math.Abs(chartPoint.YValue) / sum);
                    // Doughnut label sizes use the point index directly and pass 0 as otherValue.
                    SizeF dlSize1 = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, m, percent, chartWidth, chartHeight, 0);
                    sweepAngle = GetSweepAngle(chartPoints[m].YValue, sum);
                    // Outermost ring: labels follow the slice's moved centre. Other rings use the
                    // current values of cx and cy.
                    if (k == list.Count - 1)
                    {
                        //exploded
                        double radian = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                        double btwDist = radius * chartPoints[m].Explosion / 100;
                        double dataLabelX = btwDist * Math.Cos(radian);
                        double dataLabelY = btwDist * Math.Sin(radian);
                        cx = rect.X + rect.Width / 2.0 + dataLabelX;
                        cy = rect.Y + rect.Height / 2.0 - dataLabelY;
                    }
                    double xPoint;
                    double yPoint;
                    double dlAngle = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                    // Middle radius of ring k is innerRadius + blank * k + blank / 2; with the
                    // numbers above, ring 1 labels sit at 87.5.
                    double dlRadius = blank * k + (blank / 2.0 + innerRadius);
                    xPoint = dlRadius * Math.Cos(dlAngle);
                    yPoint = dlRadius * Math.Sin(dlAngle);
                    // Custom: X rotates the label angle clockwise by X degrees, and Y scales the
                    // distance by 1 + Y / 500.
                    if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                    {
                        if (!dataLabels.ChartFrameInternal.IsXAuto)
                        {
                            dlAngle -= dataLabels.ChartFrameInternal.X * Math.PI / 180;
                            dlAngle %= Math.PI * 2;
                        }
                        if (!dataLabels.ChartFrameInternal.IsYAuto)
                        {
                            dlRadius += dlRadius * dataLabels.ChartFrameInternal.Y / 500;
                        }
                        xPoint = dlRadius * Math.Cos(dlAngle);
                        yPoint = dlRadius * Math.Sin(dlAngle);
                    }
                    xPoint = cx + xPoint;
                    yPoint = cy - yPoint;
                    // The label box is centred on the computed point.
                    xPoint = xPoint - dlSize1.Width / 2;
                    yPoint = yPoint - dlSize1.Height / 2;
                    RectangleF dlRect = new RectangleF((float) xPoint, (float) yPoint, dlSize1.Width, dlSize1.Height);
                    RenderDataLabels(g, chart, seriesIndex, m, percent, dlRect, 0);
                    startAngle1 = startAngle1 + sweepAngle;
                }
            }
        }

        /// <summary>
        /// Draws rings and labels the same way as DrawDoughnut, with two differences. The outer
        /// radius is first reduced by the first series' Explosion, so moved slices stay inside
        /// rect, and the hole square is built directly around the centre. The label loop resets the
        /// centre before it starts.
        /// </summary>
        private static void DrawDoughnutExploded(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, System.Collections.IList list)
        {

            SeriesRender2003 firstSeries = (SeriesRender2003) list[0];
            int startAngle = firstSeries.AngleOfFirstSlice;
            int doughnutHoleSize = firstSeries.DoughnutHoleSize;
            // Width 200 with Explosion 25 gives an outer radius of 80 instead of 100.
            double radius = (rect.Width) / 2.0 / (1 + firstSeries.Explosion / 100.0);
            double innerRadius = radius * doughnutHoleSize / 100.0;
            double blank = (radius - innerRadius) / list.Count;
            double cx = rect.X + rect.Width / 2.0;
            double cy = rect.Y + rect.Height / 2.0;
            double innerR = innerRadius;
            // The hole square is built from innerRadius around the centre point, independent of
            // rect's height.
            RectangleF position = new RectangleF();
            position.X = (float) (cx - innerR);
            position.Y = (float) (cy - innerR);
            position.Width = (float) (2 * innerR);
            position.Height = (float) (2 * innerR);

            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2003 nSeries = (SeriesRender2003) list[i];
                int seriesIndex = nSeries.Index;
                double sum = 0;
                ChartPointCollectionRender2003 chartPoints = nSeries.PointsInternal;
                int j;
                for (j = 0; j < chartPoints.Count; j++)
                {
                    sum += Math.Abs(chartPoints[j].YValue);
                }
                double startAngle1 = startAngle - 90;
                double sweepAngle = 0;
                for (j = 0; j < chartPoints.Count; j++)
                {
                    ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(j);
                    if (chartPoints[j].YValue == 0)
                    {
                        continue;
                    }
                    sweepAngle = GetSweepAngle(chartPoints[j].YValue, sum);
                    if (sweepAngle == 0)
                    {
                        sweepAngle = 0.001;
                    }
                    // Outermost-ring recentring as in DrawDoughnut, now measured against the
                    // reduced radius.
                    if (i == list.Count - 1)
                    {
                        //exploded
                        double radian = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                        double btwDist = radius * chartPoint.Explosion / 100;
                        double dataLabelX = btwDist * Math.Cos(radian);
                        double dataLabelY = btwDist * Math.Sin(radian);
                        cx = rect.X + rect.Width / 2.0 + dataLabelX;
                        cy = rect.Y + rect.Height / 2.0 - dataLabelY;
                        position.X = (float) (cx - innerR);
                        position.Y = (float) (cy - innerR);
                        position.Width = (float) (2 * innerR);
                        position.Height = (float) (2 * innerR);
                    }

                    GraphicsPath path = new GraphicsPath();

                    RectangleF innerP = UtilDrawing.DeepClone(position);
                    path.AddArc(innerP, (float) startAngle1, (float) sweepAngle);
                    double repoint = (360 - startAngle1 - sweepAngle) * Math.PI / 180;
                    double innerPointX = innerR * Math.Cos(repoint);
                    double innerPointY = innerR * Math.Sin(repoint);
                    innerPointX = cx + innerPointX;
                    innerPointY = cy - innerPointY;
                    PointF oP1 = new PointF((float) innerPointX, (float) innerPointY);
                    double outPointX = (innerR + blank) * Math.Cos(repoint);
                    double outPointY = (innerR + blank) * Math.Sin(repoint);
                    outPointX = cx + outPointX;
                    outPointY = cy - outPointY;
                    PointF oP2 = new PointF((float) outPointX, (float) outPointY);
                    path.AddLine(oP1, oP2);
                    RectangleF innerP2 = UtilDrawing.DeepClone(position);
                    innerP2.X -= (float) blank;
                    innerP2.Y -= (float) blank;
                    innerP2.Width += 2 * (float) blank;
                    innerP2.Height += 2 * (float) blank;
                    path.AddArc(innerP2, (float) (startAngle1 + sweepAngle), -(float) sweepAngle);
                    repoint = (360 - startAngle1) * Math.PI / 180;
                    innerPointX = innerR * Math.Cos(repoint);
                    innerPointY = innerR * Math.Sin(repoint);
                    innerPointX = cx + innerPointX;
                    innerPointY = cy - innerPointY;
                    PointF iP1 = new PointF((float) innerPointX, (float) innerPointY);
                    outPointX = (innerR + blank) * Math.Cos(repoint);
                    outPointY = (innerR + blank) * Math.Sin(repoint);
                    outPointX = cx + outPointX;
                    outPointY = cy - outPointY;
                    PointF iP2 = new PointF((float) outPointX, (float) outPointY);
                    path.AddLine(iP2, iP1);
                    path.CloseFigure();
                    RectangleF pathRect = PalDrawingUtil.GetGraphicsPathBounds(path);
                    using (System.Drawing.Brush brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, pathRect))
                    {
                        g.FillPath(brush, path);
                    }
                    using (Aspose.Cells.Internal.Rendering.GarmenixPen pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
                    {
                        g.DrawPath(pen, path);
                    }
                    chartPoint.PositionRect = new RectangleF(
                        (float) (innerP2.X + innerP2.Width/2.0),
                        (float) (innerP2.Y + innerP2.Height/2.0),
                        (float) (innerP2.Width/2.0),
                        (float) (innerP2.Height/2.0));
                    chartPoint.InnerR = (float) (innerP.Width/2.0);
                    chartPoint.StartAngle = (float) startAngle1;
                    chartPoint.EndAngle = (float) (startAngle1 + sweepAngle);
                    startAngle1 = startAngle1 + sweepAngle;
                }
                innerR = innerR + blank;
                position.X -= (float) blank;
                position.Y -= (float) blank;
                position.Width += 2 * (float) blank;
                position.Height += 2 * (float) blank;
            }

            // Draw the data labels and legend keys
            // ------------------------------------
            cx = rect.X + rect.Width / 2.0;
            // Labels start from the unmoved centre; the outermost ring still moves it for each
            // point below.
            cy = rect.Y + rect.Height / 2.0;
            float chartWidth;
            // After the ring loop innerR equals the outer radius, so the automatic limit is the
            // outer diameter.
            if (chart.PlotAreaInternal.IsXAuto)
            {
                chartWidth = (float) (2 * innerR);
            }
            else
            {
                chartWidth = chart.Width*0.2f;
            }
            float chartHeight = chart.Height;
            for (int k = 0; k < list.Count; k++)
            {
                SeriesRender2003 nSeries = (SeriesRender2003) list[k];
                int seriesIndex = nSeries.Index;
                ChartPointCollectionRender2003 chartPoints = nSeries.PointsInternal;
                double startAngle1 = startAngle - 90;
                double sweepAngle = 0;
                double sum = 0;

                // Summarize the sum of value arrays
                for (int l = 0; l < chartPoints.Count; l++)
                {
                    sum += Math.Abs(chartPoints[l].YValue);
                }
                for (int m = 0; m < chartPoints.Count; m++)
                {
                    ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(m);
                    DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                    double percent = sum == 0 ? 0 : (Math.Abs(chartPoint.YValue) / sum);
                    SizeF dlSize1 = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, m, percent, chartWidth, chartHeight, 0);
                    sweepAngle = GetSweepAngle(chartPoints[m].YValue, sum);
                    if (k == list.Count - 1)
                    {
                        //exploded
                        double radian = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                        double btwDist = radius * chartPoints[m].Explosion / 100;
                        double dataLabelX = btwDist * Math.Cos(radian);
                        double dataLabelY = btwDist * Math.Sin(radian);
                        cx = rect.X + rect.Width / 2.0 + dataLabelX;
                        cy = rect.Y + rect.Height / 2.0 - dataLabelY;
                    }
                    double xPoint;
                    double yPoint;
                    // Middle radius of ring k, the same as in DrawDoughnut.
                    double dlRadius = innerRadius + blank * k + blank / 2.0;
                    double localAngle = (360 - startAngle1 - sweepAngle / 2.0) * Math.PI / 180;
                    xPoint = dlRadius * Math.Cos(localAngle);
                    yPoint = dlRadius * Math.Sin(localAngle);
                    if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                    {
                        if (!dataLabels.ChartFrameInternal.IsXAuto)
                        {
                            localAngle -= dataLabels.ChartFrameInternal.X * Math.PI / 180;
                            localAngle %= Math.PI * 2;
                        }
                        if (!dataLabels.ChartFrameInternal.IsYAuto)
                        {
                            dlRadius += dlRadius * dataLabels.ChartFrameInternal.Y / 500;
                        }
                        xPoint = dlRadius * Math.Cos(localAngle);
                        yPoint = dlRadius * Math.Sin(localAngle);
                    }
                    xPoint = cx + xPoint;
                    yPoint = cy - yPoint;
                    xPoint = xPoint - dlSize1.Width / 2;
                    yPoint = yPoint - dlSize1.Height / 2;
                    RectangleF dlRect = new RectangleF((float) xPoint, (float) yPoint, dlSize1.Width, dlSize1.Height);
                    RenderDataLabels(g, chart, seriesIndex, m, percent, dlRect, 0);
                    startAngle1 = startAngle1 + sweepAngle;
                }
            }
        }

        /// <summary>
        /// Lays out the labels of a flat or exploded pie and shrinks rectPlot so that labels
        /// outside crossing groups fit inside it. With an automatic plot-area X, it measures how
        /// far such labels stick out, tries a pie reduced by that amount (at most 30% of the width
        /// per side) to find which labels cross, and shrinks rectPlot by the overstep of the
        /// remaining labels. It then places labels for the final rectangle and runs up to 10
        /// rounds: default leader lines for crossing labels, moving crossing groups apart, then
        /// leader lines for the moved labels.
        /// </summary>
        internal static void AdjustPieRectByDataLabel(AbstractGraphics g, ChartRender2003 chart, ref Rectangle rectPlot, SeriesRender2003 aSeries)
        {
            // Calcualte the dataLabels rects and show them directly.
            CalculateDataLabel(g, chart, rectPlot, aSeries);

            // Overstep this range of pie plot area
            System.Collections.ArrayList listCross;

            // The pie can shrink only when the plot-area X is automatic; otherwise the labels are
            // fitted around the rectangle as given.
            if (aSeries.Chart.PlotAreaInternal.IsXAuto)
            {
                // Leave appropriate position for data labels to show.
                float offset = 0;
                offset = CalculateOffset(rectPlot, aSeries);
                // Capped at 30% of the width per side: width 300 with an overstep of 120 is cut to
                // 90, leaving a trial pie 120 wide.
                if (offset > rectPlot.Width*0.3)
                {
                    offset = rectPlot.Width*0.3f;
                }
                RectangleF rtPie;
                rtPie = new RectangleF();
                // rtPie is the trial pie rectangle, shrunk equally on every side.
                rtPie.X = rectPlot.X + offset;
                rtPie.Width = rectPlot.Width - 2 * offset;
                rtPie.Y = rectPlot.Y + offset;
                rtPie.Height = rectPlot.Height - 2 * offset;

                // Recaculate the position of data labels according to the new pie rect.
                CalculateDataLabel(g, chart, rtPie, aSeries);
                // Crossing groups are found for labels placed around the trial pie but tested
                // against the full rectangle; the labels are then laid out again for the full
                // rectangle before measuring.
                listCross = GetCrossCollections(aSeries, rectPlot);
                // Recaculate the position of data labels according to the new pie rect.
                CalculateDataLabel(g, chart, rectPlot, aSeries);

                // Recalculate the when data labels overstep the maxRect
                float extraOffset = 0;
                // Only labels outside every crossing group count toward the extra inset.
                for (int i = 0; i < aSeries.PointsInternal.Count; i++)
                {
                    bool isCross = false;
                    for (int j = 0; j < listCross.Count; j++)
                    {
                        System.Collections.ArrayList aList = (System.Collections.ArrayList) listCross[j];
                        for (int m = 0; m < aList.Count; m++)
                        {
                            if ((int) aList[m] == i)
                            {
                                isCross = true;
                                break;
                            }
                        }
                        if (isCross)
                        {
                            break;
                        }
                    }
                    if (!isCross)
                    {
                        ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(i);
                        DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;

                        if (dataLabels.LabelPosition == LabelPositionTypeChart.Auto ||
                            dataLabels.LabelPosition == LabelPositionTypeChart.OutsideEnd)
                            GetOverstep(rectPlot, dataLabels.TempRect, ref extraOffset);

                        else if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                            GetOverstep(rectPlot, dataLabels.DefaultOutSideRect, ref extraOffset);
                    }
                }
                if (extraOffset > rectPlot.Width*0.3)
                {
                    extraOffset = rectPlot.Width*0.3f;
                }
                // The inset is truncated to whole units and applied equally to every side.
                rectPlot.X += (int) extraOffset;
                rectPlot.Width -= (int) (2 * extraOffset);
                rectPlot.Y += (int) extraOffset;
                rectPlot.Height -= (int) (2 * extraOffset);
            }

            // Final layout for the settled rectangle; later steps move TempRect starting from
            // here.
            CalculateDataLabel(g, chart, rectPlot, aSeries);
            // Leader lengths are based on half the plot width, taken as the pie radius.
            AddLeaderForCustom(aSeries, (double) rectPlot.Width / 2f);

            listCross = GetCrossCollections(aSeries, rectPlot);
            // At most 10 rounds, and none when no labels cross.
            for (int l = 0; l < 10 && listCross.Count > 0; l++)
            {
                AddDefaultLeaderLine(aSeries, (double) rectPlot.Width/2, listCross);

                // Copy the collections to let them survive
                System.Collections.ArrayList listCross1 = new System.Collections.ArrayList();
                // The copies keep this round's crossing groups for AddLeaderLine, separate from
                // the list passed to AdjustLeaderLine.
                for (int m = 0; m < listCross.Count; m++)
                {
                    System.Collections.ArrayList originalList = (System.Collections.ArrayList) listCross[m];
                    System.Collections.ArrayList aList = new System.Collections.ArrayList();
                    for (int j = 0; j < originalList.Count; j++)
                    {
                        aList.Add(originalList[j]);
                    }
                    listCross1.Add(aList);
                }

                // Move data labels to make them never overlap.
                System.Collections.ArrayList listCancel = new System.Collections.ArrayList();
                // Moves each crossing group apart inside the chart's PieBlankRect; labels put in
                // listCancel are reset to their original place.
                AdjustLeaderLine(aSeries, listCross, rectPlot, rectPlot, listCancel);

                // Add leader line to some data labels to make them look better.
                AddLeaderLine(aSeries, (double) rectPlot.Width/2, listCross1, listCancel);

                // Stop when every crossing label has been cancelled
                listCross = GetCrossCollections(aSeries, rectPlot);
                // Counts the labels still in crossing groups. AdjustOneList adds nothing to
                // listCancel, so the early return happens only when no crossing remains.
                int aCount = 0;

                foreach (System.Collections.ArrayList aList in listCross)
                {
                    aCount += aList.Count;
                }
                // Equal counts end the rounds early; otherwise the loop continues with the new
                // crossing groups.
                if (listCancel.Count == aCount)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Integer-rectangle overload of the float version below.
        /// </summary>
        internal static float CalculateOffset(Rectangle rectPlot, SeriesRender2003 aSeries)
        {
            RectangleF rtPlot = new RectangleF(rectPlot.X, rectPlot.Y, rectPlot.Width, rectPlot.Height);
            return CalculateOffset(rtPlot, aSeries);
        }

        /// <summary>
        /// Returns the largest distance by which any label outside the crossing groups sticks out
        /// of rectPlot on any side, or 0 when all fit. Auto and OutsideEnd labels are measured at
        /// TempRect, and Custom labels at DefaultOutSideRect, the place they would have without
        /// manual offsets. Other positions are ignored.
        /// </summary>
        internal static float CalculateOffset(RectangleF rectPlot, SeriesRender2003 aSeries)
        {
            System.Collections.ArrayList listCross = GetCrossCollections(aSeries, rectPlot);
            float offset = 0;
            for (int i = 0; i < aSeries.PointsInternal.Count; i++)
            {
                bool isCross = false;
                for (int j = 0; j < listCross.Count; j++)
                {
                    System.Collections.ArrayList aList = (System.Collections.ArrayList) listCross[j];
                    for (int m = 0; m < aList.Count; m++)
                    {
                        if ((int) aList[m] == i)
                        {
                            isCross = true;
                            break;
                        }
                    }
                    if (isCross)
                    {
                        break;
                    }
                }
                if (!isCross)
                {
                    ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(i);
                    DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                    if (dataLabels.LabelPosition == LabelPositionTypeChart.Auto ||
                        dataLabels.LabelPosition == LabelPositionTypeChart.OutsideEnd)
                        GetOverstep(rectPlot, dataLabels.TempRect, ref offset);
                    else if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                        GetOverstep(rectPlot, dataLabels.DefaultOutSideRect, ref offset);
                }
            }
            return offset;
        }

        /// <summary>
        /// Integer-rectangle overload of the float version below.
        /// </summary>
        internal static void CalculateDataLabel(AbstractGraphics g, ChartRender2003 chart, Rectangle rect, SeriesRender2003 aSeries)
        {
            RectangleF rtRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            CalculateDataLabel(g, chart, rtRect, aSeries);
        }

        /// <summary>
        /// Computes every label's size and default box for a pie drawn in rect. It writes Radian,
        /// LeaderLineStart, TempRect and OriginalRect onto each point's labels, plus
        /// DefaultOutSideRect for positions other than Center and InsideEnd. Boxes are placed along
        /// the slice bisector, inside or outside the rim, and turned by FixInsidePosition or
        /// FixOutsidePosition so they do not cover the anchor point. The radius is half the rect
        /// width.
        /// </summary>
        internal static void CalculateDataLabel(AbstractGraphics g, ChartRender2003 chart, RectangleF rect, SeriesRender2003 aSeries)
        {
            int seriesIndex = aSeries.Index;
            double sum = 0;
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int i;
            for (i = 0; i < chartPoints.Count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }
            double XOfCircleCenter = rect.X + rect.Width / 2.0;
            double YOfCircleCenter = rect.Y + rect.Height / 2.0;
            // Counter-clockwise running angle; each label's bisector is actualAngle - sweep / 2.
            double actualAngle = 90 - aSeries.AngleOfFirstSlice;
            double sweepAngle = 0;
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;

                // Text width limit: 17.5% of the chart width with a visible label border, 20%
                // otherwise.
                float chartWidth;
                if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
                {
                    chartWidth = chart.Width*0.175f;
                }
                else
                {
                    chartWidth = chart.Width*0.2f;
                }
                float chartHeight = chart.Height;
                double percent = sum == 0 ? 0 : Math.Abs(chartPoints[i].YValue) / sum;
                SizeF dlSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, i, percent, chartWidth, chartHeight, 0);
                sweepAngle = GetSweepAngle(chartPoints[i].YValue, sum);
                double myActualAngle = (actualAngle - sweepAngle / 2.0) % 360;
                double radian = myActualAngle * Math.PI / 180;
                // Radian is the bisector in counter-clockwise radians; the overlap code later
                // sorts and offsets labels by it.
                dataLabels.Radian = radian;
                double explosion = chartPoint.Explosion / 100f;
                double skewing;
                // Depends on the chart's type, not the series'. For Pie the radius is the full
                // half width and an exploded slice reaches beyond it; for other types the radius
                // shrinks by each point's explosion so the moved slice ends at the half width.
                // Width 200 with explosion 0.25 puts the leader start 125 from the centre for Pie,
                // and 100 otherwise.
                if (chart.Type == ChartTypeChart.Pie)
                {
                    skewing = rect.Width / 2.0;
                }
                else
                {
                    skewing = rect.Width / 2.0 / (1 + explosion);
                }
                // dwFact is the explosion shift of the slice centre; dwFact2 is the distance to
                // the exploded slice's rim, where the leader starts.
                double dwFact = skewing * explosion;
                double dwFact2 = (1 + explosion) * skewing;
                double x = dwFact2 * Math.Cos(radian);
                double y = dwFact2 * Math.Sin(radian);
                dataLabels.LeaderLineStart = new PointF((float) (XOfCircleCenter + x), (float) (YOfCircleCenter - y));
                switch (dataLabels.LabelPosition)
                {
                    // Center: halfway between the moved centre and the rim, with the box centred
                    // on that point; y is raised because it is flipped later.
                    case LabelPositionTypeChart.Center:
                        double range = dwFact + skewing * 0.5;
                        x = range * Math.Cos(radian);
                        y = range * Math.Sin(radian);
                        x -= dlSize.Width / 2;
                        y += dlSize.Height / 2;
                        break;
                    // InsideEnd: the anchor is placed beyond the explosion shift at 0.97 of the
                    // radius.
                    case LabelPositionTypeChart.InsideEnd:
                        double range3 = dwFact + skewing * 0.97; // a little offset to the center
                        x = range3 * Math.Cos(radian);
                        y = range3 * Math.Sin(radian);
                        FixInsidePosition(ref x, ref y, myActualAngle, dlSize);
                        break;
                    // The default branch covers Auto, OutsideEnd, Custom and any other position:
                    // the anchor is at 1.03 of the radius and the box is turned outward.
                    default:
                        double range2 = dwFact + skewing * 1.03; // a little offset to the side
                        x = range2 * Math.Cos(radian);
                        y = range2 * Math.Sin(radian);

                        FixOutsidePosition(ref x, ref y, myActualAngle, dlSize);
                        // DefaultOutSideRect keeps the outside position without manual offsets;
                        // CalculateOffset uses it for Custom labels.
                        dataLabels.DefaultOutSideRect = new RectangleF(
                            (float) (XOfCircleCenter + x),
                            (float) (YOfCircleCenter - y),
                            dlSize.Width,
                            dlSize.Height);

                        // if in custom position
                        if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                        {
                            // A manual X rotates the label clockwise by X degrees; a manual Y adds
                            // radius * Y / 500, so radius 100 with Y 100 moves the label 20
                            // further out.
                            if (!dataLabels.ChartFrameInternal.IsXAuto)
                            {
                                radian -= dataLabels.ChartFrameInternal.X*Math.PI/180;
                                radian %= Math.PI*2;
                            }
                            if (!dataLabels.ChartFrameInternal.IsYAuto)
                            {
                                range2 += skewing*dataLabels.ChartFrameInternal.Y/500;
                            }
                            x = range2 * Math.Cos(radian);
                            y = range2 * Math.Sin(radian);
                            FixOutsidePosition(ref x, ref y, myActualAngle, dlSize);
                        }
                        break;
                }
                x = XOfCircleCenter + x;
                y = YOfCircleCenter - y;
                RectangleF dlRect = new RectangleF((float) x, (float) y, dlSize.Width, dlSize.Height);
                // Advances to the next slice once this label is placed.
                actualAngle -= sweepAngle;
                // TempRect is the working position that the overlap steps move; OriginalRect is
                // where AdjustLeaderLine returns cancelled labels.
                dataLabels.TempRect = dlRect;
                dataLabels.OriginalRect = dlRect;
            }
        }

        /// <summary>
        /// Moves the box corner so that a label outside the rim extends away from the pie. x and y
        /// arrive as the anchor in counter-clockwise coordinates and later become the box's
        /// top-left once y is flipped, so adding to y raises the box. dlAngle is expected between
        /// -360 and 90, as the callers produce it. Example: angle 0 with a 40 by 20 box leaves x
        /// alone and adds 10 to y, so the box sits to the right, centred vertically on the anchor.
        /// </summary>
        private static void FixOutsidePosition(ref double x, ref double y, double dlAngle, SizeF dataLabelsSize)
        {
            // Within 17.5 degrees of straight down or straight up, the horizontal shift blends
            // linearly over a 35-degree band instead of jumping.
            double blankAngle = 17.5;
            double realAngle = 2*blankAngle;
            // Around the bottom, from -72.5 to -107.5, the shift grows from 0 to the full width,
            // and the box is centred at -90.
            if (dlAngle <= -90 + blankAngle && dlAngle >= -90 - blankAngle)
            {
                x -= ((-90 + blankAngle - dlAngle)*dataLabelsSize.Width/realAngle);
            }
            else if (dlAngle <= -90 - blankAngle && dlAngle >= -270 + blankAngle)
            {
                // Left side: the box lies wholly left of the anchor.
                x -= dataLabelsSize.Width;
            }
            else if (dlAngle <= -270 + blankAngle && dlAngle >= -270 - blankAngle)
            {
                // Around the top, at -270, the shift falls from the full width to 0 between -252.5
                // and -287.5.
                x -= ((dlAngle - (-270 - blankAngle))*dataLabelsSize.Width/realAngle);
            }
            else if (dlAngle >= 90 - blankAngle && dlAngle <= 90)
            {
                // Between 72.5 and 90, the other side of the top, the shift grows to half the
                // width at 90.
                x -= ((dlAngle - (90 - blankAngle))*dataLabelsSize.Width/realAngle);
            }
            // Vertical shift on the left: from -135 to -225 the box goes from hanging below the
            // anchor to sitting above it.
            if (dlAngle <= -135 && dlAngle >= -225)
            {
                y += (-135 - dlAngle)*dataLabelsSize.Height/90;
            }
            else if ((dlAngle <= -225 && dlAngle >= -315) || (dlAngle <= 90 && dlAngle >= 45))
            {
                // Top half: the box sits wholly above the anchor.
                y += dataLabelsSize.Height;
            }
            else if (dlAngle < -315 && dlAngle >= -360)
            {
                // From -315 down to -360 the box lowers from fully above the anchor to centred on
                // it, meeting the -45 to 45 band at 0.
                y += (dlAngle - (-360 - 45))*dataLabelsSize.Height/90;
            }
            else if (dlAngle <= 45 && dlAngle >= -45)
            {
                // Right side: the box goes from hanging below the anchor at -45 to sitting above
                // it at 45, and is centred at 0. In the bottom band, -135 to -45, the box stays
                // below the anchor.
                y += (dlAngle - (-45))*dataLabelsSize.Height/90;
            }
        }

        /// <summary>
        /// Counterpart of FixOutsidePosition for labels just inside the rim: the box is turned
        /// toward the centre, blending over 45-degree bands around the four compass points.
        /// Example: angle 0 with a 40 by 20 box subtracts 40 from x and adds 10 to y, so the box
        /// sits left of the anchor, centred vertically.
        /// </summary>
        private static void FixInsidePosition(ref double x, ref double y, double dlAngle, SizeF dataLabelsSize)
        {
            // Bottom band, -112.5 to -67.5: the shift grows from 0 to the full width, reaching
            // half at -90.
            if (dlAngle >= -112.5 && dlAngle <= -67.5)
            {
                x -= (dlAngle - (-112.5))*dataLabelsSize.Width/45;
            }
            else if (dlAngle >= -292.5 && dlAngle <= -247.5)
            {
                // Top band, -247.5 to -292.5: the shift grows from 0 to the full width, reaching
                // half at -270.
                x -= ((-247.5) - dlAngle)*dataLabelsSize.Width/45;
            }
            else if (dlAngle > 67.5 && dlAngle <= 90)
            {
                // Above 67.5 and up to 90 is the same top band seen from the other side: the shift
                // falls from the full width to half at 90.
                x -= ((112.5) - dlAngle)*dataLabelsSize.Width/45;
            }
            else if ((dlAngle >= -67.5 && dlAngle <= 67.5) || dlAngle <= -292.5)
            {
                // Right side: the box lies wholly left of the anchor. On the left side nothing is
                // subtracted, so the box lies to the right.
                x -= dataLabelsSize.Width;
            }

            // Vertical shift near 0: the box moves from below the anchor at 22.5 to above it at
            // -22.5.
            if (dlAngle <= 22.5 && dlAngle >= -22.5)
            {
                y += (22.5 - dlAngle)*dataLabelsSize.Height/45;
            }
            else if (dlAngle <= -337.5)
            {
                // Below -337.5 the same band continues from the other side, reaching half the
                // height at -360.
                y += ((-337.5) - dlAngle)*dataLabelsSize.Height/45;
            }
            else if (dlAngle >= -202.5 && dlAngle <= -157.5)
            {
                // Left band, -202.5 to -157.5: the box moves from below the anchor to above it.
                y += (dlAngle - (-202.5))*dataLabelsSize.Height/45;
            }
            else if (dlAngle >= -157.5 && dlAngle <= -22.5)
            {
                // Bottom half: the box sits above the anchor; in the top half it stays below.
                y += dataLabelsSize.Height;
            }
        }

        /// <summary>
        /// For series with leader lines, marks every Custom-positioned label as having a default
        /// leader. When such a label has no middle point yet, it gets one: the end at the midpoint
        /// of the label side facing the pie, and the middle r * 0.05 further out horizontally.
        /// Example: r 100 and a label at X 200, Y 50, height 20 that is not flagged to the left
        /// give end (200, 60) and middle (195, 60).
        /// </summary>
        private static void AddLeaderForCustom(SeriesRender2003 aSeries, double r)
        {
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            double dwFact = r*leaderLineLengthRate;
            double turnLength = dwFact;
            System.Collections.ArrayList customList = new System.Collections.ArrayList();
            if (aSeries.HasLeaderLines)
            {
                for (int i = 0; i < chartPoints.Count; i++)
                {
                    if (chartPoints.getInternalChartPoint(i).DataLabelsInternal.LabelPosition == LabelPositionTypeChart.Custom)
                    {
                        customList.Add(i);
                        ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                        DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                        dataLabels.HasDefaultLeaderline = true;
                        // A label that already has a middle point keeps its leader.
                        if (dataLabels.LeaderLineMiddle.IsEmpty)
                        {
                            // When the label is not flagged IsPositionToLeft, the leader meets its
                            // left side and the middle lies further left; otherwise the leader
                            // meets its right side and the middle lies further right.
                            if (!dataLabels.IsPositionToLeft)
                            {
                                dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X, dataLabels.TempRect.Y + dataLabels.TempRect.Height / 2);
                                dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)dwFact, dataLabels.LeaderLineEnd.Y);
                            }
                            else
                            {
                                dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right, dataLabels.TempRect.Top + dataLabels.TempRect.Height / 2);
                                dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)dwFact, dataLabels.LeaderLineEnd.Y);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every label in a crossing group that has no middle point yet, moves TempRect away
        /// from its LeaderLineStart and records the leader's middle and end. The horizontal gap is
        /// r * 0.05 plus the same amount scaled by |cos| of the bisector; the vertical shift is
        /// that amount scaled by |sin|, with the box centred on the result. Example: r 100, start
        /// (300, 100), bisector 0, label not to the left: X becomes 300 + 5 + 5 = 310, Y becomes
        /// 100 minus half the height, end (310, 100), middle (305, 100).
        /// </summary>
        private static void AddDefaultLeaderLine(SeriesRender2003 aSeries, double r, System.Collections.ArrayList listCross)
        {
            double dwFact = r*leaderLineLengthRate;
            double turnLength = dwFact;
            for (int i = 0; i < listCross.Count; i++)
            {
                System.Collections.ArrayList list = (System.Collections.ArrayList) listCross[i];
                for (int j = 0; j < list.Count; j++)
                {
                    ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint((int) list[j]);
                    DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                    dataLabels.HasDefaultLeaderline = true;
                    // Labels that already have a middle point stay in place, so repeated rounds
                    // move a label here only once.
                    if (dataLabels.LeaderLineMiddle.IsEmpty)
                    {
                        if (!dataLabels.IsPositionToLeft)
                        {
                            // TempRect is assigned through its X member, so it is a field and the
                            // change is kept on the label.
                            dataLabels.TempRect.X =
                                (float) (dataLabels.LeaderLineStart.X + dwFact + turnLength*Math.Abs(Math.Cos(dataLabels.Radian)));
                        }
                        else
                        {
                            dataLabels.TempRect.X =
                                (float) (dataLabels.LeaderLineStart.X - dataLabels.TempRect.Width - dwFact - turnLength*Math.Abs(Math.Cos(dataLabels.Radian)));
                        }
                        // Labels below the centre move down; the others move up.
                        if (dataLabels.IsPositionToBottom)
                        {
                            dataLabels.TempRect.Y = (float) (dataLabels.LeaderLineStart.Y +
                                                             turnLength*Math.Abs(Math.Sin(dataLabels.Radian)) -
                                                             dataLabels.TempRect.Height/2);
                        }
                        else
                        {
                            dataLabels.TempRect.Y = (float) (dataLabels.LeaderLineStart.Y -
                                                             turnLength*Math.Abs(Math.Sin(dataLabels.Radian)) -
                                                             dataLabels.TempRect.Height/2);
                        }
                        // The end and middle are derived from the moved box, on the side facing
                        // the start point.
                        if (!dataLabels.IsPositionToLeft)
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X, dataLabels.TempRect.Y + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)dwFact, dataLabels.LeaderLineEnd.Y);
                        }
                        else
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right, dataLabels.TempRect.Top + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)dwFact, dataLabels.LeaderLineEnd.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every label of the saved crossing groups that is not in listCancel, recomputes the
        /// leader's middle and end from the label's current TempRect, so leaders follow the labels
        /// AdjustOneList moved.
        /// </summary>
        private static void AddLeaderLine(SeriesRender2003 aSeries, double r, System.Collections.ArrayList listCross, System.Collections.ArrayList listCancel)
        {
            double dwFact = r*leaderLineLengthRate;
            double turnLength = dwFact;
            for (int i = 0; i < listCross.Count; i++)
            {
                System.Collections.ArrayList list = (System.Collections.ArrayList) listCross[i];
                for (int j = 0; j < list.Count; j++)
                {
                    int k;
                    // Linear search of listCancel; k reaching its count means the label was not
                    // cancelled.
                    for (k = 0; k < listCancel.Count; k++)
                    {
                        if ((int) list[j] == (int) listCancel[k])
                        {
                            break;
                        }
                    }
                    if (k == listCancel.Count)
                    {
                        ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint((int) list[j]);
                        DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                        if (!dataLabels.IsPositionToLeft)
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X, dataLabels.TempRect.Y + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)dwFact, dataLabels.LeaderLineEnd.Y);
                        }
                        else
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right, dataLabels.TempRect.Top + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)dwFact, dataLabels.LeaderLineEnd.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs AdjustOneList on each crossing group, then returns every cancelled label to
        /// OriginalRect and clears its leader points, which makes DrawPie skip its leader line.
        /// </summary>
        private static void AdjustLeaderLine(SeriesRender2003 aSeries, System.Collections.ArrayList listCross, Rectangle maxRect, Rectangle plotRect, System.Collections.ArrayList listCancel)
        {
            for (int i = 0; i < listCross.Count; i++)
            {
                System.Collections.ArrayList list = (System.Collections.ArrayList) listCross[i];
                AdjustOneList(aSeries, list, maxRect, plotRect, listCancel);
            }
            for (int i = 0; i < listCancel.Count; i++)
            {
                DataLabelsRender2003 dataLabels = aSeries.PointsInternal.getInternalChartPoint((int) listCancel[i]).DataLabelsInternal;
                dataLabels.TempRect = dataLabels.OriginalRect;
                dataLabels.LeaderLineEnd = PointF.Empty;
                dataLabels.LeaderLineMiddle = PointF.Empty;
            }
        }

        /// <summary>
        /// Moves one crossing group of labels apart and keeps them inside chart.PieBlankRect;
        /// groups of fewer than two labels are left alone. The group is first reordered so that
        /// indices consecutive around the pie follow each other. The middle label, or the first of
        /// two, is then moved according to its MoveType, and the others are stacked from it with a
        /// gap of 2. Finally every label of the group is clamped into the rectangle.
        /// </summary>
        private static void AdjustOneList(SeriesRender2003 aSeries, System.Collections.ArrayList list, Rectangle maxRect, Rectangle plotRect, System.Collections.ArrayList listCancel)
        {
            ChartRender2003 chart = aSeries.Chart;
            // PieBlankRect is the area the group's labels are kept within.
            Rectangle rt = chart.PieBlankRect;
            if (!(list.Count > 1))
            {
                return;
            }
            float blankValue = leaderLineLabelSpan;

            // The gap between stacked labels is 2; the span value assigned just before is
            // overwritten.
            blankValue = 2;
            System.Collections.ArrayList listSame = new System.Collections.ArrayList();
            listSame.Add(list[0]);
            int k;
            // Builds the run of indices that follow each other. An index gap is allowed only when
            // every label in between has an empty TempRect.
            for (k = 1; k < list.Count; k++)
            {
                int i1 = (int) listSame[listSame.Count - 1];
                int i2 = (int) list[k];
                if (i2 == i1 + 1)
                {
                    listSame.Add(list[k]);
                }
                else
                {
                    int j;
                    // Scans the labels between the two indices for one with a non-empty box.
                    for (j = i1 + 1; j < i2; j++)
                    {
                        DataLabelsRender2003 dataLabels = aSeries.PointsInternal.getInternalChartPoint(j).DataLabelsInternal;
                        if (dataLabels.TempRect.Width != 0 && dataLabels.TempRect.Height != 0)
                        {
                            break;
                        }
                    }
                    if (j == i2)
                    {
                        listSame.Add(list[k]);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            System.Collections.ArrayList newList = new System.Collections.ArrayList();
            // A run that breaks at k is moved behind the rest, so a group wrapping around from the
            // last point to the first becomes one sequence. Example: [0, 1, 5, 6], with labels 2
            // to 4 non-empty, becomes [5, 6, 0, 1].
            if (k == list.Count)
            {
                newList.AddRange(list);
            }
            else
            {
                for (int j = k; j < list.Count; j++)
                {
                    newList.Add(list[j]);
                }
                newList.AddRange(listSame);
            }
            // The anchor, moved first, from which the others are placed: the middle label, or the
            // first of a pair.
            int moveIndex = newList.Count/2;
            // this should be litle exception
            if (newList.Count == 2)
            {
                moveIndex = 0;
            }
            {
                DataLabelsRender2003 tempDataLabels = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                // MoveType is read from the anchor's labels. Each case moves the anchor, then
                // pushes the labels before and after it in fixed directions.
                switch (tempDataLabels.MoveType)
                {
                    // Case 1: the anchor moves up by half its height and right by half its width,
                    // stopping at the rectangle's top or right edge.
                    case(1):
                        DataLabelsRender2003 firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        {
                            if (firstLabel1.TempRect.Y > rt.Y)
                            {
                                if ((firstLabel1.TempRect.Y - firstLabel1.TempRect.Height/2f) > rt.Y)
                                {
                                    firstLabel1.TempRect.Y -= firstLabel1.TempRect.Height/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Y;
                                }
                            }
                            if (firstLabel1.TempRect.Right < rt.Right)
                            {
                                if ((firstLabel1.TempRect.Right + firstLabel1.TempRect.Width/2f) < rt.Right)
                                {
                                    firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.Right - firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        // Each label before the anchor shifts left by the absolute gap between its
                        // right edge and the previous label's left edge, plus 2, which leaves
                        // overlapping boxes 2 apart. Each is also raised a full height where there
                        // is room.
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.X - secondLabel1.TempRect.Right);
                            secondLabel1.TempRect.X -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.Y > rt.Y)
                            {
                                if ((firstLabel1.TempRect.Y - firstLabel1.TempRect.Height) > rt.Y)
                                {
                                    firstLabel1.TempRect.Y -= firstLabel1.TempRect.Height;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Y;
                                }
                            }

                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        // Labels after the anchor stack downward in the same way, and each shifts
                        // right by half its width.
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                            secondLabel1.TempRect.Y += distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.Right < rt.Right)
                            {
                                if ((firstLabel1.TempRect.Right + firstLabel1.TempRect.Width/2f) < rt.Right)
                                {
                                    firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.Right - firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        break;
                    // Case 2: every label shifts right by half its width; those before the anchor
                    // stack upward, and those after it stack downward.
                    case(2):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = 0; j < newList.Count; j++)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            if (firstLabel1.TempRect.Right < rt.Right)
                            {
                                if ((firstLabel1.TempRect.Right + firstLabel1.TempRect.Width/2f) < rt.Right)
                                {
                                    firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.Right - firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                            secondLabel1.TempRect.Y -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                            secondLabel1.TempRect.Y += distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        break;
                    // Case 3: the anchor moves down by half its height and right by half its
                    // width. Labels before it stack upward and shift right; labels after it stack
                    // downward.
                    case(3):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        {
                            if (firstLabel1.TempRect.Bottom < rt.Bottom)
                            {
                                if ((firstLabel1.TempRect.Bottom + firstLabel1.TempRect.Height/2f) < rt.Bottom)
                                {
                                    firstLabel1.TempRect.Y += firstLabel1.TempRect.Height/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Bottom - firstLabel1.TempRect.Height;
                                }
                            }
                            if (firstLabel1.TempRect.Right < rt.Right)
                            {
                                if ((firstLabel1.TempRect.Right + firstLabel1.TempRect.Width/2f) < rt.Right)
                                {
                                    firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.Right - firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                            secondLabel1.TempRect.Y -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.Right < rt.Right)
                            {
                                if ((firstLabel1.TempRect.Right + firstLabel1.TempRect.Width/2f) < rt.Right)
                                {
                                    firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.Right - firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                            secondLabel1.TempRect.Y += distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        break;
                    // Case 4: labels before the anchor are pushed rightward, those after it
                    // leftward, and the anchor moves down a full height.
                    case(4):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        // With more than two labels and a bisector above -90 degrees, the anchor
                        // also shifts left by half its width.
                        if (firstLabel1.Radian > -Math.PI/2 && newList.Count > 2)
                        {
                            firstLabel1.TempRect.X -= firstLabel1.TempRect.Width/2f;
                        }
                        {
                            if (firstLabel1.TempRect.Bottom < rt.Bottom)
                            {
                                if ((firstLabel1.TempRect.Bottom + firstLabel1.TempRect.Height) < rt.Bottom)
                                {
                                    firstLabel1.TempRect.Y += firstLabel1.TempRect.Height;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Bottom - firstLabel1.TempRect.Height;
                                }
                            }
                        }
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Right - secondLabel1.TempRect.X);
                            secondLabel1.TempRect.X += distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }

                        // With at least two labels before the anchor, those between the first
                        // label and the anchor are spread downward. Each moves by its gap plus 2
                        // when that is smaller than the average space left below newList[moveIndex
                        // - 1]; otherwise it moves by that average.
                        if (moveIndex >= 2)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                            float distanceAverage = 0;
                            DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex - 1]).DataLabelsInternal;
                            // The average space is the room between that label's bottom and the
                            // rectangle's bottom, divided by moveIndex - 1.
                            distanceAverage = rt.Bottom - lastLabel.TempRect.Bottom;
                            distanceAverage /= moveIndex - 1;
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                            for (int j = 1; j < moveIndex; j++)
                            {
                                DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                                float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                                if (distance < distanceAverage)
                                {
                                    secondLabel1.TempRect.Y += distance + blankValue;
                                }
                                else if (distanceAverage > 0) // if upleft bottomleft stepped, it will <0
                                {
                                    secondLabel1.TempRect.Y += distanceAverage;
                                }
                                firstLabel1 = secondLabel1;
                            }
                        }


                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.X - secondLabel1.TempRect.Right);
                            secondLabel1.TempRect.X -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }

                        // The labels after the anchor are spread the same way, walking back from
                        // the second-to-last toward the anchor; the average again divides by
                        // moveIndex - 1.
                        if (newList.Count - (moveIndex + 1) >= 2)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                            float distanceAverage = 0;
                            DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex + 1]).DataLabelsInternal;
                            distanceAverage = rt.Bottom - lastLabel.TempRect.Bottom;
                            distanceAverage /= moveIndex - 1;
                            for (int j = newList.Count - 2; j > moveIndex; j--)
                            {
                                DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                                float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                                if (distance < distanceAverage)
                                {
                                    secondLabel1.TempRect.Y += distance + blankValue;
                                }
                                else if (distanceAverage > 0)
                                {
                                    secondLabel1.TempRect.Y += distanceAverage;
                                }
                                firstLabel1 = secondLabel1;
                            }
                        }
                        break;
                    // Case 5: the anchor moves down by half its height and left by half its width.
                    // Labels before it are pushed right and lowered a full height; labels after it
                    // stack upward and shift left a full width.
                    case(5):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        {
                            if (firstLabel1.TempRect.Bottom < rt.Bottom)
                            {
                                if ((firstLabel1.TempRect.Bottom + firstLabel1.TempRect.Height/2f) < rt.Bottom)
                                {
                                    firstLabel1.TempRect.Y += firstLabel1.TempRect.Height/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Bottom - firstLabel1.TempRect.Height;
                                }
                            }
                            if (firstLabel1.TempRect.X > rt.X)
                            {
                                if ((firstLabel1.TempRect.X + firstLabel1.TempRect.Width/2f) > rt.X)
                                {
                                    firstLabel1.TempRect.X -= firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.X + firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Right - secondLabel1.TempRect.X);
                            secondLabel1.TempRect.X += distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.Bottom < rt.Bottom)
                            {
                                if ((firstLabel1.TempRect.Bottom + firstLabel1.TempRect.Height) < rt.Bottom)
                                {
                                    firstLabel1.TempRect.Y += firstLabel1.TempRect.Height;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Bottom - firstLabel1.TempRect.Height;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                            secondLabel1.TempRect.Y -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.X > rt.X)
                            {
                                if ((firstLabel1.TempRect.X + firstLabel1.TempRect.Width) > rt.X)
                                {
                                    firstLabel1.TempRect.X -= firstLabel1.TempRect.Width;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.X + firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        break;
                    // Case 6: every label shifts left by half its width; labels after the anchor
                    // stack upward, and those before it stack downward.
                    case(6):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = 0; j < newList.Count; j++)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            if (firstLabel1.TempRect.X > rt.X)
                            {
                                if ((firstLabel1.TempRect.X + firstLabel1.TempRect.Width/2f) > rt.X)
                                {
                                    firstLabel1.TempRect.X -= firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.X + firstLabel1.TempRect.Width;
                                }
                            }
                        }

                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                            secondLabel1.TempRect.Y -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                            secondLabel1.TempRect.Y += distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        break;
                    // Case 7: the anchor moves up by half its height and left by half its width.
                    // Labels before it stack downward and shift left a full width; labels after it
                    // are pushed right and raised a full height.
                    case(7):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        {
                            if (firstLabel1.TempRect.Y > rt.Y)
                            {
                                if ((firstLabel1.TempRect.Y - firstLabel1.TempRect.Height/2f) > rt.Y)
                                {
                                    firstLabel1.TempRect.Y -= firstLabel1.TempRect.Height/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Y;
                                }
                            }
                            if (firstLabel1.TempRect.X > rt.X)
                            {
                                if ((firstLabel1.TempRect.X + firstLabel1.TempRect.Width/2f) > rt.X)
                                {
                                    firstLabel1.TempRect.X -= firstLabel1.TempRect.Width/2f;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.X + firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Bottom - secondLabel1.TempRect.Y);
                            secondLabel1.TempRect.Y += distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.X > rt.X)
                            {
                                if ((firstLabel1.TempRect.X + firstLabel1.TempRect.Width) > rt.X)
                                {
                                    firstLabel1.TempRect.X -= firstLabel1.TempRect.Width;
                                }
                                else
                                {
                                    firstLabel1.TempRect.X = rt.X + firstLabel1.TempRect.Width;
                                }
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Right - secondLabel1.TempRect.X);
                            secondLabel1.TempRect.X += distance + blankValue;
                            firstLabel1 = secondLabel1;
                            if (firstLabel1.TempRect.Y > rt.Y)
                            {
                                if ((firstLabel1.TempRect.Y - firstLabel1.TempRect.Height) > rt.Y)
                                {
                                    firstLabel1.TempRect.Y -= firstLabel1.TempRect.Height;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Y;
                                }
                            }
                        }
                        break;
                    // Case 8 mirrors case 4 toward the top: labels before the anchor are pushed
                    // left, those after it right, and the anchor moves up a full height.
                    case(8):
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        // With more than two labels and a bisector between -270 and 0 degrees, the
                        // anchor also shifts right by half its width.
                        if (firstLabel1.Radian < 0 && firstLabel1.Radian > -Math.PI*3/2 && newList.Count > 2)
                        {
                            firstLabel1.TempRect.X += firstLabel1.TempRect.Width/2f;
                        }
                        {
                            if (firstLabel1.TempRect.Y > rt.Y)
                            {
                                if ((firstLabel1.TempRect.Y - firstLabel1.TempRect.Height) > rt.Y)
                                {
                                    firstLabel1.TempRect.Y -= firstLabel1.TempRect.Height;
                                }
                                else
                                {
                                    firstLabel1.TempRect.Y = rt.Y;
                                }
                            }
                        }
                        for (int j = moveIndex - 1; j >= 0; j--)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.X - secondLabel1.TempRect.Right);
                            secondLabel1.TempRect.X -= distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        // Upward spreading uses the room between the top of newList[moveIndex - 1]
                        // and the rectangle's top, divided by moveIndex - 1.
                        if (moveIndex >= 2)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                            float distanceAverage = 0;
                            DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex - 1]).DataLabelsInternal;
                            distanceAverage = lastLabel.TempRect.Y - rt.Y;
                            distanceAverage /= moveIndex - 1;
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                            for (int j = 1; j < moveIndex; j++)
                            {
                                DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                                float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                                if (distance < distanceAverage)
                                {
                                    secondLabel1.TempRect.Y -= distance + blankValue;
                                }
                                else if (distanceAverage > 0)
                                {
                                    secondLabel1.TempRect.Y -= distanceAverage;
                                }
                                firstLabel1 = secondLabel1;
                            }
                        }
                        firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex]).DataLabelsInternal;
                        for (int j = moveIndex + 1; j < newList.Count; j++)
                        {
                            DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                            float distance = Math.Abs(firstLabel1.TempRect.Right - secondLabel1.TempRect.X);
                            secondLabel1.TempRect.X += distance + blankValue;
                            firstLabel1 = secondLabel1;
                        }
                        if (newList.Count - (moveIndex + 1) >= 2)
                        {
                            firstLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                            float distanceAverage = 0;
                            DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[moveIndex + 1]).DataLabelsInternal;
                            distanceAverage = lastLabel.TempRect.Y - rt.Y;
                            distanceAverage /= moveIndex - 1;
                            for (int j = newList.Count - 2; j > moveIndex; j--)
                            {
                                DataLabelsRender2003 secondLabel1 = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                                float distance = Math.Abs(firstLabel1.TempRect.Y - secondLabel1.TempRect.Bottom);
                                if (distance < distanceAverage)
                                {
                                    secondLabel1.TempRect.Y -= distance + blankValue;
                                }
                                else if (distanceAverage > 0)
                                {
                                    secondLabel1.TempRect.Y -= distanceAverage;
                                }
                                firstLabel1 = secondLabel1;
                            }
                        }
                        break;
                }
                // Last step for every MoveType, including values with no case: the group's boxes
                // are clamped so none leaves PieBlankRect, left and top first, then right and
                // bottom.
                for (int j = 0; j < newList.Count; j++)
                {
                    DataLabelsRender2003 dataLabels = aSeries.PointsInternal.getInternalChartPoint((int) newList[j]).DataLabelsInternal;
                    if (dataLabels.TempRect.X < rt.X)
                    {
                        dataLabels.TempRect.X = rt.X;
                    }
                    if (dataLabels.TempRect.Y < rt.Y)
                    {
                        dataLabels.TempRect.Y = rt.Y;
                    }
                    if (dataLabels.TempRect.Right > rt.Right)
                    {
                        dataLabels.TempRect.X = rt.Right - dataLabels.TempRect.Width;
                    }
                    if (dataLabels.TempRect.Bottom > rt.Bottom)
                    {
                        dataLabels.TempRect.Y = rt.Bottom - dataLabels.TempRect.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Moves crossing labels apart in MoveType groups. It takes the first index, pulls every
        /// other index with the same MoveType out of list, sorts that group by bisector, separates
        /// its first label from the neighbouring point's label, and stacks the rest. A group whose
        /// last label leaves the chart at the top or bottom is added to listCancel. The list is
        /// consumed as this runs, what remains goes to AdjustOneList, and MoveTypes other than 1 to
        /// 4 only consume their group.
        /// </summary>
        private static void AdjustOneListTemp(SeriesRender2003 aSeries, System.Collections.ArrayList list, Rectangle maxRect,
                                              Rectangle plotRect, System.Collections.ArrayList listCancel)
        {

            ChartRender2003 chart = aSeries.Chart;
            if (list.Count < 1)
            {
                return;
            }
            // Span 0.6 serves both as the crossing test margin and as the gap between stacked
            // labels.
            float blankValue = leaderLineLabelSpan;

            // 1.Add some declarations
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int index = (int) list[0];
            DataLabelsRender2003 firstLabel = chartPoints.getInternalChartPoint(index).DataLabelsInternal;
            // The caller's list shrinks here and in GetSameAsFirst.
            list.RemoveAt(0);
            System.Collections.ArrayList newList = new System.Collections.ArrayList();

            // 2.Group the labels anchored the same position and only move once
            // because if they are moved one by one, their lineintervals will differ
            newList.Add(index);
            GetSameAsFirst(aSeries, newList, list, firstLabel);
            switch (firstLabel.MoveType)
            {
                case(1):

                    // 3.Sort the label list
                    if (aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal.Radian >= 0)
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }
                    else
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }


                    // 4.Get datalabels for first and second labels
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    DataLabelsRender2003 secondLabel;
                    // Case 1 compares with the next point's label, wrapping from the last point to
                    // point 0.
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }

                    // 5.Move the second label if the first and second are crossed.
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        // When the neighbour also has a default leader, both labels move half the
                        // needed distance in opposite directions; otherwise only the first label
                        // moves, by the whole distance.
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -= (distanceAverage + blankValue);
                        }
                    }

                    // 6.Move the rest of the labels not to cross the first and second labels
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }

                    // 7.Judge if the rect absolutely cross
                    DataLabelsRender2003 initLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (initLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }
                    break;
                case(2):


                    // Case 2 sorts by falling bisector and compares with the previous point's
                    // label, wrapping from point 0 to the last point.
                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }

                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y += distanceAverage + blankValue;
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        // A label pushed below the chart height is pulled back so its bottom sits
                        // at the chart's bottom.
                        if (label.TempRect.Bottom > chart.Height)
                        {
                            label.TempRect.Y = chart.Height - label.TempRect.Height;
                        }
                        // The first half of the group also steps right of the previous label; the
                        // second half, walked from the group's first label, steps left.
                        if (i < newList.Count / 2)
                        {
                            distanceAverage = Math.Abs(firstLabel.TempRect.Right - label.TempRect.X);
                            label.TempRect.X += distanceAverage + blankValue;
                        }
                        firstLabel = label;
                    }
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    for (int i = newList.Count / 2; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage = Math.Abs(firstLabel.TempRect.X - label.TempRect.Right);
                        label.TempRect.X -= distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;

                    break;
                case(3):
                    // Case 3: ascending order, next-point neighbour, push downward. The group is
                    // cancelled when its last label starts below the chart height.
                    SortList(aSeries, newList, 0, newList.Count - 1, true);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y +=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y > chart.Height)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
                case(4):
                    // Case 4: descending order, previous-point neighbour, push upward. The group
                    // is cancelled when its last label starts above 0.
                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
            }

            // The remaining indices go to AdjustOneList rather than back into this method.
            AdjustOneList(aSeries, list, maxRect, plotRect, listCancel);
        }

        /// <summary>
        /// Groups, sorts and pushes labels as AdjustOneListTemp does, except that case 2 only
        /// stacks downward and cancels a group whose last label starts below the chart height. It
        /// calls itself on the shrinking list until list is empty.
        /// </summary>
        private static void AdjustOneListOld(SeriesRender2003 aSeries, System.Collections.ArrayList list,
                                             Rectangle maxRect,
                                             Rectangle plotRect, System.Collections.ArrayList listCancel)
        {
            ChartRender2003 chart = aSeries.Chart;
            if (list.Count < 1)
            {
                return;
            }
            float blankValue = leaderLineLabelSpan;

            // 1.Add some declarations
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int index = (int) list[0];
            DataLabelsRender2003 firstLabel = chartPoints.getInternalChartPoint(index).DataLabelsInternal;
            list.RemoveAt(0);
            System.Collections.ArrayList newList = new System.Collections.ArrayList();

            // 2.Group the labels anchored the same position and only move once
            // because if they are moved one by one, their lineintervals will differ
            newList.Add(index);
            GetSameAsFirst(aSeries, newList, list, firstLabel);
            switch (firstLabel.MoveType)
            {
                case(1):

                    // 3.Sort the label list
                    if (aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal.Radian >= 0)
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }
                    else
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }


                    // 4.Get datalabels for first and second labels
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    DataLabelsRender2003 secondLabel;
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }

                    // 5.Move the second label if the first and second are crossed.
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -= (distanceAverage + blankValue);
                        }
                    }

                    // 6.Move the rest of the labels not to cross the first and second labels
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }

                    // 7.Judge if the rect absolutely cross
                    DataLabelsRender2003 initLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (initLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }
                    break;
                case(2):


                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }

                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y += distanceAverage + blankValue;
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y > chart.Height)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
                case(3):
                    SortList(aSeries, newList, 0, newList.Count - 1, true);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y +=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y > chart.Height)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
                case(4):
                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
            }

            // Recursion ends once every index has been taken by some group.
            AdjustOneListOld(aSeries, list, maxRect, plotRect, listCancel);
        }

        /// <summary>
        /// Moves every index of list whose label has the same MoveType as firstLabel into listSame,
        /// and returns listSame itself.
        /// </summary>
        private static System.Collections.ArrayList GetSameAsFirst(SeriesRender2003 aSeries, System.Collections.ArrayList listSame, System.Collections.ArrayList list,
                                                                   DataLabelsRender2003 firstLabel)
        {

            for (int i = 0; i < list.Count; i++)
            {
                DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) list[i]).DataLabelsInternal;
                if (label.MoveType == firstLabel.MoveType)
                {
                    listSame.Add(list[i]);
                    // After RemoveAt the next entry slides into position i, so i is stepped back
                    // to test it.
                    list.RemoveAt(i);
                    i--;
                }
            }

            return listSame;
        }

        /// <summary>
        /// Sorts label indices into four lists by MoveType 1 to 4, keeping their original order; an
        /// index with any other MoveType lands in none of them.
        /// </summary>
        private static object[] GroupDataLabel(SeriesRender2003 aSeries, System.Collections.ArrayList list)
        {
            object[] result = new object[4];
            result[0] = new System.Collections.ArrayList();
            result[1] = new System.Collections.ArrayList();
            result[2] = new System.Collections.ArrayList();
            result[3] = new System.Collections.ArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                DataLabelsRender2003 dataLabels = aSeries.PointsInternal.getInternalChartPoint((int) list[i]).DataLabelsInternal;
                switch (dataLabels.MoveType)
                {
                    case(1):
                        ((System.Collections.ArrayList) result[0]).Add(list[i]);
                        break;
                    case(2):
                        ((System.Collections.ArrayList) result[1]).Add(list[i]);
                        break;
                    case(3):
                        ((System.Collections.ArrayList) result[2]).Add(list[i]);
                        break;
                    case(4):
                        ((System.Collections.ArrayList) result[3]).Add(list[i]);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same steps as AdjustOneListOld, recursing into itself on what is left of list.
        /// </summary>
        private static void AdjustOneList2(SeriesRender2003 aSeries, System.Collections.ArrayList list, Rectangle maxRect, 
            Rectangle plotRect, System.Collections.ArrayList listCancel)
        {
            ChartRender2003 chart = aSeries.Chart;
            if (list.Count < 1)
            {
                return;
            }
            float blankValue = leaderLineLabelSpan;

            // 1.Add some declarations
            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            int index = (int) list[0];
            DataLabelsRender2003 firstLabel = chartPoints.getInternalChartPoint(index).DataLabelsInternal;
            list.RemoveAt(0);
            System.Collections.ArrayList newList = new System.Collections.ArrayList();

            // 2.Group the labels anchored the same position and only move once
            // because if they are moved one by one, their lineintervals will differ
            newList.Add(index);
            GetSameAsFirst(aSeries, newList, list, firstLabel);
            switch (firstLabel.MoveType)
            {
                case(1):

                    // 3.Sort the label list
                    if (aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal.Radian >= 0)
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }
                    else
                    {
                        SortList(aSeries, newList, 0, newList.Count - 1, true);
                    }


                    // 4.Get datalabels for first and second labels
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    DataLabelsRender2003 secondLabel;
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }

                    // 5.Move the second label if the first and second are crossed.
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -= (distanceAverage + blankValue);
                        }
                    }

                    // 6.Move the rest of the labels not to cross the first and second labels
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }

                    // 7.Judge if the rect absolutely cross
                    DataLabelsRender2003 initLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (initLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }
                    break;
                case(2):


                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }

                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y += distanceAverage + blankValue;
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    DataLabelsRender2003 lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y > chart.Height)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
                case(3):
                    SortList(aSeries, newList, 0, newList.Count - 1, true);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == chartPoints.Count - 1)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(0).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] + 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Bottom - firstLabel.TempRect.Y);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y += offset;
                            secondLabel.TempRect.Y -= offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y +=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Bottom - label.TempRect.Y);
                        label.TempRect.Y += distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y > chart.Height)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
                case(4):
                    SortList(aSeries, newList, 0, newList.Count - 1, false);
                    firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[0]).DataLabelsInternal;
                    if ((int) newList[0] == 0)
                    {
                        secondLabel = chartPoints.getInternalChartPoint(chartPoints.Count - 1).DataLabelsInternal;
                    }
                    else
                    {
                        secondLabel = chartPoints.getInternalChartPoint((int) newList[0] - 1).DataLabelsInternal;
                    }
                    if (IsRectangleCross(firstLabel.TempRect, secondLabel.TempRect, blankValue))
                    {
                        float distanceAverage =
                            Math.Abs(secondLabel.TempRect.Y - firstLabel.TempRect.Bottom);
                        float offset = (distanceAverage + blankValue) / 2;
                        if (secondLabel.HasDefaultLeaderline)
                        {
                            firstLabel.TempRect.Y -= offset;
                            secondLabel.TempRect.Y += offset;
                        }
                        else
                        {
                            firstLabel.TempRect.Y -=
                            (distanceAverage + blankValue);
                        }
                    }
                    for (int i = 1; i < newList.Count; i++)
                    {
                        DataLabelsRender2003 label = aSeries.PointsInternal.getInternalChartPoint((int) newList[i]).DataLabelsInternal;
                        float distanceAverage =
                            Math.Abs(firstLabel.TempRect.Y - label.TempRect.Bottom);
                        label.TempRect.Y -= distanceAverage + blankValue;
                        firstLabel = label;
                    }
                    lastLabel = aSeries.PointsInternal.getInternalChartPoint((int) newList[newList.Count - 1]).DataLabelsInternal;
                    if (lastLabel.TempRect.Y < 0)
                    {
                        for (int i = 0; i < newList.Count; i++)
                        {
                            listCancel.Add((int) newList[i]);
                        }
                    }

                    break;
            }

            // Recursion ends once every index has been taken by some group.
            AdjustOneList2(aSeries, list, maxRect, plotRect, listCancel);
        }

        /// <summary>
        /// Recursive in-place sort of label indices by Radian between startIndex and endIndex. The
        /// label at startIndex is the pivot. Each later label that belongs before it (smaller
        /// Radian when ascending, larger when descending) moves to startIndex, which pushes the
        /// pivot right, and count tracks how many moved. Example, ascending: radians 0.5, 0.2, 0.9,
        /// 0.1 become 0.1, 0.2, 0.5, 0.9 in one pass with count 2, and then the two sides are
        /// sorted.
        /// </summary>
        private static void SortList(SeriesRender2003 aSeries, System.Collections.ArrayList list, int startIndex, int endIndex,
                                     bool isAscend)
        {
            // Empty, single-element or out-of-range spans need no work.
            if (!(endIndex < list.Count) || !(startIndex < list.Count) || !(endIndex > startIndex))
            {
                return;
            }
            DataLabelsRender2003 firstLabel = aSeries.PointsInternal.getInternalChartPoint((int) list[startIndex]).DataLabelsInternal;
            int count = 0;
            for (int i = startIndex + 1; i <= endIndex; i++)
            {
                DataLabelsRender2003 secondLabel = aSeries.PointsInternal.getInternalChartPoint((int) list[i]).DataLabelsInternal;
                if (isAscend)
                {
                    if (secondLabel.Radian < firstLabel.Radian)
                    {
                        // Inserting at startIndex shifts the element being examined to i + 1,
                        // where it is removed; the loop's next index is then the element after it.
                        list.Insert(startIndex, list[i]);
                        list.RemoveAt(i + 1);
                        count++;
                    }
                }
                else
                {
                    if (secondLabel.Radian > firstLabel.Radian)
                    {
                        list.Insert(startIndex, list[i]);
                        list.RemoveAt(i + 1);
                        count++;
                    }
                }
            }
            // The pivot now sits at startIndex + count, and the sides before and after it are
            // sorted separately.
            SortList(aSeries, list, startIndex, startIndex + count - 1, isAscend);
            SortList(aSeries, list, startIndex + count + 1, endIndex, isAscend);
        }

        /// <summary>
        /// Two rectangles cross when, after each is grown by span / 2 on every side, one has a
        /// vertical edge within the other's horizontal extent and a horizontal edge within its
        /// vertical extent. Edges are inclusive, so touching counts. A negative span shrinks the
        /// rectangles and allows that much overlap. Example: span 0.6 makes labels less than 0.6
        /// apart cross, and span -2 lets them overlap by up to 2. A rectangle of zero width or
        /// height never crosses anything.
        /// </summary>
        private static bool IsRectangleCross(RectangleF a, RectangleF b, float span)
        {
            a = new RectangleF(a.X, a.Y, a.Width, a.Height);
            b = new RectangleF(b.X, b.Y, b.Width, b.Height);
            if (a.Width == 0 || a.Height == 0 || b.Width == 0 || b.Height == 0)
                return false;
            a.Inflate(span/2, span/2);
            b.Inflate(span/2, span/2);
            if ((b.Left >= a.Left
                 && b.Left <= a.Right)
                || (b.Right >= a.Left
                    && b.Right <= a.Right))
            {
                if ((b.Bottom >= a.Top
                     && b.Bottom <= a.Bottom)
                    || (b.Top >= a.Top
                        && b.Top <= a.Bottom))
                {
                    return true;
                }
            }
            // The test is repeated with the roles exchanged, so a pair is caught when the edges of
            // either box fall inside the other.
            RectangleF c;
            c = a;
            a = b;
            b = c;
            if ((b.Left >= a.Left
                 && b.Left <= a.Right)
                || (b.Right >= a.Left
                    && b.Right <= a.Right))
            {
                if ((b.Bottom >= a.Top
                     && b.Bottom <= a.Bottom)
                    || (b.Top >= a.Top
                        && b.Top <= a.Bottom))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts plotRect and defers to the float overload.
        /// </summary>
        private static System.Collections.ArrayList GetCrossCollections(SeriesRender2003 aSeries, Rectangle plotRect)
        {
            RectangleF rtPlot = new RectangleF(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
            return GetCrossCollections(aSeries, rtPlot);
        }

        /// <summary>
        /// Collects groups of label indices whose TempRects overlap. Only labels positioned Auto or
        /// marked IsNeverOverlap, with a non-empty TempRect, take part. For each such label i, the
        /// group is every other such label crossing it, plus i, sorted; groups contained in another
        /// group are then dropped. Example: if 0 crosses 1 and 1 crosses 2, the groups [0, 1], [0,
        /// 1, 2] and [1, 2] reduce to [[0, 1, 2]].
        /// </summary>
        private static System.Collections.ArrayList GetCrossCollections(SeriesRender2003 aSeries, RectangleF plotRect)
        {
            float span = leaderLineLabelSpan;

            ChartPointCollectionRender2003 chartPoints = aSeries.PointsInternal;
            System.Collections.ArrayList collections = new System.Collections.ArrayList();
            for (int i = 0; i < chartPoints.Count; i++)
            {
                DataLabelsRender2003 firstLabel = chartPoints.getInternalChartPoint(i).DataLabelsInternal;
                // A label with any position other than Auto takes part only when it is marked
                // IsNeverOverlap.
                if (firstLabel.LabelPosition != LabelPositionTypeChart.Auto && !firstLabel.IsNeverOverlap)
                {
                    continue;
                }
                if (firstLabel.TempRect.Width == 0 || firstLabel.TempRect.Height == 0)
                {
                    continue;
                }
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                bool isCross = false;
                for (int j = 0; j < chartPoints.Count; j++)
                {
                    DataLabelsRender2003 label = chartPoints.getInternalChartPoint(j).DataLabelsInternal;
                    if (label.LabelPosition != LabelPositionTypeChart.Auto && !label.IsNeverOverlap)
                    {
                        continue;
                    }
                    if (label.TempRect.Width == 0 || label.TempRect.Height == 0)
                    {
                        continue;
                    }
                    if (i != j)
                    {
                        // The span depends on label i alone. With a visible border on i, boxes
                        // less than 0.6 apart count as crossing; without one they may overlap by
                        // up to 2. Crossing is therefore not always symmetric.
                        if (firstLabel.ChartFrameInternal.BorderInternal.IsVisible)
                        {
                            span = leaderLineLabelSpan;
                        }
                        else
                        {
                            span = -2;
                        }
                        if (IsRectangleCross(firstLabel.TempRect, label.TempRect, span))
                        {
                            isCross = true;
                            list.Add(j);
                        }
                    }
                }
                if (isCross)
                {
                    // i joins its own group only when something crosses it, so a lone label
                    // produces no group.
                    list.Add(i);
                    list.Sort();
                    collections.Add(list);
                }
            }

            // Removes contained groups. When the earlier group is no larger and is contained, it
            // is removed and the outer loop revisits the same position; otherwise a contained
            // later group is removed. Of two equal groups, one copy is kept.
            for (int i = 0; i < collections.Count; i++)
            {
                System.Collections.ArrayList list1 = (System.Collections.ArrayList) collections[i];
                for (int j = i + 1; j < collections.Count; j++)
                {
                    System.Collections.ArrayList list2 = (System.Collections.ArrayList) collections[j];
                    if (list1.Count <= list2.Count)
                    {
                        if (IsContains(list1, list2))
                        {
                            collections.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                    else
                    {
                        if (IsContains(list2, list1))
                        {
                            collections.RemoveAt(j);
                            j--;
                        }
                    }
                }
            }
            return collections;
        }

        /// <summary>
        /// True when every element of listSmall occurs in listLong; an empty listSmall is always
        /// contained.
        /// </summary>
        private static bool IsContains(System.Collections.ArrayList listSmall, System.Collections.ArrayList listLong)
        {

            for (int i = 0; i < listSmall.Count; i++)
            {
                if (!listLong.Contains(listSmall[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Integer-rectangle overload of the float version below.
        /// </summary>
        private static void GetOverstep(Rectangle rectPlot, RectangleF rectLabel, ref float offset)
        {
            RectangleF rtPlot = new RectangleF(rectPlot.X, rectPlot.Y, rectPlot.Width, rectPlot.Height);
            GetOverstep(rtPlot, rectLabel, ref offset);
        }

        /// <summary>
        /// Raises offset to the largest amount by which rectLabel sticks out past any single side
        /// of rectPlot; it never lowers offset. Example: a plot from 0 to 300 and a label from -20
        /// to 40 raise offset to 20 if it was smaller.
        /// </summary>
        private static void GetOverstep(RectangleF rectPlot, RectangleF rectLabel, ref float offset)
        {
            if (rectLabel.Left < rectPlot.Left)
            {
                float tOffset = rectPlot.Left - rectLabel.Left;
                if (tOffset > offset)
                {
                    offset = tOffset;
                }
            }
            if (rectLabel.Top < rectPlot.Top)
            {
                float key = rectPlot.Top - rectLabel.Top;
                if (key > offset)
                {
                    offset = key;
                }
            }
            if (rectLabel.Right > rectPlot.Right)
            {
                float tOffset = rectLabel.Right - rectPlot.Right;
                if (tOffset > offset)
                {
                    offset = tOffset;
                }
            }
            if (rectLabel.Bottom > rectPlot.Bottom)
            {
                float key = rectLabel.Bottom - rectPlot.Bottom;
                if (key > offset)
                {
                    offset = key;
                }
            }
        }

        // Get the relative properties for render pies
        private static double GetSweepAngle(double yValue, double sum)
        {
            // With a zero total every slice has no sweep; callers replace that with a tiny
            // positive value when they need a path.
            if (sum == 0)
            {
                return 0;
            }
            // Negative values count by magnitude: 25 out of a total of 100 gives 90 degrees.
            return Math.Abs(yValue) / sum * 360;
        }

        /// <summary>
        /// Integer-rectangle overload of the float version below.
        /// </summary>
        internal static RectangleF GetRectangle(Rectangle pieRect, double startAngle, double sweepAngle)
        {
            RectangleF rtRect;
            rtRect = new RectangleF(pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height);
            return GetRectangle(rtRect, startAngle, sweepAngle);
        }

        /// <summary>
        /// Bounding box of the pie slice with GDI+ angles startAngle and sweepAngle inside pieRect,
        /// found by building the slice path and asking PalDrawingUtil for its bounds.
        /// </summary>
        internal static RectangleF GetRectangle(RectangleF pieRect, double startAngle, double sweepAngle)
        {
            using (Aspose.Cells.Internal.Rendering.GarmenixPen stubPen = new Aspose.Cells.Internal.Rendering.GarmenixPen(Color.Black, 1))
            {
                GraphicsPath path = new GraphicsPath();
                path.AddPie(pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, (float) startAngle, (float) sweepAngle);
                return PalDrawingUtil.GetGraphicsPathBounds(path);
            }
        }

        // Get the relative properties for drawing data labels
        internal static SizeF GetDataLabelsSize(AbstractGraphics g, SeriesCollectionRender2003 nSeries, int seriesIndex, int chartPointIndex, double percent, float scaleWidth, float scaleHeight, double otherValue)
        {
            // Basic properties of this data labels
            SeriesRender2003 aSeries = nSeries.GetInternalSeries(seriesIndex);
            // Measures the box a label will need without drawing it, building the same text as
            // RenderDataLabels: series name, category, value and percentage joined by the
            // separator, or the label's own Text when set. Index -1 stands for the pie-of-pie
            // other slice and takes chart.OtherOfLocalName as category and otherValue as value.
            // The size includes the legend key and the FrameBlank margins. It is zero for empty
            // text and for null points that are not plotted.
            ChartRender2003 chart = aSeries.Chart;
            ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
            // When the lookup returns null, the series' virtual point supplies the labels.
            if (chartPoint == null)
            {
                chartPoint = aSeries.VirtualPointInternal;
            }
            else
            {
                if (chartPoint.YValueType == CellValueTypeChart.IsNull && chartPoint.NotPlotted)
                {
                    return new SizeF(0, 0);
                }
            }
            AxisGroupTypeChart serAxisGroup = aSeries.AxisGroup;
            AxisRender2003 cateAxis;
            System.Collections.ArrayList cateLabels;

            // The category axis and category labels come from the series' axis group.
            if (serAxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                cateAxis = chart.CategoryAxisInternal;
                cateLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                cateAxis = chart.Category2AxisInternal;
                cateLabels = chart.NSeriesInternal.Category2LabelsInternal;
            }
            DataLabelsRender2003 dataLabels = (DataLabelsRender2003) chartPoint.DataLabelsInternal;

            const string defaultPercentFormat = "0%";

            // Culture flag
            bool isCulArgsCate = dataLabels.IsCulture;
            bool isCulArgsValue = dataLabels.IsCulture;
            bool isLinkedSource = dataLabels.LinkedSource;
            // The label's number format applies to category and value only when no percentage is
            // shown; with a percentage they use an empty format.
            string formatCate = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
            // Percentages fall back to the 0% format when the label has no format of its own.
            string formatPercentage = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;

            // Get the whole strings
            string finalName = aSeries.Name;
            string finalCate = "";
            // Index -1 always uses the other name; an index beyond the axis scales leaves the
            // category empty.
            if (chartPointIndex == -1)
            {
                finalCate = chart.OtherOfLocalName;
            }
            else if (chartPointIndex < cateAxis.Scales.Count)
            {
                finalCate = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, cateAxis.Scales[chartPointIndex], formatCate, isCulArgsCate, chart.IsDate1904);
            }
            // With a linked source, the category is formatted with the category label's own source
            // format and culture, and the value with the point's YFormat.
            if (isLinkedSource)
            {
                string cateSrcFormat = chartPointIndex >= 0 && chartPointIndex < cateLabels.Count ? ((CategoryLabelRender2003) cateLabels[chartPointIndex]).SourceFormat : "";
                bool isCate = chartPointIndex >= 0 && chartPointIndex < cateLabels.Count ? ((CategoryLabelRender2003) cateLabels[chartPointIndex]).IsCulture : false;
                if (chartPointIndex == -1)
                {
                    finalCate = chart.OtherOfLocalName;
                }
                else if (chartPointIndex < cateAxis.Scales.Count)
                {
                    finalCate = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, cateAxis.Scales[chartPointIndex], cateSrcFormat, isCate, chart.IsDate1904);
                }
            }
            // For index -1 the value shown is otherValue, which pie-of-pie and bar-of-pie pass as
            // the virtual slice's total; other indices show the point's own value.
            string finalValue = chartPointIndex == -1 ? DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, otherValue, formatCate, isCulArgsValue, chart.IsDate1904) : DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, formatCate, isCulArgsValue, chart.IsDate1904);
            if (isLinkedSource)
            {
                finalValue = chartPointIndex == -1 ? DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, otherValue, formatCate, isCulArgsValue, chart.IsDate1904) : DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, chartPoint.YFormat, chartPoint.YValueIsCulture, chart.IsDate1904);
            }
            string finalPercentage = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, percent, formatPercentage, isCulArgsValue, chart.IsDate1904);
            string separator = dataLabels.SeparatorValue;
            Font dlFont = dataLabels.ChartFrameInternal.Font;
            int rotation = dataLabels.Rotation;
            TextAlignmentTypeChart horiAlignment = dataLabels.TextHorizontalAlignment;
            TextAlignmentTypeChart vertAlignment = dataLabels.TextVerticalAlignment;
            SizeF keyLength = new SizeF(dataLabels.KeyWidth, dataLabels.KeyHeight);
            string totalString = "";
            // Without custom text the parts are appended in the order series name, category,
            // value, percentage. Only the series name sits under the if; the braces after it form
            // an unconditional block.
            if ((object)dataLabels.Text == null)
            {
                if (dataLabels.IsSeriesNameShown) totalString += finalName;
                {
                    if (dataLabels.IsCategoryNameShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalCate;
                    }
                    if (dataLabels.IsValueShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalValue;
                    }
                    if (dataLabels.IsPercentageShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalPercentage;
                    }
                }
            }
            else
            {
                totalString = dataLabels.Text;
            }
            // Get the minnest size to show the whole strings of this data labels
            SizeF limitation = new SizeF(scaleWidth, scaleHeight);
            // The limitation passed in bounds the measurement, which is how callers cap label
            // width.
            Size dlSize = TextHelperChart2003.GetTextBorderSize(g, totalString, rotation, dlFont, limitation, horiAlignment, vertAlignment, chart.IsCallByPdf);
            // Empty text yields no box at all; the check comes after the measurement.
            if (totalString == "")
            {
                return new SizeF(0, 0);
            }

            // Consider specials
            SizeF fact;
            // A shown legend key widens the box by its width. The FrameBlank margin is added to
            // the width only in that case, but always to the height.
            if (dataLabels.IsLegendKeyShown)
            {
                fact = new SizeF(dlSize.Width + keyLength.Width, dlSize.Height);
            }
            else
            {
                fact = new SizeF(dlSize.Width, dlSize.Height);
            }

            // Add two border
            if (dataLabels.IsLegendKeyShown)
            {
                fact.Width += 2 * DataLabelsHelperChart2003.FrameBlank;
            }
            fact.Height += 2 * DataLabelsHelperChart2003.FrameBlank;

            return fact;
        }

        /// <summary>
        /// Draws one label into rect. It adjusts rect with chart.FixLayoutArea, renders the label
        /// frame there, draws the legend key when shown, and writes the text inside the FrameBlank
        /// margins. The text is built as in GetDataLabelsSize, with two differences: the percentage
        /// includes the label's RevisePercentage, and with a linked source the font turns red when
        /// IsRedFontColor says so for the category or the value.
        /// </summary>
        internal static void RenderDataLabels(AbstractGraphics g, ChartRender2003 chart, int seriesIndex, int chartPointIndex, double percent, RectangleF rect, double otherValue)
        {
            // Basic properties of this data labels
            chart.FixLayoutArea(ref rect);
            SeriesRender2003 aSeries = chart.NSeriesInternal.GetInternalSeries(seriesIndex);
            ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
            // Index -1, or any lookup that returns null, uses the virtual point; null points that
            // are not plotted are not drawn.
            if (chartPoint == null)
            {
                chartPoint = aSeries.VirtualPointInternal;
            }
            else
            {
                if (chartPoint.YValueType == CellValueTypeChart.IsNull && chartPoint.NotPlotted)
                {
                    return;
                }
            }
            AxisGroupTypeChart serAxisGroup = aSeries.AxisGroup;
            AxisRender2003 cateAxis;
            System.Collections.ArrayList cateLabels;
            if (serAxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                cateAxis = chart.CategoryAxisInternal;
                cateLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                cateAxis = chart.Category2AxisInternal;
                cateLabels = chart.NSeriesInternal.Category2LabelsInternal;
            }
            DataLabelsRender2003 dataLabels = (DataLabelsRender2003) chartPoint.DataLabelsInternal;

            const string defaultPercentFormat = "0%";

            // Culture flag
            bool isCulArgsCate = dataLabels.IsCulture;
            bool isCulArgsValue = dataLabels.IsCulture;
            bool isLinkedSource = dataLabels.LinkedSource;
            string formatCate = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
            string formatPercentage = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;

            // Get the whole strings
            string finalName = aSeries.Name;
            string finalCate = "";
            if (chartPointIndex == -1)
            {
                finalCate = chart.OtherOfLocalName;
            }
            else if (chartPointIndex < cateAxis.Scales.Count)
            {
                finalCate = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, cateAxis.Scales[chartPointIndex], formatCate, isCulArgsCate, chart.IsDate1904);
            }
            // Red-font checks apply only with a linked source and a valid category index.
            bool isRed1 = false;
            if (isLinkedSource)
            {
                string cateSrcFormat = chartPointIndex >= 0 && chartPointIndex < cateLabels.Count ? ((CategoryLabelRender2003) cateLabels[chartPointIndex]).SourceFormat : "";
                bool isCate = chartPointIndex >= 0 && chartPointIndex < cateLabels.Count ? ((CategoryLabelRender2003) cateLabels[chartPointIndex]).IsCulture : false;
                if (chartPointIndex == -1)
                {
                    finalCate = chart.OtherOfLocalName;
                }
                else if (chartPointIndex < cateAxis.Scales.Count)
                {
                    finalCate = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, cateAxis.Scales[chartPointIndex], cateSrcFormat, isCate, chart.IsDate1904);
                }

                // check red font
                if (chartPointIndex >= 0 && chartPointIndex < cateAxis.Scales.Count)
                    isRed1 = DataLabelsHelperChart2003.IsRedFontColor(cateAxis.Scales[chartPointIndex], cateSrcFormat);
            }
            string finalValue = chartPointIndex == -1 ? DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, otherValue, formatCate, isCulArgsValue, chart.IsDate1904) : DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, formatCate, isCulArgsValue, chart.IsDate1904);

            bool isRed2 = false;
            if (isLinkedSource)
            {
                finalValue = chartPointIndex == -1 ? DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, otherValue, formatCate, isCulArgsValue, chart.IsDate1904) : DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, chartPoint.YFormat, chartPoint.YValueIsCulture, chart.IsDate1904);
                if (chartPointIndex != -1)
                {
                    isRed2 = DataLabelsHelperChart2003.IsRedFontColor(chartPoint.YValue, chartPoint.YFormat);
                }
            }
            // RevisePercentage comes from SetRevisePercentage and nudges one or two percentages so
            // the rounded values sum nearer to 100.
            percent += dataLabels.RevisePercentage;
            string finalPercentage = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, percent, formatPercentage, isCulArgsValue, chart.IsDate1904);
            string separator = dataLabels.SeparatorValue;
            Font dlFont = dataLabels.ChartFrameInternal.Font;
            Color dlFontColor = dataLabels.ChartFrameInternal.FontColor;
            int rotation = dataLabels.Rotation;
            TextAlignmentTypeChart horiAlignment = dataLabels.TextHorizontalAlignment;
            TextAlignmentTypeChart vertAlignment = dataLabels.TextVerticalAlignment;
            SizeF keyLength = new SizeF(dataLabels.KeyWidth, dataLabels.KeyHeight);

            // Render the frame of the legend by setting DefaultRect
            dataLabels.ChartFrameInternal.DefaultRect = new Rectangle((int) rect.X, (int) rect.Y, (int) rect.Width, (int) rect.Height);
            // The frame's DefaultRect and ActualRect are set from rect, truncated to integers,
            // before the frame is rendered.
            dataLabels.ChartFrameInternal.ActualRect = dataLabels.ChartFrameInternal.DefaultRect;
            ChartFrameHelperChart2003.Render(g, dataLabels.ChartFrameInternal);

            // Initial size
            int x = dataLabels.IsLegendKeyShown ? (int) (rect.X + DataLabelsHelperChart2003.FrameBlank) : (int) rect.X;
            // The text area loses FrameBlank at top and bottom, and at left and right only when a
            // legend key is shown.
            int y = (int) rect.Y + DataLabelsHelperChart2003.FrameBlank;
            int width = dataLabels.IsLegendKeyShown ? (int) (rect.Width - 2 * DataLabelsHelperChart2003.FrameBlank) : (int) (rect.Width);
            int height = (int) rect.Height - 2 * DataLabelsHelperChart2003.FrameBlank;

            // Render the legend key
            if (dataLabels.IsLegendKeyShown)
            {
                // The key sits in the top-left corner inside the margin, and the text area starts
                // after its width.
                RectangleF legendKey = new RectangleF(rect.X + DataLabelsHelperChart2003.FrameBlank, rect.Y + DataLabelsHelperChart2003.FrameBlank, keyLength.Width, keyLength.Height);
                LegendHelperChart2003.RenderLegendKey(g, legendKey, aSeries, chartPointIndex);
                x += (int) keyLength.Width;
                width -= (int) keyLength.Width;
            }


            // Get the strings we need
            string totalString = "";
            if ((object)dataLabels.Text == null)
            {
                if (dataLabels.IsSeriesNameShown) totalString += finalName;
                {
                    if (dataLabels.IsCategoryNameShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalCate;
                    }
                    if (dataLabels.IsValueShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalValue;
                    }
                    if (dataLabels.IsPercentageShown)
                    {
                        if (totalString != "") totalString += separator;
                        totalString += finalPercentage;
                    }
                }
            }
            else
            {
                totalString = dataLabels.Text;
            }
            if (totalString != "")
            {
                Rectangle rectTextRender = new Rectangle(x, y, width, height);
                // Either red check turns the whole label red.
                if (isRed1 | isRed2)
                {
                    dlFontColor = Color.Red;
                }
                DataLabelsHelperChart2003.RenderLabel(g, dataLabels, rectTextRender, totalString, rotation, dlFont, dlFontColor, horiAlignment, vertAlignment);
            }
        }

        /// <summary>
        /// Nudges label percentages so that values rounded to whole percents add up nearer to 100,
        /// by setting RevisePercentage on up to two points. When the rounded total is below 100,
        /// the point rounded down by the most is pushed up; when it is above 100, the point rounded
        /// up by the least is pushed down. A second point is nudged when the total is off by more
        /// than one. Only labels whose effective format is exactly 0% change, and points not chosen
        /// keep whatever RevisePercentage they already had.
        /// </summary>
        public static void SetRevisePercentage(ChartPointCollectionRender2003 chartPoints)
        {
            const string defaultPercentFormat = "0%";
            double sum = 0;
            int i;
            for (i = 0; i < chartPoints.Count; i++)
            {
                sum += Math.Abs(chartPoints[i].YValue);
            }
            // An all-zero series has no percentages to adjust.
            if (sum == 0)
            {
                return;
            }
            // maxOffset tracks the largest fractional part below 0.5, which rounds down; minOffset
            // tracks the smallest above 0.5, which rounds up. On ties the earlier point is kept.
            double maxOffset = 0;
            double minOffset = 1;
            int maxOffsetIndex = -1;
            int minOffsetIndex = -1;

            int totalPercent = 0;
            for (i = 0; i < chartPoints.Count; i++)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                double yValue = Math.Abs(chartPoints[i].YValue);
                double tPercent = yValue / sum * 100;
                // Rounds half up to whole percents.
                totalPercent += (int) (tPercent + 0.5);
                double offset = tPercent - (int) tPercent;
                if (offset < 0.5 && offset > maxOffset)
                {
                    maxOffset = offset;
                    maxOffsetIndex = i;
                }
                if (offset > 0.5 && offset < minOffset)
                {
                    minOffset = offset;
                    minOffsetIndex = i;
                }
            }

            double maxOffset2 = 0;
            double minOffset2 = 1;
            int maxOffsetIndex2 = -1;
            int minOffsetIndex2 = -1;
            // Second candidates are searched only when the total is off by more than one.
            // Fractions equal to the first candidate's qualify, but the first candidate itself
            // does not.
            if (totalPercent < 99 || totalPercent > 101)
            {
                for (i = 0; i < chartPoints.Count; i++)
                {
                    ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(i);
                    double yValue = Math.Abs(chartPoints[i].YValue);
                    double tPercent = yValue / sum * 100;
                    double offset = tPercent - (int) tPercent;
                    if (i != maxOffsetIndex && offset <= maxOffset && offset > maxOffset2)
                    {
                        maxOffset2 = offset;
                        maxOffsetIndex2 = i;
                    }
                    if (i != minOffsetIndex && offset >= minOffset && offset < minOffset2)
                    {
                        minOffset2 = offset;
                        minOffsetIndex2 = i;
                    }
                }
            }

            // Example: three equal values give 33.33% each and a total of 99. Point 0 has fraction
            // 0.333 and gets (1 - 0.333) / 100, so its 0.3333 becomes 0.34 and rounds to 34%,
            // giving 34, 33 and 33.
            if (maxOffsetIndex != -1 && totalPercent < 100)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(maxOffsetIndex);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                string dlFormat = "";
                // A linked source always counts as format 0%; otherwise an empty format counts as
                // 0%.
                if (dataLabels.LinkedSource)
                {
                    dlFormat = "0%";
                }
                else
                {
                    dlFormat = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;
                }
                if (dlFormat == "0%")
                {
                    dataLabels.RevisePercentage = (1 - maxOffset) / 100.0;
                }
            }
            // The second push up happens only when the total is 98 or less, using the next-largest
            // rounded-down fraction.
            if (maxOffsetIndex2 != -1 && totalPercent < 99)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(maxOffsetIndex2);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                string dlFormat = "";
                if (dataLabels.LinkedSource)
                {
                    dlFormat = "0%";
                }
                else
                {
                    dlFormat = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;
                }
                if (dlFormat == "0%")
                {
                    dataLabels.RevisePercentage = (1 - maxOffset2) / 100.0;
                }
            }
            // Push down: a value of 16.67% has fraction 0.667 and gets (0.667 - 1) / 100, so
            // 0.1667 becomes about 0.1633 and rounds to 16%.
            if (minOffsetIndex != -1 && totalPercent > 100)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(minOffsetIndex);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                string dlFormat = "";
                if (dataLabels.LinkedSource)
                {
                    dlFormat = "0%";
                }
                else
                {
                    dlFormat = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;
                }
                if (dlFormat == "0%")
                {
                    dataLabels.RevisePercentage = (minOffset - 1) / 100.0;
                }
            }
            // The second push down happens only when the total is 102 or more.
            if (minOffsetIndex2 != -1 && totalPercent > 101)
            {
                ChartPointRender2003 chartPoint = chartPoints.getInternalChartPoint(minOffsetIndex2);
                DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
                string dlFormat = "";
                if (dataLabels.LinkedSource)
                {
                    dlFormat = "0%";
                }
                else
                {
                    dlFormat = dataLabels.Format == "" ? defaultPercentFormat : dataLabels.Format;
                }
                if (dlFormat == "0%")
                {
                    dataLabels.RevisePercentage = (minOffset2 - 1) / 100.0;
                }
            }
        }

        /// <summary>
        /// Length of the leader's straight run as a share of the pie radius: 0.05 of 80 is 4.
        /// </summary>
        private static float leaderLineLengthRate = 0.05f;

        /// <summary>
        /// Span passed to IsRectangleCross, and the gap used between stacked labels in the MoveType
        /// grouping methods.
        /// </summary>
        private static float leaderLineLabelSpan = 0.6f;
    }
}
