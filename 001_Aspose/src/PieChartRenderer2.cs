/*
 * Draws flat pie-family charts (pie, exploded pie, pie-of-pie, bar-of-pie, doughnut and exploded
 * doughnut) onto a RenderContext and lays out their data labels. RenderSeriesElement is the entry
 * point: only the first series of a type and axis group draws, and it hands off to one drawing
 * method by chart type. Each drawing method sums the absolute point values, turns each value into
 * a sweep in degrees with GetSweepAngle, fills the slices, strokes their borders, then draws
 * labels, and writes slice geometry back onto each point. Label boxes are computed separately,
 * before drawing: LayoutDataLabels calls PlaceDataLabels, then groups overlapping labels and
 * spreads them. RoundPercentages stores per-label offsets that DrawLabel later adds to each
 * percentage.
 */
using System;
using System.Collections;
using System.Drawing;

internal struct PieChartRenderer2
{
	/// <summary>
	/// Fraction of the pie radius used as the length of each leader-line stub and elbow offset; a
	/// radius of 120 gives 6 units. DrawPie, DrawExplodedPie, InitBestFitLeaders, MoveLabelsOutward
	/// and UpdateLeaderPoints all multiply it by their radius.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static float leaderLengthFactor = 0.05f;

	/// <summary>
	/// Overlap margin that GetOverlapGroups passes to IsOverlapping when a label's border is
	/// visible; each box is inflated by half of it per side, so bordered labels already count as
	/// overlapping when they come within 0.6 units of each other.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private static float labelSpacing = 0.6f;

	/// <summary>
	/// Entry point for one series. Only the series at position 0 among those sharing its axis group
	/// and chart type draws anything. Plain and exploded pies round label percentages and inset the
	/// plot area before drawing. Pie-of-pie and bar-of-pie use the bounds as given.
	/// </summary>
	internal static void RenderSeriesElement(RenderContext context, Rectangle bounds, ChartSeries series)
	{
		ChartContext2 chart = series.GetChartContext();
		// Every series that shares this series' axis group and chart type; only the doughnut
		// branches use the list, because each series there becomes one ring.
		IList seriesList = chart.GetSeriesCollection().GetSeriesOfType(series.GetAxisGroup(), series.GetChartType());
		// Later series of the same group stop here, so a group is rendered by a single call. For
		// doughnuts that call draws every ring.
		if (chart.GetSeriesCollection().GetSeriesPosition(series, series.GetAxisGroup(), series.GetChartType()) != 0)
		{
			return;
		}
		switch (series.GetChartType())
		{
		// The 3D pie types reach a break and draw nothing in this method.
		case ChartType2.Pie3D:
		case ChartType2.Pie3DExploded:
			break;
		case ChartType2.Pie:
			// Must run before DrawPie: it stores PercentOffset on labels, and DrawLabel adds that
			// offset to each shown percentage.
			RoundPercentages(series.GetPoints());
			InsetPlotArea(chart, ref bounds, series);
			// The plot area is given the inset rectangle so that the frame drawn next encloses the
			// same rectangle the pie is sized from.
			chart.GetPlotArea().Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			ChartDrawing.DrawFrame(context, chart.GetPlotArea());
			DrawPie(context, chart, bounds, series);
			break;
		case ChartType2.PieExploded:
			RoundPercentages(series.GetPoints());
			InsetPlotArea(chart, ref bounds, series);
			chart.GetPlotArea().Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			ChartDrawing.DrawFrame(context, chart.GetPlotArea());
			DrawExplodedPie(context, chart, bounds, series);
			break;
		// Pie-of-pie and bar-of-pie skip rounding and insetting; their pie sizes come from
		// chart.GetLeft and chart.GetTop inside their drawing methods.
		case ChartType2.PieOfPie:
			DrawPieOfPie(context, chart, bounds, series);
			break;
		case ChartType2.BarOfPie:
			DrawBarOfPie(context, chart, bounds, series);
			break;
		// Doughnut types receive the whole series list so that one call draws every series of the
		// group as concentric rings.
		case ChartType2.Doughnut:
			DrawDoughnut(context, chart, bounds, seriesList);
			break;
		case ChartType2.DoughnutExploded:
			DrawExplodedDoughnut(context, chart, bounds, seriesList);
			break;
		}
	}

	/// <summary>
	/// Shrinks bounds in place, but only when they are non-empty, the series asks for an inset and
	/// the plot area is laid out automatically. It first removes a fixed 9-unit margin per side. It
	/// then applies an inset taken from the smaller side: negative below 80 (the area grows back
	/// out), rounded up from 80 to below 200, and rounded down from 200. Example: 300x200 becomes
	/// 282x182 after the margin, and 182 gives ceil(102 * 0.07) = 8, so the result is 266x166.
	/// </summary>
	internal static void InsetPlotArea(ChartContext2 chart, ref Rectangle bounds, ChartSeries series)
	{
		if (bounds.Width <= 0 || bounds.Height <= 0 || !series.IsPlotAreaInset())
		{
			return;
		}
		if (!chart.GetPlotArea().IsAutomaticLayout())
		{
			return;
		}
		int margin = 9;
		bounds.X += margin;
		bounds.Y += margin;
		bounds.Width -= 2 * margin;
		bounds.Height -= 2 * margin;
		int inset = 0;
		int size = bounds.Width;
		if (bounds.Width > bounds.Height)
		{
			size = bounds.Height;
		}
		if (size < 80)
		{
			// Below 80 the inset is negative. Example: a smaller side of 50 gives -floor(30 *
			// 0.06) = -1, so every side moves out by one unit.
			inset = -DrawingUtils.FloorToInt((double)((80 - size) / 100f * 6f));
		}
		else if (size < 200)
		{
			inset = DrawingUtils.CeilingToInt((double)((size - 80) / 100f * 7f));
		}
		else
		{
			// Example: a smaller side of 200 gives floor(120 * 0.07) = floor(8.4) = 8 units per
			// side.
			inset = DrawingUtils.FloorToInt((double)((size - 80) / 100f * 7f));
		}
		bounds.X += inset;
		bounds.Y += inset;
		bounds.Width -= 2 * inset;
		bounds.Height -= 2 * inset;
		// Each dimension is held to at least 10 units after both shrinks, so a tiny or negative
		// result becomes 10. X and Y keep their shifted values when this happens.
		int minimum = 10;
		if (bounds.Width < minimum)
		{
			bounds.Width = minimum;
		}
		if (bounds.Height < minimum)
		{
			bounds.Height = minimum;
		}
	}

