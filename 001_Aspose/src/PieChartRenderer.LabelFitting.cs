/*
 * Draws ring-shaped slices for one or more concentric series of a pie or doughnut chart and
 * positions their data labels and leader lines. BuildPieSlices gives each series its own ring,
 * builds one closed path per data point, fills them, restores the graphics state and passes the
 * path list to PositionPieLabels. PositionPieLabels places each label at its slice's mid-angle and
 * reads a path back by a running point index, so both methods must walk series and points in the
 * same order. For the outermost series only, BuildPieSlices then separates crowded OutsideEnd
 * labels and adds label and leader-line records to the caller's lists. The other helpers shrink
 * the plot area to leave room for labels, run a bounded overlap-resolution loop, measure label
 * overflow and reroute leader lines.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct PieChartRenderer
{
	internal static void PositionPieLabels(RenderContext context, ChartTitle chart, Rectangle plotArea, IList seriesList, ArrayList slicePaths)
	{
		// Ring geometry comes from the first series only: the hole percentage, start angle and
		// outer-radius reserve apply to every ring.
		ChartSeriesNode firstSeries = (ChartSeriesNode)seriesList[0];
		int firstSliceAngle = firstSeries.GetFirstSliceAngle();
		int holeSize = firstSeries.GetRotation();
		// Shrinks the half-width by the percentage from GetLineWidth, e.g. width 200 and 10 give
		// 100 / 1.1 ≈ 90.9.
		double outerRadius = (double)plotArea.Width / 2.0 / (1f + (float)firstSeries.GetLineWidth() / 100f);
		// holeSize is a percentage of the outer radius, e.g. 90.9 * 50 / 100 ≈ 45.5, and the rest
		// of the radius is split evenly between the series, so three series give rings about 15.2
		// wide.
		double innerRadius = outerRadius * (double)holeSize / 100.0;
		double ringWidth = (outerRadius - innerRadius) / (double)seriesList.Count;
		double centerX = (double)plotArea.X + (double)plotArea.Width / 2.0;
		double centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0;
		float chartHeight = ((ChartElement)chart).Height;
		// Starts at -1 and is incremented before the hidden-label check, so it matches the
		// slicePaths entry that BuildPieSlices added for the same point even when a label is
		// skipped.
		int pathIndex = -1;
		for (int j = 0; j < seriesList.Count; j++)
		{
			ChartSeriesNode series = (ChartSeriesNode)seriesList[j];
			int seriesIndex = series.GetIndex();
			DataPointCollection dataPoints = series.GetSeriesCollection();
			// GDI+ arc angles run clockwise from the positive x axis, so subtracting 90 makes a
			// first-slice angle of 0 start at 12 o'clock.
			double startAngle = (double)firstSliceAngle - 90.0;
			double sweepAngle = 0.0;
			double total = 0.0;
			for (int k = 0; k < dataPoints.Count; k++)
			{
				// Absolute values are summed, so each slice's size depends on the magnitude of its
				// value.
				total += Math.Abs(dataPoints[k].GetMargin());
			}
			// Radius of the middle of ring j, e.g. inner 45, width 15, j = 1 gives 45 + 15 + 7.5 =
			// 67.5.
			double labelRadius = innerRadius + (double)j * ringWidth + ringWidth / 2.0;
			for (int l = 0; l < dataPoints.Count; l++)
			{
				ChartElement3 point = dataPoints.GetPoint(l);
				DataLabel3 label = point.GetLabel2();
				pathIndex++;
				if (IsLabelHidden(point))
				{
					continue;
				}
				// Wrapped label width is capped at 20% of the chart width, or 17.5% for vertical
				// text.
				float maxWidth = ((!label.GetTextFrame().GetTextOptions().IsVertical()) ? (((ChartElement)chart).Width * 0.2f) : (((ChartElement)chart).Width * 0.175f));
				// A zero total gives a zero share instead of dividing by zero.
				double share = ((total == 0.0) ? 0.0 : (dataPoints[l].GetMargin() / total));
				SizeF labelSize = MeasureLabelSize(context, chart.GetCanvas(), seriesIndex, l, share, maxWidth, chartHeight, 0.0);
				sweepAngle = GetSweepAngle(dataPoints[l].GetMargin(), total);
				// Only the outermost series is exploded: its centre moves outward along the
				// slice's mid-direction by GetCustomHeight percent of the outer radius.
				if (j == seriesList.Count - 1)
				{
					// 360 minus the clockwise GDI+ angle gives a counter-clockwise math angle.
					// Start -90 with sweep 90 gives 405°, i.e. 45°, which after the y flip below
					// points up and to the right.
					double offsetAngle = 6.2831853071795862 * (360.0 - startAngle - sweepAngle / 2.0) / 360.0;
					double offset = outerRadius * (double)dataPoints[l].GetCustomHeight() / 100.0;
					double offsetX = offset * Math.Cos(offsetAngle);
					double offsetY = offset * Math.Sin(offsetAngle);
					centerX = (double)plotArea.X + (double)plotArea.Width / 2.0 + offsetX;
					centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0 - offsetY;
				}
				double midAngle = 360.0 - startAngle - sweepAngle / 2.0;
				double midRadians = 6.2831853071795862 * midAngle / 360.0;
				double explosion = point.GetCustomHeight() / 100f;
				double x = labelRadius * Math.Cos(midRadians);
				double y = labelRadius * Math.Sin(midRadians);
				// A frame with a fixed width or height shifts the centre by half the difference
				// between that size and the measured size: left, and upward once y is flipped.
				if (!label.GetTextFrame().IsAutoSized())
				{
					if (!label.GetTextFrame().IsAutoWidth())
					{
						x -= ((float)label.GetTextFrame().GetWidth() - labelSize.Width) / 2f;
					}
					if (!label.GetTextFrame().IsAutoHeight())
					{
						y += ((float)label.GetTextFrame().GetHeight() - labelSize.Height) / 2f;
					}
				}
				// OutsideEnd is honoured only on the outermost ring; labels on inner rings stay at
				// their ring's middle radius.
				bool isOutside = label.GetPosition() == LabelPosition2.OutsideEnd && j == seriesList.Count - 1;
				if (isOutside)
				{
					// outerRadius is reassigned here and keeps the new value for later points and
					// for the leader length below.
					outerRadius = (double)plotArea.Width / 2.0 / (1f + dataPoints[l].GetCustomHeight());
					// Distance from the centre is the explosion offset plus the outer radius
					// scaled by 1 + LabelOffsetFactor.
					double distance = outerRadius * dataPoints[l].GetCustomHeight() + outerRadius * (1f + LabelOffsetFactor);
					x = distance * Math.Cos(midRadians);
					y = distance * Math.Sin(midRadians);
					ShiftAnchorNearVertical(ref x, ref y, midAngle - 360.0, labelSize);
				}
				// Converts to screen coordinates; y is subtracted because screen y grows downward.
				x = centerX + x;
				y = centerY - y;
				// Stored in radians; BuildPieSlices converts it to degrees when comparing
				// neighbouring labels.
				label.Angle = midRadians;
				label.LabelCenter = new PointF((float)x, (float)y);
				// An outside label's leader starts on the slice at the ring's middle radius,
				// pushed out by the explosion factor. An inside label anchors at its own centre,
				// and x,y are moved from centre to top-left before the bounds are set.
				if (isOutside)
				{
					double anchorX = (explosion + 1.0) * labelRadius * Math.Cos(midRadians);
					double anchorY = (explosion + 1.0) * labelRadius * Math.Sin(midRadians);
					label.AnchorPoint = new PointF((float)(centerX + anchorX), (float)(centerY - anchorY));
				}
				else
				{
					label.AnchorPoint = new PointF((float)x, (float)y);
					x -= (float)labelSize.Width / 2f;
					y -= (float)labelSize.Height / 2f;
				}
				// Bounds are rounded up to whole pixels, then the text frame is laid out and its
				// actual layout box is stored as the label bounds.
				label.GetTextFrame().Bounds = new Rectangle(DrawingUtils.CeilingToInt(x), DrawingUtils.CeilingToInt(y), DrawingUtils.CeilingToInt((double)labelSize.Width), DrawingUtils.CeilingToInt((double)labelSize.Height));
				label.GetTextFrame().UpdateLayout();
				RectangleF bounds = RectangleHelper.ToRectangleF(label.GetTextFrame().LayoutBounds);
				label.Bounds = bounds;
				// For BestFit labels with leader lines, the label box is intersected with its own
				// slice path. A leader is drawn if the intersection hits or the point's value is
				// zero.
				if (series.HasLeaderLines() && label.GetPosition() == LabelPosition2.BestFit)
				{
					Region region = new Region((GraphicsPath)slicePaths[pathIndex]);
					RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
					region.Intersect(rect);
					bool overlapsSlice = context.ActiveSettings.Intersects(region);
					region.Dispose();
					if (overlapsSlice || point.GetMargin() == 0.0)
					{
						// Leader segments are LabelPadding times the current outer radius long.
						float leaderLength = (float)(outerRadius * LabelPadding);
						// Label wholly to the right of the anchor: use a horizontal elbow into the
						// left-edge middle if there is room, or else a vertical elbow into the top
						// or bottom centre. A label that straddles the anchor gets no leader
						// points.
						if (bounds.X > label.AnchorPoint.X)
						{
							if (bounds.X - leaderLength > label.AnchorPoint.X)
							{
								label.EndPoint = new PointF(bounds.X, bounds.Y + bounds.Height / 2f);
								label.ElbowPoint = new PointF(label.EndPoint.X - leaderLength, label.EndPoint.Y);
							}
							else if (bounds.Y > label.AnchorPoint.Y)
							{
								label.EndPoint = new PointF(bounds.X + bounds.Width / 2f, bounds.Y);
								label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y - leaderLength);
							}
							else if (bounds.Bottom < label.AnchorPoint.Y)
							{
								label.EndPoint = new PointF(bounds.X + bounds.Width / 2f, bounds.Bottom);
								label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y + leaderLength);
							}
						}
						else if (bounds.Right < label.AnchorPoint.X)
						{
							if (bounds.Right + leaderLength < label.AnchorPoint.X)
							{
								label.EndPoint = new PointF(bounds.Right, bounds.Y + bounds.Height / 2f);
								label.ElbowPoint = new PointF(label.EndPoint.X + leaderLength, label.EndPoint.Y);
							}
							else if (bounds.Y > label.AnchorPoint.Y)
							{
								label.EndPoint = new PointF(bounds.X + bounds.Width / 2f, bounds.Y);
								label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y - leaderLength);
							}
							else if (bounds.Bottom < label.AnchorPoint.Y)
							{
								label.EndPoint = new PointF(bounds.X + bounds.Width / 2f, bounds.Bottom);
								label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y + leaderLength);
							}
						}
					}
				}
				// The next slice starts where this one ended.
				startAngle += sweepAngle;
			}
		}
	}

	private static void BuildPieSlices(RenderContext context, ChartTitle chart, Rectangle plotArea, IList seriesList, ArrayList labelInfos, ArrayList leaderLines)
	{
		ChartSeriesNode firstSeries = (ChartSeriesNode)seriesList[0];
		int firstSliceAngle = firstSeries.GetFirstSliceAngle();
		int holeSize = firstSeries.GetRotation();
		double outerRadius = (double)plotArea.Width / 2.0 / (1f + (float)firstSeries.GetLineWidth() / 100f);
		double innerRadius = outerRadius * (double)holeSize / 100.0;
		double ringWidth = (outerRadius - innerRadius) / (double)seriesList.Count;
		double centerX = (double)plotArea.X + (double)plotArea.Width / 2.0;
		double centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0;
		// ringRadius is the inner radius of the current ring. ringBounds is the square around that
		// circle, and both grow by ringWidth after each series.
		double ringRadius = innerRadius;
		RectangleF ringBounds = RectangleF.Empty;
		ringBounds.X = (float)(centerX - ringRadius);
		ringBounds.Y = (float)(centerY - ringRadius);
		ringBounds.Width = (float)(2.0 * ringRadius);
		ringBounds.Height = (float)(2.0 * ringRadius);
		ArrayList slices = new ArrayList();
		ArrayList slicePaths = new ArrayList();
		// Antialiasing is applied only while slices are filled, and the saved state is restored
		// before labels are positioned.
		GraphicsState state = context.Save();
		context.ApplySmoothing(SmoothingMode.AntiAlias, true);
		for (int j = 0; j < seriesList.Count; j++)
		{
			ChartSeriesNode series = (ChartSeriesNode)seriesList[j];
			double total = 0.0;
			DataPointCollection dataPoints = series.GetSeriesCollection();
			for (int k = 0; k < dataPoints.Count; k++)
			{
				total += Math.Abs(dataPoints[k].GetMargin());
			}
			double startAngle = (double)firstSliceAngle - 90.0;
			double sweepAngle = 0.0;
			for (int l = 0; l < dataPoints.Count; l++)
			{
				ChartElement3 point = dataPoints.GetPoint(l);
				sweepAngle = GetSweepAngle(dataPoints[l].GetMargin(), total);
				// A zero-value slice gets a 0.001° sweep, so each point still has a path with some
				// extent at its index in slicePaths.
				if (sweepAngle == 0.0)
				{
					sweepAngle = 0.001;
				}
				// For the outermost ring, the centre and ringBounds are recomputed per point
				// around that point's exploded centre.
				if (j == seriesList.Count - 1)
				{
					double offsetAngle = 6.2831853071795862 * (360.0 - startAngle - sweepAngle / 2.0) / 360.0;
					double offset = outerRadius * (double)point.GetCustomHeight() / 100.0;
					double offsetX = offset * Math.Cos(offsetAngle);
					double offsetY = offset * Math.Sin(offsetAngle);
					centerX = (double)plotArea.X + (double)plotArea.Width / 2.0 + offsetX;
					centerY = (double)plotArea.Y + (double)plotArea.Height / 2.0 - offsetY;
					ringBounds.X = (float)(centerX - ringRadius);
					ringBounds.Y = (float)(centerY - ringRadius);
					ringBounds.Width = (float)(2.0 * ringRadius);
					ringBounds.Height = (float)(2.0 * ringRadius);
				}
				// Closed ring segment: inner arc clockwise, a radial line out at the end angle,
				// the outer arc back with a negative sweep, then a radial line in at the start
				// angle.
				GraphicsPath slicePath = new GraphicsPath();
				RectangleF innerBounds = DrawingUtils.CloneRectangleF(ringBounds);
				slicePath.AddArc(innerBounds, (float)startAngle, (float)sweepAngle);
				// End angle mirrored into a counter-clockwise math angle, so that with the y flip
				// the point lands on the inner arc's end.
				double radians = 2.0 * Math.PI - startAngle * Math.PI / 180.0 - sweepAngle * Math.PI / 180.0;
				double pointX = ringRadius * Math.Cos(radians);
				double pointY = ringRadius * Math.Sin(radians);
				pointX = centerX + pointX;
				pointY = centerY - pointY;
				PointF point1 = new PointF((float)pointX, (float)pointY);
				pointX = (ringRadius + ringWidth) * Math.Cos(radians);
				pointY = (ringRadius + ringWidth) * Math.Sin(radians);
				pointX = centerX + pointX;
				pointY = centerY - pointY;
				PointF point2 = new PointF((float)pointX, (float)pointY);
				slicePath.AddLine(point1, point2);
				RectangleF outerBounds = DrawingUtils.CloneRectangleF(ringBounds);
				outerBounds.X -= (float)ringWidth;
				outerBounds.Y -= (float)ringWidth;
				outerBounds.Width += (float)(2.0 * ringWidth);
				outerBounds.Height += (float)(2.0 * ringWidth);
				slicePath.AddArc(outerBounds, (float)(startAngle + sweepAngle), 0f - (float)sweepAngle);
				radians = 2.0 * Math.PI - startAngle * Math.PI / 180.0;
				pointX = ringRadius * Math.Cos(radians);
				pointY = ringRadius * Math.Sin(radians);
				pointX = centerX + pointX;
				pointY = centerY - pointY;
				PointF point3 = new PointF((float)pointX, (float)pointY);
				pointX = (ringRadius + ringWidth) * Math.Cos(radians);
				pointY = (ringRadius + ringWidth) * Math.Sin(radians);
				pointX = centerX + pointX;
				pointY = centerY - pointY;
				PointF point4 = new PointF((float)pointX, (float)pointY);
				slicePath.AddLine(point4, point3);
				slicePath.CloseFigure();
				// Only non-zero points get the path on their line format, but every point's path
				// is filled and kept in slicePaths.
				if (dataPoints[l].GetMargin() != 0.0)
				{
					point.GetLineFormat().SetPath(slicePath);
				}
				slices.Add(point);
				slicePaths.Add(slicePath);
				// Stores the ring's centre as X,Y and its outer radius as width and height, then
				// the inner radius and the start and end angles in the offset setters.
				point.SetBounds(new RectangleF(outerBounds.X + outerBounds.Width / 2f, outerBounds.Y + outerBounds.Height / 2f, outerBounds.Width / 2f, outerBounds.Height / 2f));
				point.SetOffsetZ(innerBounds.Width / 2f);
				point.SetOffsetX((float)startAngle);
				point.SetOffsetY((float)(startAngle + sweepAngle));
				startAngle += sweepAngle;
			}
			ringRadius += ringWidth;
			ringBounds.X -= (float)ringWidth;
			ringBounds.Y -= (float)ringWidth;
			ringBounds.Width += (float)(2.0 * ringWidth);
			ringBounds.Height += (float)(2.0 * ringWidth);
		}
		// Fills run after all paths are built, in series-then-point order.
		for (int m = 0; m < slices.Count; m++)
		{
			ChartElement3 slice = (ChartElement3)slices[m];
			GraphicsPath path = (GraphicsPath)slicePaths[m];
			slice.GetFillFormat().Draw(path);
		}
		context.RestoreState(state);
		PositionPieLabels(context, chart, plotArea, seriesList, slicePaths);
		// Only the outermost series is checked; counting stops once a third OutsideEnd label is
		// found.
		ChartSeriesNode lastSeries = (ChartSeriesNode)seriesList[seriesList.Count - 1];
		int outsideCount = 0;
		for (int n = 0; n < lastSeries.GetSeriesCollection().Count; n++)
		{
			if (lastSeries.GetSeriesCollection().GetPoint(n).GetFormatter().GetPosition() == LabelPosition2.OutsideEnd && ++outsideCount > 2)
			{
				break;
			}
		}
		if (outsideCount > 2)
		{
			// Groups are lists of point indices. They are walked backwards so that removing a
			// group does not skip the next one.
			ArrayList groups = FindOverlappingLabels(lastSeries, plotArea, LabelPosition2.OutsideEnd);
			for (int groupIndex = groups.Count - 1; groupIndex >= 0; groupIndex--)
			{
				IndexList group = (IndexList)groups[groupIndex];
				for (int k = 0; k < group.GetCount() - 1; k++)
				{
					DataLabel3 label = lastSeries.GetSeriesCollection().GetPoint(group[k]).GetLabel2();
					DataLabel3 nextLabel = lastSeries.GetSeriesCollection().GetPoint(group[k + 1]).GetLabel2();
					// Pairs with a manually placed label are left alone.
					if (label.IsManuallyPlaced() || nextLabel.IsManuallyPlaced())
					{
						continue;
					}
					double angle = AngleConverter.ToDegrees(label.Angle);
					double nextAngle = AngleConverter.ToDegrees(nextLabel.Angle);
					// A label more than 2° from the next one in its group is removed, and k is
					// decremented so the member that moved into slot k is compared next.
					if (Math.Abs(angle - nextAngle) > 2.0)
					{
						group.RemoveAt(k--);
					}
				}
				if (group.GetCount() < 2)
				{
					groups.RemoveAt(groupIndex);
				}
			}
			// At most 10 passes. Each pass snapshots the groups, lets RestoreLabelBounds fill
			// `restored`, finds overlaps again and reroutes leaders for every snapshotted point.
			for (int pass = 0; pass < 10; pass++)
			{
				if (groups.Count <= 0)
				{
					break;
				}
				ArrayList previousGroups = new ArrayList();
				for (int g = 0; g < groups.Count; g++)
				{
					IndexList source = (IndexList)groups[g];
					IndexList copy = new IndexList();
					for (int k = 0; k < source.GetCount(); k++)
					{
						copy.Add(source[k]);
					}
					previousGroups.Add(copy);
				}
				IndexList restored = new IndexList();
				RestoreLabelBounds(lastSeries, groups, plotArea, plotArea, restored);
				groups = FindOverlappingLabels(lastSeries, plotArea);
				for (int g = 0; g < previousGroups.Count; g++)
				{
					IndexList previous = (IndexList)previousGroups[g];
					for (int k = 0; k < previous.GetCount(); k++)
					{
						AdjustLeaderLine(lastSeries, previous[k], outerRadius);
					}
				}
				int remaining = 0;
				foreach (IndexList item in groups)
				{
					remaining += item.GetCount();
				}
				// Stops when the number of restored labels equals the number of labels still in
				// overlap groups.
				if (restored.GetCount() == remaining)
				{
					break;
				}
			}
		}
		// Collects results for every ring. Each label record is {series index, point index, share,
		// bounds clamped by the chart, 0.0}.
		for (int j = 0; j < seriesList.Count; j++)
		{
			ChartSeriesNode series = (ChartSeriesNode)seriesList[j];
			int seriesIndex = series.GetIndex();
			DataPointCollection dataPoints = series.GetSeriesCollection();
			double total = 0.0;
			for (int k = 0; k < dataPoints.Count; k++)
			{
				total += Math.Abs(dataPoints[k].GetMargin());
			}
			for (int l = 0; l < dataPoints.Count; l++)
			{
				ChartElement3 point = dataPoints.GetPoint(l);
				DataLabel3 label = point.GetLabel2();
				if (IsLabelHidden(point) || !label.IsVisible())
				{
					continue;
				}
				double share = ((total == 0.0) ? 0.0 : (point.GetMargin() / total));
				RectangleF bounds = label.Bounds;
				chart.ClampBounds(ref bounds);
				object[] value = new object[5] { seriesIndex, l, share, bounds, 0.0 };
				labelInfos.Add(value);
				// A leader path is added only when both end and elbow points were set, running
				// anchor → elbow → end.
				if (series.HasLeaderLines() && !label.EndPoint.IsEmpty && !label.ElbowPoint.IsEmpty)
				{
					GraphicsPath leaderPath = new GraphicsPath();
					leaderPath.AddLine(label.AnchorPoint, label.ElbowPoint);
					leaderPath.AddLine(label.ElbowPoint, label.EndPoint);
					object[] value2 = new object[5] { leaderPath, series.GetLeaderLineFormat(), null, null, null };
					leaderLines.Add(value2);
				}
			}
		}
	}

	/// <summary>
	/// Reroutes the leader of one OutsideEnd label according to the region code GetRectangleRegion
	/// returns for the anchor relative to the label bounds. Labels in other positions are
	/// unchanged.
	/// </summary>
	private static void AdjustLeaderLine(ChartSeriesNode series, int pointIndex, double radius)
	{
		DataLabel3 label = series.GetSeriesCollection().GetPoint(pointIndex).GetLabel2();
		if (label.GetPosition() == LabelPosition2.OutsideEnd)
		{
			bool rightToLeft = label.GetTextFrame().GetTextOptions().IsRightToLeft();
			RectangleF bounds = label.Bounds;
			// Attach points sit one third of the way along each edge: one third down the left and
			// right edges, one third across the top and bottom.
			PointF leftPoint = new PointF(bounds.Left, bounds.Top + bounds.Height / 3f);
			PointF topPoint = new PointF(bounds.Left + bounds.Width / 3f, bounds.Top);
			PointF rightPoint = new PointF(bounds.Right, bounds.Top + bounds.Height / 3f);
			PointF bottomPoint = new PointF(bounds.Left + bounds.Width / 3f, bounds.Bottom);
			PointF anchor = label.AnchorPoint;
			int region = GetRectangleRegion(anchor, bounds);
			PointF elbow = PointF.Empty;
			PointF corner = PointF.Empty;
			float length = (float)(radius * LabelPadding);
			switch (region)
			{
			// Horizontal leader into the right attach point; the anchor is kept.
			case 1:
				elbow = new PointF(rightPoint.X + length, rightPoint.Y);
				label.ElbowPoint = elbow;
				label.EndPoint = rightPoint;
				break;
			// Tries a horizontal elbow right of the label, then a vertical one below it. In the
			// vertical case anchor and end are swapped, so the path runs from the label to the
			// slice. If neither fits and the text is not right-to-left, both points collapse to a
			// corner just inside the right edge. Otherwise nothing changes.
			case 2:
			{
				elbow = new PointF(rightPoint.X + length, rightPoint.Y);
				if (elbow.X <= anchor.X)
				{
					label.AnchorPoint = anchor;
					label.ElbowPoint = elbow;
					label.EndPoint = rightPoint;
					break;
				}
				elbow = new PointF(bottomPoint.X, bottomPoint.Y + length);
				if (elbow.Y <= anchor.Y)
				{
					label.AnchorPoint = bottomPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
				}
				else if (!rightToLeft && rightPoint.X - DefaultLevelCount <= anchor.X)
				{
					corner = new PointF(rightPoint.X - DefaultLevelCount, topPoint.Y + length);
					label.AnchorPoint = anchor;
					label.ElbowPoint = corner;
					label.EndPoint = corner;
				}
				break;
			}
			// Elbow and end coincide at the bottom-edge centre, giving a straight leader. The
			// point is raised by DefaultLevelCount unless the text is right-to-left.
			case 3:
				corner = new PointF(bounds.X + bounds.Width / 2f, bottomPoint.Y);
				if (!rightToLeft)
				{
					corner.Y -= DefaultLevelCount;
				}
				label.AnchorPoint = anchor;
				label.ElbowPoint = corner;
				label.EndPoint = corner;
				break;
			case 4:
			{
				elbow = new PointF(leftPoint.X - length, leftPoint.Y);
				// Allows 1 pixel of tolerance before abandoning the left horizontal route.
				if (elbow.X + 1f >= anchor.X)
				{
					label.ElbowPoint = elbow;
					label.EndPoint = leftPoint;
					break;
				}
				elbow = new PointF(bottomPoint.X, bottomPoint.Y + length);
				if (elbow.Y <= anchor.Y)
				{
					label.AnchorPoint = bottomPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
				}
				else if (!rightToLeft && leftPoint.X + DefaultLevelCount >= anchor.X)
				{
					corner = new PointF(leftPoint.X + DefaultLevelCount, topPoint.Y + length);
					label.AnchorPoint = anchor;
					label.ElbowPoint = corner;
					label.EndPoint = corner;
				}
				break;
			}
			// Changes the leader only if the left elbow does not pass the anchor; otherwise the
			// existing points stay.
			case 5:
				elbow = new PointF(leftPoint.X - length, leftPoint.Y);
				if (elbow.X >= anchor.X)
				{
					label.EndPoint = leftPoint;
					label.ElbowPoint = elbow;
				}
				break;
			// Like the other cases, but tries left then above, with the corner fallback near the
			// bottom-left.
			case 6:
			{
				elbow = new PointF(leftPoint.X - length, leftPoint.Y);
				if (elbow.X >= anchor.X)
				{
					label.AnchorPoint = leftPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
					break;
				}
				elbow = new PointF(topPoint.X, topPoint.Y - length);
				if (elbow.Y >= anchor.Y)
				{
					label.AnchorPoint = topPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
				}
				else if (!rightToLeft && leftPoint.X + DefaultLevelCount >= anchor.X)
				{
					corner = new PointF(leftPoint.X + DefaultLevelCount, bottomPoint.Y - length);
					label.AnchorPoint = anchor;
					label.ElbowPoint = corner;
					label.EndPoint = corner;
				}
				break;
			}
			case 7:
				corner = new PointF(bounds.X + bounds.Width / 2f, topPoint.Y);
				label.AnchorPoint = anchor;
				label.ElbowPoint = corner;
				label.EndPoint = corner;
				break;
			// Tries right then above, and falls back to a corner near the bottom-right. Unlike
			// cases 2, 4 and 6, the fallback here is not limited to left-to-right text.
			case 8:
				elbow = new PointF(rightPoint.X + length, rightPoint.Y);
				if (elbow.X <= anchor.X)
				{
					label.AnchorPoint = rightPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
				}
				else if ((elbow = new PointF(topPoint.X, topPoint.Y - length)).Y >= anchor.Y)
				{
					label.AnchorPoint = topPoint;
					label.ElbowPoint = elbow;
					label.EndPoint = anchor;
				}
				else if (rightPoint.X - DefaultLevelCount <= anchor.X)
				{
					corner = new PointF(rightPoint.X - DefaultLevelCount, bottomPoint.Y - length);
					label.AnchorPoint = anchor;
					label.ElbowPoint = corner;
					label.EndPoint = corner;
				}
				break;
			}
		}
	}

	/// <summary>
	/// For BestFit points it sets HasLeaderLine. A label with no elbow yet gets a horizontal leader
	/// into its left-edge middle, or its right edge when right-aligned.
	/// </summary>
	private static void ExtendLeaderLines(ChartSeriesNode series, double radius)
	{
		DataPointCollection dataPoints = series.GetSeriesCollection();
		double length = radius * (double)LabelPadding;
		if (!series.HasLeaderLines())
		{
			return;
		}
		for (int i = 0; i < dataPoints.Count; i++)
		{
			if (dataPoints[i].GetFormatter().GetPosition() != LabelPosition2.BestFit)
			{
				continue;
			}
			DataLabel3 label = dataPoints.GetPoint(i).GetLabel2();
			label.HasLeaderLine = true;
			if (label.ElbowPoint.IsEmpty)
			{
				if (!label.IsRightAligned())
				{
					label.EndPoint = new PointF(label.Bounds.X, label.Bounds.Y + label.Bounds.Height / 2f);
					label.ElbowPoint = new PointF(label.Bounds.X - (float)length, label.EndPoint.Y);
				}
				else
				{
					label.EndPoint = new PointF(label.Bounds.Right, label.Bounds.Top + label.Bounds.Height / 2f);
					label.ElbowPoint = new PointF(label.Bounds.Right + (float)length, label.EndPoint.Y);
				}
			}
		}
	}

	/// <summary>
	/// Shrinks the plot area in place only when it is non-empty, the series has data labels and the
	/// secondary plot area is auto-sized.
	/// </summary>
	internal static void InsetPlotArea(ChartTitle chart, ref Rectangle plotArea, ChartSeriesNode series)
	{
		if (plotArea.Width <= 0 || plotArea.Height <= 0 || !series.HasDataLabels())
		{
			return;
		}
		if (chart.GetSecondaryPlotArea().IsAutoSized())
		{
			int margin = 4;
			plotArea.X += margin;
			plotArea.Y += margin;
			plotArea.Width -= 2 * margin;
			plotArea.Height -= 2 * margin;
			int labelMargin = 0;
			bool hasOutsideLabels = false;
			// Doughnuts reserve label room whenever they have visible points; other types only for
			// OutsideEnd or Center labels.
			if (series.GetChartType() == ChartType2.Doughnut || series.GetChartType() == ChartType2.DoughnutExploded)
			{
				hasOutsideLabels = series.HasVisiblePoints();
			}
			else if (series.HasVisiblePoints() && (series.GetDataLabels().GetPosition() == LabelPosition2.OutsideEnd || series.GetDataLabels().GetPosition() == LabelPosition2.Center))
			{
				hasOutsideLabels = true;
			}
			if (hasOutsideLabels)
			{
				int size = plotArea.Width;
				if (plotArea.Width > plotArea.Height)
				{
					size = plotArea.Height;
				}
				// 7% of the smaller side, plus 3 below 120. For example, 300x200 becomes 292x192
				// after the 4-pixel margin, 192 * 0.07 = 13.44 floors to 13, and the result is
				// 266x166.
				labelMargin = DrawingUtils.FloorToInt((double)(size / 100f * 7f));
				if (size < 120)
				{
					labelMargin += 3;
				}
				plotArea.X += labelMargin;
				plotArea.Y += labelMargin;
				plotArea.Width -= 2 * labelMargin;
				plotArea.Height -= 2 * labelMargin;
			}
			// Width and height never go below 10 pixels, even if the insets made them negative.
			int minSize = 10;
			if (plotArea.Width < minSize)
			{
				plotArea.Width = minSize;
			}
			if (plotArea.Height < minSize)
			{
				plotArea.Height = minSize;
			}
		}
	}

	/// <summary>
	/// Places the labels, then repeats arrange, snapshot, restore and re-anchor for up to 10 passes
	/// while overlap groups remain, stopping early when the restored count equals the count still
	/// overlapping.
	/// </summary>
	internal static void FitLabelsToPlot(RenderContext context, ChartTitle chart, ref Rectangle plotArea, ChartSeriesNode series)
	{
		PlaceLabels(context, chart, plotArea, series);
		InitLeaderAnchors(series, (double)(plotArea.Width / 2f));
		ArrayList groups = FindOverlappingLabels(series, plotArea);
		for (int pass = 0; pass < 10 && groups.Count > 0; pass++)
		{
			ArrangeLabelGroups(series, (double)(plotArea.Width / 2f), groups);
			ArrayList previousGroups = new ArrayList();
			for (int g = 0; g < groups.Count; g++)
			{
				IndexList source = (IndexList)groups[g];
				IndexList copy = new IndexList();
				for (int k = 0; k < source.GetCount(); k++)
				{
					copy.Add(source[k]);
				}
				previousGroups.Add(copy);
			}
			IndexList restored = new IndexList();
			RestoreLabelBounds(series, groups, plotArea, plotArea, restored);
			SetAnchorsExcept(series, (double)(plotArea.Width / 2), previousGroups, restored);
			groups = FindOverlappingLabels(series, plotArea);
			int remaining = 0;
			foreach (IndexList item in groups)
			{
				remaining += item.GetCount();
			}
			if (restored.GetCount() == remaining)
			{
				break;
			}
		}
	}

	internal static float MeasureOverflow(Rectangle plotArea, ChartSeriesNode series)
	{
		return MeasureOverflowSpace(DrawingUtils.ToRectangleF(plotArea), series);
	}

	/// <summary>
	/// Adds up overflow from Center and OutsideEnd labels that are in no overlap group; grouped
	/// labels contribute nothing.
	/// </summary>
	internal static float MeasureOverflowSpace(RectangleF plotArea, ChartSeriesNode series)
	{
		ArrayList groups = FindOverlappingLabels(series, plotArea, LabelPosition2.Center);
		float overflow = 0f;
		for (int i = 0; i < series.GetSeriesCollection().Count; i++)
		{
			bool isGrouped = false;
			for (int j = 0; j < groups.Count; j++)
			{
				IndexList group = (IndexList)groups[j];
				for (int k = 0; k < group.GetCount(); k++)
				{
					if (group[k] == i)
					{
						isGrouped = true;
						break;
					}
				}
				if (isGrouped)
				{
					break;
				}
			}
			if (!isGrouped)
			{
				DataLabel3 label = series.GetSeriesCollection().GetPoint(i).GetLabel2();
				if (label.GetPosition() == LabelPosition2.Center || label.GetPosition() == LabelPosition2.OutsideEnd)
				{
					AccumulateOverflow(plotArea, label.Bounds, ref overflow);
				}
			}
		}
		return overflow;
	}

	internal static void PlaceLabels(RenderContext context, ChartTitle chart, Rectangle plotArea, ChartSeriesNode series)
	{
		RectangleF bounds = new RectangleF(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		PlaceLabels(context, chart, bounds, series);
	}

	/// <summary>
	/// Returns a fixed offset when both the angle and the distance fall in one of the hard-coded
	/// bands, and 0 otherwise. For example, angle 10 with distance 52 gives -3, and angle 70 with
	/// distance 37 gives -10. flip is only ever set to true, so callers must initialise it.
	/// </summary>
	private static double GetLabelNudge(double angle, double distance, ref bool flip)
	{
		double nudge = 0.0;
		if ((angle > 5.0 && angle < 15.0) || (angle > 55.0 && angle < 65.0))
		{
			if (distance > 50.0 && distance < 55.0)
			{
				nudge = -3.0;
			}
		}
		else if (angle >= 65.0 && angle < 75.0)
		{
			if (distance > 35.0 && distance < 40.0)
			{
				nudge = -10.0;
				flip = true;
			}
		}
		else if (angle > -25.0 && angle < -15.0)
		{
			if (distance > 48.0 && distance < 53.0)
			{
				nudge = 3.0;
			}
		}
		else if (angle > -70.0 && angle < -60.0)
		{
			if (distance > 102.0 && distance < 107.0)
			{
				nudge = -10.0;
			}
		}
		else if (angle > -50.0 && angle < -40.0 && distance > 50.0 && distance < 55.0)
		{
			nudge = 10.0;
		}
		return nudge;
	}
}
