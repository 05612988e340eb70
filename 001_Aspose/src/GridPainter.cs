/// <summary>
/// Draws and sizes a chart data table. A header row shows category labels in equal-width columns,
/// optional bands of multi-level category labels stack upward from the body's top, and each legend
/// item gets one body row. That row holds an optional marker, the series name at the left and each
/// point's formatted value centered in its column. DrawGrid paints the table and calls
/// DrawCategoryLevels, which sizes each band with MeasureLabels and draws dividers through
/// DrawCategoryDividers. MeasureGridSize and ComputeGridHeight return the space needed, and
/// ComputeGridHeight also stores the header height through ytr.
/// </summary>
internal struct GridPainter
{
	/// <summary>
	/// Paints the table at left, top and width; the body's series names extend leftward past left
	/// by the legend area's width. Nothing is drawn when IsLegendVisible() is false or
	/// bldk().aofg() is true.
	/// </summary>
	internal static void DrawGrid(RenderContext context, TextStyle2 style, int left, int top, int width, bool firstFlag, bool secondFlag)
	{
		if (!style.GetHost().IsLegendVisible() || style.GetHost().bldk().aofg())
		{
			return;
		}
		ChartContext2 chart = style.GetHost();
		string displayText;
		float columnWidth;
		int column;
		float x1;
		float y1;
		System.Drawing.Font font;
		int index;
		float rowHeight;
		ChartBuilder item;
		float x2;
		float y2;
		int columnCount;
		System.Drawing.Brush brush;
		System.Collections.ArrayList[] levels;
		int categoryIndex;
		int seriesIndex;
		float rowTop;
		int labelOffset;
		System.Collections.ArrayList categories;
		int line;
		ChartSeries series;
		bool reversed;
		string text;
		CategoryLabel label;
		CategoryItem category;
		System.Drawing.StringFormat format;
		CategoryItem firstCategory;
		float levelLeft;
		float textLeft;
		System.Drawing.Drawing2D.GraphicsState savedState;
		bool restoreState;
		System.Collections.Generic.List<CategoryLabel> labels;
		System.Collections.ArrayList items;
		ChartItem legendItem;
		float legendWidth;
		System.Drawing.SizeF textSize;
		int pointIndex;
		int headerHeight;
		System.Drawing.Rectangle headerRect;
		SheetComponentSet area;
		float levelSpacing;
		string firstText;
		float lineTop;
		bool downward;
		float levelBottom;
		System.Drawing.PointF position;
		string caption;
		bool showCaption;
		System.Drawing.StringFormat textFormat;
		// labelOffset scales a sample string's width by adwv() / 300 in integer arithmetic: a
		// 30-pixel sample with adwv() of 100 gives 10. It is the gap above header labels and the
		// margin kept when fitting values into columns.
		System.Drawing.Size sample = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), style.Font());
		labelOffset = sample.Width * style.GetHost().bldd().bsjy().adwv() / 300;
		chart = style.GetHost();
		savedState = null;
		restoreState = false;
		// If acqb() is set and text is not already antialiased, the graphics state is saved and
		// antialiasing is turned on. restoreState records this, so the state is restored at the
		// end only when it was saved.
		if (chart.bldf().axdn().acqb() && chart.Mode().TextHint() != System.Drawing.Text.TextRenderingHint.AntiAlias)
		{
			savedState = chart.Mode().Save();
			restoreState = true;
			chart.Mode().ApplyTextHinting(System.Drawing.Text.TextRenderingHint.AntiAlias, false);
		}
		chart.GetChartKind();
		reversed = chart.bldd().bskq();
		System.Drawing.Size legendArea = style.yua();
		// headerRect spans header plus body. bodyRect starts yub() below top, ends at the same
		// bottom, and widens left by legendArea.Width to hold the series names.
		headerHeight = legendArea.Height + style.yub();
		System.Drawing.SizeF markerSize = SeriesPainter2.GetItemSize(context, style.GetHost().bldi());
		items = style.GetLayout().aumw(true, firstFlag, secondFlag, null);
		headerRect = new System.Drawing.Rectangle(left, top, width, headerHeight);
		System.Drawing.Rectangle bodyRect = new System.Drawing.Rectangle(left - legendArea.Width, top + style.yub(), width + legendArea.Width, legendArea.Height);
		if (style.ytt())
		{
			style.GetFormat().aohz(context, headerRect);
			style.GetFormat().aohz(context, bodyRect);
		}
		// Body rows share the legend area's height equally: 60 pixels over 3 items gives rows of
		// 20.
		rowHeight = (float)legendArea.Height / (float)items.Count;
		// When yts() is set, lines go only between body rows, starting at row 1, so neither the
		// top nor the bottom edge gets one here.
		if (style.yts())
		{
			for (line = 1; line < items.Count; line++)
			{
				x1 = bodyRect.Left;
				y1 = bodyRect.Top + line * rowHeight;
				x2 = bodyRect.Right;
				y2 = y1;
				LineDrawer.uof(context, x1, y1, x2, y2, style.GetFormat());
			}
		}
		columnCount = chart.bldj().bzoj();
		font = style.Font();
		brush = new System.Drawing.SolidBrush(style.Color());
		// Columns share the width equally: a width of 300 with 4 columns gives 75 each.
		columnWidth = (float)width / (float)columnCount;
		SheetComponentSet components = chart.bldd();
		labels = chart.bldj().bqam();
		categories = chart.bldj().bqao();
		levels = chart.bldj().bqaq();
		components.GetSortState();
		for (index = 0; index < columnCount; index++)
		{
			if (style.ytq())
			{
				x1 = left + columnWidth * index;
				y1 = headerRect.Top;
				x2 = x1;
				y2 = y1 + style.yuc();
				LineDrawer.uof(context, x1, y1, x2, y2, style.GetFormat());
			}
			categoryIndex = index;
			// In reversed order the column index is mirrored, so with 4 columns index 0 shows
			// category 3.
			if (reversed)
			{
				categoryIndex = columnCount - index - 1;
			}
			text = string.Empty;
			// Labels supply the text only when no level lists exist. Otherwise, or past the end of
			// labels, the categories list supplies it, and an index past both leaves the cell
			// empty.
			if (categoryIndex < labels.Count && chart.bldj().bqaq() == null)
			{
				label = labels[categoryIndex];
				text = CellRenderer.FormatValue(chart.GetPrintSettings(), label.abdv(), label.abdx(), label.abdw(), chart.IsEnabledFlag());
			}
			else if (categoryIndex < categories.Count)
			{
				category = (CategoryItem)categories[categoryIndex];
				text = CellRenderer.FormatValue(chart.GetPrintSettings(), category.abdv(), category.abdx(), category.abdw(), chart.IsEnabledFlag());
			}
			// Header text sits labelOffset below top, centered horizontally and aligned to the top
			// of a cell that is yuc() minus labelOffset tall.
			System.Drawing.RectangleF cellRect = new System.Drawing.RectangleF(left + index * columnWidth, top + labelOffset, columnWidth, style.yuc() - labelOffset);
			format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
			format.LineAlignment = System.Drawing.StringAlignment.Near;
			format.Alignment = System.Drawing.StringAlignment.Center;
			context.DrawString(text, font, brush, cellRect, format);
			format.Dispose();
		}
		// Multi-level labels are drawn only when level lists exist and there is at least one
		// category. Bands start at the body's top edge and grow upward because downward is false.
		if (levels != null && levels.Length != 0 && chart.bldj().bqao().Count > 0)
		{
			area = chart.bldd();
			levelSpacing = labelOffset;
			firstCategory = (CategoryItem)((System.Collections.IList)levels[0])[0];
			firstText = CellRenderer.FormatValue(chart.GetPrintSettings(), firstCategory.abdv(), firstCategory.abdx(), firstCategory.abdw(), chart.IsEnabledFlag());
			TextMeasurer2.MeasureTextFromSize(chart.Mode(), firstText, 0, font, new System.Drawing.Size(width, style.yub()), TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
			lineTop = top;
			downward = false;
			levelBottom = bodyRect.Top;
			levelLeft = 0f;
			// In reversed order the bands start at the right edge, so DrawCategoryLevels walks
			// leftward.
			if (!reversed)
			{
				levelLeft = headerRect.Left;
			}
			else
			{
				levelLeft = headerRect.Right;
			}
			DrawCategoryLevels(context, levels, levelLeft, levelBottom, levelSpacing, downward, area, columnWidth, style, TextAlignment.Center, lineTop, headerRect, false);
		}
		for (seriesIndex = 0; seriesIndex < items.Count; seriesIndex++)
		{
			legendItem = (ChartItem)items[seriesIndex];
			series = legendItem.ttx();
			rowTop = bodyRect.Top + seriesIndex * rowHeight;
			legendWidth = 0f;
			// When yto() is set, a marker is drawn at the row's left, and legendWidth shifts the
			// series name right by the marker width plus padding.
			if (style.yto())
			{
				System.Drawing.RectangleF markerRect = new System.Drawing.RectangleF(bodyRect.Left + SeriesPainter2.Padding, rowTop, markerSize.Width, rowHeight);
				SeriesPainter2.DrawLegendItem(context, chart.bldi(), markerRect, legendItem);
				legendWidth = markerSize.Width + SeriesPainter2.Padding;
			}
			displayText = series.aqfd();
			textSize = TextMeasurer2.MeasureTextUnbounded(context, displayText, font);
			// The name is vertically centered in its row: with rowTop 100, rowHeight 20 and a
			// 12-pixel text height it is drawn at y 104.
			position = new System.Drawing.PointF(left - legendArea.Width + legendWidth, rowTop + rowHeight / 2f - textSize.Height / 2f);
			context.DrawString(displayText, font, brush, position);
			for (column = 0; column < columnCount; column++)
			{
				// A divider follows each column except the last, so this loop draws none at the
				// right edge.
				if (style.ytq() && column < columnCount - 1)
				{
					x1 = left + (column + 1) * columnWidth;
					y1 = rowTop;
					x2 = x1;
					y2 = rowTop + rowHeight;
					LineDrawer.uof(context, x1, y1, x2, y2, style.GetFormat());
				}
				// Columns past the series' point count stay empty. In reversed order the point is
				// taken from the end of the series' list.
				if (column <= series.azbe().Count - 1)
				{
					pointIndex = column;
					if (reversed)
					{
						pointIndex = series.azbe().Count - column - 1;
					}
					item = series.azbe().bynd(pointIndex);
					// Locked points, and points whose tag string equals the table string, are
					// skipped and leave their cell blank.
					if (!item.GetLocked())
					{
						if (item.GetTag() == null || !item.GetTag().ToString().Equals(StringTable.xjd(-301372023)))
						{
							caption = item.GetCaption();
							showCaption = item.GetShowCaption();
							displayText = CellRenderer.FormatValue(chart.GetPrintSettings(), (object)item.GetMargin(), caption, showCaption, chart.IsEnabledFlag());
							textSize = TextMeasurer2.MeasureTextUnbounded(context, displayText, font);
							textLeft = left + column * columnWidth;
							// Characters are removed from the end until the text fits columnWidth
							// minus labelOffset, and a dot left at the end is removed too: "12.34"
							// becomes "12.3", then "12." and then "12". The length shrinks on
							// every pass and the loop stops at an empty string, so it always ends.
							while (columnWidth - labelOffset < textSize.Width && displayText.Length > 0)
							{
								displayText = displayText.Substring(0, displayText.Length - 1);
								if (!string.IsNullOrEmpty(displayText) && displayText[displayText.Length - 1] == '.')
								{
									displayText = displayText.Substring(0, displayText.Length - 1);
								}
								textSize = TextMeasurer2.MeasureTextUnbounded(context, displayText, font);
							}
							// The fitted text is centered in its column by half the column width
							// minus half the text width.
							textLeft += columnWidth / 2f - textSize.Width / 2f;
							position = new System.Drawing.PointF(textLeft, rowTop + rowHeight / 2f - textSize.Height / 2f);
							textFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
							context.DrawString(displayText, font, brush, position, textFormat);
							textFormat.Dispose();
						}
					}
				}
			}
		}
		// The brush is created here, so it is disposed here. Each StringFormat object is disposed
		// right after its use.
		if (brush != null)
		{
			brush.Dispose();
		}
		if (chart.bldf().axdn().acqb())
		{
			if (restoreState)
			{
				chart.Mode().RestoreState(savedState);
			}
		}
	}
	/// <summary>
	/// Draws each level as a band of labels. Each label is centered over the span of the leaf items
	/// it covers, and that span is the leaf count times unitWidth. Bands move up from startY, or
	/// down when downward is true, by spacing plus the band's tallest label. Within a band, x runs
	/// right, or left when bskq() is true.
	/// </summary>
	private static void DrawCategoryLevels(RenderContext context, System.Collections.ArrayList[] levels, float startX, float startY, float spacing, bool downward, SheetComponentSet components, double unitWidth, TextStyle2 style, TextAlignment alignment, float lineTop, System.Drawing.Rectangle bounds, bool extraFlag)
	{
		float levelY, x;
		CategoryItem category;
		int level, index;
		float span;
		System.Collections.IList levelItems;
		ChartContext2 chart = style.GetHost();
		int rotation = 0;
		levelY = startY;
		float labelLeft, nextY;
		string text;
		float labelTop;
		// Each label is measured within at most one unit's width and half the bounds height.
		System.Drawing.SizeF maxSize = new System.Drawing.SizeF((float)unitWidth, bounds.Height / 2f);
		for (level = 0; level < levels.Length; level++)
		{
			levelItems = levels[level];
			System.Drawing.Size labelSize = MeasureLabels(context, levelItems, rotation, style, maxSize);
			x = startX;
			for (index = 0; index < levelItems.Count; index++)
			{
				category = (CategoryItem)levelItems[index];
				text = CellRenderer.FormatValue(chart.GetPrintSettings(), category.abdv(), category.abdx(), category.abdw(), chart.IsEnabledFlag());
				span = (float)(AxisRenderer.CountLeafItems(category) * unitWidth);
				// With x at 50, a category of 2 leaves and unitWidth 75, span is 150, so a 40-wide
				// label starts at 50 + 75 - 20 = 105. In reversed order the label is centered on
				// the span to the left of x instead.
				if (!components.bskq())
				{
					labelLeft = x + span / 2f - labelSize.Width / 2;
				}
				else
				{
					labelLeft = x - span / 2f - labelSize.Width / 2;
				}
				// Upward bands put the label above levelY; downward bands put it below.
				labelTop = downward ? levelY : levelY - labelSize.Height;
				System.Drawing.RectangleF labelRect = new System.Drawing.RectangleF(labelLeft, labelTop, (float)labelSize.Width, (float)labelSize.Height);
				AxisRenderer.DrawTypographicString(context, System.Drawing.Rectangle.Round(labelRect), text, rotation, style.Font(), style.Color(), TextAlignment.Center, alignment);
				// When the axes' ytq() is set, a line from lineTop to levelY marks the start of
				// each item. DrawCategoryDividers then draws lines at the ends of the item's
				// children, reaching past this band by spacing plus the label height.
				if (components.GetContainer().GetAxes().ytq())
				{
					LineDrawer.uof(context, x, lineTop, x, levelY, style.GetFormat());
				}
				if (components.GetContainer().GetAxes().ytq())
				{
					nextY = downward ? levelY + (spacing + labelSize.Height) : levelY - (spacing + labelSize.Height);
					DrawCategoryDividers(context, category.abdt(), x, lineTop, nextY, downward, components, unitWidth);
				}
				if (!components.bskq())
				{
					x += span;
				}
				else
				{
					x -= span;
				}
			}
			// One more line closes the band after its last item.
			if (components.GetContainer().GetAxes().ytq())
			{
				LineDrawer.uof(context, x, lineTop, x, levelY, style.GetFormat());
			}
			if (downward)
			{
				levelY += spacing + labelSize.Height;
			}
			else
			{
				levelY -= spacing + labelSize.Height;
			}
		}
	}
	/// <summary>
	/// Returns the largest width and the largest height among the items' formatted labels. They are
	/// taken separately, so they may come from different labels; an empty list gives 0 by 0.
	/// </summary>
	internal static System.Drawing.Size MeasureLabels(RenderContext context, System.Collections.IList items, int rotation, TextStyle2 style, System.Drawing.SizeF maxSize)
	{
		ChartContext2 chart = style.GetHost();
		int width = 0;
		int height = 0;
		for (int index = 0; index < items.Count; index++)
		{
			CategoryItem category = (CategoryItem)items[index];
			string text = CellRenderer.FormatValue(chart.GetPrintSettings(), category.abdv(), category.abdx(), category.abdw(), chart.IsEnabledFlag());
			System.Drawing.Size size = TextMeasurer2.MeasureText(context, text, rotation, style.Font(), maxSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
			if (size.Width > width)
			{
				width = size.Width;
			}
			if (size.Height > height)
			{
				height = size.Height;
			}
		}
		return new System.Drawing.Size(width, height);
	}
	/// <summary>
	/// x moves before each line, so lines fall at the end of each child's span: starting from 50,
	/// with children of 1 and 2 leaves and unitWidth 75, lines are drawn at 125 and 275. The line
	/// format comes from the container's bldg(), not from a style argument.
	/// </summary>
	private static void DrawCategoryDividers(RenderContext context, System.Collections.Generic.List<CategoryLabel> labels, float startX, float top, float bottom, bool downward, SheetComponentSet components, double unitWidth)
	{
		float x = startX;
		for (int index = 0; index < labels.Count; index++)
		{
			float span = (float)(AxisRenderer.CountLeafItems((CategoryItem)(object)labels[index]) * unitWidth);
			if (!components.bskq())
			{
				x += span;
			}
			else
			{
				x -= span;
			}
			LineDrawer.uof(context, x, top, x, bottom, components.GetContainer().bldg().GetFormat());
		}
	}
	/// <summary>
	/// Width covers the widest series name plus one pixel, and also the marker and padding when
	/// yto() is set; with no marker and a zero name width it gets padding instead. The row height
	/// is multiplied by the host's point count.
	/// </summary>
	internal static System.Drawing.Size MeasureGridSize(RenderContext context, TextStyle2 style)
	{
		int width, height;
		System.Drawing.SizeF nameSize = MeasureSeriesNames(context, style);
		if (style.yto())
		{
			System.Drawing.SizeF markerSize = SeriesPainter2.GetItemSize(context, style.GetHost().bldi());
			width = (int)(markerSize.Width + nameSize.Width) + SeriesPainter2.Padding + 1;
		}
		else
		{
			width = (int)nameSize.Width + 1;
			if (nameSize.Width == 0f)
			{
				width += SeriesPainter2.Padding;
			}
		}
		if (nameSize.Height == 0f)
		{
			// When the names measure 0 high, a sample string's height sets the row height, plus 1
			// and padding.
			height = (int)(context.MeasureString8(StringTable.xjd(-301258985), style.Font()).Height + 0.5) + 1 + SeriesPainter2.Padding;
		}
		else
		{
			// Adding 0.5 before the int cast rounds: a 13.6 height gives 14, so rows are 16, and 3
			// points give 48.
			height = (int)(nameSize.Height + 0.5) + 2;
		}
		// Width is clamped first to the host's Width and then to aoen() minus 20; the second clamp
		// can lower it further.
		if (width > style.GetHost().Width)
		{
			width = style.GetHost().Width;
		}
		if (width > style.GetHost().bldf().aoen() - 20)
		{
			width = style.GetHost().bldf().aoen() - 20;
		}
		return new System.Drawing.Size(width, height * style.GetHost().GetPoints().Count);
	}
	/// <summary>
	/// Takes the widest and the tallest names separately across all series. With no series both
	/// stay 0, which triggers the fallbacks in MeasureGridSize.
	/// </summary>
	private static System.Drawing.SizeF MeasureSeriesNames(RenderContext context, TextStyle2 style)
	{
		SeriesCollection2 seriesList = style.GetHost().bldj();
		System.Drawing.SizeF maxSize = new System.Drawing.SizeF(0f, 0f);
		for (int index = 0; index < seriesList.Count; index++)
		{
			ChartSeries series = seriesList.bzoj(index);
			System.Drawing.SizeF size = context.MeasureString8(series.aqfd(), style.Font());
			if (maxSize.Width < size.Width)
			{
				maxSize.Width = size.Width;
			}
			if (maxSize.Height < size.Height)
			{
				maxSize.Height = size.Height;
			}
		}
		return maxSize;
	}
	/// <summary>
	/// The height is labelOffset plus the tallest header label, stored through ytr before level
	/// bands are added. Each band then adds labelOffset plus its tallest label. With labelOffset 10
	/// and a 14-pixel header, ytr gets 24; two bands with tallest labels 14 and 16 add 24 and 26,
	/// for a total of 74.
	/// </summary>
	internal static int ComputeGridHeight(RenderContext context, TextStyle2 style, System.Drawing.Rectangle bounds)
	{
		int height;
		System.Collections.ArrayList categories;
		System.Collections.ArrayList[] levels;
		ChartContext2 chart = style.GetHost();
		int index, level;
		CategoryItem category;
		int levelsHeight, labelOffset;
		System.Drawing.Font font;
		System.Drawing.SizeF maxSize;
		float columnWidth;
		string text;
		System.Collections.IList levelItems;
		System.Drawing.Size sample = TextMeasurer2.MeasureTextSize(context, StringTable.xjd(-301288514), style.Font());
		labelOffset = sample.Width * style.GetHost().bldd().bsjy().adwv() / 300;
		height = 0;
		height += labelOffset;
		font = style.Font();
		ChartContext2 host = style.GetHost();
		categories = host.bldj().bqao();
		levels = host.bldj().bqaq();
		// With no categories this float division does not throw, and the measurement below then
		// uses the fallback string.
		columnWidth = (float)bounds.Width / (float)categories.Count;
		maxSize = new System.Drawing.SizeF(columnWidth, bounds.Height / 2f);
		System.Drawing.Size labelSize = new System.Drawing.Size(0, 0);
		if (categories.Count > 0)
		{
			for (index = 0; index < categories.Count; index++)
			{
				category = (CategoryItem)categories[index];
				text = CellRenderer.FormatValue(chart.GetPrintSettings(), category.abdv(), category.abdx(), category.abdw(), chart.IsEnabledFlag());
				System.Drawing.Size size = TextMeasurer2.MeasureText(context, text, 0, font, maxSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
				if (size.Width > labelSize.Width)
				{
					labelSize.Width = size.Width;
				}
				if (size.Height > labelSize.Height)
				{
					labelSize.Height = size.Height;
				}
			}
		}
		else
		{
			labelSize = TextMeasurer2.MeasureText(context, StringTable.xjd(-301181854), 0, font, maxSize, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
		}
		height += labelSize.Height;
		style.ytr(height);
		levelsHeight = 0;
		// Level bands count only when levels exist and there are categories, the same condition
		// DrawGrid checks before drawing them.
		if (levels != null && levels.Length != 0 && categories.Count > 0)
		{
			height += labelOffset * levels.Length;
			for (level = 0; level < levels.Length; level++)
			{
				levelItems = levels[level];
				System.Drawing.Size levelSize = MeasureLabels(context, levelItems, 0, style, maxSize);
				levelsHeight += levelSize.Height;
			}
		}
		height += levelsHeight;
		return height;
	}
}
