/*
 * Draws the tick marks and text labels of chart axes. One routine draws log-scale minor ticks
 * along a horizontal line. Two routines draw category labels down a vertical axis: one for
 * ordinary categories, including multi-level group labels and divider lines, and one for
 * time-scale axes. Another routine draws value labels across a horizontal axis. The label routines
 * share the axis's label state: InitLabelTexts is called before any index of LabelTexts is
 * written. LabelPosition picks the placement: 1 is beside the plot area's left or top edge, 2 is
 * beside its right or bottom edge, 3 is beside the given axisPosition, and 0 places no text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing.Texts;

internal partial struct AxisPainter
{
	/// <summary>
	/// Draws minor ticks for a logarithmic axis along the horizontal line at axisPosition. It steps
	/// through unscaled values and maps each one into the pixel range from startPosition to
	/// endPosition. For example, if end is 1000 and LogBase is 10, step is 100, and the loop visits
	/// 100, 200 … 900.
	/// </summary>
	private static void DrawMinorTicks(RenderContext graphics, ChartAxisScale axis, bool isOpposite, float axisPosition, float startPosition, float endPosition, double maxValue, double minValue)
	{
		// With no minor tick mark set, the method draws nothing and skips all the work below.
		if (axis.GetMinorTickMark() == TickMarkType2.None)
		{
			return;
		}
		bool drawBefore;
		bool drawAfter;
		// The crossing axis is read only for CrossesAtMaximum, which moves the ticks to the other
		// side of the line.
		ChartAxisScale crossAxis = SelectAxisForType(axis);
		drawBefore = false;
		drawAfter = false;
		TickMarkType2 tickMark = axis.GetMinorTickMark();
		// Before means a tick toward smaller y (axisPosition minus tick length), and after means
		// toward larger y. Inside and Outside mirror each other, and the opposite side flips the
		// choice. A crossing axis at maximum flips it again. Cross draws both sides, and any other
		// value leaves both flags false so nothing is drawn.
		switch (tickMark)
		{
		case TickMarkType2.Inside:
			drawBefore = true;
			if (isOpposite)
			{
				drawBefore = false;
				drawAfter = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (isOpposite)
				{
					drawBefore = true;
					drawAfter = false;
				}
				else
				{
					drawBefore = false;
					drawAfter = true;
				}
			}
			break;
		case TickMarkType2.Outside:
			drawAfter = true;
			if (isOpposite)
			{
				drawAfter = false;
				drawBefore = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (!isOpposite)
				{
					drawBefore = true;
					drawAfter = false;
				}
				else
				{
					drawBefore = false;
					drawAfter = true;
				}
			}
			break;
		case TickMarkType2.Cross:
			drawBefore = true;
			drawAfter = true;
			break;
		}
		double start;
		start = axis.FromScaleValue(minValue);
		double end = axis.FromScaleValue(maxValue);
		double step;
		// The step is one base-th of the top value, so the ticks are evenly spaced multiples of
		// step in raw units.
		step = end / (double)axis.LogBase();
		int majorCount;
		// The ratio of the top value to the bottom value, truncated, decides below whether the
		// ticks are thinned out.
		majorCount = (int)(end / start);
		double value = step;
		int tickIndex;
		tickIndex = 0;
		if (!axis.IsReversed())
		{
			// The half-step margin stops the loop just short of end, and the 0.4-step margin skips
			// values at or barely above start, so no minor tick is drawn over the range ends.
			while (value < end - step * 0.5)
			{
				if (value > start + step * 0.4)
				{
					double offset;
					// Converts the raw value back to scale units and maps it linearly from
					// ScaleMin–ScaleMax onto the pixel length. A value at ScaleMin gives offset 0,
					// and one at ScaleMax gives the full length.
					offset = (axis.ToScaleValue(value) - axis.GetScaleMin()) * (double)(endPosition - startPosition) / (axis.GetScaleMax() - axis.GetScaleMin());
					float tickX;
					tickX = (float)((double)startPosition + offset);
					tickIndex++;
					// For ranges whose end/start ratio is below 9, only every third tick is drawn.
					// The index is incremented first, so the 3rd, 6th and 9th eligible values get
					// marks.
					if (majorCount < 9)
					{
						if (tickIndex % 3 == 0)
						{
							if (drawBefore)
							{
								axis.GetFormatOne().DrawLine(tickX, axisPosition, tickX, axisPosition - axis.GetTickLength());
							}
							if (drawAfter)
							{
								axis.GetFormatOne().DrawLine(tickX, axisPosition, tickX, axisPosition + axis.GetTickLength());
							}
						}
					}
					else
					{
						if (drawBefore)
						{
							axis.GetFormatOne().DrawLine(tickX, axisPosition, tickX, axisPosition - axis.GetTickLength());
						}
						if (drawAfter)
						{
							axis.GetFormatOne().DrawLine(tickX, axisPosition, tickX, axisPosition + axis.GetTickLength());
						}
					}
				}
				value += step;
			}
			return;
		}
		// On a reversed axis the offset is measured back from endPosition, and every eligible tick
		// is drawn with no every-third thinning.
		while (value < end - step * 0.5)
		{
			if (value > start + step * 0.4)
			{
				double offset;
				offset = (axis.ToScaleValue(value) - axis.GetScaleMin()) * (double)(endPosition - startPosition) / (axis.GetScaleMax() - axis.GetScaleMin());
				float reversedX;
				reversedX = (float)((double)endPosition - offset);
				if (drawBefore)
				{
					axis.GetFormatOne().DrawLine(reversedX, axisPosition, reversedX, axisPosition - axis.GetTickLength());
				}
				if (drawAfter)
				{
					axis.GetFormatOne().DrawLine(reversedX, axisPosition, reversedX, axisPosition + axis.GetTickLength());
				}
			}
			value += step;
		}
	}

	/// <summary>
	/// Draws one label per category along a vertical category axis, then any multi-level group
	/// labels beside them. Time-scale axes are passed to DrawCategoryLabels2 instead. It fills
	/// axis.LabelTexts with the text drawn at each index.
	/// </summary>
	internal static void DrawTickLabels(RenderContext graphics, ChartAxisScale axis, bool isOpposite, float axisPosition, Rectangle plotArea, int categoryCount)
	{
		if (axis.GetCategoryType() == AxisKind.TimeScale)
		{
			DrawCategoryLabels2(graphics, axis, isOpposite, axisPosition, plotArea);
			return;
		}
		ShapeTextFormat textFormat;
		textFormat = axis.GetTextFormat();
		ChartTitle chart;
		chart = axis.GetBaseObject();
		float labelX = 0f;
		float labelOffset;
		// The distance from the axis to the label text is label gap plus tick length plus scaled
		// spacing.
		labelOffset = axis.GetLabelGap() + axis.GetTickLength() + axis.GetTextFormat().GetScaledSpacing();
		float titleX = 0f;
		ArrayList categoryItems = null;
		ArrayList[] categoryLevels = null;
		// Axis group 0 reads the primary category data, and any other group reads the secondary
		// category data.
		if ((int)axis.GetAxisGroup() == 0)
		{
			categoryItems = chart.GetCanvas().GetCategoryItems();
			categoryLevels = chart.GetCanvas().GetCategoryLevels();
		}
		else
		{
			categoryItems = chart.GetCanvas().GetSecondaryCategoryItems();
			categoryLevels = chart.GetCanvas().GetSecondaryCategoryLevels();
		}
		bool useSourceFormat = false;
		// When the text format is enabled and category items exist, each label is formatted with
		// its own item's number format instead of the axis display format.
		if (textFormat.GetIsEnabled() && categoryItems.Count > 0)
		{
			useSourceFormat = true;
		}
		TextAlignment alignment = TextAlignment.Right;
		bool hasLabelArea;
		hasLabelArea = AxisTickCalculator.UsesLabelArea(chart.GetCanvas()[0].GetChartType(), chart);
		// Position 1 puts the labels left of the plot area. If that pushes them past x = 0, they
		// are nudged right by 2. When the chart type uses no label area, only the alignment
		// changes, to Left. Position 2 puts them right of the plot. Position 3 puts them beside
		// axisPosition, on the right when opposite. Position 0 leaves x at 0.
		if (axis.LabelPosition == 1)
		{
			if (hasLabelArea)
			{
				labelX = (float)plotArea.X - axis.LabelAreaWidth - labelOffset;
				if (labelX < 0f)
				{
					labelX += 2f;
				}
				titleX = (float)plotArea.X - labelOffset;
			}
			else
			{
				alignment = TextAlignment.Left;
			}
		}
		else if (axis.LabelPosition == 2)
		{
			labelX = (float)plotArea.Right + labelOffset;
			titleX = (float)plotArea.Right + labelOffset;
			alignment = TextAlignment.Left;
		}
		else if (axis.LabelPosition == 3)
		{
			if (isOpposite)
			{
				labelX = axisPosition + labelOffset;
				titleX = axisPosition + labelOffset;
				alignment = TextAlignment.Left;
			}
			else
			{
				labelX = axisPosition - labelOffset - axis.LabelAreaWidth;
				titleX = axisPosition - labelOffset;
			}
		}
		int divisions;
		divisions = 0;
		// With between-categories placement or a visible legend, each category gets its own slot
		// and its label is centered in it. Otherwise labels sit on the boundaries of categoryCount
		// − 1 intervals, and a single category is forced to one interval to avoid dividing by
		// zero. For height 300 and 4 categories, that gives cells of 75 or 100.
		if (axis.IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = categoryCount;
		}
		else
		{
			divisions = categoryCount - 1;
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		double cellHeight;
		cellHeight = (double)plotArea.Height / (double)divisions;
		axis.InitLabelTexts(categoryCount);
		for (int i = 0; i < categoryCount; i++)
		{
			double offset;
			// For example, with cell 75 and between-categories placement, i = 0 gives offset
			// 112.5. The label y is then bottom − 112.5 + 75 = bottom − 37.5, the middle of the
			// lowest slot.
			offset = (double)(i + 1) * cellHeight;
			if (axis.IsBetweenCategories() || axis.GetBaseObject().IsLegendVisible())
			{
				offset += cellHeight / 2.0;
			}
			float labelY;
			float titleY;
			// A reversed axis counts down from the plot top instead of up from the bottom.
			if (axis.IsReversed())
			{
				labelY = (float)((double)plotArea.Y + offset - cellHeight);
				titleY = (float)((double)plotArea.Y + offset - cellHeight);
			}
			else
			{
				labelY = (float)((double)(plotArea.Y + plotArea.Height) - offset + cellHeight);
				titleY = (float)((double)(plotArea.Y + plotArea.Height) - offset + cellHeight);
			}
			TextAlignment labelAlignment;
			labelAlignment = alignment;
			// A label is drawn only when labels are shown, the index falls on the label interval
			// (interval 2 gives 0, 2, 4 …) and a value exists for it.
			if (axis.LabelPosition != 0 && i % axis.GetLabelInterval() == 0 && i < axis.LabelValues.Count)
			{
				string text;
				text = string.Empty;
				Color color;
				color = textFormat.GetFontColor();
				if (!useSourceFormat)
				{
					text = FormatCellValue(axis, axis.LabelValues[i]);
					color = DataLabelRenderer.ResolveLabelColor(axis.LabelValues[i], textFormat.GetDisplayText(), color, axis);
				}
				else
				{
					string numberFormat;
					numberFormat = string.Empty;
					bool linkedToSource;
					linkedToSource = false;
					// An index past the category items gets an empty format and is treated as not
					// linked to the source.
					numberFormat = ((i < categoryItems.Count) ? ((ChildNode2)categoryItems[i]).GetNumberFormat() : string.Empty);
					linkedToSource = i < categoryItems.Count && ((ChildNode2)categoryItems[i]).IsLinkedToSource();
					text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.LabelValues[i], numberFormat, linkedToSource, chart.IsEnabledFlag());
					color = DataLabelRenderer.ResolveLabelColor(axis.LabelValues[i], numberFormat, color, axis);
				}
				axis.LabelTexts[i] = text;
				SizeF labelSize;
				// Per-label measured sizes are used when present; otherwise every label uses the
				// shared label width and height.
				labelSize = ((axis.LabelSizes != null) ? new SizeF(axis.LabelSizes[i].Width, axis.LabelSizes[i].Height) : new SizeF(axis.LabelWidth, axis.LabelHeight));
				float extent;
				extent = 0f;
				// The extent is the label's vertical size: its height when unrotated, its width at
				// ±90°, and 0 at other angles, which leaves centering off.
				if (axis.GetTextFormat().GetRotationAngle() == 0)
				{
					extent = labelSize.Height;
				}
				else if (Math.Abs(axis.GetTextFormat().GetRotationAngle()) == 90)
				{
					extent = labelSize.Width;
				}
				bool centerText;
				centerText = false;
				// Labels taller than 1.5 font heights, which are multi-line, are centered instead
				// of right-aligned, and are shifted horizontally further down.
				if ((double)extent > (double)axis.GetTextFormat().GetDrawingFont().Height * 1.5 && labelAlignment == TextAlignment.Right)
				{
					labelAlignment = TextAlignment.Center;
					centerText = true;
				}
				RectangleF labelRect;
				// The rectangle is centered on labelY using the shared LabelHeight, while its
				// height is the label area height.
				labelRect = new RectangleF(labelX, labelY - axis.LabelHeight / 2f, axis.LabelAreaWidth, axis.LabelAreaHeight);
				if (!hasLabelArea)
				{
					// Without a label area the box is given a fixed narrow width of 22.
					labelRect.Width = 22f;
				}
				bool rightToLeft;
				rightToLeft = DrawingUtils.ContainsRightToLeft(text);
				ArrayList textRuns;
				textRuns = DrawingUtils.SplitTextRuns(text, textFormat.GetTextDirection(), textFormat.GetCellsFont(), false);
				// Text split into runs at 0° or ±90° is drawn here and the rest of the loop is
				// skipped. As a result, the later 0°/±90° branch is reached only when there are no
				// runs. For rotation, the box is recentered on the origin with width and height
				// swapped, then translated to the original center and rotated by the negated
				// angle. The saved graphics state is restored so the transform does not carry over
				// to the next label.
				if (textRuns.Count > 0 && (Math.Abs(textFormat.GetRotationAngle()) == 90 || textFormat.GetRotationAngle() == 0))
				{
					GraphicsState state = graphics.Save();
					if (textFormat.GetRotationAngle() != 0)
					{
						float centerX = labelRect.X + labelRect.Width / 2f;
						float centerY = labelRect.Y + labelRect.Height / 2f;
						labelRect = new RectangleF((0f - labelRect.Height) / 2f, (0f - labelRect.Width) / 2f, labelRect.Height, labelRect.Width);
						graphics.TranslateTransform(centerX, centerY);
						graphics.RotateTransform(0 - textFormat.GetRotationAngle());
					}
					TextRenderer renderer = new TextRenderer();
					DrawingUtils.DrawTextRuns(textRuns, renderer, textFormat.GetDrawingFont(), color, new SolidPen());
					PenStyle penStyle;
					penStyle = new PenStyle();
					penStyle.SetAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
					penStyle.SetLineAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
					new CharacterClass(labelRect, penStyle, renderer, textFormat.GetDrawingFont(), rightToLeft, true)
					{
						Options = textFormat.GetCellsFont() as TextOptions,
						WarningCallback = chart.GetSettings().WarningCallback
					}.Draw(graphics, chart.IsEnabled());
					graphics.RestoreState(state);
					continue;
				}
				// Here the angle is 0 or ±90 only when the text produced no runs; other angles
				// fall through to the title-drawing paths below.
				if (textFormat.GetRotationAngle() == 0 || textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90)
				{
					// Truncation applies only to unrotated, unwrapped, unstacked, center-aligned
					// labels in inner plot mode with a non-zero spacing mode or no label area. The
					// chart must also be a bar or stacked bar chart, or have no label area, and
					// must not use the compact layout.
					if (axis.GetBaseObject().GetTargetChart().PlotArea.IsInnerMode() && ((int)axis.GetLabelSpacingMode() != 0 || !hasLabelArea) && textFormat.GetRotationAngle() == 0 && !textFormat.GetIsWrapped() && !textFormat.GetIsStacked() && axis.GetLabelAlignment() == AxisRef.Center && (axis.GetBaseObject().GetChartKind() == ChartType2.BarStacked || axis.GetBaseObject().GetChartKind() == ChartType2.Bar || !hasLabelArea) && !axis.GetBaseObject().GetTargetChart().IsCompactLayout())
					{
						SizeF textSize;
						textSize = graphics.MeasureString8(text, textFormat.GetDrawingFont());
						float textWidth;
						textWidth = textSize.Width;
						bool truncated;
						truncated = false;
						// Truncates only when the text is wider than its box and two lines would
						// not fit in the cell, so wrapping is not possible. The box first grows
						// left by up to its own X, so it never starts left of 0.
						if ((double)textWidth > (double)labelRect.Width && (double)textSize.Height * 2.0 > cellHeight)
						{
							float shift;
							shift = Math.Min(labelRect.X, textWidth - labelRect.Width);
							labelRect.X -= shift;
							labelRect.Width += shift;
							// Drops one character at a time, measuring with the suffix string
							// appended, until the text fits within half a pixel or one character
							// remains. The suffix is appended once if anything was cut.
							while ((double)textWidth > (double)labelRect.Width + 0.5 && text.Length > 1)
							{
								text = text.Substring(0, text.Length - 1);
								SizeF truncatedSize;
								truncatedSize = graphics.MeasureString8(text + StringTable.GetString(-301428818), textFormat.GetDrawingFont());
								textWidth = truncatedSize.Width;
								truncated = true;
							}
							if (truncated)
							{
								text += StringTable.GetString(-301428818);
							}
						}
					}
					// Measures the text at the centered alignment and moves the box right by half
					// of the unused width, so the text block sits centered in its box.
					if (centerText)
					{
						StringFormat stringFormat;
						stringFormat = new StringFormat();
						stringFormat.Alignment = TextLayout.ToStringAlignment(labelAlignment);
						stringFormat.LineAlignment = TextLayout.ToStringAlignment(TextAlignment.Center);
						stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
						SizeF measuredSize;
						measuredSize = graphics.MeasureString4(text, textFormat.GetDrawingFont(), new SizeF(labelRect.Width, labelRect.Height), stringFormat);
						stringFormat.Dispose();
						float spare;
						spare = labelRect.Width - measuredSize.Width;
						labelRect.X += spare / 2f;
					}
					// Records the label's text and box on the axis before it is drawn.
					LayoutLabelText(axis, text, labelRect);
					DrawRotatedText(graphics, Rectangle.Round(labelRect), text, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), color, labelAlignment, TextAlignment.Center, chart.IsEnabled());
				}
				else if (textRuns.Count == 0)
				{
					DrawAxisTitle(graphics, axis.GetBaseObject(), text, new PointF(titleX, titleY), new SizeF(axis.LabelAreaWidth, axis.LabelAreaHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), color, axis.GetLabelAlignment());
				}
				else
				{
					DrawAxisTitleWithOptions(graphics, axis.GetBaseObject(), text, new PointF(titleX, titleY), new SizeF(axis.LabelAreaWidth, axis.LabelAreaHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), color, axis.GetLabelAlignment(), textFormat);
				}
			}
		}
		// Group levels are drawn only when levels and category items exist and labels are shown.
		if (categoryLevels == null || categoryLevels.Length == 0 || categoryItems.Count <= 0 || axis.LabelPosition == 0)
		{
			return;
		}
		float groupOffset;
		// The group labels start outside the first-level labels, one label offset further out per
		// level plus one.
		groupOffset = labelOffset * (float)(categoryLevels.Length + 1);
		bool showOnLeft;
		showOnLeft = false;
		float groupX;
		groupX = plotArea.X;
		// The group lines start at groupX, the plot edge or the axis, and the text starts at
		// labelX, beyond the first-level labels on the same side.
		if (axis.LabelPosition == 1)
		{
			labelX = (float)plotArea.X - axis.LabelWidth - groupOffset;
			showOnLeft = true;
			groupX = plotArea.X;
		}
		else if (axis.LabelPosition == 2)
		{
			labelX = (float)plotArea.Right + groupOffset + axis.LabelWidth;
			showOnLeft = false;
			groupX = plotArea.Right;
		}
		else if (axis.LabelPosition == 3)
		{
			if (isOpposite)
			{
				labelX = axisPosition + groupOffset + axis.LabelWidth;
				showOnLeft = false;
			}
			else
			{
				labelX = axisPosition - groupOffset - axis.LabelWidth;
				showOnLeft = true;
			}
			groupX = axisPosition;
		}
		float groupY;
		// Groups are stacked from the plot bottom upward, or from the top downward on a reversed
		// axis, matching the label order above.
		if (!axis.IsReversed())
		{
			groupY = plotArea.Bottom;
		}
		else
		{
			groupY = plotArea.Y;
		}
		DrawLabelGroups(graphics, categoryLevels, showOnLeft, axis, textFormat, cellHeight, plotArea, labelOffset, groupX, labelX, groupY);
	}

	/// <summary>
	/// Draws each category level as a column of labels rotated 90°, each spanning its leaf count ×
	/// height. Divider lines run from legendX to the text column. After each level, y resets and
	/// the column moves outward by the text width plus fh.
	/// </summary>
	private static void DrawLabelGroups(RenderContext graphics, ArrayList[] lists, bool showOnLeft, ChartAxisScale axis, ShapeTextFormat textFormat, double height, Rectangle ra, float fh, float legendX, float legendCenterX, float legendY)
	{
		float startY = legendY;
		float levelWidth;
		// The per-level width is the distance from the plot edge to the first text column, shared
		// among the levels and reduced to 95%. It is used only when the plot width is negative.
		levelWidth = ra.X - legendCenterX;
		if (lists.Length != 0)
		{
			levelWidth /= (float)lists.Length;
			levelWidth *= 0.95f;
		}
		for (int i = 0; i < lists.Length; i++)
		{
			Size textSize;
			textSize = new Size(0, 0);
			ArrayList arrayList;
			arrayList = lists[i];
			for (int j = 0; j < arrayList.Count; j++)
			{
				ChildNode2 node;
				node = (ChildNode2)arrayList[j];
				float span;
				// For example, a node with 2 leaves and a cell height of 50 spans 100. Its text is
				// centered 50 above the current boundary on a normal axis.
				span = (float)(CountLeafItems((CategoryLabel)node) * height);
				string text;
				text = DataLabelRenderer.FormatValue(axis.GetBaseObject().GetPrintSettings(), node.GetValue(), node.GetNumberFormat(), node.IsLinkedToSource(), axis.GetBaseObject().IsEnabledFlag());
				textSize = TextLayout.MeasureText(axis.GetBaseObject().Mode(), text, 90, textFormat.GetDrawingFont(), new SizeF(ra.Size.Width, span), TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), axis.GetBaseObject().IsEnabled());
				float textX;
				// On the left side the column x is the text's left edge; on the right side the
				// text ends at that x.
				textX = (float)(showOnLeft ? legendCenterX : (legendCenterX - textSize.Width));
				float textY;
				if (!axis.IsReversed())
				{
					textY = legendY - span / 2f - textSize.Height / 2;
				}
				else
				{
					textY = legendY + span / 2f - textSize.Height / 2;
				}
				TextAlignment alignment;
				alignment = TextAlignment.Top;
				RectangleF rect;
				rect = new RectangleF(textX, textY, textSize.Width, textSize.Height);
				// A negative plot width switches to a fixed level-width box with the text aligned
				// right.
				if (ra.Width < 0)
				{
					alignment = TextAlignment.Right;
					rect = new RectangleF(textX, textY, levelWidth, textSize.Height);
				}
				DrawRotatedText(graphics, Rectangle.Round(rect), text, 90, textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textFormat.GetFontColor(), TextAlignment.Center, alignment, axis.GetBaseObject().IsEnabled());
				// Draws the boundary line at the start of this node's span.
				axis.GetFormatOne().DrawLine(legendX, legendY, legendCenterX, legendY);
				if (axis.GetMajorTickMark() != TickMarkType2.None)
				{
					float lineEnd;
					// The child divider lines run past the text by fh, toward the plot.
					lineEnd = (showOnLeft ? (legendCenterX + (fh + textSize.Width)) : (legendCenterX - (fh + textSize.Width)));
					DrawStackedLines(graphics, node.GetChildren(), legendX, lineEnd, legendY, axis, height);
				}
				if (!axis.IsReversed())
				{
					legendY -= span;
				}
				else
				{
					legendY += span;
				}
			}
			// Closes the level with a line at the far boundary of its last node.
			axis.GetFormatOne().DrawLine(legendX, legendY, legendCenterX, legendY);
			legendY = startY;
			if (ra.Width < 0)
			{
				// The shift uses the text size of the last node measured in this level; an empty
				// level keeps size 0 and moves only by fh.
				legendCenterX = (showOnLeft ? (legendCenterX + levelWidth + fh) : (legendCenterX - levelWidth - fh));
			}
			else
			{
				legendCenterX = (showOnLeft ? (legendCenterX + textSize.Width + fh) : (legendCenterX - textSize.Width - fh));
			}
		}
	}

	/// <summary>
	/// Draws one divider line at the far end of each child, accumulating child spans from y. For
	/// example, children with 1 and 2 leaves, a height of 40 and y = 300 on a normal axis give
	/// lines at 260 and 180.
	/// </summary>
	private static void DrawStackedLines(RenderContext graphics, List<CategoryLabel> lines, float x1, float x2, float y, ChartAxisScale axis, double height)
	{
		float lineY;
		lineY = y;
		for (int i = 0; i < lines.Count; i++)
		{
			float span;
			span = (float)(CountLeafItems(lines[i]) * height);
			if (!axis.IsReversed())
			{
				lineY -= span;
			}
			else
			{
				lineY += span;
			}
			axis.GetFormatOne().DrawLine(x1, lineY, x2, lineY);
		}
	}

	/// <summary>
	/// Draws a horizontal tick at (x, y) on a vertical axis using the minor tick mark type. After
	/// extends toward larger x and before toward smaller x. The opposite side and a crossing axis
	/// at maximum flip the side, as in DrawMinorTicks.
	/// </summary>
	private static void DrawAxisLine2(RenderContext graphics, ChartAxisScale axis, bool isOpposite, float x, float y, Rectangle plotArea)
	{
		ChartAxisScale crossAxis;
		crossAxis = SelectAxisForType(axis);
		bool drawAfter = false;
		bool drawBefore = false;
		switch (axis.GetMinorTickMark())
		{
		case TickMarkType2.Inside:
			drawAfter = true;
			if (isOpposite)
			{
				drawAfter = false;
				drawBefore = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (isOpposite)
				{
					drawAfter = true;
					drawBefore = false;
				}
				else
				{
					drawAfter = false;
					drawBefore = true;
				}
			}
			break;
		case TickMarkType2.Outside:
			drawBefore = true;
			if (isOpposite)
			{
				drawBefore = false;
				drawAfter = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (!isOpposite)
				{
					drawAfter = true;
					drawBefore = false;
				}
				else
				{
					drawAfter = false;
					drawBefore = true;
				}
			}
			break;
		case TickMarkType2.Cross:
			drawAfter = true;
			drawBefore = true;
			break;
		}
		if (drawAfter)
		{
			axis.GetFormatOne().DrawLine(x, y, x + axis.GetTickLength(), y);
		}
		if (drawBefore)
		{
			axis.GetFormatOne().DrawLine(x - axis.GetTickLength(), y, x, y);
		}
	}

	/// <summary>
	/// Draws labels on a time-scale category axis. Each label is placed by the date difference, in
	/// base units, between its value and the axis minimum, rather than by its index.
	/// </summary>
	private static void DrawCategoryLabels2(RenderContext graphics, ChartAxisScale axis, bool isOpposite, float axisPosition, Rectangle plotArea)
	{
		ChartTitle chart;
		chart = axis.GetBaseObject();
		float labelX;
		labelX = 0f;
		float spacing;
		spacing = axis.GetTextFormat().GetScaledSpacing();
		TextAlignment alignment;
		alignment = TextAlignment.Right;
		// Placement mirrors DrawTickLabels but uses only the scaled spacing as the gap, with no
		// tick length or label gap.
		if (axis.LabelPosition == 1)
		{
			labelX = (float)plotArea.X - axis.LabelWidth - spacing;
		}
		else if (axis.LabelPosition == 2)
		{
			labelX = (float)plotArea.Right + spacing;
			alignment = TextAlignment.Left;
		}
		else if (axis.LabelPosition == 3)
		{
			if (isOpposite)
			{
				labelX = axisPosition + spacing;
				alignment = TextAlignment.Left;
			}
			else
			{
				labelX = axisPosition - spacing - axis.LabelWidth;
			}
		}
		ShapeTextFormat textFormat;
		textFormat = axis.GetTextFormat();
		ArrayList categoryItems = null;
		ArrayList[] categoryLevels = null;
		if ((int)axis.GetAxisGroup() == 0)
		{
			categoryItems = chart.GetCanvas().GetCategoryItems();
			categoryLevels = chart.GetCanvas().GetCategoryLevels();
		}
		else
		{
			categoryItems = chart.GetCanvas().GetSecondaryCategoryItems();
			categoryLevels = chart.GetCanvas().GetSecondaryCategoryLevels();
		}
		bool useSourceFormat = false;
		if (textFormat.GetIsEnabled() && categoryItems.Count > 0)
		{
			useSourceFormat = true;
		}
		// Multi-level data also switches to source formatting, and every label then uses the first
		// category item's format.
		if (categoryLevels != null && categoryLevels.Length != 0 && categoryItems.Count > 0)
		{
			useSourceFormat = true;
		}
		int divisions;
		divisions = 0;
		// The axis limits are truncated to whole numbers before the unit differences are counted.
		int maxValue = (int)axis.GetMaxValue();
		int minValue = (int)axis.GetMinValue();
		AxisScale baseUnit = axis.GetBaseUnit();
		// The slot count here follows the chart's primary axis setting, while the offset below
		// follows this axis. Between-categories placement adds a slot so the last date gets a
		// centered cell of its own.
		if (chart.GetPrimaryAxis().IsBetweenCategories() || chart.IsLegendVisible())
		{
			divisions = DateDifference(baseUnit, maxValue, minValue, axis.GetBaseObject().IsEnabledFlag()) + 1;
		}
		else
		{
			divisions = DateDifference(baseUnit, maxValue, minValue, axis.GetBaseObject().IsEnabledFlag());
			if (divisions == 0)
			{
				divisions = 1;
			}
		}
		double cellHeight;
		cellHeight = (double)plotArea.Height / (double)divisions;
		double labelY;
		labelY = 0.0;
		ArrayList labelValues = axis.LabelValues;
		axis.InitLabelTexts(labelValues.Count);
		for (int i = 0; i < labelValues.Count; i++)
		{
			int dateValue;
			dateValue = Convert.ToInt32(axis.LabelValues[i]);
			int dateIndex;
			dateIndex = DateDifference(baseUnit, dateValue, minValue, axis.GetBaseObject().IsEnabledFlag());
			float offset;
			// For example, a difference of 6 with between-categories placement gives 7 cells; a
			// height of 350 makes each 50. A label 2 units from the minimum then gets offset 100 +
			// 25, and y = bottom − 125 − LabelHeight/2.
			offset = (float)(cellHeight * (double)dateIndex);
			if (axis.IsBetweenCategories() || chart.IsLegendVisible())
			{
				offset = (float)((double)offset + cellHeight / 2.0);
			}
			if (axis.IsReversed())
			{
				labelY = (double)plotArea.Y + offset;
			}
			else
			{
				labelY = (double)(plotArea.Y + plotArea.Height) - offset;
			}
			// Moves y from the label's center to its top edge.
			labelY -= axis.LabelHeight / 2f;
			// The position is computed for every value, but text is drawn only when labels are
			// shown and the index falls on the label interval.
			if (axis.LabelPosition == 0 || i % axis.GetLabelInterval() != 0)
			{
				continue;
			}
			string text;
			text = string.Empty;
			Color color;
			color = textFormat.GetFontColor();
			if (!useSourceFormat)
			{
				text = FormatCellValue(axis, axis.LabelValues[i]);
				color = DataLabelRenderer.ResolveLabelColor(axis.LabelValues[i], textFormat.GetDisplayText(), color, axis);
			}
			else
			{
				string numberFormat;
				numberFormat = string.Empty;
				bool linkedToSource;
				linkedToSource = false;
				numberFormat = ((ChildNode2)categoryItems[0]).GetNumberFormat();
				linkedToSource = ((ChildNode2)categoryItems[0]).IsLinkedToSource();
				text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), axis.LabelValues[i], numberFormat, linkedToSource, chart.IsEnabledFlag());
				color = DataLabelRenderer.ResolveLabelColor(axis.LabelValues[i], numberFormat, color, axis);
			}
			RectangleF labelRect;
			labelRect = new RectangleF(labelX, (float)labelY, axis.LabelWidth, axis.LabelHeight);
			LayoutLabelText(axis, text, labelRect);
			DrawRotatedText(graphics, Rectangle.Round(labelRect), text, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), color, alignment, TextAlignment.Center, chart.IsEnabled());
			// The text is stored after drawing; skipped indices keep whatever InitLabelTexts set.
			axis.LabelTexts[i] = text;
		}
	}

	/// <summary>
	/// Draws value labels across a horizontal value axis, skipping values that sit too close
	/// together. It also places the grid format's chart box beside the labels and finally refreshes
	/// that layout. An empty plot rectangle draws nothing.
	/// </summary>
	internal static void DrawValueLabels2(RenderContext graphics, ChartAxisScale axis, bool isOpposite, float axisPosition, Rectangle plotArea, ChartSeriesNode seriesNode)
	{
		if (DrawingUtils.IsEmptyRectangle(plotArea))
		{
			return;
		}
		// A display-unit label moves axisPosition away from the plot. Only the position-3 branch
		// below reads axisPosition.
		if (axis.DisplayUnitLabel != null)
		{
			if (axis.LabelPosition == 1)
			{
				axisPosition += axis.DisplayUnitLabel.Bounds.Height + axis.GetLabelGap();
			}
			else if (axis.LabelPosition == 2)
			{
				axisPosition -= axis.DisplayUnitLabel.Bounds.Height + axis.GetLabelGap();
			}
		}
		ShapeTextFormat textFormat = axis.GetTextFormat();
		ChartTitle chart = axis.GetBaseObject();
		ChartLayoutAdjuster layout = axis.GetGridFormat();
		float labelY = 0f;
		float spacing = axis.GetTextFormat().GetScaledSpacing();
		// The gap also grows by the display-unit label's height plus the label gap, for every
		// position.
		if (axis.DisplayUnitLabel != null)
		{
			spacing += axis.DisplayUnitLabel.Bounds.Height + axis.GetLabelGap();
		}
		// The layout chart box is set just below the labels for position 1 and just above them for
		// positions 2 and 3-opposite, and it is right-aligned with the plot.
		if (axis.LabelPosition == 1)
		{
			labelY = (float)(plotArea.Bottom + spacing);
			layout.GetChart().Bounds.Y = (int)(labelY + axis.LabelHeight);
		}
		else if (axis.LabelPosition == 2)
		{
			labelY = (float)plotArea.Y - spacing - axis.LabelHeight;
			layout.GetChart().Bounds.Y = (int)labelY - layout.GetChart().Bounds.Height;
		}
		else if (axis.LabelPosition == 3)
		{
			if (isOpposite)
			{
				labelY = axisPosition - spacing - axis.LabelHeight;
				layout.GetChart().Bounds.Y = (int)labelY - layout.GetChart().Bounds.Height;
			}
			else
			{
				labelY = axisPosition + spacing;
				layout.GetChart().Bounds.Y = (int)(labelY + axis.LabelHeight);
			}
		}
		layout.GetChart().Bounds.X = plotArea.Right - layout.GetChart().Bounds.Width;
		ArrayList labelValues = axis.LabelValues;
		string item = "";
		ChartElement3 firstSeries = seriesNode.GetSeriesCollection().GetAt(0);
		double maxValue;
		// On a log scale, the limits and major unit are converted to scale values so that the
		// linear mapping of positions below works in scale space.
		maxValue = (axis.IsLogScale() ? axis.ToScaleValue(axis.GetMaxValue()) : axis.GetMaxValue());
		double minValue;
		minValue = (axis.IsLogScale() ? axis.ToScaleValue(axis.GetMinValue()) : axis.GetMinValue());
		double majorUnit;
		majorUnit = (axis.IsLogScale() ? axis.ToScaleValue(axis.GetMajorUnit()) : axis.GetMajorUnit());
		ValueList values;
		values = new ValueList(labelValues.Count, 0);
		List<string> texts = new List<string>();
		List<Color> colors = new List<Color>();
		string numberFormat = ((firstSeries != null) ? firstSeries.GetLabel() : string.Empty);
		// Without a first series the format is empty and the value counts as linked to the source.
		bool linkedToSource = firstSeries?.GetLinkedToSource() ?? true;
		bool useSourceFormat = false;
		if (textFormat.GetIsEnabled() && firstSeries != null)
		{
			useSourceFormat = true;
		}
		for (int i = 0; i < labelValues.Count; i++)
		{
			double value = Convert.ToDouble(labelValues[i]);
			double displayValue = (axis.IsLogScale() ? axis.FromScaleValue(value) : value);
			// Keeps a value only if it is at least majorUnit × bjte from a neighbour. From index 2
			// on, the previous value is compared; indices 0 and 1 compare with the next one, and a
			// lone last value is kept.
			if ((i - 1 > 0) ? (Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(labelValues[i - 1]))) >= majorUnit * bjte) : (i + 1 >= labelValues.Count || Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(labelValues[i + 1]))) >= majorUnit * bjte))
			{
				string text;
				text = string.Empty;
				Color color;
				color = textFormat.GetFontColor();
				// A linear display value is multiplied by ten to the grid format's unit exponent;
				// for example, exponent 3 turns 2.5 into 2500.
				displayValue = (axis.IsLogScale() ? displayValue : (displayValue * Math.Pow(10.0, axis.GetGridFormat().GetUnitExponent())));
				if (useSourceFormat)
				{
					text = DataLabelRenderer.FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, linkedToSource, chart.IsEnabledFlag());
					color = DataLabelRenderer.ResolveLabelColor(displayValue, numberFormat, color, axis);
				}
				else
				{
					text = FormatCellValue(axis, displayValue);
					color = DataLabelRenderer.ResolveLabelColor(displayValue, textFormat.GetDisplayText(), color, axis);
				}
				textFormat.GetDisplayText();
				// The raw value is kept for positioning, while the text and color come from the
				// display value.
				values.Add(value);
				texts.Add(text);
				colors.Add(color);
			}
		}
		if (!axis.IsReversed())
		{
			axis.InitLabelTexts(values.Count());
			for (int j = 0; j < values.Count(); j++)
			{
				double value = values[j];
				// Maps the value linearly across the plot width. For example, with min 0, max 100
				// and width 400, a value of 25 lands at X + 100.
				float labelX = (float)(plotArea.X + (value - minValue) / (maxValue - minValue) * (double)plotArea.Width);
				if (axis.LabelPosition != 0)
				{
					item = texts[j];
					axis.LabelTexts[j] = item;
					Color textColor;
					textColor = colors[j];
					Size textSize;
					// Measures the text unbounded. At ±90° its height becomes the horizontal
					// extent used for centering, and at other angles it is the size passed to
					// DrawAxisTitle.
					textSize = TextLayout.MeasureText(graphics, item, 0, textFormat.GetDrawingFont(), new SizeF(10000f, 10000f), TextAlignment.Center, TextAlignment.Center, 0, chart.IsEnabled());
					if (textFormat.GetRotationAngle() == 0)
					{
						RectangleF rect;
						rect = new RectangleF(labelX - axis.LabelWidth / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						DrawRotatedText(graphics, Rectangle.Round(rect), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
					}
					else if (textFormat.GetRotationAngle() == 90)
					{
						RectangleF rect2 = new RectangleF(labelX - textSize.Height / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						TextAlignment alignment = TextAlignment.Center;
						// At +90° a Left axis alignment becomes Right text alignment and Right
						// becomes Left. At −90° the alignments are kept as they are.
						if (axis.GetLabelAlignment() == AxisRef.Left)
						{
							alignment = TextAlignment.Right;
						}
						else if (axis.GetLabelAlignment() == AxisRef.Right)
						{
							alignment = TextAlignment.Left;
						}
						DrawRotatedText(graphics, Rectangle.Round(rect2), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor, alignment, TextAlignment.Center, chart.IsEnabled());
					}
					else if (textFormat.GetRotationAngle() == -90)
					{
						RectangleF rect3 = new RectangleF(labelX - textSize.Height / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						TextAlignment alignment2 = TextAlignment.Center;
						if (axis.GetLabelAlignment() == AxisRef.Left)
						{
							alignment2 = TextAlignment.Left;
						}
						else if (axis.GetLabelAlignment() == AxisRef.Right)
						{
							alignment2 = TextAlignment.Right;
						}
						DrawRotatedText(graphics, Rectangle.Round(rect3), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor, alignment2, TextAlignment.Center, chart.IsEnabled());
					}
					else
					{
						DrawAxisTitle(chart.Mode(), axis.GetBaseObject(), item, new PointF(labelX, labelY), new SizeF(textSize.Width, textSize.Height), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), textColor, axis.GetLabelAlignment());
					}
				}
			}
		}
		else
		{
			axis.InitLabelTexts(values.Count());
			// On a reversed axis the values are walked backwards and measured from the maximum.
			// With the same numbers as before, 25 lands at X + 300.
			for (int k = values.Count() - 1; k >= 0; k--)
			{
				double value2 = values[k];
				float labelX2 = (float)(plotArea.X + (maxValue - value2) / (maxValue - minValue) * (double)plotArea.Width);
				if (axis.LabelPosition != 0)
				{
					item = texts[k];
					axis.LabelTexts[k] = item;
					Color textColor2;
					textColor2 = colors[k];
					Size textSize2;
					textSize2 = TextLayout.MeasureText(graphics, item, 0, textFormat.GetDrawingFont(), new SizeF(10000f, 10000f), TextAlignment.Center, TextAlignment.Center, 0, chart.IsEnabled());
					if (textFormat.GetRotationAngle() == 0)
					{
						RectangleF rect4 = new RectangleF(labelX2 - axis.LabelWidth / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						DrawRotatedText(graphics, Rectangle.Round(rect4), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor2, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
					}
					else if (textFormat.GetRotationAngle() == 90)
					{
						RectangleF rect5 = new RectangleF(labelX2 - textSize2.Height / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						TextAlignment alignment3 = TextAlignment.Center;
						if (axis.GetLabelAlignment() == AxisRef.Left)
						{
							alignment3 = TextAlignment.Right;
						}
						else if (axis.GetLabelAlignment() == AxisRef.Right)
						{
							alignment3 = TextAlignment.Left;
						}
						DrawRotatedText(graphics, Rectangle.Round(rect5), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor2, alignment3, TextAlignment.Center, chart.IsEnabled());
					}
					else if (textFormat.GetRotationAngle() == -90)
					{
						RectangleF rect6 = new RectangleF(labelX2 - textSize2.Height / 2f, labelY, axis.LabelWidth, axis.LabelHeight);
						TextAlignment alignment4 = TextAlignment.Center;
						if (axis.GetLabelAlignment() == AxisRef.Left)
						{
							alignment4 = TextAlignment.Left;
						}
						else if (axis.GetLabelAlignment() == AxisRef.Right)
						{
							alignment4 = TextAlignment.Right;
						}
						DrawRotatedText(graphics, Rectangle.Round(rect6), item, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), textColor2, alignment4, TextAlignment.Center, chart.IsEnabled());
					}
					else
					{
						DrawAxisTitle(chart.Mode(), axis.GetBaseObject(), item, new PointF(labelX2, labelY), new SizeF(textSize2.Width, textSize2.Height), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), textColor2, axis.GetLabelAlignment());
					}
				}
			}
		}
		// The layout is refreshed after its chart bounds were moved above.
		layout.RefreshLayout();
	}
}
