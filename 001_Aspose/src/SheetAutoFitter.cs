/// <summary>
/// Works out the pixel width that each cell's displayed text needs across a block of rows and
/// columns, then writes the widest result back as each column's width. AutoFitRange stores the cell
/// collection in a field that the instance helpers read, then hands off to AutoFitColumns. That
/// method walks each row's stored records, resolves each record's style and display text, and
/// raises a per-column entry in requiredWidths. Some cells are measured at once through
/// GetCellWidth, which picks single-line, longest-paragraph or wrapped measurement. Others are
/// grouped by font in AddToWidthCache and measured after the walk. Merged areas are tracked per
/// row, and their width is spread over their columns according to the merged-cell fit option.
/// </summary>
internal sealed class SheetAutoFitter {
	/// <summary>
	/// Set by AutoFitRange before any measuring. GetSingleLineWidth, GetWrappedWidth,
	/// GetCurrentColumnWidth and AutoFitColumns all read it, so AutoFitRange must run first.
	/// </summary>
	[FieldFlag]
	private Aspose.Cells.Cells cells;

	/// <summary>
	/// Maps a column index to its current pixel width. GetCurrentColumnWidth fills it lazily, so
	/// each column's width is read from the sheet once per instance.
	/// </summary>
	private readonly System.Collections.Hashtable columnWidthCache = new System.Collections.Hashtable();

	/// <summary>
	/// Maps a column index to the largest pixel width any of its cells needs so far. AutoFitColumns
	/// creates a 0 entry when it first reaches a column, and 0 entries are skipped when widths are
	/// applied. Neither table is cleared between calls.
	/// </summary>
	private readonly System.Collections.Hashtable requiredWidths = new System.Collections.Hashtable();

	public SheetAutoFitter() {
	}

	/// <summary>
	/// Row and column bounds are inclusive. A null options is replaced by defaults before fitting
	/// starts.
	/// </summary>
	internal void AutoFitRange(Aspose.Cells.Cells cells, int firstRow, int lastRow, int firstColumn, int lastColumn, Aspose.Cells.AutoFitterOptions options) {
		this.cells = cells;
		if (options == null) {
			options = new Aspose.Cells.AutoFitterOptions();
		}

		// Spans of more than three rows (lastRow - firstRow > 2, e.g. rows 0..3) install an
		// active-range context on the cells for the walk. The finally block removes it even if
		// fitting throws; shorter spans run without it.
		if (lastRow - firstRow > 2) {
			cells.ActiveRange = new ActiveRangeContext(cells, -1, -1);
			try {
				this.AutoFitColumns(firstRow, lastRow, firstColumn, lastColumn, options);
			} finally {
				cells.ClearActiveRange();
			}
		} else {
			this.AutoFitColumns(firstRow, lastRow, firstColumn, lastColumn, options);
		}

	}

	/// <summary>
	/// Chooses how to measure one cell's text. Wrapped text in Paragraph mode is measured as its
	/// longest '\n' paragraph on one line. Other wrapped text goes through the line-fitting search
	/// in GetWrappedWidth. Unwrapped text is measured on one line from offset 0.
	/// </summary>
	private int GetCellWidth(int row, CellRecord4 record, Aspose.Cells.Style style, string text, bool hasButton, int indentUnit, Aspose.Cells.Worksheet sheet, Aspose.Cells.AutoFitterOptions options, object mergedArea) {
		if (style.IsTextWrapped) {
			if (options.AutoFitWrappedTextType == Aspose.Cells.AutoFitWrappedTextType.Paragraph) {
				int index;
				string[] paragraphs = text.Split(new char[]
				{
					'\n'
				});
				int offset;
				string longest = paragraphs[0];
				int longestOffset = 0;
				// offset tracks where each paragraph starts in the full text, counting one
				// character for each '\n' that Split removed. For "ab\ncdef\ng", "cdef" starts at
				// 3 and becomes the longest, with longestOffset 3. Ties keep the earlier paragraph
				// because the comparison is strict.
				offset = longest.Length;
				for (index = 1; index < paragraphs.Length; index++) {
					offset++;
					if (longest.Length < paragraphs[index].Length) {
						longest = paragraphs[index];
						longestOffset = offset;
					}

					offset += paragraphs[index].Length;
				}

				// The offset lets GetSingleLineWidth cut out the rich-text font runs that overlap
				// this paragraph.
				return this.GetSingleLineWidth(record, style, longest, longestOffset, hasButton, indentUnit, sheet);
			} else {
				return this.GetWrappedWidth(row, record, style, text, hasButton, indentUnit, mergedArea);
			}
		} else {
			return this.GetSingleLineWidth(record, style, text, 0, hasButton, indentUnit, sheet);
		}
	}

