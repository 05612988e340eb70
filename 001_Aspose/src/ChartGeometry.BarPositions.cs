/*
 * Computes screen geometry for bar-style chart series and draws them as it goes. It covers several
 * layouts: running-total bars with connector lines, nested cell layouts with labels, binned bars
 * with a cumulative line, clustered bars and stacked segments. The bar methods return an ArrayList
 * of five-element object arrays that record where each data label belongs. CreateBarLayout,
 * FindLastByName and LayoutDataLabels take no date branch. The remaining bar builders hand off to
 * a period-based variant when the category axis is a date axis. The methods share no state beyond
 * the RenderContext passed in; fills, borders, lines and labels are drawn as side effects while
 * positions are computed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
internal partial struct ChartGeometry
{
	/// <summary>
	/// Builds bars whose vertical extent runs between the previous running total and the new one,
	/// draws them, and returns records of [series index, point index, label rect, category axis,
	/// isPositive] for labels that pass IsLabelVisible. The result is empty when the series is not
	/// found among Waterfall-kind series on its axis group.
	/// </summary>
	internal static ArrayList CreateBarLayout(RenderContext context, ChartSeriesNode series, Rectangle plotArea, float baseline, double crossValue, int categoryCount)
	{
		ChartTitle host = series.GetHost();
		FormatConditionList allSeries = host.GetCanvas();
		AxisGroup axisGroup = series.aqgv();
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		// The axis group decides which category/value axis pair supplies the scale, so a secondary
		// series is measured against the secondary axes.
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = host.GetPrimaryAxis();
			valueAxis = host.GetTitleAxis();
		}
		else
		{
			categoryAxis = host.GetSecondaryAxis();
			valueAxis = host.GetValueAxis();
		}
		// When bskp() is set, the bounds and the cross value all go through bsjt, so every later
		// ratio divides numbers that are in the same space.
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		crossValue = ((!valueAxis.bskp()) ? crossValue : valueAxis.bsjt(crossValue));
		// Percent settings become fractions, e.g. 50 becomes 0.5; the two fractions set the
		// overlap and the spacing around each bar.
		float overlapRatio = (float)series.GetBarGap() / 100f;
		float gapRatio = (float)series.GetOpacity() / 100f;
		ArrayList result = new ArrayList();
		float slotCount = 0f;
		int pointCount = categoryCount;
		// With bshz set, the category axis maximum replaces the passed category count.
		if (categoryAxis.bshz)
		{
			pointCount = (int)categoryAxis.bskw();
		}
		// When bski() or IsLegendVisible() is true, each category owns a full slot; otherwise
		// points sit on slot boundaries, giving count − 1 slots (never below 1), plus half a slot
		// when bidk is set. Example: 5 points across 400 px with no full slots gives 4 slots of
		// 100 px; with bidk it gives 4.5 slots of about 88.9 px.
		if (categoryAxis.bski() || host.IsLegendVisible())
		{
			slotCount = (float)pointCount;
		}
		else
		{
			slotCount = (float)(pointCount - 1);
			if (slotCount == 0f)
			{
				slotCount = 1f;
			}
			if (categoryAxis.bidk)
			{
				slotCount += 0.5f;
			}
		}
		double slotWidth = (double)plotArea.Width / (double)slotCount;
		// Position of this series among the Waterfall-kind series on the same axis group; it
		// shifts each series' bar sideways within a slot.
		int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, ChartType2.Waterfall);
		if (seriesPosition == -1)
		{
			return result;
		}
		int seriesIndex = series.GetIndex();
		DataPointCollection points = series.GetSeriesCollection();
		double runningTotal = 0.0;
		PointF previousPoint = PointF.Empty;
		// With clusterCount fixed at 1 the overlap term drops out and barWidth = slotWidth / (1 +
		// gapRatio). Example: slot 100, gapRatio 0.5 gives width 66.67 and a 33.33 gap, so bar i
		// starts at 100·i + 16.67 plus the series shift.
		int clusterCount = 1;
		for (int i = 0; i < points.Count; i++)
		{
			ChartElement3 point = points.opb(i);
			float barWidth = (float)slotWidth / ((float)clusterCount - overlapRatio * (float)(clusterCount - 1) + gapRatio);
			float overlapWidth = barWidth * overlapRatio;
			float gapWidth = barWidth * gapRatio;
			float clusterOffset = (float)seriesPosition * (barWidth - overlapWidth);
			float barX = (float)slotWidth * (float)i + gapWidth / 2f + clusterOffset;
			// When points sit on boundaries, the bar moves back half a slot so it is centred on
			// its tick instead of starting there.
			if (!categoryAxis.bski() && !host.IsLegendVisible())
			{
				barX -= (float)(slotWidth / 2.0);
			}
			// On a reversed category axis the offset is measured from the right edge, and the bar
			// width is subtracted so the bar still lies inside the mirrored slot.
			if (categoryAxis.bskq())
			{
				barX = (float)plotArea.X + (float)plotArea.Width - barX - barWidth;
			}
			else
			{
				barX = (float)plotArea.X + barX;
			}
			// Null or locked points are skipped entirely: they add nothing to the total, produce
			// no record and leave the connector start where it was.
			if (point != null && !point.GetLocked())
			{
				// The running total grows by each value, but a mirrored point restarts it at its
				// own value. Example: 10, 5, then a mirrored 20 gives totals 10, 15 and 20.
				runningTotal += point.GetMargin();
				if (point.GetMirrored())
				{
					runningTotal = point.GetMargin();
				}
				double value = point.GetMargin();
				// Height is proportional to the value's share of the axis range; heights between
				// 0.02 and 1 px are raised to 1 px so small values stay visible, while near-zero
				// ones are left as they are.
				float barHeight = (float)(Math.Abs(value) / (maxValue - minValue) * (double)plotArea.Height);
				if (barHeight > 0.02f && barHeight < 1f)
				{
					barHeight = 1f;
				}
				// The top edge sits at the new running total. Example: cross 0, total 15, range
				// 100, height 300 gives offset −45, so a positive value of 5 spans 15 px down to
				// the previous total of 10. A negative value moves the bar up by its height so it
				// ends at the new total.
				float offset = (float)((crossValue - runningTotal) / (maxValue - minValue) * (double)plotArea.Height);
				float barTop = baseline + offset;
				if (value < 0.0)
				{
					barTop -= barHeight;
				}
				RectangleF barRect = new RectangleF(barX, barTop, barWidth, barHeight);
				// The label rect is copied before clipping; afterwards it follows only the top and
				// bottom clips, not the horizontal ones.
				RectangleF labelRect = new RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
				// Label size is measured with a width limit of 20% of the host width.
				SizeF labelSize = DataLabelRenderer.MeasureLabel(context, categoryAxis, allSeries, seriesIndex, i, (int)(((ChartElement)host).Width * 0.2f), i);
				// Vertical clipping keeps the bar inside the plot area; one pixel of slack is
				// allowed below before trimming starts.
				if (barRect.Y < (float)plotArea.Y)
				{
					barRect.Height -= (float)plotArea.Y - barRect.Y;
					barRect.Y = (float)plotArea.Y;
					labelRect.Y = (float)plotArea.Y;
				}
				if (barRect.Bottom > (float)(plotArea.Bottom + 1))
				{
					barRect.Height -= barRect.Bottom - (float)plotArea.Bottom;
					labelRect.Height = barRect.Height;
				}
				// A negative bar's label sits below it; if that label would pass more than 3 px
				// beyond the plot bottom, it is moved up far enough to fit with the bmix margin
				// and 3 px to spare.
				if (value < 0.0 && labelRect.Bottom + labelSize.Height > (float)(plotArea.Bottom + 3))
				{
					labelRect.Y -= labelRect.Bottom + labelSize.Height - (float)plotArea.Bottom - DataLabelRenderer.bmix - 3f;
				}
				// A bar still visible after clipping keeps a minimum height of 0.1 px, or 0.2 px
				// when IsEnabled() is false; a negative height from complete clipping is set to
				// zero.
				if (barRect.Height > 0f)
				{
					float minHeight = ((!host.IsEnabled()) ? 0.2f : 0.1f);
					if (barRect.Height < minHeight)
					{
						barRect.Height = minHeight;
					}
				}
				else if (barRect.Height < 0f)
				{
					barRect.Height = 0f;
				}
				// Only bars that touch the plot horizontally go on, and their overhang on either
				// side is trimmed.
				if (barRect.Right >= (float)plotArea.X && barRect.Left <= (float)plotArea.Right)
				{
					if (barRect.X < (float)plotArea.X)
					{
						barRect.Width -= (float)plotArea.X - barRect.X;
						barRect.X = (float)plotArea.X;
					}
					else if (barRect.Right > (float)plotArea.Right)
					{
						barRect.Width -= barRect.Right - (float)plotArea.Right;
					}
					// A bar is drawn only while its clipped width stays near a third of its full
					// width. Example: a width of 31 gives a threshold of 10, so at least 9 px must
					// remain.
					if (barRect.Width + 1f >= (barWidth - 1f) / 3f)
					{
						DrawLeaderAndLabel(context, point, barRect, baseline, valueAxis, plotArea);
						PointF connectorStart = previousPoint;
						PointF connectorEnd;
						// The connector ends on the bar's left edge. A mirrored point uses the top
						// edge for a non-negative value and the bottom edge for a negative one;
						// other points use the reverse.
						if (point.GetMirrored())
						{
							connectorEnd = ((!(value >= 0.0)) ? new PointF(barRect.X, barRect.Bottom) : new PointF(barRect.X, barRect.Y));
						}
						else
						{
							connectorEnd = ((!(value >= 0.0)) ? new PointF(barRect.X, barRect.Y) : new PointF(barRect.X, barRect.Bottom));
						}
						// The first drawn bar has an empty previousPoint, so the first connector
						// starts at the second drawn bar.
						if (!connectorStart.IsEmpty && series.aqfi().ShowConnectorLines)
						{
							bool drawn = false;
							// The series line format draws the connector when it allows it and its
							// colour is set; otherwise a pen is made from the target chart's
							// colour, or from a looked-up colour scaled by 0.75 and forced opaque.
							if (!series.aqev().axfe())
							{
								Color lineColor = series.aqev().bgxp();
								if (!lineColor.IsEmpty)
								{
									series.aqev().aohy(connectorStart, connectorEnd);
									drawn = true;
								}
							}
							if (!drawn && series.aqev().bgxn() != 0)
							{
								Color baseColor = host.GetTargetChart().cbxn().sic().bvpy().Color;
								if (!baseColor.IsEmpty)
								{
									baseColor = host.GetTargetChart().cbxn().sic().bvpy().Color;
								}
								else
								{
									baseColor = host.GetShapeRenderer().axal().anyv(StringTable.xjd(-301194328));
									baseColor = host.GetShapeRenderer().axal().anyu(baseColor, 0.75);
									baseColor = Color.FromArgb(255, baseColor);
								}
								LinePen connectorPen = new LinePen(baseColor);
								context.DrawLine(connectorPen, connectorStart, connectorEnd);
							}
						}
						// The next connector starts at this bar's right edge, at its new-total
						// side: the top for non-negative values, the bottom for negative ones.
						// Bars that are clipped away or too narrow do not move it.
						if (value >= 0.0)
						{
							previousPoint = new PointF(barRect.Right, barRect.Y);
						}
						else
						{
							previousPoint = new PointF(barRect.Right, barRect.Bottom);
						}
						object[] array = new object[5];
						// Non-negative values count as positive, except a zero whose caption
						// contains a fixed marker string.
						bool isPositive = false;
						if (value >= 0.0)
						{
							isPositive = true;
							if (value == 0.0 && point.GetCaption().IndexOf(StringTable.xjd(-301415971)) >= 0)
							{
								isPositive = false;
							}
						}
						array[0] = seriesIndex;
						array[1] = i;
						array[2] = labelRect;
						array[3] = categoryAxis;
						array[4] = isPositive;
						if (IsLabelVisible(labelRect, plotArea, point.GetLabel2(), false))
						{
							result.Add(array);
						}
					}
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Searches from the end, so among groups sharing a name the last one wins; returns null when
	/// no group's aacv() matches.
	/// </summary>
	private static CategoryGroup FindLastByName(List<CategoryGroup> groups, string name)
	{
		for (int index = groups.Count - 1; index >= 0; index--)
		{
			CategoryGroup group = groups[index];
			if (name == group.aacv())
			{
				return group;
			}
		}
		return null;
	}
	/// <summary>
	/// Lays the series out as nested cells through LayoutCalculator sized to the plot area, paints
	/// each cell, and draws group labels and cell labels inset by padding pixels.
	/// </summary>
	internal static void LayoutDataLabels(RenderContext context, ChartSeriesNode series, Rectangle plotArea)
	{
		const int padding = 4;
		LayoutCalculator layout = new LayoutCalculator();
		layout.SetWidth(plotArea.Width);
		layout.SetHeight(plotArea.Height);
		ArrayList seriesOrder = series.GetHost().GetCanvas().GetOrderedItems();
		// Multi-level layout needs both multi-level category labels and at least one ordered item;
		// otherwise a flat tree of the series is allocated.
		bool multiLevel = series.GetHost().GetTargetChart().CategoryAxis.HasMultiLevelLabels && seriesOrder.Count > 0;
		ArrayList tree;
		ArrayList groups;
		if (multiLevel)
		{
			tree = layout.AssignLevels(seriesOrder, series.aqfl());
			groups = layout.AllocateChildren(tree);
		}
		else
		{
			tree = layout.BuildTree(series.aqfl());
			groups = layout.Allocate(tree);
		}
		ArrayList leaves = groups;
		// With more than one level the allocated groups are parents, so their children (aade) are
		// flattened into the list of leaf cells.
		if (layout.atry > 1)
		{
			leaves = new ArrayList();
			for (int k = 0; k < groups.Count; k++)
			{
				CategoryGroup group = (CategoryGroup)groups[k];
				leaves.AddRange((ICollection)group.aade());
			}
		}
		new PaletteColors(null, false);
		// When there is more than one level, each leaf that has a parent is first filled and
		// outlined with its parent point's formatting. All fills are painted before any label, so
		// no label is painted over.
		if (layout.atry > 1)
		{
			for (int k = 0; k < leaves.Count; k++)
			{
				CategoryGroup leaf = (CategoryGroup)leaves[k];
				if (leaf.aacq != null)
				{
					double left = leaf.aacx() + plotArea.X;
					double top = leaf.aacy() + plotArea.Y;
					double width = leaf.aacz();
					double height = leaf.aada();
					RectangleF leafRect = new RectangleF((float)left, (float)top, (float)width, (float)height);
					ChartElement3 parentPoint = series.GetSeriesCollection().opb(leaf.aacq.aacu());
					BrushFactory3 lineFormat = parentPoint.GetLineFormat();
					FillFormat3 fillFormat = parentPoint.GetFillFormat();
					lineFormat.bxdv(leafRect);
					fillFormat.aohy(leafRect);
				}
			}
		}
		CategoryGroup lastParent = null;
		// A parent label is drawn when the parent differs from the previous leaf's. Leaves of one
		// parent that lie next to each other share one label; a parent whose leaves are split up
		// is labelled again.
		for (int k = 0; k < leaves.Count; k++)
		{
			CategoryGroup leaf = (CategoryGroup)leaves[k];
			double left = leaf.aacx() + plotArea.X;
			double top = leaf.aacy() + plotArea.Y;
			double width = leaf.aacz();
			double height = leaf.aada();
			int pointIndex = leaf.aacu();
			ChartElement3 point = series.GetSeriesCollection().opb(pointIndex);
			RectangleF cellRect = new RectangleF((float)left, (float)top, (float)width, (float)height);
			if (layout.atry > 1 && leaf.aacq != null)
			{
				ChartElement3 parentPoint = series.GetSeriesCollection().opb(leaf.aacq.aacu());
				if (!ReferenceEquals(leaf.aacq, lastParent))
				{
					lastParent = leaf.aacq;
					DataLabel3 parentLabel = parentPoint.GetLabel2();
					// The parent label's text width is the parent width minus padding on both
					// sides, and its box starts padding pixels in from the parent's top-left
					// corner.
					int parentTextWidth = (int)lastParent.aacz() - 2 * padding;
					SizeF parentSize = DataLabelRenderer.MeasureLabel(context, series.GetHost().GetPrimaryAxis(), series.GetDisplayOptions(), series.GetIndex(), lastParent.aacu(), parentTextWidth, new SizeF((float)lastParent.aacz(), (float)lastParent.aada()), true, 0);
					parentLabel.bepg().aodv = new Rectangle(DrawingUtils.RoundToInt(plotArea.X + lastParent.aacx() + padding), DrawingUtils.RoundToInt(plotArea.Y + lastParent.aacy() + padding), DrawingUtils.CeilingToInt((double)parentSize.Width), DrawingUtils.CeilingToInt((double)parentSize.Height));
					parentLabel.bepg().aebx();
					DataLabelRenderer.DrawLabel(context, series.GetHost().GetPrimaryAxis(), series.GetDisplayOptions(), series.GetIndex(), lastParent.aacu(), parentLabel.bepg().aoec, true);
				}
			}
			else
			{
				// Leaves with no parent, and every cell in a single-level layout, are painted with
				// their own point's line and fill formats.
				BrushFactory3 lineFormat = point.GetLineFormat();
				FillFormat3 fillFormat = point.GetFillFormat();
				lineFormat.bxdv(cellRect);
				fillFormat.aohy(cellRect);
			}
			DataLabel3 label = point.GetLabel2();
			// The cell label's text width is the cell width minus twice the padding.
			int textWidth = (int)cellRect.Width - 2 * padding;
			SizeF labelSize = DataLabelRenderer.MeasureLabel(context, series.GetHost().GetPrimaryAxis(), series.GetDisplayOptions(), series.GetIndex(), pointIndex, textWidth, new SizeF((float)width, (float)height));
			// A label that overshoots the cell width by less than padding is measured again with
			// the width reduced by padding. Example: a 52 px label in a 50 px cell is remeasured
			// against 46 px.
			float overflow = labelSize.Width - (float)width;
			if (width > 0.0 && overflow > 0f && overflow < padding)
			{
				labelSize = DataLabelRenderer.MeasureLabel(context, series.GetHost().GetPrimaryAxis(), series.GetDisplayOptions(), series.GetIndex(), pointIndex, textWidth, new SizeF((float)width - padding, (float)height));
			}
			// The label is anchored at the cell's bottom-left, padding pixels in from the left and
			// up from the bottom, with its size rounded up.
			Rectangle labelBounds = new Rectangle(DrawingUtils.RoundToInt(left + padding), DrawingUtils.RoundToInt((double)(cellRect.Bottom - padding - labelSize.Height)), DrawingUtils.CeilingToInt((double)labelSize.Width), DrawingUtils.CeilingToInt((double)labelSize.Height));
			// A label wider than width − padding is widened to the whole cell and moved left by
			// padding, which puts it flush with the cell's left edge; the label's own stored width
			// (bvld) is changed to match.
			if (labelBounds.Width > width - padding)
			{
				labelBounds.Width = (int)width;
				labelBounds.X -= padding;
				label.bvld.Width = labelBounds.Width;
			}
			// A label taller than height − padding is set to the full cell height and moved down
			// by padding; the label's stored height (bvld) is changed to match.
			if (labelBounds.Height > height - padding)
			{
				labelBounds.Height = (int)height;
				labelBounds.Y += padding;
				label.bvld.Height = labelBounds.Height;
			}
			// The bounds are stored and aebx() is called before aoec is read for drawing.
			label.bepg().aodv = labelBounds;
			label.bepg().aebx();
			DataLabelRenderer.DrawLabel(context, series.GetHost().GetPrimaryAxis(), series.GetDisplayOptions(), series.GetIndex(), pointIndex, label.bepg().aoec);
		}
	}
	/// <summary>
	/// Builds bars whose value, when binning is present, is the bin frequency instead of the point
	/// value. It returns label records like CreateBarLayout and can draw a cumulative line across
	/// the slot centres. A date category axis is handed to CollectGroupedShapes instead.
	/// </summary>
	internal static ArrayList CreateLinePoints(RenderContext context, ChartSeriesNode series, Rectangle plotArea, float baseline, double crossValue, int categoryCount)
	{
		ChartTitle host = series.GetHost();
		ColumnBinning binning = host.bugo;
		FormatConditionList allSeries = host.GetCanvas();
		AxisGroup axisGroup = series.aqgv();
		bool isPareto = series.GetChartType() == ChartType2.Pareto;
		int clusterCount;
		ChartAxisScale categoryAxis;
		ChartAxisScale valueAxis;
		if (axisGroup == AxisGroup.Primary)
		{
			categoryAxis = host.GetPrimaryAxis();
			valueAxis = host.GetTitleAxis();
			clusterCount = allSeries.CountVisible(AxisGroup.Primary);
		}
		else
		{
			categoryAxis = host.GetSecondaryAxis();
			valueAxis = host.GetValueAxis();
			clusterCount = allSeries.CountVisible(AxisGroup.Secondary);
		}
		if (categoryAxis.bskl() == AxisKind.Date)
		{
			return CollectGroupedShapes(context, series, plotArea, baseline, crossValue);
		}
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		crossValue = ((!valueAxis.bskp()) ? crossValue : valueAxis.bsjt(crossValue));
		float overlapRatio = (float)series.GetBarGap() / 100f;
		float gapRatio = (float)series.GetOpacity() / 100f;
		ArrayList result = new ArrayList();
		float slotCount = 0f;
		// With binning the number of slots comes from the bin count rather than the category
		// count.
		int pointCount = ((binning == null) ? categoryCount : binning.BinCount);
		if (categoryAxis.bshz)
		{
			pointCount = (int)categoryAxis.bskw();
		}
		if (categoryAxis.bski() || host.IsLegendVisible())
		{
			slotCount = pointCount;
		}
		else
		{
			slotCount = pointCount - 1;
			if (slotCount == 0f)
			{
				slotCount = 1f;
			}
			if (categoryAxis.bidk)
			{
				slotCount += 0.5f;
			}
		}
		double slotWidth = (double)plotArea.Width / (double)slotCount;
		int seriesPosition = allSeries.IndexOfWithKind(series, axisGroup, series.GetChartType());
		if (seriesPosition == -1)
		{
			return result;
		}
		int seriesIndex = series.GetIndex();
		IList items = series.GetSeriesCollection().opg();
		double total = 0.0;
		// For Pareto with binning the denominator is the sum of the frequencies; otherwise it is
		// the series collection's opf() value.
		if (isPareto && binning != null)
		{
			for (int k = 0; k < binning.Frequencies.Length; k++)
			{
				total += binning.Frequencies[k];
			}
		}
		else
		{
			total = series.GetSeriesCollection().opf();
		}
		double cumulative = 0.0;
		ArrayList pathPoints = new ArrayList();
		// Bar width is computed as for a single bar per slot, using the same formula as
		// CreateBarLayout.
		clusterCount = 1;
		// With binning the loop runs over the bins but still reads items[i], so the item list must
		// hold at least BinCount entries.
		int itemCount = ((binning == null) ? items.Count : binning.BinCount);
		for (int i = 0; i < itemCount; i++)
		{
			ChartElement3 point = (ChartElement3)items[i];
			float barWidth = (float)slotWidth / ((float)clusterCount - overlapRatio * (float)(clusterCount - 1) + gapRatio);
			float overlapWidth = barWidth * overlapRatio;
			float gapWidth = barWidth * gapRatio;
			float clusterOffset = (float)seriesPosition * (barWidth - overlapWidth);
			float barX = (float)slotWidth * (float)i + gapWidth / 2f + clusterOffset;
			if (!categoryAxis.bski() && !host.IsLegendVisible())
			{
				barX -= (float)(slotWidth / 2.0);
			}
			if (categoryAxis.bskq())
			{
				barX = (float)plotArea.X + (float)plotArea.Width - barX - barWidth;
			}
			else
			{
				barX = (float)plotArea.X + barX;
			}
			if (point != null && !point.GetLocked())
			{
				// The cumulative increment is the point value, but for Pareto with binning it is
				// the bin frequency.
				double increment = point.GetMargin();
				if (isPareto && binning != null)
				{
					increment = binning.Frequencies[i];
				}
				double value = ((binning == null) ? point.GetMargin() : binning.Frequencies[i]);
				// Bars always rise from the baseline by the absolute value; the sign affects only
				// the isPositive flag in the record.
				float barHeight = (float)(Math.Abs(value) / (maxValue - minValue) * (double)plotArea.Height);
				float barTop = baseline - barHeight;
				RectangleF barRect = new RectangleF(barX, barTop, barWidth, barHeight);
				// The label rect keeps the unclipped bar size.
				RectangleF labelRect = new RectangleF(barRect.X, barRect.Y, barRect.Width, barRect.Height);
				if (barRect.Y < (float)plotArea.Y)
				{
					barRect.Height -= (float)plotArea.Y - barRect.Y;
					barRect.Y = (float)plotArea.Y;
				}
				if (barRect.Bottom > (float)(plotArea.Bottom + 1))
				{
					barRect.Height -= barRect.Bottom - (float)plotArea.Bottom;
				}
				if (barRect.Right >= (float)plotArea.X && barRect.Left <= (float)plotArea.Right)
				{
					if (barRect.X < (float)plotArea.X)
					{
						barRect.Width -= (float)plotArea.X - barRect.X;
						barRect.X = (float)plotArea.X;
					}
					else if (barRect.Right > (float)plotArea.Right)
					{
						barRect.Width -= barRect.Right - (float)plotArea.Right;
					}
					if (barRect.Width + 1f >= (barWidth - 1f) / 3f)
					{
						DrawLeaderAndLabel(context, point, barRect, baseline, valueAxis, plotArea);
						object[] array = new object[5] { seriesIndex, point.GetIndex(), labelRect, categoryAxis, value >= 0.0 };
						if (IsLabelVisible(labelRect, plotArea, point.GetLabel2(), isPareto))
						{
							result.Add(array);
						}
					}
				}
				// The cumulative point is added for every non-null, unlocked item, even when its
				// bar was clipped or too narrow. Example: frequencies 5, 3, 2 over a 200 px plot
				// give heights of 100, 160 and 200 at the slot centres.
				cumulative += increment;
				// A zero total keeps every point on the baseline instead of dividing by zero.
				float cumulativeHeight = ((total != 0.0) ? ((float)(cumulative / total * (double)plotArea.Height)) : 0f);
				float pointX = (float)plotArea.X + (float)slotWidth * (float)i + (float)(slotWidth / 2.0);
				float pointY = baseline - cumulativeHeight;
				PointF item = new PointF(pointX, pointY);
				pathPoints.Add(item);
			}
		}
		// The line is drawn with anti-aliasing inside a saved graphics state, and the state is
		// restored afterwards so the smoothing setting does not carry into later drawing.
		if (series.aqez())
		{
			GraphicsState savedState = context.Save();
			context.ApplySmoothing(SmoothingMode.AntiAlias, true);
			GraphicsPath path = new GraphicsPath();
			path.AddLines(ToPointArray((IList)pathPoints));
			series.secondaryAxis().aohy(path);
			path.Dispose();
			context.RestoreState(savedState);
		}
		return result;
	}
	/// <summary>
	/// Positions one bar per series in each category across the whole chart, using spans and depth
	/// taken from GetHeaderText(). It draws each bar and returns records of [series index, point
	/// index, label point, isPositive, anchor point].
	/// </summary>
	internal static ArrayList CreateBarPositions(RenderContext context, ChartTitle host, float baseline, double crossValue, int categoryCount)
	{
		FormatConditionList allSeries = host.GetCanvas();
		int seriesCount = allSeries.Count;
		ChartAxisScale valueAxis = host.GetTitleAxis();
		ChartAxisScale categoryAxis = host.GetPrimaryAxis();
		if (categoryAxis.bskl() == AxisKind.Date)
		{
			return CreateStackedBarPositions(context, host, baseline, crossValue);
		}
		ArrayList result = new ArrayList();
		// Each category receives an equal share of the horizontal span; the bar width depends on
		// both the category count and the series count.
		float categoryWidth = host.GetHeaderText().alqv() / categoryCount;
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		crossValue = ((!valueAxis.bskp()) ? crossValue : valueAxis.bsjt(crossValue));
		float barWidth = host.GetHeaderText().alqr(false, categoryCount, seriesCount);
		float barDepth = host.GetHeaderText().alqz();
		float gapWidth = barWidth * host.GetPaddingTop() / 100f;
		for (int i = 0; i < categoryCount; i++)
		{
			int category = i;
			// A rotation above 180 reverses the order in which categories and series are visited;
			// positions still come from the same indices, so only the drawing order changes.
			if (host.GetRotation() > 180)
			{
				category = categoryCount - 1 - i;
			}
			IList seriesList = allSeries.GetSortedCopy();
			double scale = 1.0;
			for (int j = 0; j < seriesList.Count; j++)
			{
				int seriesPosition = j;
				if (host.GetRotation() > 180)
				{
					seriesPosition = seriesList.Count - 1 - j;
				}
				ChartSeriesNode current = (ChartSeriesNode)seriesList[seriesPosition];
				int seriesIndex = current.GetIndex();
				float seriesOffset = seriesPosition * barWidth;
				float barX = categoryWidth * (float)category + gapWidth / 2f + seriesOffset;
				barX = host.GetHeaderText().alqt() + barX;
				DataPointCollection points = current.GetSeriesCollection();
				int pointIndex = category;
				// On a reversed category axis the point is read from the mirrored index while the
				// bar keeps its slot position.
				if (categoryAxis.bskq())
				{
					pointIndex = categoryCount - 1 - category;
				}
				ChartElement3 point = points.opb(pointIndex);
				if (point == null || point.GetLocked())
				{
					continue;
				}
				// Height runs from the cross value to the transformed value, and is negative for
				// values above it because screen y grows downward. Example: cross 0, value 25,
				// range 100, span 200 gives −50, so the top is 50 px above the baseline. A
				// reversed value axis flips the sign.
				double value = valueAxis.bsjs(point.GetMargin());
				float barHeight = (float)(DrawingUtils.SubtractWithPrecision(crossValue, value) / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
				if (valueAxis.bskq())
				{
					barHeight = 0f - barHeight;
				}
				// The scale is reset for each category and passed by reference through every
				// series in that category.
				DrawScaledSeries(context, point, host, barX, barWidth, barDepth, baseline, barHeight, double.NaN, ref scale);
				// A bar extending downward from the baseline (positive height) is flagged as not
				// positive.
				bool isPositive = true;
				if (DrawingUtils.SubtractWithPrecision((double)barHeight, 0.0) > 0.0)
				{
					isPositive = false;
				}
				// The label point is the projected centre of the bar's top face, at the bar's
				// depth.
				PointF labelPoint = RadialPoint(host, barX + barWidth / 2f, barDepth, baseline + barHeight);
				PointF anchorPoint = RadialPoint(host, barX + barWidth / 2f, barDepth, baseline + barHeight);
				object[] array = new object[5] { seriesIndex, pointIndex, labelPoint, isPositive, anchorPoint };
				result.Add(array);
			}
		}
		return result;
	}
	/// <summary>
	/// Variant for date category axes: the axis range is split into periods of the base unit, and
	/// each labelled date is placed at its period offset from the axis minimum instead of at its
	/// category index.
	/// </summary>
	private static ArrayList CreateStackedBarPositions(RenderContext context, ChartTitle host, float baseline, double crossValue)
	{
		FormatConditionList allSeries = host.GetCanvas();
		int seriesCount = allSeries.Count;
		ChartAxisScale valueAxis = host.GetTitleAxis();
		ChartAxisScale categoryAxis = host.GetPrimaryAxis();
		ArrayList result = new ArrayList();
		int axisMax = (int)categoryAxis.bskw();
		int axisMin = (int)categoryAxis.bsla();
		AxisScale baseUnit = categoryAxis.bskk();
		// One is added so both ends count. Example: with a daily unit, a maximum 10 days after the
		// minimum gives 11 periods, and a point 3 days after the minimum sits 3 period widths in.
		int periodCount = AxisPainter.DateDifference(baseUnit, axisMax, axisMin, host.IsEnabledFlag()) + 1;
		float periodWidth = host.GetHeaderText().alqv() / (float)periodCount;
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		crossValue = ((!valueAxis.bskp()) ? crossValue : valueAxis.bsjt(crossValue));
		float barWidth = host.GetHeaderText().alqr(false, periodCount, seriesCount);
		float barDepth = host.GetHeaderText().alqz();
		float gapWidth = barWidth * host.GetPaddingTop() / 100f;
		IndexList labelIndices = AxisTickCalculator.CollectLabelIndices(host.GetCanvas().GetOrderedItems(), host.IsEnabledFlag());
		int labelCount = labelIndices.lxt();
		for (int i = 0; i < labelCount; i++)
		{
			int category = i;
			if (host.GetRotation() > 180)
			{
				category = labelCount - 1 - i;
			}
			int periodStart = labelIndices[category];
			// Each label date is truncated to the start of its period before its offset is
			// measured, so dates inside the same period line up.
			periodStart = AxisPainter.TruncateToPeriodStart(baseUnit, periodStart, host.IsEnabledFlag());
			int periodOffset = AxisPainter.DateDifference(baseUnit, periodStart, (int)categoryAxis.bsla(), host.IsEnabledFlag());
			float categoryX = (float)(periodWidth * periodOffset);
			categoryX += host.GetHeaderText().alqt() + gapWidth / 2f;
			IList seriesList = allSeries.GetSortedCopy();
			double scale = 1.0;
			for (int j = 0; j < seriesList.Count; j++)
			{
				int seriesPosition = j;
				if (host.GetRotation() > 180)
				{
					seriesPosition = seriesList.Count - 1 - j;
				}
				ChartSeriesNode current = (ChartSeriesNode)seriesList[seriesPosition];
				int seriesIndex = current.GetIndex();
				float seriesOffset = (float)seriesPosition * barWidth;
				float barX = categoryX + seriesOffset;
				DataPointCollection points = current.GetSeriesCollection();
				int pointIndex = category;
				if (categoryAxis.bskq())
				{
					pointIndex = labelCount - 1 - category;
				}
				ChartElement3 point = points.opb(pointIndex);
				if (point == null || point.GetLocked())
				{
					continue;
				}
				double value = valueAxis.bsjs(point.GetMargin());
				float barHeight = (float)(DrawingUtils.SubtractWithPrecision(crossValue, value) / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
				if (valueAxis.bskq())
				{
					barHeight = 0f - barHeight;
				}
				DrawScaledSeries(context, point, host, barX, barWidth, barDepth, baseline, barHeight, double.NaN, ref scale);
				bool isPositive = true;
				if (DrawingUtils.SubtractWithPrecision((double)barHeight, 0.0) > 0.0)
				{
					isPositive = false;
				}
				PointF labelPoint = RadialPoint(host, barX + barWidth / 2f, barDepth, baseline + barHeight);
				PointF anchorPoint = RadialPoint(host, barX + barWidth / 2f, barDepth, baseline + barHeight);
				object[] array = new object[5] { seriesIndex, pointIndex, labelPoint, isPositive, anchorPoint };
				result.Add(array);
			}
		}
		return result;
	}
	/// <summary>
	/// Stacks the series in each category into one column, draws the segments in value order, and
	/// returns records of [series index, point index, edge point, left point, right point] for the
	/// labels.
	/// </summary>
	internal static ArrayList CreateBarSegments(RenderContext context, ChartTitle host, double crossValue, int categoryCount)
	{
		FormatConditionList allSeries = host.GetCanvas();
		ChartAxisScale valueAxis = host.GetTitleAxis();
		ChartAxisScale categoryAxis = host.GetPrimaryAxis();
		ArrayList seriesList = allSeries.GetSortedCopy();
		// With sign pattern 1 the stack starts from the axis minimum, with 2 from the axis
		// maximum, and otherwise from zero.
		int signPattern = AxisTickCalculator.GetSignPattern(seriesList);
		double baseValue = 0.0;
		if (signPattern == 1)
		{
			baseValue = valueAxis.bsla();
		}
		else if (signPattern == 2)
		{
			baseValue = valueAxis.bskw();
		}
		float baselineY = 0f;
		// The baseline is the bottom edge (alqu) raised by baseValue's share of the height,
		// measured from the axis minimum, or from the maximum on a reversed axis. Example: range
		// −50..50, base 0, height 200, bottom 300 gives a baseline of 200.
		baselineY = ((!host.GetTitleAxis().bskq()) ? (host.GetHeaderText().alqu() - (float)Math.Abs((valueAxis.bsla() - baseValue) / (float)(valueAxis.bskw() - valueAxis.bsla())) * host.GetHeaderText().alqx()) : (host.GetHeaderText().alqu() - (float)Math.Abs((valueAxis.bskw() - baseValue) / (float)(valueAxis.bskw() - valueAxis.bsla())) * host.GetHeaderText().alqx()));
		if (categoryAxis.bskl() == AxisKind.Date)
		{
			return CreateStackedSegments(context, host, baselineY, crossValue, signPattern, baseValue);
		}
		ArrayList result = new ArrayList();
		float categoryWidth = host.GetHeaderText().alqv() / (float)categoryCount;
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		// All series share one column, so the bar width is computed for a single series.
		float barWidth = host.GetHeaderText().alqr(false, categoryCount, 1);
		float barDepth = host.GetHeaderText().alqz();
		float gapWidth = barWidth * host.GetPaddingTop() / 100f;
		for (int i = 0; i < categoryCount; i++)
		{
			int category = i;
			if (host.GetRotation() > 180)
			{
				category = categoryCount - 1 - i;
			}
			float barX = host.GetHeaderText().alqt() + categoryWidth * (float)category + gapWidth / 2f;
			ArrayList segments = new ArrayList();
			for (int j = 0; j < seriesList.Count; j++)
			{
				ChartSeriesNode current = (ChartSeriesNode)seriesList[j];
				int seriesIndex = current.GetIndex();
				DataPointCollection points = current.GetSeriesCollection();
				int pointIndex = category;
				if (categoryAxis.bskq())
				{
					pointIndex = categoryCount - 1 - category;
				}
				ChartElement3 point = points.opb(pointIndex);
				if (point == null || point.GetLocked())
				{
					continue;
				}
				double value = point.GetMargin();
				// Segments whose value cannot be placed are skipped; otherwise stackedValue
				// receives the running top of the stack up to this series.
				if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out var stackedValue, seriesList, j, pointIndex, valueAxis.bskw(), valueAxis.bsla()))
				{
					// For the first series only, the value is measured from baseValue so the stack
					// begins at the axis bound chosen above.
					if (signPattern == 1 && j == 0)
					{
						value -= baseValue;
					}
					else if (signPattern == 2 && j == 0)
					{
						value -= baseValue;
					}
					// On a normal axis, top is the segment's lower end and height is negative
					// upward. Example: base 0, range 100, span 200, baseline 300; A=20 spans
					// 300→260, then B=30 (stacked 50) spans 260→200.
					float segmentHeight = (float)(value / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
					float stackedHeight = (float)((stackedValue - baseValue) / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
					float segmentTop;
					if (valueAxis.bskq())
					{
						segmentTop = baselineY + (stackedHeight - segmentHeight);
					}
					else
					{
						segmentTop = baselineY - (stackedHeight - segmentHeight);
						segmentHeight = 0f - segmentHeight;
					}
					float segmentBottom = segmentTop + segmentHeight;
					// Both ends are clamped to the plot's vertical span and the height is
					// recomputed, so segments past the axis limits are cut off at the edge.
					if (segmentTop > host.GetHeaderText().alqu())
					{
						segmentTop = host.GetHeaderText().alqu();
					}
					if (segmentTop < host.GetHeaderText().alqu() - host.GetHeaderText().alqx())
					{
						segmentTop = host.GetHeaderText().alqu() - host.GetHeaderText().alqx();
					}
					if (segmentBottom > host.GetHeaderText().alqu())
					{
						segmentBottom = host.GetHeaderText().alqu();
					}
					if (segmentBottom < host.GetHeaderText().alqu() - host.GetHeaderText().alqx())
					{
						segmentBottom = host.GetHeaderText().alqu() - host.GetHeaderText().alqx();
					}
					segmentHeight = segmentBottom - segmentTop;
					object[] array = new object[5] { point, barX, segmentTop, segmentHeight, stackedValue };
					// Segments are collected in value order and drawn only after every series of
					// the category is placed, sharing one scale.
					InsertSortedBar(value, array, segments, valueAxis);
					// Label anchors: an edge point on the segment, and left/right points at the
					// column's two sides at half the segment height above the baseline, placed at
					// the front plane when aqfr() is set.
					PointF edgePoint = SliceEdgePoint(host, barX, barWidth, barDepth, segmentTop, segmentHeight);
					float labelDepth = barDepth;
					if (current.aqfr())
					{
						labelDepth = 0f;
					}
					PointF leftPoint = RadialPoint(host, barX, labelDepth, baselineY + segmentHeight / 2f);
					PointF rightPoint = RadialPoint(host, barX + barWidth, labelDepth, baselineY + segmentHeight / 2f);
					// With no rotation, the last series' side points take the edge point's height.
					if (j == seriesList.Count - 1 && host.GetRotation() == 0)
					{
						leftPoint.Y = edgePoint.Y;
						rightPoint.Y = edgePoint.Y;
					}
					object[] array2 = new object[5] { seriesIndex, pointIndex, edgePoint, leftPoint, rightPoint };
					result.Add(array2);
				}
			}
			double scale = 1.0;
			for (int k = 0; k < segments.Count; k++)
			{
				object[] segment = (object[])segments[k];
				ChartElement3 segmentPoint = (ChartElement3)segment[0];
				DrawScaledSeries(context, segmentPoint, host, (float)segment[1], barWidth, barDepth, (float)segment[2], (float)segment[3], (double)segment[4], ref scale);
			}
			segments.Clear();
		}
		return result;
	}
	/// <summary>
	/// Date-axis variant of CreateBarSegments: each column is placed at its labelled date's period
	/// offset, while the stacking, clamping, ordering and drawing steps are the same.
	/// </summary>
	private static ArrayList CreateStackedSegments(RenderContext context, ChartTitle host, float baselineY, double crossValue, int signPattern, double baseValue)
	{
		FormatConditionList allSeries = host.GetCanvas();
		ChartAxisScale valueAxis = host.GetTitleAxis();
		ChartAxisScale categoryAxis = host.GetPrimaryAxis();
		ArrayList result = new ArrayList();
		int axisMax = (int)categoryAxis.bskw();
		int axisMin = (int)categoryAxis.bsla();
		AxisScale baseUnit = categoryAxis.bskk();
		int periodCount = AxisPainter.DateDifference(baseUnit, axisMax, axisMin, host.IsEnabledFlag()) + 1;
		float periodWidth = host.GetHeaderText().alqv() / (float)periodCount;
		double maxValue = (!valueAxis.bskp()) ? valueAxis.bskw() : valueAxis.bsjt(valueAxis.bskw());
		double minValue = (!valueAxis.bskp()) ? valueAxis.bsla() : valueAxis.bsjt(valueAxis.bsla());
		float barWidth = host.GetHeaderText().alqr(false, periodCount, 1);
		float barDepth = host.GetHeaderText().alqz();
		float gapWidth = barWidth * host.GetPaddingTop() / 100f;
		IndexList labelIndices = AxisTickCalculator.CollectLabelIndices(host.GetCanvas().GetOrderedItems(), host.IsEnabledFlag());
		int labelCount = labelIndices.lxt();
		for (int i = 0; i < labelCount; i++)
		{
			int category = i;
			if (host.GetRotation() > 180)
			{
				category = labelCount - 1 - i;
			}
			int periodStart = labelIndices[category];
			periodStart = AxisPainter.TruncateToPeriodStart(baseUnit, periodStart, host.IsEnabledFlag());
			// The offset counts whole periods from the axis minimum to the truncated label date,
			// and that count sets the column's x position.
			int periodOffset = AxisPainter.DateDifference(baseUnit, periodStart, (int)categoryAxis.bsla(), host.IsEnabledFlag());
			float periodX = (float)(periodWidth * periodOffset);
			float barX = host.GetHeaderText().alqt() + gapWidth / 2f + periodX;
			ArrayList segments = new ArrayList();
			IList seriesList = allSeries.GetSortedCopy();
			for (int j = 0; j < seriesList.Count; j++)
			{
				ChartSeriesNode current = (ChartSeriesNode)seriesList[j];
				int seriesIndex = current.GetIndex();
				DataPointCollection points = current.GetSeriesCollection();
				int pointIndex = category;
				if (categoryAxis.bskq())
				{
					pointIndex = labelCount - 1 - category;
				}
				ChartElement3 point = points.opb(pointIndex);
				if (point == null || point.GetLocked())
				{
					continue;
				}
				double value = point.GetMargin();
				if (GeometryHelpers.TryDistributeDeltaByRatio(ref value, out var stackedValue, seriesList, j, pointIndex, valueAxis.bskw(), valueAxis.bsla()))
				{
					if (signPattern == 1 && j == 0)
					{
						value -= baseValue;
					}
					else if (signPattern == 2 && j == 0)
					{
						value -= baseValue;
					}
					float segmentHeight = (float)(value / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
					float stackedHeight = (float)((stackedValue - baseValue) / (maxValue - minValue) * (double)host.GetHeaderText().alqx());
					float segmentTop;
					if (valueAxis.bskq())
					{
						segmentTop = baselineY + (stackedHeight - segmentHeight);
					}
					else
					{
						segmentTop = baselineY - (stackedHeight - segmentHeight);
						segmentHeight = 0f - segmentHeight;
					}
					float segmentBottom = segmentTop + segmentHeight;
					if (segmentTop > host.GetHeaderText().alqu())
					{
						segmentTop = host.GetHeaderText().alqu();
					}
					if (segmentTop < host.GetHeaderText().alqu() - host.GetHeaderText().alqx())
					{
						segmentTop = host.GetHeaderText().alqu() - host.GetHeaderText().alqx();
					}
					if (segmentBottom > host.GetHeaderText().alqu())
					{
						segmentBottom = host.GetHeaderText().alqu();
					}
					if (segmentBottom < host.GetHeaderText().alqu() - host.GetHeaderText().alqx())
					{
						segmentBottom = host.GetHeaderText().alqu() - host.GetHeaderText().alqx();
					}
					segmentHeight = segmentBottom - segmentTop;
					object[] array = new object[5] { point, barX, segmentTop, segmentHeight, stackedValue };
					InsertSortedBar(value, array, segments, valueAxis);
					PointF edgePoint = SliceEdgePoint(host, barX, barWidth, barDepth, segmentTop, segmentHeight);
					float labelDepth = barDepth;
					if (current.aqfr())
					{
						labelDepth = 0f;
					}
					PointF leftPoint = RadialPoint(host, barX, labelDepth, baselineY + segmentHeight / 2f);
					PointF rightPoint = RadialPoint(host, barX + barWidth, labelDepth, baselineY + segmentHeight / 2f);
					object[] array2 = new object[5] { seriesIndex, pointIndex, edgePoint, leftPoint, rightPoint };
					result.Add(array2);
				}
			}
			double scale = 1.0;
			for (int k = 0; k < segments.Count; k++)
			{
				object[] segment = (object[])segments[k];
				ChartElement3 segmentPoint = (ChartElement3)segment[0];
				DrawScaledSeries(context, segmentPoint, host, (float)segment[1], barWidth, barDepth, (float)segment[2], (float)segment[3], (double)segment[4], ref scale);
			}
			segments.Clear();
		}
		return result;
	}
}
