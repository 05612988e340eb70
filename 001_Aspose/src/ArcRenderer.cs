/*
 * Lays out, draws and labels column-chart bars, and draws the connecting lines of line-type
 * series. LayoutColumns handles ordinary categories and hands date category axes to
 * LayoutDateColumns. Both size each bar from its category slot and the series' place in the group,
 * clip it to the plot area, draw it with DrawColumn and return an ArrayList of five-element label
 * records. DrawColumnLabels must run after layout, because it reads those records to place each
 * data label. DrawSeriesLines breaks a series' points into runs at gaps and passes each run to
 * DrawLineSegments (curves, clip-aware tension) or DrawPointPolyline (straight paths split at
 * sharp turns).
 */
using System;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;

internal partial struct ArcRenderer
{
	/// <summary>
	/// Returns one object[5] per drawn or zero-height bar: series index, point index, unclipped
	/// rectangle, category axis and an above-baseline flag. The list is empty when the series has
	/// no column slot in its axis group.
	/// </summary>
	internal static System.Collections.ArrayList LayoutColumns(RenderContext context, ChartSeries series, System.Drawing.Rectangle plotArea, float baseline, double baseValue, int categoryCount)
	{
		SheetComponentSet valueAxis;
		ChartContext2 chart = series.azaz();
		SeriesCollection2 seriesCollection = chart.bldj();
		AxisGroup axisGroup = series.aqgv();
		SheetComponentSet categoryAxis;
		int seriesCount;
		if (axisGroup == AxisGroup.PRIMARY)
		{
			categoryAxis = chart.bldd();
			valueAxis = chart.bldl();
			seriesCount = seriesCollection.bqam(AxisGroup.PRIMARY);
		}
		else
		{
			categoryAxis = chart.blde();
			valueAxis = chart.bldm();
			seriesCount = seriesCollection.bqam(AxisGroup.SECONDARY);
		}
		// Date category axes use date arithmetic for slot positions, so the whole layout is
		// delegated and none of the code below runs.
		if (categoryAxis.bskl() == AxisKind.DATE)
		{
			return LayoutDateColumns(context, series, plotArea, baseline, baseValue);
		}
		// When bskp() is true, the axis bounds and, below, baseValue all go through Log10Safe, so
		// bar heights are computed in that space; point values are not converted.
		double axisMax = ((!valueAxis.bskp()) ? valueAxis.bskw() : DrawingUtils.Log10Safe(valueAxis.bskw()));
		double axisMin = ((!valueAxis.bskp()) ? valueAxis.bsla() : DrawingUtils.Log10Safe(valueAxis.bsla()));
		if (valueAxis.bskp())
		{
			baseValue = DrawingUtils.Log10Safe(baseValue);
		}
		// Fallbacks used when bqan returns null: no overlap, and a gap of 1.5 bar widths.
		// Otherwise the two percentages are divided by 100.
		float overlap = 0f;
		float gapWidth = 1.5f;
		DataPoint groupPoint = chart.bldj().bqan(axisGroup);
		if (groupPoint != null)
		{
			overlap = (float)groupPoint.GetBarGap() / 100f;
			gapWidth = (float)groupPoint.GetOpacity() / 100f;
		}
		int slotCount = 0;
		int categoryTotal = categoryCount;
		if (categoryAxis.bshz)
		{
			categoryTotal = (int)categoryAxis.bskw();
		}
		// With bski() or a visible legend, each category gets a full slot. Otherwise there are
		// categoryTotal - 1 slots and bars are later shifted back half a slot so they centre on
		// slot boundaries. The clamp to 1 stops a single category from dividing by zero.
		if (categoryAxis.bski() || chart.IsLegendVisible())
		{
			slotCount = categoryTotal;
		}
		else
		{
			slotCount = categoryTotal - 1;
			if (slotCount == 0)
			{
				slotCount = 1;
			}
		}
		double slotWidth = (double)plotArea.Width / (double)slotCount;
		System.Collections.ArrayList layouts = new System.Collections.ArrayList();
		// seriesSlot is this series' position among the column series of the same axis group, and
		// it sets the bar's sideways offset within a slot.
		int seriesSlot = seriesCollection.bqam((DataPoint)series, axisGroup, new ChartType2[] { ChartType2.COLUMN });
		if (seriesSlot == -1)
		{
			return layouts;
		}
		int seriesIndex = series.GetIndex();
		EntryCollection9 points = series.azbe();
		for (int j = 0; j < points.Count; j++)
		{
			ChartBuilder point = points.ItemAt(j);
			// The slot holds seriesCount bars less the overlapped parts, plus one gap. Example:
			// slotWidth 100, two series, overlap 0, gap 1.5 gives barWidth 100 / 3.5 = 28.57 and
			// gapSpace 42.86. That puts series 0 at 21.43 and series 1 at 50, leaving 21.43 on the
			// right.
			float barWidth = (float)slotWidth / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
			float overlapWidth = barWidth * overlap;
			float gapSpace = barWidth * gapWidth;
			float seriesOffset = (float)seriesSlot * (barWidth - overlapWidth);
			float barX = (float)slotWidth * (float)j + gapSpace / 2f + seriesOffset;
			if (!categoryAxis.bski() && !chart.IsLegendVisible())
			{
				barX -= (float)(slotWidth / 2.0);
			}
			// When bskq() is true on the category axis, X is mirrored from the right edge, and
			// barWidth is subtracted so the bar still extends rightward from barX.
			barX = ((!categoryAxis.bskq()) ? ((float)plotArea.X + barX) : ((float)plotArea.X + (float)plotArea.Width - barX - barWidth));
			// Null and locked points are skipped only after X is known; they get no rectangle, no
			// error bars and no label record.
			if (point == null || point.GetLocked())
			{
				continue;
			}
			double pointValue = point.GetMargin();
			// Signed pixel height: negative means the value lies beyond baseValue. Example: base
			// 0, value 50, axis 0..100, plot height 200 gives -100.
			float barHeight = (float)((baseValue - pointValue) / (axisMax - axisMin) * (double)plotArea.Height);
			bool isZeroHeight = false;
			// Zero-height bars are not drawn, but they still produce a label record so a label can
			// appear at the baseline.
			if (barHeight == 0f)
			{
				isZeroHeight = true;
			}
			DataLabel4 errorBars = series.azba();
			// Error-bar lengths use the same value-to-pixel scale as the bar. FIXED uses vgb() in
			// both directions. PERCENTAGE takes vgb() percent of the point value (10 of 50 gives
			// 5). CUSTOM reads per-point values from vgd() and vge(), and indexes past either list
			// give 0.
			if (errorBars != null && errorBars.vgc() != Alignment.TRADITIONAL)
			{
				PointF anchor = new PointF(barX + barWidth / 2f, baseline);
				double plusValue = 0.0;
				double minusValue = 0.0;
				float plusLength = 0f;
				float minusLength = 0f;
				if (errorBars != null)
				{
					switch (errorBars.vgf())
					{
					case LabelValueMode.FIXED:
						plusValue = errorBars.vgb();
						minusValue = plusValue;
						break;
					case LabelValueMode.PERCENTAGE:
						plusValue = errorBars.vgb() * pointValue / 100.0;
						minusValue = plusValue;
						break;
					case LabelValueMode.CUSTOM:
						plusValue = ((errorBars.vgd().Count <= j) ? 0.0 : errorBars.vfx(errorBars.vgd()[j]));
						minusValue = ((errorBars.vge().Count <= j) ? 0.0 : errorBars.vfx(errorBars.vge()[j]));
						break;
					}
					plusLength = (float)plusValue / (float)(axisMax - axisMin) * (float)plotArea.Height;
					minusLength = (float)minusValue / (float)(axisMax - axisMin) * (float)plotArea.Height;
					// barHeight is still signed here, so the anchor moves from the baseline to the
					// value end of the bar whatever the bar's direction.
					if (!valueAxis.bskq())
					{
						anchor.Y += barHeight;
					}
					else
					{
						anchor.Y -= barHeight;
					}
				}
				errorBars.vfx(anchor, plusLength, minusLength);
			}
			float barTop = baseline;
			// Normalises to a positive height and a top edge. On a non-bskq axis, a negative
			// height grows upward from the baseline and a positive one hangs below it. On a bskq
			// axis the directions swap.
			if (!valueAxis.bskq())
			{
				if (barHeight < 0f)
				{
					barHeight = 0f - barHeight;
					barTop -= barHeight;
				}
			}
			else if (barHeight < 0f)
			{
				barHeight = 0f - barHeight;
			}
			else
			{
				barTop -= barHeight;
			}
			// The extra pixel of height joins the bar to the baseline. fullRect keeps the
			// unclipped bar so labels are placed against the whole bar even when part is clipped.
			RectangleF clipped = new RectangleF(barX, barTop, barWidth, barHeight + 1f);
			RectangleF fullRect = new RectangleF(clipped.X, clipped.Y, clipped.Width, clipped.Height);
			if (clipped.Y < (float)plotArea.Y)
			{
				clipped.Height -= (float)plotArea.Y - clipped.Y;
				clipped.Y = plotArea.Y;
			}
			// The bottom allows one pixel beyond the plot area, matching the extra pixel of height
			// added above.
			if (clipped.Bottom > (float)(plotArea.Bottom + 1))
			{
				clipped.Height -= clipped.Bottom - (float)plotArea.Bottom;
			}
			// A bar lying wholly left or right of the plot area is dropped: it is not drawn and
			// gets no label record.
			if (!(clipped.Right < (float)plotArea.X) && !(clipped.Left > (float)plotArea.Right))
			{
				if (clipped.X < (float)plotArea.X)
				{
					clipped.Width -= (float)plotArea.X - clipped.X;
					clipped.X = plotArea.X;
				}
				else if (clipped.Right > (float)plotArea.Right)
				{
					clipped.Width -= clipped.Right - (float)plotArea.Right;
				}
				// Drops bars clipped to under about a third of their width. Example: barWidth 28
				// gives a threshold of 9, so a clipped width of 7 (7 + 1 = 8) is skipped.
				if (!(clipped.Width + 1f < (barWidth - 1f) / 3f))
				{
					if (!isZeroHeight)
					{
						DrawColumn(context, point, clipped, chart.bldc(series.aqhm()).aols(seriesIndex), baseline, valueAxis);
					}
					// DrawColumnLabels reads these five items by position and casts them, so their
					// order and types must stay in step with it. Item 4 is true when the bar's
					// vertical centre lies above the baseline. For a zero value it is true only on
					// a non-bskq value axis.
					object[] labelInfo = new object[5]
					{
						seriesIndex,
						j,
						fullRect,
						categoryAxis,
						(fullRect.Y + (fullRect.Height - 1f) / 2f < baseline) ? true : ((pointValue != 0.0) ? false : ((!valueAxis.bskq()) ? true : false))
					};
					layouts.Add(labelInfo);
				}
			}
		}
		return layouts;
	}