	/// <summary>
	/// Returns the pixel width of text laid out on one line, where text begins at index start of
	/// the cell's full string. The width comes from MeasureRuns, then indent, four padding units
	/// plus a small pad, filter-button room and rotation are added.
	/// </summary>
	private int GetSingleLineWidth(CellRecord4 record, Aspose.Cells.Style style, string text, int start, bool hasButton, int indentUnit, Aspose.Cells.Worksheet sheet) {
		int width;
		System.Collections.ArrayList runs = null;
		int charWidth;
		int padding;
		RichTextRun run;
		int height;
		int buttonWidth;
		double angle;
		if (record.Kind == ValueKind5.String) {
			int runEnd;
			CellText cellText = (CellText) record.Value;
			int end;
			RichTextRun part;
			string fullText = cellText.Text;
			int runStart;
			int length = fullText.Length;
			// Per-range font settings are used only when the text value reports IsFormula. Each
			// setting is clipped to the window from start to end inclusive, so a run holds only
			// the characters of that window.
			if (cellText.IsFormula()) {
				System.Collections.ArrayList settings = ((CellData2) cellText).GetFontSettings(cells.GetWorksheets(), length, style.Font);
				runs = new System.Collections.ArrayList();
				end = (start + text.Length - 1);
				System.Collections.IEnumerator enumerator = settings.GetEnumerator();

				try
				{
					while (enumerator.MoveNext())
					{
						Aspose.Cells.FontSetting setting = (Aspose.Cells.FontSetting) enumerator.Current;
						part = new RichTextRun();
						// runEnd is inclusive. Example: start 3 and a 4-character text give end 6.
						// A setting covering 0..4 yields characters 3..4, and one covering 5..9
						// yields 5..6. The break on a setting that begins after end assumes the
						// settings are ordered by start index.
						runEnd = setting.StartIndexValue + setting.LengthValue - 1;
						if (start <= runEnd) {
							if (end < setting.StartIndexValue) {
								break;
							}

							runStart = ((start > setting.StartIndexValue) ? start : setting.StartIndexValue);
							runEnd = ((end < runEnd) ? end : runEnd);
							part.Text = fullText.Substring(runStart, runEnd - runStart + 1);
							// A setting without its own font uses the cell style's font.
							part.Font = ((setting.FontValue == null) ? style.GetFont() : setting.FontValue);
							runs.Add(part);
						}
					}
				}
				finally {
					System.IDisposable disposable = enumerator as System.IDisposable;
					if (disposable != null) {
						disposable.Dispose();
					}
				}
			}
		}

		// When font settings were not consulted, the whole text becomes one run in the style's
		// font.
		if (runs == null) {
			runs = new System.Collections.ArrayList();
			run = new RichTextRun();
			run.Text = text;
			run.Font = style.GetFont();
			runs.Add(run);
		}

		// measured[0] is the summed text width in pixels; measured[1] is the padding unit of the
		// first run's font.
		int[] measured = this.MeasureRuns(runs, sheet.Worksheets);
		width = measured[0];
		height = 0;
		charWidth = measured[1];
		// The view padding is 1 pixel, or 3 in page break preview.
		padding = 1;
		if (sheet.ViewType == Aspose.Cells.ViewType.PageBreakPreview) {
			padding += 2;
		}

		if (style.IndentLevel > 0) {
			width += (indentUnit * style.IndentLevel);
		}

		// Angles 0 and 255 are measured horizontally: text width plus four padding units, plus
		// either the view padding or 1 pixel and 18 pixels of button room (36 when centred).
		// Example: width 60, charWidth 7, no button, normal view gives 60 + 28 + 1 = 89.
		if (style.RotationAngle == 0 || style.RotationAngle == 255) {
			if (hasButton) {
				buttonWidth = 18;
				if (style.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Center) {
					return width + charWidth * 4 + 1 + (buttonWidth * 2);
				} else {
					return width + charWidth * 4 + 1 + buttonWidth;
				}
			} else {
				return width + charWidth * 4 + padding;
			}
		}

		// For rotated text, height is measured with the style's single font and the full passed
		// text, not with the runs.
		height = FontMetrics.MeasureString(style.GetWorksheets().GetWorkbook().Settings.ResolveFontName(style.Font.Name), (float) style.Font.Size, text, style.Font.GetFontStyle()).Height;
		// Text at plus or minus 90 degrees needs only its height plus three padding units.
		if (System.Math.Abs(style.RotationAngle) == 90) {
			return height + charWidth * 3;
		}

		int textWidth = width;
		int textHeight = height;
		// Other angles use the rotated box width w·cos + h·sin, plus 6.5 before truncation.
		// Example: 45°, width 100, height 20 gives 70.7 + 14.1 + 6.5 = 91.3, so 91, before padding
		// is added. The angle is taken as absolute, so negative rotations match positive ones.
		angle = 3.141592653589793 * System.Math.Abs(style.RotationAngle) / 180d;
		width = (int) ((textWidth * System.Math.Cos(angle) + textHeight * System.Math.Sin(angle)) + 6.5);
		return width + charWidth * 4 + padding;
	}

