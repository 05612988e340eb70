/*
 * Lays out the slices of one pie series, builds each slice's data label text, and queues labels
 * and leader lines so they can be drawn in a later step. The two layout methods walk the points
 * while keeping two angles in step: a GDI+ start angle, measured clockwise from the positive x
 * axis, and a counterclockwise polar angle used by PolarToPoint. For each point they store the
 * slice path on its line and fill formats, and its center, radius and angle range on the point.
 * Queue entries are plain object arrays read back by position: five-slot label entries go to
 * RedrawSliceQueue, and seven-slot leader entries go to RenderSliceQueue. A layout method must
 * therefore fill the queues before either of those runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct PieChartRenderer
{
	/// <summary>
	/// Joins the series name, the formatted category and the formatted value, in that order, into
	/// one label string. Each part appears only when the label enables it, and the label's
	/// separator goes only between parts that are present. For example, with the series name off,
	/// category "East", value "40" and separator ", ", the result is "East, 40". When the label has
	/// custom text, the result is the empty string.
	/// </summary>
	private static string BuildLabelText(int index, ChartElement3 element, DataLabel3 label, System.Collections.ArrayList categoryFormats, string seriesName)
	{
		string result;
		ChartTitle owner = element.GetOwner();
		bool categoryLinked = label.IsSourceLinked();
		// A label with its default format uses an empty format string; otherwise it uses its own
		// number format.
		string categoryFormat = (label.HasDefaultFormat() ? string.Empty : label.GetNumberFormat());
		string categoryText;
		if (categoryLinked)
		{
			// When linked to the source, the format comes from the per-category entry at the same
			// index. An index past the end of categoryFormats falls back to an empty format and a
			// false link flag, while Categories[index] is still read with that index.
			categoryFormat = ((index < categoryFormats.Count) ? ((ChildNode2)categoryFormats[index]).GetFormatCode() : string.Empty);
			bool formatFlag = index < categoryFormats.Count && ((ChildNode2)categoryFormats[index]).IsFormatLinked();
			categoryText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), owner.GetPrimaryAxis().Categories[index], categoryFormat, formatFlag, owner.IsEnabledFlag());
		}
		else
		{
			categoryText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), owner.GetPrimaryAxis().Categories[index], categoryFormat, label.ShowCategoryName(), owner.IsEnabledFlag());
		}
		bool valueLinked = label.IsSourceLinked();
		string valueFormat = (label.HasDefaultFormat() ? string.Empty : label.GetNumberFormat());
		string valueText;
		if (valueLinked)
		{
			// When linked to the source, the value's format and flag come from the point's own
			// caption rather than from the label.
			valueText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), element.GetMargin(), element.GetCaption(), element.GetShowCaption(), owner.IsEnabledFlag());
		}
		else
		{
			valueText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), element.GetMargin(), valueFormat, label.GetValueFormatFlag(), owner.IsEnabledFlag());
		}
		string separator = label.GetSeparator();
		result = string.Empty;
		if (label.GetCustomText() == null)
		{
			if (label.ShowSeriesName())
			{
				result += seriesName;
			}
			if (label.ShowCategoryName())
			{
				// The separator is added only after a part already written, so the text never
				// starts with a separator when the series name is off or empty.
				if (result != string.Empty)
				{
					result += separator;
				}
				result += categoryText;
			}
			if (label.ShowValue())
			{
				if (result != string.Empty)
				{
					result += separator;
				}
				result += valueText;
			}
		}
		return result;
	}

	/// <summary>
	/// Lays out one series in three passes over its points. The first pass builds pie paths for the
	/// line formats, moves slices that have a custom height, and records bounds and angles. The
	/// second pass builds the fill paths from explicit edge points. The third pass anchors the
	/// labels and queues label and leader entries.
	/// </summary>
	private static void LayoutSliceLabels(RenderContext context, ChartTitle chart, Rectangle plotArea, ChartSeriesNode series, System.Collections.ArrayList labelQueue, System.Collections.ArrayList leaderQueue)
	{
		// The half width is divided by one plus the series line width read as a percent: a width
		// of 200 and a line width of 25 give 100 / 1.25 = 80.
		double radius = (double)plotArea.Width / 2.0 / (1f + (float)series.GetLineWidth() / 100f);
		int seriesIndex = series.GetIndex();
		double total = 0.0;
		DataPointCollection points = series.GetSeriesCollection();
		for (int j = 0; j < points.Count; j++)
		{
			// Magnitudes are summed, so negative values add to the total just as positive ones do.
			total += Math.Abs(points[j].GetMargin());
		}
		// When every value is zero, only point 0's label is queued, with zero share, and nothing
		// is drawn. With no points the total is also zero, but the loops below then run zero
		// times.
		if (total == 0.0 && points.Count > 0)
		{
			labelQueue.Add(new object[5] { seriesIndex, 0, 0.0, points.GetElement(0).GetLabel2().Bounds, 0.0 });
			return;
		}
		GraphicsState savedState = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// A first-slice angle of 0 gives a start angle of -90 and a polar angle of 90, both
		// pointing to the top of the circle; each slice then adds its sweep to one and subtracts
		// it from the other.
		double startAngle = (double)series.GetFirstSliceAngle() - 90.0;
		double sweepAngle = 0.0;
		double polarAngle = 90.0 - series.GetFirstSliceAngle();
		GraphicsPath outline = new GraphicsPath();
		System.Collections.ArrayList slicePaths = new System.Collections.ArrayList();
		double centerX = (double)plotArea.X + (double)plotArea.Width / 2.0;
		double centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0;
		PointF center = new PointF((float)centerX, (float)centerY);
		System.Drawing.RectangleF pieBounds = new System.Drawing.RectangleF((float)(centerX - radius), (float)(centerY - radius), (float)(2.0 * radius), (float)(2.0 * radius));
		PointF arcStart = PointF.Empty;
		PointF arcEnd = PointF.Empty;
		for (int k = 0; k < points.Count; k++)
		{
			ChartElement3 point = points.GetElement(k);
			sweepAngle = ComputeSweepAngle(points[k].GetMargin(), total);
			PointF offset = new PointF((float)centerX, (float)centerY);
			// A positive custom height moves the slice through AdjustLabelPosition, which
			// multiplies a translation into a render context's transform. The state of context is
			// saved here and restored once the path is built.
			if (point.GetCustomHeight() > 0f)
			{
				GraphicsState sliceState = context.Save();
				// A zero sweep is passed on as 0.01 degrees, so the slice still has an arc to
				// draw.
				offset = AdjustLabelPosition(point, pieBounds, startAngle, (float)((sweepAngle == 0.0) ? 0.01 : sweepAngle), polarAngle);
				GraphicsPath slicePath = new GraphicsPath();
				slicePath.AddPie(pieBounds.X, pieBounds.Y, pieBounds.Width, pieBounds.Height, (float)startAngle, (float)((sweepAngle == 0.0) ? 0.01 : sweepAngle));
				point.GetLineFormat().SetPath(slicePath);
				outline.AddPath(slicePath, connect: false);
				slicePaths.Add(slicePath);
				context.RestoreState(sliceState);
			}
			else
			{
				GraphicsPath slicePath = new GraphicsPath();
				// Here every sweep below 0.01, not only zero, is raised to 0.01.
				slicePath.AddPie(pieBounds.X, pieBounds.Y, pieBounds.Width, pieBounds.Height, (float)startAngle, (float)((sweepAngle < 0.01) ? 0.01 : sweepAngle));
				point.GetLineFormat().SetPath(slicePath);
				outline.AddPath(slicePath, connect: false);
				slicePaths.Add(slicePath);
				// Border weights above 1 draw an extra black arc along the slice rim, with a pen
				// width taken from GetSliceScale.
				if (series.GetBorderWeight() > 1.0)
				{
					float lineWidth = GetSliceScale(series.GetBorderWeight());
					GraphicsPath arcPath = new GraphicsPath();
					LinePen arcPen = new LinePen(Color.Black, lineWidth);
					arcPath.AddArc(pieBounds, (float)startAngle, (float)sweepAngle);
					context.DrawPath(arcPen, arcPath);
					arcPen.Dispose();
					arcPath.Dispose();
				}
			}
			// The bounds hold the slice center as their location and the radius as both sizes; the
			// center is the moved one for slices with a custom height and the plot center
			// otherwise. OffsetX and OffsetY keep the start and end angles in GDI+ degrees.
			point.SetBounds(new System.Drawing.RectangleF(offset.X, offset.Y, (float)radius, (float)radius));
			point.SetOffsetX((float)startAngle);
			point.SetOffsetY((float)(startAngle + sweepAngle));
			startAngle += sweepAngle;
			polarAngle -= sweepAngle;
		}
		// The second pass restarts both angles and builds each fill path from lines and an arc.
		// Its straight edges therefore end exactly on the points computed by PolarToPoint.
		startAngle = (double)series.GetFirstSliceAngle() - 90.0;
		sweepAngle = 0.0;
		arcStart = PointF.Empty;
		arcEnd = PointF.Empty;
		polarAngle = 90.0 - series.GetFirstSliceAngle();
		bool centerFilled = false;
		for (int l = 0; l < points.Count; l++)
		{
			ChartElement3 point = points.GetElement(l);
			sweepAngle = ComputeSweepAngle(points[l].GetMargin(), total);
			if (l == 0)
			{
				// Only the first slice computes its arc start; every later slice reuses the
				// previous arc end, so neighbouring slices share the same edge point.
				arcStart = PolarToPoint(centerX, centerY, polarAngle, radius);
			}
			arcEnd = PolarToPoint(centerX, centerY, polarAngle - sweepAngle, radius);
			GraphicsState sliceState = null;
			if (point.GetCustomHeight() > 0f)
			{
				sliceState = context.Save();
				AdjustLabelPosition(point, pieBounds, startAngle, (float)((sweepAngle == 0.0) ? 0.01 : sweepAngle), polarAngle);
			}
			// This constant is 0.01 stored as a float and widened to double.
			if (sweepAngle == 0.0)
			{
				sweepAngle = 0.009999999776482582;
			}
			GraphicsPath slicePath = new GraphicsPath();
			// A slice that takes the whole circle is drawn as a full ellipse between its two
			// center lines.
			if (sweepAngle == 360.0)
			{
				slicePath.AddLine(center, arcStart);
				slicePath.AddEllipse(pieBounds);
				slicePath.AddLine(arcEnd, center);
			}
			else
			{
				slicePath.AddLine(center, arcStart);
				slicePath.AddArc(pieBounds, (float)startAngle, (float)sweepAngle);
				slicePath.AddLine(arcEnd, center);
			}
			point.GetFillFormat().SetPath(slicePath);
			// Once per series, the first slice that has a visible fill and no positive custom
			// height paints a one-pixel disc at the pie center in its own color.
			if (!centerFilled && point.GetFillFormat().IsVisible() && point.GetCustomHeight() <= 0f)
			{
				using (SolidBrush centerBrush = new SolidBrush(point.GetFillFormat().GetColor()))
				{
					context.FillPie(centerBrush, center.X - 0.5f, center.Y - 0.5f, 1f, 1f, 0f, 360f);
				}
				centerFilled = true;
			}
			if (point.GetCustomHeight() > 0f)
			{
				context.RestoreState(sliceState);
			}
			startAngle += sweepAngle;
			polarAngle -= sweepAngle;
			arcStart = arcEnd;
		}
		context.RestoreState(savedState);
		// In the third pass startAngle is reused as a counterclockwise polar angle: it starts at
		// 90 minus the first-slice angle and drops by each sweep.
		startAngle = 90f - series.GetFirstSliceAngle();
		sweepAngle = 0.0;
		// This is the elbow length that DrawLeaderLine later uses, scaled with the radius.
		float leaderWidth = (float)(radius * (double)LabelPadding);
		System.Drawing.RectangleF outlineBounds = RectangleHelper.GetPathBounds(outline);
		for (int m = 0; m < points.Count; m++)
		{
			ChartElement3 point = points.GetElement(m);
			DataLabel3 label = point.GetLabel2();
			sweepAngle = ComputeSweepAngle(point.GetMargin(), total);
			if (!IsLabelHidden(point) && label.IsShown())
			{
				// The share is the signed value over the absolute total, so a negative value
				// yields a negative share.
				double share = ((total == 0.0) ? 0.0 : (point.GetMargin() / total));
				// For example, a first-slice angle of 0 and a first sweep of 90 give a mid angle
				// of 90 - 45 = 45 degrees, which places the anchor up and to the right of the
				// center.
				double midAngle = (startAngle - sweepAngle / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
				double explosion = point.GetCustomHeight() / 100f;
				// The anchor sits on the rim pushed out by the custom height as a percent of the
				// radius: radius 80 and height 25 place it 100 from the center. The y value is
				// subtracted because screen y grows downward.
				double anchorX = (1.0 + explosion) * radius * Math.Cos(midAngle);
				double anchorY = (1.0 + explosion) * radius * Math.Sin(midAngle);
				anchorX = centerX + anchorX;
				anchorY = centerY - anchorY;
				System.Drawing.RectangleF labelBounds = label.Bounds;
				chart.ClampBounds(ref labelBounds);
				// Slot order: series index, point index, share, clamped bounds, offset 0.0.
				// RedrawSliceQueue reads them in exactly this order.
				labelQueue.Add(new object[5] { seriesIndex, m, share, labelBounds, 0.0 });
				label.AnchorPoint = new PointF((float)anchorX, (float)anchorY);
				label.LabelPoint = new PointF((float)anchorX, (float)anchorY);
				if (series.HasLeaderLines())
				{
					// A leader is queued only when both of its endpoints on the label are set.
					if (!label.LeaderStart.IsEmpty && !label.LeaderEnd.IsEmpty)
					{
						leaderQueue.Add(new object[7] { label, outlineBounds, slicePaths, series.GetLeaderLineFormat(), labelBounds, label.AnchorPoint, leaderWidth });
					}
				}
			}
			// The angle advances for every slice, shown label or not, so each label stays on
			// its own slice.
			startAngle -= sweepAngle;
		}
	}

	/// <summary>
	/// Maps a border weight to an arc pen width. The excess over 1 is capped at 1 and read as a
	/// percent. Below 5 percent the width is 1 + percent - 3; otherwise it is 1 + percent -
	/// (round(percent / 2) + 1). Weight 1.5 gives percent 50, step 26 and width 25; any weight of 2
	/// or more gives 50. A negative result becomes 0.5 (weight 1.01 gives about -1), results from 0
	/// up to 1 become 1, and weights of 1 or less stay at 1.
	/// </summary>
	private static float GetSliceScale(double weight)
	{
		double scale = 1.0;
		double excess = weight - 1.0;
		if (excess > 0.0)
		{
			if (excess > 1.0)
			{
				excess = 1.0;
			}
			double percent = excess * 100.0;
			// Adding 0.5 before the int cast rounds halves upward for the positive values that
			// reach this line.
			int step = (int)(percent / 2.0 + 0.5) + 1;
			scale = ((percent < 5.0) ? (scale + percent - 3.0) : (scale + percent - (double)step));
		}
		if (scale < 0.0)
		{
			scale = 0.5;
		}
		else if (scale < 1.0)
		{
			scale = 1.0;
		}
		return (float)scale;
	}

	/// <summary>
	/// Replays the five-slot label entries in queue order, handing each one to DrawQueuedLabel.
	/// Each slot must hold exactly the boxed type written by the layout methods (int, int, double,
	/// RectangleF, double), otherwise the unboxing cast throws.
	/// </summary>
	internal static void RedrawSliceQueue(RenderContext context, ChartTitle chart, System.Collections.ArrayList queue)
	{
		for (int i = 0; i < queue.Count; i++)
		{
			object[] entry = (object[])queue[i];
			int seriesIndex = (int)entry[0];
			int index = (int)entry[1];
			double share = (double)entry[2];
			System.Drawing.RectangleF labelBounds = (System.Drawing.RectangleF)entry[3];
			double offset = (double)entry[4];
			chart.GetCanvas().GetSeries(seriesIndex).GetSeriesCollection().GetElement(index);
			DrawQueuedLabel(context, chart, seriesIndex, index, share, labelBounds, offset);
		}
	}

	/// <summary>
	/// Draws the queued entries with anti-aliasing and restores the graphics state afterwards. An
	/// entry whose first slot is a GraphicsPath is stroked with a pen created by the FillFormat3 in
	/// its second slot. Any other entry is read as the seven-slot leader layout that the layout
	/// methods queue.
	/// </summary>
	internal static void RenderSliceQueue(RenderContext context, ChartTitle chart, System.Collections.ArrayList queue)
	{
		GraphicsState savedState = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		for (int i = 0; i < queue.Count; i++)
		{
			object[] entry = (object[])queue[i];
			if (entry[0] is GraphicsPath)
			{
				GraphicsPath path = (GraphicsPath)entry[0];
				LinePen pen = ((FillFormat3)entry[1]).CreatePen(path);
				context.DrawPath(pen, path);
				pen.Dispose();
				continue;
			}
			DataLabel3 dataPoint = (DataLabel3)entry[0];
			System.Drawing.RectangleF clipValue = (System.Drawing.RectangleF)entry[1];
			System.Collections.ArrayList geometries = (System.Collections.ArrayList)entry[2];
			FillFormat3 linearMap = (FillFormat3)entry[3];
			System.Drawing.RectangleF labelBounds = (System.Drawing.RectangleF)entry[4];
			PointF anchor = (PointF)entry[5];
			float width = (float)entry[6];
			DrawLeaderLine(context, dataPoint, clipValue, geometries, linearMap, labelBounds, anchor, width);
		}
		context.RestoreState(savedState);
	}

	/// <summary>
	/// Draws one leader between a label's bounds and its anchor labelPos, choosing the route from
	/// where the anchor lies around the bounds. Each candidate route is first tested with
	/// GeometryHelpers.ArePathsUnobstructed against the slice paths in geometries. It is drawn only
	/// if that test passes and the elbow does not go past the anchor. An anchor inside the bounds
	/// gives region 0, which no case handles, so nothing is drawn.
	/// </summary>
	private static void DrawLeaderLine(RenderContext context, DataLabel3 series, System.Drawing.RectangleF clip, System.Collections.ArrayList geometries, FillFormat3 linearMap, System.Drawing.RectangleF bounds, PointF labelPos, float width)
	{
		bool leaderVisible = series.GetParent().GetLeaderLines().IsVisible();
		PointF clipCenter = new PointF(clip.X + clip.Width / 2f, clip.Y + clip.Height / 2f);
		PointF nudged = DrawingUtils.ClonePoint(labelPos);
		// The obstruction tests end at nudged, which is the anchor moved one pixel in each axis
		// away from the center of the pie outline bounds; the drawn line still ends at labelPos.
		nudged.X += ((labelPos.X < clipCenter.X) ? (-1f) : 1f);
		nudged.Y += ((labelPos.Y < clipCenter.Y) ? (-1f) : 1f);
		// The attachment points lie one third along each side: left and right sit a third of the
		// height down, and top and bottom a third of the width across.
		PointF left = new PointF(bounds.Left, bounds.Top + (bounds.Height / 3f));
		PointF top = new PointF(bounds.Left + (bounds.Width / 3f), bounds.Top);
		PointF right = new PointF(bounds.Right, bounds.Top + (bounds.Height / 3f));
		PointF bottom = new PointF(bounds.Left + (bounds.Width / 3f), bounds.Bottom);
		int region = GetRectangleRegion(labelPos, bounds);
		PointF elbow = PointF.Empty;
		PointF end = PointF.Empty;
		// The pens list is handed to every obstruction test. Its first entry is the pen each
		// drawing uses, and only that entry is disposed at the end.
		System.Collections.ArrayList pens = new System.Collections.ArrayList();
		System.Collections.ArrayList segment = new System.Collections.ArrayList();
		switch (region)
		{
		// Anchor to the right: a horizontal stub of length width leaves the right point, then the
		// line runs to the anchor.
		case 1:
			elbow = new PointF(right.X + width, right.Y);
			segment.Clear();
			segment.Add(right);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X <= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(right, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		// Anchor below right: the right-side elbow is tried first, then a downward elbow from the
		// bottom point. If both fail and the parent's leader lines are not visible, a straight
		// line runs from the anchor to a point DefaultLevelCount inside the right edge.
		case 2:
			elbow = new PointF(right.X + width, right.Y);
			segment.Clear();
			segment.Add(right);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X <= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(right, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
				break;
			}
			elbow = new PointF(bottom.X, bottom.Y + width);
			segment.Clear();
			segment.Add(bottom);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.Y <= labelPos.Y)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(bottom, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else if (!leaderVisible && right.X - DefaultLevelCount <= labelPos.X)
			{
				end = new PointF(right.X - DefaultLevelCount, top.Y + width);
				segment.Clear();
				segment.Add(nudged);
				segment.Add(end);
				if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
				{
					GraphicsPath path = new GraphicsPath();
					path.AddLine(labelPos, end);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		// Anchor below: a single vertical line runs from the anchor to the bottom edge at the
		// anchor's x. When leader lines are not visible, the end moves DefaultLevelCount into the
		// label.
		case 3:
			end = new PointF(nudged.X, bottom.Y);
			segment.Clear();
			segment.Add(nudged);
			segment.Add(end);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
			{
				GraphicsPath path = new GraphicsPath();
				end = new PointF(labelPos.X, bottom.Y);
				if (!leaderVisible)
				{
					end.Y -= DefaultLevelCount;
				}
				path.AddLine(labelPos, end);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		// Anchor below left mirrors the below-right case on the left side.
		case 4:
			elbow = new PointF(left.X - width, left.Y);
			segment.Clear();
			segment.Add(left);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X >= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(left, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
				break;
			}
			elbow = new PointF(bottom.X, bottom.Y + width);
			segment.Clear();
			segment.Add(bottom);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.Y <= labelPos.Y)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(bottom, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else if (!leaderVisible && left.X + DefaultLevelCount >= labelPos.X)
			{
				end = new PointF(left.X + DefaultLevelCount, top.Y + width);
				segment.Clear();
				segment.Add(nudged);
				segment.Add(end);
				if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
				{
					GraphicsPath path = new GraphicsPath();
					path.AddLine(labelPos, end);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		// Anchor to the left mirrors the right-hand case.
		case 5:
			elbow = new PointF(left.X - width, left.Y);
			segment.Clear();
			segment.Add(left);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X >= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(left, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		// Anchor above left: the left elbow is tried first, then an upward elbow from the top
		// point, and finally the straight fallback to a point near the label's lower edge.
		case 6:
			elbow = new PointF(left.X - width, left.Y);
			segment.Clear();
			segment.Add(left);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X >= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(left, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
				break;
			}
			elbow = new PointF(top.X, top.Y - width);
			segment.Clear();
			segment.Add(top);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.Y >= labelPos.Y)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(top, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else if (!leaderVisible && left.X + DefaultLevelCount >= labelPos.X)
			{
				end = new PointF(left.X + DefaultLevelCount, bottom.Y - width);
				segment.Clear();
				segment.Add(nudged);
				segment.Add(end);
				if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
				{
					GraphicsPath path = new GraphicsPath();
					path.AddLine(labelPos, end);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		// Anchor above mirrors the below case, ending on the top edge and moving down into the
		// label when leader lines are not visible.
		case 7:
			end = new PointF(nudged.X, top.Y);
			segment.Clear();
			segment.Add(nudged);
			segment.Add(end);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
			{
				GraphicsPath path = new GraphicsPath();
				end = new PointF(labelPos.X, top.Y);
				if (!leaderVisible)
				{
					end.Y += DefaultLevelCount;
				}
				path.AddLine(labelPos, end);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			break;
		// Anchor above right mirrors the above-left case on the right side.
		case 8:
			elbow = new PointF(right.X + width, right.Y);
			segment.Clear();
			segment.Add(right);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.X <= labelPos.X)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(right, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
				break;
			}
			elbow = new PointF(top.X, top.Y - width);
			segment.Clear();
			segment.Add(top);
			segment.Add(elbow);
			segment.Add(nudged);
			if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens) && elbow.Y >= labelPos.Y)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddLine(top, elbow);
				path.AddLine(elbow, labelPos);
				context.DrawPath((LinePen)pens[0], path);
				path.Dispose();
			}
			else if (!leaderVisible && right.X - DefaultLevelCount <= labelPos.X)
			{
				end = new PointF(right.X - DefaultLevelCount, bottom.Y - width);
				segment.Clear();
				segment.Add(nudged);
				segment.Add(end);
				if (GeometryHelpers.ArePathsUnobstructed(context, segment, (LineStyle)linearMap, geometries, pens))
				{
					GraphicsPath path = new GraphicsPath();
					path.AddLine(labelPos, end);
					context.DrawPath((LinePen)pens[0], path);
					path.Dispose();
				}
			}
			break;
		}
		if (pens.Count > 0 && pens[0] != null)
		{
			((LinePen)pens[0]).Dispose();
		}
	}

	/// <summary>
	/// Numbers p's position around rect clockwise on screen: 1 right, 2 below right, 3 below, 4
	/// below left, 5 left, 6 above left, 7 above, 8 above right, and 0 inside or on an edge. For
	/// rect (0,0,10,10) and p (15,20), Right 10 &lt; 15 and Bottom 10 &lt; 20, so the result is 2.
	/// </summary>
	private static int GetRectangleRegion(PointF p, System.Drawing.RectangleF rect)
	{
		int result = 0;
		if (rect.Right < p.X)
		{
			result = ((rect.Bottom < p.Y) ? 2 : ((rect.Top > p.Y) ? 8 : 1));
		}
		else if (rect.Left > p.X)
		{
			result = ((rect.Bottom < p.Y) ? 4 : ((rect.Top > p.Y) ? 6 : 5));
		}
		else if (rect.Bottom < p.Y)
		{
			result = 3;
		}
		else if (rect.Top > p.Y)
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
	/// Converts a counterclockwise angle in degrees and a length into a screen point around (x, y),
	/// subtracting the sine term because screen y grows downward. Center (100,100), alpha 90 and
	/// len 50 give about (100, 50), straight above the center.
	/// </summary>
	private static PointF PolarToPoint(double x, double y, double alpha, double len)
	{
		double angle = (alpha * Math.PI / 180.0) % (2.0 * Math.PI);
		double pointX = len * Math.Cos(angle);
		double pointY = len * Math.Sin(angle);
		pointX = x + pointX;
		pointY = y - pointY;
		return new PointF((float)pointX, (float)pointY);
	}

	/// <summary>
	/// Moves one slice outward along its mid angle, alpha - y / 2, where x is the GDI+ start angle
	/// and y the sweep, by the custom height as a percent of the radius; it returns the moved
	/// center. While the slice bounds from GetSliceBounds do not fit inside the owner's area, the
	/// percent steps by 1 toward zero, stopping at zero even if the slice still does not fit. The
	/// final offset, passed through DrawingUtils.KeepSize, is multiplied as a translation into the
	/// owner's render context transform.
	/// </summary>
	private static PointF AdjustLabelPosition(ChartElement3 serData, System.Drawing.RectangleF rect, double x, double y, double alpha)
	{
		ChartTitle owner = serData.GetOwner();
		RenderContext gs = owner.Mode();
		System.Drawing.Rectangle area = new System.Drawing.Rectangle(0, 0, ((ChartElement)owner).Width, ((ChartElement)owner).Height);
		float explosion = serData.GetCustomHeight();
		double centerX = rect.X + rect.Width / 2.0;
		double centerY = rect.Y + rect.Height / 2.0;
		double radius = rect.Width / 2.0;
		// For example, radius 80 and a custom height of 25 give a shift of 20; one step back gives
		// 24 percent, a shift of 19.2.
		double len = radius * (double)explosion / 100.0;
		PointF center = PolarToPoint(centerX, centerY, alpha - y / 2.0, len);
		System.Drawing.RectangleF value = GetSliceBounds(new System.Drawing.RectangleF((float)((double)center.X - radius), (float)((double)center.Y - radius), rect.Width, rect.Height), x, y);
		if (explosion > 0f)
		{
			while (!DrawingUtils.ContainsRectangle(value, area) && explosion > 0f)
			{
				explosion -= 1f;
				len = radius * (double)explosion / 100.0;
				center = PolarToPoint(centerX, centerY, alpha - y / 2.0, len);
				value = GetSliceBounds(new System.Drawing.RectangleF((float)((double)center.X - radius), (float)((double)center.Y - radius), rect.Width, rect.Height), x, y);
			}
		}
		else
		{
			while (!DrawingUtils.ContainsRectangle(value, area) && explosion < 0f)
			{
				explosion += 1f;
				len = radius * (double)explosion / 100.0;
				center = PolarToPoint(centerX, centerY, alpha - y / 2.0, len);
				value = GetSliceBounds(new System.Drawing.RectangleF((float)((double)center.X - radius), (float)((double)center.Y - radius), rect.Width, rect.Height), x, y);
			}
		}
		Matrix matrix = new Matrix();
		float offsetX = (float)((double)center.X - centerX);
		float offsetY = (float)((double)center.Y - centerY);
		offsetX = DrawingUtils.KeepSize(offsetX);
		offsetY = DrawingUtils.KeepSize(offsetY);
		matrix.Translate(offsetX, offsetY);
		gs.MultiplyTransform(matrix);
		matrix.Dispose();
		return center;
	}

	/// <summary>
	/// Lays out a series in two passes. In the first, each slice becomes a pie in its own square,
	/// moved along its mid angle by its custom height, and that one path serves as both the line
	/// and the fill path. The second pass anchors and queues labels and leaders with the same entry
	/// layouts as LayoutSliceLabels. When the total is zero, nothing is drawn or queued.
	/// </summary>
	private static void LayoutSlices(RenderContext context, ChartTitle chart, Rectangle plotArea, ChartSeriesNode series, System.Collections.ArrayList labelQueue, System.Collections.ArrayList leaderQueue)
	{
		chart.GetCanvas();
		double sweepAngle = 0.0;
		int seriesIndex = series.GetIndex();
		double total = 0.0;
		DataPointCollection points = series.GetSeriesCollection();
		for (int j = 0; j < points.Count; j++)
		{
			total += Math.Abs(points[j].GetMargin());
		}
		if (total != 0.0)
		{
			double centerX = (double)plotArea.X + (double)plotArea.Width / 2.0;
			double centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0;
			GraphicsState savedState = context.Save();
			context.ApplySmoothing(SmoothingMode.AntiAlias, true);
			GraphicsPath outline = new GraphicsPath();
			System.Collections.ArrayList slicePaths = new System.Collections.ArrayList();
			double startAngle = (double)series.GetFirstSliceAngle() - 90.0;
			sweepAngle = 0.0;
			double polarAngle = 90.0 - series.GetFirstSliceAngle();
			double radius = (double)plotArea.Width / 2.0 / (1f + (float)series.GetLineWidth() / 100f);
			for (int j = 0; j < points.Count; j++)
			{
				ChartElement3 point = points.GetElement(j);
				point.GetLabel2();
				sweepAngle = ComputeSweepAngle(points[j].GetMargin(), total);
				// For example, a polar angle of 90 and a sweep of 60 put the mid angle at 60
				// degrees, converted here to radians.
				double midAngle = (polarAngle - sweepAngle / 2.0) * Math.PI / 180.0 % (2.0 * Math.PI);
				double explosion = point.GetCustomHeight() / 100f;
				double distance = radius * explosion;
				double offsetX = distance * Math.Cos(midAngle);
				double offsetY = distance * Math.Sin(midAngle);
				double sliceX = centerX + offsetX;
				double sliceY = centerY - offsetY;
				// The square is truncated toward zero to whole pixels.
				System.Drawing.Rectangle sliceRect = new System.Drawing.Rectangle((int)(sliceX - radius), (int)(sliceY - radius), (int)(2.0 * radius), (int)(2.0 * radius));
				// A zero sweep is raised to 0.001 degrees here, less than the 0.01 used in
				// LayoutSliceLabels.
				if (sweepAngle == 0.0)
				{
					sweepAngle = 0.001;
				}
				GraphicsPath slicePath = new GraphicsPath();
				slicePath.AddPie(sliceRect, (float)startAngle, (float)sweepAngle);
				outline.AddPath(slicePath, connect: false);
				slicePaths.Add(slicePath);
				point.GetLineFormat().SetPath(slicePath);
				point.GetFillFormat().SetPath(slicePath);
				point.SetBounds(new System.Drawing.RectangleF((float)sliceX, (float)sliceY, (float)radius, (float)radius));
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweepAngle));
				startAngle += sweepAngle;
				polarAngle -= sweepAngle;
			}
			context.RestoreState(savedState);
			double labelAngle = 90.0 - series.GetFirstSliceAngle();
			System.Drawing.RectangleF outlineBounds = RectangleHelper.GetPathBounds(outline);
			for (int j = 0; j < points.Count; j++)
			{
				ChartElement3 point = points.GetElement(j);
				DataLabel3 label = point.GetLabel2();
				// This pass checks only IsLabelHidden and does not consult label.IsShown.
				if (!IsLabelHidden(point))
				{
					double share = ((total == 0.0) ? 0.0 : (point.GetMargin() / total));
					sweepAngle = ComputeSweepAngle(points[j].GetMargin(), total);
					// The modulo is taken in degrees before converting to radians, and label.Angle
					// keeps the radian value.
					double midAngle = (labelAngle - sweepAngle / 2.0) % 360.0 * Math.PI / 180.0;
					label.Angle = midAngle;
					double explosion = point.GetCustomHeight() / 100f;
					double anchorX = (1.0 + explosion) * radius * Math.Cos(midAngle);
					double anchorY = (1.0 + explosion) * radius * Math.Sin(midAngle);
					anchorX = centerX + anchorX;
					anchorY = centerY - anchorY;
					System.Drawing.RectangleF labelBounds = label.Bounds;
					chart.ClampBounds(ref labelBounds);
					labelQueue.Add(new object[5] { seriesIndex, j, share, labelBounds, 0.0 });
					label.AnchorPoint = new PointF((float)anchorX, (float)anchorY);
					label.LabelPoint = new PointF((float)anchorX, (float)anchorY);
					float leaderWidth = (float)(radius * (double)LabelPadding);
					if (series.HasLeaderLines() && !label.LeaderStart.IsEmpty && !label.LeaderEnd.IsEmpty)
					{
						leaderQueue.Add(new object[7] { label, outlineBounds, slicePaths, series.GetLeaderLineFormat(), labelBounds, label.AnchorPoint, leaderWidth });
					}
					labelAngle -= sweepAngle;
				}
			}
		}
	}
}