	/// <summary>
	/// Same bar geometry as LayoutColumns, but each point's slot comes from its date's distance to
	/// the axis minimum. Dates with no data therefore leave empty slots. The loop runs over
	/// categoryValues rather than the series' points.
	/// </summary>
	private static System.Collections.ArrayList LayoutDateColumns(RenderContext context, ChartSeries series, System.Drawing.Rectangle plotArea, float baseline, double baseValue)
	{
		ChartContext2 chart = series.azaz();
		SeriesCollection2 seriesCollection = chart.bldj();
		AxisGroup axisGroup = series.aqgv();
		float overlap = 0f;
		float gapWidth = 1.5f;
		DataPoint groupPoint = chart.bldj().bqan(axisGroup);
		if (groupPoint != null)
		{
			overlap = (float)groupPoint.GetBarGap() / 100f;
			gapWidth = (float)groupPoint.GetOpacity() / 100f;
		}
		System.Collections.ArrayList categoryValues;
		SheetComponentSet categoryAxis;
		SheetComponentSet valueAxis;
		int seriesCount;
		if (axisGroup == AxisGroup.PRIMARY)
		{
			categoryAxis = chart.bldd();
			valueAxis = chart.bldl();
			seriesCount = seriesCollection.bqam(AxisGroup.PRIMARY);
			// Category values come from ChartAxisLayout.anmq, applied to the primary (bqao) or
			// secondary (bqap) category source to match the axis group.
			categoryValues = ChartAxisLayout.anmq(chart.bldj().bqao(), series.azaz().IsEnabledFlag());
		}
		else
		{
			categoryAxis = chart.blde();
			valueAxis = chart.bldm();
			seriesCount = seriesCollection.bqam(AxisGroup.SECONDARY);
			categoryValues = ChartAxisLayout.anmq(chart.bldj().bqap(), series.azaz().IsEnabledFlag());
		}
		double axisMax = ((!valueAxis.bskp()) ? valueAxis.bskw() : DrawingUtils.Log10Safe(valueAxis.bskw()));
		double axisMin = ((!valueAxis.bskp()) ? valueAxis.bsla() : DrawingUtils.Log10Safe(valueAxis.bsla()));
		baseValue = ((!valueAxis.bskp()) ? baseValue : DrawingUtils.Log10Safe(baseValue));
		System.Collections.ArrayList layouts = new System.Collections.ArrayList();
		int categoryCount = categoryValues.Count;
		AxisScale scale = categoryAxis.bskk();
		int minDate = (int)categoryAxis.bsla();
		int maxDate = (int)categoryAxis.bskw();
		int slotCount = 0;
		if (categoryAxis.bski() || chart.IsLegendVisible())
		{
			// The span between the axis dates, in units of the axis scale, gives the slot count.
			// Example: minimum 100, maximum 104, day units gives 4, so 5 slots when categories sit
			// in slots and 4 otherwise.
			slotCount = AxisRenderer.DateDifference(scale, maxDate, minDate, series.azaz().IsEnabledFlag()) + 1;
		}
		else
		{
			slotCount = AxisRenderer.DateDifference(scale, maxDate, minDate, series.azaz().IsEnabledFlag());
			if (slotCount == 0)
			{
				slotCount = 1;
			}
		}
		double slotWidth = (double)plotArea.Width / (double)slotCount;
		for (int j = 0; j < categoryCount; j++)
		{
			ChartBuilder point = series.azbe().ItemAt(j);
			float barWidth = (float)(slotWidth / (seriesCount - overlap * (seriesCount - 1) + gapWidth));
			float overlapWidth = barWidth * overlap;
			float gapSpace = barWidth * gapWidth;
			// Each category value must print as an integer; any other text makes int.Parse throw
			// FormatException. The date is snapped to the start of its unit, so dates in the same
			// unit share one slot.
			int dateValue = int.Parse(categoryValues[j].ToString());
			dateValue = AxisRenderer.StartOfDateUnit(scale, dateValue, chart.IsEnabledFlag());
			int dateOffset = AxisRenderer.DateDifference(scale, dateValue, minDate, chart.IsEnabledFlag());
			float slotX = (float)(slotWidth * (double)dateOffset);
			if (!categoryAxis.bski() && !chart.IsLegendVisible())
			{
				slotX -= (float)(slotWidth / 2.0);
			}
			float barX = 0f;
			// The one-pixel inset is applied toward the slot's interior, on the left for a normal
			// axis and on the right for a mirrored one.
			barX = ((!categoryAxis.bskq()) ? ((float)plotArea.X + slotX + gapSpace / 2f + 1f) : ((float)plotArea.X + (float)plotArea.Width - slotX - gapSpace / 2f - barWidth - 1f));
			int seriesSlot = seriesCollection.bqam((DataPoint)series, axisGroup, new ChartType2[] { ChartType2.COLUMN });
			if (seriesSlot == -1)
			{
				return layouts;
			}
			int seriesIndex = series.GetIndex();
			// The series offset follows the category axis direction, leftward when the axis is
			// mirrored.
			if (categoryAxis.bskq())
			{
				barX -= (float)seriesSlot * (barWidth - overlapWidth);
			}
			else
			{
				barX += (float)seriesSlot * (barWidth - overlapWidth);
			}
			if (point == null || point.GetLocked())
			{
				continue;
			}
			double pointValue = point.GetMargin();
			float barHeight = (float)((baseValue - pointValue) / (axisMax - axisMin) * (double)plotArea.Height);
			bool isZeroHeight = false;
			if (barHeight == 0f)
			{
				isZeroHeight = true;
			}
			DataLabel4 errorBars = series.azba();
			if (errorBars != null && errorBars.vgc() != Alignment.TRADITIONAL)
			{
				PointF anchor = new PointF(barX + barWidth / 2f, baseline);
				double plusValue = 0.0;
				double minusValue = 0.0;
				float plusLength = 0f;
				float minusLength = 0f;
				if (errorBars != null)
				{
					switch (errorBars.vgf())
					{
					case LabelValueMode.FIXED:
						plusValue = errorBars.vgb();
						minusValue = plusValue;
						break;
					case LabelValueMode.PERCENTAGE:
						plusValue = errorBars.vgb() * pointValue / 100.0;
						minusValue = plusValue;
						break;
					case LabelValueMode.CUSTOM:
						plusValue = ((errorBars.vgd().Count <= j) ? 0.0 : errorBars.vfx(errorBars.vgd()[j]));
						minusValue = ((errorBars.vge().Count <= j) ? 0.0 : errorBars.vfx(errorBars.vge()[j]));
						break;
					}
					plusLength = (float)plusValue / (float)(axisMax - axisMin) * (float)plotArea.Height;
					minusLength = (float)minusValue / (float)(axisMax - axisMin) * (float)plotArea.Height;
					if (!valueAxis.bskq())
					{
						anchor.Y += barHeight;
					}
					else
					{
						anchor.Y -= barHeight;
					}
				}
				errorBars.vfx(anchor, plusLength, minusLength);
			}
			float barTop = baseline;
			if (!valueAxis.bskq())
			{
				if (barHeight < 0f)
				{
					barHeight = 0f - barHeight;
					barTop -= barHeight;
				}
			}
			else if (barHeight < 0f)
			{
				barHeight = 0f - barHeight;
			}
			else
			{
				barTop -= barHeight;
			}
			RectangleF clipped = new RectangleF(barX, barTop, barWidth, barHeight + 1f);
			RectangleF fullRect = new RectangleF(clipped.X, clipped.Y, clipped.Width, clipped.Height);
			if (clipped.Y < (float)plotArea.Y)
			{
				clipped.Height -= (float)plotArea.Y - clipped.Y;
				clipped.Y = plotArea.Y;
			}
			if (clipped.Bottom > (float)(plotArea.Bottom + 1))
			{
				clipped.Height -= clipped.Bottom - (float)plotArea.Bottom;
			}
			if (!(clipped.Right < (float)plotArea.X) && !(clipped.Left > (float)plotArea.Right))
			{
				if (clipped.X < (float)plotArea.X)
				{
					clipped.Width -= (float)plotArea.X - clipped.X;
					clipped.X = plotArea.X;
				}
				else if (clipped.Right > (float)plotArea.Right)
				{
					clipped.Width -= clipped.Right - (float)plotArea.Right;
				}
				if (!(clipped.Width + 1f < (barWidth - 1f) / 3f))
				{
					if (!isZeroHeight)
					{
						DrawColumn(context, point, clipped, chart.bldc(series.aqhm()).aols(seriesIndex), baseline, valueAxis);
					}
					object[] labelInfo = new object[5]
					{
						seriesIndex,
						j,
						fullRect,
						categoryAxis,
						(fullRect.Y < baseline) ? true : ((pointValue != 0.0) ? false : ((!valueAxis.bskq()) ? true : false))
					};
					layouts.Add(labelInfo);
				}
			}
		}
		return layouts;
	}