	/// <summary>
	/// Turns the text into word widths grouped by '\n' paragraph, then searches for a width at
	/// which those paragraphs wrap into the lines the row's current height holds. The search starts
	/// from the current column width. Rotated wrapped text instead uses the widest unwrapped
	/// paragraph.
	/// </summary>
	private int GetWrappedWidth(int row, CellRecord4 record, Aspose.Cells.Style style, string text, bool hasButton, int indentUnit, object mergedArea) {
		int length = text.Length;
		System.Collections.ArrayList settings = null;
		if (record.Kind == ValueKind5.String) {
			CellText cellText = (CellText) record.Value;
			if (cellText.IsFormula()) {
				settings = ((CellData2) cellText).GetFontSettings(cells.GetWorksheets(), length, style.Font);
			}
		}

		if (settings == null) {
			settings = new System.Collections.ArrayList();
			Aspose.Cells.FontSetting whole = new Aspose.Cells.FontSetting(0, length, cells.GetWorksheets());
			whole.FontValue = style.GetFont();
			settings.Add(whole);
		}

		// lineWidth is the running width of the current paragraph; maxLineWidth is the widest
		// finished paragraph. It later serves as the upper bound of the width search.
		int lineWidth = 0;
		int lineHeight = 0;
		int wordWidth = 0;
		int maxLineWidth = 0;
		int charWidth = 0;
		// lines holds one list of word widths per paragraph, and words always refers to the last
		// of them. A word's width includes its trailing space, because each glyph is added before
		// the switch.
		System.Collections.Generic.List<int> words = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<System.Collections.Generic.List<int>
		> lines = new System.Collections.Generic.List<System.Collections.Generic.List<int>
		>();
		lines.Add(words);
		System.Collections.IEnumerator enumerator = settings.GetEnumerator();
		try {
			while (enumerator.MoveNext()) {
				Aspose.Cells.FontSetting setting = (Aspose.Cells.FontSetting) enumerator.Current;
				int index;
				int glyphWidth;
				int last = setting.StartIndexValue + setting.LengthValue - 1;
				int first = setting.StartIndexValue;
				// These defaults apply when a setting has no font: regular style, 10 points and a
				// fixed name from the string table.
				System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
				float fontSize = 10f;
				string fontName = StringTable.GetString(-301358822);
				Aspose.Cells.Font font = setting.FontValue;
				if (font != null) {
					fontStyle = font.GetFontStyle();
					fontName = style.GetWorksheets().GetWorkbook().Settings.ResolveFontName(font.Name);
					fontSize = (float) font.DoubleSize;
				}

				FontMetrics metrics = FontCatalog.GetInstance().GetFontMetrics(fontName, fontStyle, false);
				// charWidth and lineHeight are overwritten for each setting, so the last setting's
				// values are the ones used afterwards.
				charWidth = FontHeightCalculator.GetPaddingUnit(fontName, fontSize, fontStyle);
				lineHeight = FontMetrics.MeasureString(fontName, fontSize, StringTable.GetString(-301367945), fontStyle).Height;
				for (index = first; index <= last; index++) {
					// Each glyph's width counts toward both the current word and the current
					// paragraph.
					glyphWidth = (int) metrics.MeasureGlyph((int) text[index], fontSize, fontStyle);
					wordWidth += glyphWidth;
					lineWidth += glyphWidth;
					char current = text[index];
					switch (current) {
						// A '\r' takes back its width and so contributes nothing.
						case '\r':
							{
								wordWidth -= glyphWidth;
								lineWidth -= glyphWidth;
								break;
							}

						case '\n':
							{
								wordWidth -= glyphWidth;
								lineWidth -= glyphWidth;
								words.Add(wordWidth);
								wordWidth = 0;
								words = new System.Collections.Generic.List<int>();
								lines.Add(words);
								// lineWidth restarts for each paragraph once its width has been
								// compared with the widest so far.
								if (lineWidth > maxLineWidth) {
									maxLineWidth = lineWidth;
								}

								lineWidth = 0;
								break;
							}

						// Consecutive spaces widen the previous word instead of adding an empty
						// one. Example: "a  b" gives [w(a)+2·w(space), w(b)].
						case ' ':
							{
								if (index != 0 && text[index - 1] == ' ') {
									int lastWord = words.Count - 1;
									wordWidth = words[lastWord];
									wordWidth += glyphWidth;
									words[lastWord] = wordWidth;
								} else {
									words.Add(wordWidth);
								}

								wordWidth = 0;
								break;
							}
					}
				}
			}
		}
		finally {
			System.IDisposable disposable = enumerator as System.IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
		}
		// Callers pass non-empty text, so the last index exists. The final word is closed here
		// unless a trailing space already closed it.
		if (text[text.Length - 1] != ' ') {
			words.Add(wordWidth);
		}

		// Compares the final paragraph with the widest so far.
		if (lineWidth > maxLineWidth) {
			maxLineWidth = lineWidth;
			lineWidth = 0;
		}

		// For unrotated text, extra is the indent, padding and button room. The lines that fit are
		// the row height divided by lineHeight, floored: a 45-pixel row with 15-pixel lines holds
		// 3.
		if (style.RotationAngle == 0 || style.RotationAngle == 255) {
			int extra = this.GetExtraWidth(style, indentUnit, charWidth, hasButton);
			// This is the larger of the column's current width and the width already required for
			// it.
			int columnWidth = this.GetCurrentColumnWidth((int) record.Column);
			int rowHeight = cells.GetRowHeightPixel(row);
			int lineCount = (int) System.Math.Floor((double) rowHeight / (double) lineHeight);
			// When the row is shorter than one line, a merged cell is treated as one line, and any
			// other cell keeps the column's current width.
			if (lineCount == 0 && rowHeight > 0) {
				if (mergedArea != null) {
					lineCount = 1;
				} else {
					return columnWidth;
				}
			}

			maxLineWidth = this.FindFittingWidth(columnWidth - extra, lineCount, lines, maxLineWidth);
			// Long text (50 or more characters) in one font that must fit one line gets 3.5%
			// extra; for example, 200 becomes 207.
			if (text.Length >= 50 && settings.Count == 1 && lineCount == 1) {
				maxLineWidth = (int) (maxLineWidth * 1.035);
			}

			return maxLineWidth + extra;
		} else {
			// Rotated wrapped text skips line fitting: the indent is added to the widest
			// paragraph.
			if (style.IndentLevel > 0) {
				maxLineWidth += (indentUnit * style.IndentLevel);
			}

			// Vertical wrapped text needs only one line height.
			if (System.Math.Abs(style.RotationAngle) == 90) {
				return lineHeight;
			}

			int textWidth = maxLineWidth;
			int textHeight = lineHeight;
			// Uses the same rotated box formula as GetSingleLineWidth, then adds four padding
			// units plus 1.
			double angle = 3.141592653589793 * System.Math.Abs(style.RotationAngle) / 180d;
			maxLineWidth = (int) ((textWidth * System.Math.Cos(angle) + textHeight * System.Math.Sin(angle)) + 6.5);
			return maxLineWidth + charWidth * 4 + 1;
		}
	}

	/// <summary>
	/// Returns the widest line at availableWidth if the paragraphs fit in maxLines there. Otherwise
	/// it binary-searches between availableWidth and upperBound, the widest unwrapped paragraph.
	/// </summary>
	private int FindFittingWidth(int availableWidth, int maxLines, System.Collections.Generic.List<System.Collections.Generic.List<int>> lines, int upperBound) {
		// A negative available width (padding wider than the column) is replaced by 24 pixels.
		if (availableWidth < 0) {
			availableWidth = 24;
		}

		int result = this.TryLayoutLines(availableWidth, maxLines, lines);
		if (result != -1)
			return result;
		// A fitting probe moves high to that layout's widest line, and a failing probe moves low
		// up to the probe. The loop ends when the midpoint equals low, and that midpoint is
		// returned. If upperBound is below availableWidth, the loop never runs and -1 is returned.
		int low = availableWidth;
		int high = upperBound;
		int middle = -1;

		while (low <= high) {
			middle = (low + high) / 2;
			if (middle == low) {
				break;
			}

			result = this.TryLayoutLines(middle, maxLines, lines);
			if (result == -1) {
				low = middle;
			} else {
				high = result;
			}
		}

		return middle;
	}

	/// <summary>
	/// Greedy word wrap of each paragraph at the given width. Returns the widest wrapped line if at
	/// most maxLines lines are used, otherwise -1.
	/// </summary>
	private int TryLayoutLines(int width, int maxLines, System.Collections.Generic.List<System.Collections.Generic.List<int>> lines) {
		int lineWidth;
		int lineCount = -1;
		int wordIndex;
		int widest;
		int paragraph;
		bool fits = true;
		System.Collections.Generic.List<int> words;
		int wordWidth;
		int limit = width;
		widest = 0;
		// Each paragraph starts a new line, and paragraphs beyond the first maxLines are not laid
		// out.
		for (paragraph = 0; paragraph < maxLines && paragraph < lines.Count; paragraph++) {
			lineCount++;
			if (lineCount >= maxLines) {
				return -1;
			}

			words = lines[paragraph];
			lineWidth = 0;
			for (wordIndex = 0; wordIndex < words.Count; wordIndex++) {
				wordWidth = words[wordIndex];
				lineWidth += wordWidth;
				// A word that overflows ends the current line and is retried on the next one
				// (wordIndex--). A single word wider than the limit overflows every empty line
				// until the line budget runs out, so the layout fails.
				if (lineWidth > limit) {
					lineWidth -= wordWidth;
					if (lineWidth > widest) {
						widest = lineWidth;
					}

					wordIndex--;
					lineWidth = 0;
					lineCount++;
					if (lineCount >= maxLines) {
						fits = false;
						break;
					}
				}
			}

			if (!fits) {
				break;
			}

			if (lineWidth > widest) {
				widest = lineWidth;
			}
		}

		if (lineCount < maxLines)
			return widest;
		return -1;
	}

