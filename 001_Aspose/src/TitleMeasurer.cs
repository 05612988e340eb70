/*
 * Measures and paints a table for a chart: a header band with one centred label per category
 * column, optional nested label levels, and one row per legend entry. Each row holds an optional
 * marker, the series name and each point's formatted value. MeasureSparkline sizes the name column
 * and the rows, and CalculateSparklineHeight sizes the header and levels, storing the header part
 * through style.ytr. DrawSparkline paints inside the given bounds, reading all data through the
 * style's owner chart.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal struct TitleMeasurer
{
	/// <summary>
	/// left marks the first data column, and the name column is drawn imageSize.Width to its left;
	/// nothing is drawn when IsLegendVisible() is false or aofg() is true.
	/// </summary>
	internal static void DrawSparkline(RenderContext g, FontColorStyle style, int left, int top, int width, bool isVertical, bool isHorizontal)
	{
		if (!style.GetOwner().IsLegendVisible() || style.GetOwner().GetSecondaryPlotArea().aofg())
		{
			return;
		}
		Size indentSize = TextLayout.MeasureString(g, StringTable.xjd(-301288514), style.Font());
		// Integer maths: a measured width of 12 with adwv() 100 gives 1200 / 300 = 4 pixels of
		// indent, truncated.
		int indent = indentSize.Width * style.GetOwner().GetPrimaryAxis().bsjy().adwv() / 300;
		ChartTitle owner = style.GetOwner();
		GraphicsState savedState = null;
		bool hintChanged = false;
		// The hint is switched only when it is not already AntiAlias, and hintChanged limits the
		// final restore to that case.
		if (owner.GetPlotArea().aebr().acqb() && owner.Mode().TextHint() != TextRenderingHint.AntiAlias)
		{
			savedState = owner.Mode().Save();
			hintChanged = true;
			owner.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
		}
		owner.GetChartKind();
		bool rightToLeft = owner.GetPrimaryAxis().bskq();
		Size imageSize = style.yua();
		int headerHeight = imageSize.Height + style.yub();
		SizeF markerSize = LegendLayout.awny(g, style.GetOwner().GetOverlay());
		ArrayList entries = style.GetRenderer().BuildOrderedSequence(true, isVertical, isHorizontal, null);
		Rectangle headerBounds = new Rectangle(left, top, width, headerHeight);
		// Both rectangles share a bottom edge; rowBounds starts yub() lower and reaches
		// imageSize.Width further left to take in the name column.
		Rectangle rowBounds = new Rectangle(left - imageSize.Width, top + style.yub(), width + imageSize.Width, imageSize.Height);
		if (style.ytt())
		{
			style.GetFormatter().aohy(headerBounds);
			style.GetFormatter().aohy(rowBounds);
		}
		// Example: 80 pixels over 4 entries gives rows 20 high. With no entries, float division
		// yields infinity without throwing, and the row loops do not run.
		float rowHeight = (float)imageSize.Height / (float)entries.Count;
		if (style.yts())
		{
			for (int i = 1; i < entries.Count; i++)
			{
				float lineLeft = rowBounds.Left;
				float lineY = rowBounds.Top + i * rowHeight;
				float lineRight = rowBounds.Right;
				style.GetFormatter().aohy(lineLeft, lineY, lineRight, lineY);
			}
		}
		int columnCount = owner.GetCanvas().GetMaxFormulaCount();
		Font font = style.Font();
		Brush brush = new SolidBrush(style.Color());
		// A zero column count makes columnWidth infinite, and the column loops below do not run.
		float columnWidth = (float)width / (float)columnCount;
		ChartAxisScale axis = owner.GetPrimaryAxis();
		List<CategoryLabel> labels = owner.GetCanvas().bqam();
		ArrayList items = owner.GetCanvas().bqao();
		ArrayList[] levels = owner.GetCanvas().bqaq();
		ShapeTextFormat textFormat = axis.GetTextFormat();
		for (int column = 0; column < columnCount; column++)
		{
			if (style.ytq())
			{
				float lineX = left + columnWidth * column;
				float lineTop = headerBounds.Top;
				float lineBottom = lineTop + style.yuc();
				style.GetFormatter().aohy(lineX, lineTop, lineX, lineBottom);
			}
			int index = column;
			// bskq() reverses the column order, so column 0 shows the last label.
			if (rightToLeft)
			{
				index = columnCount - column - 1;
			}
			string text = string.Empty;
			// Flat labels are used only when there are no levels; otherwise items supplies the
			// bottom row, and an index beyond both lists leaves the cell empty.
			if (index < labels.Count && owner.GetCanvas().bqaq() == null)
			{
				CategoryLabel label = labels[index];
				text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), label.GetValue(), label.GetText(), label.IsVisible(), owner.IsEnabledFlag());
			}
			else if (index < items.Count)
			{
				ChildNode2 item = (ChildNode2)items[index];
				text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), item.GetValue(), item.GetText(), item.IsVisible(), owner.IsEnabledFlag());
			}
			// Header text starts indent below top, is limited to yuc() minus indent in height, and
			// is centred across the column and aligned to its top.
			RectangleF textBounds = new RectangleF(left + column * columnWidth, (float)(top + indent), columnWidth, (float)(style.yuc() - indent));
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			format.LineAlignment = StringAlignment.Near;
			format.Alignment = StringAlignment.Center;
			g.DrawString(text, font, brush, textBounds, format);
			format.Dispose();
		}
		if (levels != null && levels.Length != 0 && owner.GetCanvas().bqao().Count > 0)
		{
			ChartAxisScale levelAxis = owner.GetPrimaryAxis();
			float levelSpacing = indent;
			ChildNode2 first = (ChildNode2)((IList)levels[0])[0];
			string firstText = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), first.GetValue(), first.GetText(), first.IsVisible(), owner.IsEnabledFlag());
			TextLayout.MeasureText(owner.Mode(), firstText, 0, font, new Size(width, style.yub()), TextAlignment.Center, TextAlignment.Center, textFormat.adxf(), owner.IsEnabled());
			float lineTop = top;
			float levelTop = rowBounds.Top;
			float startX = 0f;
			// In right-to-left mode the levels are laid out from the right edge, because
			// DrawLabalraRexs then walks leftward.
			if (!rightToLeft)
			{
				startX = headerBounds.Left;
			}
			else
			{
				startX = headerBounds.Right;
			}
			// Passing downward as false makes the levels stack upward from the top of the rows,
			// each text placed above its level line.
			DrawLabalraRexs(g, levels, startX, levelTop, levelSpacing, false, levelAxis, (double)columnWidth, style, TextAlignment.Center, lineTop, headerBounds, false);
		}
		for (int row = 0; row < entries.Count; row++)
		{
			LegendEntry2 entry = (LegendEntry2)entries[row];
			ChartSeriesNode series = entry.bgep();
			float rowY = rowBounds.Top + row * rowHeight;
			float offset = 0f;
			if (style.yto())
			{
				// The marker is inset by DefaultMarkerSize from the name column's edge, and the
				// name then shifts right by the marker width plus that inset.
				RectangleF markerBounds = new RectangleF((float)(rowBounds.Left + LegendLayout.DefaultMarkerSize), rowY, markerSize.Width, rowHeight);
				LegendLayout.awnw(g, owner.GetOverlay(), markerBounds, entry, false);
				offset = markerSize.Width + LegendLayout.DefaultMarkerSize;
			}
			string name = series.aqfd();
			SizeF textSize = TextLayout.MeasureSingleLine(g, name, font);
			// Vertical centring example: rowY 100, rowHeight 20 and a 12-pixel text give y = 100 +
			// 10 - 6 = 104.
			PointF origin = new PointF(left - imageSize.Width + offset, rowY + rowHeight / 2f - textSize.Height / 2f);
			g.DrawString(name, font, brush, origin);
			for (int column = 0; column < columnCount; column++)
			{
				if (style.ytq() && column < columnCount - 1)
				{
					float lineX = left + (column + 1) * columnWidth;
					float lineBottom = rowY + rowHeight;
					style.GetFormatter().aohy(lineX, rowY, lineX, lineBottom);
				}
				// Columns past the series' point count stay blank; in reversed order the index
				// counts back from the point count, not from columnCount.
				if (column <= series.GetSeriesCollection().Count - 1)
				{
					int index = column;
					if (rightToLeft)
					{
						index = series.GetSeriesCollection().Count - column - 1;
					}
					ChartElement3 point = series.GetSeriesCollection().opb(index);
					// Points flagged by bcib(), or whose bciq() text equals a fixed table string,
					// draw nothing.
					if (!point.bcib())
					{
						if (point.bciq() == null || !point.bciq().ToString().Equals(StringTable.xjd(-301372023)))
						{
							string formatCode = point.bcir();
							bool formatFlag = point.bcis();
							object value = point.bcip() == CellValueCode.String ? point.bciq() : (object)point.bcio();
							string text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), value, formatCode, formatFlag, owner.IsEnabledFlag());
							textSize = TextLayout.MeasureSingleLine(g, text, font);
							float textX = left + column * columnWidth;
							// Trims one character per pass until the text fits columnWidth minus
							// indent, also dropping a '.' the cut leaves at the end: 123.45
							// becomes 123.4, then 123.
							while (columnWidth - indent < textSize.Width && text.Length > 0)
							{
								text = text.Substring(0, text.Length - 1);
								if (!string.IsNullOrEmpty(text) && text[text.Length - 1] == '.')
								{
									text = text.Substring(0, text.Length - 1);
								}
								textSize = TextLayout.MeasureSingleLine(g, text, font);
							}
							// Centres the trimmed text in its column, so a 30-pixel text in a
							// 50-pixel column starts 10 pixels in.
							textX += columnWidth / 2f - textSize.Width / 2f;
							origin = new PointF(textX, rowY + rowHeight / 2f - textSize.Height / 2f);
							StringFormat format = new StringFormat(StringFormat.GenericTypographic);
							g.DrawString(text, font, brush, origin, format);
							format.Dispose();
						}
					}
				}
			}
		}
		if (brush != null)
		{
			brush.Dispose();
		}
		if (owner.GetPlotArea().aebr().acqb())
		{
			if (hintChanged)
			{
				owner.Mode().RestoreState(savedState);
			}
		}
	}

	/// <summary>
	/// Draws one level per pass, each item spanning its leaf count times unitWidth. Each level
	/// starts again at startX and steps by spacing plus its tallest label, downward or upward.
	/// </summary>
	private static void DrawLabalraRexs(RenderContext g, ArrayList[] levels, float startX, float startY, float spacing, bool downward, ChartAxisScale axis, double unitWidth, FontColorStyle style, TextAlignment alignment, float lineTop, Rectangle bounds, bool reserved)
	{
		ChartTitle owner = style.GetOwner();
		int rotation = 0;
		float levelY = startY;
		SizeF cellSize = new SizeF((float)unitWidth, bounds.Height / 2f);
		for (int i = 0; i < levels.Length; i++)
		{
			IList level = levels[i];
			Size levelSize = MeasureSparklineGroup(g, level, rotation, style, cellSize);
			float itemX = startX;
			for (int j = 0; j < level.Count; j++)
			{
				ChildNode2 item = (ChildNode2)level[j];
				string text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), item.GetValue(), item.GetText(), item.IsVisible(), owner.IsEnabledFlag());
				// Example: unitWidth 30 and 3 leaves give a 90-pixel span; a 40-pixel text at
				// itemX 10 lands at 10 + 45 - 20 = 35.
				float itemWidth = (float)(AxisPainter.CountLeafItems(item) * unitWidth);
				SizeF itemSize = new SizeF(itemWidth, bounds.Height / 2f);
				Size textSize = TextLayout.MeasureText(g, text, rotation, style.Font(), itemSize, TextAlignment.Center, TextAlignment.Center, 0, owner.IsEnabled());
				float textX;
				if (!axis.bskq())
				{
					textX = itemX + itemWidth / 2f - textSize.Width / 2;
				}
				else
				{
					// When bskq() is true the span runs leftward from itemX, so its centre is
					// itemX minus half the width.
					textX = itemX - itemWidth / 2f - textSize.Width / 2;
				}
				float textY = downward ? levelY : levelY - textSize.Height;
				RectangleF textBounds = new RectangleF(textX, textY, (float)textSize.Width, (float)textSize.Height);
				AxisPainter.DrawTextInRectangle(g, Rectangle.Round(textBounds), text, rotation, style.Font(), style.Color(), TextAlignment.Center, alignment);
				if (axis.GetBaseObject().GetAxes().ytq())
				{
					style.GetFormatter().aohy(itemX, lineTop, itemX, levelY);
				}
				if (axis.GetBaseObject().GetAxes().ytq())
				{
					// Child separators reach one spacing plus the text height beyond levelY, in
					// the stacking direction.
					float childBottom = downward ? levelY + (spacing + textSize.Height) : levelY - (spacing + textSize.Height);
					DrawChildSeparators(g, item.GetChildren(), itemX, lineTop, childBottom, downward, axis, unitWidth);
				}
				if (!axis.bskq())
				{
					itemX += itemWidth;
				}
				else
				{
					itemX -= itemWidth;
				}
			}
			// Closes the level with a line at the far end of its last item.
			if (axis.GetBaseObject().GetAxes().ytq())
			{
				style.GetFormatter().aohy(itemX, lineTop, itemX, levelY);
			}
			if (downward)
			{
				levelY += spacing + levelSize.Height;
			}
			else
			{
				levelY -= spacing + levelSize.Height;
			}
		}
	}

	/// <summary>
	/// Width and height are maxima taken separately, so (40,12) and (25,18) give (40,18); an empty
	/// list gives (0,0).
	/// </summary>
	internal static Size MeasureSparklineGroup(RenderContext g, IList items, int rotation, FontColorStyle style, SizeF cellSize)
	{
		ChartTitle owner = style.GetOwner();
		int width = 0;
		int height = 0;
		for (int i = 0; i < items.Count; i++)
		{
			ChildNode2 item = (ChildNode2)items[i];
			string text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), item.GetValue(), item.GetText(), item.IsVisible(), owner.IsEnabledFlag());
			Size size = TextLayout.MeasureText(g, text, rotation, style.Font(), cellSize, TextAlignment.Center, TextAlignment.Center, 0, owner.IsEnabled());
			if (size.Width > width)
			{
				width = size.Width;
			}
			if (size.Height > height)
			{
				height = size.Height;
			}
		}
		return new Size(width, height);
	}

	/// <summary>
	/// Advances by each child's span before drawing, so lines mark the ends of the children: from
	/// 10 with spans 30 and 60, lines fall at 40 and 100.
	/// </summary>
	private static void DrawChildSeparators(RenderContext g, List<CategoryLabel> children, float startX, float top, float bottom, bool downward, ChartAxisScale axis, double unitWidth)
	{
		float lineX = startX;
		for (int i = 0; i < children.Count; i++)
		{
			float childWidth = (float)(AxisPainter.CountLeafItems(children[i]) * unitWidth);
			if (!axis.bskq())
			{
				lineX += childWidth;
			}
			else
			{
				lineX -= childWidth;
			}
			axis.GetBaseObject().GetLabelCollection().GetFormatter().aohy(lineX, top, lineX, bottom);
		}
	}

	/// <summary>
	/// Row count comes from GetPoints(), while the measured names come from GetCanvas().
	/// </summary>
	internal static Size MeasureSparkline(RenderContext g, FontColorStyle style)
	{
		int width;
		int height;
		SizeF namesSize = MeasureSeriesNames(g, style);
		if (style.yto())
		{
			SizeF markerSize = LegendLayout.awny(g, style.GetOwner().GetOverlay());
			width = (int)(markerSize.Width + namesSize.Width) + LegendLayout.DefaultMarkerSize + 1;
		}
		else
		{
			width = (int)namesSize.Width + 1;
			if (namesSize.Width == 0f)
			{
				width += LegendLayout.DefaultMarkerSize;
			}
		}
		// Empty names fall back to a measured table string plus 1 and DefaultMarkerSize; otherwise
		// a height of 13.4 gives (int)13.9 + 2 = 15, which times 4 points makes 60.
		if (namesSize.Height == 0f)
		{
			height = (int)(g.MeasureString8(StringTable.xjd(-301258985), style.Font()).Height + 0.5) + 1 + LegendLayout.DefaultMarkerSize;
		}
		else
		{
			height = (int)(namesSize.Height + 0.5) + 2;
		}
		// Width is capped first by the owner's width, then by aoen() minus 20 pixels.
		if (width > ((ChartElement)style.GetOwner()).Width)
		{
			width = ((ChartElement)style.GetOwner()).Width;
		}
		if (width > style.GetOwner().GetPlotArea().aoen() - 20)
		{
			width = style.GetOwner().GetPlotArea().aoen() - 20;
		}
		return new Size(width, height * style.GetOwner().GetPoints().Count);
	}

	/// <summary>
	/// No series gives (0,0), which MeasureSparkline handles through its fallback branches.
	/// </summary>
	private static SizeF MeasureSeriesNames(RenderContext g, FontColorStyle style)
	{
		FormatConditionList seriesList = style.GetOwner().GetCanvas();
		SizeF result = new SizeF(0f, 0f);
		for (int i = 0; i < seriesList.Count; i++)
		{
			ChartSeriesNode series = seriesList.GetConditionAt(i);
			SizeF size = g.MeasureString8(series.aqfd(), style.Font());
			if (result.Width < size.Width)
			{
				result.Width = size.Width;
			}
			if (result.Height < size.Height)
			{
				result.Height = size.Height;
			}
		}
		return result;
	}

	/// <summary>
	/// Adds indent and the tallest bottom-row label (measured one pixel wider than a column); when
	/// levels exist, it also adds one indent plus the tallest label for each level.
	/// </summary>
	internal static int CalculateSparklineHeight(RenderContext g, FontColorStyle style, Rectangle bounds)
	{
		ChartTitle owner = style.GetOwner();
		Size indentSize = TextLayout.MeasureString(g, StringTable.xjd(-301288514), style.Font());
		int indent = indentSize.Width * style.GetOwner().GetPrimaryAxis().bsjy().adwv() / 300;
		int height = 0;
		height += indent;
		Font font = style.Font();
		ChartTitle chart = style.GetOwner();
		ArrayList items = chart.GetCanvas().bqao();
		ArrayList[] levels = chart.GetCanvas().bqaq();
		float columnWidth = (float)bounds.Width / (float)items.Count;
		SizeF cellSize = new SizeF(columnWidth, bounds.Height / 2f);
		SizeF wideCellSize = new SizeF(columnWidth + 1f, bounds.Height / 2f);
		Size maxSize = new Size(0, 0);
		if (items.Count > 0)
		{
			for (int i = 0; i < items.Count; i++)
			{
				ChildNode2 item = (ChildNode2)items[i];
				string text = DataLabelRenderer.FormatValue(owner.GetPrintSettings(), item.GetValue(), item.GetText(), item.IsVisible(), owner.IsEnabledFlag());
				Size size = TextLayout.MeasureText(g, text, 0, font, wideCellSize, TextAlignment.Center, TextAlignment.Center, 0, owner.IsEnabled());
				if (size.Width > maxSize.Width)
				{
					maxSize.Width = size.Width;
				}
				if (size.Height > maxSize.Height)
				{
					maxSize.Height = size.Height;
				}
			}
		}
		else
		{
			// With no items, a fixed table string sets the height.
			maxSize = TextLayout.MeasureText(g, StringTable.xjd(-301181854), 0, font, cellSize, TextAlignment.Center, TextAlignment.Center, 0, owner.IsEnabled());
		}
		height += maxSize.Height;
		style.ytr(height);
		int levelsHeight = 0;
		if (levels != null && levels.Length != 0 && items.Count > 0)
		{
			height += indent * levels.Length;
			for (int j = 0; j < levels.Length; j++)
			{
				IList level = levels[j];
				float levelWidth = cellSize.Width;
				// A level with fewer entries than items gets wider cells: 6 items over a 2-entry
				// level makes each cell 3 columns wide.
				if (items.Count > level.Count)
				{
					float ratio = (float)items.Count / (float)level.Count;
					levelWidth *= ratio;
				}
				Size levelSize = MeasureSparklineGroup(g, level, 0, style, new SizeF(levelWidth, cellSize.Height));
				levelsHeight += levelSize.Height;
			}
		}
		height += levelsHeight;
		return height;
	}
}