	/// <summary>
	/// bounds is a RectangleF value, so the adjustments below stay local to this method. The bar's
	/// bounds are stored on the point only when it has a fill (acpu() != 0) or bgxr() is true.
	/// </summary>
	private static void DrawColumn(RenderContext context, ChartBuilder point, RectangleF bounds, System.Drawing.Color color, float baseline, SheetComponentSet valueAxis)
	{
		if (point.GetFormat().acpu() != 0 || point.GetLayout().bgxr())
		{
			point.SetBounds(new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));
		}
		// Bars narrower than 10 pixels are snapped to a whole-pixel X.
		if (bounds.Width < 10f)
		{
			bounds.X = (int)bounds.X;
		}
		// The chart-wide setting from the root applies unless the point's own format has acph
		// false, in which case the point's acpq() wins.
		bool invertIfNegative = point.GetChart().Root().azbc().acpq();
		if (!point.GetFormat().acph)
		{
			invertIfNegative = point.GetFormat().acpq();
		}
		bool isInverted = false;
		// Inverted colouring applies only when the bar reaches more than 2 pixels past the
		// baseline on the value side: below it on a normal axis, above it on a bskq axis.
		if (((bounds.Bottom - 2f) > baseline && invertIfNegative && !valueAxis.bskq()) || ((bounds.Y + 2f < baseline && invertIfNegative && valueAxis.bskq()) ? true : false))
		{
			isInverted = true;
		}
		if (point.GetFormat().acpu() != 0)
		{
			using (System.Drawing.Brush brush = BrushFactory.avxc(point.GetFormat(), bounds, isInverted))
			{
				// The fill is raised half a pixel, and only the filled area uses the shifted Y.
				bounds.Y -= 0.5f;
				context.FillRectangle(brush, bounds);
			}
		}
		// When a bar straddles the baseline with its centre above it, half the border width (from
		// aeqd()) is trimmed from its height. This is skipped when the bar is no taller than half
		// that width.
		if (bounds.Y + bounds.Height / 2f < baseline && bounds.Bottom > baseline && (double)bounds.Height > point.GetLayout().bgxh().aeqd() / 2.0)
		{
			bounds.Height -= (float)point.GetLayout().bgxh().aeqd() / 2f;
		}
		point.GetLayout().aohz(context, bounds);
		bool atBaseline = (bounds.Bottom - 2f < baseline) ? true : false;
		// The extra black edge needs GetFlipped() and either a fill or a nonzero bgxn().
		if (!point.GetFlipped() || (point.GetFormat().acpu() == 0 && point.GetLayout().bgxn() == 0))
		{
			return;
		}
		// Draws a black 2-pixel path one pixel right of and below the bar. The bottom edge is left
		// out when the bar's bottom is within 2 pixels of the baseline.
		using (LinePen pen = new LinePen(System.Drawing.Color.Black, 2f))
		{
			int inset = 2;
			int offset = 1;
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			graphicsPath.AddLine(bounds.Right + (float)offset, bounds.Y + (float)inset, bounds.Right + (float)offset, bounds.Bottom + (float)offset);
			if (!atBaseline)
			{
				graphicsPath.AddLine(bounds.X + (float)inset, bounds.Bottom + (float)offset, bounds.Right + (float)offset, bounds.Bottom + (float)offset);
			}
			context.DrawPath(pen, graphicsPath);
		}
	}

	/// <summary>
	/// Fills the rectangle when the geometry has a fill. When bgxr() is true, the outline is drawn
	/// with half the border width trimmed from the width and the height raised to at least 1 pixel.
	/// </summary>
	private static void DrawShapeRectangle(RenderContext context, DiagramElement element, RectangleF bounds)
	{
		if (element.GetGeometry().acpu() != 0)
		{
			using (System.Drawing.Brush brush = BrushFactory.avxc(element.GetGeometry(), bounds))
			{
				context.FillRectangle(brush, bounds);
			}
		}
		if (element.GetRenderer().bgxr())
		{
			if ((double)bounds.Width > element.GetRenderer().bgxh().aeqd() / 2.0)
			{
				bounds.Width -= (float)element.GetRenderer().bgxh().aeqd() / 2f;
			}
			if (bounds.Height < 1f)
			{
				bounds.Height = 1f;
			}
			element.GetRenderer().aohz(context, bounds);
		}
	}

	/// <summary>
	/// Each record comes from LayoutColumns or LayoutDateColumns. Labels may be at most 20% of the
	/// chart width, and the label is refreshed before it is measured and drawn.
	/// </summary>
	internal static void DrawColumnLabels(RenderContext context, ChartContext2 chart, System.Collections.ArrayList layouts)
	{
		for (int i = 0; i < layouts.Count; i++)
		{
			object[] labelInfo = (object[])layouts[i];
			int seriesIndex = (int)labelInfo[0];
			int pointIndex = (int)labelInfo[1];
			RectangleF barRect = (RectangleF)labelInfo[2];
			SheetComponentSet categoryAxis = (SheetComponentSet)labelInfo[3];
			bool isAbove = (bool)labelInfo[4];
			int maxWidth = (int)(((ChartElement)chart).Width * 0.2f);
			CellRenderer.RefreshDataLabel(chart, seriesIndex, pointIndex);
			DrawColumnLabel(context, categoryAxis, seriesIndex, pointIndex, barRect, isAbove, maxWidth);
		}
	}

	/// <summary>
	/// The label is centred horizontally on the bar. Vertically it follows the label position,
	/// where AUTOMATIC is resolved from the series' chart type. isAbove swaps the inside-base and
	/// inside-end placements. Any other position puts the label 1 pixel above the bar or 5 pixels
	/// below it.
	/// </summary>
	private static void DrawColumnLabel(RenderContext context, SheetComponentSet axis, int seriesIndex, int pointIndex, RectangleF barRect, bool isAbove, int maxWidth)
	{
		SeriesCollection2 seriesCollection = axis.GetContainer().bldj();
		ChartLabel label = seriesCollection.bzoj(seriesIndex).azbe().ItemAt(pointIndex).GetLabelSet();
		System.Drawing.SizeF size = CellRenderer.MeasureCellSize(context, axis, seriesCollection, seriesIndex, pointIndex, maxWidth);
		float labelX = barRect.X + barRect.Width / 2f - size.Width / 2f;
		float labelY = 0f;
		LabelPosition2 position = label.bvmm();
		if (position == LabelPosition2.AUTOMATIC)
		{
			position = CellRenderer.GetCellCategory(seriesCollection[seriesIndex].GetChartType());
		}
		switch (position)
		{
		case LabelPosition2.CENTER:
			labelY = barRect.Y + barRect.Height / 2f - size.Height / 2f;
			break;
		case LabelPosition2.INSIDE_BASE:
			if (isAbove)
			{
				labelY = barRect.Y + barRect.Height - size.Height - 1f;
			}
			else
			{
				labelY = barRect.Y + 5f;
			}
			break;
		case LabelPosition2.INSIDE_END:
			if (isAbove)
			{
				labelY = barRect.Y + 5f;
			}
			else
			{
				labelY = barRect.Y + barRect.Height - size.Height - 1f;
			}
			break;
		default:
			if (isAbove)
			{
				labelY = barRect.Y - size.Height - 1f;
			}
			else
			{
				labelY = barRect.Y + barRect.Height + 5f;
			}
			break;
		}
		// For COLUMN series the label is kept inside the bar's span. When isAbove is set, it is
		// lifted so its bottom plus abip does not pass the bar's bottom. Otherwise it is pushed
		// down to no higher than the bar's top.
		if (seriesCollection.bzoj(seriesIndex).aqff(ChartType2.COLUMN))
		{
			if (isAbove)
			{
				if (labelY + CellRenderer.abip + size.Height > barRect.Bottom)
				{
					labelY -= labelY + CellRenderer.abip + size.Height - barRect.Bottom;
				}
			}
			else if (labelY < barRect.Y)
			{
				labelY += barRect.Y - labelY;
			}
		}
		// The rectangle is rounded outward in size, stored through aodv, then aebx() is called;
		// the position checked and drawn afterwards is read back from aoec.
		label.scj().aodv = new System.Drawing.Rectangle(DrawingUtils.RoundToInt(labelX), DrawingUtils.RoundToInt(labelY), DrawingUtils.CeilingToInt(size.Width), DrawingUtils.CeilingToInt(size.Height));
		label.scj().aebx();
		bool isOutside = false;
		// Only the label's bottom-right corner is tested against the container. A label whose
		// corner falls outside the chart is not drawn.
		PointF corner = new PointF(label.scj().aoec.X + label.scj().aoec.Width, label.scj().aoec.Y + label.scj().aoec.Height);
		if (corner.X < 0f || corner.X > ((ChartElement)axis.GetContainer()).Width || corner.Y < 0f || corner.Y > ((ChartElement)axis.GetContainer()).Height)
		{
			isOutside = true;
		}
		if (!isOutside)
		{
			CellRenderer.DrawCellInRectangle(context, axis, seriesCollection, seriesIndex, pointIndex, label.scj().aoec);
		}
	}

	/// <summary>
	/// First every point's location is recorded as zero-size bounds. Then entries of the caller's
	/// list for which LineDrawer.uof returns true on the location divided by 10 are set to null,
	/// which breaks the line at those points.
	/// </summary>
	internal static void DrawSeriesLines(RenderContext context, ChartSeries series, System.Collections.IList points, IndexList indexes, LinePen pen, System.Drawing.Rectangle clipRect)
	{
		RectangleF bounds = context.Bounds();
		for (int j = 0; j < points.Count; j++)
		{
			if (points[j] != null)
			{
				PointF location = (PointF)points[j];
				ChartBuilder point = series.azbe().ItemAt(indexes[j]);
				if (point != null)
				{
					point.SetBounds(new RectangleF(location.X, location.Y, 0f, 0f));
				}
				if (LineDrawer.uof(new PointF(location.X / 10f, location.Y / 10f), bounds))
				{
					points[j] = null;
				}
			}
		}
		if (points.Count < 2)
		{
			return;
		}
		// The clip is applied inside a saved graphics state, and that state is restored after both
		// drawing branches.
		System.Drawing.Drawing2D.GraphicsState state = context.Save();
		context.SetClip(clipRect);
		bool isLine = false;
		// For series that are not among these four line types, points with GetPrintable,
		// IsTagMatch or GetSelected are left out of the line.
		if (series.GetChartType() == ChartType2.LINE || series.GetChartType() == ChartType2.LINE_WITH_MARKERS || series.GetChartType() == ChartType2.LINE_STACKED || series.GetChartType() == ChartType2.LINE_WITH_MARKERS_STACKED_FULL)
		{
			isLine = true;
		}
		if (series.aqfm())
		{
			if (points.Count > 1)
			{
				System.Collections.ArrayList run = new System.Collections.ArrayList();
				int runStart = 0;
				System.Collections.ArrayList skipped = new System.Collections.ArrayList();
				for (int k = 0; k < points.Count; k++)
				{
					ChartBuilder point = series.azbe().ItemAt(indexes[k]);
					// For the two surface types, the last position takes point 0's settings.
					if (k == points.Count - 1 && (series.GetChartType() == ChartType2.SURFACE_2D || series.GetChartType() == ChartType2.SURFACE_TOP_VIEW))
					{
						point = series.azbe().ItemAt(0);
					}
					// A missing point ends the current run. Runs of two or more points are drawn,
					// and the skipped list is reset with the run.
					if (point == null)
					{
						if (run.Count > 1)
						{
							DrawLineSegments(context, pen, run, clipRect, runStart, k, skipped, series);
						}
						run.Clear();
						skipped.Clear();
						continue;
					}
					// Left-out points are recorded as skipped, so per-point index walking in
					// DrawLineSegments and DrawSmoothPointCurves can pass over them.
					if (point != null && !isLine && (point.GetPrintable() || point.IsTagMatch() || point.GetSelected()))
					{
						skipped.Add(k);
						continue;
					}
					if (points[k] != null)
					{
						PointF location = (PointF)points[k];
						if (run.Count > 1)
						{
							PointF last = (PointF)run[run.Count - 1];
							// A point within half a pixel of the previous one in both X and Y ends
							// the run. It then starts a new run on its own; runStart is not
							// updated here.
							if ((double)Math.Abs(last.X - location.X) < 0.5 && (double)Math.Abs(last.Y - location.Y) < 0.5)
							{
								DrawLineSegments(context, pen, run, clipRect, runStart, k, skipped, series);
								run.Clear();
								run.Add(location);
								continue;
							}
						}
						run.Add(location);
						if (run.Count == 1)
						{
							runStart = k;
						}
					}
					else
					{
						if (run.Count > 1)
						{
							DrawLineSegments(context, pen, run, clipRect, runStart, k, skipped, series);
						}
						run.Clear();
						skipped.Clear();
					}
				}
				if (run.Count > 1)
				{
					DrawLineSegments(context, pen, run, clipRect, runStart, points.Count - 1, skipped, series);
				}
			}
		}
		else if (points.Count > 1)
		{
			System.Collections.ArrayList run = new System.Collections.ArrayList();
			object current = null;
			ChartBuilder runPoint = null;
			// Finds the first point that is not left out and not at a negative X; its point
			// supplies the style of the first run.
			for (int first = 0; first < points.Count; first++)
			{
				ChartBuilder point = series.azbe().ItemAt(indexes[first]);
				if (point != null && !isLine && (point.GetPrintable() || point.IsTagMatch() || point.GetSelected()))
				{
					continue;
				}
				current = points[first];
				if (current != null)
				{
					PointF location = (PointF)current;
					if (location.X < 0f)
					{
						continue;
					}
				}
				runPoint = point;
				if (current != null)
				{
					run.Add(current);
				}
				break;
			}
			for (int next = 1; next < points.Count; next++)
			{
				object value = points[next];
				ChartBuilder point = series.azbe().ItemAt(indexes[next]);
				if (next == points.Count - 1 && (series.GetChartType() == ChartType2.SURFACE_2D || series.GetChartType() == ChartType2.SURFACE_TOP_VIEW))
				{
					point = series.azbe().ItemAt(0);
				}
				if (point != null && !isLine && (point.GetPrintable() || point.IsTagMatch() || point.GetSelected()))
				{
					continue;
				}
				if (value != null)
				{
					PointF location = (PointF)value;
					if (location.X < 0f)
					{
						continue;
					}
				}
				if (point == null || value == null)
				{
					if (run.Count > 1)
					{
						System.Drawing.PointF[] array = CopyPoints(run);
						DrawPointPolyline(context, array, runPoint, clipRect);
					}
					run.Clear();
					runPoint = point;
				}
				else
				{
					// When bgxf() reports a different style, the run so far is drawn with the old
					// style. The new run starts from the old run's last location, so the two
					// pieces join.
					if (runPoint != null && !runPoint.GetLayout().bgxf((LineStyle)point.GetLayout()) && run.Count > 1)
					{
						System.Drawing.PointF[] array2 = CopyPoints(run);
						DrawPointPolyline(context, array2, runPoint, clipRect);
						runPoint = point;
						PointF last = (PointF)run[run.Count - 1];
						run.Clear();
						run.Add(last);
						run.Add(value);
						continue;
					}
					run.Add(value);
					runPoint = point;
				}
			}
			if (run.Count > 1)
			{
				System.Drawing.PointF[] array3 = CopyPoints(run);
				DrawPointPolyline(context, array3, runPoint, clipRect);
			}
		}
		context.RestoreState(state);
	}

	/// <summary>
	/// Draws one run. Runs of fewer than 3 points are drawn directly. Longer runs are split where
	/// points are clipped, and the clipped parts are drawn through DrawScaledCurve with tension
	/// 0.3. startIndex and endIndex track data-point indexes for the run, stepping over skipped
	/// indexes.
	/// </summary>
	private static void DrawLineSegments(RenderContext context, LinePen pen, System.Collections.IList points, System.Drawing.Rectangle bounds, int startIndex, int endIndex, System.Collections.ArrayList skipped, ChartSeries series)
	{
		float clipTension = 0.3f;
		float tension = 0.5f;
		if (points.Count < 3)
		{
			System.Drawing.PointF[] array = CopyPoints(points);
			if (!series.IsSmooth())
			{
				if (array.Length <= 2)
				{
					context.DrawLines(pen, array);
				}
				else
				{
					context.DrawCurve(pen, array, tension);
				}
			}
			else
			{
				DrawSmoothPointCurves(context, series.azbe(), array, tension, startIndex, endIndex, skipped);
			}
			return;
		}
		System.Collections.ArrayList segment = new System.Collections.ArrayList();
		bool hasClipped = false;
		bool hasVisible = false;
		endIndex = startIndex;
		for (int j = 0; j < points.Count; j++)
		{
			PointF location = (PointF)points[j];
			segment.Add(location);
			if (segment.Count == 1)
			{
				startIndex = endIndex;
			}
			else
			{
				endIndex++;
				while (skipped.Contains(endIndex))
				{
					endIndex++;
				}
			}
			// Only a steep, sudden point is tested for clipping: slope magnitude of 2 or more and
			// a rise at least 8 times the previous rise. Gentler points join the segment without a
			// test.
			if (segment.Count >= 3)
			{
				PointF first = (PointF)segment[segment.Count - 3];
				PointF middle = (PointF)segment[segment.Count - 2];
				float slope = (location.Y - middle.Y) / (location.X - middle.X);
				float previousRise = middle.Y - first.Y;
				float rise = location.Y - middle.Y;
				if ((double)Math.Abs(slope) < 2.0 || (double)(rise / previousRise) < 8.0)
				{
					continue;
				}
			}
			bool isClipped = LineDrawer.uof(location, bounds);
			if (isClipped)
			{
				// When a clipped point follows visible ones, the following clipped points are
				// gathered too. The visible part up to splitIndex is drawn normally, and the tail
				// from splitIndex through the clipped points with the scaled curve. j is stepped
				// back so the first visible point after them is handled next.
				if (hasVisible)
				{
					int splitIndex = segment.Count - 1 - 1;
					while (++j < points.Count)
					{
						PointF next = (PointF)points[j];
						if (!LineDrawer.uof(next, bounds))
						{
							break;
						}
						segment.Add(next);
					}
					j--;
					if (segment.Count == 2 || splitIndex == 0)
					{
						DrawScaledCurve(context, pen, CopyPoints(segment), clipTension, startIndex, endIndex, skipped, series);
						segment.Clear();
						segment.Add(location);
						startIndex = endIndex;
						hasClipped = false;
						hasVisible = false;
					}
					else if (segment.Count > 2)
					{
						System.Drawing.PointF[] array2 = CopyPointRange(segment, 0, splitIndex);
						if (!series.IsSmooth())
						{
							if (array2.Length <= 2)
							{
								context.DrawLines(pen, array2);
							}
							else
							{
								context.DrawCurve(pen, array2, tension);
							}
						}
						else
						{
							DrawSmoothPointCurves(context, series.azbe(), array2, tension, startIndex, startIndex + splitIndex, skipped);
						}
						DrawScaledCurve(context, pen, CopyPointRange(segment, splitIndex, segment.Count - 1), clipTension, startIndex + splitIndex, endIndex, skipped, series);
						segment.Clear();
						segment.Add(location);
						startIndex = endIndex;
						hasClipped = false;
						hasVisible = false;
					}
				}
			}
			else if (hasClipped)
			{
				DrawScaledCurve(context, pen, CopyPoints(segment), clipTension, startIndex, endIndex, skipped, series);
				segment.Clear();
				segment.Add(location);
				startIndex = endIndex;
				hasClipped = false;
				hasVisible = false;
			}
			if (isClipped)
			{
				hasClipped = true;
			}
			else
			{
				hasVisible = true;
			}
		}
		if (segment.Count <= 1)
		{
			return;
		}
		if (hasClipped)
		{
			DrawScaledCurve(context, pen, CopyPoints(segment), clipTension, startIndex, endIndex, skipped, series);
			return;
		}
		System.Drawing.PointF[] array3 = CopyPoints(segment);
		if (!series.IsSmooth())
		{
			if (array3.Length <= 2)
			{
				context.DrawLines(pen, array3);
			}
			else
			{
				context.DrawCurve(pen, array3, tension);
			}
		}
		else
		{
			DrawSmoothPointCurves(context, series.azbe(), array3, tension, startIndex, endIndex, skipped);
		}
	}

	/// <summary>
	/// Tension is reduced for very large extents. Example: a larger order of magnitude of 6 gives
	/// 0.3 × 10^-2 = 0.003; magnitudes up to 4 leave tension unchanged.
	/// </summary>
	private static void DrawScaledCurve(RenderContext context, LinePen pen, PointF[] points, float tension, int startIndex, int endIndex, System.Collections.ArrayList skipped, ChartSeries series)
	{
		float minX = 0f;
		float maxX = 0f;
		float minY = 0f;
		float maxY = 0f;
		for (int j = 0; j < points.Length; j++)
		{
			if (j == 0)
			{
				minX = points[j].X;
				maxX = minX;
				minY = points[j].Y;
				maxY = minY;
			}
			else
			{
				if (points[j].X < minX)
				{
					minX = points[j].X;
				}
				if (points[j].X > maxX)
				{
					maxX = points[j].X;
				}
				if (points[j].Y < minY)
				{
					minY = points[j].Y;
				}
				if (points[j].Y > maxY)
				{
					maxY = points[j].Y;
				}
			}
		}
		int widthMagnitude = DrawingUtils.GetOrderOfMagnitude(maxX - minX);
		int heightMagnitude = DrawingUtils.GetOrderOfMagnitude(maxY - minY);
		int magnitude = ((widthMagnitude <= heightMagnitude) ? heightMagnitude : widthMagnitude);
		if (magnitude > 4)
		{
			tension *= (float)Math.Pow(10.0, 4 - magnitude);
		}
		if (!series.IsSmooth())
		{
			if (points.Length <= 2)
			{
				context.DrawLines(pen, points);
			}
			else
			{
				context.DrawCurve(pen, points, tension);
			}
		}
		else
		{
			DrawSmoothPointCurves(context, series.azbe(), points, tension, startIndex, endIndex, skipped);
		}
	}

	/// <summary>
	/// Draws one curve segment per data point in (startIndex, endIndex], using that point's own
	/// line style. Skipped or out-of-range indexes and null points add no segment, so segmentIndex
	/// counts only the segments drawn.
	/// </summary>
	private static void DrawSmoothPointCurves(RenderContext context, EntryCollection9 entries, System.Drawing.PointF[] points, float tension, int startIndex, int endIndex, System.Collections.ArrayList skipped)
	{
		int segmentIndex = 0;
		for (int j = startIndex + 1; j <= endIndex; j++)
		{
			if (skipped.Contains(j) || j >= entries.Count)
			{
				continue;
			}
			ChartBuilder point = entries.ItemAt(j);
			if (point == null)
			{
				continue;
			}
			using (LinePen pen = LineDrawer.uof((LineStyle)point.GetLayout()))
			{
				if (segmentIndex < points.Length - 1)
				{
					// With two points, the whole array is drawn as a line each time rather than a
					// single curve segment.
					if (points.Length <= 2)
					{
						context.DrawLines(pen, points);
					}
					else
					{
						context.DrawCurve(pen, points, segmentIndex, 1, tension);
					}
				}
				segmentIndex++;
			}
		}
	}

	/// <summary>
	/// The array is passed to DrawingUtils.ProcessPoints before it is filled. Every element of the
	/// list must unbox to PointF.
	/// </summary>
	private static System.Drawing.PointF[] CopyPoints(System.Collections.IList points)
	{
		System.Drawing.PointF[] array = new System.Drawing.PointF[points.Count];
		DrawingUtils.ProcessPoints(array);
		for (int i = 0; i < points.Count; i++)
		{
			array[i] = (System.Drawing.PointF)points[i];
		}
		return array;
	}

	/// <summary>
	/// end is inclusive. Example: start 2 and end 4 copies three points.
	/// </summary>
	private static System.Drawing.PointF[] CopyPointRange(System.Collections.IList points, int start, int end)
	{
		System.Drawing.PointF[] array = new System.Drawing.PointF[end - start + 1];
		DrawingUtils.ProcessPoints(array);
		for (int i = start; i <= end; i++)
		{
			array[i - start] = (System.Drawing.PointF)points[i];
		}
		return array;
	}

	/// <summary>
	/// Callers pass at least two points. A two-point run is drawn only when ClipSegmentToRect
	/// returns true, using the clipped endpoints.
	/// </summary>
	private static void DrawPointPolyline(RenderContext context, System.Drawing.PointF[] points, ChartBuilder point, System.Drawing.Rectangle clipRect)
	{
		if (points.Length < 3)
		{
			System.Drawing.PointF start = points[0];
			System.Drawing.PointF end = points[1];
			if (ClipSegmentToRect(clipRect, ref start, ref end))
			{
				LineDrawer.uof(context, start, end, (LineStyle)point.GetLayout());
			}
			return;
		}
		points = RemoveDuplicatePointArray(points);
		System.Collections.ArrayList run = new System.Collections.ArrayList();
		System.Drawing.PointF previous = points[0];
		System.Drawing.PointF current = points[1];
		run.Add(previous);
		run.Add(current);
		for (int j = 2; j < points.Length; j++)
		{
			System.Drawing.PointF next = points[j];
			// A turn sharper than 30 degrees ends the current path. The segment into the sharp
			// vertex is drawn on its own, and a new path starts from current.
			if (ComputeAngle(previous, current, next) * 180.0 / Math.PI < 30.0)
			{
				DrawPointPath(context, run, point);
				LineDrawer.uof(context, current, next, (LineStyle)point.GetLayout());
				previous = current;
				current = next;
				run.Clear();
				run.Add(previous);
				run.Add(current);
			}
			else
			{
				run.Add(next);
				previous = current;
				current = next;
			}
		}
		if (run.Count > 1)
		{
			DrawPointPath(context, run, point);
		}
	}

	/// <summary>
	/// Returns the angle at vertex in radians by the law of cosines. Example: (0,0), (1,0), (2,0)
	/// gives (1 + 1 - 4) / 2 = -1, so π (a straight line); 0 means the line folds back. If first or
	/// last equals vertex, the result is NaN, and the &lt; 30 test in DrawPointPolyline is false,
	/// so that point stays in the run.
	/// </summary>
	private static double ComputeAngle(System.Drawing.PointF first, System.Drawing.PointF vertex, System.Drawing.PointF last)
	{
		double sideA = Math.Sqrt(Math.Pow(vertex.Y - first.Y, 2.0) + Math.Pow(vertex.X - first.X, 2.0));
		double sideB = Math.Sqrt(Math.Pow(last.Y - vertex.Y, 2.0) + Math.Pow(last.X - vertex.X, 2.0));
		double sideC = Math.Sqrt(Math.Pow(last.Y - first.Y, 2.0) + Math.Pow(last.X - first.X, 2.0));
		return Math.Acos((Math.Pow(sideA, 2.0) + Math.Pow(sideB, 2.0) - Math.Pow(sideC, 2.0)) / (2.0 * sideA * sideB));
	}

	/// <summary>
	/// A two-point run is one styled line. Longer runs become one path drawn with a pen built from
	/// the point's line style.
	/// </summary>
	private static void DrawPointPath(RenderContext context, System.Collections.ArrayList points, ChartBuilder point)
	{
		if (points.Count == 2)
		{
			LineDrawer.uof(context, (System.Drawing.PointF)points[0], (System.Drawing.PointF)points[1], (LineStyle)point.GetLayout());
		}
		else
		{
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			System.Drawing.PointF[] array = CopyPoints(points);
			graphicsPath.AddLines(array);
			using (LinePen pen = LineDrawer.uof((LineStyle)point.GetLayout()))
			{
				context.DrawPath(pen, graphicsPath);
			}
		}
	}
}