	/// <summary>
	/// Returns the larger of the column's required width so far and its current pixel width.
	/// requiredWidths must already hold the column; AutoFitColumns creates that entry before
	/// measuring any cell of it.
	/// </summary>
	private int GetCurrentColumnWidth(int column) {
		int required = (int) requiredWidths[column];
		int current = -1;
		object cached = columnWidthCache[column];
		if (cached != null) {
			current = (int) cached;
		} else {
			int pixels = cells.GetColumnWidthPixel(column);
			columnWidthCache[column] = pixels;
			current = pixels;
		}

		if (required >= current)
			return required;
		return current;
	}

	/// <summary>
	/// Returns the horizontal room around wrapped text: the indent, four padding units plus 1, and
	/// 18 pixels of button room (36 when centred). Example: indent 2, indent unit 8, charWidth 7,
	/// no button gives 16 + 29 = 45.
	/// </summary>
	private int GetExtraWidth(Aspose.Cells.Style style, int indentUnit, int charWidth, bool hasButton) {
		int extra = 0;
		if (style.IndentLevel > 0) {
			extra += (indentUnit * style.IndentLevel);
		}

		extra += charWidth * 4 + 1;
		if (hasButton) {
			int buttonWidth = 18;
			if (style.HorizontalAlignment == Aspose.Cells.TextAlignmentType.Center) {
				extra += buttonWidth * 2;
			} else {
				extra += buttonWidth;
			}
		}

		return extra;
	}

	/// <summary>
	/// Applies fallback fonts to the runs, then sums each run's glyph widths. Returns {total
	/// pixels, padding unit of the first run's font}; the padding unit is 0 when there are no runs
	/// or the first font is null.
	/// </summary>
	private int[] MeasureRuns(System.Collections.ArrayList runs, Aspose.Cells.WorksheetCollection worksheets) {
		ListHelper.ApplyFallbackFonts(runs, worksheets.GetWorkbook());
		float width;
		Aspose.Cells.Font firstFont;
		int index;
		int total;
		char current;
		int charWidth = 0;
		if (runs.Count > 0) {
			firstFont = ((RichTextRun) runs[0]).Font;
			if (firstFont != null) {
				charWidth = FontHeightCalculator.GetPaddingUnit(firstFont.Name, (float) firstFont.Size, firstFont.GetFontStyle());
			}
		}

		total = 0;
		System.Collections.IEnumerator enumerator = runs.GetEnumerator();
		try {
			while (enumerator.MoveNext()) {
				RichTextRun run = (RichTextRun) enumerator.Current;
				System.Drawing.FontStyle fontStyle = run.Font.GetFontStyle();
				string text;
				FontMetrics metrics = FontCatalog.GetInstance().GetFontMetrics(run.Font.Name, fontStyle, false);
				width = 0f;
				text = run.Text;
				for (index = 0; index < text.Length; index++) {
					current = text[index];
					width += metrics.MeasureGlyph(current, (float) run.Font.Size, fontStyle);
					// For runs whose font charset value is 128, every character gets extra width:
					// 1.5 for codes 19968–40959, and 0.75 for all others.
					if (run.Font.CharsetValue == 128) {
						if (current >= 19968 && current <= 40959) {
							width += 1.5f;
						} else {
							width += 0.75f;
						}
					}
				}

				// Each run is rounded to the nearest pixel on its own. Example: glyphs 6.2 + 6.2 +
				// 3.1 = 15.5 give 16.
				total += (int) (width + 0.5);
			}
		}
		finally {
			System.IDisposable disposable = enumerator as System.IDisposable;
			if (disposable != null) {
				disposable.Dispose();
			}
		}
		return new int[]{total, charWidth};
	}

	/// <summary>
	/// Measures each cached text of one font entry on a single line and returns the widest. The
	/// padding matches unrotated cells without a button: four units plus 1, plus 2 more in page
	/// break preview.
	/// </summary>
	private int GetCachedEntryWidth(FontWidthCacheEntry entry, Aspose.Cells.Worksheet sheet) {
		int index;
		int width;
		int widest = 0;
		System.Collections.ArrayList runs = new System.Collections.ArrayList();
		for (index = 0; index < entry.Texts.Count; index++) {
			// The one-element run list is reused for every text.
			runs.Clear();
			RichTextRun run = new RichTextRun();
			run.Text = (string) entry.Texts[index];
			run.Font = entry.Font;
			runs.Add(run);
			int[] measured = this.MeasureRuns(runs, sheet.Worksheets);
			int charWidth = measured[1];
			width = measured[0] + charWidth * 4 + 1;
			if (sheet.ViewType == Aspose.Cells.ViewType.PageBreakPreview) {
				width += 2;
			}

			if (widest < width) {
				widest = width;
			}
		}

		return widest;
	}

	/// <summary>
	/// Returns true for a cell in the autofilter's first row within its columns. Otherwise list
	/// object filters decide when present, and pivot filters are consulted only when no list object
	/// filters exist.
	/// </summary>
	private static bool HasFilterButton(Aspose.Cells.Cells cells, int row, int column) {
		if (cells.Worksheet.HasAutofilter) {
			Aspose.Cells.CellArea range = cells.Worksheet.AutoFilter.GetRange();
			if (row == range.StartRow && column >= range.StartColumn && column <= range.EndColumn) {
				return true;
			}
		}

		if (cells.Worksheet.HasListObjectFilters()) {
			return cells.Worksheet.ListObjectFilters.HasButtonAt(row, column);
		}

		if (cells.Worksheet.HasPivotFilters()) {
			return cells.Worksheet.PivotFilters.HasButtonAt(row, column);
		}

		return false;
	}

