/*
 * Draws a radar chart's axes onto a render context. DrawRadarCategoryLabels places one formatted
 * category label around the circle inscribed in the bounds, and can prefix it with multi-level
 * group text. DrawRadarValueAxis draws the spokes, then value labels along the upward spoke, then
 * tick marks where each gridline ring crosses a spoke. MeasureRadarValueLabels formats the same
 * value labels without drawing them. It stores each label's size and the largest width and height
 * on the axis, and the category pass reads those LabelWidth and LabelHeight fields as its
 * measuring limit. Both drawing methods replace axis.LabelTexts with the text they draw.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing.Texts;

internal partial struct AxisPainter
{
	internal static void DrawRadarCategoryLabels(RenderContext context, FormatConditionList seriesList, ChartAxisScale axis, Rectangle bounds)
	{
		// Nothing is drawn for empty bounds, a hidden axis or labels turned off, and LabelTexts is
		// then left untouched.
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		if (!axis.IsVisible())
		{
			return;
		}
		if (axis.GetTickLabelPosition() == LabelPosition.None)
		{
			return;
		}
		ChartTitle curChart = axis.GetBaseObject();
		ShapeTextFormat textFormat = axis.GetTextFormat();
		seriesList.GetConditionAt(0);
		ArrayList categoryNodes;
		ArrayList[] groupNodes;
		// A plot order of zero takes the canvas's ordered category and group lists, and any other
		// value takes the reversed copies.
		if (axis.GetPlotOrder() == 0)
		{
			categoryNodes = curChart.GetCanvas().GetOrderedItems();
			groupNodes = curChart.GetCanvas().GetGroupedItems();
		}
		else
		{
			categoryNodes = curChart.GetCanvas().GetReverseItems();
			groupNodes = curChart.GetCanvas().GetGroupedCopy();
		}
		float spacing = axis.GetTextFormat().GetScaledSpacing();
		int pointCount = AxisTickCalculator.GetMaxPointCount(seriesList.GetInnerList());
		// The radius is half the bounds width, so the bounds are expected to be square. The start
		// angle is one span past straight up because each label subtracts (index + 1) spans. Index
		// 0 therefore sits at pi/2 (top) and later indices run clockwise. With 4 points the angles
		// are 90, 0, -90 and -180 degrees.
		double span = 6.283185307179586 / pointCount;
		double centerX = bounds.X + bounds.Width / 2d;
		double centerY = bounds.Y + bounds.Height / 2d;
		double startAngle = 1.5707963267948966 + span;
		double radius = bounds.Width / 2d;
		// The step thins out labels when there are many categories. For 12 points, skipCount is -1
		// and ceil(6.5 / 50) is 1, so every label is drawn. For 250 points, skipCount is 1 and
		// ceil(124.5 / 50) is 3, so every third label is drawn. The label array then gets 250 / 3
		// + 1 = 84 slots, indexed by labelIndex.
		int skipCount = pointCount / 2 / 50 - 1;
		int step = (int)Math.Ceiling((double)((pointCount - skipCount) / 2d) / 50d);
		int labelIndex = 0;
		axis.InitLabelTexts(pointCount / step + 1);
		for (int index = 0; index < pointCount; labelIndex++, index += step)
		{
			double angle = startAngle - (index + 1) * span;
			// In reverse order the label angle runs counterclockwise (pi/2 + index * span). Its
			// sine equals that of the clockwise angle, so only the horizontal position is
			// mirrored.
			double labelAngle = axis.IsReverseOrder() ? startAngle + (index - 1) * span : angle;
			string TextBlockNodeName = string.Empty;
			Color labelColor = textFormat.GetFontColor();
			SizeF maxSize = new SizeF(axis.LabelWidth, axis.LabelHeight);
			// Category nodes supply the number format and link flag when the text format is
			// enabled. An index past the node list falls back to an empty format. An index past
			// TickValues yields empty text and Color.Empty.
			if (textFormat.GetIsEnabled() && categoryNodes.Count > 0)
			{
				string numberFormat = index < categoryNodes.Count ? ((ChildNode2)categoryNodes[index]).GetNumberFormat() : string.Empty;
				bool isLinked = index < categoryNodes.Count ? ((ChildNode2)categoryNodes[index]).IsFormatLinked() : false;
				TextBlockNodeName = index < axis.TickValues.Count ? DataLabelRenderer.FormatValue(curChart.GetPrintSettings(), axis.TickValues[index], numberFormat, isLinked, curChart.IsEnabledFlag()) : string.Empty;
				labelColor = index < axis.TickValues.Count ? DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], numberFormat, labelColor, axis) : Color.Empty;
			}
			else
			{
				TextBlockNodeName = index < axis.TickValues.Count ? FormatCellValue(axis, axis.TickValues[index]) : string.Empty;
				labelColor = index < axis.TickValues.Count ? DataLabelRenderer.ResolveLabelColor(axis.TickValues[index], textFormat.GetDisplayText(), labelColor, axis) : Color.Empty;
			}
			Font font = textFormat.GetDrawingFont();
			int rotation = textFormat.GetRotationAngle();
			axis.LabelTexts[labelIndex] = TextBlockNodeName;
			// The first measurement is bounded by the axis's stored label width and height, and it
			// also sets the height cap used after a group prefix is added.
			Size labelSize = TextLayout.MeasureText(curChart.Mode(), TextBlockNodeName, rotation, font, maxSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), curChart.IsEnabled());
			StringFormat format = null;
			string prefix = string.Empty;
			if (groupNodes != null)
			{
				if (groupNodes.Length != 0)
				{
					// The group prefix is prepended only when group lists exist. The re-measured
					// height is held to the single-line height and the width to the bounds width.
					// An ellipsis-trimming format is then created so that overlong text is cut
					// rather than grown.
					prefix = BuildGroupPrefix(groupNodes, index, axis);
				}
				if (!string.IsNullOrEmpty(prefix))
				{
					TextBlockNodeName = prefix + TextBlockNodeName;
					axis.LabelTexts[labelIndex] = TextBlockNodeName;
					Size previousSize = labelSize;
					labelSize = TextLayout.MeasureText(curChart.Mode(), TextBlockNodeName, rotation, font, maxSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), curChart.IsEnabled());
					if (labelSize.Height > previousSize.Height && previousSize.Height > 0)
					{
						labelSize.Height = previousSize.Height;
					}
					int width = bounds.Width;
					if (labelSize.Width > width)
					{
						labelSize.Width = width;
					}
					format = new StringFormat(StringFormat.GenericTypographic);
					format.Trimming = StringTrimming.EllipsisCharacter;
				}
			}
			// Anchor point on the circle, pushed out by the text spacing, in math coordinates with
			// y pointing up. The region shifts below move the label's top-left corner relative to
			// this point.
			double offsetX = (radius + spacing) * Math.Cos(labelAngle);
			double offsetY = (radius + spacing) * Math.Sin(labelAngle);
			// Horizontal shift. Reversed labels negate the angle so both orders fall into the same
			// degree bands. Near the bottom (-135..-45) the shift goes from 0 to the full width
			// and centres the label at -90, where it is (-90 + 45) * w / 90 = -w/2. Near the top
			// bands the shift likewise reaches -w/2 at 90 or -270. On the left side (-225..-135)
			// the label sits wholly left of the anchor. On the right side there is no shift.
			double degrees = (axis.IsReverseOrder() ? -1 : 1) * labelAngle / 3.141592653589793 * 180d;
			if (degrees >= -135d && degrees <= -45d)
			{
				offsetX = (float)(offsetX + (degrees - -45d) * labelSize.Width / 90d);
			}
			else if (degrees <= -225d && degrees >= -270d)
			{
				offsetX = (float)(offsetX - (degrees - -315d) * labelSize.Width / 90d);
			}
			else if (degrees <= 90d && degrees >= 45d)
			{
				offsetX = (float)(offsetX - (degrees - 45d) * labelSize.Width / 90d);
			}
			else if (degrees <= -135d && degrees >= -225d)
			{
				offsetX -= labelSize.Width;
			}
			// Vertical shift uses the unreversed angle. On the left and right sides the label is
			// vertically centred at -180 and 0 (for example, at 0 the shift is (0 + 45) * h / 90 =
			// h/2). In the top bands the whole height is added, so the label sits above the
			// anchor. In the bottom band there is no shift, so the label hangs below it.
			degrees = angle / 3.141592653589793 * 180d;
			if (degrees >= -225d && degrees <= -135d)
			{
				offsetY = (float)(offsetY - (degrees - -135d) * labelSize.Height / 90d);
			}
			else if (degrees >= -45d && degrees <= 45d)
			{
				offsetY = (float)(offsetY + (degrees + 45d) * labelSize.Height / 90d);
			}
			else if (degrees <= -225d && degrees >= -270d || degrees <= 90d && degrees >= 45d)
			{
				offsetY += labelSize.Height;
			}
			offsetX = centerX + offsetX;
			// The y offset is subtracted because screen y grows downward while the offsets were
			// built with y up.
			offsetY = centerY - offsetY;
			Rectangle region = new Rectangle((int)offsetX, (int)offsetY, labelSize.Width, labelSize.Height);
			bool rightToLeft = DrawingUtils.ContainsRightToLeft(TextBlockNodeName);
			ArrayList runs = DrawingUtils.SplitTextRuns(TextBlockNodeName, textFormat.GetTextDirection(), textFormat.GetCellsFont(), false);
			// Split text runs are rendered by the run renderer only for 0 or plus or minus 90
			// degree rotation. Every other case goes through DrawRotatedTextWithFormat.
			if (runs.Count > 0 && (Math.Abs(textFormat.GetRotationAngle()) == 90 || textFormat.GetRotationAngle() == 0))
			{
				GraphicsState state = context.Save();
				RectangleF rt = DrawingUtils.ToRectangleF(region);
				// For a vertical label, the rectangle is recentred on the origin with width and
				// height swapped. The context is then translated to the region's centre and
				// rotated by the negated angle, and the saved state is restored afterwards so the
				// next label starts untransformed.
				if (textFormat.GetRotationAngle() != 0)
				{
					float x2 = rt.X + rt.Width / 2f;
					float y2 = rt.Y + rt.Height / 2f;
					rt = new RectangleF(-rt.Height / 2f, -rt.Width / 2f, rt.Height, rt.Width);
					context.TranslateTransform(x2, y2);
					context.RotateTransform((float)(-textFormat.GetRotationAngle()));
				}
				TextRenderer renderer = new TextRenderer();
				DrawingUtils.DrawTextRuns(runs, renderer, textFormat.GetDrawingFont(), labelColor, new SolidPen());
				PenStyle penStyle = new PenStyle();
				penStyle.SetAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
				penStyle.SetLineAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
				new CharacterClass(rt, penStyle, renderer, textFormat.GetDrawingFont(), rightToLeft, true)
				{
					Options = textFormat.GetCellsFont() as TextOptions,
					WarningCallback = curChart.GetSettings().WarningCallback
				}.Render(context, curChart.IsEnabled());
				context.RestoreState(state);
			}
			else
			{
				DrawRotatedTextWithFormat(context, region, TextBlockNodeName, rotation, textFormat.GetCellsFont() as TextOptions, font, labelColor, TextAlignment.Center, TextAlignment.Center, format, curChart.IsEnabled());
			}
			// The trimming format is created anew for each prefixed label and disposed at the end
			// of the same iteration.
			if (format != null)
			{
				format.Dispose();
			}
		}
	}

	/// <summary>
	/// Concatenates, level by level, the formatted group node at the category index, each followed
	/// by the same table string. If any level has no entry at that index, only that table string is
	/// returned and the text built so far is dropped.
	/// </summary>
	private static string BuildGroupPrefix(ArrayList[] groups, int index, ChartAxisScale axis)
	{
		string prefix = string.Empty;
		for (int level = 0; level < groups.Length; level++)
		{
			IList items = groups[level];
			if (index >= items.Count)
			{
				return StringTable.GetString(-301352415);
			}
			ChildNode2 node = (ChildNode2)items[index];
			ChartTitle curChart = axis.GetBaseObject();
			string text = DataLabelRenderer.FormatValue(curChart.GetPrintSettings(), node.GetValue(), node.GetNumberFormat(), node.IsFormatLinked(), curChart.IsEnabledFlag());
			prefix = prefix + text + StringTable.GetString(-301352415);
		}
		return prefix;
	}

	/// <summary>
	/// Nothing is drawn for empty bounds or a hidden axis. The first series' first point, when
	/// present and the text format is enabled, supplies the number format for value labels.
	/// </summary>
	internal static void DrawRadarValueAxis(RenderContext context, FormatConditionList seriesList, ChartAxisScale axis, Rectangle bounds)
	{
		if (DrawingUtils.IsEmptyRectangle(bounds))
		{
			return;
		}
		if (!axis.IsVisible())
		{
			return;
		}
		ChartSeriesNode series = seriesList.GetConditionAt(0);
		ChartTitle curChart = axis.GetBaseObject();
		ShapeTextFormat textFormat = axis.GetTextFormat();
		ChartElement3 firstPoint = series.GetSeriesCollection().GetItem(0);
		bool useSeriesFormat = false;
		if (textFormat.GetIsEnabled() && firstPoint != null)
		{
			useSeriesFormat = true;
		}
		int pointCount = AxisTickCalculator.GetMaxPointCount(seriesList.GetInnerList());
		double span = 6.283185307179586 / pointCount;
		double centerX = bounds.X + bounds.Width / 2d;
		double centerY = bounds.Y + bounds.Height / 2d;
		PointF center = new PointF((float)centerX, (float)centerY);
		double angle = 1.5707963267948966 + span;
		double radius = bounds.Width / 2d;
		// The angle is decremented before use, so the first spoke points straight up and the
		// spokes go clockwise. Each is drawn from the rim to the centre, with y negated for screen
		// coordinates.
		for (int index = 0; index < pointCount; index++)
		{
			angle -= span;
			double spokeX = centerX + radius * Math.Cos(angle);
			double spokeY = centerY - radius * Math.Sin(angle);
			PointF spokeEnd = new PointF((float)spokeX, (float)spokeY);
			axis.GetFormatOne().DrawLine(spokeEnd, center);
		}
		double distance = 0d;
		// Sorts the axis's TickValues in place, which the label filter and both placement loops
		// rely on.
		axis.TickValues.Sort();
		double maxValue = axis.GetMaxValue();
		double minValue = axis.GetMinValue();
		double majorUnit = axis.GetMajorUnit();
		double minorUnit = axis.GetMinorUnit();
		ArrayList values = axis.TickValues;
		if (axis.IsVisible() && axis.GetTickLabelPosition() != LabelPosition.None)
		{
			if (!axis.IsReverseOrder())
			{
				axis.InitLabelTexts(axis.TickValues.Count);
				// Labels are walked from the largest tick down. A tick is skipped unless its gap
				// to a neighbour equals the major unit: indices 2 and up compare with the previous
				// tick, and indices 0 and 1 with the next. For ticks 0, 20, 40 and a major unit of
				// 20, all three pass.
				for (int i = axis.TickValues.Count - 1; i >= 0; i--)
				{
					double tickValue = Convert.ToDouble(values[i]);
					double displayValue = axis.IsLogScale() ? axis.GetLogValue(tickValue) : tickValue;
					if (i - 1 > 0)
					{
						if (Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[i - 1]))) != majorUnit)
						{
							continue;
						}
					}
					else if (i + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[i + 1]))) != majorUnit)
					{
						continue;
					}
					// The label sits on the upward spoke at a distance proportional to its value
					// within min..max. With radius 100, min 0, max 50 and tick 20, that is 40
					// pixels above the centre.
					distance = Math.Abs(tickValue - minValue);
					double offset = radius * distance / (maxValue - minValue);
					double labelX = centerX + offset * Math.Cos(1.5707963267948966);
					double labelY = centerY - offset * Math.Sin(1.5707963267948966);
					// Non-log values are scaled by ten to the grid format's exponent before
					// formatting.
					displayValue = axis.IsLogScale() ? displayValue : displayValue * Math.Pow(10d, axis.GetGridFormat().GetExponent());
					string TextBlockNodeName = FormatCellValue(axis, displayValue);
					Color labelColor = axis.GetTextFormat().GetFontColor();
					labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, axis.GetTextFormat().GetDisplayText(), labelColor, axis);
					if (useSeriesFormat)
					{
						TextBlockNodeName = DataLabelRenderer.FormatValue(curChart.GetPrintSettings(), displayValue, firstPoint.GetCaption(), firstPoint.GetShowCaption(), curChart.IsEnabledFlag());
						labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, firstPoint.GetCaption(), labelColor, axis);
					}
					Font font = axis.GetTextFormat().GetDrawingFont();
					int rotation = axis.GetTextFormat().GetRotationAngle();
					Size labelSize = TextLayout.MeasureText(axis.GetBaseObject().Mode(), TextBlockNodeName, rotation, font, bounds.Size, TextAlignment.Center, TextAlignment.Center, curChart.IsEnabled());
					labelSize.Width += axis.GetLabelPadding() * 2;
					// The label box is placed left of the spoke, separated by its padded width
					// plus 1.1% of the chart width, and centred vertically on the tick.
					labelX = labelX - labelSize.Width - ((ChartElement)axis.GetBaseObject()).Width * 0.011;
					labelY -= labelSize.Height / 2d;
					Rectangle region = new Rectangle((int)labelX, (int)labelY, labelSize.Width, labelSize.Height);
					DrawRotatedTextWithFormat(context, region, TextBlockNodeName, rotation, textFormat.GetCellsFont() as TextOptions, font, labelColor, TextAlignment.Center, TextAlignment.Center, StringFormat.GenericTypographic, curChart.IsEnabled());
					axis.LabelTexts[i] = TextBlockNodeName;
				}
			}
			else
			{
				axis.InitLabelTexts(axis.TickValues.Count);
				for (int i = 0; i < axis.TickValues.Count; i++)
				{
					double tickValue = Convert.ToDouble(values[i]);
					double displayValue = axis.IsLogScale() ? axis.GetLogValue(tickValue) : tickValue;
					if (i - 1 > 0)
					{
						if (Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[i - 1]))) != majorUnit)
						{
							continue;
						}
					}
					else if (i + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[i + 1]))) != majorUnit)
					{
						continue;
					}
					// In reverse order, tick i takes the radius of tick Count-1-i, so the smallest
					// value lands on the outer ring. For ticks 0, 20, 40, the label "0" is drawn
					// at the distance of 40.
					distance = Math.Abs(Convert.ToDouble(values[values.Count - 1 - i]) - minValue);
					double offset = radius * distance / (maxValue - minValue);
					double labelX = centerX + offset * Math.Cos(1.5707963267948966);
					double labelY = centerY - offset * Math.Sin(1.5707963267948966);
					displayValue = axis.IsLogScale() ? displayValue : displayValue * Math.Pow(10d, axis.GetGridFormat().GetExponent());
					string TextBlockNodeName = FormatCellValue(axis, displayValue);
					Color labelColor = axis.GetTextFormat().GetFontColor();
					labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, axis.GetTextFormat().GetDisplayText(), labelColor, axis);
					if (useSeriesFormat)
					{
						TextBlockNodeName = DataLabelRenderer.FormatValue(curChart.GetPrintSettings(), displayValue, firstPoint.GetCaption(), firstPoint.GetShowCaption(), curChart.IsEnabledFlag());
						labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, firstPoint.GetCaption(), labelColor, axis);
					}
					Font font = axis.GetTextFormat().GetDrawingFont();
					int rotation = axis.GetTextFormat().GetRotationAngle();
					Size labelSize = TextLayout.MeasureText(axis.GetBaseObject().Mode(), TextBlockNodeName, rotation, font, bounds.Size, TextAlignment.Center, TextAlignment.Center, curChart.IsEnabled());
					labelSize.Width += axis.GetLabelPadding() * 2;
					labelX = labelX - labelSize.Width - ((ChartElement)axis.GetBaseObject()).Width * 0.011;
					labelY -= labelSize.Height / 2d;
					Rectangle region = new Rectangle((int)labelX, (int)labelY, labelSize.Width, labelSize.Height);
					DrawRotatedTextWithFormat(context, region, TextBlockNodeName, rotation, textFormat.GetCellsFont() as TextOptions, font, labelColor, TextAlignment.Center, TextAlignment.Center, StringFormat.GenericTypographic, curChart.IsEnabled());
					axis.LabelTexts[i] = TextBlockNodeName;
				}
			}
		}
		// When the base object is dirty and this axis is its title axis, the ring bounds come from
		// the raw MaxValue, MinValue and unit properties, converted on a log scale. Otherwise they
		// come from the getter methods.
		if (axis.GetBaseObject().IsDirty && object.ReferenceEquals(axis, axis.GetBaseObject().GetTitleAxis()))
		{
			distance = 0d;
			maxValue = axis.IsLogScale() ? axis.ConvertLogValue(axis.MaxValue) : axis.MaxValue;
			minValue = axis.IsLogScale() ? axis.ConvertLogValue(axis.MinValue) : axis.MinValue;
			majorUnit = axis.IsLogScale() ? axis.ConvertLogValue(axis.MajorUnit) : axis.MajorUnit;
			minorUnit = axis.IsLogScale() ? axis.ConvertLogValue(axis.MinorUnit) : axis.MinorUnit;
			// A positive unit is required; without it the gridline loop would never advance. Rings
			// run from min + unit while they do not exceed max, so max itself gets a ring when
			// reached exactly.
			if (majorUnit > 0d)
			{
				double gridValue = minValue + majorUnit;
				while (gridValue <= maxValue)
				{
					distance = Math.Abs(gridValue - minValue);
					double gridRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;
					for (int index = 0; index < pointCount; index++)
					{
						if (!axis.GetFormatThree().IsHidden() && axis.GetMajorTickMark() != TickMarkType2.None && !axis.GetFormatFour().IsHidden() && axis.IsVisible())
						{
							// Each tick is a segment perpendicular to the spoke, centred where the
							// ring meets it. Both ends lie at distance sqrt(r^2 + L^2), turned by
							// atan(L / r) to either side. For r = 30 and L = 4, that is about
							// 30.27 pixels and 0.133 radians, giving an 8-pixel tick.
							double halfAngle = Math.Atan(axis.GetMajorTickLength() / gridRadius);
							double tickRadius = Math.Sqrt(Math.Pow(gridRadius, 2d) + Math.Pow((double)axis.GetMajorTickLength(), 2d));
							double startX = centerX + tickRadius * Math.Cos(angle + halfAngle);
							double startY = centerY - tickRadius * Math.Sin(angle + halfAngle);
							PointF start = new PointF((float)startX, (float)startY);
							double endX = centerX + tickRadius * Math.Cos(angle - halfAngle);
							double endY = centerY - tickRadius * Math.Sin(angle - halfAngle);
							PointF end = new PointF((float)endX, (float)endY);
							axis.GetFormatOne().DrawLine(start, end);
						}
						angle -= span;
					}
					gridValue = DrawingUtils.AddWithPrecision(gridValue, majorUnit);
				}
			}
			if (minorUnit > 0d)
			{
				double gridValue = minValue + minorUnit;
				while (gridValue <= maxValue)
				{
					distance = Math.Abs(gridValue - minValue);
					double gridRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;
					for (int index = 0; index < pointCount; index++)
					{
						// Minor ticks only depend on the fourth format being visible, while major
						// ticks also need the third.
						if (!axis.GetFormatFour().IsHidden() && axis.GetMinorTickMark() != TickMarkType2.None && axis.IsVisible())
						{
							double halfAngle = Math.Atan(axis.GetMinorTickLength() / gridRadius);
							double tickRadius = Math.Sqrt(Math.Pow(gridRadius, 2d) + Math.Pow((double)axis.GetMinorTickLength(), 2d));
							double startX = centerX + tickRadius * Math.Cos(angle + halfAngle);
							double startY = centerY - tickRadius * Math.Sin(angle + halfAngle);
							PointF start = new PointF((float)startX, (float)startY);
							double endX = centerX + tickRadius * Math.Cos(angle - halfAngle);
							double endY = centerY - tickRadius * Math.Sin(angle - halfAngle);
							PointF end = new PointF((float)endX, (float)endY);
							axis.GetFormatOne().DrawLine(start, end);
						}
						angle -= span;
					}
					gridValue = DrawingUtils.AddWithPrecision(gridValue, minorUnit);
				}
			}
		}
		else
		{
			distance = 0d;
			maxValue = axis.GetMaxValue();
			minValue = axis.GetMinValue();
			majorUnit = axis.GetMajorUnit();
			minorUnit = axis.GetMinorUnit();
			if (majorUnit > 0d)
			{
				double gridValue = minValue + majorUnit;
				while (gridValue <= maxValue)
				{
					distance = Math.Abs(gridValue - minValue);
					double gridRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;
					for (int index = 0; index < pointCount; index++)
					{
						if (!axis.GetFormatThree().IsHidden() && axis.GetMajorTickMark() != TickMarkType2.None && !axis.GetFormatFour().IsHidden() && axis.IsVisible())
						{
							double halfAngle = Math.Atan(axis.GetMajorTickLength() / gridRadius);
							double tickRadius = Math.Sqrt(Math.Pow(gridRadius, 2d) + Math.Pow((double)axis.GetMajorTickLength(), 2d));
							double startX = centerX + tickRadius * Math.Cos(angle + halfAngle);
							double startY = centerY - tickRadius * Math.Sin(angle + halfAngle);
							PointF start = new PointF((float)startX, (float)startY);
							double endX = centerX + tickRadius * Math.Cos(angle - halfAngle);
							double endY = centerY - tickRadius * Math.Sin(angle - halfAngle);
							PointF end = new PointF((float)endX, (float)endY);
							axis.GetFormatOne().DrawLine(start, end);
						}
						angle -= span;
					}
					gridValue = DrawingUtils.AddWithPrecision(gridValue, majorUnit);
				}
			}
			if (minorUnit > 0d)
			{
				double gridValue = minValue + minorUnit;
				while (gridValue <= maxValue)
				{
					distance = Math.Abs(gridValue - minValue);
					double gridRadius = radius * distance / (maxValue - minValue);
					angle = 1.5707963267948966;
					for (int index = 0; index < pointCount; index++)
					{
						if (!axis.GetFormatFour().IsHidden() && axis.GetMinorTickMark() != TickMarkType2.None && axis.IsVisible())
						{
							double halfAngle = Math.Atan(axis.GetMinorTickLength() / gridRadius);
							double tickRadius = Math.Sqrt(Math.Pow(gridRadius, 2d) + Math.Pow((double)axis.GetMinorTickLength(), 2d));
							double startX = centerX + tickRadius * Math.Cos(angle + halfAngle);
							double startY = centerY - tickRadius * Math.Sin(angle + halfAngle);
							PointF start = new PointF((float)startX, (float)startY);
							double endX = centerX + tickRadius * Math.Cos(angle - halfAngle);
							double endY = centerY - tickRadius * Math.Sin(angle - halfAngle);
							PointF end = new PointF((float)endX, (float)endY);
							axis.GetFormatOne().DrawLine(start, end);
						}
						angle -= span;
					}
					gridValue = DrawingUtils.AddWithPrecision(gridValue, minorUnit);
				}
			}
		}
	}

	/// <summary>
	/// Returns a zero size when the axis is hidden, has no tick labels, or the base object's
	/// secondary plot area is empty. In that case the stored label sizes are not changed.
	/// </summary>
	internal static Size MeasureRadarValueLabels(RenderContext context, ChartAxisScale axis, ChartSeriesNode series, bool isVertical)
	{
		if (!axis.IsVisible() || axis.GetTickLabelPosition() == LabelPosition.None || axis.GetBaseObject().GetSecondaryPlotArea().IsEmpty())
		{
			return new Size(0, 0);
		}
		ChartTitle curChart = axis.GetBaseObject();
		ChartElement3 firstPoint = series.GetSeriesCollection().GetItem(0);
		series.EnsureLoaded();
		ShapeTextFormat textFormat = axis.GetTextFormat();
		// Without a first point the number format is empty and the link flag defaults to true.
		string numberFormat = firstPoint != null ? firstPoint.GetCaption() : string.Empty;
		bool isLinked = firstPoint != null ? firstPoint.GetShowCaption() : true;
		bool useSeriesFormat = false;
		if (textFormat.GetIsEnabled() && firstPoint != null)
		{
			useSeriesFormat = true;
		}
		int maxWidth = 0;
		int maxHeight = 0;
		ArrayList values = axis.TickValues;
		if (!axis.IsLogScale())
		{
			axis.GetMaxScale();
		}
		else
		{
			axis.ConvertLogValue(axis.GetMaxScale());
		}
		if (!axis.IsLogScale())
		{
			axis.GetMinScale();
		}
		else
		{
			axis.ConvertLogValue(axis.GetMinScale());
		}
		double majorStep = axis.IsLogScale() ? axis.ConvertLogValue(axis.GetMajorStep()) : axis.GetMajorStep();
		double minStep = 1e-10;
		// Sized to all ticks. Ticks skipped by the filter keep a zero size in their slot.
		axis.LabelSizes = new Size[values.Count];
		for (int index = 0; index < axis.TickValues.Count; index++)
		{
			double tickValue = Convert.ToDouble(values[index]);
			double displayValue = axis.IsLogScale() ? axis.GetLogValue(tickValue) : tickValue;
			if (index - 1 > 0)
			{
				if (Math.Abs(DrawingUtils.SubtractWithPrecision(majorStep, Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[index - 1]))))) / majorStep > 1e+10)
				{
					continue;
				}
			}
			else if (index + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(majorStep, Math.Abs(DrawingUtils.SubtractWithPrecision(tickValue, Convert.ToDouble(values[index + 1]))))) / minStep > 1e+10)
			{
				continue;
			}
			// A fixed format replaces the number format with a table string and leaves the value
			// unscaled. Otherwise non-log values are scaled by the grid exponent, as when drawing.
			if (axis.UseFixedFormat())
			{
				numberFormat = StringTable.GetString(-301414678);
			}
			else
			{
				displayValue = axis.IsLogScale() ? displayValue : displayValue * Math.Pow(10d, axis.GetGridFormat().GetExponent());
			}
			string TextBlockNodeName = string.Empty;
			Color labelColor = textFormat.GetFontColor();
			if (useSeriesFormat)
			{
				TextBlockNodeName = DataLabelRenderer.FormatValue(curChart.GetPrintSettings(), displayValue, numberFormat, isLinked, curChart.IsEnabledFlag());
				labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, numberFormat, labelColor, axis);
			}
			else
			{
				TextBlockNodeName = FormatCellValue(axis, displayValue);
				labelColor = DataLabelRenderer.ResolveLabelColor(displayValue, textFormat.GetDisplayText(), labelColor, axis);
			}
			// Labels are measured against the secondary plot area's size and padded on both sides
			// before the running maxima are updated.
			Size labelSize = TextLayout.MeasureText(curChart.Mode(), TextBlockNodeName, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), curChart.GetSecondaryPlotArea().Bounds.Size, TextAlignment.Center, TextAlignment.Center, curChart.IsEnabled());
			labelSize.Width += axis.GetLabelPadding() * 2;
			axis.LabelSizes[index] = labelSize;
			if (labelSize.Width > maxWidth)
			{
				maxWidth = labelSize.Width;
			}
			if (labelSize.Height > maxHeight)
			{
				maxHeight = labelSize.Height;
			}
		}
		// Room for major tick marks on both sides of the axis is added, rounded to the nearest
		// pixel. A tick length of 3 adds 6 and a length of 2.3 adds 5. It is added to the height
		// for a vertical layout and to the width otherwise.
		if (isVertical)
		{
			maxHeight += (int)(2 * axis.GetMajorTickLength() + 0.5);
		}
		else
		{
			maxWidth += (int)(2 * axis.GetMajorTickLength() + 0.5);
		}
		axis.LabelWidth = maxWidth;
		axis.LabelHeight = maxHeight;
		return new Size(maxWidth, maxHeight);
	}
}