	/// <summary>
	/// Draws a flat pie in three passes over the points: fill every slice, then stroke every
	/// border, then draw labels and leader lines. The borders come after all the fills so that no
	/// neighbouring fill covers them. Two angle systems run side by side. startAngle is in GDI+
	/// degrees, clockwise on screen. labelAngle is in math degrees, counter-clockwise. Both start
	/// in the same direction and step by each sweep in opposite directions.
	/// </summary>
	private static void DrawPie(RenderContext context, ChartContext2 chart, Rectangle bounds, ChartSeries series)
	{
		int seriesIndex = series.GetIndex();
		// Sum of absolute values. GetSweepAngle divides each absolute value by it, so negative
		// points take slices by magnitude, and an all-zero series gives zero sweeps everywhere.
		double total = 0.0;
		EntryCollection9 points = series.GetPoints();
		for (int j = 0; j < points.Count; j++)
		{
			total += Math.Abs(points[j].GetMargin());
		}
		// GDI+ measures angles clockwise from the positive x axis, so a firstSliceAngle of 0 gives
		// -90, the top of the circle.
		double startAngle = series.GetFirstSliceAngle() - 90f;
		double sweep = 0.0;
		// The same direction in math convention: 90 - firstSliceAngle, so 0 gives 90, which is
		// also straight up once GetPointOnCircle flips y.
		double labelAngle = 90 - series.GetFirstSliceAngle();
		System.Drawing.Drawing2D.GraphicsPath piePath = new System.Drawing.Drawing2D.GraphicsPath();
		ArrayList slicePaths = new ArrayList();
		// The radius is half the bounds width reduced by the series GetLineWidth value read as a
		// percentage. A width of 200 and a value of 25 give 100 / 1.25 = 80. Only the width sets
		// the size; the height only locates the center.
		double radius = bounds.Width / 2.0 / (1f + series.GetLineWidth() / 100f);
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		RectangleF pieRect = new RectangleF((float)(centerX - radius), (float)(centerY - radius), (float)(2.0 * radius), (float)(2.0 * radius));
		for (int k = 0; k < points.Count; k++)
		{
			ChartBuilder point = points.ItemAt(k);
			sweep = GetSweepAngle(points[k].GetMargin(), total);
			System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
			// A zero sweep is replaced by 0.01 degrees only for the path and its bounds, so a
			// zero-value point still gets a sliver path. The angle advance at the end of the loop
			// uses the real sweep of 0.
			slicePath.AddPie(pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, (float)startAngle, (float)(sweep == 0.0 ? 0.01 : sweep));
			RectangleF sliceBounds = GetPieBoundsRect(pieRect, (float)startAngle, (float)(sweep == 0.0 ? 0.01 : sweep));
			// The brush is built from the slice's own widened bounds rather than the whole pie, so
			// a brush that depends on its rectangle is fitted to the slice.
			Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds);
			try
			{
				System.Drawing.Drawing2D.GraphicsState state = context.Save();
				PointF center = new PointF((float)centerX, (float)centerY);
				// An exploded slice is filled under a saved state. ApplyExplosion multiplies a
				// translation into the owning chart's render context and returns the shifted
				// center, and RestoreState removes that translation before the next slice.
				if (point.GetCustomHeight() > 0f)
				{
					center = ApplyExplosion(point, pieRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
					context.FillPath(brush, slicePath);
					piePath.AddPath(slicePath, false);
					slicePaths.Add(slicePath);
					context.RestoreState(state);
				}
				else
				{
					context.FillPath(brush, slicePath);
					piePath.AddPath(slicePath, false);
					slicePaths.Add(slicePath);
				}
				// SetBounds stores the slice center in X/Y and the radius in Width/Height rather
				// than a rectangle. SetOffsetX and SetOffsetY receive the GDI+ start and end
				// angles of the slice.
				point.SetBounds(new RectangleF(center.X, center.Y, (float)radius, (float)radius));
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweep));
			}
			finally
			{
				if (brush != null)
				{
					brush.Dispose();
				}
			}
			startAngle += sweep;
			labelAngle -= sweep;
		}
		// Second pass: the angles restart at the same values as in the fill pass, so each border
		// lines up with its slice.
		startAngle = series.GetFirstSliceAngle() - 90f;
		sweep = 0.0;
		PointF arcStart = PointF.Empty;
		PointF arcEnd = PointF.Empty;
		PointF pieCenter = new PointF((float)centerX, (float)centerY);
		labelAngle = 90 - series.GetFirstSliceAngle();
		bool centerFilled = false;
		for (int m = 0; m < points.Count; m++)
		{
			ChartBuilder point = points.ItemAt(m);
			System.Drawing.Drawing2D.GraphicsState state = null;
			LinePen pen = LineDrawer.CreatePen(point.GetLayout());
			try
			{
				sweep = GetSweepAngle(points[m].GetMargin(), total);
				// Only the first slice computes its rim start point. Every later slice reuses the
				// previous slice's end point through arcStart = arcEnd at the bottom of the loop.
				if (m == 0)
				{
					arcStart = GetPointOnCircle(centerX, centerY, labelAngle, radius);
				}
				// The end point is found at labelAngle - sweep because math angles run
				// counter-clockwise while the slice extends clockwise on screen.
				arcEnd = GetPointOnCircle(centerX, centerY, labelAngle - sweep, radius);
				// The same translation used for the fill is applied before stroking, so the border
				// follows the exploded slice. The state is restored after the center-dot step
				// below.
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					ApplyExplosion(point, pieRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				// A zero-sweep point is drawn as a single radius line from the center to its rim
				// point.
				if (sweep == 0.0 && point.GetLayout().IsVisible())
				{
					context.DrawLine(pen, pieCenter.X, pieCenter.Y, arcEnd.X, arcEnd.Y);
				}
				else if (point.GetLayout().IsVisible())
				{
					System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
					// A slice covering the whole circle is outlined by its arc alone, with no
					// radial lines to the center.
					if (sweep == 360.0)
					{
						borderPath.AddArc(pieRect, (float)startAngle, (float)sweep);
					}
					else
					{
						borderPath.AddLine(pieCenter, arcStart);
						borderPath.AddArc(pieRect, (float)startAngle, (float)sweep);
						borderPath.AddLine(arcEnd, pieCenter);
					}
					context.DrawPath(pen, borderPath);
					borderPath.Dispose();
				}
			}
			finally
			{
				if (pen != null)
				{
					pen.Dispose();
				}
			}
			// Once per pie, the first point whose border is drawn and which is not exploded fills
			// a one-unit circle at the center in its border colour, where the radial lines meet.
			if (!centerFilled && point.GetLayout().IsDrawn() && point.GetCustomHeight() <= 0f)
			{
				SolidBrush centerBrush = new SolidBrush(point.GetLayout().GetColor());
				context.FillPie(centerBrush, pieCenter.X - 0.5f, pieCenter.Y - 0.5f, 1f, 1f, 0f, 360f);
				centerBrush.Dispose();
				centerFilled = true;
			}
			// Undoes the translation saved for an exploded slice. For other slices state is null
			// and this branch is skipped.
			if (point.GetCustomHeight() > 0f)
			{
				context.RestoreState(state);
			}
			startAngle += sweep;
			labelAngle -= sweep;
			arcStart = arcEnd;
		}
		// Label pass. startAngle is reused here in math degrees, 90 - firstSliceAngle, and each
		// slice's mid direction is startAngle - sweep / 2. Angles step by subtracting the sweep.
		startAngle = 90f - series.GetFirstSliceAngle();
		sweep = 0.0;
		// Example: a radius of 80 gives leader stubs 4 units long.
		float leaderLength = (float)(radius * leaderLengthFactor);
		// Combined bounds of all slice paths; DrawLeaderLine takes the pie center from the middle
		// of this rectangle.
		RectangleF pieBounds = RectangleHelper.GetBounds(piePath);
		for (int n = 0; n < points.Count; n++)
		{
			ChartBuilder point = points.ItemAt(n);
			ChartLabel label = point.GetLabelSet();
			sweep = GetSweepAngle(points[n].GetMargin(), total);
			if (label.IsVisible())
			{
				// Percent is a fraction between 0 and 1. An all-zero series gives 0 instead of
				// dividing by zero.
				double percent = total == 0.0 ? 0.0 : Math.Abs(points[n].GetMargin()) / total;
				double midAngle = (startAngle - sweep / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
				double explosion = point.GetCustomHeight() / 100f;
				// The anchor sits on the outer rim of the exploded slice: the radius times one
				// plus the explosion fraction. Example: radius 80 and explosion 20 put the anchor
				// 96 units from the center.
				double dx = (1.0 + explosion) * radius * Math.Cos(midAngle);
				double dy = (1.0 + explosion) * radius * Math.Sin(midAngle);
				// The y offset is subtracted because math angles grow upward while screen y grows
				// downward.
				label.AnchorPoint = new PointF((float)(centerX + dx), (float)(centerY - dy));
				// The label box is read, not computed, here. It comes from PlaceDataLabels and the
				// overlap passes in LayoutDataLabels, which must run before drawing.
				RectangleF labelBounds = label.Bounds;
				DrawLabel(context, chart, seriesIndex, n, percent, labelBounds, 0.0);
				// A leader line is drawn only when layout has set both leader points.
				// InitBestFitLeaders, MoveLabelsOutward and UpdateLeaderPoints set them;
				// ResolveOverlaps clears them for the labels it restores.
				if (series.HasLeaderLines() && !label.LeaderElbow.IsEmpty && !label.LeaderStart.IsEmpty)
				{
					DrawLeaderLine(context, pieBounds, slicePaths, series.GetLeaderLines(), labelBounds, label.AnchorPoint, leaderLength);
				}
			}
			startAngle -= sweep;
		}
		// The slice paths are kept alive until here because DrawLeaderLine tests every leader
		// candidate against them.
		foreach (System.Drawing.Drawing2D.GraphicsPath path in slicePaths)
		{
			path.Dispose();
		}
		piePath.Dispose();
	}

	/// <summary>
	/// Draws an elbowed leader from the middle of one label side to the slice anchor: a straight
	/// stub of the given length out of that side, then a segment to the anchor. GetRegion picks the
	/// side from where the anchor lies. A candidate is drawn only when
	/// GeometryHelpers.ArePathsUnobstructed accepts it against the slice paths and its elbow does
	/// not pass the anchor. Region 0, an anchor inside the label, draws nothing.
	/// </summary>
	private static void DrawLeaderLine(RenderContext context, RectangleF pieBounds, ArrayList slicePaths, LineStyle lineStyle, RectangleF labelBounds, PointF anchor, float length)
	{
		if (!lineStyle.IsDrawn())
		{
			return;
		}
		PointF center = new PointF(pieBounds.X + pieBounds.Width / 2f, pieBounds.Y + pieBounds.Height / 2f);
		// The tested end point is pushed one unit away from the pie center on each axis, so the
		// obstruction test ends just off the rim where the anchor lies. The drawn line still ends
		// at the real anchor.
		PointF outerAnchor = DrawingUtils.ClonePoint(anchor);
		if (anchor.X < center.X)
		{
			outerAnchor.X -= 1f;
		}
		else
		{
			outerAnchor.X += 1f;
		}
		if (anchor.Y < center.Y)
		{
			outerAnchor.Y -= 1f;
		}
		else
		{
			outerAnchor.Y += 1f;
		}
		PointF leftMiddle = new PointF(labelBounds.Left, labelBounds.Top + labelBounds.Height / 2f);
		PointF topMiddle = new PointF(labelBounds.Left + labelBounds.Width / 2f, labelBounds.Top);
		PointF rightMiddle = new PointF(labelBounds.Right, labelBounds.Top + labelBounds.Height / 2f);
		PointF bottomMiddle = new PointF(labelBounds.Left + labelBounds.Width / 2f, labelBounds.Bottom);
		// Region numbering is described at GetRegion; the diagonal regions 2, 4, 6 and 8 try a
		// horizontal stub first and fall back to a vertical one.
		int region = GetRegion(anchor, labelBounds);
		// ArePathsUnobstructed receives this list. Its first entry is the pen used for drawing and
		// is disposed at the end of the method.
		ArrayList pens = new ArrayList();
		ArrayList linePoints = new ArrayList();
		PointF elbow = PointF.Empty;
		switch (region)
		{
		// Anchor to the right of the label: the stub runs right from the right-edge middle. The
		// test elbow.X <= anchor.X rejects a stub that would reach past the anchor.
		case 1:
		{
			elbow = new PointF(rightMiddle.X + length, rightMiddle.Y);
			linePoints.Clear();
			linePoints.Add(rightMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X <= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(rightMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		}
		// Anchor below and to the right: try the rightward stub first. If that fails, try a
		// downward stub from the bottom-edge middle whose elbow must stay above the anchor.
		case 2:
		{
			elbow = new PointF(rightMiddle.X + length, rightMiddle.Y);
			linePoints.Clear();
			linePoints.Add(rightMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X <= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(rightMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else
			{
				elbow = new PointF(bottomMiddle.X, bottomMiddle.Y + length);
				linePoints.Clear();
				linePoints.Add(bottomMiddle);
				linePoints.Add(elbow);
				linePoints.Add(outerAnchor);
				if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y <= anchor.Y)
				{
					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					path.AddLine(bottomMiddle, elbow);
					path.AddLine(elbow, anchor);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		}
		// Anchor directly below: only the downward stub from the bottom middle is tried.
		case 3:
		{
			elbow = new PointF(bottomMiddle.X, bottomMiddle.Y + length);
			linePoints.Clear();
			linePoints.Add(bottomMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y <= anchor.Y)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(bottomMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		}
		// Anchor below and to the left: a leftward stub from the left-edge middle first, a
		// downward stub as the fallback.
		case 4:
		{
			elbow = new PointF(leftMiddle.X - length, leftMiddle.Y);
			linePoints.Clear();
			linePoints.Add(leftMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X >= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(leftMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else
			{
				elbow = new PointF(bottomMiddle.X, bottomMiddle.Y + length);
				linePoints.Clear();
				linePoints.Add(bottomMiddle);
				linePoints.Add(elbow);
				linePoints.Add(outerAnchor);
				if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y <= anchor.Y)
				{
					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					path.AddLine(bottomMiddle, elbow);
					path.AddLine(elbow, anchor);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		}
		// Anchor to the left: leftward stub only, rejected if its elbow would lie left of the
		// anchor.
		case 5:
		{
			elbow = new PointF(leftMiddle.X - length, leftMiddle.Y);
			linePoints.Clear();
			linePoints.Add(leftMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X >= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(leftMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		}
		// Anchor above and to the left: a leftward stub first, then an upward stub from the top
		// middle whose elbow must stay below the anchor.
		case 6:
		{
			elbow = new PointF(leftMiddle.X - length, leftMiddle.Y);
			linePoints.Clear();
			linePoints.Add(leftMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X >= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(leftMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else
			{
				elbow = new PointF(topMiddle.X, topMiddle.Y - length);
				linePoints.Clear();
				linePoints.Add(topMiddle);
				linePoints.Add(elbow);
				linePoints.Add(outerAnchor);
				if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y >= anchor.Y)
				{
					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					path.AddLine(topMiddle, elbow);
					path.AddLine(elbow, anchor);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		}
		// Anchor directly above: upward stub from the top middle only.
		case 7:
		{
			elbow = new PointF(topMiddle.X, topMiddle.Y - length);
			linePoints.Clear();
			linePoints.Add(topMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y >= anchor.Y)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(topMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		}
		// Anchor above and to the right: a rightward stub first, an upward stub as the fallback.
		case 8:
		{
			elbow = new PointF(rightMiddle.X + length, rightMiddle.Y);
			linePoints.Clear();
			linePoints.Add(rightMiddle);
			linePoints.Add(elbow);
			linePoints.Add(outerAnchor);
			if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.X <= anchor.X)
			{
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				path.AddLine(rightMiddle, elbow);
				path.AddLine(elbow, anchor);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else
			{
				elbow = new PointF(topMiddle.X, topMiddle.Y - length);
				linePoints.Clear();
				linePoints.Add(topMiddle);
				linePoints.Add(elbow);
				linePoints.Add(outerAnchor);
				if (GeometryHelpers.ArePathsUnobstructed(context, linePoints, lineStyle, slicePaths, pens) && elbow.Y >= anchor.Y)
				{
					System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
					path.AddLine(topMiddle, elbow);
					path.AddLine(elbow, anchor);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		}
		}
		// Disposes the drawing pen if ArePathsUnobstructed placed one in the list.
		if (pens.Count > 0 && pens[0] != null)
		{
			((LinePen)pens[0]).Dispose();
		}
		pens = null;
	}

	/// <summary>
	/// Classifies where point lies relative to rect in screen coordinates, y down: 1 right, 2
	/// below-right, 3 below, 4 below-left, 5 left, 6 above-left, 7 above, 8 above-right, and 0
	/// inside or on an edge. Example: rect (0,0,10,10) and point (15,20) give 2, since Right 10
	/// &lt; 15 and Bottom 10 &lt; 20.
	/// </summary>
	private static int GetRegion(PointF point, RectangleF rect)
	{
		int result = 0;
		if (rect.Right < point.X)
		{
			if (rect.Bottom < point.Y)
			{
				result = 2;
			}
			else if (rect.Top > point.Y)
			{
				result = 8;
			}
			else
			{
				result = 1;
			}
		}
		else if (rect.Left > point.X)
		{
			if (rect.Bottom < point.Y)
			{
				result = 4;
			}
			else if (rect.Top > point.Y)
			{
				result = 6;
			}
			else
			{
				result = 5;
			}
		}
		else if (rect.Bottom < point.Y)
		{
			result = 3;
		}
		else if (rect.Top > point.Y)
		{
			result = 7;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Converts a math-convention angle in degrees to a screen point. The cosine goes to x, and the
	/// sine is subtracted from y because screen y grows downward. Example: center (100,100), angle
	/// 90 and radius 50 give (100,50), straight up. The modulo keeps the radians within one turn
	/// and keeps the sign of negative angles, which Cos and Sin accept.
	/// </summary>
	private static PointF GetPointOnCircle(double centerX, double centerY, double angle, double radius)
	{
		double radians = angle * Math.PI / 180.0 % (2.0 * Math.PI);
		double x = radius * Math.Cos(radians);
		double y = radius * Math.Sin(radians);
		x = centerX + x;
		y = centerY - y;
		return new PointF((float)x, (float)y);
	}

	/// <summary>
	/// Converts the integer rectangle and defers to the float overload.
	/// </summary>
	private static bool ContainsRect(RectangleF inner, Rectangle outer)
	{
		RectangleF rectangleF = new RectangleF((float)outer.X, (float)outer.Y, (float)outer.Width, (float)outer.Height);
		return ContainsRect(inner, rectangleF);
	}

	/// <summary>
	/// True when inner lies entirely within outer, edges included; ApplyExplosion uses it to test
	/// whether a shifted slice still fits on the chart.
	/// </summary>
	private static bool ContainsRect(RectangleF inner, RectangleF outer)
	{
		if (inner.Left >= outer.Left && inner.Right <= outer.Right && inner.Top >= outer.Top && inner.Bottom <= outer.Bottom)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Moves one slice outward along its mid direction by the point's explosion percentage of the
	/// radius. It then pulls the slice back one percent at a time until its widened bounds fit
	/// inside (0, 0, chart Width, chart Height) or the explosion reaches zero. Example: radius 100
	/// and explosion 30 start 30 units out; if that does not fit, 29, 28 and so on are tried. The
	/// final offset becomes a translation multiplied into the chart's render context; callers save
	/// state before the call and restore it after drawing.
	/// </summary>
	private static PointF ApplyExplosion(ChartBuilder point, RectangleF pieRect, double startAngle, double sweep, double labelAngle)
	{
		ChartContext2 chart = point.GetOwner();
		RenderContext renderContext = chart.Mode();
		Rectangle chartBounds = new Rectangle(0, 0, chart.Width, chart.Height);
		float explosion = point.GetCustomHeight();
		double centerX = pieRect.X + pieRect.Width / 2.0;
		double centerY = pieRect.Y + pieRect.Height / 2.0;
		double radius = pieRect.Width / 2.0;
		double distance = radius * explosion / 100.0;
		// The mid direction is labelAngle - sweep / 2 in math degrees, the convention
		// GetPointOnCircle expects.
		PointF center = GetPointOnCircle(centerX, centerY, labelAngle - sweep / 2.0, distance);
		// The slice rectangle is rebuilt around the shifted center at the original size;
		// startAngle and sweep are GDI+ degrees, as AddPie needs.
		RectangleF sliceBounds = GetPieBoundsRect(new RectangleF((float)(center.X - radius), (float)(center.Y - radius), pieRect.Width, pieRect.Height), startAngle, sweep);
		if (explosion > 0f)
		{
			while (!ContainsRect(sliceBounds, chartBounds) && explosion > 0f)
			{
				explosion -= 1f;
				distance = radius * explosion / 100.0;
				center = GetPointOnCircle(centerX, centerY, labelAngle - sweep / 2.0, distance);
				sliceBounds = GetPieBoundsRect(new RectangleF((float)(center.X - radius), (float)(center.Y - radius), pieRect.Width, pieRect.Height), startAngle, sweep);
			}
		}
		else
		{
			// A negative explosion is mirrored: it is raised one step at a time toward zero until
			// the slice fits.
			while (!ContainsRect(sliceBounds, chartBounds) && explosion < 0f)
			{
				explosion += 1f;
				distance = radius * explosion / 100.0;
				center = GetPointOnCircle(centerX, centerY, labelAngle - sweep / 2.0, distance);
				sliceBounds = GetPieBoundsRect(new RectangleF((float)(center.X - radius), (float)(center.Y - radius), pieRect.Width, pieRect.Height), startAngle, sweep);
			}
		}
		// The offset from the unshifted center goes through DrawingUtils.KeepSize before being
		// applied as a translation.
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
		float offsetX = (float)(center.X - centerX);
		float offsetY = (float)(center.Y - centerY);
		offsetX = DrawingUtils.KeepSize(offsetX);
		offsetY = DrawingUtils.KeepSize(offsetY);
		matrix.Translate(offsetX, offsetY);
		renderContext.MultiplyTransform(matrix);
		return center;
	}

	/// <summary>
	/// Draws a pie whose slices each sit in their own circle, shifted outward along the slice's mid
	/// direction by the point's explosion percentage of the radius. No transform is involved: the
	/// displacement is built into each slice's rectangle. Fill and border of a slice are drawn in
	/// the same loop. A second loop draws labels and, for BestFit or Default positions when the
	/// series has leader lines, leader lines.
	/// </summary>
	private static void DrawExplodedPie(RenderContext context, ChartContext2 chart, Rectangle bounds, ChartSeries series)
	{
		int seriesIndex = series.GetIndex();
		double total = 0.0;
		EntryCollection9 points = series.GetPoints();
		for (int j = 0; j < points.Count; j++)
		{
			total += Math.Abs(points[j].GetMargin());
		}
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		double startAngle = series.GetFirstSliceAngle() - 90f;
		double sweep = 0.0;
		double labelAngle = 90f - series.GetFirstSliceAngle();
		System.Drawing.Drawing2D.GraphicsPath piePath = new System.Drawing.Drawing2D.GraphicsPath();
		ArrayList slicePaths = new ArrayList();
		double radius = bounds.Width / 2.0 / (1f + series.GetLineWidth() / 100f);
		for (int k = 0; k < points.Count; k++)
		{
			sweep = GetSweepAngle(points[k].GetMargin(), total);
			// Mid direction in radians, math convention. It is taken before the zero-sweep fix
			// below, so a zero slice's direction uses its real sweep of 0.
			double midAngle = (labelAngle - sweep / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
			ChartBuilder point = points.ItemAt(k);
			double explosion = point.GetCustomHeight() / 100f;
			// Example: radius 80 and explosion 10 move the slice center 8 units. dy is subtracted
			// below because screen y grows downward.
			double distance = radius * explosion;
			double dx = distance * Math.Cos(midAngle);
			double dy = distance * Math.Sin(midAngle);
			double sliceX = centerX + dx;
			double sliceY = centerY - dy;
			RectangleF sliceRect = new RectangleF((float)(sliceX - radius), (float)(sliceY - radius), (float)(2.0 * radius), (float)(2.0 * radius));
			// A zero sweep becomes 0.001 degrees so the path is not empty. Unlike DrawPie, this
			// value is also what the angles advance by.
			if (sweep == 0.0)
			{
				sweep = 0.001;
			}
			System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
			slicePath.AddPie(sliceRect.X, sliceRect.Y, sliceRect.Width, sliceRect.Height, (float)startAngle, (float)sweep);
			RectangleF sliceBounds = GetPieBoundsRect(sliceRect, (float)startAngle, (float)sweep);
			using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds))
			{
				context.FillPath(brush, slicePath);
			}
			piePath.AddPath(slicePath, false);
			slicePaths.Add(slicePath);
			using (LinePen pen = LineDrawer.CreatePen(point.GetLayout()))
			{
				context.DrawPath(pen, slicePath);
			}
			// Stores the shifted slice center and the radius, not a rectangle, plus the GDI+ start
			// and end angles for later readers of the point's geometry.
			point.SetBounds(new RectangleF((float)sliceX, (float)sliceY, (float)radius, (float)radius));
			point.SetOffsetX((float)startAngle);
			point.SetOffsetY((float)(startAngle + sweep));
			startAngle += sweep;
			labelAngle -= sweep;
		}
		labelAngle = 90f - series.GetFirstSliceAngle();
		RectangleF pieBounds = RectangleHelper.GetBounds(piePath);
		for (int n = 0; n < points.Count; n++)
		{
			ChartBuilder point = points.ItemAt(n);
			ChartLabel label = point.GetLabelSet();
			double percent = total == 0.0 ? 0.0 : Math.Abs(point.GetMargin()) / total;
			sweep = GetSweepAngle(points[n].GetMargin(), total);
			// Here the modulo is applied to degrees before converting to radians. label.Angle
			// receives the radian value, the same unit PlaceDataLabels stores.
			double midAngle = (labelAngle - sweep / 2.0) % 360.0 * Math.PI / 180.0;
			label.Angle = midAngle;
			double explosion = point.GetCustomHeight() / 100f;
			double anchorX = (1.0 + explosion) * radius * Math.Cos(midAngle);
			double anchorY = (1.0 + explosion) * radius * Math.Sin(midAngle);
			anchorX = centerX + anchorX;
			anchorY = centerY - anchorY;
			RectangleF labelBounds = label.Bounds;
			DrawLabel(context, chart, seriesIndex, n, percent, labelBounds, 0.0);
			// AnchorPoint is set after DrawLabel and before DrawLeaderLine, which reads it.
			label.AnchorPoint = new PointF((float)anchorX, (float)anchorY);
			float leaderLength = (float)(radius * leaderLengthFactor);
			if (series.HasLeaderLines())
			{
				// In this method the leader depends only on the label position and the series
				// flag, not on the label's leader points.
				if (label.GetPosition() == LabelPosition2.BestFit || label.GetPosition() == LabelPosition2.Default)
				{
					DrawLeaderLine(context, pieBounds, slicePaths, series.GetLeaderLines(), labelBounds, label.AnchorPoint, leaderLength);
				}
			}
			labelAngle -= sweep;
		}
	}

	/// <summary>
	/// Draws a main pie on the left and a secondary pie on the right. Some points move into the
	/// secondary pie and are replaced in the main pie by the series' other point, whose value is
	/// their combined total. Each pie gets a fill pass and a border pass. Series lines then join
	/// the pies, and labels are positioned and drawn directly here. Percentages in both pies are
	/// taken over the grand total of all points.
	/// </summary>
	private static void DrawPieOfPie(RenderContext context, ChartContext2 chart, Rectangle bounds, ChartSeries series)
	{
		int firstSize = chart.GetLeft();
		int secondSize = chart.GetTop();
		ChartBuilder otherPoint = series.GetOtherPoint();
		// The main pie's center is chart.GetLeft() in from the left edge and the secondary center
		// is chart.GetTop() in from the right edge, both vertically centered; the two values
		// become the radii after line-width scaling.
		int firstCenterX = bounds.X + firstSize;
		int firstCenterY = bounds.Y + bounds.Height / 2;
		int secondCenterX = bounds.X + bounds.Width - secondSize;
		int secondCenterY = bounds.Y + bounds.Height / 2;
		int seriesIndex = series.GetIndex();
		EntryCollection9 points = series.GetPoints();
		int count = points.Count;
		ArrayList firstValues = new ArrayList();
		ArrayList secondValues = new ArrayList();
		ArrayList firstPoints = new ArrayList();
		ArrayList secondPoints = new ArrayList();
		double firstTotal = 0.0;
		double secondTotal = 0.0;
		double grandTotal = 0.0;
		for (int j = 0; j < count; j++)
		{
			grandTotal += Math.Abs(points[j].GetMargin());
		}
		// Custom split: each point whose index appears in GetSecondPlotPoints moves to the
		// secondary pie and all others stay. With no list, every point stays in the main pie.
		// After the inner search, k equal to the list length means no match.
		if (series.GetSplitType() == LabelMode.Custom)
		{
			for (int j = 0; j < count; j++)
			{
				int k = 0;
				for (; series.GetSecondPlotPoints() != null && k < series.GetSecondPlotPoints().Length; k++)
				{
					if (j == series.GetSecondPlotPoints()[k])
					{
						// Every point moved to the secondary pie has AutoSize set to true, in each
						// split branch.
						points.ItemAt(j).AutoSize = true;
						secondPoints.Add(points[j]);
						secondValues.Add(Math.Abs(points[j].GetMargin()));
						secondTotal += Math.Abs(points[j].GetMargin());
						break;
					}
				}
				if (series.GetSecondPlotPoints() == null || series.GetSecondPlotPoints().Length == 0 || k == series.GetSecondPlotPoints().Length)
				{
					firstPoints.Add(points[j]);
					firstValues.Add(Math.Abs(points[j].GetMargin()));
					firstTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.PercentValue)
		{
			// Percentage split: a point whose share of the grand total, in percent, is at least
			// the split value stays in the main pie, and smaller ones move. Example: values 60, 30
			// and 10 with a split of 15 move only the 10.
			for (int j = 0; j < count; j++)
			{
				if (points[j].GetMargin() / grandTotal * 100.0 >= series.GetSplitValue())
				{
					firstPoints.Add(points[j]);
					firstValues.Add(Math.Abs(points[j].GetMargin()));
					firstTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					secondPoints.Add(points[j]);
					secondValues.Add(Math.Abs(points[j].GetMargin()));
					secondTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.Value)
		{
			// Value split: points whose value is at least the split value stay in the main pie.
			for (int j = 0; j < count; j++)
			{
				if (points[j].GetMargin() >= series.GetSplitValue())
				{
					firstPoints.Add(points[j]);
					firstValues.Add(Math.Abs(points[j].GetMargin()));
					firstTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					secondPoints.Add(points[j]);
					secondValues.Add(Math.Abs(points[j].GetMargin()));
					secondTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else
		{
			// A position split moves the last N points, with N the split value capped at the point
			// count. Any other split type moves the last third, rounded up. Example: 7 points give
			// ceil(7 / 3) = 3 secondary points.
			int secondCount;
			if (series.GetSplitType() == LabelMode.Position)
			{
				secondCount = (int)series.GetSplitValue();
				if (secondCount > count)
				{
					secondCount = count;
				}
			}
			else
			{
				secondCount = DrawingUtils.CeilingToInt((double)(count / 3f));
			}
			for (int j = 0; j < count; j++)
			{
				if (j < count - secondCount)
				{
					firstPoints.Add(points[j]);
					firstValues.Add(Math.Abs(points[j].GetMargin()));
					firstTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					secondPoints.Add(points[j]);
					secondValues.Add(Math.Abs(points[j].GetMargin()));
					secondTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		// The other point is inserted at index 0 of the main lists. With no moved points its value
		// is 0, so the main pie skips it when drawing; otherwise its value is the secondary total
		// and the main total grows by it. Example: values 50, 30, 10, 10 with the default split
		// move both 10s, so the main values become 20, 50, 30 with a total of 100.
		if (secondValues.Count == 0)
		{
			firstValues.Insert(0, 0.0);
			firstPoints.Insert(0, otherPoint);
		}
		else
		{
			firstValues.Insert(0, secondTotal);
			firstTotal += secondTotal;
			firstPoints.Insert(0, otherPoint);
		}
		// The main pie starts at minus half the other slice's sweep, so the other slice is
		// centered on 0 degrees, pointing right toward the secondary pie. Example: 20 of 100
		// sweeps 72 degrees, from -36 to 36. When the other slice is the only entry, the start is
		// 0.
		double startAngle = firstTotal == 0.0 ? 0.0 : (0.0 - Math.Abs((double)firstValues[0])) / firstTotal * 360.0 / 2.0;
		if (firstValues.Count == 1)
		{
			startAngle = 0.0;
		}
		double sweep = 0.0;
		// Radius scaled by the line-width percentage as in DrawPie. Example: a size of 100 and a
		// value of 25 give 80.
		double firstRadius = (double)firstSize / (double)(1f + series.GetLineWidth() / 100f);
		RectangleF firstRect = new RectangleF((float)(firstCenterX - firstRadius), (float)(firstCenterY - firstRadius), (float)(2.0 * firstRadius), (float)(2.0 * firstRadius));
		// labelAngle mirrors startAngle in math degrees; ApplyExplosion uses it to find each
		// slice's mid direction.
		double labelAngle = 0.0 - startAngle;
		for (int k = 0; k < firstValues.Count; k++)
		{
			// Zero values draw nothing and do not advance the angles.
			if ((double)firstValues[k] != 0.0)
			{
				if (k == 0)
				{
					// The other slice's fill colour is set to the palette colour at index count,
					// one past the last point index. This changes the other point's format itself,
					// not a copy.
					Color otherColor = chart.GetPalette(series.GetStyle()).GetColor(count);
					if (otherPoint != null)
					{
						otherPoint.GetFormat().SetForegroundColor(otherColor);
					}
				}
				ChartBuilder point = (ChartBuilder)firstPoints[k];
				sweep = GetSweepAngle((double)firstValues[k], firstTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				PointF center = new PointF((float)firstCenterX, (float)firstCenterY);
				System.Drawing.Drawing2D.GraphicsState state = null;
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					center = ApplyExplosion(point, firstRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
				slicePath.AddPie(firstRect.X, firstRect.Y, firstRect.Width, firstRect.Height, (float)startAngle, (float)sweep);
				RectangleF sliceBounds = GetPieBoundsRect(firstRect, (float)startAngle, (float)sweep);
				Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds);
				context.FillPath(brush, slicePath);
				if (brush != null)
				{
					brush.Dispose();
				}
				if (point.GetCustomHeight() > 0f)
				{
					context.RestoreState(state);
				}
				point.SetBounds(new RectangleF(center.X, center.Y, firstRect.Width / 2f, firstRect.Height / 2f));
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweep));
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		// The border pass recomputes the same start so each outline matches its fill.
		startAngle = firstTotal == 0.0 ? 0.0 : (0.0 - Math.Abs((double)firstValues[0])) / firstTotal * 360.0 / 2.0;
		if (firstValues.Count == 1)
		{
			startAngle = 0.0;
		}
		labelAngle = 0.0 - startAngle;
		for (int k = 0; k < firstValues.Count; k++)
		{
			if ((double)firstValues[k] != 0.0)
			{
				ChartBuilder point = (ChartBuilder)firstPoints[k];
				LinePen pen = LineDrawer.CreatePen(point.GetLayout());
				sweep = GetSweepAngle((double)firstValues[k], firstTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				System.Drawing.Drawing2D.GraphicsState state = null;
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					ApplyExplosion(point, firstRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
				// A full-circle slice is outlined by its arc only; every other slice gets a closed
				// pie outline.
				if (sweep == 360.0)
				{
					borderPath.AddArc(firstRect, (float)startAngle, (float)sweep);
				}
				else
				{
					borderPath.AddPie(firstRect.X, firstRect.Y, firstRect.Width, firstRect.Height, (float)startAngle, (float)sweep);
				}
				context.DrawPath(pen, borderPath);
				if (point.GetCustomHeight() > 0f)
				{
					context.RestoreState(state);
				}
				if (pen != null)
				{
					pen.Dispose();
				}
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		// The secondary pie starts at plus half the other slice's sweep in GDI+ degrees; with the
		// example above it starts at 36 degrees.
		startAngle = firstTotal == 0.0 ? 0.0 : Math.Abs((double)firstValues[0]) / firstTotal * 360.0 / 2.0;
		if (firstValues.Count == 1)
		{
			startAngle = 0.0;
		}
		double secondRadius = (double)secondSize / (double)(1f + series.GetLineWidth() / 100f);
		RectangleF secondRect = new RectangleF((float)(secondCenterX - secondRadius), (float)(secondCenterY - secondRadius), (float)(2.0 * secondRadius), (float)(2.0 * secondRadius));
		labelAngle = 0.0 - startAngle;
		for (int k = 0; k < secondValues.Count; k++)
		{
			if ((double)secondValues[k] != 0.0)
			{
				ChartBuilder point = (ChartBuilder)secondPoints[k];
				sweep = GetSweepAngle((double)secondValues[k], secondTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				PointF center = new PointF((float)secondCenterX, (float)secondCenterY);
				System.Drawing.Drawing2D.GraphicsState state = null;
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					center = ApplyExplosion(point, secondRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
				slicePath.AddPie(secondRect.X, secondRect.Y, secondRect.Width, secondRect.Height, (float)startAngle, (float)sweep);
				RectangleF sliceBounds = GetPieBoundsRect(secondRect, (float)startAngle, (float)sweep);
				using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds))
				{
					context.FillPath(brush, slicePath);
				}
				if (point.GetCustomHeight() > 0f)
				{
					context.RestoreState(state);
				}
				point.SetBounds(new RectangleF(center.X, center.Y, secondRect.Width / 2f, secondRect.Height / 2f));
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweep));
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		startAngle = firstTotal == 0.0 ? 0.0 : Math.Abs((double)firstValues[0]) / firstTotal * 360.0 / 2.0;
		if (firstValues.Count == 1)
		{
			startAngle = 0.0;
		}
		labelAngle = 0.0 - startAngle;
		// GDI+ start and sweep of each secondary slice, indexed like secondPoints, for
		// FindSliceAtAngle. Entries for zero values stay 0.
		double[] sliceStarts = new double[secondValues.Count];
		double[] sliceSweeps = new double[secondValues.Count];
		for (int k = 0; k < secondValues.Count; k++)
		{
			if ((double)secondValues[k] != 0.0)
			{
				ChartBuilder point = (ChartBuilder)secondPoints[k];
				System.Drawing.Drawing2D.GraphicsState state = null;
				using (LinePen pen = LineDrawer.CreatePen(point.GetLayout()))
				{
					sweep = GetSweepAngle((double)secondValues[k], secondTotal);
					if (sweep == 0.0)
					{
						sweep = 0.001;
					}
					if (point.GetCustomHeight() > 0f)
					{
						state = context.Save();
						ApplyExplosion(point, secondRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
					}
					System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
					if (sweep == 360.0)
					{
						borderPath.AddArc(secondRect, (float)startAngle, (float)sweep);
					}
					else
					{
						borderPath.AddPie(secondRect.X, secondRect.Y, secondRect.Width, secondRect.Height, (float)startAngle, (float)sweep);
					}
					context.DrawPath(pen, borderPath);
					if (point.GetCustomHeight() > 0f)
					{
						context.RestoreState(state);
					}
				}
				sliceStarts[k] = startAngle;
				sliceSweeps[k] = sweep;
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		// With nothing in the secondary pie, a dark grey disc with a 3-unit black outline is drawn
		// in its place.
		if (secondValues.Count == 0)
		{
			Brush emptyBrush = new SolidBrush(Color.FromArgb(64, 64, 64));
			context.FillEllipse(emptyBrush, secondRect.X, secondRect.Y, secondRect.Width, secondRect.Height);
			LinePen emptyPen = new LinePen(Color.FromArgb(0, 0, 0), 3f);
			context.DrawEllipse(emptyPen, secondRect.X, secondRect.Y, secondRect.Width, secondRect.Height);
			emptyBrush.Dispose();
			emptyPen.Dispose();
		}
		// Series lines are drawn only when there is a secondary pie and a nonzero main total. When
		// the other slice covers more than half the main pie, the lines follow outer tangents
		// shared by the two circles. Otherwise they run from the other slice's two edge points to
		// tangent points on the secondary pie.
		if (series.HasSeriesLines() && firstTotal != 0.0 && secondValues.Count > 0)
		{
			if (Math.Abs((double)firstValues[0]) / firstTotal * 2.0 * Math.PI > Math.PI)
			{
				// Angle from the horizontal at which both lines touch their circles, from the size
				// difference over the horizontal distance between the centers. The upper line uses
				// +angle and the lower line -angle.
				double angle = Math.Acos((firstRadius - secondSize) / (secondCenterX - firstCenterX));
				PointF upperStart = new PointF((float)(firstCenterX + firstRadius * Math.Cos(angle)), (float)(firstCenterY - firstRadius * Math.Sin(angle)));
				PointF upperEnd = new PointF((float)(secondCenterX + secondRadius * Math.Cos(angle)), (float)(secondCenterY - secondRadius * Math.Sin(angle)));
				PointF lowerStart = new PointF((float)(firstCenterX + firstRadius * Math.Cos(0.0 - angle)), (float)(firstCenterY - firstRadius * Math.Sin(0.0 - angle)));
				PointF lowerEnd = new PointF((float)(secondCenterX + secondRadius * Math.Cos(0.0 - angle)), (float)(secondCenterY - secondRadius * Math.Sin(0.0 - angle)));
				// An exploded other slice is pushed right along 0 degrees, so both start points
				// shift right by its explosion distance.
				if (otherPoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(firstRadius * otherPoint.GetCustomHeight() / 100.0);
					upperStart.X += shift;
					lowerStart.X += shift;
				}
				// FindSliceAtAngle works in GDI+ degrees, where positive angles lie below the
				// horizontal. The slice at +angle therefore carries the lower end and the slice at
				// 360 - angle the upper end. An exploded slice moves that end along its mid
				// direction, converted to math radians by 360 - start - sweep / 2.
				int slice = FindSliceAtAngle(sliceStarts, sliceSweeps, angle * 180.0 / Math.PI);
				// The second-plot slice index selects its point from secondPoints, which holds
				// the second-plot points in slice order.
				ChartBuilder slicePoint = (ChartBuilder)secondPoints[slice];
				if (slicePoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(secondRadius * slicePoint.GetCustomHeight() / 100.0);
					double midAngle = (360.0 - sliceStarts[slice] - sliceSweeps[slice] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					lowerEnd.X += (float)(shift * Math.Cos(midAngle));
					lowerEnd.Y -= (float)(shift * Math.Sin(midAngle));
				}
				slice = FindSliceAtAngle(sliceStarts, sliceSweeps, 360.0 - angle * 180.0 / Math.PI);
				slicePoint = (ChartBuilder)secondPoints[slice];
				if (slicePoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(secondRadius * slicePoint.GetCustomHeight() / 100.0);
					double midAngle = (360.0 - sliceStarts[slice] - sliceSweeps[slice] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					upperEnd.X += (float)(shift * Math.Cos(midAngle));
					upperEnd.Y -= (float)(shift * Math.Sin(midAngle));
				}
				LineDrawer.DrawLine(context, upperStart, upperEnd, series.GetSeriesLines());
				LineDrawer.DrawLine(context, lowerStart, lowerEnd, series.GetSeriesLines());
			}
			else
			{
				// Otherwise the lines start at the two edges of the other slice, half its sweep in
				// radians above and below the horizontal. Example: 20 of 100 gives 0.2π, that is
				// 36 degrees.
				startAngle = firstTotal == 0.0 ? 0.0 : Math.Abs((double)firstValues[0]) / firstTotal * Math.PI;
				if (firstValues.Count == 1)
				{
					startAngle = 0.0;
				}
				double edgeX = firstCenterX + firstRadius * Math.Cos(startAngle);
				double edgeY = firstCenterY - firstRadius * Math.Sin(startAngle);
				double distance = Math.Sqrt(Math.Pow(edgeY - secondCenterY, 2.0) + Math.Pow(edgeX - secondCenterX, 2.0));
				// Direction from the edge point to the secondary center, plus the tangent angle
				// acos(r / d). The upper end sits at π minus this angle on the secondary circle
				// and the lower end at π plus it.
				double angle = Math.Acos((secondCenterX - edgeX) / distance) + Math.Acos(secondRadius / distance);
				PointF upperStart = new PointF((float)edgeX, (float)edgeY);
				PointF upperEnd = new PointF((float)(secondCenterX + secondRadius * Math.Cos(Math.PI - angle)), (float)(secondCenterY - secondRadius * Math.Sin(Math.PI - angle)));
				PointF lowerStart = new PointF((float)(firstCenterX + firstRadius * Math.Cos(0.0 - startAngle)), (float)(firstCenterY - firstRadius * Math.Sin(0.0 - startAngle)));
				PointF lowerEnd = new PointF((float)(secondCenterX + secondRadius * Math.Cos(angle + Math.PI)), (float)(secondCenterY - secondRadius * Math.Sin(angle + Math.PI)));
				if (otherPoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(firstRadius * otherPoint.GetCustomHeight() / 100.0);
					upperStart.X += shift;
					lowerStart.X += shift;
				}
				int slice = FindSliceAtAngle(sliceStarts, sliceSweeps, angle * 180.0 / Math.PI);
				ChartBuilder slicePoint = (ChartBuilder)secondPoints[slice];
				if (slicePoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(secondRadius * slicePoint.GetCustomHeight() / 100.0);
					double midAngle = (360.0 - sliceStarts[slice] - sliceSweeps[slice] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					lowerEnd.X += (float)(shift * Math.Cos(midAngle));
					lowerEnd.Y -= (float)(shift * Math.Sin(midAngle));
				}
				slice = FindSliceAtAngle(sliceStarts, sliceSweeps, 360.0 - angle * 180.0 / Math.PI);
				slicePoint = (ChartBuilder)secondPoints[slice];
				if (slicePoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(secondRadius * slicePoint.GetCustomHeight() / 100.0);
					double midAngle = (360.0 - sliceStarts[slice] - sliceSweeps[slice] / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
					upperEnd.X += (float)(shift * Math.Cos(midAngle));
					upperEnd.Y -= (float)(shift * Math.Sin(midAngle));
				}
				LineDrawer.DrawLine(context, upperStart, upperEnd, series.GetSeriesLines());
				LineDrawer.DrawLine(context, lowerStart, lowerEnd, series.GetSeriesLines());
			}
		}
		// label starts as the series' data labels and is replaced by each point's own label set
		// once the point is known.
		ChartLabel label = (ChartLabel)(object)series.GetDataLabels();
		// Math-degree start equal to half the other slice, so the other slice's label direction is
		// 0 degrees. Example: a 72-degree other slice starts at 36 with its middle at 0.
		startAngle = firstTotal == 0.0 ? 0.0 : Math.Abs((double)firstValues[0]) / firstTotal * 180.0;
		if (firstValues.Count == 1)
		{
			startAngle = 0.0;
		}
		sweep = 0.0;
		float chartHeight = chart.Height;
		// Walks the main points, then the secondary points. Index 0 is the other point, drawn with
		// point index -1 so that MeasureLabel and DrawLabel use the chart description and the
		// other value firstValues[0].
		for (int n = 0; n < firstValues.Count + secondValues.Count; n++)
		{
			ChartBuilder point;
			if (n < firstValues.Count)
			{
				point = (ChartBuilder)firstPoints[n];
			}
			else
			{
				point = (ChartBuilder)secondPoints[n - firstValues.Count];
			}
			int pointIndex = point.GetIndex();
			if (n == 0)
			{
				pointIndex = -1;
			}
			double explosion = 0.0;
			if (point != null)
			{
				label = point.GetLabelSet();
				explosion = point.GetCustomHeight() / 100f;
			}
			float labelWidth;
			// Labels may be up to 17.5 percent of the chart width when their border is visible and
			// 20 percent otherwise; the height limit is the chart height.
			if (label.GetFrame().GetBorder().IsVisible())
			{
				labelWidth = chart.Width * 0.175f;
			}
			else
			{
				labelWidth = chart.Width * 0.2f;
			}
			double offsetX = 0.0;
			double offsetY = 0.0;
			double explosionDistance = 0.0;
			double percent;
			double radius;
			if (n < firstValues.Count)
			{
				// Percent of the grand total, so both pies share one base; the other point shows
				// secondTotal / grandTotal.
				percent = grandTotal == 0.0 ? 0.0 : (double)firstValues[n] / grandTotal;
				sweep = firstTotal == 0.0 ? 0.0 : (double)firstValues[n] / firstTotal * 360.0;
				radius = firstRadius;
				explosionDistance = firstRadius * explosion;
			}
			else
			{
				percent = grandTotal == 0.0 ? 0.0 : (double)secondValues[n - firstValues.Count] / grandTotal;
				// At the first secondary point the angle restarts at minus half the other slice.
				// That is the math mirror of the GDI+ start used when the secondary pie was drawn.
				if (n == firstValues.Count)
				{
					startAngle = firstTotal == 0.0 ? 0.0 : (0.0 - Math.Abs((double)firstValues[0])) / firstTotal * 180.0;
					if (firstValues.Count == 1)
					{
						startAngle = 0.0;
					}
				}
				sweep = secondTotal == 0.0 ? 0.0 : (double)secondValues[n - firstValues.Count] / secondTotal * 360.0;
				radius = secondRadius;
				explosionDistance = secondRadius * explosion;
			}
			SizeF labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, pointIndex, percent, labelWidth, chartHeight, (double)firstValues[0]);
			// Zero-sweep points get no label, except the other point at index 0.
			if (sweep != 0.0 || n == 0)
			{
				double midDegrees = (startAngle - sweep / 2.0) % 360.0;
				double midAngle = midDegrees * Math.PI / 180.0;
				double distance;
				switch (label.GetPosition())
				{
				// Center: half the radius out, plus the explosion distance. Subtracting half the
				// width and adding half the height (y is subtracted from the center later) centers
				// the box on that spot.
				case LabelPosition2.Center:
					distance = explosionDistance + radius * 0.5;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					offsetX -= labelSize.Width / 2f;
					offsetY += labelSize.Height / 2f;
					break;
				// InsideEnd: 97 percent of the radius out, with AdjustInsideLabel pulling the box
				// back inside the rim.
				case LabelPosition2.InsideEnd:
					distance = explosionDistance + radius * 0.97;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					AdjustInsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					break;
				// Any other position: 103 percent of the radius, with AdjustOutsideLabel pushing
				// the box outside. For BestFit, a manual frame X rotates the direction clockwise
				// by that many degrees, and a manual Y adds radius * Y / 500 to the distance; a Y
				// of 100 adds a fifth of the radius.
				default:
					distance = explosionDistance + radius * 1.03;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					if (label.GetPosition() == LabelPosition2.BestFit)
					{
						if (!label.GetFrame().IsDefaultX())
						{
							midAngle -= label.GetFrame().GetX() * Math.PI / 180.0;
							midAngle %= 2.0 * Math.PI;
						}
						if (!label.GetFrame().IsDefaultY())
						{
							distance += radius * label.GetFrame().GetY() / 500.0;
						}
						offsetX = distance * Math.Cos(midAngle);
						offsetY = distance * Math.Sin(midAngle);
						AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					}
					break;
				}
				// Converts the offsets to screen coordinates around the pie the point belongs to,
				// subtracting y because screen y grows downward.
				if (n < firstValues.Count)
				{
					offsetX = firstCenterX + offsetX;
					offsetY = firstCenterY - offsetY;
				}
				else
				{
					offsetX = secondCenterX + offsetX;
					offsetY = secondCenterY - offsetY;
				}
				RectangleF labelBounds = new RectangleF((float)offsetX, (float)offsetY, labelSize.Width, labelSize.Height);
				DrawLabel(context, chart, seriesIndex, pointIndex, percent, labelBounds, (double)firstValues[0]);
				startAngle -= sweep;
			}
		}
	}

	/// <summary>
	/// Returns the index of the slice whose range contains angle: greater than the start reduced
	/// modulo 360 and at most the start plus the sweep (the sweep reduced modulo 360). When no
	/// slice matches, the result is 0, which callers use directly as an index into secondPoints.
	/// </summary>
	private static int FindSliceAtAngle(double[] starts, double[] sweeps, double angle)
	{
		for (int i = 0; i < starts.Length; i++)
		{
			if (angle > starts[i] % 360.0 && angle <= starts[i] + sweeps[i] % 360.0)
			{
				return i;
			}
		}
		// A second pass retries at angle + 360 for ranges that run past 360. Example: a slice
		// starting at 300 with a sweep of 100 catches an angle of 20 as 380.
		angle += 360.0;
		for (int j = 0; j < starts.Length; j++)
		{
			if (angle > starts[j] % 360.0 && angle <= starts[j] + sweeps[j] % 360.0)
			{
				return j;
			}
		}
		return 0;
	}

	/// <summary>
	/// Uses the same split rules as pie-of-pie, but the secondary plot is a stacked bar, barSize
	/// wide and 2 * barSize tall. The bar's left edge lies barSize in from the right of bounds, and
	/// the bar is vertically centered. Segments stack from the top with heights proportional to
	/// value. The main pie, the other slice, the series lines to the bar's top-left and bottom-left
	/// corners, and the labels follow the DrawPieOfPie pattern.
	/// </summary>
	private static void DrawBarOfPie(RenderContext context, ChartContext2 chart, Rectangle bounds, ChartSeries series)
	{
		int pieSize = chart.GetLeft();
		int barSize = chart.GetTop();
		ChartBuilder otherPoint = series.GetOtherPoint();
		int pieCenterX = bounds.X + pieSize;
		int pieCenterY = bounds.Y + bounds.Height / 2;
		int barX = bounds.X + bounds.Width - barSize;
		int barCenterY = bounds.Y + bounds.Height / 2;
		int seriesIndex = series.GetIndex();
		EntryCollection9 points = series.GetPoints();
		int count = points.Count;
		ArrayList pieValues = new ArrayList();
		ArrayList barValues = new ArrayList();
		ArrayList piePoints = new ArrayList();
		ArrayList barPoints = new ArrayList();
		double pieTotal = 0.0;
		double barTotal = 0.0;
		double grandTotal = 0.0;
		for (int j = 0; j < count; j++)
		{
			grandTotal += Math.Abs(points[j].GetMargin());
		}
		if (series.GetSplitType() == LabelMode.Custom)
		{
			for (int j = 0; j < count; j++)
			{
				int k = 0;
				for (; series.GetSecondPlotPoints() != null && k < series.GetSecondPlotPoints().Length; k++)
				{
					if (j == series.GetSecondPlotPoints()[k])
					{
						points.ItemAt(j).AutoSize = true;
						barPoints.Add(points[j]);
						barValues.Add(Math.Abs(points[j].GetMargin()));
						barTotal += Math.Abs(points[j].GetMargin());
						break;
					}
				}
				if (series.GetSecondPlotPoints() == null || series.GetSecondPlotPoints().Length == 0 || k == series.GetSecondPlotPoints().Length)
				{
					piePoints.Add(points[j]);
					pieValues.Add(Math.Abs(points[j].GetMargin()));
					pieTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.PercentValue)
		{
			for (int j = 0; j < count; j++)
			{
				if (points[j].GetMargin() / grandTotal * 100.0 >= series.GetSplitValue())
				{
					piePoints.Add(points[j]);
					pieValues.Add(Math.Abs(points[j].GetMargin()));
					pieTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					barPoints.Add(points[j]);
					barValues.Add(Math.Abs(points[j].GetMargin()));
					barTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else if (series.GetSplitType() == LabelMode.Value)
		{
			for (int j = 0; j < count; j++)
			{
				if (points[j].GetMargin() >= series.GetSplitValue())
				{
					piePoints.Add(points[j]);
					pieValues.Add(Math.Abs(points[j].GetMargin()));
					pieTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					barPoints.Add(points[j]);
					barValues.Add(Math.Abs(points[j].GetMargin()));
					barTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		else
		{
			int barCount;
			if (series.GetSplitType() == LabelMode.Position)
			{
				barCount = (int)series.GetSplitValue();
				if (barCount > count)
				{
					barCount = count;
				}
			}
			else
			{
				barCount = DrawingUtils.CeilingToInt((double)(count / 3f));
			}
			for (int j = 0; j < count; j++)
			{
				if (j < count - barCount)
				{
					piePoints.Add(points[j]);
					pieValues.Add(Math.Abs(points[j].GetMargin()));
					pieTotal += Math.Abs(points[j].GetMargin());
				}
				else
				{
					points.ItemAt(j).AutoSize = true;
					barPoints.Add(points[j]);
					barValues.Add(Math.Abs(points[j].GetMargin()));
					barTotal += Math.Abs(points[j].GetMargin());
				}
			}
		}
		if (barValues.Count == 0)
		{
			pieValues.Insert(0, 0.0);
			piePoints.Insert(0, otherPoint);
		}
		else
		{
			pieValues.Insert(0, barTotal);
			pieTotal += barTotal;
			piePoints.Insert(0, otherPoint);
		}
		double startAngle = pieTotal == 0.0 ? 0.0 : (0.0 - Math.Abs((double)pieValues[0])) / pieTotal * 360.0 / 2.0;
		if (pieValues.Count == 1)
		{
			startAngle = 0.0;
		}
		double sweep = 0.0;
		double radius = (double)pieSize / (double)(1f + series.GetLineWidth() / 100f);
		RectangleF pieRect = new RectangleF((float)(pieCenterX - radius), (float)(pieCenterY - radius), (float)(2.0 * radius), (float)(2.0 * radius));
		double labelAngle = 0.0 - startAngle;
		for (int k = 0; k < pieValues.Count; k++)
		{
			if ((double)pieValues[k] != 0.0)
			{
				if (k == 0)
				{
					Color otherColor = chart.GetPalette(series.GetStyle()).GetColor(count);
					if (otherPoint != null)
					{
						otherPoint.GetFormat().SetForegroundColor(otherColor);
					}
				}
				ChartBuilder point = (ChartBuilder)piePoints[k];
				sweep = GetSweepAngle((double)pieValues[k], pieTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				PointF center = new PointF((float)pieCenterX, (float)pieCenterY);
				System.Drawing.Drawing2D.GraphicsState state = null;
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					center = ApplyExplosion(point, pieRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
				slicePath.AddPie(pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, (float)startAngle, (float)sweep);
				// The brush here is fitted to the plain path bounds instead of the widened bounds
				// from GetPieBoundsRect.
				Brush brush = BrushFactory.CreateBrush(point.GetFormat(), RectangleHelper.GetBounds(slicePath));
				context.FillPath(brush, slicePath);
				if (brush != null)
				{
					brush.Dispose();
				}
				if (point.GetCustomHeight() > 0f)
				{
					context.RestoreState(state);
				}
				point.SetBounds(new RectangleF(center.X, center.Y, pieRect.Width / 2f, pieRect.Height / 2f));
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweep));
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		startAngle = pieTotal == 0.0 ? 0.0 : (0.0 - Math.Abs((double)pieValues[0])) / pieTotal * 360.0 / 2.0;
		if (pieValues.Count == 1)
		{
			startAngle = 0.0;
		}
		labelAngle = 0.0 - startAngle;
		for (int k = 0; k < pieValues.Count; k++)
		{
			if ((double)pieValues[k] != 0.0)
			{
				// Before stroking, the other point's border colour is set to black on the point
				// itself, so the setting stays on the point after drawing.
				if (k == 0)
				{
					Color borderColor = Color.Black;
					if (otherPoint != null)
					{
						otherPoint.GetLayout().SetColor(borderColor);
					}
				}
				ChartBuilder point = (ChartBuilder)piePoints[k];
				sweep = GetSweepAngle((double)pieValues[k], pieTotal);
				if (sweep == 0.0)
				{
					sweep = 0.001;
				}
				System.Drawing.Drawing2D.GraphicsState state = null;
				if (point.GetCustomHeight() > 0f)
				{
					state = context.Save();
					ApplyExplosion(point, pieRect, startAngle, (float)(sweep == 0.0 ? 0.01 : sweep), labelAngle);
				}
				System.Drawing.Drawing2D.GraphicsPath borderPath = new System.Drawing.Drawing2D.GraphicsPath();
				if (sweep == 360.0)
				{
					borderPath.AddArc(pieRect, (float)startAngle, (float)sweep);
				}
				else
				{
					borderPath.AddPie(pieRect.X, pieRect.Y, pieRect.Width, pieRect.Height, (float)startAngle, (float)sweep);
				}
				LinePen pen = LineDrawer.CreatePen(point.GetLayout());
				context.DrawPath(pen, borderPath);
				if (pen != null)
				{
					pen.Dispose();
				}
				if (point.GetCustomHeight() > 0f)
				{
					context.RestoreState(state);
				}
				startAngle += sweep;
				labelAngle -= sweep;
			}
		}
		// barY starts at the bar's top edge and moves down by each segment's height.
		double barY = barCenterY - barSize;
		for (int k = 0; k < barValues.Count; k++)
		{
			if ((double)barValues[k] != 0.0)
			{
				ChartBuilder point = (ChartBuilder)barPoints[k];
				// Example: a barSize of 50 and values 10 and 30 give segments 25 and 75 tall,
				// filling the 100-unit bar.
				double segmentHeight = Math.Abs((double)barValues[k]) / barTotal * 2.0 * barSize;
				RectangleF segment = new RectangleF((float)barX, (float)barY, (float)barSize, (float)segmentHeight);
				using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), segment))
				{
					context.FillRectangle(brush, segment);
				}
				using (LinePen pen = LineDrawer.CreatePen(point.GetLayout()))
				{
					context.DrawRectangle(pen, (float)barX, (float)barY, (float)barSize, (float)segmentHeight);
				}
				// Bar points store their full segment rectangle, unlike pie slices, which store
				// center and radius.
				point.SetBounds(new RectangleF(segment.X, segment.Y, segment.Width, segment.Height));
				barY += segmentHeight;
			}
		}
		// With no bar points, a dark grey rectangle with a 3-unit black outline fills the bar
		// area.
		if (barValues.Count == 0)
		{
			RectangleF emptyBar = new RectangleF((float)barX, (float)barY, (float)barSize, 2f * barSize);
			Brush emptyBrush = new SolidBrush(Color.FromArgb(64, 64, 64));
			context.FillRectangle(emptyBrush, emptyBar.X, emptyBar.Y, emptyBar.Width, emptyBar.Height);
			LinePen emptyPen = new LinePen(Color.FromArgb(0, 0, 0), 3f);
			context.DrawRectangle(emptyPen, emptyBar.X, emptyBar.Y, emptyBar.Width, emptyBar.Height);
			emptyBrush.Dispose();
			emptyPen.Dispose();
		}
		if (series.HasSeriesLines() && pieTotal != 0.0 && barValues.Count > 0)
		{
			PointF barTop = new PointF((float)barX, (float)(barCenterY - barSize));
			PointF barBottom = new PointF((float)barX, (float)(barCenterY + barSize));
			// With the other slice over half the pie, the start angle combines acos(radius / d)
			// and asin(barSize / d). d is the distance from the pie center to the bar's left edge
			// at mid-height, which is straight across because both share the same center y.
			if (Math.Abs((double)pieValues[0]) / pieTotal * 2.0 * Math.PI > Math.PI)
			{
				double distance = Math.Sqrt(Math.Pow((double)(barCenterY - pieCenterY), 2.0) + Math.Pow((double)(barX - pieCenterX), 2.0));
				double angle = Math.Acos(radius / distance) + Math.Asin(barSize / distance);
				PointF upperStart = new PointF((float)(pieCenterX + radius * Math.Cos(angle)), (float)(pieCenterY - radius * Math.Sin(angle)));
				PointF lowerStart = new PointF((float)(pieCenterX + radius * Math.Cos(0.0 - angle)), (float)(pieCenterY - radius * Math.Sin(0.0 - angle)));
				if (otherPoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(radius * otherPoint.GetCustomHeight() / 100.0);
					upperStart.X += shift;
					lowerStart.X += shift;
				}
				LineDrawer.DrawLine(context, upperStart, barTop, series.GetSeriesLines());
				LineDrawer.DrawLine(context, lowerStart, barBottom, series.GetSeriesLines());
			}
			else
			{
				// Otherwise the lines start at the other slice's edges, half its sweep above and
				// below the horizontal.
				double angle = Math.Abs((double)pieValues[0]) / pieTotal * Math.PI;
				PointF upperStart = new PointF((float)(pieCenterX + radius * Math.Cos(angle)), (float)(pieCenterY - radius * Math.Sin(angle)));
				PointF lowerStart = new PointF((float)(pieCenterX + radius * Math.Cos(0.0 - angle)), (float)(pieCenterY - radius * Math.Sin(0.0 - angle)));
				if (otherPoint.GetCustomHeight() > 0f)
				{
					float shift = (float)(radius * otherPoint.GetCustomHeight() / 100.0);
					upperStart.X += shift;
					lowerStart.X += shift;
				}
				LineDrawer.DrawLine(context, upperStart, barTop, series.GetSeriesLines());
				LineDrawer.DrawLine(context, lowerStart, barBottom, series.GetSeriesLines());
			}
		}
		ChartLabel label = (ChartLabel)(object)series.GetDataLabels();
		SizeF labelSize;
		double offsetX;
		double offsetY;
		double percent;
		float labelWidth;
		startAngle = pieTotal == 0.0 ? 0.0 : Math.Abs((double)pieValues[0]) / pieTotal * 180.0;
		if (pieValues.Count == 1)
		{
			startAngle = 0.0;
		}
		sweep = 0.0;
		float chartHeight = chart.Height;
		// Pie labels: zero values are skipped except the other point at index 0, which is drawn
		// with point index -1 like in DrawPieOfPie.
		for (int n = 0; n < pieValues.Count; n++)
		{
			if ((double)pieValues[n] != 0.0 || n == 0)
			{
				ChartBuilder point = (ChartBuilder)piePoints[n];
				int pointIndex = point.GetIndex();
				if (n == 0)
				{
					pointIndex = -1;
				}
				double explosion = 0.0;
				if (point != null)
				{
					label = point.GetLabelSet();
					explosion = point.GetCustomHeight() / 100f;
				}
				if (label.GetFrame().GetBorder().IsVisible())
				{
					labelWidth = chart.Width * 0.175f;
				}
				else
				{
					labelWidth = chart.Width * 0.2f;
				}
				percent = grandTotal == 0.0 ? 0.0 : (double)pieValues[n] / grandTotal;
				labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, pointIndex, percent, labelWidth, chartHeight, (double)pieValues[0]);
				sweep = pieTotal == 0.0 ? 0.0 : (double)pieValues[n] / pieTotal * 2.0 * 180.0;
				// The explosion distance here is pieSize times the explosion fraction.
				double explosionDistance = pieSize * explosion;
				double midDegrees = (startAngle - sweep / 2.0) % 360.0;
				double midAngle = midDegrees * Math.PI / 180.0;
				offsetX = 0.0;
				offsetY = 0.0;
				double distance;
				switch (label.GetPosition())
				{
				case LabelPosition2.Center:
					distance = explosionDistance + radius * 0.5;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					offsetX -= labelSize.Width / 2f;
					offsetY += labelSize.Height / 2f;
					break;
				case LabelPosition2.InsideEnd:
					distance = explosionDistance + radius * 0.97;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					AdjustInsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					break;
				default:
					distance = explosionDistance + radius * 1.03;
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					if (label.GetPosition() == LabelPosition2.BestFit)
					{
						if (!label.GetFrame().IsDefaultX())
						{
							midAngle -= label.GetFrame().GetX() * Math.PI / 180.0;
							midAngle %= 2.0 * Math.PI;
						}
						if (!label.GetFrame().IsDefaultY())
						{
							distance += radius * label.GetFrame().GetY() / 500.0;
						}
						offsetX = distance * Math.Cos(midAngle);
						offsetY = distance * Math.Sin(midAngle);
						AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
					}
					break;
				}
				offsetX = pieCenterX + offsetX;
				offsetY = pieCenterY - offsetY;
				RectangleF labelBounds = new RectangleF((float)offsetX, (float)offsetY, labelSize.Width, labelSize.Height);
				DrawLabel(context, chart, seriesIndex, pointIndex, percent, labelBounds, (double)pieValues[0]);
				startAngle -= sweep;
			}
		}
		// Bar labels walk the segments from the bar's top again, using the same heights as the
		// drawing loop.
		barY = barCenterY - barSize;
		label = (ChartLabel)(object)series.GetDataLabels();
		for (int k = 0; k < barValues.Count; k++)
		{
			if ((double)barValues[k] != 0.0)
			{
				ChartBuilder point = (ChartBuilder)barPoints[k];
				int pointIndex = point.GetIndex();
				if (point != null)
				{
					label = point.GetLabelSet();
				}
				if (label.GetFrame().GetBorder().IsVisible())
				{
					labelWidth = chart.Width * 0.175f;
				}
				else
				{
					labelWidth = chart.Width * 0.2f;
				}
				double segmentHeight = Math.Abs((double)barValues[k]) / barTotal * 2.0 * barSize;
				offsetX = barX;
				offsetY = barY;
				barY += segmentHeight;
				percent = grandTotal == 0.0 ? 0.0 : (double)barValues[k] / grandTotal;
				labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, pointIndex, percent, labelWidth, chartHeight, (double)pieValues[0]);
				// Center centers the label in its segment. InsideEnd centers it horizontally at
				// the segment's top. Any other position puts it one unit right of the bar,
				// vertically centered on the segment.
				switch (label.GetPosition())
				{
				case LabelPosition2.Center:
					offsetX += (barSize - labelSize.Width) / 2f;
					offsetY += (segmentHeight - labelSize.Height) / 2.0;
					break;
				case LabelPosition2.InsideEnd:
					offsetX += (barSize - labelSize.Width) / 2f;
					break;
				default:
					offsetX = offsetX + barSize + 1.0;
					offsetY += (segmentHeight - labelSize.Height) / 2.0;
					break;
				}
				RectangleF labelBounds = new RectangleF((float)offsetX, (float)offsetY, labelSize.Width, labelSize.Height);
				DrawLabel(context, chart, seriesIndex, pointIndex, percent, labelBounds, (double)pieValues[0]);
			}
		}
	}

	/// <summary>
	/// Draws every series of the group as concentric rings, with the first series innermost. The
	/// rings share the hole size (GetRotation read as a percentage of the outer radius) and the
	/// first-slice angle of the first series. Each ring is (outer - inner) / series count wide.
	/// Example: width 200 and hole 50 give outer 100 and inner 50, and two series span 50-75 and
	/// 75-100. Only slices of the outermost ring are exploded. A second loop places labels in the
	/// middle of each ring.
	/// </summary>
	private static void DrawDoughnut(RenderContext context, ChartContext2 chart, Rectangle bounds, IList seriesList)
	{
		ChartSeries firstSeries = (ChartSeries)seriesList[0];
		int firstSliceAngle = firstSeries.GetFirstSliceAngle();
		int holeSize = firstSeries.GetRotation();
		double outerRadius = bounds.Width / 2.0;
		double innerRadius = outerRadius * holeSize / 100.0;
		double ringWidth = (outerRadius - innerRadius) / seriesList.Count;
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		// ringRect starts as the hole's square: the bounds shrunk by outer - inner on each side.
		// In the example, 200 - 2 * 50 = 100, the hole's diameter.
		RectangleF ringRect = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
		ringRect.X += (float)(outerRadius - innerRadius);
		ringRect.Y += (float)(outerRadius - innerRadius);
		ringRect.Width -= 2f * (float)(outerRadius - innerRadius);
		ringRect.Height -= 2f * (float)(outerRadius - innerRadius);
		double radius = innerRadius;
		for (int s = 0; s < seriesList.Count; s++)
		{
			ChartSeries ringSeries = (ChartSeries)seriesList[s];
			double total = 0.0;
			EntryCollection9 points = ringSeries.GetPoints();
			for (int j = 0; j < points.Count; j++)
			{
				total += Math.Abs(points[j].GetMargin());
			}
			double startAngle = firstSliceAngle - 90f;
			double sweep = 0.0;
			for (int p = 0; p < points.Count; p++)
			{
				ChartBuilder point = points.ItemAt(p);
				// Zero-value points are skipped when drawing and do not advance the angle.
				if (points[p].GetMargin() != 0.0)
				{
					sweep = GetSweepAngle(points[p].GetMargin(), total);
					if (sweep == 0.0)
					{
						sweep = 0.001;
					}
					// Outermost ring only: the ring center moves by outer radius times the
					// explosion percentage along the slice's mid direction, and ringRect is
					// rebuilt around it. Each slice recomputes this, so an unexploded slice gets
					// the plain center back.
					if (s == seriesList.Count - 1)
					{
						double midAngle = (360.0 - startAngle - sweep / 2.0) * Math.PI / 180.0;
						double explosion = outerRadius * point.GetCustomHeight() / 100.0;
						double dx = explosion * Math.Cos(midAngle);
						double dy = explosion * Math.Sin(midAngle);
						centerX = bounds.X + bounds.Width / 2.0 + dx;
						centerY = bounds.Y + bounds.Height / 2.0 - dy;
						ringRect.X = (float)(centerX - radius);
						ringRect.Y = (float)(centerY - radius);
						ringRect.Width = (float)(2.0 * radius);
						ringRect.Height = (float)(2.0 * radius);
					}
					// The ring slice is one closed figure: the inner arc clockwise from the start,
					// a radial line out at the end angle, the outer arc back with a negative
					// sweep, and a radial line in at the start angle. Edge points use 360 - angle
					// to turn GDI+ degrees into math degrees.
					System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
					RectangleF innerRect = DrawingUtils.CloneRectangleF(ringRect);
					slicePath.AddArc(innerRect, (float)startAngle, (float)sweep);
					double edgeAngle = (360.0 - startAngle - sweep) * Math.PI / 180.0;
					PointF innerEnd = new PointF((float)(centerX + radius * Math.Cos(edgeAngle)), (float)(centerY - radius * Math.Sin(edgeAngle)));
					PointF outerEnd = new PointF((float)(centerX + (radius + ringWidth) * Math.Cos(edgeAngle)), (float)(centerY - (radius + ringWidth) * Math.Sin(edgeAngle)));
					slicePath.AddLine(innerEnd, outerEnd);
					RectangleF outerRect = DrawingUtils.CloneRectangleF(ringRect);
					outerRect.X -= (float)ringWidth;
					outerRect.Y -= (float)ringWidth;
					outerRect.Width += 2f * (float)ringWidth;
					outerRect.Height += 2f * (float)ringWidth;
					slicePath.AddArc(outerRect, (float)(startAngle + sweep), 0f - (float)sweep);
					edgeAngle = (360.0 - startAngle) * Math.PI / 180.0;
					PointF innerStart = new PointF((float)(centerX + radius * Math.Cos(edgeAngle)), (float)(centerY - radius * Math.Sin(edgeAngle)));
					PointF outerStart = new PointF((float)(centerX + (radius + ringWidth) * Math.Cos(edgeAngle)), (float)(centerY - (radius + ringWidth) * Math.Sin(edgeAngle)));
					slicePath.AddLine(outerStart, innerStart);
					slicePath.CloseFigure();
					RectangleF sliceBounds = RectangleHelper.GetBounds(slicePath);
					using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds))
					{
						context.FillPath(brush, slicePath);
					}
					using (LinePen pen = LineDrawer.CreatePen(point.GetLayout()))
					{
						context.DrawPath(pen, slicePath);
					}
					// Bounds store the ring center and outer radius, OffsetZ the inner radius, and
					// OffsetX/OffsetY the GDI+ start and end angles.
					point.SetBounds(new RectangleF(outerRect.X + outerRect.Width / 2f, outerRect.Y + outerRect.Height / 2f, outerRect.Width / 2f, outerRect.Height / 2f));
					point.SetOffsetZ(innerRect.Width / 2f);
					point.SetOffsetX((float)startAngle);
					point.SetOffsetY((float)(startAngle + sweep));
					startAngle += sweep;
				}
			}
			// The ring rectangle grows by one ring width per side for the next series.
			radius += ringWidth;
			ringRect.X -= (float)ringWidth;
			ringRect.Y -= (float)ringWidth;
			ringRect.Width += 2f * (float)ringWidth;
			ringRect.Height += 2f * (float)ringWidth;
		}
		centerX = bounds.X + bounds.Width / 2.0;
		centerY = bounds.Y + bounds.Height / 2.0;
		float labelWidth;
		// Labels may be as wide as the whole doughnut when the plot area reports IsDefaultX;
		// otherwise the limit is 20 percent of the chart width.
		if (chart.GetPlotArea().IsDefaultX())
		{
			labelWidth = (float)(2.0 * outerRadius);
		}
		else
		{
			labelWidth = chart.Width * 0.2f;
		}
		float labelHeight = chart.Height;
		for (int s = 0; s < seriesList.Count; s++)
		{
			ChartSeries ringSeries = (ChartSeries)seriesList[s];
			int seriesIndex = ringSeries.GetIndex();
			EntryCollection9 points = ringSeries.GetPoints();
			double angle = firstSliceAngle - 90f;
			double sweep = 0.0;
			double total = 0.0;
			for (int j = 0; j < points.Count; j++)
			{
				total += Math.Abs(points[j].GetMargin());
			}
			for (int p = 0; p < points.Count; p++)
			{
				ChartBuilder point = points.ItemAt(p);
				ChartLabel label = point.GetLabelSet();
				double percent = total == 0.0 ? 0.0 : Math.Abs(point.GetMargin()) / total;
				// Unlike the drawing loop, zero-value points are measured and labelled here; their
				// sweep is 0, so the angle does not move.
				SizeF labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, p, percent, labelWidth, labelHeight, 0.0);
				sweep = GetSweepAngle(points[p].GetMargin(), total);
				if (s == seriesList.Count - 1)
				{
					double explodeAngle = (360.0 - angle - sweep / 2.0) * Math.PI / 180.0;
					double explosion = outerRadius * points[p].GetCustomHeight() / 100.0;
					double dx = explosion * Math.Cos(explodeAngle);
					double dy = explosion * Math.Sin(explodeAngle);
					centerX = bounds.X + bounds.Width / 2.0 + dx;
					centerY = bounds.Y + bounds.Height / 2.0 - dy;
				}
				double midAngle = (360.0 - angle - sweep / 2.0) * Math.PI / 180.0;
				// Labels sit in the middle of their series' ring. Example: inner 50 and ring width
				// 25 place the second series' labels 50 + 25 + 12.5 = 87.5 from the center.
				double distance = innerRadius + s * ringWidth + ringWidth / 2.0;
				double x = distance * Math.Cos(midAngle);
				double y = distance * Math.Sin(midAngle);
				if (label.GetPosition() == LabelPosition2.BestFit)
				{
					if (!label.GetFrame().IsDefaultX())
					{
						midAngle -= label.GetFrame().GetX() * Math.PI / 180.0;
						midAngle %= 2.0 * Math.PI;
					}
					if (!label.GetFrame().IsDefaultY())
					{
						// A manual BestFit Y here scales the ring distance itself rather than the
						// radius.
						distance += distance * label.GetFrame().GetY() / 500.0;
					}
					x = distance * Math.Cos(midAngle);
					y = distance * Math.Sin(midAngle);
				}
				x = centerX + x;
				y = centerY - y;
				// The label box is centered on the computed point.
				x -= labelSize.Width / 2f;
				y -= labelSize.Height / 2f;
				RectangleF labelBounds = new RectangleF((float)x, (float)y, labelSize.Width, labelSize.Height);
				DrawLabel(context, chart, seriesIndex, p, percent, labelBounds, 0.0);
				angle += sweep;
			}
		}
	}

	/// <summary>
	/// Uses the same ring layout and label placement as DrawDoughnut, with two differences. The
	/// outer radius is reduced by the first series' line-width percentage, and ringRect is built
	/// directly from the center and the inner radius. Example: width 200 and a value of 25 give an
	/// outer radius of 80.
	/// </summary>
	private static void DrawExplodedDoughnut(RenderContext context, ChartContext2 chart, Rectangle bounds, IList seriesList)
	{
		ChartSeries firstSeries = (ChartSeries)seriesList[0];
		int firstSliceAngle = firstSeries.GetFirstSliceAngle();
		int holeSize = firstSeries.GetRotation();
		double outerRadius = bounds.Width / 2.0 / (1f + firstSeries.GetLineWidth() / 100f);
		double innerRadius = outerRadius * holeSize / 100.0;
		double ringWidth = (outerRadius - innerRadius) / seriesList.Count;
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		double radius = innerRadius;
		RectangleF ringRect = RectangleF.Empty;
		ringRect.X = (float)(centerX - radius);
		ringRect.Y = (float)(centerY - radius);
		ringRect.Width = (float)(2.0 * radius);
		ringRect.Height = (float)(2.0 * radius);
		for (int s = 0; s < seriesList.Count; s++)
		{
			ChartSeries ringSeries = (ChartSeries)seriesList[s];
			double total = 0.0;
			EntryCollection9 points = ringSeries.GetPoints();
			for (int j = 0; j < points.Count; j++)
			{
				total += Math.Abs(points[j].GetMargin());
			}
			double startAngle = firstSliceAngle - 90f;
			double sweep = 0.0;
			for (int p = 0; p < points.Count; p++)
			{
				ChartBuilder point = points.ItemAt(p);
				if (points[p].GetMargin() != 0.0)
				{
					sweep = GetSweepAngle(points[p].GetMargin(), total);
					if (sweep == 0.0)
					{
						sweep = 0.001;
					}
					if (s == seriesList.Count - 1)
					{
						double midAngle = (360.0 - startAngle - sweep / 2.0) * Math.PI / 180.0;
						double explosion = outerRadius * point.GetCustomHeight() / 100.0;
						double dx = explosion * Math.Cos(midAngle);
						double dy = explosion * Math.Sin(midAngle);
						centerX = bounds.X + bounds.Width / 2.0 + dx;
						centerY = bounds.Y + bounds.Height / 2.0 - dy;
						ringRect.X = (float)(centerX - radius);
						ringRect.Y = (float)(centerY - radius);
						ringRect.Width = (float)(2.0 * radius);
						ringRect.Height = (float)(2.0 * radius);
					}
					System.Drawing.Drawing2D.GraphicsPath slicePath = new System.Drawing.Drawing2D.GraphicsPath();
					RectangleF innerRect = DrawingUtils.CloneRectangleF(ringRect);
					slicePath.AddArc(innerRect, (float)startAngle, (float)sweep);
					double edgeAngle = (360.0 - startAngle - sweep) * Math.PI / 180.0;
					PointF innerEnd = new PointF((float)(centerX + radius * Math.Cos(edgeAngle)), (float)(centerY - radius * Math.Sin(edgeAngle)));
					PointF outerEnd = new PointF((float)(centerX + (radius + ringWidth) * Math.Cos(edgeAngle)), (float)(centerY - (radius + ringWidth) * Math.Sin(edgeAngle)));
					slicePath.AddLine(innerEnd, outerEnd);
					RectangleF outerRect = DrawingUtils.CloneRectangleF(ringRect);
					outerRect.X -= (float)ringWidth;
					outerRect.Y -= (float)ringWidth;
					outerRect.Width += 2f * (float)ringWidth;
					outerRect.Height += 2f * (float)ringWidth;
					slicePath.AddArc(outerRect, (float)(startAngle + sweep), 0f - (float)sweep);
					edgeAngle = (360.0 - startAngle) * Math.PI / 180.0;
					PointF innerStart = new PointF((float)(centerX + radius * Math.Cos(edgeAngle)), (float)(centerY - radius * Math.Sin(edgeAngle)));
					PointF outerStart = new PointF((float)(centerX + (radius + ringWidth) * Math.Cos(edgeAngle)), (float)(centerY - (radius + ringWidth) * Math.Sin(edgeAngle)));
					slicePath.AddLine(outerStart, innerStart);
					slicePath.CloseFigure();
					RectangleF sliceBounds = RectangleHelper.GetBounds(slicePath);
					using (Brush brush = BrushFactory.CreateBrush(point.GetFormat(), sliceBounds))
					{
						context.FillPath(brush, slicePath);
					}
					using (LinePen pen = LineDrawer.CreatePen(point.GetLayout()))
					{
						context.DrawPath(pen, slicePath);
					}
					point.SetBounds(new RectangleF(outerRect.X + outerRect.Width / 2f, outerRect.Y + outerRect.Height / 2f, outerRect.Width / 2f, outerRect.Height / 2f));
					point.SetOffsetZ(innerRect.Width / 2f);
					point.SetOffsetX((float)startAngle);
					point.SetOffsetY((float)(startAngle + sweep));
					startAngle += sweep;
				}
			}
			radius += ringWidth;
			ringRect.X -= (float)ringWidth;
			ringRect.Y -= (float)ringWidth;
			ringRect.Width += 2f * (float)ringWidth;
			ringRect.Height += 2f * (float)ringWidth;
		}
		centerX = bounds.X + bounds.Width / 2.0;
		centerY = bounds.Y + bounds.Height / 2.0;
		float labelWidth;
		if (chart.GetPlotArea().IsDefaultX())
		{
			// After the ring loop, radius equals inner + count * ring width, which is the outer
			// radius.
			labelWidth = (float)(2.0 * radius);
		}
		else
		{
			labelWidth = chart.Width * 0.2f;
		}
		float labelHeight = chart.Height;
		for (int s = 0; s < seriesList.Count; s++)
		{
			ChartSeries ringSeries = (ChartSeries)seriesList[s];
			int seriesIndex = ringSeries.GetIndex();
			EntryCollection9 points = ringSeries.GetPoints();
			double angle = firstSliceAngle - 90f;
			double sweep = 0.0;
			double total = 0.0;
			for (int j = 0; j < points.Count; j++)
			{
				total += Math.Abs(points[j].GetMargin());
			}
			for (int p = 0; p < points.Count; p++)
			{
				ChartBuilder point = points.ItemAt(p);
				ChartLabel label = point.GetLabelSet();
				double percent = total == 0.0 ? 0.0 : Math.Abs(point.GetMargin()) / total;
				SizeF labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, p, percent, labelWidth, labelHeight, 0.0);
				sweep = GetSweepAngle(points[p].GetMargin(), total);
				if (s == seriesList.Count - 1)
				{
					double explodeAngle = (360.0 - angle - sweep / 2.0) * Math.PI / 180.0;
					double explosion = outerRadius * points[p].GetCustomHeight() / 100.0;
					double dx = explosion * Math.Cos(explodeAngle);
					double dy = explosion * Math.Sin(explodeAngle);
					centerX = bounds.X + bounds.Width / 2.0 + dx;
					centerY = bounds.Y + bounds.Height / 2.0 - dy;
				}
				double distance = innerRadius + s * ringWidth + ringWidth / 2.0;
				double midAngle = (360.0 - angle - sweep / 2.0) * Math.PI / 180.0;
				double x = distance * Math.Cos(midAngle);
				double y = distance * Math.Sin(midAngle);
				if (label.GetPosition() == LabelPosition2.BestFit)
				{
					if (!label.GetFrame().IsDefaultX())
					{
						midAngle -= label.GetFrame().GetX() * Math.PI / 180.0;
						midAngle %= 2.0 * Math.PI;
					}
					if (!label.GetFrame().IsDefaultY())
					{
						distance += distance * label.GetFrame().GetY() / 500.0;
					}
					x = distance * Math.Cos(midAngle);
					y = distance * Math.Sin(midAngle);
				}
				x = centerX + x;
				y = centerY - y;
				x -= labelSize.Width / 2f;
				y -= labelSize.Height / 2f;
				RectangleF labelBounds = new RectangleF((float)x, (float)y, labelSize.Width, labelSize.Height);
				DrawLabel(context, chart, seriesIndex, p, percent, labelBounds, 0.0);
				angle += sweep;
			}
		}
	}

	/// <summary>
	/// Computes final label boxes for a pie series. When the plot area reports IsDefaultX, it also
	/// shrinks bounds in place so that labels outside the pie fit. Each stage calls PlaceDataLabels
	/// again for the current bounds, because overlap groups, overflow and leader points all read
	/// the boxes it writes. The last stage moves overlapping labels outward and spreads them, for
	/// up to ten rounds.
	/// </summary>
	internal static void LayoutDataLabels(RenderContext context, ChartContext2 chart, ref Rectangle bounds, ChartSeries series)
	{
		PlaceDataLabels(context, chart, bounds, series);
		ArrayList groups;
		if (series.GetChartContext().GetPlotArea().IsDefaultX())
		{
			// The first overflow estimate is capped at 30 percent of the width and shrinks a trial
			// rectangle. Example: width 300 with overflow 120 is capped at 90, leaving a trial
			// width of 120.
			float overflow = GetLabelOverflow(bounds, series);
			if (overflow > bounds.Width * 0.3f)
			{
				overflow = bounds.Width * 0.3f;
			}
			RectangleF shrunk = default(RectangleF);
			shrunk.X = bounds.X + overflow;
			shrunk.Width = bounds.Width - 2f * overflow;
			shrunk.Y = bounds.Y + overflow;
			shrunk.Height = bounds.Height - 2f * overflow;
			// Labels are placed in the trial rectangle only to find which ones overlap there.
			// Those groups are left out of the overflow measured next, and the labels are then
			// placed again at full bounds.
			PlaceDataLabels(context, chart, shrunk, series);
			groups = GetOverlapGroups(series, bounds);
			PlaceDataLabels(context, chart, bounds, series);
			// Overflow of the ungrouped outside labels against the full bounds; it becomes the
			// inset applied below.
			float inset = 0f;
			for (int p = 0; p < series.GetPoints().Count; p++)
			{
				bool grouped = false;
				for (int g = 0; g < groups.Count; g++)
				{
					ArrayList group = (ArrayList)groups[g];
					for (int k = 0; k < group.Count; k++)
					{
						if ((int)group[k] == p)
						{
							grouped = true;
							break;
						}
					}
					if (grouped)
					{
						break;
					}
				}
				if (!grouped)
				{
					ChartLabel label = series.GetPoints().ItemAt(p).GetLabelSet();
					if (label.GetPosition() == LabelPosition2.Default || label.GetPosition() == LabelPosition2.OutsideEnd)
					{
						ExpandOverflow(bounds, label.Bounds, ref inset);
					}
					else if (label.GetPosition() == LabelPosition2.BestFit)
					{
						ExpandOverflow(bounds, label.DefaultBounds, ref inset);
					}
				}
			}
			// The inset is capped at 30 percent of the width as well, then truncated to whole
			// units when bounds are shrunk.
			if (inset > bounds.Width * 0.3f)
			{
				inset = bounds.Width * 0.3f;
			}
			bounds.X += (int)inset;
			bounds.Width -= (int)(inset * 2f);
			bounds.Y += (int)inset;
			bounds.Height -= (int)(inset * 2f);
		}
		// Final placement in the possibly shrunk bounds; half its width serves as the radius for
		// leader lengths below.
		PlaceDataLabels(context, chart, bounds, series);
		InitBestFitLeaders(series, (double)(bounds.Width / 2f));
		groups = GetOverlapGroups(series, bounds);
		for (int attempt = 0; attempt < 10 && groups.Count > 0; attempt++)
		{
			MoveLabelsOutward(series, (double)(bounds.Width / 2f), groups);
			// A copy of the groups taken before resolving is what UpdateLeaderPoints walks.
			ArrayList groupsCopy = new ArrayList();
			for (int g = 0; g < groups.Count; g++)
			{
				ArrayList group = (ArrayList)groups[g];
				ArrayList copy = new ArrayList();
				for (int k = 0; k < group.Count; k++)
				{
					copy.Add(group[k]);
				}
				groupsCopy.Add(copy);
			}
			ArrayList hidden = new ArrayList();
			ResolveOverlaps(series, groups, bounds, bounds, hidden);
			UpdateLeaderPoints(series, (double)(bounds.Width / 2f), groupsCopy, hidden);
			groups = GetOverlapGroups(series, bounds);
			int groupedCount = 0;
			foreach (ArrayList group in groups)
			{
				groupedCount += group.Count;
			}
			// Stops early when the number of hidden labels equals the number of labels still
			// grouped, which includes the case where no group remains.
			if (hidden.Count == groupedCount)
			{
				break;
			}
		}
	}

	internal static float GetLabelOverflow(Rectangle bounds, ChartSeries series)
	{
		return GetLabelOverflow(new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height), series);
	}

	/// <summary>
	/// Returns the largest distance any single label sticks out of bounds on any side. It counts
	/// only labels outside every overlap group with a Default, OutsideEnd or BestFit position;
	/// BestFit labels are measured by their DefaultBounds. Example: bounds starting at x 10 and a
	/// label starting at x 4 give 6. The result is 0 when everything fits.
	/// </summary>
	internal static float GetLabelOverflow(RectangleF bounds, ChartSeries series)
	{
		ArrayList groups = GetOverlapGroups(series, bounds);
		float overflow = 0f;
		for (int p = 0; p < series.GetPoints().Count; p++)
		{
			bool grouped = false;
			for (int g = 0; g < groups.Count; g++)
			{
				ArrayList group = (ArrayList)groups[g];
				for (int k = 0; k < group.Count; k++)
				{
					if ((int)group[k] == p)
					{
						grouped = true;
						break;
					}
				}
				if (grouped)
				{
					break;
				}
			}
			if (!grouped)
			{
				ChartLabel label = series.GetPoints().ItemAt(p).GetLabelSet();
				if (label.GetPosition() == LabelPosition2.Default || label.GetPosition() == LabelPosition2.OutsideEnd)
				{
					ExpandOverflow(bounds, label.Bounds, ref overflow);
				}
				else if (label.GetPosition() == LabelPosition2.BestFit)
				{
					ExpandOverflow(bounds, label.DefaultBounds, ref overflow);
				}
			}
		}
		return overflow;
	}

	internal static void PlaceDataLabels(RenderContext context, ChartContext2 chart, Rectangle bounds, ChartSeries series)
	{
		RectangleF rect = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
		PlaceDataLabels(context, chart, rect, series);
	}

	/// <summary>
	/// Computes each label's Bounds and OriginalBounds, its mid angle in radians and its
	/// AnchorPoint on the slice rim, without drawing anything. Outside positions also get
	/// DefaultBounds. Angles run in math degrees from 90 - firstSliceAngle downward, the same walk
	/// as DrawPie's label pass.
	/// </summary>
	internal static void PlaceDataLabels(RenderContext context, ChartContext2 chart, RectangleF bounds, ChartSeries series)
	{
		int seriesIndex = series.GetIndex();
		double total = 0.0;
		EntryCollection9 points = series.GetPoints();
		for (int j = 0; j < points.Count; j++)
		{
			total += Math.Abs(points[j].GetMargin());
		}
		double centerX = bounds.X + bounds.Width / 2.0;
		double centerY = bounds.Y + bounds.Height / 2.0;
		double angle = 90f - series.GetFirstSliceAngle();
		double sweep = 0.0;
		for (int k = 0; k < points.Count; k++)
		{
			ChartBuilder point = points.ItemAt(k);
			ChartLabel label = point.GetLabelSet();
			float labelWidth;
			if (label.GetFrame().GetBorder().IsVisible())
			{
				labelWidth = chart.Width * 0.175f;
			}
			else
			{
				labelWidth = chart.Width * 0.2f;
			}
			float labelHeight = chart.Height;
			double percent = total == 0.0 ? 0.0 : Math.Abs(points[k].GetMargin()) / total;
			SizeF labelSize = MeasureLabel(context, chart.GetSeriesCollection(), seriesIndex, k, percent, labelWidth, labelHeight, 0.0);
			sweep = GetSweepAngle(points[k].GetMargin(), total);
			double midDegrees = (angle - sweep / 2.0) % 360.0;
			double midAngle = midDegrees * Math.PI / 180.0;
			label.Angle = midAngle;
			double explosion = point.GetCustomHeight() / 100f;
			double radius;
			// For a chart of kind Pie the radius is half the bounds width. For other kinds it is
			// divided by one plus the explosion fraction, so the exploded slice fits. Example:
			// width 200 and explosion 25 give radius 80, with the anchor 100 from the center.
			if (chart.GetChartKind() == ChartType2.Pie)
			{
				radius = bounds.Width / 2.0;
			}
			else
			{
				radius = bounds.Width / 2.0 / (1.0 + explosion);
			}
			double explosionDistance = radius * explosion;
			double anchorX = (explosion + 1.0) * radius * Math.Cos(midAngle);
			double anchorY = (explosion + 1.0) * radius * Math.Sin(midAngle);
			label.AnchorPoint = new PointF((float)(centerX + anchorX), (float)(centerY - anchorY));
			double offsetX = 0.0;
			double offsetY = 0.0;
			double distance;
			switch (label.GetPosition())
			{
			case LabelPosition2.Center:
				distance = explosionDistance + radius * 0.5;
				offsetX = distance * Math.Cos(midAngle);
				offsetY = distance * Math.Sin(midAngle);
				offsetX -= labelSize.Width / 2f;
				offsetY += labelSize.Height / 2f;
				break;
			case LabelPosition2.InsideEnd:
				distance = explosionDistance + radius * 0.97;
				offsetX = distance * Math.Cos(midAngle);
				offsetY = distance * Math.Sin(midAngle);
				AdjustInsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
				break;
			default:
				distance = explosionDistance + radius * 1.03;
				offsetX = distance * Math.Cos(midAngle);
				offsetY = distance * Math.Sin(midAngle);
				AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
				// DefaultBounds is recorded before the BestFit manual offsets. It is the plain
				// outside position, which the overflow estimates use for BestFit labels.
				label.DefaultBounds = new RectangleF((float)(centerX + offsetX), (float)(centerY - offsetY), labelSize.Width, labelSize.Height);
				if (label.GetPosition() == LabelPosition2.BestFit)
				{
					if (!label.GetFrame().IsDefaultX())
					{
						midAngle -= label.GetFrame().GetX() * Math.PI / 180.0;
						midAngle %= 2.0 * Math.PI;
					}
					if (!label.GetFrame().IsDefaultY())
					{
						distance += radius * label.GetFrame().GetY() / 500.0;
					}
					offsetX = distance * Math.Cos(midAngle);
					offsetY = distance * Math.Sin(midAngle);
					AdjustOutsideLabel(ref offsetX, ref offsetY, midDegrees, labelSize);
				}
				break;
			}
			offsetX = centerX + offsetX;
			offsetY = centerY - offsetY;
			RectangleF labelBounds = new RectangleF((float)offsetX, (float)offsetY, labelSize.Width, labelSize.Height);
			angle -= sweep;
			label.Bounds = labelBounds;
			// OriginalBounds is the copy that ResolveOverlaps restores hidden labels to.
			label.OriginalBounds = labelBounds;
		}
	}

	/// <summary>
	/// Moves a label corner, given as offsets from the pie center with y up, so the box lies
	/// outside the rim on the side the angle points to. The angle is in math degrees, as the
	/// callers produce it from 90 downward. Horizontally there is no shift on the right, a full
	/// width on the left, and a linear slide across 35-degree bands at the bottom (-90) and top
	/// (-270 and 90). Example: at -90 the shift is 17.5 * w / 35 = w / 2, centering the box below
	/// the anchor.
	/// </summary>
	private static void AdjustOutsideLabel(ref double x, ref double y, double angle, SizeF size)
	{
		double band = 17.5;
		double bandWidth = 2.0 * band;
		if (angle <= -90.0 + band && angle >= -90.0 - band)
		{
			x -= (-90.0 + band - angle) * size.Width / bandWidth;
		}
		else if (angle <= -90.0 - band && angle >= -270.0 + band)
		{
			x -= size.Width;
		}
		else if (angle <= -270.0 + band && angle >= -270.0 - band)
		{
			x -= (angle - (-270.0 - band)) * size.Width / bandWidth;
		}
		else if (angle >= 90.0 - band && angle <= 90.0)
		{
			x -= (angle - (90.0 - band)) * size.Width / bandWidth;
		}
		// Callers subtract y from the center, so adding the full height puts the box above the
		// anchor and adding nothing hangs it below. Example: at 0 degrees y grows by h * 45 / 90 =
		// h / 2, centering the box beside the anchor; -180 also gives h / 2.
		if (angle <= -135.0 && angle >= -225.0)
		{
			y += (-135.0 - angle) * size.Height / 90.0;
			return;
		}
		if ((angle <= -225.0 && angle >= -315.0) || (angle <= 90.0 && angle >= 45.0))
		{
			y += size.Height;
			return;
		}
		if (angle < -315.0 && angle >= -360.0)
		{
			y += (angle - -405.0) * size.Height / 90.0;
			return;
		}
		if (angle <= 45.0 && angle >= -45.0)
		{
			y += (angle - -45.0) * size.Height / 90.0;
		}
	}

	/// <summary>
	/// Mirror of AdjustOutsideLabel for boxes just inside the rim. On the right the box extends
	/// left by its full width, on the left it is not shifted, and it slides across 45-degree bands
	/// at the bottom (-112.5 to -67.5) and top (-292.5 to -247.5, and 67.5 to 90). Example: at -90
	/// the shift is 22.5 * w / 45 = w / 2.
	/// </summary>
	private static void AdjustInsideLabel(ref double x, ref double y, double angle, SizeF size)
	{
		if (angle >= -112.5 && angle <= -67.5)
		{
			x -= (angle - -112.5) * size.Width / 45.0;
		}
		else if (angle >= -292.5 && angle <= -247.5)
		{
			x -= (-247.5 - angle) * size.Width / 45.0;
		}
		else if (angle > 67.5 && angle <= 90.0)
		{
			x -= (112.5 - angle) * size.Width / 45.0;
		}
		else if ((angle >= -67.5 && angle <= 67.5) || angle <= -292.5)
		{
			x -= size.Width;
		}
		// The lower half gets the full height, so the box sits above the point, toward the center.
		// The upper half gets none, so the box hangs below the point. There are slides near 0 and
		// -180; at 0 the shift is 22.5 * h / 45 = h / 2.
		if (angle <= 22.5 && angle >= -22.5)
		{
			y += (22.5 - angle) * size.Height / 45.0;
			return;
		}
		if (angle <= -337.5)
		{
			y += (-337.5 - angle) * size.Height / 45.0;
			return;
		}
		if (angle >= -202.5 && angle <= -157.5)
		{
			y += (angle - -202.5) * size.Height / 45.0;
			return;
		}
		if (angle >= -157.5 && angle <= -22.5)
		{
			y += size.Height;
		}
	}

	/// <summary>
	/// For a series with leader lines, marks every BestFit label as moved. If a label has no leader
	/// elbow yet, its leader start is set at the middle of the side facing the pie, and the elbow
	/// radius * leaderLengthFactor beyond it toward the pie. Example: radius 150 puts the elbow 7.5
	/// units away.
	/// </summary>
	private static void InitBestFitLeaders(ChartSeries series, double radius)
	{
		EntryCollection9 points = series.GetPoints();
		double distance = radius * leaderLengthFactor;
		if (!series.HasLeaderLines())
		{
			return;
		}
		for (int i = 0; i < points.Count; i++)
		{
			if (points.ItemAt(i).GetLabelSet().GetPosition() == LabelPosition2.BestFit)
			{
				ChartLabel label = points.ItemAt(i).GetLabelSet();
				label.IsMoved = true;
				if (label.LeaderElbow.IsEmpty)
				{
					// A label not on the left side faces the pie with its left edge; a left-side
					// label faces it with its right edge.
					if (!label.IsLeftSide())
					{
						label.LeaderStart = new PointF(label.Bounds.X, label.Bounds.Y + label.Bounds.Height / 2f);
						label.LeaderElbow = new PointF(label.Bounds.X - (float)distance, label.LeaderStart.Y);
					}
					else
					{
						label.LeaderStart = new PointF(label.Bounds.Right, label.Bounds.Top + label.Bounds.Height / 2f);
						label.LeaderElbow = new PointF(label.Bounds.Right + (float)distance, label.LeaderStart.Y);
					}
				}
			}
		}
	}

	/// <summary>
	/// For each grouped label without a leader elbow, places the box beside its anchor and sets its
	/// leader points. Both the horizontal gap and the extra offset equal radius *
	/// leaderLengthFactor. Example: radius 100 gives 5 and 5, so a right-side label at angle 0
	/// starts 10 units right of its anchor and is vertically centered on it.
	/// </summary>
	private static void MoveLabelsOutward(ChartSeries series, double radius, ArrayList groups)
	{
		double distance = radius * leaderLengthFactor;
		double offset = distance;
		for (int i = 0; i < groups.Count; i++)
		{
			ArrayList group = (ArrayList)groups[i];
			for (int j = 0; j < group.Count; j++)
			{
				ChartLabel label = series.GetPoints().ItemAt((int)group[j]).GetLabelSet();
				label.IsMoved = true;
				if (label.LeaderElbow.IsEmpty)
				{
					if (!label.IsLeftSide())
					{
						// The horizontal gap grows with |cos| of the label angle, so labels near
						// the sides move further out than labels near the top or bottom.
						label.Bounds.X = (float)(label.AnchorPoint.X + distance + offset * Math.Abs(Math.Cos(label.Angle)));
					}
					else
					{
						label.Bounds.X = (float)(label.AnchorPoint.X - label.Bounds.Width - distance - offset * Math.Abs(Math.Cos(label.Angle)));
					}
					// Labels in the lower half move down by offset * |sin|, upper ones move up;
					// both are centered on that height.
					if (label.IsLowerHalf())
					{
						label.Bounds.Y = (float)(label.AnchorPoint.Y + offset * Math.Abs(Math.Sin(label.Angle)) - label.Bounds.Height / 2f);
					}
					else
					{
						label.Bounds.Y = (float)(label.AnchorPoint.Y - offset * Math.Abs(Math.Sin(label.Angle)) - label.Bounds.Height / 2f);
					}
					if (!label.IsLeftSide())
					{
						label.LeaderStart = new PointF(label.Bounds.X, label.Bounds.Y + label.Bounds.Height / 2f);
						label.LeaderElbow = new PointF(label.Bounds.X - (float)distance, label.LeaderStart.Y);
					}
					else
					{
						label.LeaderStart = new PointF(label.Bounds.Right, label.Bounds.Top + label.Bounds.Height / 2f);
						label.LeaderElbow = new PointF(label.Bounds.Right + (float)distance, label.LeaderStart.Y);
					}
				}
			}
		}
	}

	/// <summary>
	/// Recomputes leader start and elbow from the final box of every grouped label that is not
	/// hidden. The empty inner loop only searches hidden for the index and ends at hidden.Count
	/// when the index is absent.
	/// </summary>
	private static void UpdateLeaderPoints(ChartSeries series, double radius, ArrayList groups, ArrayList hidden)
	{
		double distance = radius * leaderLengthFactor;
		for (int j = 0; j < groups.Count; j++)
		{
			ArrayList group = (ArrayList)groups[j];
			for (int k = 0; k < group.Count; k++)
			{
				int h;
				for (h = 0; h < hidden.Count && (int)group[k] != (int)hidden[h]; h++)
				{
				}
				if (h != hidden.Count)
				{
					continue;
				}
				ChartLabel label = series.GetPoints().ItemAt((int)group[k]).GetLabelSet();
				if (!label.IsLeftSide())
				{
					label.LeaderStart = new PointF(label.Bounds.X, label.Bounds.Y + label.Bounds.Height / 2f);
					label.LeaderElbow = new PointF(label.Bounds.X - (float)distance, label.LeaderStart.Y);
				}
				else
				{
					label.LeaderStart = new PointF(label.Bounds.Right, label.Bounds.Top + label.Bounds.Height / 2f);
					label.LeaderElbow = new PointF(label.Bounds.Right + (float)distance, label.LeaderStart.Y);
				}
			}
		}
	}

	/// <summary>
	/// Spreads each group, then returns every hidden label to its OriginalBounds and clears its
	/// leader points.
	/// </summary>
	private static void ResolveOverlaps(ChartSeries series, ArrayList groups, Rectangle plotBounds, Rectangle labelBounds, ArrayList hidden)
	{
		for (int j = 0; j < groups.Count; j++)
		{
			ArrayList group = (ArrayList)groups[j];
			ResolveGroup(series, group, plotBounds, labelBounds, hidden);
		}
		// With empty leader points, DrawPie's check skips the leader line for these labels.
		for (int l = 0; l < hidden.Count; l++)
		{
			ChartLabel label = series.GetPoints().ItemAt((int)hidden[l]).GetLabelSet();
			label.Bounds = label.OriginalBounds;
			label.LeaderStart = PointF.Empty;
			label.LeaderElbow = PointF.Empty;
		}
	}

	/// <summary>
	/// Spreads one sorted group of overlapping labels inside the chart's ClipBounds. Groups of one
	/// label are left as they are.
	/// </summary>
	private static void ResolveGroup(ChartSeries series, ArrayList group, Rectangle plotBounds, Rectangle labelBounds, ArrayList hidden)
	{
		Rectangle clip = series.GetChartContext().ClipBounds;
		if (group.Count <= 1)
		{
			return;
		}
		float spacing = 2f;
		// Builds the leading run of indices that follow each other around the pie; a gap counts as
		// continuous when every skipped label has zero size. If the run ends before the group
		// does, the group wraps past the last point and the remainder is put first. Example: group
		// 0, 1, 7, 8 with labels 2 to 6 sized becomes 7, 8, 0, 1.
		ArrayList run = new ArrayList();
		run.Add(group[0]);
		int j = 1;
		for (; j < group.Count; j++)
		{
			int previous = (int)run[run.Count - 1];
			int current = (int)group[j];
			if (current == previous + 1)
			{
				run.Add(group[j]);
				continue;
			}
			int between = previous + 1;
			for (; between < current; between++)
			{
				ChartLabel skipped = series.GetPoints().ItemAt(between).GetLabelSet();
				if (skipped.Bounds.Width != 0f && skipped.Bounds.Height != 0f)
				{
					break;
				}
			}
			if (between != current)
			{
				break;
			}
			run.Add(group[j]);
		}
		ArrayList ordered = new ArrayList();
		if (j == group.Count)
		{
			ordered.AddRange(group);
		}
		else
		{
			for (int k = j; k < group.Count; k++)
			{
				ordered.Add(group[k]);
			}
			ordered.AddRange(run);
		}
		// The middle label anchors the spread; for two labels the first is used. Example: five
		// labels give middle 2.
		int middle = ordered.Count / 2;
		if (ordered.Count == 2)
		{
			middle = 0;
		}
		// The middle label's GetQuadrant value selects one of eight schemes. In each, the middle
		// label is nudged, the labels before it in the order are chained one way and those after
		// it another way, each pushed clear of its neighbour plus 2 units of spacing.
		int quadrant = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet().GetQuadrant();
		ChartLabel label;
		ChartLabel next;
		float gap;
		float step;
		switch (quadrant)
		{
		// Middle label moves up by half its height and right by half its width, limited by the
		// clip edges. Earlier labels chain leftward and each rises by its height; later labels
		// chain downward and each shifts right.
		case 1:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Bounds.Y > clip.Y)
			{
				if (label.Bounds.Y - label.Bounds.Height / 2f > clip.Y)
				{
					label.Bounds.Y -= label.Bounds.Height / 2f;
				}
				else
				{
					label.Bounds.Y = clip.Y;
				}
			}
			if (label.Bounds.Right < clip.Right)
			{
				if (label.Bounds.Right + label.Bounds.Width / 2f < clip.Right)
				{
					label.Bounds.X += label.Bounds.Width / 2f;
				}
				else
				{
					label.Bounds.X = clip.Right - label.Bounds.Width;
				}
			}
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				// Example: label.X 100 and next.Right 110 give a gap of 10, so next moves 12 left
				// and its right edge ends at 98.
				gap = Math.Abs(label.Bounds.X - next.Bounds.Right);
				next.Bounds.X -= gap + spacing;
				label = next;
				if (label.Bounds.Y > clip.Y)
				{
					if (label.Bounds.Y - label.Bounds.Height > clip.Y)
					{
						label.Bounds.Y -= label.Bounds.Height;
					}
					else
					{
						label.Bounds.Y = clip.Y;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
				next.Bounds.Y += gap + spacing;
				label = next;
				if (label.Bounds.Right < clip.Right)
				{
					if (label.Bounds.Right + label.Bounds.Width / 2f < clip.Right)
					{
						label.Bounds.X += label.Bounds.Width / 2f;
					}
					else
					{
						label.Bounds.X = clip.Right - label.Bounds.Width;
					}
				}
			}
			break;
		// Every label shifts right by half its width, limited by the clip. Then earlier labels
		// chain upward and later labels chain downward from the middle.
		case 2:
			for (int k = 0; k < ordered.Count; k++)
			{
				label = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				if (label.Bounds.Right < clip.Right)
				{
					if (label.Bounds.Right + label.Bounds.Width / 2f < clip.Right)
					{
						label.Bounds.X += label.Bounds.Width / 2f;
					}
					else
					{
						label.Bounds.X = clip.Right - label.Bounds.Width;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
				next.Bounds.Y -= gap + spacing;
				label = next;
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
				next.Bounds.Y += gap + spacing;
				label = next;
			}
			break;
		// Middle label moves down by half its height and right by half its width. Earlier labels
		// chain upward and each shifts right; later labels chain downward.
		case 3:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Bounds.Bottom < clip.Bottom)
			{
				if (label.Bounds.Bottom + label.Bounds.Height / 2f < clip.Bottom)
				{
					label.Bounds.Y += label.Bounds.Height / 2f;
				}
				else
				{
					label.Bounds.Y = clip.Bottom - label.Bounds.Height;
				}
			}
			if (label.Bounds.Right < clip.Right)
			{
				if (label.Bounds.Right + label.Bounds.Width / 2f < clip.Right)
				{
					label.Bounds.X += label.Bounds.Width / 2f;
				}
				else
				{
					label.Bounds.X = clip.Right - label.Bounds.Width;
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
				next.Bounds.Y -= gap + spacing;
				label = next;
				if (label.Bounds.Right < clip.Right)
				{
					if (label.Bounds.Right + label.Bounds.Width / 2f < clip.Right)
					{
						label.Bounds.X += label.Bounds.Width / 2f;
					}
					else
					{
						label.Bounds.X = clip.Right - label.Bounds.Width;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
				next.Bounds.Y += gap + spacing;
				label = next;
			}
			break;
		// The middle label shifts left by half its width when its Angle is above -π/2 and the
		// group has more than two labels, then drops by its height within the clip. Earlier labels
		// chain rightward and later ones leftward. When two or more labels lie on one side, that
		// side is walked again and spread downward in steps toward the clip bottom.
		case 4:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Angle > -1.5707963267948966 && ordered.Count > 2)
			{
				label.Bounds.X -= label.Bounds.Width / 2f;
			}
			if (label.Bounds.Bottom < clip.Bottom)
			{
				if (label.Bounds.Bottom + label.Bounds.Height < clip.Bottom)
				{
					label.Bounds.Y += label.Bounds.Height;
				}
				else
				{
					label.Bounds.Y = clip.Bottom - label.Bounds.Height;
				}
			}
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Right - next.Bounds.X);
				next.Bounds.X += gap + spacing;
				label = next;
			}
			// Example: clip bottom 400, the bottom of the label before the middle at 300, and
			// middle 3 give a step of 50. Each of labels 1 and 2 then moves down by gap + 2 when
			// its gap is below 50, otherwise by 50.
			if (middle >= 2)
			{
				step = clip.Bottom - series.GetPoints().ItemAt((int)ordered[middle - 1]).GetLabelSet().Bounds.Bottom;
				step /= middle - 1;
				label = series.GetPoints().ItemAt((int)ordered[0]).GetLabelSet();
				for (int k = 1; k < middle; k++)
				{
					next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
					gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
					if (gap < step)
					{
						next.Bounds.Y += gap + spacing;
					}
					else if (step > 0f)
					{
						next.Bounds.Y += step;
					}
					label = next;
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.X - next.Bounds.Right);
				next.Bounds.X -= gap + spacing;
				label = next;
			}
			if (ordered.Count - (middle + 1) >= 2)
			{
				label = series.GetPoints().ItemAt((int)ordered[ordered.Count - 1]).GetLabelSet();
				step = clip.Bottom - series.GetPoints().ItemAt((int)ordered[middle + 1]).GetLabelSet().Bounds.Bottom;
				step /= middle - 1;
				for (int k = ordered.Count - 2; k > middle; k--)
				{
					next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
					gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
					if (gap < step)
					{
						next.Bounds.Y += gap + spacing;
					}
					else if (step > 0f)
					{
						next.Bounds.Y += step;
					}
					label = next;
				}
			}
			break;
		// Middle label moves down by half its height and left by half its width. Earlier labels
		// chain rightward and drop by their height; later labels chain upward and shift left by
		// their width.
		case 5:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Bounds.Bottom < clip.Bottom)
			{
				if (label.Bounds.Bottom + label.Bounds.Height / 2f < clip.Bottom)
				{
					label.Bounds.Y += label.Bounds.Height / 2f;
				}
				else
				{
					label.Bounds.Y = clip.Bottom - label.Bounds.Height;
				}
			}
			if (label.Bounds.X > clip.X)
			{
				if (label.Bounds.X + label.Bounds.Width / 2f > clip.X)
				{
					label.Bounds.X -= label.Bounds.Width / 2f;
				}
				else
				{
					label.Bounds.X = clip.X + label.Bounds.Width;
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Right - next.Bounds.X);
				next.Bounds.X += gap + spacing;
				label = next;
				if (label.Bounds.Bottom < clip.Bottom)
				{
					if (label.Bounds.Bottom + label.Bounds.Height < clip.Bottom)
					{
						label.Bounds.Y += label.Bounds.Height;
					}
					else
					{
						label.Bounds.Y = clip.Bottom - label.Bounds.Height;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
				next.Bounds.Y -= gap + spacing;
				label = next;
				if (label.Bounds.X > clip.X)
				{
					if (label.Bounds.X + label.Bounds.Width > clip.X)
					{
						label.Bounds.X -= label.Bounds.Width;
					}
					else
					{
						label.Bounds.X = clip.X + label.Bounds.Width;
					}
				}
			}
			break;
		// Every label shifts left by half its width. Then later labels chain upward and earlier
		// labels chain downward from the middle.
		case 6:
			for (int k = 0; k < ordered.Count; k++)
			{
				label = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				if (label.Bounds.X > clip.X)
				{
					if (label.Bounds.X + label.Bounds.Width / 2f > clip.X)
					{
						label.Bounds.X -= label.Bounds.Width / 2f;
					}
					else
					{
						label.Bounds.X = clip.X + label.Bounds.Width;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
				next.Bounds.Y -= gap + spacing;
				label = next;
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
				next.Bounds.Y += gap + spacing;
				label = next;
			}
			break;
		// Middle label moves up by half its height and left by half its width. Earlier labels
		// chain downward and shift left; later labels chain rightward and rise by their height.
		case 7:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Bounds.Y > clip.Y)
			{
				if (label.Bounds.Y - label.Bounds.Height / 2f > clip.Y)
				{
					label.Bounds.Y -= label.Bounds.Height / 2f;
				}
				else
				{
					label.Bounds.Y = clip.Y;
				}
			}
			if (label.Bounds.X > clip.X)
			{
				if (label.Bounds.X + label.Bounds.Width / 2f > clip.X)
				{
					label.Bounds.X -= label.Bounds.Width / 2f;
				}
				else
				{
					label.Bounds.X = clip.X + label.Bounds.Width;
				}
			}
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Bottom - next.Bounds.Y);
				next.Bounds.Y += gap + spacing;
				label = next;
				if (label.Bounds.X > clip.X)
				{
					if (label.Bounds.X + label.Bounds.Width > clip.X)
					{
						label.Bounds.X -= label.Bounds.Width;
					}
					else
					{
						label.Bounds.X = clip.X + label.Bounds.Width;
					}
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Right - next.Bounds.X);
				next.Bounds.X += gap + spacing;
				label = next;
				if (label.Bounds.Y > clip.Y)
				{
					if (label.Bounds.Y - label.Bounds.Height > clip.Y)
					{
						label.Bounds.Y -= label.Bounds.Height;
					}
					else
					{
						label.Bounds.Y = clip.Y;
					}
				}
			}
			break;
		// Upward counterpart of the scheme above: the middle label shifts right by half its width
		// when its Angle lies between -3π/2 and 0 and the group has more than two labels, then
		// rises by its height. Earlier labels chain leftward, later ones rightward, and longer
		// sides are spread upward in steps toward the clip top.
		case 8:
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			if (label.Angle < 0.0 && label.Angle > -4.71238898038469 && ordered.Count > 2)
			{
				label.Bounds.X += label.Bounds.Width / 2f;
			}
			if (label.Bounds.Y > clip.Y)
			{
				if (label.Bounds.Y - label.Bounds.Height > clip.Y)
				{
					label.Bounds.Y -= label.Bounds.Height;
				}
				else
				{
					label.Bounds.Y = clip.Y;
				}
			}
			for (int k = middle - 1; k >= 0; k--)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.X - next.Bounds.Right);
				next.Bounds.X -= gap + spacing;
				label = next;
			}
			// The step is the distance from the label before the middle up to the clip top,
			// divided among the labels on that side.
			if (middle >= 2)
			{
				step = series.GetPoints().ItemAt((int)ordered[middle - 1]).GetLabelSet().Bounds.Y - clip.Y;
				step /= middle - 1;
				label = series.GetPoints().ItemAt((int)ordered[0]).GetLabelSet();
				for (int k = 1; k < middle; k++)
				{
					next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
					gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
					if (gap < step)
					{
						next.Bounds.Y -= gap + spacing;
					}
					else if (step > 0f)
					{
						next.Bounds.Y -= step;
					}
					label = next;
				}
			}
			label = series.GetPoints().ItemAt((int)ordered[middle]).GetLabelSet();
			for (int k = middle + 1; k < ordered.Count; k++)
			{
				next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
				gap = Math.Abs(label.Bounds.Right - next.Bounds.X);
				next.Bounds.X += gap + spacing;
				label = next;
			}
			if (ordered.Count - (middle + 1) >= 2)
			{
				label = series.GetPoints().ItemAt((int)ordered[ordered.Count - 1]).GetLabelSet();
				step = series.GetPoints().ItemAt((int)ordered[middle + 1]).GetLabelSet().Bounds.Y - clip.Y;
				step /= middle - 1;
				for (int k = ordered.Count - 2; k > middle; k--)
				{
					next = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
					gap = Math.Abs(label.Bounds.Y - next.Bounds.Bottom);
					if (gap < step)
					{
						next.Bounds.Y -= gap + spacing;
					}
					else if (step > 0f)
					{
						next.Bounds.Y -= step;
					}
					label = next;
				}
			}
			break;
		}
		// Final clamp into the clip. The right and bottom rules run last, so a label wider than
		// the clip ends aligned to the clip's right edge. Example: clip 0 to 100 and a 120-wide
		// label at -10 move to 0, then to -20.
		for (int k = 0; k < ordered.Count; k++)
		{
			label = series.GetPoints().ItemAt((int)ordered[k]).GetLabelSet();
			if (label.Bounds.X < clip.X)
			{
				label.Bounds.X = clip.X;
			}
			if (label.Bounds.Y < clip.Y)
			{
				label.Bounds.Y = clip.Y;
			}
			if (label.Bounds.Right > clip.Right)
			{
				label.Bounds.X = clip.Right - label.Bounds.Width;
			}
			if (label.Bounds.Bottom > clip.Bottom)
			{
				label.Bounds.Y = clip.Bottom - label.Bounds.Height;
			}
		}
	}

	/// <summary>
	/// True when an edge of either box crosses into the other after both are inflated by margin / 2
	/// per side. A negative margin shrinks them: with -2, each box loses 1 unit per side, so boxes
	/// that overlap by less than 2 units do not count. Zero-size boxes never overlap. Example:
	/// (0,0,10,10) and (8,5,10,10) with margin 0 overlap because the second's left 8 and top 5 fall
	/// inside the first.
	/// </summary>
	private static bool IsOverlapping(RectangleF first, RectangleF second, float margin)
	{
		first = new RectangleF(first.X, first.Y, first.Width, first.Height);
		second = new RectangleF(second.X, second.Y, second.Width, second.Height);
		if (first.Width == 0f || first.Height == 0f || first.Width == 0f || first.Height == 0f)
		{
			return false;
		}
		first.Inflate(margin / 2f, margin / 2f);
		second.Inflate(margin / 2f, margin / 2f);
		if (second.Left >= first.Left && second.Left <= first.Right && ((second.Bottom >= first.Top && second.Bottom <= first.Bottom) || (second.Top >= first.Top && second.Top <= first.Bottom)))
		{
			return true;
		}
		if (second.Right >= first.Left && second.Right <= first.Right && ((second.Bottom >= first.Top && second.Bottom <= first.Bottom) || (second.Top >= first.Top && second.Top <= first.Bottom)))
		{
			return true;
		}
		RectangleF swap = first;
		first = second;
		second = swap;
		if (second.Left >= first.Left && second.Left <= first.Right && ((second.Bottom >= first.Top && second.Bottom <= first.Bottom) || (second.Top >= first.Top && second.Top <= first.Bottom)))
		{
			return true;
		}
		if (second.Right >= first.Left && second.Right <= first.Right && ((second.Bottom >= first.Top && second.Bottom <= first.Bottom) || (second.Top >= first.Top && second.Top <= first.Bottom)))
		{
			return true;
		}
		return false;
	}

	private static ArrayList GetOverlapGroups(ChartSeries series, Rectangle bounds)
	{
		RectangleF rectangle = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
		return GetOverlapGroups(series, rectangle);
	}

	/// <summary>
	/// For every sized label with a Default or outside position, collects it together with every
	/// other such label it overlaps into a sorted list of point indices. Lists contained in another
	/// list are then dropped. Example: if 0 overlaps 1 and 1 overlaps 2, the lists {0,1}, {0,1,2}
	/// and {1,2} reduce to {0,1,2}. Labels that overlap nothing belong to no group.
	/// </summary>
	private static ArrayList GetOverlapGroups(ChartSeries series, RectangleF bounds)
	{
		float margin;
		EntryCollection9 points = series.GetPoints();
		ArrayList groups = new ArrayList();
		for (int j = 0; j < points.Count; j++)
		{
			ChartLabel label = points.ItemAt(j).GetLabelSet();
			if ((label.GetPosition() == LabelPosition2.Default || label.IsOutside()) && label.Bounds.Width != 0f && label.Bounds.Height != 0f)
			{
				ArrayList group = new ArrayList();
				bool found = false;
				for (int k = 0; k < points.Count; k++)
				{
					ChartLabel other = points.ItemAt(k).GetLabelSet();
					if ((other.GetPosition() == LabelPosition2.Default || other.IsOutside()) && other.Bounds.Width != 0f && other.Bounds.Height != 0f && j != k)
					{
						// The margin follows the border of the label being grouped, not of the
						// other label.
						if (label.GetFrame().GetBorder().IsVisible())
						{
							margin = labelSpacing;
						}
						else
						{
							margin = -2f;
						}
						if (IsOverlapping(label.Bounds, other.Bounds, margin))
						{
							found = true;
							group.Add(k);
						}
					}
				}
				if (found)
				{
					group.Add(j);
					group.Sort();
					groups.Add(group);
				}
			}
		}
		// Pruning removes the smaller of two lists when it is contained in the larger; of two
		// equal lists the earlier one is removed, and the index steps back so the shifted list is
		// checked again.
		for (int i = 0; i < groups.Count; i++)
		{
			ArrayList first = (ArrayList)groups[i];
			for (int k = i + 1; k < groups.Count; k++)
			{
				ArrayList second = (ArrayList)groups[k];
				if (first.Count <= second.Count)
				{
					if (IsSubset(first, second))
					{
						groups.RemoveAt(i);
						i--;
						break;
					}
				}
				else if (IsSubset(second, first))
				{
					groups.RemoveAt(k);
					k--;
				}
			}
		}
		return groups;
	}

	/// <summary>
	/// Contains compares the boxed indices by value, so the test is by point index.
	/// </summary>
	private static bool IsSubset(ArrayList subset, ArrayList superset)
	{
		for (int i = 0; i < subset.Count; i++)
		{
			if (!superset.Contains(subset[i]))
			{
				return false;
			}
		}
		return true;
	}

	private static void ExpandOverflow(Rectangle bounds, RectangleF labelBounds, ref float overflow)
	{
		ExpandOverflow(new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height), labelBounds, ref overflow);
	}

	/// <summary>
	/// Raises overflow to the largest distance the label sticks out on any single side. It never
	/// lowers the value, so callers start at 0 and accumulate over many labels.
	/// </summary>
	private static void ExpandOverflow(RectangleF bounds, RectangleF labelBounds, ref float overflow)
	{
		if (labelBounds.Left < bounds.Left)
		{
			float left = bounds.Left - labelBounds.Left;
			if (left > overflow)
			{
				overflow = left;
			}
		}
		if (labelBounds.Top < bounds.Top)
		{
			float top = bounds.Top - labelBounds.Top;
			if (top > overflow)
			{
				overflow = top;
			}
		}
		if (labelBounds.Right > bounds.Right)
		{
			float right = labelBounds.Right - bounds.Right;
			if (right > overflow)
			{
				overflow = right;
			}
		}
		if (labelBounds.Bottom > bounds.Bottom)
		{
			float bottom = labelBounds.Bottom - bounds.Bottom;
			if (bottom > overflow)
			{
				overflow = bottom;
			}
		}
	}

	/// <summary>
	/// Example: a value of 25 out of a total of 200 gives 45 degrees. A zero total gives 0, and
	/// negative values count by magnitude, matching totals built from absolute values.
	/// </summary>
	private static double GetSweepAngle(double value, double total)
	{
		if (total == 0.0)
		{
			return 0.0;
		}
		return Math.Abs(value) / total * 360.0;
	}

	internal static RectangleF GetPieBounds(Rectangle rect, double startAngle, double sweepAngle)
	{
		return GetPieBoundsRect(new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height), startAngle, sweepAngle);
	}

	/// <summary>
	/// Bounding box of the sector outline widened by a 1-unit pen, so it includes half the outline
	/// width. A sweep from 0 to 90 GDI+ degrees gives roughly the lower-right quarter of rect.
	/// </summary>
	internal static RectangleF GetPieBoundsRect(RectangleF rect, double startAngle, double sweepAngle)
	{
		LinePen pen = new LinePen(Color.Black, 1f);
		try
		{
			using (System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath())
			using (Pen widenPen = pen.ToPen())
			{
				graphicsPath.AddPie(rect.X, rect.Y, rect.Width, rect.Height, (float)startAngle, (float)sweepAngle);
				graphicsPath.Widen(widenPen);
				return RectangleHelper.GetBounds(graphicsPath);
			}
		}
		finally
		{
			((IDisposable)pen).Dispose();
		}
	}

	/// <summary>
	/// Builds the same text as DrawLabel (series name, category, value and percent joined by the
	/// separator, or the label's fixed text) and measures it within maxWidth by maxHeight. It
	/// returns 0 by 0 for a blank locked point or empty text. Width adds the legend key and twice
	/// LabelPadding only when a legend key is shown; height always adds twice LabelPadding.
	/// </summary>
	internal static SizeF MeasureLabel(RenderContext context, SeriesCollection2 seriesCollection, int seriesIndex, int pointIndex, double percent, float maxWidth, float maxHeight, double otherValue)
	{
		ChartSeries series = seriesCollection.GetSeries(seriesIndex);
		ChartContext2 chart = series.GetChartContext();
		ChartBuilder point = series.GetPoints().ItemAt(pointIndex);
		// When ItemAt returns null, the series' other point supplies the label settings.
		if (point == null)
		{
			point = series.GetOtherPoint();
		}
		else if (point.GetFillMode() == CellValueCode.Blank && point.GetLocked())
		{
			return new SizeF(0f, 0f);
		}
		SheetComponentSet categoryData;
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categoryData = chart.GetSecondaryCategoryData();
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categoryData = chart.GetCategoryData();
			categories = chart.GetSeriesCollection().GetCategories();
		}
		ChartLabel label = point.GetLabelSet();
		bool formatLinked = label.IsFormatLinked();
		bool sourceLinked = label.IsSourceLinked();
		// When percentages are shown, category and value text use an empty number format. The
		// percent text uses the label's format, or the fallback format from StringTable when the
		// label has none.
		string numberFormat = label.ShowPercentage() ? string.Empty : label.GetNumberFormat();
		string percentFormat = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
		string seriesName = series.GetSeriesName();
		string categoryText = string.Empty;
		// Point index -1 stands for the other point: its category text is the chart description
		// and its value is otherValue.
		if (pointIndex == -1)
		{
			categoryText = chart.GetDescription();
		}
		else if (pointIndex < categoryData.Items.Count)
		{
			categoryText = CellRenderer.FormatValue(chart.GetPrintSettings(), categoryData.Items[pointIndex], numberFormat, formatLinked, chart.IsEnabledFlag());
		}
		// For source-linked labels the category takes its own category item's format and link
		// flag, and the value takes the point's caption and show-caption setting.
		if (sourceLinked)
		{
			string categoryFormat = pointIndex >= 0 && pointIndex < categories.Count ? ((CategoryItem)categories[pointIndex]).GetNumberFormat() : string.Empty;
			bool categoryLinked = pointIndex >= 0 && pointIndex < categories.Count ? ((CategoryItem)categories[pointIndex]).IsLinked() : false;
			if (pointIndex == -1)
			{
				categoryText = chart.GetDescription();
			}
			else if (pointIndex < categoryData.Items.Count)
			{
				categoryText = CellRenderer.FormatValue(chart.GetPrintSettings(), categoryData.Items[pointIndex], categoryFormat, categoryLinked, chart.IsEnabledFlag());
			}
		}
		string valueText = pointIndex == -1 ? CellRenderer.FormatValue(chart.GetPrintSettings(), otherValue, numberFormat, formatLinked, chart.IsEnabledFlag()) : CellRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), numberFormat, formatLinked, chart.IsEnabledFlag());
		if (sourceLinked)
		{
			valueText = pointIndex == -1 ? CellRenderer.FormatValue(chart.GetPrintSettings(), otherValue, numberFormat, formatLinked, chart.IsEnabledFlag()) : CellRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
		}
		string percentText = CellRenderer.FormatValue(chart.GetPrintSettings(), percent, percentFormat, formatLinked, chart.IsEnabledFlag());
		string separator = label.GetSeparator();
		Font font = label.GetFrame().GetFont();
		int rotation = label.GetRotationAngle();
		TextAlignment horizontalAlignment = label.GetHorizontalAlignment();
		TextAlignment verticalAlignment = label.GetVerticalAlignment();
		SizeF legendKeySize = new SizeF((float)label.GetLegendKeyWidth(), (float)label.GetLegendKeyHeight());
		string text = string.Empty;
		if (label.GetText() == null)
		{
			if (label.ShowSeriesName())
			{
				text += seriesName;
			}
			if (label.ShowCategoryName())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += categoryText;
			}
			if (label.ShowValue())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += valueText;
			}
			if (label.ShowPercentage())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += percentText;
			}
		}
		else
		{
			text = label.GetText();
		}
		SizeF availableSize = new SizeF(maxWidth, maxHeight);
		Size size = TextMeasurer2.MeasureText(context, text, rotation, font, availableSize, horizontalAlignment, verticalAlignment, chart.IsEnabled());
		if (text == string.Empty)
		{
			return new SizeF(0f, 0f);
		}
		SizeF result;
		// Text size comes back in whole units; the legend key's width sits beside the text, so
		// only the width grows by it.
		if (label.ShowLegendKey())
		{
			result = new SizeF(size.Width + legendKeySize.Width, (float)size.Height);
		}
		else
		{
			result = new SizeF((float)size.Width, (float)size.Height);
		}
		if (label.ShowLegendKey())
		{
			result.Width += 2 * CellRenderer.LabelPadding;
		}
		result.Height += 2 * CellRenderer.LabelPadding;
		return result;
	}

	/// <summary>
	/// Draws one label. The bounds are first clamped by ChartContext2.ClampBounds. Then the frame
	/// is drawn at the box, an optional legend key at the top-left inside the padding, and the text
	/// in the rest. The text is built the same way as in MeasureLabel, so the measured and drawn
	/// boxes agree.
	/// </summary>
	internal static void DrawLabel(RenderContext context, ChartContext2 chart, int seriesIndex, int pointIndex, double percent, RectangleF bounds, double otherValue)
	{
		chart.ClampBounds(ref bounds);
		ChartSeries series = chart.GetSeriesCollection().GetSeries(seriesIndex);
		ChartBuilder point = series.GetPoints().ItemAt(pointIndex);
		if (point == null)
		{
			point = series.GetOtherPoint();
		}
		else if (point.GetFillMode() == CellValueCode.Blank && point.GetLocked())
		{
			return;
		}
		SheetComponentSet categoryData;
		ArrayList categories;
		if (series.GetAxisGroup() == AxisGroup.Secondary)
		{
			categoryData = chart.GetSecondaryCategoryData();
			categories = chart.GetSeriesCollection().GetSecondaryCategories();
		}
		else
		{
			categoryData = chart.GetCategoryData();
			categories = chart.GetSeriesCollection().GetCategories();
		}
		ChartLabel label = point.GetLabelSet();
		bool formatLinked = label.IsFormatLinked();
		bool sourceLinked = label.IsSourceLinked();
		string numberFormat = label.ShowPercentage() ? string.Empty : label.GetNumberFormat();
		string percentFormat = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
		string seriesName = series.GetSeriesName();
		string categoryText = string.Empty;
		if (pointIndex == -1)
		{
			categoryText = chart.GetDescription();
		}
		else if (pointIndex < categoryData.Items.Count)
		{
			categoryText = CellRenderer.FormatValue(chart.GetPrintSettings(), categoryData.Items[pointIndex], numberFormat, formatLinked, chart.IsEnabledFlag());
		}
		// Only source-linked labels can turn red: when the category or value is negative under its
		// own format.
		bool negativeCategory = false;
		if (sourceLinked)
		{
			string categoryFormat = pointIndex >= 0 && pointIndex < categories.Count ? ((CategoryItem)categories[pointIndex]).GetNumberFormat() : string.Empty;
			bool categoryLinked = pointIndex >= 0 && pointIndex < categories.Count ? ((CategoryItem)categories[pointIndex]).IsLinked() : false;
			if (pointIndex == -1)
			{
				categoryText = chart.GetDescription();
			}
			else if (pointIndex < categoryData.Items.Count)
			{
				categoryText = CellRenderer.FormatValue(chart.GetPrintSettings(), categoryData.Items[pointIndex], categoryFormat, categoryLinked, chart.IsEnabledFlag());
			}
			if (pointIndex >= 0 && pointIndex < categoryData.Items.Count)
			{
				negativeCategory = CellRenderer.IsNegativeWithFormat(categoryData.Items[pointIndex], categoryFormat);
			}
		}
		string valueText = pointIndex == -1 ? CellRenderer.FormatValue(chart.GetPrintSettings(), otherValue, numberFormat, formatLinked, chart.IsEnabledFlag()) : CellRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), numberFormat, formatLinked, chart.IsEnabledFlag());
		bool negativeValue = false;
		if (sourceLinked)
		{
			valueText = pointIndex == -1 ? CellRenderer.FormatValue(chart.GetPrintSettings(), otherValue, numberFormat, formatLinked, chart.IsEnabledFlag()) : CellRenderer.FormatValue(chart.GetPrintSettings(), point.GetMargin(), point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
			if (pointIndex != -1)
			{
				negativeValue = CellRenderer.IsNegativeWithFormat(point.GetMargin(), point.GetCaption());
			}
		}
		// Adds the offset stored by RoundPercentages to the fraction. Example: 0.3333 plus
		// 0.006667 shows as 34 percent.
		percent += label.PercentOffset;
		string percentText = CellRenderer.FormatValue(chart.GetPrintSettings(), percent, percentFormat, formatLinked, chart.IsEnabledFlag());
		string separator = label.GetSeparator();
		Font font = label.GetFrame().GetFont();
		Color color = label.GetFrame().GetFontColor();
		int rotation = label.GetRotationAngle();
		TextAlignment horizontalAlignment = label.GetHorizontalAlignment();
		TextAlignment verticalAlignment = label.GetVerticalAlignment();
		SizeF legendKeySize = new SizeF((float)label.GetLegendKeyWidth(), (float)label.GetLegendKeyHeight());
		label.GetFrame().Bounds = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
		label.GetFrame().InnerBounds = label.GetFrame().Bounds;
		ChartDrawing.DrawFrame(context, label.GetFrame());
		// The text area is inset by the padding vertically in every case, and horizontally only
		// when a legend key is shown. The key's width is then taken off the left of the text area.
		int textX = label.ShowLegendKey() ? ((int)(bounds.X + CellRenderer.LabelPadding)) : ((int)bounds.X);
		int textY = (int)bounds.Y + CellRenderer.LabelPadding;
		int textWidth = label.ShowLegendKey() ? ((int)(bounds.Width - 2 * CellRenderer.LabelPadding)) : ((int)bounds.Width);
		int textHeight = (int)bounds.Height - 2 * CellRenderer.LabelPadding;
		if (label.ShowLegendKey())
		{
			RectangleF keyBounds = new RectangleF(bounds.X + CellRenderer.LabelPadding, bounds.Y + CellRenderer.LabelPadding, legendKeySize.Width, legendKeySize.Height);
			SeriesPainter2.DrawLabelAt(context, keyBounds, series, pointIndex);
			textX += (int)legendKeySize.Width;
			textWidth -= (int)legendKeySize.Width;
		}
		string text = string.Empty;
		if (label.GetText() == null)
		{
			if (label.ShowSeriesName())
			{
				text += seriesName;
			}
			if (label.ShowCategoryName())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += categoryText;
			}
			if (label.ShowValue())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += valueText;
			}
			if (label.ShowPercentage())
			{
				if (text != string.Empty)
				{
					text += separator;
				}
				text += percentText;
			}
		}
		else
		{
			text = label.GetText();
		}
		if (text != string.Empty)
		{
			Rectangle textBounds = new Rectangle(textX, textY, textWidth, textHeight);
			// Red overrides the frame's font colour when either source-linked check found a
			// negative number.
			if (negativeCategory || negativeValue)
			{
				color = Color.Red;
			}
			CellRenderer.DrawRotatedText(context, label, textBounds, text, rotation, font, color, horizontalAlignment, verticalAlignment);
		}
	}

	/// <summary>
	/// Nudges up to two label percentages so that whole-number percentages add up to 100. Example:
	/// three equal values show 33.33 each, and the rounded sum is 99. The first point with the
	/// largest fraction below one half gets an offset of (1 - 0.333) / 100, so it shows 34 and the
	/// others 33. A zero total changes nothing.
	/// </summary>
	public static void RoundPercentages(EntryCollection9 points)
	{
		double total = 0.0;
		for (int i = 0; i < points.Count; i++)
		{
			total += Math.Abs(points[i].GetMargin());
		}
		if (total == 0.0)
		{
			return;
		}
		double maxLowFraction = 0.0;
		double minHighFraction = 1.0;
		int lowIndex = -1;
		int highIndex = -1;
		int roundedSum = 0;
		for (int j = 0; j < points.Count; j++)
		{
			double percent = Math.Abs(points[j].GetMargin()) / total * 100.0;
			// Rounded sum with halves rounding up: 33.5 counts as 34.
			roundedSum += (int)(percent + 0.5);
			double fraction = percent - (double)(int)percent;
			// The strict comparisons mean the first of equal fractions wins, and fractions of
			// exactly 0 or 0.5 are never chosen.
			if (fraction < 0.5 && fraction > maxLowFraction)
			{
				maxLowFraction = fraction;
				lowIndex = j;
			}
			if (fraction > 0.5 && fraction < minHighFraction)
			{
				minHighFraction = fraction;
				highIndex = j;
			}
		}
		double secondLowFraction = 0.0;
		double secondHighFraction = 1.0;
		int secondLowIndex = -1;
		int secondHighIndex = -1;
		// Second candidates are looked for only when the rounded sum is off by two or more; they
		// are the next-best fractions, excluding the first choices.
		if (roundedSum < 99 || roundedSum > 101)
		{
			for (int k = 0; k < points.Count; k++)
			{
				double percent = Math.Abs(points[k].GetMargin()) / total * 100.0;
				double fraction = percent - (double)(int)percent;
				if (k != lowIndex && fraction <= maxLowFraction && fraction > secondLowFraction)
				{
					secondLowFraction = fraction;
					secondLowIndex = k;
				}
				if (k != highIndex && fraction >= minHighFraction && fraction < secondHighFraction)
				{
					secondHighFraction = fraction;
					secondHighIndex = k;
				}
			}
		}
		// An offset is stored only when the label uses the fallback format from StringTable, which
		// source-linked labels are treated as using; other formats keep their own rounding.
		if (lowIndex != -1 && roundedSum < 100)
		{
			ChartLabel label = points.ItemAt(lowIndex).GetLabelSet();
			string format = string.Empty;
			if (label.IsSourceLinked())
			{
				format = StringTable.GetString(-301414678);
			}
			else
			{
				format = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
			}
			if (format == StringTable.GetString(-301414678))
			{
				// (1 - f) / 100 raises n.f to exactly n + 1 in fraction units. Example: 33.33
				// percent becomes 34.
				label.PercentOffset = (1.0 - maxLowFraction) / 100.0;
			}
		}
		if (secondLowIndex != -1 && roundedSum < 99)
		{
			ChartLabel label = points.ItemAt(secondLowIndex).GetLabelSet();
			string format = string.Empty;
			if (label.IsSourceLinked())
			{
				format = StringTable.GetString(-301414678);
			}
			else
			{
				format = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
			}
			if (format == StringTable.GetString(-301414678))
			{
				label.PercentOffset = (1.0 - secondLowFraction) / 100.0;
			}
		}
		if (highIndex != -1 && roundedSum > 100)
		{
			ChartLabel label = points.ItemAt(highIndex).GetLabelSet();
			string format = string.Empty;
			if (label.IsSourceLinked())
			{
				format = StringTable.GetString(-301414678);
			}
			else
			{
				format = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
			}
			if (format == StringTable.GetString(-301414678))
			{
				// -fraction/100 is negative and moves n.f down to exactly n. For example,
				// 0.3367 becomes 0.33.
				label.PercentOffset = (0.0 - minHighFraction) / 100.0;
			}
		}
		// The second high candidate is lowered only when the rounded sum exceeds 101.
		if (secondHighIndex != -1 && roundedSum > 101)
		{
			ChartLabel label = points.ItemAt(secondHighIndex).GetLabelSet();
			string format = string.Empty;
			if (label.IsSourceLinked())
			{
				format = StringTable.GetString(-301414678);
			}
			else
			{
				format = label.GetNumberFormat() == string.Empty ? StringTable.GetString(-301414678) : label.GetNumberFormat();
			}
			if (format == StringTable.GetString(-301414678))
			{
				label.PercentOffset = (0.0 - secondHighFraction) / 100.0;
			}
		}
	}
}