	/// <summary>
	/// Walks rows firstRow..lastRow and each row's stored records between firstColumn and
	/// lastColumn, raising requiredWidths. It then measures the cached texts per column and writes
	/// every non-zero required width to its column.
	/// </summary>
	private void AutoFitColumns(int firstRow, int lastRow, int firstColumn, int lastColumn, Aspose.Cells.AutoFitterOptions options) {
		Aspose.Cells.Style style;
		int column;
		CellRecord4 record;
		string text;
		int position;
		System.Collections.ArrayList cacheEntries;
		CellAreaCollection activeMerged;
		TreeNode rowNode;
		int rowIndex;
		int rowStyleIndex;
		bool readNext;
		object mergedArea;
		int indentUnit;
		CellFormatState3 formatState;
		int columnIndex;
		Aspose.Cells.Column columnInfo;
		CellRecord4 recordBuffer;
		int maxWidth;
		int entryIndex;
		System.Collections.IDictionaryEnumerator widthEnumerator;
		System.Collections.Hashtable hiddenColumns;
		System.Collections.Hashtable widthCaches;
		System.Collections.Hashtable mergedByRow;
		IPositionCursor cursor;
		System.Collections.IDictionaryEnumerator cacheEnumerator;
		int width;
		double columnWidth;
		Aspose.Cells.Column targetColumn;
		Aspose.Cells.WorksheetCollection worksheets = cells.GetWorksheets();
		// With IgnoreHidden set, hidden columns in the range are collected. Their cells are
		// skipped, and merged widths are not spread onto them.
		hiddenColumns = new System.Collections.Hashtable();
		if (options != null) {
			for (columnIndex = 0; columnIndex < cells.Columns.Count; columnIndex++) {
				columnInfo = cells.Columns.GetColumnByIndex(columnIndex);
				if (columnInfo.Index >= firstColumn && columnInfo.Index <= lastColumn) {
					if (options.IgnoreHidden && columnInfo.IsHidden) {
						hiddenColumns[columnInfo.Index] = true;
					}
				}
			}
		}

		widthCaches = new System.Collections.Hashtable();
		mergedByRow = new System.Collections.Hashtable();
		activeMerged = null;
		// indentUnit is the pixel width of a fixed string in the default font, and is multiplied
		// by a style's indent level.
		indentUnit = SheetRenderUtils.MeasureTextWidthPixels(StringTable.GetString(-301367953), cells.GetWorksheets().GetDefaultFont(), 1d);
		EmptyRowSource rows = cells.Rows.Store.GetRowRange(firstRow, lastRow, false);
		int buttonWidth;
		int cellWidth;
		int fittedWidth;
		recordBuffer = new CellRecord4();
		record = recordBuffer;
		position = 0;
		formatState = new CellFormatState3(cells);
		System.Collections.ArrayList entries;
		int cacheColumn;
		int entryWidth;
		// When the collection holds more than 4096 cells, some unrotated, unindented records are
		// deferred to the font cache instead of being measured one by one. These are the records
		// whose IsMeasurable is false.
		bool isLarge = cells.Count > 4096;
		int mergedWidth;
		Aspose.Cells.Style nextStyle;
		FontWidthCacheEntry entry;
		int currentRequired;
		bool customWidth;
		Aspose.Cells.CellArea range = Aspose.Cells.CellArea.CreateCellArea(firstRow, firstColumn, lastRow, lastColumn);
		// Merged areas intersecting the range are bucketed by their start row.
		// UpdateActiveMergedAreas later adds them as the walk reaches that row, which needs rows
		// to arrive in ascending order.
		foreach (Aspose.Cells.CellArea area in cells.MergedAreaList) {
			if (range.Intersects(area)) {
				activeMerged = (CellAreaCollection) mergedByRow[area.StartRow];
				if (activeMerged == null) {
					activeMerged = new CellAreaCollection();
					mergedByRow[area.StartRow] = activeMerged;
				}

				activeMerged.AddArea(area);
			}
		}

		// activeMerged is reused to hold the areas covering the current row.
		activeMerged = new CellAreaCollection();
		while (rows.MoveNext()) {
			rowNode = rows.GetFormat();
			if (options != null) {
				// With the DisplayStyle strategy, formatState follows the walk, and each cell's
				// style and text come from it.
				if (options.CellFormatStrategy == Aspose.Cells.CellValueFormatStrategy.DisplayStyle) {
					formatState.PositionOnRow(rowNode);
				}
			}

			// The cursor yields the row's record positions inside the column range, or is null
			// when there are none.
			cursor = rowNode.LocateSegment(firstColumn, lastColumn, false);
			if (cursor != null) {
				rowIndex = rowNode.GetDepth();
				UpdateActiveMergedAreas(mergedByRow, activeMerged, rowIndex);
				rowStyleIndex = Aspose.Cells.Row.GetRowStyleIndex(rowNode);
				readNext = true;
				style = null;
				// readNext false means record and style already hold a neighbour that the
				// center-across handling read ahead. That cell is then processed without advancing
				// the cursor.
				while (true) {
					if (readNext) {
						position = cursor.Position();
						if (position < 0) {
							break;
						}

						record = rowNode.ReadValueAt(position, recordBuffer, 7);
					}

					column = record.Column;
					if (hiddenColumns[column] != null) {
						readNext = true;
						continue;
					} else {
						// Only multi-column merges count here. ShouldSkipCell drops non-numeric
						// values under OnlyWidenNumbers and every merged cell except the area's
						// top-left one.
						mergedArea = FindMergedArea(activeMerged, rowIndex, column);
						if (ShouldSkipCell(mergedArea, rowIndex, column, record, options)) {
							readNext = true;
							continue;
						}

						if (readNext) {
							if (options != null) {
								if (options.CellFormatStrategy == Aspose.Cells.CellValueFormatStrategy.DisplayStyle) {
									formatState.PositionOnCellRecord(record);
									Aspose.Cells.Cell.ResolveStyle(formatState, Aspose.Cells.StyleModifyFlag.None, Aspose.Cells.StyleModifyFlag.NumberFormat,  -196609);
									style = formatState.Style;
								} else {
									style = Aspose.Cells.Cell.GetCellStyle(cells, rowStyleIndex, record);
								}
							} else {
								style = Aspose.Cells.Cell.GetCellStyle(cells, rowStyleIndex, record);
							}
						} else {
							readNext = true;
						}

						// Creates the column's entry before any measurement, which
						// GetCurrentColumnWidth relies on.
						if (requiredWidths[column] == null) {
							requiredWidths[column] = 0;
						}

						text = null;
						if (options.CellFormatStrategy == Aspose.Cells.CellValueFormatStrategy.DisplayStyle) {
							text = formatState.GetFormattedText(cells.Worksheet.GetWorkbook().Settings.GetFormatSettings().GetFormatProvider());
						} else {
							text = GetDisplayText(cells, style, record, 1, false);
						}

						// Empty text leaves the column's entry at its current value.
						if (!string.IsNullOrEmpty(text)) {
							// Merged cells are measured without a button, and the result is spread
							// by ApplyMergedCellWidth instead of being stored for this column
							// directly.
							if (mergedArea != null) {
								mergedWidth = this.GetCellWidth(rowIndex, record, style, text, false, indentUnit, cells.Worksheet, options, mergedArea);
								ApplyMergedCellWidth(style, (Aspose.Cells.CellArea) mergedArea, cells, requiredWidths, options, mergedWidth, column, text, indentUnit, hiddenColumns);
							} else {
								// Header cells with a filter button are measured with the button
								// room included.
								if (HasFilterButton(cells, rowIndex, column)) {
									buttonWidth = this.GetCellWidth(rowIndex, record, style, text, true, indentUnit, cells.Worksheet, options, mergedArea);
									if ((int) requiredWidths[column] < buttonWidth) {
										requiredWidths[column] = buttonWidth;
									}
								} else {
									// Unrotated, unindented cells either go to a per-column cache
									// keyed by font or are measured at once; other cells fall
									// through to direct measurement below.
									if (style.RotationAngle == 0 || style.RotationAngle == 255) {
										if (style.IndentLevel == 0) {
											cacheEntries = (System.Collections.ArrayList) widthCaches[column];
											if (cacheEntries == null) {
												cacheEntries = new System.Collections.ArrayList();
												widthCaches[column] = cacheEntries;
											}

											// A center-across cell's text is cached only when the
											// next column does not continue center-across
											// alignment. A stored record in the next column is
											// checked first, and the column's style is checked
											// when no record exists.
											if (style.HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross) {
												// At lastColumn the neighbour lies outside the
												// cursor's range, so FindBoundary or the next
												// column's style is checked. Every branch then ends
												// the row's loop.
												if (column == lastColumn) {
													position = rowNode.FindBoundary(position, false);
													if (position > -1) {
														record = rowNode.ReadValueAt(position, recordBuffer, 7);
														if (record.Column == column + 1) {
															if (record.Kind == ValueKind5.Blank) {
																if (Aspose.Cells.Cell.GetCellStyle(cells, rowStyleIndex, record).HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross) {
																	break;
																}
															}

															this.AddToWidthCache(cacheEntries, style, text);
															break;
														}
													}

													if (cells.GetWorksheets().GetStyle(Aspose.Cells.Cell.GetStyleIndex(cells, rowStyleIndex, column + 1)).HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross) {
														break;
													}
													else {
														this.AddToWidthCache(cacheEntries, style, text);
														break;
													}
												}

												// Advances the cursor to read ahead. When no record
												// is left, the next column's style decides and the
												// row ends.
												position = cursor.Position();
												if (position < 0) {
													if (cells.GetWorksheets().GetStyle(Aspose.Cells.Cell.GetStyleIndex(cells, rowStyleIndex, column + 1)).HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross) {
														break;
													}

													this.AddToWidthCache(cacheEntries, style, text);
													break;
												}

												record = rowNode.ReadValueAt(position, recordBuffer, 7);
												// A blank neighbour that is also center-across is
												// skipped without caching. A blank neighbour that is
												// not center-across caches this text and becomes the
												// next cell with its own style.
												if (record.Column == column + 1) {
													if (record.Kind == ValueKind5.Blank) {
														nextStyle = Aspose.Cells.Cell.GetCellStyle(cells, rowStyleIndex, record);
														if (nextStyle.HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross) {
															continue;
														} else {
															this.AddToWidthCache(cacheEntries, style, text);
															style = nextStyle;
															readNext = false;
															continue;
														}
													} else {
														this.AddToWidthCache(cacheEntries, style, text);
													}
												} else if (cells.GetWorksheets().GetStyle(Aspose.Cells.Cell.GetStyleIndex(cells, rowStyleIndex, column + 1)).HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross) {
													// The next column has no stored record here, so its
													// column style decides whether the text is cached.
													this.AddToWidthCache(cacheEntries, style, text);
												}

												// The read-ahead record is processed next, with its
												// style taken from the record rather than from
												// formatState.
												readNext = false;
												style = Aspose.Cells.Cell.GetCellStyle(cells, rowStyleIndex, record);
												continue;
											} else if (!isLarge || record.IsMeasurable()) {
												cellWidth = this.GetCellWidth(rowIndex, record, style, text, false, indentUnit, cells.Worksheet, options, mergedArea);
												if ((int) requiredWidths[column] < cellWidth) {
													requiredWidths[column] = cellWidth;
												}

												continue;
											} else {
												this.AddToWidthCache(cacheEntries, style, text);
												continue;
											}
										}
									}

									// Indented or rotated cells are always measured directly.
									fittedWidth = this.GetCellWidth(rowIndex, record, style, text, false, indentUnit, cells.Worksheet, options, mergedArea);
									if ((int) requiredWidths[column] < fittedWidth) {
										requiredWidths[column] = fittedWidth;
									}
								}
							}
						}
					}
				}
			}
		}

		// Cached entries are measured once per column after the walk, and can only raise that
		// column's required width.
		cacheEnumerator = widthCaches.GetEnumerator();

		while (cacheEnumerator.MoveNext())
		{
			entries = (System.Collections.ArrayList) cacheEnumerator.Value;
			cacheColumn = (int) cacheEnumerator.Key;
			maxWidth = 0;
			for (entryIndex = 0; entryIndex < entries.Count; entryIndex++) {
				entry = (FontWidthCacheEntry) entries[entryIndex];
				entryWidth = this.GetCachedEntryWidth(entry, cells.Worksheet);
				if (maxWidth < entryWidth) {
					maxWidth = entryWidth;
				}
			}

			currentRequired = (int) requiredWidths[cacheColumn];
			if (maxWidth > currentRequired) {
				requiredWidths[cacheColumn] = maxWidth;
			}
		}

		// Zero entries are skipped; they mark columns whose cells gave no text or were only
		// merged.
		widthEnumerator = requiredWidths.GetEnumerator();

		while (widthEnumerator.MoveNext())
		{
			width = (int) widthEnumerator.Value;
			if (width != 0) {
				// Under OnlyWidenNumbers a column changes only when its current width is below
				// width - 1, so it never narrows. Example: current 80 stays at 80 for a required
				// 81, and widens for 82.
				if (options == null || !options.OnlyWidenNumbers || cells.GetColumnWidthPixel((int) widthEnumerator.Key) < width - 1) {
					columnWidth = ColumnWidthConverter.DisplayToWidthUnits(width, worksheets);
					targetColumn = cells.Columns[(int) widthEnumerator.Key];
					customWidth = targetColumn.GetCustomWidthFlag();
					// The width is converted to column units and capped at 255 when the workbook's
					// Excel restriction setting is on.
					targetColumn.Width = worksheets.GetWorkbook().Settings.CheckExcelRestriction ? columnWidth > 255d ? 255d : columnWidth : columnWidth;
					// Under OnlyWidenNumbers, the custom-width flag read before setting Width is
					// restored afterwards.
					if (options.OnlyWidenNumbers) {
						targetColumn.SetCustomWidthFlag(customWidth);
					}
				}
			}
		}
	}

