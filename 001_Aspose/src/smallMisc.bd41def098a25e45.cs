/*
 * Draws the tick labels and tick marks of a horizontally laid-out chart axis onto a RenderContext.
 * DrawAxisLabels handles category axes. It sends time-scale axes to DrawCategoryLabels, and
 * otherwise splits the plot rectangle's width into equal slots, formats one value per slot and
 * picks a drawing path by rotation and layout mode. It then draws any multi-level label groups
 * beyond the first row. DrawValueLabels places numeric labels in proportion between the axis
 * minimum and maximum and moves the axis's layout element beside them. The tick routines choose a
 * side for each mark from the tick type, the crossing side and whether the crossing axis crosses
 * at its maximum, and each label routine refills peer.Labels by slot index.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;

internal partial struct AxisPainter
{
	/// <summary>
	/// Draws the category labels of peer along the bottom edge, the top edge or the crossing line
	/// of rect. categoryCount is the default slot count, which value-scale, date,
	/// use-category-count and box-whisker rules can replace. Each drawn text is stored in
	/// peer.Labels, and empty entries are removed before the method returns.
	/// </summary>
	internal static void DrawAxisLabels(RenderContext c, ChartAxisScale peer, bool isYAxisCrossAtMax, float YAxisCrossValue, Rectangle rect, int categoryCount, bool isWebPage)
	{
		bool isEmptyRect = false;
		// An empty plot rectangle is remembered so that a top-positioned label landing above y 0.5
		// can be pushed down to y 5.
		if (DrawingUtils.IsEmptyRectangle(rect))
		{
			isEmptyRect = true;
		}
		// Time-scale axes space labels by date distance rather than by equal slots, so they take
		// their own path and return at once.
		if (peer.GetCategoryType() == AxisKind.TimeScale)
		{
			DrawCategoryLabels(c, peer, isYAxisCrossAtMax, YAxisCrossValue, rect);
			return;
		}
		float labelTop = 0f;
		TextAlignment verticalAlignment = TextAlignment.Top;
		float labelOffset = 0f;
		// LabelPosition 0 means labels are hidden; only visible labels get the text format's
		// offset as a gap from the axis.
		if (peer.LabelPosition != 0)
		{
			labelOffset += (float)peer.GetTextFormat().GetOffset();
		}
		float labelAnchorY = 0f;
		// Position 1 puts labels below rect and position 2 above it, bottom-aligned. Position 3
		// puts them at YAxisCrossValue, above that line when the Y axis crosses at its maximum.
		// labelTop is the top of the label box; labelAnchorY is the box edge nearest the axis and
		// is used by the rotated and title drawing paths.
		if (peer.LabelPosition == 1)
		{
			labelTop = (float)rect.Bottom + labelOffset;
			labelAnchorY = (float)rect.Bottom + labelOffset;
		}
		else if (peer.LabelPosition == 2)
		{
			verticalAlignment = TextAlignment.Bottom;
			labelTop = (float)rect.Y - labelOffset - peer.LabelHeight;
			if (labelTop < 0.5f && isEmptyRect)
			{
				labelTop = 5f;
			}
			labelAnchorY = (float)rect.Y - labelOffset;
		}
		else if (peer.LabelPosition == 3)
		{
			if (isYAxisCrossAtMax)
			{
				labelTop = YAxisCrossValue - labelOffset - peer.LabelHeight;
				labelAnchorY = YAxisCrossValue - labelOffset;
				verticalAlignment = TextAlignment.Bottom;
			}
			else
			{
				labelTop = YAxisCrossValue + labelOffset;
				labelAnchorY = YAxisCrossValue + labelOffset;
			}
		}
		ChartTitle owner = peer.GetBaseObject();
		owner.GetCanvas();
		ShapeTextFormat textFormat = peer.GetTextFormat();
		ArrayList categoryValues;
		ArrayList[] labelGroups;
		// Axis group 0 reads the primary category cells and groups; any other group reads the
		// secondary set.
		if (peer.GetAxisGroup() == 0)
		{
			categoryValues = owner.GetCanvas().GetCategoryValues();
			labelGroups = owner.GetCanvas().GetCategoryLabelGroups();
		}
		else
		{
			categoryValues = owner.GetCanvas().GetSecondaryCategoryValues();
			labelGroups = owner.GetCanvas().GetSecondaryLabelGroups();
		}
		bool useSourceFormat = false;
		// Source number formats are used when the text format is enabled or multi-level groups
		// exist, and only if there are category cells to take formats from.
		if (textFormat.GetIsEnabled() && categoryValues.Count > 0)
		{
			useSourceFormat = true;
		}
		if (labelGroups != null && labelGroups.Length != 0 && categoryValues.Count > 0)
		{
			useSourceFormat = true;
		}
		float unitCount = 0f;
		int categoryTotal = categoryCount;
		// On a value-scale category axis the slot count is the maximum truncated to int, except on
		// date or time-series axes, which use the number of category values.
		if (peer.IsValueScale)
		{
			categoryTotal = (int)peer.GetMaximum();
			if (peer.ScaleKind == AxisKind4.Date)
			{
				categoryTotal = owner.GetCanvas().GetCategoryValues().Count;
			}
			else if (peer.GetBaseObject().GetCanvas().GetCategoryAxisKind() == AxisKind4.TimeSeries)
			{
				categoryTotal = owner.GetCanvas().GetCategoryValues().Count;
			}
		}
		if (!peer.HasMaximum() && !peer.HasMinimum() && peer.UseCategoryCount)
		{
			categoryTotal = owner.GetCanvas().GetCategoryValues().Count;
		}
		// Between-category placement, or the owner's IsLegendVisible flag, gives each category a
		// full slot: N categories make N units. On-tick placement uses N-1 intervals, at least 1,
		// plus an optional half unit. For example, a width of 400 with 5 categories gives 80 per
		// slot between categories and 100 per interval on the tick.
		if (peer.IsBetweenCategories() || owner.IsLegendVisible())
		{
			unitCount = categoryTotal;
		}
		else
		{
			unitCount = categoryTotal - 1;
			if (unitCount == 0f)
			{
				unitCount = 1f;
			}
			if (peer.HasHalfUnitPadding)
			{
				unitCount += 0.5f;
			}
		}
		// unitWidth is the pixel width of one slot; every x position in the loop is derived from
		// it.
		double unitWidth = (double)rect.Width / (double)unitCount;
		ArrayList sortedPoints = null;
		ArrayList boxValues = null;
		ChartSeriesNode firstSeries = owner.GetCanvas().GetSeries(0);
		// Pareto charts label categories in sorted point order, so sortedPoints maps a slot index
		// to the index of the original point.
		if (owner.GetChartKind() == ChartType2.Pareto)
		{
			sortedPoints = firstSeries.GetSeriesCollection().GetSortedPoints();
		}
		else if (owner.GetChartKind() == ChartType2.BoxWhisker)
		{
			// Box-and-whisker: if the first point has no label, the whole width is one slot;
			// otherwise there is one slot per value collected by BoxPlotHelper. Labels here always
			// go below rect, whatever LabelPosition says.
			if (firstSeries.GetDataPoints()[0].GetLabel() == null)
			{
				categoryTotal = 1;
				unitWidth = rect.Width;
			}
			else
			{
				BoxPlotHelper.CollectValueCounts(firstSeries, out boxValues, out ArrayList valueCounts);
				categoryTotal = boxValues.Count;
				unitWidth = rect.Width / categoryTotal;
			}
			labelTop = (float)rect.Bottom + labelOffset;
			labelAnchorY = (float)rect.Bottom + labelOffset;
		}
		bool compactLabels = false;
		// A wide plot (width to height between 3.6 and 4) with labels wider than 160 switches to
		// compact labels, each exactly one slot wide and 60 high.
		float aspectRatio = (float)rect.Width / (float)rect.Height;
		if (aspectRatio > 3.6f && aspectRatio < 4f && peer.LabelWidth > 160f)
		{
			compactLabels = true;
		}
		int num_skip_lines = 0;
		// peer.Labels is sized for categoryTotal entries before the loop writes them by slot
		// index.
		peer.ResetLabels(categoryTotal);
		for (int index = 0; index < categoryTotal; index++)
		{
			// offset is the right edge of slot index, pulled back half a slot for on-tick
			// placement. Not reversed, between categories, unitWidth 80, index 0: xdownLeft is
			// rect.X and xdownRight is rect.X + 40, the slot center. A reversed axis mirrors these
			// from the right edge.
			double offset = (double)(index + 1) * unitWidth;
			if (!peer.IsBetweenCategories() && !peer.GetBaseObject().IsLegendVisible())
			{
				offset -= unitWidth / 2.0;
			}
			float xdownLeft;
			float xdownRight;
			if (!peer.IsReversed())
			{
				xdownLeft = (float)(rect.X + offset - unitWidth);
				xdownRight = (float)(rect.X + offset - unitWidth / 2.0);
			}
			else
			{
				xdownLeft = (float)(rect.X + rect.Width - offset);
				xdownRight = (float)(rect.X + rect.Width - offset + unitWidth / 2.0);
			}
			int valueIndex = index;
			if (sortedPoints != null)
			{
				valueIndex = ((ChartElement3)sortedPoints[index]).GetIndex();
			}
			// num_skip_lines counts slots since the last non-empty label. A slot is skipped when
			// labels are hidden, when it has no value, or when its index is off the label interval
			// and the counter has not passed the interval. With interval 2, index 1 is skipped,
			// but if index 2's text was empty the counter reaches 3 at index 3 and that label is
			// drawn.
			num_skip_lines++;
			if (peer.LabelPosition == 0 || (index % peer.GetLabelInterval() != 0 && num_skip_lines <= peer.GetLabelInterval()) || index >= peer.Values.Count)
			{
				continue;
			}
			string text = string.Empty;
			object value;
			// Box-whisker charts with labels take the collected value; all others take peer.Values
			// at the possibly Pareto-remapped index.
			if (owner.GetChartKind() == ChartType2.BoxWhisker && firstSeries.GetDataPoints()[0].GetLabel() != null)
			{
				value = boxValues[valueIndex];
			}
			else
			{
				value = peer.Values[valueIndex];
			}
			Color labelColor = textFormat.GetFontColor();
			// Without source formatting, a numeric category cell whose value is under 1000 prints
			// with plain ToString; every other value goes through the axis's own format.
			if (!useSourceFormat)
			{
				if (owner.GetTargetChart().HasNumericCategories())
				{
					ChildNode2 cell = ((index < categoryValues.Count) ? (ChildNode2)categoryValues[valueIndex] : null);
					if (cell != null && cell.GetValueType() == CellValueCode.Numeric && (double)value < 1000.0)
					{
						text = value.ToString();
					}
					else
					{
						text = FormatCellValue(peer, value);
					}
				}
				else
				{
					text = FormatCellValue(peer, value);
				}
				labelColor = DataLabelRenderer.ResolveLabelColor(value, textFormat.GetDisplayText(), labelColor, peer);
			}
			else
			{
				// Source formatting reads the format code and date flag from this slot's category
				// cell, or uses an empty code past the end of the category list.
				string formatCode = ((index < categoryValues.Count) ? ((ChildNode2)categoryValues[valueIndex]).GetFormatCode() : string.Empty);
				bool isDateFormat = index < categoryValues.Count && ((ChildNode2)categoryValues[valueIndex]).IsDateFormat();
				text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), value, formatCode, isDateFormat, owner.IsEnabledFlag());
				labelColor = DataLabelRenderer.ResolveLabelColor(value, formatCode, labelColor, peer);
			}
			// Labels is indexed by slot, not by the remapped valueIndex.
			peer.Labels[index] = text;
			float labelHeight = peer.LabelHeight;
			// The measured height can only shrink the label below peer.LabelHeight, never grow it.
			Size measured = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), new SizeF(peer.LabelWidth, peer.LabelHeight), TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), owner.IsEnabled());
			if (measured.Height < peer.LabelHeight)
			{
				labelHeight = measured.Height;
			}
			// When the stored per-value size is more than 10 wider than LabelWidth, that wider box
			// is used only if LabelHeight spans more than 2.9 font lines; otherwise a LabelWidth
			// box is centered on the slot.
			Size fixedSize = peer.LabelSizes[valueIndex];
			RectangleF labelRect;
			if (!compactLabels)
			{
				if (!fixedSize.IsEmpty && fixedSize.Width > peer.LabelWidth + 10f)
				{
					if ((float)peer.LabelHeight / (float)textFormat.GetDrawingFont().Height > 2.9f)
					{
						labelRect = new RectangleF((float)((double)xdownLeft + unitWidth / 2.0 - fixedSize.Width / 2), labelTop, fixedSize.Width, labelHeight);
					}
					else
					{
						labelRect = new RectangleF((float)((double)xdownLeft + unitWidth / 2.0 - peer.LabelWidth / 2f), labelTop, peer.LabelWidth, labelHeight);
					}
				}
				else
				{
					// Otherwise the box is LabelWidth wide. It is centered on the slot by default,
					// or flush with the slot's right or left edge according to the tick label
					// alignment.
					TickLabelAlignmentType alignment = peer.GetTickLabelFormat().TickLabelAlignment;
					float labelLeft = (float)((double)xdownLeft + unitWidth / 2.0 - (float)peer.LabelWidth / 2f);
					if (alignment == TickLabelAlignmentType.Right)
					{
						labelLeft = (float)((double)xdownLeft + unitWidth - (float)peer.LabelWidth);
					}
					else if (alignment == TickLabelAlignmentType.Left)
					{
						labelLeft = xdownLeft;
					}
					labelRect = new RectangleF(labelLeft, labelTop, peer.LabelWidth, labelHeight);
				}
				// Bottom-aligned labels above the axis whose measured height is shorter move down
				// by the difference, so the text still sits next to the axis.
				if (verticalAlignment == TextAlignment.Bottom && labelHeight < peer.LabelHeight)
				{
					labelRect.Y += peer.LabelHeight - labelHeight;
				}
			}
			else
			{
				labelRect = new RectangleF(xdownLeft, labelTop, (float)unitWidth, 60f);
			}
			bool isRightToLeft = DrawingUtils.ContainsRightToLeft(text);
			ArrayList runs = DrawingUtils.SplitTextRuns(text, textFormat.GetTextDirection(), textFormat.GetCellsFont(), false);
			// Text split into runs at 0 or ±90 degrees is drawn as centered rich text. For ±90 the
			// origin moves to the box center, the canvas rotates by the negative angle and the box
			// swaps width and height around the origin. The saved graphics state is restored
			// afterwards, so later labels are not drawn rotated.
			if (runs.Count > 0 && (Math.Abs(textFormat.GetRotationAngle()) == 90 || textFormat.GetRotationAngle() == 0))
			{
				GraphicsState savedState = c.Save();
				RectangleF rotatedRect = labelRect;
				if (textFormat.GetRotationAngle() != 0)
				{
					float centerX = rotatedRect.X + rotatedRect.Width / 2f;
					float centerY = rotatedRect.Y + rotatedRect.Height / 2f;
					rotatedRect = new RectangleF((0f - rotatedRect.Height) / 2f, (0f - rotatedRect.Width) / 2f, rotatedRect.Height, rotatedRect.Width);
					c.TranslateTransform(centerX, centerY);
					c.RotateTransform((float)(-textFormat.GetRotationAngle()));
				}
				TextRenderer richText = new TextRenderer();
				DrawingUtils.DrawTextRuns(runs, richText, textFormat.GetDrawingFont(), labelColor, new SolidPen());
				PenStyle alignmentStyle = new PenStyle();
				alignmentStyle.SetHorizontalAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
				alignmentStyle.SetVerticalAlignment(TextLayout.ToStringAlignment(TextAlignment.Center));
				new CharacterClass(rotatedRect, alignmentStyle, richText, textFormat.GetDrawingFont(), isRightToLeft, true)
				{
					LabelTextOptions = textFormat.GetCellsFont() as TextOptions,
					WarningCallback = owner.GetImageOptions().WarningCallback
				}.Draw(c, owner.IsEnabled());
				c.RestoreState(savedState);
			}
			else if (textFormat.GetLayoutMode() != 0)
			{
				// A non-zero layout mode draws wrapped text horizontally centered on xdownRight at
				// its measured size.
				Size wrappedSize = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelRect.Size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), owner.IsEnabled());
				TextLayout.DrawWrappedText(c, text, textFormat.GetDrawingFont(), labelColor, xdownRight - (float)wrappedSize.Width / 2f, labelTop, wrappedSize.Width, wrappedSize.Height, textFormat.GetLayoutMode(), peer.GetTickLabelFormat().GetTextDirection(), textFormat.GetCellsFont());
			}
			else if (textFormat.GetRotationAngle() == 0 || textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90)
			{
				// Reached at 0 or ±90 degrees only when no text runs were produced.
				TextAlignment horizontalAlignmentForImageText = TextAlignment.Center;
				TextAlignment verticalTextAlignment = TextAlignment.Center;
				// At ±90 the box takes the rotated measurement and is centered on the slot.
				// textSize is the anti-aliased text bound measured with width and height swapped.
				// For EMF output, a zero bound falls back to the rotated height by the font
				// height.
				if (textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90)
				{
					Size rotatedSize = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelRect.Size, horizontalAlignmentForImageText, verticalTextAlignment, textFormat.GetLayoutMode(), owner.IsEnabled());
					SizeF textSize = DrawingUtils.MeasureTextAntiAliasBounds(c, owner.IsEnabled(), text, textFormat.GetDrawingFont(), new SizeF(labelRect.Height, labelRect.Width));
					if (owner.GetImageOptions().ImageType == Aspose.Cells.Drawing.ImageType.Emf || owner.GetImageOptions().ImageType == Aspose.Cells.Drawing.ImageType.OfficeCompatibleEmf)
					{
						if (textSize.Width == 0f || textSize.Height == 0f)
						{
							textSize = new SizeF(rotatedSize.Height, textFormat.GetDrawingFont().Height);
						}
					}
					RectangleF verticalRect = new RectangleF((float)((double)xdownLeft + unitWidth / 2.0 - (float)rotatedSize.Width / 2f), labelTop, rotatedSize.Width, rotatedSize.Height);
					// isWide marks a box whose rotated width is at least two text-line heights.
					// Narrow boxes below the axis move up by half the slack between the box height
					// and the text length.
					bool isWide = (float)rotatedSize.Width >= textSize.Height * 2f;
					// Above the axis, the box ends at labelAnchorY and then moves down by half the
					// slack. Otherwise its bottom is clamped to one pixel above the bottom of the
					// owner's text-format area.
					if (peer.LabelPosition == 2)
					{
						verticalRect.Y = labelAnchorY - (float)rotatedSize.Height;
						verticalRect.Y += (rotatedSize.Height - textSize.Width) / 2f;
					}
					else
					{
						if (!isWide)
						{
							verticalRect.Y -= (rotatedSize.Height - textSize.Width) / 2f;
						}
						if (verticalRect.Bottom > owner.GetTextFormat().GetTop() + owner.GetTextFormat().GetHeight() - 1)
						{
							verticalRect.Y = owner.GetTextFormat().GetTop() + owner.GetTextFormat().GetHeight() - 1 - verticalRect.Height;
						}
					}
					// A narrow box is widened to one text-line height plus 1 so the rotated line
					// fits.
					if (verticalRect.Width < rotatedSize.Height && !isWide)
					{
						verticalRect.Width = textSize.Height + 1f;
					}
					LayoutLabelText(peer, text, labelRect);
					DrawTextInRectangleF(c, verticalRect, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, horizontalAlignmentForImageText, verticalTextAlignment);
				}
				else
				{
					// Horizontal labels use the position's vertical alignment. A box shorter than
					// one font line is grown to the single-line typographic size of the text
					// (width limit 10000, trailing spaces counted) when the text is wider than the
					// box.
					verticalTextAlignment = verticalAlignment;
					RectangleF rectangularRect = new RectangleF(labelRect.X, labelRect.Y, labelRect.Width, labelRect.Height);
					if (rectangularRect.Height < (float)textFormat.GetDrawingFont().Height)
					{
						StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
						stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
						SizeF measuredString = c.MeasureString3(text, textFormat.GetDrawingFont(), 10000, stringFormat);
						stringFormat.Dispose();
						if (rectangularRect.Width < measuredString.Width)
						{
							rectangularRect.Width = DrawingUtils.CeilingToInt(measuredString.Width);
							rectangularRect.Height = DrawingUtils.CeilingToInt(measuredString.Height);
						}
					}
					// A custom size with both sides positive replaces the box size for this value.
					if (peer.CustomLabelSizes != null)
					{
						Size customSize = peer.CustomLabelSizes[valueIndex];
						if (customSize.Width > 0 && customSize.Height > 0)
						{
							rectangularRect.Width = customSize.Width;
							rectangularRect.Height = customSize.Height;
						}
					}
					LayoutLabelText(peer, text, rectangularRect);
					// A single-line horizontal label (box under 1.5 font lines) that is narrower
					// than its slot is widened to the slot and kept centered. With a slot of 80
					// and a box of 50, X moves left by 15 and the width becomes 80.
					double lineRatio = rectangularRect.Height / textFormat.GetDrawingFont().Height;
					if (textFormat.GetRotationAngle() == 0 && lineRatio < 1.5 && horizontalAlignmentForImageText == TextAlignment.Center && unitWidth > (double)rectangularRect.Width)
					{
						rectangularRect.X -= (float)(unitWidth - (double)rectangularRect.Width) / 2f;
						rectangularRect.Width = (float)unitWidth;
					}
					TextRenderer farEastText = new TextRenderer();
					TextOptions textOptions = textFormat.GetCellsFont() as TextOptions;
					// With cell text options, far-east text that the catalog says the FarEastName
					// font supports is drawn as rich text in a rectangle rounded to whole pixels.
					// Other text is drawn with a font built from LatinName at the same size and
					// style, disposed right after drawing.
					if (textOptions != null)
					{
						if (CharacterClass.IsFarEastText(text) && FontCatalog.GetInstance().SupportsText(textOptions.FarEastName, textFormat.GetDrawingFont().Style, text))
						{
							PenStyle farEastAlignment = new PenStyle();
							farEastAlignment.SetHorizontalAlignment(TextLayout.ToStringAlignment(horizontalAlignmentForImageText));
							farEastAlignment.SetVerticalAlignment(TextLayout.ToStringAlignment(verticalTextAlignment));
							farEastText.AddTheme(text, textFormat.GetDrawingFont(), labelColor, new SolidPen(), TextFormatKind.FarEast, textOptions.Spacing);
							new CharacterClass(new Rectangle((int)((double)rectangularRect.X + 0.5), (int)((double)rectangularRect.Y + 0.5), (int)((double)rectangularRect.Width + 0.5), (int)((double)rectangularRect.Height + 0.5)), farEastAlignment, farEastText, textFormat.GetDrawingFont(), isRightToLeft, true)
							{
								LabelTextOptions = textOptions,
								WarningCallback = owner.GetImageOptions().WarningCallback
							}.Draw(c, owner.IsEnabled());
						}
						else
						{
							MeasuredFont latinFont = new MeasuredFont(textOptions.LatinName, textFormat.GetDrawingFont().Size, textFormat.GetDrawingFont().Style);
							using (Font latinDrawingFont = latinFont.CreateFont(true))
							{
								DrawTextInRectangleF(c, rectangularRect, text, textFormat.GetRotationAngle(), latinDrawingFont, labelColor, horizontalAlignmentForImageText, verticalTextAlignment);
							}
						}
					}
					else
					{
						DrawTextInRectangleF(c, rectangularRect, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, horizontalAlignmentForImageText, verticalTextAlignment);
					}
				}
			}
			else if (runs.Count == 0)
			{
				// Any other angle without runs is drawn as a rotated title anchored at the slot
				// center and labelAnchorY; with runs, the text format's options are passed along
				// as well.
				DrawAxisTitle(owner.Mode(), peer.GetBaseObject(), text, new PointF(xdownRight, labelAnchorY), new SizeF(peer.LabelWidth, labelHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, peer.GetTitleLayout());
			}
			else
			{
				DrawAxisTitleWithOptions(owner.Mode(), peer.GetBaseObject(), text, new PointF(xdownRight, labelAnchorY), new SizeF(peer.LabelWidth, labelHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, peer.GetTitleLayout(), textFormat);
			}
			// Only a non-empty label resets the skip counter, so an empty label lets the next
			// off-interval slot be drawn.
			if (!string.IsNullOrEmpty(text))
			{
				num_skip_lines = 0;
			}
		}
		// Label groups are drawn only if groups and category cells exist and labels are visible;
		// on both paths peer.Labels loses its empty entries.
		if (labelGroups == null || labelGroups.Length == 0 || categoryValues.Count <= 0 || peer.LabelPosition == 0)
		{
			peer.Labels = DataLabelRenderer.RemoveEmptyStrings(peer.Labels);
			return;
		}
		// Group levels are spaced one labelOffset apart, with one extra for the first row. The
		// first group label is formatted and measured unrotated; its height adjusts the start for
		// crossing-line placement.
		float groupsOffset = (labelGroups.Length + 1) * labelOffset;
		ChildNode2 firstLabel = (ChildNode2)labelGroups[0][0];
		string firstLabelText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), firstLabel.GetValue(), firstLabel.GetFormatCode(), firstLabel.IsDateFormat(), owner.IsEnabledFlag());
		Size firstLabelSize = TextLayout.MeasureText(owner.Mode(), firstLabelText, 0, textFormat.GetDrawingFont(), rect.Size, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), owner.IsEnabled());
		float groupsBaseline = 0f;
		bool drawAbove = true;
		// Group rows start beyond LabelAreaHeight, which the first row already uses.
		// groupsBaseline is the axis edge, and drawAbove tells DrawLabelGroups which way to stack
		// the levels.
		if (peer.LabelPosition == 1)
		{
			labelTop = (float)rect.Bottom + groupsOffset + peer.LabelAreaHeight;
			groupsBaseline = rect.Bottom;
			drawAbove = false;
		}
		else if (peer.LabelPosition == 2)
		{
			labelTop = (float)rect.Y - groupsOffset - peer.LabelAreaHeight;
			groupsBaseline = rect.Y;
			drawAbove = true;
		}
		else if (peer.LabelPosition == 3)
		{
			if (isYAxisCrossAtMax)
			{
				labelTop = YAxisCrossValue - groupsOffset - peer.LabelAreaHeight + (float)firstLabelSize.Height;
				drawAbove = true;
			}
			else
			{
				labelTop = YAxisCrossValue + groupsOffset + peer.LabelAreaHeight - (float)firstLabelSize.Height;
				drawAbove = false;
			}
			groupsBaseline = YAxisCrossValue;
		}
		// Group columns start at rect's left edge, or at its right edge when the axis is reversed.
		float columnXdownLeft;
		if (!peer.IsReversed())
		{
			columnXdownLeft = rect.X;
		}
		else
		{
			columnXdownLeft = rect.Right;
		}
		DrawLabelGroups(c, labelGroups, columnXdownLeft, labelTop, labelOffset, drawAbove, peer, unitWidth, textFormat, verticalAlignment, groupsBaseline, rect, isWebPage);
		peer.Labels = DataLabelRenderer.RemoveEmptyStrings(peer.Labels);
	}

	/// <summary>
	/// Draws one major tick mark as a vertical segment at x = YAxisCrossValue, running from y = Ao
	/// for the major tick length. Inside ticks go before Ao and outside ticks after it. Each true
	/// flag, the Y axis crossing at max or the crossing axis crossing at its maximum, flips the
	/// side, so both true restores it. Cross draws both sides; any other type draws nothing.
	/// </summary>
	private static void DrawAxisLine(RenderContext c, ChartAxisScale peer, bool isYAxisCrossAtMax, float YAxisCrossValue, float Ao, Rectangle rect)
	{
		ChartAxisScale crossAxis = SelectAxisForType(peer);
		bool tickBefore = false;
		bool tickAfter = false;
		switch (peer.GetMajorTickMark())
		{
		case TickMarkType2.Inside:
			tickBefore = true;
			if (isYAxisCrossAtMax)
			{
				tickBefore = false;
				tickAfter = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Outside:
			tickAfter = true;
			if (isYAxisCrossAtMax)
			{
				tickAfter = false;
				tickBefore = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (!isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Cross:
			tickBefore = true;
			tickAfter = true;
			break;
		}
		if (tickBefore)
		{
			peer.GetFormatOne().DrawLine(YAxisCrossValue, Ao - peer.GetMajorTickLength(), YAxisCrossValue, Ao);
		}
		if (tickAfter)
		{
			peer.GetFormatOne().DrawLine(YAxisCrossValue, Ao, YAxisCrossValue, Ao + peer.GetMajorTickLength());
		}
	}

	/// <summary>
	/// Draws one minor tick mark the same way as the major one, using the minor tick type and the
	/// minor length.
	/// </summary>
	private static void DrawTickMarks(RenderContext c, ChartAxisScale peer, bool isYAxisCrossAtMax, float YAxisCrossValue, float Ao, Rectangle rect)
	{
		ChartAxisScale crossAxis = SelectAxisForType(peer);
		bool tickBefore = false;
		bool tickAfter = false;
		switch (peer.GetMinorTickMark())
		{
		case TickMarkType2.Inside:
			tickBefore = true;
			if (isYAxisCrossAtMax)
			{
				tickBefore = false;
				tickAfter = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Outside:
			tickAfter = true;
			if (isYAxisCrossAtMax)
			{
				tickAfter = false;
				tickBefore = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (!isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Cross:
			tickBefore = true;
			tickAfter = true;
			break;
		}
		if (tickBefore)
		{
			peer.GetFormatOne().DrawLine(YAxisCrossValue, Ao - peer.GetMinorTickLength(), YAxisCrossValue, Ao);
		}
		if (tickAfter)
		{
			peer.GetFormatOne().DrawLine(YAxisCrossValue, Ao, YAxisCrossValue, Ao + peer.GetMinorTickLength());
		}
	}

	/// <summary>
	/// Draws labels for a time-scale axis, placing each value by the number of base units between
	/// its date and the axis minimum. The label gap is the scaled spacing plus the minor tick
	/// length when labels are visible. Only every label-interval-th value is labeled, and
	/// peer.Labels is filled only for drawn indexes.
	/// </summary>
	private static void DrawCategoryLabels(RenderContext c, ChartAxisScale peer, bool isCrossMax, float crossValue, Rectangle rect)
	{
		ArrayList values = peer.Values;
		ChartTitle owner = peer.GetBaseObject();
		float labelTop = 0f;
		float labelOffset = (float)peer.GetTextFormat().GetScaledSpacing();
		TextAlignment horizontalAlignment = TextAlignment.Center;
		TextAlignment verticalAlignment = TextAlignment.Center;
		if (peer.LabelPosition != 0)
		{
			labelOffset += (float)peer.GetMinorTickLength();
		}
		float labelAnchorY = 0f;
		if (peer.LabelPosition == 1)
		{
			labelTop = (float)rect.Bottom + labelOffset;
			labelAnchorY = (float)rect.Bottom + labelOffset;
		}
		else if (peer.LabelPosition == 2)
		{
			labelTop = (float)rect.Y - labelOffset - peer.LabelHeight;
			labelAnchorY = (float)rect.Y - labelOffset;
		}
		else if (peer.LabelPosition == 3)
		{
			if (isCrossMax)
			{
				labelTop = crossValue - labelOffset - peer.LabelHeight;
				labelAnchorY = crossValue - labelOffset;
			}
			else
			{
				labelTop = crossValue + labelOffset;
				labelAnchorY = crossValue + labelOffset;
			}
		}
		ShapeTextFormat textFormat = peer.GetTextFormat();
		bool useSecondary = false;
		ArrayList categoryValues;
		ArrayList[] labelGroups;
		// When the canvas flags secondary categories, primary-group axes read the secondary set,
		// and labels are then spaced by index instead of by date.
		if (peer.GetAxisGroup() == 0)
		{
			if (owner.GetCanvas().UsesSecondaryCategories)
			{
				categoryValues = owner.GetCanvas().GetSecondaryCategoryValues();
				labelGroups = owner.GetCanvas().GetSecondaryLabelGroups();
				useSecondary = true;
			}
			else
			{
				categoryValues = owner.GetCanvas().GetCategoryValues();
				labelGroups = owner.GetCanvas().GetCategoryLabelGroups();
			}
		}
		else
		{
			categoryValues = owner.GetCanvas().GetSecondaryCategoryValues();
			labelGroups = owner.GetCanvas().GetSecondaryLabelGroups();
		}
		bool useSourceFormat = false;
		if (textFormat.GetIsEnabled() && categoryValues.Count > 0)
		{
			useSourceFormat = true;
		}
		if (labelGroups != null && labelGroups.Length != 0 && categoryValues.Count > 0)
		{
			useSourceFormat = true;
		}
		float unitCount = 0f;
		int maximum = (int)peer.GetMaximum();
		int minimum = (int)peer.GetMinimum();
		AxisScale baseUnit = peer.GetBaseUnit();
		// If DateDifference gives 5 units between minimum and maximum, between placement uses 6
		// units (or the secondary value count), and on-tick placement uses 5, at least 1, plus an
		// optional half unit. A width of 600 over 6 units gives 100 per unit.
		if (owner.GetPrimaryAxis().IsBetweenCategories() || owner.IsLegendVisible())
		{
			unitCount = DateDifference(baseUnit, maximum, minimum, peer.GetBaseObject().IsEnabledFlag()) + 1;
			if (useSecondary)
			{
				unitCount = categoryValues.Count;
			}
		}
		else
		{
			unitCount = DateDifference(baseUnit, maximum, minimum, peer.GetBaseObject().IsEnabledFlag());
			if (unitCount == 0f)
			{
				unitCount = 1f;
			}
			if (peer.HasHalfUnitPadding)
			{
				unitCount += 0.5f;
			}
		}
		double unitWidth = (double)rect.Width / (double)unitCount;
		float labelX = 0f;
		float anchorX = 0f;
		SizeF slotSize = new SizeF(peer.LabelSlotWidth, peer.LabelHeight);
		peer.ResetLabels(values.Count);
		for (int i = 0; i < values.Count; i++)
		{
			int dateValue = Convert.ToInt32(peer.Values[i]);
			float position;
			if (useSecondary)
			{
				position = (float)(unitWidth * (double)i);
			}
			else
			{
				int units = DateDifference(baseUnit, dateValue, minimum, peer.GetBaseObject().IsEnabledFlag());
				position = (float)(unitWidth * (double)units);
			}
			// Between placement moves each label to the middle of its unit.
			if (peer.IsBetweenCategories() || owner.IsLegendVisible())
			{
				position += (float)(unitWidth / 2.0);
			}
			if (peer.IsReversed())
			{
				labelX = rect.X + rect.Width - position;
				anchorX = labelX;
			}
			else
			{
				labelX = rect.X + position;
				anchorX = labelX;
			}
			// No empty-label catch-up here: values off the interval are never drawn.
			if (peer.LabelPosition == 0 || i % peer.GetLabelInterval() != 0)
			{
				continue;
			}
			string text = string.Empty;
			Color labelColor = textFormat.GetFontColor();
			if (!useSourceFormat)
			{
				text = FormatCellValue(peer, peer.Values[i]);
				labelColor = DataLabelRenderer.ResolveLabelColor(peer.Values[i], textFormat.GetDisplayText(), labelColor, peer);
			}
			else
			{
				// Source formatting always uses the format code and date flag of the first
				// category cell.
				string formatCode = ((ChildNode2)categoryValues[0]).GetFormatCode();
				bool isDateFormat = ((ChildNode2)categoryValues[0]).IsDateFormat();
				text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), peer.Values[i], formatCode, isDateFormat, owner.IsEnabledFlag());
				labelColor = DataLabelRenderer.ResolveLabelColor(peer.Values[i], formatCode, labelColor, peer);
			}
			float labelHeight = peer.LabelHeight;
			// At 0 degrees the height comes from measurement and the box, LabelSlotWidth wide and
			// centered on labelX, is rounded to whole pixels. At ±90 the height is the larger of
			// the wrapped and plain measurements when the plain one is shorter than LabelHeight.
			// Other angles draw as a title anchored at (anchorX, labelAnchorY).
			if (textFormat.GetRotationAngle() == 0)
			{
				Size size = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), slotSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), owner.IsEnabled());
				if (size.Height < peer.LabelHeight)
				{
					labelHeight = size.Height;
				}
				RectangleF labelRect = new RectangleF(labelX - peer.LabelSlotWidth / 2f, labelTop, peer.LabelSlotWidth, labelHeight);
				LayoutLabelText(peer, text, labelRect);
				DrawTextInRectangle(c, Rectangle.Round(labelRect), text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, horizontalAlignment, verticalAlignment);
			}
			else if (textFormat.GetRotationAngle() == 90 || textFormat.GetRotationAngle() == -90)
			{
				Size wrappedSize = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), slotSize, TextAlignment.Center, TextAlignment.Center, textFormat.GetLayoutMode(), owner.IsEnabled());
				Size plainSize = TextLayout.MeasureText(c, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), slotSize, TextAlignment.Center, TextAlignment.Center, owner.IsEnabled());
				if (plainSize.Height < peer.LabelHeight)
				{
					labelHeight = ((plainSize.Height > wrappedSize.Height) ? plainSize.Height : wrappedSize.Height);
				}
				RectangleF labelRect = new RectangleF((float)((double)labelX - (double)peer.LabelSlotWidth / 2.0), labelTop, peer.LabelSlotWidth, labelHeight);
				LayoutLabelText(peer, text, labelRect);
				DrawTextInRectangleF(c, labelRect, text, textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, horizontalAlignment, verticalAlignment);
			}
			else
			{
				DrawAxisTitle(c, peer.GetBaseObject(), text, new PointF(anchorX, labelAnchorY), new SizeF(peer.LabelSlotWidth, labelHeight), textFormat.GetRotationAngle(), textFormat.GetDrawingFont(), labelColor, peer.GetTitleLayout());
			}
			peer.Labels[i] = text;
		}
	}

	/// <summary>
	/// Draws the labels of a numeric axis laid out horizontally and returns at once for an empty
	/// rect. Labels are placed linearly between the axis minimum and maximum, and off-step values
	/// are filtered out. Afterwards the axis's layout element is positioned next to the labels and
	/// refreshed.
	/// </summary>
	internal static void DrawValueLabels(RenderContext c, ChartAxisScale peer, bool isCrossMax, float crossValue, Rectangle rect, ChartSeriesNode sst)
	{
		if (DrawingUtils.IsEmptyRectangle(rect))
		{
			return;
		}
		// The series is calculated first because the first point's caption becomes the source
		// format code and its show-caption flag becomes the date-format flag, which is true when
		// there is no point.
		sst.EnsureCalculated();
		ArrayList values = peer.Values;
		ChartTitle owner = peer.GetBaseObject();
		ShapeTextFormat textFormat = peer.GetTextFormat();
		string text = string.Empty;
		ChartElement3 firstPoint = sst.GetSeriesCollection().GetItem(0);
		if (firstPoint != null)
		{
			text = firstPoint.GetCaption();
		}
		bool isSourceDateTimeFormat = ((firstPoint != null) ? firstPoint.GetShowCaption() : true);
		bool useSourceFormat = false;
		if (textFormat.GetIsEnabled() && firstPoint != null)
		{
			useSourceFormat = true;
		}
		ChartLayoutAdjuster layout = peer.GetGridFormat();
		float labelTop = 0f;
		// Labels start two major tick lengths beyond the axis edge. The layout element goes past
		// the label area: below it for position 1 and for a crossing line not at max, above it by
		// its own height otherwise. It is also right-aligned with rect.
		float tickSpace = 2f * (float)peer.GetMajorTickLength();
		float halfSlot = (float)peer.LabelSlotWidth / 2f;
		if (peer.LabelPosition == 1)
		{
			labelTop = (float)rect.Bottom;
			labelTop += tickSpace;
			layout.GetChart().Bounds.Y = (int)(labelTop + peer.LabelAreaHeight);
		}
		else if (peer.LabelPosition == 2)
		{
			labelTop = (float)rect.Y - peer.LabelAreaHeight;
			layout.GetChart().Bounds.Y = (int)labelTop - layout.GetChart().GetHeight();
		}
		else if (peer.LabelPosition == 3)
		{
			if (isCrossMax)
			{
				labelTop = crossValue - peer.LabelAreaHeight;
				layout.GetChart().Bounds.Y = (int)labelTop - layout.GetChart().GetHeight();
			}
			else
			{
				labelTop = crossValue;
				labelTop += tickSpace;
				layout.GetChart().Bounds.Y = (int)(labelTop + peer.LabelAreaHeight);
			}
		}
		layout.GetChart().Bounds.X = rect.Right - layout.GetChart().Bounds.Width;
		// Log axes work in log space for the minimum, maximum and major unit. The significant
		// digits of the major unit are used to round away floating-point noise in the values.
		double maximum = (peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMaximum()) : peer.GetMaximum());
		double minimum = (peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMinimum()) : peer.GetMinimum());
		double majorUnit = (peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMajorUnit()) : peer.GetMajorUnit());
		int significantDigits = DrawingUtils.GetSignificantDigits(majorUnit);
		if (!peer.IsReversed())
		{
			peer.ResetLabels(values.Count);
			for (int i = 0; i < values.Count; i++)
			{
				double objValue = Convert.ToDouble(values[i]);
				// A value is kept only if its gap to a neighbor equals the major unit rounded to
				// their shared precision. Indexes 0 and 1 compare with the next value; indexes 2
				// and up compare with the previous one. With values 0, 20, 40, 45 and a major unit
				// of 20, 45 is 5 from 40 and is skipped.
				if (i - 1 > 0)
				{
					int digits = DrawingUtils.GetMaxSignificantDigits(objValue, (double)values[i - 1]);
					double gap = Math.Abs(DrawingUtils.SubtractWithPrecision(objValue, (double)values[i - 1]));
					double expectedGap = DrawingUtils.RoundToPrecision(majorUnit, digits);
					if (!DoubleMath.AlmostEqual(gap, expectedGap))
					{
						continue;
					}
				}
				else if (i + 1 < values.Count)
				{
					int digits = DrawingUtils.GetMaxSignificantDigits(objValue, (double)values[i + 1]);
					double gap = Math.Abs(DrawingUtils.SubtractWithPrecision(objValue, (double)values[i + 1]));
					double expectedGap = DrawingUtils.RoundToPrecision(majorUnit, digits);
					if (!DoubleMath.AlmostEqual(gap, expectedGap))
					{
						continue;
					}
				}
				// Linear placement: the minimum maps to rect.X and the maximum to the right edge.
				// With min 0, max 100, width 400 and value 25, x = rect.X + 100.
				float x = (float)((double)rect.X + (objValue - minimum) / (maximum - minimum) * (double)rect.Width);
				if (peer.LabelPosition != 0)
				{
					// Rounding is applied only below 15 significant digits, about the precision a
					// double holds.
					if (significantDigits < 15)
					{
						objValue = DrawingUtils.RoundToPrecision(objValue, significantDigits);
					}
					double value = (peer.IsLogarithmic() ? peer.FromLogScale(objValue) : objValue);
					// On a percent scale the format code is replaced by a string-table entry;
					// otherwise non-log values are multiplied by 10 to the display unit exponent.
					if (peer.IsPercentScale())
					{
						text = StringTable.GetString(-301414678);
					}
					else
					{
						value = (peer.IsLogarithmic() ? value : (value * Math.Pow(10.0, peer.GetGridFormat().GetDisplayUnitExponent())));
					}
					string label = string.Empty;
					Color labelColor = textFormat.GetFontColor();
					if (useSourceFormat)
					{
						label = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), value, text, isSourceDateTimeFormat, owner.IsEnabledFlag());
						labelColor = DataLabelRenderer.ResolveLabelColor(value, text, labelColor, peer);
					}
					else
					{
						label = FormatCellValue(peer, value);
						labelColor = DataLabelRenderer.ResolveLabelColor(value, textFormat.GetDisplayText(), labelColor, peer);
					}
					// The label box is LabelSlotWidth wide, centered on x, and as tall as the
					// label area minus the tick gap.
					RectangleF labelRect = new RectangleF(x - halfSlot, labelTop, peer.LabelSlotWidth, peer.LabelAreaHeight - tickSpace);
					LayoutLabelText(peer, label, labelRect);
					DrawRotatedText(c, Rectangle.Round(labelRect), label, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), labelColor, TextAlignment.Center, TextAlignment.Center, owner.IsEnabled());
					peer.Labels[i] = label;
				}
			}
		}
		else
		{
			// A reversed axis walks from the last value down and mirrors x, so the maximum maps to
			// rect.X; the neighbor filter is the same.
			peer.ResetLabels(values.Count);
			for (int i = values.Count - 1; i >= 0; i--)
			{
				double objValue = Convert.ToDouble(values[i]);
				if (i - 1 > 0)
				{
					int digits = DrawingUtils.GetMaxSignificantDigits(objValue, (double)values[i - 1]);
					double gap = Math.Abs(DrawingUtils.SubtractWithPrecision(objValue, (double)values[i - 1]));
					double expectedGap = DrawingUtils.RoundToPrecision(majorUnit, digits);
					if (!DoubleMath.AlmostEqual(gap, expectedGap))
					{
						continue;
					}
				}
				else if (i + 1 < values.Count)
				{
					int digits = DrawingUtils.GetMaxSignificantDigits(objValue, (double)values[i + 1]);
					double gap = Math.Abs(DrawingUtils.SubtractWithPrecision(objValue, (double)values[i + 1]));
					double expectedGap = DrawingUtils.RoundToPrecision(majorUnit, digits);
					if (!DoubleMath.AlmostEqual(gap, expectedGap))
					{
						continue;
					}
				}
				float x = (float)((double)rect.X + (maximum - objValue) / (maximum - minimum) * (double)rect.Width);
				if (peer.LabelPosition != 0)
				{
					if (significantDigits < 15)
					{
						objValue = DrawingUtils.RoundToPrecision(objValue, significantDigits);
					}
					double value = (peer.IsLogarithmic() ? peer.FromLogScale(objValue) : objValue);
					if (peer.IsPercentScale())
					{
						text = StringTable.GetString(-301414678);
					}
					else
					{
						value = (peer.IsLogarithmic() ? value : (value * Math.Pow(10.0, peer.GetGridFormat().GetDisplayUnitExponent())));
					}
					string label = string.Empty;
					Color labelColor = textFormat.GetFontColor();
					if (useSourceFormat)
					{
						label = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), value, text, isSourceDateTimeFormat, owner.IsEnabledFlag());
						labelColor = DataLabelRenderer.ResolveLabelColor(value, text, labelColor, peer);
					}
					else
					{
						label = FormatCellValue(peer, value);
						labelColor = DataLabelRenderer.ResolveLabelColor(value, textFormat.GetDisplayText(), labelColor, peer);
					}
					RectangleF labelRect = new RectangleF(x - halfSlot, labelTop, peer.LabelSlotWidth, peer.LabelAreaHeight - tickSpace);
					LayoutLabelText(peer, label, labelRect);
					DrawRotatedText(c, Rectangle.Round(labelRect), label, textFormat.GetRotationAngle(), textFormat.GetCellsFont() as TextOptions, textFormat.GetDrawingFont(), labelColor, TextAlignment.Center, TextAlignment.Center, owner.IsEnabled());
					peer.Labels[i] = label;
				}
			}
		}
		// The layout is refreshed only after its bounds were moved above.
		layout.RefreshLayout();
	}

	/// <summary>
	/// Draws minor tick marks at every minor unit between Ao and Cm along the axis line at
	/// YAxisCrossValue, and returns when the minor tick type is None. "Before" marks go up from the
	/// line and "after" marks go down, chosen by the same flipping rule as the single tick
	/// routines.
	/// </summary>
	private static void DrawGridLines(RenderContext c, ChartAxisScale peer, bool isYAxisCrossAtMax, float YAxisCrossValue, float Ao, float Cm, Rectangle rect)
	{
		if (peer.GetMinorTickMark() == TickMarkType2.None)
		{
			return;
		}
		float position = 0f;
		float step = 0f;
		ChartAxisScale crossAxis = SelectAxisForType(peer);
		bool tickBefore = false;
		bool tickAfter = false;
		double maximum = (peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMaximum()) : peer.GetMaximum());
		double minimum = (peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMinimum()) : peer.GetMinimum());
		// step converts the minor unit into pixels: with a minor unit of 5, a range of 0 to 100,
		// Ao 0 and Cm 400, step is 20. A reversed axis starts at Cm and steps backwards.
		step = (float)((double)(peer.IsLogarithmic() ? peer.ToLogScale(peer.GetMinorUnit()) : peer.GetMinorUnit()) / (maximum - minimum) * (double)(Cm - Ao));
		float start;
		if (peer.IsReversed())
		{
			start = Cm;
			step = 0f - step;
		}
		else
		{
			start = Ao;
		}
		TickMarkType2 tickMark = peer.GetMinorTickMark();
		switch (tickMark)
		{
		case TickMarkType2.Inside:
			tickBefore = true;
			if (isYAxisCrossAtMax)
			{
				tickBefore = false;
				tickAfter = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Outside:
			tickAfter = true;
			if (isYAxisCrossAtMax)
			{
				tickAfter = false;
				tickBefore = true;
			}
			if (crossAxis.CrossesAtMaximum)
			{
				if (!isYAxisCrossAtMax)
				{
					tickBefore = true;
					tickAfter = false;
				}
				else
				{
					tickBefore = false;
					tickAfter = true;
				}
			}
			break;
		case TickMarkType2.Cross:
			tickBefore = true;
			tickAfter = true;
			break;
		}
		// The do-while always draws the first mark, then stops once position leaves the range from
		// Ao to Cm.
		position = start;
		do
		{
			if (tickBefore)
			{
				peer.GetFormatOne().DrawLine(position, YAxisCrossValue, position, YAxisCrossValue - (float)peer.GetMinorTickLength());
			}
			if (tickAfter)
			{
				peer.GetFormatOne().DrawLine(position, YAxisCrossValue, position, YAxisCrossValue + (float)peer.GetMinorTickLength());
			}
			position += step;
		}
		while (!(Ao > position) && !(position > Cm));
	}
}
