/*
 * Draws one pie series and queues follow-up work for its data labels and leader lines. DrawPie
 * makes three passes over the points. The first fills and shadows each slice, the second strokes
 * the borders, and the third computes each visible label's anchor on the slice edge and appends
 * object-array entries to two caller-owned ArrayLists. RenderDataLabels and DrawLeaderLine later
 * unpack those entries by position, so the order DrawPie writes must match the order they read.
 * Leader lines are routed by GetPositionOfDl, which classifies where the label sits relative to
 * the anchor; the route is then chosen from elbow or straight candidates that must pass an
 * intersection test against every slice path. Angles are tracked in two forms: clockwise GDI+
 * degrees for arcs, and counter-clockwise degrees for GetCirclePoint.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
	internal partial struct PieHelperChart2007
	{
		/// <summary>
		/// Builds the label from the series name, the category text for point k and the formatted Y
		/// value, each included only when its flag is set. A separator is added only after some
		/// text already exists. For example, series "S", category "Q1", value "10" and separator ",
		/// " give "S, Q1, 10". When dataLabels.Text is non-null the result is the empty string, and
		/// a percentage is never appended here.
		/// </summary>
		private static string GetDataLabelText(int k, ChartPointRender2007 chartPoint, DataLabelsRender2007 dataLabels, ArrayList categoryLabels, string seriesName)
		{
			ChartRender2007 chart = chartPoint.Chart;

			bool isLinkedSource = dataLabels.LinkedSource;
			// When percentages are shown, an empty format string replaces the label's own number
			// format for both the category and the value.
			string format1 = (dataLabels.IsPercentageShown) ? "" : dataLabels.Format;
			string categoryName;

			if (isLinkedSource)
			{
				// With a linked source, the category format and culture flag come from the
				// category label at index k. If k is past the end of categoryLabels, an empty
				// format and false are used instead, but Scales[k] is still indexed directly.
				format1 = (k < categoryLabels.Count) ? ((CategoryLabelRender2007)categoryLabels[k]).SourceFormat : "";
				bool isCulture1 = (k < categoryLabels.Count) ? ((CategoryLabelRender2007)categoryLabels[k]).IsCulture : false;
				categoryName = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, chart.CategoryAxisInternal.Scales[k], format1, isCulture1, chart.IsDate1904);
			}
			else
			{
                // Without a linked source, the label's own format and culture flag apply to the
                // category.
                categoryName = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                    chart.CategoryAxisInternal.Scales[k], format1, dataLabels.IsCulture, chart.IsDate1904);
			}

			isLinkedSource = dataLabels.LinkedSource;
			string format = (dataLabels.IsPercentageShown) ? "" : dataLabels.Format;
			string YValue;

			if (isLinkedSource)
			{
				// With a linked source, the value uses the point's own Y format and culture flag
				// rather than the label settings.
				YValue = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, chartPoint.YValue, chartPoint.YFormat, chartPoint.YValueIsCulture, chart.IsDate1904);
			}
			else
			{
				YValue = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, chartPoint.YValue, format, dataLabels.IsCulture, chart.IsDate1904);
			}

			string datalabelSeparator = dataLabels.SeparatorValue;
            string text = "";
		    if (dataLabels.Text == null)
		    {
		        if (dataLabels.IsSeriesNameShown)
		        {
		            text += seriesName;
		        }

		        if (dataLabels.IsCategoryNameShown)
		        {
		            // The separator is only placed between parts. An empty series name therefore
		            // leaves no leading separator.
		            if (text != "")
		            {
		                text += datalabelSeparator;
		            }

		            text += categoryName;
		        }

		        if (dataLabels.IsValueShown)
		        {
		            if (text != "")
		            {
		                text += datalabelSeparator;
		            }
		            text += YValue;
		        }
		    }
            return text;
		}

        /// <summary>
        /// Paints all slices of aSeries inside rect. It also records each point's position and
        /// angles and appends label and leader-line entries to the two lists. Nothing is drawn for
        /// labels or leader lines here; the caller passes the lists to RenderDataLabels and
        /// DrawLeaderLine afterwards.
        /// </summary>
        private static void DrawPie(AbstractGraphics g,
            ChartRender2007 chart,
            Rectangle rect,
            SeriesRender2007 aSeries,
            ArrayList paramOfDataLabels,
            ArrayList paramOfLeaderlines)
        {
            int seriesIndex = aSeries.Index;

            // The total sums absolute values, so a negative point still gets a slice sized by its
            // magnitude.
            double total = 0;
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            for (int i = 0; i < points.Count; i++)
            {
                total += Math.Abs(points[i].YValue);
            }
            // When every value is zero but points exist, a single label entry for point 0 with
            // fraction 0 is queued and no slice is drawn. The entry keeps the same five-slot
            // layout that RenderDataLabels unpacks.
            if (total == 0 && points.Count > 0)
            {
                object[] objs = new object[] { seriesIndex, 0,
                0.0, points.getInternalChartPoint(0).DataLabelsInternal.TempRect, 0.0};
                paramOfDataLabels.Add(objs);
                return;
            }
            // This saved state is restored after the border pass, before label positions are
            // computed.
            GraphicsState gs = g.Save();

            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // fromAngle is in GDI+ degrees, which run clockwise from the positive x-axis with y
            // pointing down. Subtracting 90 places the first slice at the top, rotated clockwise
            // by AngleOfFirstSlice. actualAngle is the same direction measured counter-clockwise,
            // as GetCirclePoint expects. With AngleOfFirstSlice 0, fromAngle is -90 and
            // actualAngle is 90, and both point straight up.
            double fromAngle = aSeries.AngleOfFirstSlice - 90;
            double sweepAngle = 0;
            double actualAngle = 90 - aSeries.AngleOfFirstSlice;
            GraphicsPath pieGrapicsPath = new GraphicsPath();
            ArrayList allPieList = new ArrayList();

            // The radius shrinks so that a series exploded by aSeries.Explosion percent still fits
            // in rect. A width of 200 with explosion 25 gives r = 100 / 1.25 = 80.
            double r = rect.Width / 2.0 / (1 + aSeries.Explosion / 100F);
            double centerX = rect.X + rect.Width / 2.0;
            double centerY = rect.Y + rect.Height / 2.0;
            PointF center = new PointF((float)centerX, (float)centerY);
            // rectCenter is the circle's bounding square, and every arc is drawn against it.
            RectangleF rectCenter = new RectangleF((float)(centerX - r), (float)(centerY - r), (float)(2 * r), (float)(2 * r));
            PointF start = PointF.Empty; // start point for current slice

            PointF end = PointF.Empty; // end point for current slice

            // First pass: fill each slice, plus its shadow when it is not exploded.
            for (int j = 0; j < points.Count; j++)
            {
                ChartPointRender2007 chartPoint = points.getInternalChartPoint(j); // get every slice

                sweepAngle = GetSweepAngle(points[j].YValue, total);
                // start is computed only for the first slice. Each later slice reuses the previous
                // end, so neighbouring slices share exact edge points.
                if (j == 0)
                {
                    start = GetCirclePoint(centerX, centerY, actualAngle, r);
                }
                end = GetCirclePoint(centerX, centerY, actualAngle - sweepAngle, r);

                PointF pTL = new PointF((float)centerX, (float)centerY);
                // For an exploded slice, TranslatePie multiplies a shift into the transform.
                // Restoring gsp after painting removes that shift, so the next slice is drawn
                // unshifted. A zero sweep is passed to TranslatePie as 0.01 degrees.
                if (chartPoint.Explosion > 0)
                {
                    GraphicsState gsp = g.Save();

                    pTL = TranslatePie(chartPoint,
                        rectCenter,
                        fromAngle,
                        (float)((sweepAngle == 0) ? 0.01 : sweepAngle),
                        actualAngle);
                    // The path is built in unshifted coordinates and only the transform moves it.
                    // As a result, pieGrapicsPath and allPieList hold the unexploded geometry.
                    GraphicsPath gp1 = new GraphicsPath();

                    gp1.AddLine(center, start);
                    gp1.AddArc(rectCenter, (float)fromAngle, (float)sweepAngle);
                    gp1.AddLine(end, center);
                    gp1.CloseFigure();
                    chartPoint.AreaInternal.Paint(gp1);
                    pieGrapicsPath.AddPath(gp1, false);
                    allPieList.Add(gp1);
                    g.Restore(gsp);
                }
                else
                {
                    GraphicsPath gp2 = new GraphicsPath();

                    gp2.AddLine(center, start);
                    gp2.AddArc(rectCenter, (float)fromAngle, (float)sweepAngle);
                    gp2.AddLine(end, center);
                    gp2.CloseFigure();
                    chartPoint.AreaInternal.Paint(gp2);
                    pieGrapicsPath.AddPath(gp2, false);
                    allPieList.Add(gp2);

                    // Shadows are drawn only for non-exploded slices with ShadowSize above 1. The
                    // shadow is a black stroke along the outer arc, with its width taken from
                    // GetBorderSizeAsShadow.
                    if (aSeries.ShadowSize > 1)
                    {
                        float borderSizeAsShadow = GetBorderSizeAsShadow(aSeries.ShadowSize);

                        GraphicsPath gpShadow = new GraphicsPath();
                        gpShadow.AddArc(rectCenter, (float)fromAngle, (float)sweepAngle);
                        GarmenixPen shadowPen = new GarmenixPen(Color.Black, borderSizeAsShadow);
                        g.DrawPath(shadowPen, gpShadow);
                        shadowPen.Dispose();
                        gpShadow.Dispose();
                    }
                }

                // The PositionRect origin is the circle centre, or for an exploded slice the
                // shifted centre returned by TranslatePie. Its width and height are both r. The
                // start and end angles are stored in GDI+ degrees.
                chartPoint.PositionRect = new RectangleF(pTL.X, pTL.Y, (float)r, (float)r);
                chartPoint.StartAngle = (float)fromAngle;
                chartPoint.EndAngle = (float)(fromAngle + sweepAngle);

                // Both angle systems advance by the same sweep in opposite directions, so they
                // keep describing the same edge.
                fromAngle += sweepAngle;
                actualAngle -= sweepAngle;
                start = end;
            }

            // Second pass: stroke borders after all fills, so a later slice's fill cannot cover an
            // earlier slice's border. The angles are reset to the first slice.
            fromAngle = aSeries.AngleOfFirstSlice - 90;
            sweepAngle = 0;
            PointF start2 = PointF.Empty; // start point for current slice
            PointF end2 = PointF.Empty; // end point for current slice
            actualAngle = 90 - aSeries.AngleOfFirstSlice;
            bool isAllNotBorder = false;

            for (int j = 0; j < points.Count; j++)
            {
                ChartPointRender2007 chartPoint = points.getInternalChartPoint(j); // get every slice

                GraphicsState gsp = null;
                sweepAngle = GetSweepAngle(points[j].YValue, total);
                if (j == 0)
                {
                    start2 = GetCirclePoint(centerX, centerY, actualAngle, r);
                }
                end2 = GetCirclePoint(centerX, centerY, actualAngle - sweepAngle, r);
                // The same shift as in the fill pass is recomputed so the border lines up with its
                // exploded fill.
                if (chartPoint.Explosion > 0)
                {
                    gsp = g.Save();
                    TranslatePie(chartPoint, rectCenter, fromAngle, (float)((sweepAngle == 0) ? 0.01 : sweepAngle), actualAngle);
                }

                // A zero sweep is widened to 0.01 degrees so the border path still contains an
                // arc. That widened value is also what advances fromAngle and actualAngle below.
                if (sweepAngle == 0)
                {
                    sweepAngle = 0.01F;
                }

                GraphicsPath gp3 = new GraphicsPath();

                // A single slice holding the whole total sweeps exactly 360 degrees, so a full
                // ellipse is used in place of an arc.
                if (sweepAngle == 360)
                {
                    gp3.AddLine(center, start2);
                    gp3.AddEllipse(rectCenter);
                    gp3.AddLine(end2, center);
                }
                else
                {
                    gp3.AddLine(center, start2);
                    gp3.AddArc(rectCenter, (float)fromAngle, (float)sweepAngle);
                    gp3.AddLine(end2, center);
                }

                chartPoint.BorderInternal.Paint(gp3);
                // On the first non-exploded slice whose border is drawn, a one-unit dot is filled
                // at the centre in that border colour. isAllNotBorder then prevents the dot from
                // being repeated for the rest of the series.
                if (!isAllNotBorder && chartPoint.BorderInternal.IsDraw() && chartPoint.Explosion <= 0)
                {
                    SolidBrush solidBrush = new SolidBrush(chartPoint.BorderInternal.Color);
                    g.FillPie(solidBrush, center.X - 0.5f, center.Y - 0.5f, 1f, 1f, 0, 360);
                    solidBrush.Dispose();
                    isAllNotBorder = true;
                }

                if (chartPoint.Explosion > 0)
                {
                    g.Restore(gsp);
                }

                fromAngle += sweepAngle;
                actualAngle -= sweepAngle;
                start2 = end2;
            }
            g.Restore(gs);

            // Third pass: fromAngle is reused in counter-clockwise degrees and decreases by each
            // slice's sweep.
            fromAngle = 90 - aSeries.AngleOfFirstSlice;
            sweepAngle = 0;
            // turnLength is the length of a leader line's elbow segment. It scales with the radius
            // through leaderLineLengthRate.
            float turnLength = (float)(r * leaderLineLengthRate);

            // These are the bounds of all slice paths in unshifted coordinates. DrawLeaderLine
            // uses their centre to decide which way to nudge the anchor.
            RectangleF pieRectangle = PalDrawingUtil.GetGraphicsPathBounds(pieGrapicsPath);

            for (int j = 0; j < points.Count; j++)
            {
                ChartPointRender2007 chartPoint = points.getInternalChartPoint(j); // get every slice

                DataLabelsRender2007 dls = chartPoint.DataLabelsInternal;

                // Skipped points still subtract their sweep, so later labels stay aligned with
                // their own slices.
                if (IsNAOrNotPlottedChartPoint(chartPoint))
                {
                    fromAngle -= GetSweepAngle(points[j].YValue, total);
                    continue;
                }

                if (!dls.IsVisible)
                {
                    fromAngle -= GetSweepAngle(points[j].YValue, total);
                    continue;
                }

                // The fraction is signed because it divides the raw value by the absolute total.
                // For example, values 30 and -10 give a total of 40 and fractions 0.75 and -0.25.
                double yValuePercent = (total == 0) ? 0 : ((double)chartPoint.YValue / total);

                sweepAngle = GetSweepAngle(chartPoint.YValue, total);
                // theta is the slice's mid-angle in radians, measured counter-clockwise. For
                // example, fromAngle 90 with sweep 90 gives 45 degrees.
                double theta = ((fromAngle - sweepAngle / 2.0) * Math.PI / 180.0) % (2 * Math.PI);


                // The anchor lies on the arc, pushed outward by the point's configured explosion
                // percent; it does not use any smaller explosion that TranslatePie settled on.
                // With r = 80, explosion 25 and theta 45 degrees, x and y are both about 70.7. y
                // is subtracted because screen y grows downward.
                double factor = chartPoint.Explosion / 100F;
                double x = (1 + factor) * r * Math.Cos(theta);
                double y = (1 + factor) * r * Math.Sin(theta);
                RectangleF tempRect = dls.TempRect;
                // tempRect is passed by reference. The label entry and the leader-line entry both
                // carry whatever rectangle FixLayoutArea leaves.
                chart.FixLayoutArea(ref tempRect);
                // The entry layout is [series index, point index, fraction, label rectangle,
                // angle]. The angle slot is always 0.0 here.
                object[] objs = new object[] { seriesIndex, j,
              yValuePercent, tempRect, 0.0};
                paramOfDataLabels.Add(objs);

                dls.LeaderLineStart = new PointF((float)(centerX + x), (float)(centerY - y));
                dls.AdjustPoint = new PointF((float)(centerX + x), (float)(centerY - y));

                // A leader line is queued only when the series has leader lines and the label
                // already has non-empty middle and end points. The seven items must stay in the
                // order DrawLeaderLine unpacks them.
                if (aSeries.HasLeaderLines && !dls.LeaderLineMiddle.IsEmpty && !dls.LeaderLineEnd.IsEmpty)
                {
                    object[] objs1 = new object[] {dls,
                    pieRectangle,
                    allPieList,
                    aSeries.LeaderLinesInternal,
                    tempRect,
                    dls.LeaderLineStart,
                    turnLength
                };
                paramOfLeaderlines.Add(objs1);
                }
                fromAngle -= sweepAngle;
            }
        }
        /// <summary>
        /// Maps a shadow size above 1 to a stroke width. The excess over 1 is capped at 1 and
        /// scaled to a percent p. For p of 5 or more, the width is 1 + p - (round(p / 2) + 1). For
        /// example, 1.5 gives p = 50 and width 25, and any size of 2 or more gives 50. Below 5
        /// percent the width is 1 + p - 3. A size of 1.01 gives about -1, which is floored to 0.5.
        /// </summary>
        private static float GetBorderSizeAsShadow(double _shadowSize)
        {
            double lineWidth = 1;
            double rate = _shadowSize - 1;
            // A size of 1 or less keeps the width at 1.
            if (rate > 0)
            {
                if (rate > 1) rate = 1;
                double percent = rate * 100;
                int mod2 = ((int)(percent / 2.0 + 0.5)) + 1;
                if (percent < 5)
                {
                    lineWidth += (percent - 3);
                }
                else
                {
                    lineWidth += (percent - mod2);
                }
            }

            // Final floors: a negative width becomes 0.5, and anything from 0 up to below 1
            // becomes 1.
            if (lineWidth < 0)
            {
                lineWidth = 0.5;
            }
            else if (lineWidth < 1)
            {
                lineWidth = 1;
            }
            return (float)lineWidth;
        }
		/// <summary>
		/// Unpacks the entries DrawPie queued and passes each one to the overload taking series
		/// index, point index, fraction, rectangle and angle. The casts depend on the exact
		/// five-slot layout, and labels are drawn in queue order.
		/// </summary>
		internal static void RenderDataLabels(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfDataLabels)
		{
			for (int i = 0; i < paramOfDataLabels.Count; i++)
			{
				object[] objs = (object[])paramOfDataLabels[i];

				int seriesIndex = (int)objs[0];
				int k = (int)objs[1];
				double s = (double)objs[2];
				RectangleF tempRect = (RectangleF)objs[3];
				double theta = (double)objs[4];

				ChartPointRender2007 chartPoint = chart.NSeriesInternal.GetInternalSeries(seriesIndex).PointsInternal.getInternalChartPoint(k);

				RenderDataLabels(g, chart, seriesIndex, k, s, tempRect, theta);
				
			}

		}

        /// <summary>
        /// Draws every queued leader line with antialiasing, under a graphics state that is
        /// restored at the end. An entry is either a GraphicsPath paired with a LineRender2007,
        /// stroked directly with that line's pen, or the seven-item form from DrawPie, which is
        /// routed by the overload below.
        /// </summary>
        internal static void DrawLeaderLine(AbstractGraphics g, ChartRender2007 chart, ArrayList paramOfLeaderlines)
        {
            GraphicsState gs = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            for (int i = 0; i < paramOfLeaderlines.Count; i++)
            {
                object[] objs = (object[])paramOfLeaderlines[i];
                // The type of the first element decides which entry shape is being read.
                if (objs[0] is GraphicsPath)
                {
                    GraphicsPath gp = (GraphicsPath)objs[0];
                    LineRender2007 ln = (LineRender2007)objs[1];

                    GarmenixPen pen = ln.GetPen(gp);

                    g.DrawPath(pen, gp);
                }
                else
                {
                    DataLabelsRender2007 dls = (DataLabelsRender2007)objs[0];
                    RectangleF rectPie = (RectangleF)objs[1];
                    ArrayList allPieList = (ArrayList)objs[2];
                    LineRender2007 leaderLine = (LineRender2007)objs[3];
                    RectangleF rectDl = (RectangleF)objs[4];
                    PointF start = (PointF)objs[5];
                    float turnLength = (float)objs[6];

                    DrawLeaderLine(g, dls, rectPie, allPieList, leaderLine, rectDl, start, turnLength);
                }
            }
            g.Restore(gs);
        }

        /// <summary>
        /// Routes one leader line from the label rectangle rectDl to the slice anchor start. Each
        /// candidate is drawn only when ChartUtil.IsNotIntersect accepts its points against the
        /// slice paths in allPieList. Drawing then uses the pen found at leaderLINE[0]. At most one
        /// candidate is drawn, and if none passes, no line appears.
        /// </summary>
        private static void DrawLeaderLine(AbstractGraphics g, DataLabelsRender2007 dls, RectangleF rectPie, ArrayList allPieList, LineRender2007 leaderLine, RectangleF rectDl, PointF start, float turnLength)
        {
            // When no label frame is drawn, some routes end FrameBlank inside the label edge
            // instead of exactly on it.
            bool isDrawDataLabelsFrame = dls.ChartFrameInternal.BorderInternal.IsDraw();
            PointF pointLineCenter = new PointF(rectPie.X + rectPie.Width / 2.0F, rectPie.Y + rectPie.Height / 2.0F);
            // AdjustStart is start moved one unit away from the pie centre on each axis. It is
            // used only in the intersection tests, while drawn lines end at start itself. For
            // example, start (150,60) with centre (100,100) becomes (151,59).
            PointF AdjustStart = UtilDrawing.DeepClone(start);
            if (start.X < pointLineCenter.X)
            {
                AdjustStart.X -= 1;
            }
            else
            {
                AdjustStart.X += 1;
            }
            if (start.Y < pointLineCenter.Y)
            {
                AdjustStart.Y -= 1;
            }
            else
            {
                AdjustStart.Y += 1;
            }

            // Attachment points sit on the left and right edges one third of the way down, and on
            // the top and bottom edges one third of the way across. For example, rect
            // (100,50,60,30) gives topLeft (100,60), topRight (160,60), topCenter (120,50) and
            // bottomCenter (120,80).
            PointF topLeft = new PointF(rectDl.Left, rectDl.Top + rectDl.Height / 3);
            PointF topCenter = new PointF(rectDl.Left + rectDl.Width / 3, rectDl.Top);
            PointF topRight = new PointF(rectDl.Right, rectDl.Top + rectDl.Height / 3);
            PointF bottomCenter = new PointF(rectDl.Left + rectDl.Width / 3, rectDl.Bottom);

            // Code 0, where start lies within the label's extents on both axes, matches no case,
            // so no line is drawn.
            int positionOfDl = GetPositionOfDl(start, rectDl);
            PointF pHorizontal = PointF.Empty;
            PointF pVertical = PointF.Empty;

            ArrayList leaderLINE = new ArrayList();
            bool isNotIntersect = false;

            ArrayList points = new ArrayList();

            switch (positionOfDl)
            {
                // The label is left of start and overlaps it vertically. The route is an elbow
                // going right from topRight by turnLength and then to start, used only if the
                // elbow does not pass start.
                case 1:
                    pHorizontal = new PointF(topRight.X + turnLength, topRight.Y);
                    points.Clear();
                    points.Add(topRight);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect)
                    {
                        if (pHorizontal.X <= start.X)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(topRight, pHorizontal);
                            gp.AddLine(pHorizontal, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }

                    }
                    break;
                // The label is left of and above start. Candidates are tried in order: a right
                // elbow from topRight, a downward elbow from bottomCenter, then a straight
                // frameless line.
                case 2:
                    pHorizontal = new PointF(topRight.X + turnLength, topRight.Y);
                    points.Clear();
                    points.Add(topRight);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect && pHorizontal.X <= start.X)
                    {
                        GraphicsPath gp = new GraphicsPath();

                        gp.AddLine(topRight, pHorizontal);
                        gp.AddLine(pHorizontal, start);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    else
                    {
                        pVertical = new PointF(bottomCenter.X, bottomCenter.Y + turnLength);
                        points.Clear();
                        points.Add(bottomCenter);
                        points.Add(pVertical);
                        points.Add(AdjustStart);
                        isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                        if (isNotIntersect && pVertical.Y <= start.Y)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(bottomCenter, pVertical);
                            gp.AddLine(pVertical, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }
                        else
                        {
                            // This last resort applies only without a frame, when start.X is at
                            // least the right edge minus FrameBlank. It draws a straight line from
                            // start to a point FrameBlank inside the right edge and turnLength
                            // below the top.
                            if (!isDrawDataLabelsFrame && topRight.X - FrameBlank <= start.X) // measure by chart automatically
                            {
                                pHorizontal = new PointF(topRight.X - FrameBlank, topCenter.Y + turnLength);
                                points.Clear();
                                points.Add(AdjustStart);
                                points.Add(pHorizontal);
                                isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                                if (isNotIntersect)
                                {
                                    GraphicsPath gp = new GraphicsPath();

                                    gp.AddLine(start, pHorizontal);
                                    g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                                    gp.Dispose();
                                }

                            }
                        }
                    }
                    break;
                // The label is directly above start. The route is a vertical line from start to
                // the label's bottom, ending FrameBlank higher when there is no frame. The test
                // uses AdjustStart.X, but the drawn line uses start.X.
                case 3:
                    pVertical = new PointF(AdjustStart.X, bottomCenter.Y);
                    points.Clear();
                    points.Add(AdjustStart);
                    points.Add(pVertical);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect)
                    {
                        GraphicsPath gp = new GraphicsPath();
                        pVertical = new PointF(start.X, bottomCenter.Y);
                        if (!isDrawDataLabelsFrame)
                        {
                            pVertical.Y -= FrameBlank;
                        }
                        gp.AddLine(start, pVertical);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    break;
                // The label is right of and above start. This mirrors case 2 using the left edge:
                // a left elbow from topLeft, then a downward elbow, then a frameless line
                // FrameBlank inside the left edge.
                case 4:
                    pHorizontal = new PointF(topLeft.X - turnLength, topLeft.Y);
                    points.Clear();
                    points.Add(topLeft);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect && pHorizontal.X >= start.X)
                    {
                        GraphicsPath gp = new GraphicsPath();

                        gp.AddLine(topLeft, pHorizontal);
                        gp.AddLine(pHorizontal, start);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    else
                    {
                        pVertical = new PointF(bottomCenter.X, bottomCenter.Y + turnLength);
                        points.Clear();
                        points.Add(bottomCenter);
                        points.Add(pVertical);
                        points.Add(AdjustStart);
                        isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                        if (isNotIntersect && pVertical.Y <= start.Y)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(bottomCenter, pVertical);
                            gp.AddLine(pVertical, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }
                        else
                        {
                            if (!isDrawDataLabelsFrame && topLeft.X + FrameBlank >= start.X) // measure by chart automatically
                            {
                                pHorizontal = new PointF(topLeft.X + FrameBlank, topCenter.Y + turnLength);
                                points.Clear();
                                points.Add(AdjustStart);
                                points.Add(pHorizontal);
                                isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                                if (isNotIntersect)
                                {
                                    GraphicsPath gp = new GraphicsPath();

                                    gp.AddLine(start, pHorizontal);
                                    g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                                    gp.Dispose();
                                }

                            }
                        }
                    }
                    break;
                // The label is right of start and overlaps it vertically. This mirrors case 1 with
                // a left elbow from topLeft, drawn only if the elbow does not pass start.
                case 5:
                    pHorizontal = new PointF(topLeft.X - turnLength, topLeft.Y);
                    points.Clear();
                    points.Add(topLeft);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect)
                    {
                        if (pHorizontal.X >= start.X)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(topLeft, pHorizontal);
                            gp.AddLine(pHorizontal, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }
                    }
                    break;
                // The label is right of and below start. Candidates are a left elbow, then an
                // upward elbow from topCenter accepted when it stays at or below start, then a
                // frameless line to FrameBlank inside the left edge and turnLength above the
                // bottom.
                case 6:
                    pHorizontal = new PointF(topLeft.X - turnLength, topLeft.Y);
                    points.Clear();
                    points.Add(topLeft);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect && pHorizontal.X >= start.X)
                    {
                        GraphicsPath gp = new GraphicsPath();

                        gp.AddLine(topLeft, pHorizontal);
                        gp.AddLine(pHorizontal, start);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    else
                    {
                        pVertical = new PointF(topCenter.X, topCenter.Y - turnLength);
                        points.Clear();
                        points.Add(topCenter);
                        points.Add(pVertical);
                        points.Add(AdjustStart);
                        isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                        if (isNotIntersect && pVertical.Y >= start.Y)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(topCenter, pVertical);
                            gp.AddLine(pVertical, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }
                        else
                        {
                            if (!isDrawDataLabelsFrame && topLeft.X + FrameBlank >= start.X) // measure by chart automatically
                            {
                                pHorizontal = new PointF(topLeft.X + FrameBlank, bottomCenter.Y - turnLength);
                                points.Clear();
                                points.Add(AdjustStart);
                                points.Add(pHorizontal);
                                isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                                if (isNotIntersect)
                                {
                                    GraphicsPath gp = new GraphicsPath();

                                    gp.AddLine(start, pHorizontal);
                                    g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                                    gp.Dispose();
                                }

                            }
                        }
                    }
                    break;
                // The label is directly below start. The route is a vertical line to the label's
                // top, ending FrameBlank lower when there is no frame.
                case 7:
                    pVertical = new PointF(AdjustStart.X, topCenter.Y);
                    points.Clear();
                    points.Add(AdjustStart);
                    points.Add(pVertical);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect)
                    {
                        GraphicsPath gp = new GraphicsPath();
                        pVertical = new PointF(start.X, topCenter.Y);
                        if (!isDrawDataLabelsFrame)
                        {
                            pVertical.Y += FrameBlank; // measure by chart automatically
                        }
                        gp.AddLine(start, pVertical);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    break;
                // The label is left of and below start. This mirrors case 6 using topRight and the
                // right edge.
                case 8:
                    pHorizontal = new PointF(topRight.X + turnLength, topRight.Y);
                    points.Clear();
                    points.Add(topRight);
                    points.Add(pHorizontal);
                    points.Add(AdjustStart);
                    isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                    if (isNotIntersect && pHorizontal.X <= start.X)
                    {
                        GraphicsPath gp = new GraphicsPath();

                        gp.AddLine(topRight, pHorizontal);
                        gp.AddLine(pHorizontal, start);
                        g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                        gp.Dispose();
                    }
                    else
                    {
                        pVertical = new PointF(topCenter.X, topCenter.Y - turnLength);
                        points.Clear();
                        points.Add(topCenter);
                        points.Add(pVertical);
                        points.Add(AdjustStart);
                        isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                        if (isNotIntersect && pVertical.Y >= start.Y)
                        {
                            GraphicsPath gp = new GraphicsPath();

                            gp.AddLine(topCenter, pVertical);
                            gp.AddLine(pVertical, start);
                            g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                            gp.Dispose();
                        }
                        else
                        {
                            if (!isDrawDataLabelsFrame && topRight.X - FrameBlank <= start.X) // measure by chart automatically
                            {
                                pHorizontal = new PointF(topRight.X - FrameBlank, bottomCenter.Y - turnLength);
                                points.Clear();
                                points.Add(AdjustStart);
                                points.Add(pHorizontal);
                                isNotIntersect = ChartUtil.IsNotIntersect(g, points, leaderLine, allPieList, leaderLINE);
                                if (isNotIntersect)
                                {
                                    GraphicsPath gp = new GraphicsPath();

                                    gp.AddLine(start, pHorizontal);
                                    g.DrawPath((GarmenixPen)leaderLINE[0], gp);
                                    gp.Dispose();
                                }

                            }
                        }
                    }
                    break;
            }
            // Only the pen at index 0 of leaderLINE is disposed, once, after whichever route was
            // tried.
            if (leaderLINE.Count > 0 && leaderLINE[0] != null)
            {
                ((GarmenixPen)leaderLINE[0]).Dispose();
            }
        }
        /// <summary>
        /// Classifies the label relative to start by column, then by row. If the label is left of
        /// start, the codes are 2 above, 8 below and 1 level. If it is right of start, they are 4
        /// above, 6 below and 5 level. If it overlaps start horizontally, they are 3 above, 7 below
        /// and 0 otherwise. The comparisons are strict, so touching edges count as overlap. For
        /// example, rect (100,50,60,30) with start (200,120) gives 2.
        /// </summary>
        private static int GetPositionOfDl(PointF start, RectangleF rectDl)
        {
            int positionFlag = 0;
            if (rectDl.Right < start.X)
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionFlag = 2;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionFlag = 8;
                }
                else
                {
                    positionFlag = 1;
                }
            }
            else if (rectDl.Left > start.X)
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionFlag = 4;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionFlag = 6;
                }
                else
                {
                    positionFlag = 5;
                }
            }
            else
            {
                if (rectDl.Bottom < start.Y)
                {
                    positionFlag = 3;
                }
                else if (rectDl.Top > start.Y)
                {
                    positionFlag = 7;
                }
                else
                {
                    positionFlag = 0;
                }
            }
            return positionFlag;
        }

        /// <summary>
        /// Converts a counter-clockwise angle in degrees and a radius into a screen point,
        /// subtracting y because screen y grows downward. With centre (100,100) and r = 50, 0
        /// degrees gives (150,100) and 90 degrees gives (100,50). The modulo keeps negative angles
        /// negative, which cos and sin handle unchanged.
        /// </summary>
        private static PointF GetCirclePoint(double XOfCircleCenter, double YOfCircleCenter, double angle, double r)
        {
            double theta = (angle * Math.PI / 180.0) % (2 * Math.PI);

            double x1 = r * Math.Cos(theta);
            double y1 = r * Math.Sin(theta);

            x1 = XOfCircleCenter + x1;
            y1 = YOfCircleCenter - y1;

            return new PointF((float)x1, (float)y1);
        }

		/// <summary>
		/// Shifts the chart graphics so an exploded slice is drawn moved outward along its
		/// mid-angle, and returns the shifted centre. If the slice rectangle that GetRectangle
		/// derives from the moved circle leaves (0, 0, chart.Width, chart.Height), the explosion is
		/// reduced in one-percent steps until it fits or reaches zero. For example, r = 80,
		/// explosion 25 and mid-angle 45 degrees give rx = 20 and an offset of about (14.1, -14.1).
		/// </summary>
		private static PointF TranslatePie(ChartPointRender2007 chartPoint, RectangleF rect, double startAngle, double sweepAngle, double actualAngle)
		{
			ChartRender2007 chart = chartPoint.Chart;

			AbstractGraphics g = chart.Graphics;
			Rectangle rectPlot = new Rectangle(0, 0, chart.Width, chart.Height);

			float Explosion = chartPoint.Explosion;
			double centerX = rect.X + rect.Width / 2.0;
			double centerY = rect.Y + rect.Height / 2.0;
			// r is the full radius of rect as passed in; it is not reduced here.
			double r = rect.Width / 2.0;

			double rx = (r * Explosion / 100);

			PointF pNew = GetCirclePoint(centerX, centerY, actualAngle - sweepAngle / 2.0, rx);

			RectangleF rTempThis = new RectangleF((float)(pNew.X - r), (float)(pNew.Y - r), rect.Width, rect.Height);

			RectangleF rFanThis = GetRectangle(rTempThis, startAngle, sweepAngle);

			// A positive explosion counts down and a negative one counts up. Either way the loop
			// stops at zero, where pNew equals the centre and no shift remains.
			if (Explosion > 0)
			{
				while (!UtilDrawing.IsRectangleIn(rFanThis, rectPlot) && Explosion > 0)
				{
					--Explosion;
					rx = (r * Explosion / 100);
					pNew = GetCirclePoint(centerX, centerY, actualAngle - sweepAngle / 2, rx);

					rTempThis = new RectangleF((float)(pNew.X - r), (float)(pNew.Y - r), rect.Width, rect.Height);

					rFanThis = GetRectangle(rTempThis, startAngle, sweepAngle);

				}
			}
			else
			{
				while (!UtilDrawing.IsRectangleIn(rFanThis, rectPlot) && Explosion < 0)
				{
					++Explosion;
					rx = (r * Explosion / 100);
					pNew = GetCirclePoint(centerX, centerY, actualAngle - sweepAngle / 2, rx);

					rTempThis = new RectangleF((float)(pNew.X - r), (float)(pNew.Y - r), rect.Width, rect.Height);

					rFanThis = GetRectangle(rTempThis, startAngle, sweepAngle);
				}
			}
            // The translation is pNew minus the centre, passed through ToPointNetNoChange. It is
            // multiplied into the chart's Graphics, and the caller undoes it with the state it
            // saved before the call.
            Matrix tf = new Matrix();
            float x =(float) (pNew.X - centerX);
            float y =(float) (pNew.Y - centerY);

            x = (float)UtilDrawing.ToPointNetNoChange(x);
            y = (float)UtilDrawing.ToPointNetNoChange(y);

            tf.Translate(x, y);

            g.MultiplyTransform(tf);
			return pNew;
		}
	}
}