	/// <summary>
	/// Formats the raw value with the workbook's format provider and the style, then passes it
	/// through AdjustDisplayText with the given mode flags.
	/// </summary>
	internal static string GetDisplayText(Aspose.Cells.Cells cells, Aspose.Cells.Style style, CellRecord4 record, int displayMode, bool editMode) {
		return Aspose.Cells.Cell.AdjustDisplayText(Aspose.Cells.Cell.FormatValue(record.GetValue(false), cells.Worksheet.GetWorkbook().Settings.GetFormatSettings().GetFormatProvider(), style, cells), displayMode, editMode);
	}

	/// <summary>
	/// Groups texts by font name, style flags and integer font size. Each group keeps up to 10
	/// distinct texts, ordered by character count from longest to shortest, and GetCachedEntryWidth
	/// later measures all of them.
	/// </summary>
	private void AddToWidthCache(System.Collections.ArrayList entries, Aspose.Cells.Style style, string text) {
		System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
		FontWidthCacheEntry existing;
		Aspose.Cells.Font font;
		string[] lines;
		int lineIndex;
		FontWidthCacheEntry added;
		int textIndex;
		int entryIndex;
		float fontSize = 10f;
		string fontName = StringTable.GetString(-301358822);
		font = null;
		// Builds drawing style flags from the font; the defaults apply when the style has no font.
		if (style.GetFont() != null) {
			font = style.GetFont();
			if (font.IsBold) {
				fontStyle |= System.Drawing.FontStyle.Bold;
			}

			if (font.IsItalic) {
				fontStyle |= System.Drawing.FontStyle.Italic;
			}

			if (font.IsStrikeout) {
				fontStyle |= System.Drawing.FontStyle.Strikeout;
			}

			if (font.Underline != Aspose.Cells.FontUnderlineType.None) {
				fontStyle |= System.Drawing.FontStyle.Underline;
			}

			fontName = font.Name;
			fontSize = (float) font.DoubleSize;
		}

		// For wrapped text, only the longest '\n' line is kept, and the first one wins ties.
		if (style.IsTextWrapped) {
			lines = text.Split(new char[]
			{
				'\n'
			});
			if (lines.Length > 1) {
				text = (lines[0] == null) ? string.Empty : lines[0];
				for (lineIndex = 1; lineIndex < lines.Length; lineIndex++) {
					if (lines[lineIndex] != null && lines[lineIndex].Length > text.Length) {
						text = lines[lineIndex];
					}
				}
			}
		}

		for (entryIndex = 0; entryIndex < entries.Count; entryIndex++) {
			existing = (FontWidthCacheEntry) entries[entryIndex];
			// Sizes are compared as integers, so 10.5 and 10 points share an entry.
			if (existing.FontName == fontName && existing.FontStyle == fontStyle && ((int) existing.FontSize) == ((int) fontSize)) {
				for (textIndex = 0; textIndex < existing.Texts.Count; textIndex++) {
					string cached = (string) existing.Texts[textIndex];
					if (cached == text) {
						return;
					}

					// A longer text is inserted before the first shorter one. Example: lengths [8,
					// 5] plus 6 give [8, 6, 5]. The eleventh entry is dropped.
					if (cached.Length < text.Length) {
						existing.Texts.Insert(textIndex, text);
						if (existing.Texts.Count > 10) {
							existing.Texts.RemoveAt(10);
						}

						return;
					}
				}

				// A text no longer than any kept text is appended only while fewer than 10 are
				// kept.
				if (existing.Texts.Count < 10) {
					existing.Texts.Add(text);
				}

				return;
			}
		}

		added = new FontWidthCacheEntry();
		added.FontName = fontName;
		added.FontSize = fontSize;
		added.FontStyle = fontStyle;
		added.Font = font;
		added.Texts.Add(text);
		entries.Add(added);
	}

	/// <summary>
	/// Drops areas that end above row, then adds the areas bucketed at row.
	/// </summary>
	private static void UpdateActiveMergedAreas(System.Collections.Hashtable mergedByRow, CellAreaCollection activeMerged, int row) {
		int index;
		// Iterates backwards so RemoveAt does not shift entries that have not been checked yet.
		for (index = activeMerged.Count - 1; index >= 0; index--) {
			if (activeMerged[index].EndRow < row) {
				activeMerged.RemoveAt(index);
			}
		}

		CellAreaCollection starting = (CellAreaCollection) mergedByRow[row];
		if (starting != null) {
			System.Collections.IEnumerator enumerator = starting.GetEnumerator();
			try {
				while (enumerator.MoveNext()) {
					Aspose.Cells.CellArea area = (Aspose.Cells.CellArea) enumerator.Current;
					activeMerged.AddArea(area);
				}
			}
			finally {
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null) {
					disposable.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Turns a merged cell's measured width into per-column required widths according to
	/// AutoFitMergedCellsType. For wrapped text it first estimates how many lines the merged rows
	/// hold and divides the width across them.
	/// </summary>
	private static void ApplyMergedCellWidth(Aspose.Cells.Style style, Aspose.Cells.CellArea area, Aspose.Cells.Cells cells, System.Collections.Hashtable widths, Aspose.Cells.AutoFitterOptions options, double width, int column, string text, int indentUnit, System.Collections.Hashtable hiddenColumns) {
		int lineCount;
		int columnIndex;
		int rowIndex;
		int visibleCount;
		int index;
		int share;
		string[] paragraphs;
		bool split = false;
		int charWidth = FontHeightCalculator.GetPaddingUnit(style.Font.Name, (float) style.Font.Size, style.Font.GetFontStyle());
		int standardHeight;
		Aspose.Cells.Row rowInfo;
		int rowHeight;
		if (style.IsTextWrapped) {
			standardHeight = (style.GetFont() == null) ? cells.StandardHeightPixels : SheetRenderUtils.MeasureFontHeight(style.Font);
			lineCount = 0;
			// Each missing row, or row no taller than one line, counts as one line; taller rows
			// count height / standardHeight, floored. Example: rows of 20 and 45 pixels at 15
			// pixels per line give 1 + 3 = 4.
			for (rowIndex = area.StartRow; rowIndex <= area.EndRow; rowIndex++) {
				rowInfo = cells.Rows.GetRow(rowIndex, true, false, false);
				if (rowInfo == null) {
					lineCount++;
				} else {
					rowHeight = UnitConverter3.PointsScaleToInt(rowInfo.Height, UnitConverter3.GetDpi());
					if (rowHeight <= standardHeight) {
						lineCount++;
					} else {
						lineCount += (rowHeight / standardHeight);
					}
				}
			}

			paragraphs = text.Split(new char[]
			{
				'\n'
			});
			// With several paragraphs but fewer than the available lines, the spare lines go to
			// wrapping: 3 paragraphs and 6 lines leave 4.
			if (paragraphs.Length != 1 && paragraphs.Length < lineCount) {
				lineCount = lineCount - paragraphs.Length + 1;
				width = (width - indentUnit) / lineCount + (indentUnit * lineCount);
			} else if (lineCount > 1) {
				// Otherwise the width, less padding, is shared among the lines. Example: 300 with
				// charWidth 7 over 3 lines gives 91. split marks that the padding is added back
				// per column.
				split = true;
				width = (int) ((width - charWidth * 4d) / lineCount + 0.5);
			}
		}

		int restWidth;
		// At this point, for the FirstLine case, column is the area's start column, because only
		// top-left cells reach this method.
		Aspose.Cells.AutoFitMergedCellsType fitType = options.AutoFitMergedCellsType;
		switch ((int) fitType) {
			case (int) Aspose.Cells.AutoFitMergedCellsType.None:
				{
					return;
				}

			case (int) Aspose.Cells.AutoFitMergedCellsType.EachLine:
				{
					// Hidden columns take no share, and an area with no visible columns is left
					// alone.
					visibleCount = area.EndColumn - area.StartColumn + 1;
					for (index = area.StartColumn; index <= area.EndColumn; index++) {
						if (hiddenColumns[index] != null) {
							visibleCount--;
						}
					}

					if (visibleCount <= 0) {
						return;
					}

					// Example: 300 over 3 visible columns gives (int)(100 + 0.5) + 1 = 101.
					share = (int) (width / visibleCount + 0.5) + 1;
					if (split) {
						share += (charWidth * 4);
					}

					for (columnIndex = area.StartColumn; columnIndex <= area.EndColumn; columnIndex++) {
						if (hiddenColumns[columnIndex] == null) {
							if (widths[columnIndex] == null) {
								widths[columnIndex] = 0;
							}

							if ((int) widths[columnIndex] < share) {
								widths[columnIndex] = share;
							}
						}
					}

					return;
				}

			case (int) Aspose.Cells.AutoFitMergedCellsType.LastLine:
				{
					// The whole width is required of the area's last column.
					column = area.EndColumn;
					if (widths[column] == null) {
						widths[column] = 0;
					}

					break;
				}

			case (int) Aspose.Cells.AutoFitMergedCellsType.FirstLine:
				{
					// restWidth is the span after the first column and firstWidth is the first
					// column itself, both measured in the sheet.
					restWidth = RowColumnOffsets.GetRowSpanSizeInSheet(cells.Worksheet, area.StartColumn + 1, 0, area.EndColumn + 1, 0);
					int firstWidth = RowColumnOffsets.GetRowSpanSizeInSheet(cells.Worksheet, area.StartColumn, 0, area.StartColumn + 1, 0);
					// Nothing changes when the area is already wide enough; otherwise the first
					// column must cover whatever the other columns do not.
					if (width <= restWidth + firstWidth) {
						return;
					}

					width -= restWidth;
					break;
				}
		}

		// Required widths only grow; the double is truncated when stored.
		if ((int) widths[column] < width) {
			widths[column] = (int) width;
		}
	}

	/// <summary>
	/// Returns the first area covering the cell as a boxed CellArea. A single-column merge returns
	/// null, so such cells are fitted like ordinary ones.
	/// </summary>
	private static object FindMergedArea(CellAreaCollection areas, int row, int column) {
		for (int index = 0; index < areas.Count; index++) {
			Aspose.Cells.CellArea area = areas[index];
			if (area.StartRow <= row && area.EndRow >= row) {
				if (area.StartColumn <= column && area.EndColumn >= column) {
					if (area.StartColumn == area.EndColumn) {
						return null;
					}

					return area;
				}
			}
		}

		return null;
	}

	private static bool ShouldSkipCell(object mergedArea, int row, int column, CellRecord4 record, Aspose.Cells.AutoFitterOptions options) {
		// Under OnlyWidenNumbers, unknown, null, string, bool and error values are skipped; values
		// of any other type continue.
		if (options != null && options.OnlyWidenNumbers) {
			switch ((int) record.GetValueType()) {
				case (int) Aspose.Cells.CellValueType.IsUnknown:
				case (int) Aspose.Cells.CellValueType.IsNull:
				case (int) Aspose.Cells.CellValueType.IsString:
				case (int) Aspose.Cells.CellValueType.IsBool:
				case (int) Aspose.Cells.CellValueType.IsError:
					return true;
			}
		}

		// Cells of a multi-column merge are skipped when there are no options or the fit type is
		// None.
		if (mergedArea != null) {
			Aspose.Cells.CellArea area = (Aspose.Cells.CellArea) mergedArea;
			if (area.StartColumn != area.EndColumn) {
				if (options == null) {
					return true;
				}

				if (options.AutoFitMergedCellsType == Aspose.Cells.AutoFitMergedCellsType.None) {
					return true;
				}

				// Only the area's top-left cell is measured, so each merged area is counted once.
				return area.StartRow != row || !(area.StartColumn == column);
			}

			return false;
		}

		return false;
	}
}
