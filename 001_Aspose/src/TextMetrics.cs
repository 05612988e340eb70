/*
 * Estimates the pixel size of text without drawing it. It sums per-character widths from the font
 * catalog's metrics and takes line heights either from built-in per-point-size tables for certain
 * fonts or from the metrics' line height scaled by DPI. MeasureTextBox adds a shape's margins to
 * the result of MeasureStringSize or MeasureRunsSize, which both hand wrapping to WrapLineLayout.
 * The five-element float array that WrapLineLayout returns carries the open line's width and break
 * indices between calls, so a line can continue across runs. MeasureHorizontalText,
 * MeasureVerticalText and MeasureTextRuns measure without wrapping, line by line or column by
 * column, and the code-point predicates at the end decide where WrapLineLayout may break.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

internal struct TextMetrics
{
	/// <summary>
	/// Line heights for integer point sizes 6 to 30 (index = size - 6), in the same unit as the
	/// DPI-scaled fallback in the measuring methods. GetFontWidthScale uses this table for two font
	/// names and extrapolates at 1.755 per point outside that range.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights1 = new float[]
	{
		10.5f,
		12.255f,
		13.995f,
		15.75f,
		17.5f,
		19.255f,
		21.005f,
		22.755f,
		24.505f,
		26.25f,
		28.005f,
		29.755f,
		31.5f,
		33.255f,
		35.005f,
		36.75f,
		38.5f,
		40.255f,
		42f,
		43.75f,
		45.505f,
		47.25f,
		49.015f,
		50.76f,
		52.5f
	};

	/// <summary>
	/// Heights for point sizes 7 to 30 (index = size - 7). Past 30, GetFontWidthScale adds 1.666666
	/// per point; below 7 it subtracts 2 per point from the first entry.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights2 = new float[]
	{
		12f,
		14f,
		15f,
		17f,
		19f,
		20.66666f,
		22.444445f,
		24f,
		25.88888f,
		27.666666f,
		29.444445f,
		31.222221f,
		32.666664f,
		34.555553f,
		36.22222f,
		37.88889f,
		39.666664f,
		41.444443f,
		43.22222f,
		45f,
		46.88889f,
		48.444443f,
		50f,
		51.666664f
	};

	/// <summary>
	/// Heights for point sizes 6 to 23 (index = size - 6). GetFontWidthScale clamps smaller sizes
	/// to the first entry and gives every size above 23 the last entry plus one fixed step.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights3 = new float[]
	{
		14.2f,
		16.4f,
		18.84f,
		21.142857f,
		23.5f,
		25.823528f,
		28.166668f,
		30.5f,
		32f,
		35.291668f,
		37.541668f,
		39.85185f,
		42.5f,
		44.7419f,
		47.16129f,
		49.3611f,
		51.69444f,
		54.11111f
	};

	/// <summary>
	/// Same layout as LineHeights3: 18 entries for sizes 6 to 23, with its own fixed step above 23.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights4 = new float[]
	{
		14.2f,
		16.63636f,
		18.83333f,
		21.142857f,
		23.4375f,
		25.7647f,
		28f,
		30.3f,
		32.590908f,
		34.5f,
		37.4f,
		39.666668f,
		41.892857f,
		44.064514f,
		46.419353f,
		48.63889f,
		51f,
		53.36111f
	};

	/// <summary>
	/// Heights for point sizes 6 to 72 (67 entries, index = size - 6), rising about 1.533 per
	/// point, which is the step GetFontWidthScale uses beyond 72.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights5 = new float[]
	{
		9.699218f,
		11.23242f,
		12.76562f,
		14.29883f,
		15.83203f,
		17.36523f,
		18.89844f,
		20.43164f,
		21.96484f,
		23.49804f,
		25.03125f,
		26.56445f,
		28.09765f,
		29.63086f,
		31.16406f,
		32.69726f,
		34.23046f,
		35.76367f,
		37.29687f,
		38.83007f,
		40.36328f,
		41.89648f,
		43.42968f,
		44.96289f,
		46.49609f,
		48.02929f,
		49.5625f,
		51.0957f,
		52.6289f,
		54.1621f,
		55.6953f,
		57.22851f,
		58.76171f,
		60.29491f,
		61.82812f,
		63.36132f,
		64.89452f,
		66.42773f,
		67.96093f,
		69.49413f,
		71.02734f,
		72.56054f,
		74.09374f,
		75.62695f,
		77.16014f,
		78.69334f,
		80.22655f,
		81.75975f,
		83.29295f,
		84.82616f,
		86.35936f,
		87.89256f,
		89.42577f,
		90.95897f,
		92.49217f,
		94.02538f,
		95.55858f,
		97.09178f,
		98.62499f,
		100.1582f,
		101.6914f,
		103.2246f,
		104.7578f,
		106.291f,
		107.8242f,
		109.3574f,
		110.8906f
	};

	/// <summary>
	/// Heights for sizes 6 to 30. Sizes below 6 take the first entry, and sizes above 30 add 1.8
	/// per point to the last.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights6 = new float[]
	{
		10.825f,
		12.65f,
		14.45f,
		16.25f,
		18.05f,
		19.66f,
		21.7f,
		23.525f,
		25.325f,
		27.125f,
		28.925f,
		30.75f,
		32.55f,
		34.35f,
		36.15f,
		37.925f,
		39.775f,
		41.575f,
		43.375f,
		45.2f,
		46.975f,
		48.8f,
		50.6f,
		52.4f,
		54.2f
	};

	/// <summary>
	/// Heights for sizes 6 to 30, extrapolated at 2.6 per point on both sides of that range.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights7 = new float[]
	{
		15.595f,
		18.2f,
		20.79f,
		23.395f,
		25.995f,
		28.595f,
		31.195f,
		33.795f,
		36.395f,
		38.995f,
		41.595f,
		44.215f,
		46.76f,
		49.4f,
		52f,
		54.6f,
		57.15f,
		59.8f,
		62.4f,
		64.995f,
		67.595f,
		70.2f,
		72.8f,
		75.385f,
		78f
	};

	/// <summary>
	/// Heights for sizes 6 to 30, extrapolated at 2.51 per point on both sides of that range.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly float[] LineHeights8 = new float[]
	{
		15.065f,
		17.565f,
		20.085f,
		22.585f,
		25.095f,
		27.615f,
		30.11f,
		32.63f,
		35.13f,
		37.65f,
		40.155f,
		42.66f,
		45.18f,
		47.68f,
		50.2f,
		52.7f,
		55.22f,
		57.72f,
		60.235f,
		62.74f,
		65.26f,
		67.765f,
		70.275f,
		72.785f,
		75.295f
	};

	/// <summary>
	/// Returns {width, height} in whole pixels for a shape's text plus its text-box margins.
	/// Wrapped text keeps the shape's width and grows only in height. Unwrapped text, or any
	/// comment when unwrapComments is set, takes its width from the widest measured line.
	/// </summary>
	internal static int[] MeasureTextBox(Shape shape, bool unwrapComments)
	{
		ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
		// Each margin is converted to pixels and rounded up separately; at a DPI of 96, a 7.2 pt
		// margin is 9.6 px and becomes 10.
		int leftMargin = TextMetrics.CeilToInt(TextMetrics.PointsToPixels(shape, textAlignment.LeftMarginPt));
		int rightMargin = TextMetrics.CeilToInt(TextMetrics.PointsToPixels(shape, textAlignment.RightMarginPt));
		int topMargin = TextMetrics.CeilToInt(TextMetrics.PointsToPixels(shape, textAlignment.TopMarginPt));
		int bottomMargin = TextMetrics.CeilToInt(TextMetrics.PointsToPixels(shape, textAlignment.BottomMarginPt));
		bool noWrap = false;
		if (unwrapComments && shape.MsoDrawingType == MsoDrawingType.Comment)
		{
			noWrap = true;
		}
		SizeF textSize = new SizeF(0f, 0f);
		FontSettingCollection textBody = shape.TextBody;
		Font font = TextMetrics.CreateDrawingFont(textBody.GetDefaultFont());
		StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
		int width = shape.Width - leftMargin - rightMargin;
		if (!shape.TextBody.TextAlignment.IsTextWrapped || noWrap)
		{
			// With int.MaxValue as the layout width, no line overflows in WrapLineLayout, so only
			// newlines break lines.
			width = 2147483647;
		}
		// (float)2147483647 rounds to the same float as this literal. That is how
		// MeasureStringSize and MeasureRunsSize recognize the unwrapped case and return the widest
		// line instead of the layout width.
		SizeF size = new SizeF((float)width, 2.1474836E+09f);
		// Plain text is measured in the default font; rich text is measured run by run in each
		// run's own font.
		if (!textBody.HasRichText())
		{
			textSize = TextMetrics.MeasureStringSize(textBody.Text, font, size, stringFormat);
		}
		else
		{
			textSize = TextMetrics.MeasureRunsSize(textBody, size, stringFormat);
		}
		font.Dispose();
		stringFormat.Dispose();
		int boxWidth = shape.Width;
		if (!shape.TextBody.TextAlignment.IsTextWrapped || noWrap)
		{
			boxWidth = TextMetrics.CeilToInt((double)((float)leftMargin + (float)rightMargin + textSize.Width));
			// The three extra pixels are added only when there is some horizontal margin; for
			// example, margins of 10 + 10 and text 100.2 wide give ceil(120.2) + 3 = 124.
			if (leftMargin + rightMargin != 0)
			{
				boxWidth += 3;
			}
		}
		int height = TextMetrics.CeilToInt((double)((float)topMargin + (float)bottomMargin + textSize.Height));
		// Height gets the same treatment as width, so a shape with no top or bottom margin gets
		// exactly the rounded-up text height.
		if (topMargin + bottomMargin != 0)
		{
			height += 3;
		}
		return new int[]
		{
			boxWidth,
			height
		};
	}

	/// <summary>
	/// Builds a System.Drawing font from the cell font's name, size and style. Any underline type
	/// other than None maps to the single Underline flag.
	/// </summary>
	private static Font CreateDrawingFont(Aspose.Cells.Font cellFont)
	{
		FontStyle fontStyle = FontStyle.Regular;
		if (cellFont.IsBold)
		{
			fontStyle |= FontStyle.Bold;
		}
		if (cellFont.IsItalic)
		{
			fontStyle |= FontStyle.Italic;
		}
		if (cellFont.IsStrikeout)
		{
			fontStyle |= FontStyle.Strikeout;
		}
		FontUnderlineType underline = cellFont.Underline;
		if (underline != FontUnderlineType.None)
		{
			fontStyle |= FontStyle.Underline;
		}
		double doubleSize = cellFont.DoubleSize;
		try
		{
			return new Font(cellFont.Name, (float)doubleSize, fontStyle);
		}
		catch
		{
			// If constructing the font with the requested style throws, this retries with the
			// style flags the font catalog reports for that name.
			FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(cellFont.Name, fontStyle, false);
			return new Font(cellFont.Name, (float)doubleSize, fontConfigs.GetStyleFlags());
		}
	}

	private static double PointsToPixels(Shape shape, double points)
	{
		// Multiplies points by DPI over 72; at 96 DPI, 12 pt gives 16 px.
		return points * (UnitConverter3.GetDpi() / 72f);
	}

	internal static int CeilToInt(double value)
	{
		// Rounds up, so a fractional pixel still gets room: 9.01 becomes 10, and -0.5 becomes 0.
		return (int)Math.Ceiling(value);
	}

	/// <summary>
	/// Measures a single-font string. The font name is normalized and possibly substituted for the
	/// characters in text, WrapLineLayout counts lines and widths, and the height is the line count
	/// times one line height.
	/// </summary>
	internal static SizeF MeasureStringSize(string text, Font font, SizeF layoutSize, StringFormat format)
	{
		FontStyle style = font.Style;
		float size = font.Size;
		string name = FontCatalog.GetInstance().NormalizeFontName(font.Name);
		string name2 = DrawingUtils.SubstituteFontName(text, name, style);
		FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(name2, style, false);
		// A table height from GetFontWidthScale takes precedence. Zero means the font has no
		// table, so the metrics' line height scaled by DPI/72 is used instead.
		float lineHeight = TextMetrics.GetFontWidthScale(name2, size);
		if (lineHeight == 0f)
		{
			lineHeight = (float)fontConfigs.GetLineHeight(size) * DpiHelper.GetDpi() / 72f;
		}
		float lineWidth = 0f;
		float maxWidth = 0f;
		// Wrapping starts on an empty line with no remembered space or digit.
		float[] layout = TextMetrics.WrapLineLayout(fontConfigs, font, text, layoutSize.Width, lineWidth, -1, -1);
		int lineCount = (int)layout[0];
		lineWidth = layout[1];
		if (layout[4] > maxWidth)
		{
			maxWidth = layout[4];
		}
		if (lineWidth > maxWidth)
		{
			maxWidth = lineWidth;
		}
		// WrapLineLayout counts only lines ended by a newline or a wrap, so an unfinished last
		// line is added here. For example, text "ab", a newline, then "cd" yields 1 finished line
		// plus 1, giving 2. Text that ends in a newline gets no extra line.
		if (lineWidth > 0f)
		{
			lineCount++;
		}
		// The unwrapped layout returns the widest line; the wrapped layout reports the full layout
		// width whatever the text's real width.
		if (layoutSize.Width == 2.1474836E+09f)
		{
			return new SizeF(maxWidth, lineHeight * (float)lineCount);
		}
		return new SizeF(layoutSize.Width, lineHeight * (float)lineCount);
	}

	/// <summary>
	/// Measures rich text run by run, carrying the open line's width and digit index from one run
	/// to the next so a line can span runs. Each finished line takes the height of the tallest run
	/// that touched it.
	/// </summary>
	internal static SizeF MeasureRunsSize(FontSettingCollection fontSettings, SizeF layoutSize, StringFormat format)
	{
		// No runs means zero size, even if the body has text.
		ArrayList runs = fontSettings.GetRuns(false, false);
		if (runs.Count == 0)
		{
			return new SizeF(0f, 0f);
		}
		string text = fontSettings.Text;
		int spaceIndex;
		int digitIndex = spaceIndex = -1;
		int lineCount = 0;
		float lineWidth = 0f;
		float maxWidth = 0f;
		float totalHeight = 0f;
		float lineHeight = 0f;
		float runLineHeight = 0f;
		for (int i = 0; i < runs.Count; i++)
		{
			FontSetting fontSetting = (FontSetting)runs[i];
			string runText = text.Substring(fontSetting.StartIndex, fontSetting.Length);
			Font font = DrawingUtils.ResolveFont(string.Empty, fontSetting.Font, new ImageOrPrintOptions(), null);
			FontStyle style = font.Style;
			float size = font.Size;
			string name = FontCatalog.GetInstance().NormalizeFontName(font.Name);
			string name2 = DrawingUtils.SubstituteFontName(runText, name, style);
			FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(name2, style, false);
			runLineHeight = TextMetrics.GetFontWidthScale(name2, size);
			if (runLineHeight == 0f)
			{
				runLineHeight = (float)fontConfigs.GetLineHeight(size) * DpiHelper.GetDpi() / 72f;
			}
			LineSpacing lineSpacing = fontSetting.GetLineSpacing();
			if (lineSpacing != null)
			{
				// The run's line spacing scales its own line height before it is compared for the
				// tallest on the line.
				runLineHeight = TextRun2.ApplyLineSpacing(lineSpacing, runLineHeight);
			}
			// Lines that the previous run finished are added now, at the height in effect for
			// them. On the first pass lineCount is 0, so nothing is added.
			totalHeight += lineHeight * (float)lineCount;
			// If the previous run ended exactly at a line start, the new line owes nothing to
			// earlier runs, so its height restarts from this run.
			if (lineWidth == 0f)
			{
				lineHeight = 0f;
			}
			if (lineHeight < runLineHeight)
			{
				lineHeight = runLineHeight;
			}
			lineCount = 0;
			// The open line's width and the digit index are passed in so wrapping continues
			// mid-line; spaceIndex starts at -1 for each run.
			float[] layout = TextMetrics.WrapLineLayout(fontConfigs, font, runText, layoutSize.Width, lineWidth, -1, digitIndex);
			lineCount = (int)layout[0];
			lineWidth = layout[1];
			spaceIndex = (int)layout[2];
			digitIndex = (int)layout[3];
			if (layout[4] > maxWidth)
			{
				maxWidth = layout[4];
			}
		}
		// After the last run, the unfinished line counts as one more line at the current height.
		if (lineWidth > 0f)
		{
			lineCount++;
		}
		totalHeight += lineHeight * (float)lineCount;
		if (lineWidth > maxWidth)
		{
			maxWidth = lineWidth;
		}
		if (layoutSize.Width == 2.1474836E+09f)
		{
			return new SizeF(maxWidth, totalHeight);
		}
		return new SizeF(layoutSize.Width, totalHeight);
	}

	/// <summary>
	/// Walks text one code point at a time, adding glyph advances to the open line (which starts at
	/// startWidth) and breaking the line when it would exceed maxLineWidth. Returns {completed line
	/// count, open line's width, last space index, last digit index, widest completed line}. The
	/// open line is not counted, and its width is not in the widest value, so callers add both.
	/// </summary>
	internal static float[] WrapLineLayout(FontMetrics fontMetrics, Font font, string text, float maxLineWidth, float startWidth, int spaceIndex, int digitIndex)
	{
		int lineCount = 0;
		float maxWidth = 0f;
		float lineWidth = startWidth;
		CharInfo[] chars = CharUtility.GetInstance().ToCodePoints(text);
		int codePoint;
		for (int j = 0; j < chars.Length; j++)
		{
			codePoint = chars[j].CodePoint;
			// A newline (10) always ends the line and forgets the last space, so a later wrap
			// cannot jump back across it.
			if (codePoint == 10)
			{
				lineCount++;
				spaceIndex = -1;
				if (lineWidth > maxWidth)
				{
					maxWidth = lineWidth;
				}
				lineWidth = 0f;
			}
			else
			{
				// The latest space (32) and the latest digit are remembered as positions a later
				// wrap may return to.
				if (codePoint == 32)
				{
					spaceIndex = j;
				}
				if (TextMetrics.IsDigitCodePoint(codePoint))
				{
					digitIndex = j;
				}
				int previous = codePoint;
				if (j > 0)
				{
					previous = chars[j - 1].CodePoint;
				}
				int repeatCount = 1;
				float advance = TextMetrics.GetGlyphAdvance(fontMetrics, font, codePoint);
				// A run of the same mark from IsWrapBreakMark, e.g. "!!!", is measured as one unit
				// of three advances, and j skips to the run's last mark, so the group is never
				// split.
				if (TextMetrics.IsWrapBreakMark(codePoint))
				{
					int next = j + 1;
					while (next < chars.Length && chars[next].CodePoint == codePoint)
					{
						repeatCount++;
						next++;
					}
					j = next - 1;
					advance *= (float)repeatCount;
				}
				// On overflow, the finished line's width is recorded, and the branches below
				// decide where the new line starts.
				if (lineWidth + advance > maxLineWidth)
				{
					if (lineWidth > maxWidth)
					{
						maxWidth = lineWidth;
					}
					if (repeatCount > 1)
					{
						// A repeated-mark group moves whole to the new line.
						lineWidth = advance;
					}
					else if (TextMetrics.IsFullWidthPunctuation(codePoint))
					{
						bool keepNumber = false;
						if (!TextMetrics.IsCjkCodePoint(previous) && j + 1 < chars.Length && chars[j + 1].CodePoint != 32)
						{
							if (codePoint == 65294 || codePoint == 46)
							{
								if (TextMetrics.IsDigitCodePoint(chars[j + 1].CodePoint) && TextMetrics.IsDigitCodePoint(previous) && lineWidth > TextMetrics.GetGlyphAdvance(fontMetrics, font, previous))
								{
									// A "." or fullwidth "." that has a digit on both sides, not
									// right after a CJK character and with more than one digit's
									// width on the line, sends the loop back. The next pass then
									// starts at digitIndex on an empty line.
									j = digitIndex - 1;
									keepNumber = true;
								}
							}
						}
						if (!keepNumber && TextMetrics.GetKinsokuClass(codePoint) > 1)
						{
							// Punctuation of kinsoku class 2 or 3 stays on the current line. The
							// width is pinned at the limit and the line count is not incremented,
							// so the next character with any width overflows and the break falls
							// after the punctuation.
							lineWidth = maxLineWidth;
							continue;
						}
						// Otherwise the punctuation starts the new line, or the number restarts
						// from zero width.
						lineWidth = keepNumber ? 0f : advance;
					}
					else if (spaceIndex != -1 && spaceIndex == j && codePoint == 32)
					{
						// The overflowing character is the space just recorded, so the space is
						// dropped and the new line starts empty.
						lineWidth = 0f;
					}
					else if (spaceIndex != -1 && spaceIndex != j && codePoint != 32 && !TextMetrics.IsCjkCodePoint(previous))
					{
						// Word wrap: j goes back to the last space, and the loop's increment
						// resumes at the character after it on an empty line, so the whole word is
						// measured again on the new line. When the previous character is CJK, this
						// branch is skipped and the break falls before the current character.
						j = spaceIndex;
						lineWidth = 0f;
					}
					else
					{
						// With no usable space, the line breaks right before this character.
						lineWidth = advance;
					}
					// Break positions from the old line no longer apply to the new one.
					spaceIndex = (digitIndex = -1);
					lineCount++;
				}
				else
				{
					lineWidth += advance;
				}
			}
		}
		return new float[]
		{
			lineCount,
			lineWidth,
			spaceIndex,
			digitIndex,
			maxWidth
		};
	}

	/// <summary>
	/// Chooses between horizontal measuring and the column-based vertical measuring by the text's
	/// vertical type.
	/// </summary>
	internal static SizeF MeasureTextByOrientation(FontSettingCollection fontSettings, Font font, StringFormat format, TextVerticalType verticalType)
	{
		if (TextVerticalType.Horizontal == verticalType)
		{
			return TextMetrics.MeasureHorizontalText(fontSettings, font, format, verticalType);
		}
		return TextMetrics.MeasureVerticalText(fontSettings, font, format, verticalType);
	}

	/// <summary>
	/// Measures without wrapping: each newline ends a line, and the width is that of the widest
	/// line. Empty text with no runs gives 0 x 0; text with no runs is measured once in the given
	/// font.
	/// </summary>
	internal static SizeF MeasureHorizontalText(FontSettingCollection fontSettings, Font font, StringFormat format, TextVerticalType verticalType)
	{
		SizeF result = Size.Empty;
		int count;
		ArrayList runs = fontSettings.GetRuns(false, false);
		if (runs.Count == 0 && fontSettings.Text.Length == 0)
		{
			return result;
		}
		if (runs.Count == 0 && fontSettings.Text.Length != 0)
		{
			count = 1;
		}
		else
		{
			count = runs.Count;
		}
		string text = fontSettings.Text;
		string runText = text;
		float lineWidth = 0f;
		float lineHeight = 0f;
		for (int j = 0; j < count; j++)
		{
			if (runs.Count != 0)
			{
				FontSetting fontSetting = (FontSetting)runs[j];
				runText = text.Substring(fontSetting.StartIndex, fontSetting.Length);
				font = DrawingUtils.ResolveFont(string.Empty, fontSetting.Font, new ImageOrPrintOptions(), null);
			}
			FontStyle style = font.Style;
			float size = font.Size;
			string name = FontCatalog.GetInstance().NormalizeFontName(font.Name);
			string name2 = DrawingUtils.SubstituteFontName(runText, name, style);
			FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(name2, style, false);
			// The line height comes from the current run only, so a newline inside a small-font
			// run adds that run's height even if larger text came earlier on the line.
			lineHeight = TextMetrics.GetFontWidthScale(name2, size);
			if (lineHeight == 0f)
			{
				lineHeight = (float)fontConfigs.GetLineHeight(size) * DpiHelper.GetDpi() / 72f;
			}
			foreach (CharInfo charInfo in CharUtility.GetInstance().ToCodePoints(runText))
			{
				int codePoint = charInfo.CodePoint;
				if (codePoint == 10)
				{
					result.Height += lineHeight;
					if (lineWidth > result.Width)
					{
						result.Width = lineWidth;
					}
					lineWidth = 0f;
				}
				else
				{
					lineWidth += fontConfigs.GetCharWidth(codePoint, size, style);
				}
			}
		}
		// A last line without a trailing newline is added here; a trailing newline adds nothing
		// more.
		if (lineWidth > 0f)
		{
			result.Height += lineHeight;
			if (lineWidth > result.Width)
			{
				result.Width = lineWidth;
			}
			lineWidth = 0f;
		}
		return result;
	}

	/// <summary>
	/// Lays text out in columns. Each newline ends a column, column widths add up into the total
	/// width, and the tallest column sets the height.
	/// </summary>
	internal static SizeF MeasureVerticalText(FontSettingCollection fontSettings, Font font, StringFormat format, TextVerticalType verticalType)
	{
		float charWidth = 0f;
		SizeF result = Size.Empty;
		int count = 0;
		ArrayList runs = fontSettings.GetRuns(false, false);
		if (runs.Count == 0 && fontSettings.Text.Length == 0)
		{
			return result;
		}
		if (runs.Count == 0 && fontSettings.Text.Length != 0)
		{
			count = 1;
		}
		else
		{
			count = runs.Count;
		}
		string text = fontSettings.Text;
		string runText = text;
		float columnWidth = 0f;
		float columnHeight = 0f;
		float lineHeight = 0f;
		for (int j = 0; j < count; j++)
		{
			if (runs.Count != 0)
			{
				FontSetting fontSetting = (FontSetting)runs[j];
				runText = text.Substring(fontSetting.StartIndex, fontSetting.Length);
				font = DrawingUtils.ResolveFont(string.Empty, fontSetting.Font, new ImageOrPrintOptions(), null);
			}
			FontStyle style = font.Style;
			float size = font.Size;
			string name = FontCatalog.GetInstance().NormalizeFontName(font.Name);
			string name2 = DrawingUtils.SubstituteFontName(runText, name, style);
			FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(name2, style, false);
			lineHeight = TextMetrics.GetFontWidthScale(name2, size);
			if (lineHeight == 0f)
			{
				lineHeight = (float)fontConfigs.GetLineHeight(size) * DpiHelper.GetDpi() / 72f;
			}
			foreach (CharInfo charInfo in CharUtility.GetInstance().ToCodePoints(runText))
			{
				int codePoint = charInfo.CodePoint;
				if (codePoint == 10)
				{
					result.Width += columnWidth;
					columnWidth = 0f;
					if (columnHeight > result.Height)
					{
						result.Height = columnHeight;
					}
					columnHeight = 0f;
				}
				else
				{
					charWidth = 0f;
					if (verticalType == TextVerticalType.Vertical)
					{
						// For the Vertical type, CJK characters stay upright, taking their width
						// across and one line height down. Other characters are turned, taking a
						// line height across and their width down.
						if (TextMetrics.IsCjkCodePoint(codePoint))
						{
							charWidth = fontConfigs.GetCharWidth(codePoint, size, style);
							if (charWidth > columnWidth)
							{
								columnWidth = charWidth;
							}
							columnHeight += lineHeight;
						}
						else
						{
							charWidth = fontConfigs.GetCharWidth(codePoint, size, style);
							if (lineHeight > columnWidth)
							{
								columnWidth = lineHeight;
							}
							columnHeight += charWidth;
						}
					}
					else if (verticalType == TextVerticalType.Stacked)
					{
						// Stacked: every character is upright, and non-CJK characters take 1.2
						// line heights down; for example, 3 Latin letters at line height 20 make a
						// column 72 tall.
						charWidth = fontConfigs.GetCharWidth(codePoint, size, style);
						if (charWidth > columnWidth)
						{
							columnWidth = charWidth;
						}
						if (TextMetrics.IsCjkCodePoint(codePoint))
						{
							columnHeight += lineHeight;
						}
						else
						{
							columnHeight += lineHeight * 1.2f;
						}
					}
					else
					{
						// Any other vertical type turns every character, taking one line height
						// across and its width down.
						charWidth = fontConfigs.GetCharWidth(codePoint, size, style);
						if (lineHeight > columnWidth)
						{
							columnWidth = lineHeight;
						}
						columnHeight += charWidth;
					}
				}
			}
		}
		// Only a non-empty last column is added.
		if (columnHeight > 0f)
		{
			result.Width += columnWidth;
			columnWidth = 0f;
			if (columnHeight > result.Height)
			{
				result.Height = columnHeight;
			}
			columnHeight = 0f;
		}
		return result;
	}

	/// <summary>
	/// Works like MeasureHorizontalText, except that a line's height is the tallest run on it and a
	/// trailing newline still yields an empty last line.
	/// </summary>
	internal static SizeF MeasureTextRuns(FontSettingCollection fontSettings, Font defaultFont)
	{
		float lineWidth = 0f;
		float lineHeight = 0f;
		float totalHeight = 0f;
		float maxWidth = 0f;
		SizeF result = Size.Empty;
		ArrayList runs = fontSettings.GetRuns(false, false);
		if (runs.Count == 0 && fontSettings.Text.Length == 0)
		{
			return result;
		}
		// Text with no runs is measured once in defaultFont.
		int count = (runs.Count == 0 && fontSettings.Text.Length != 0) ? 1 : runs.Count;
		string text = fontSettings.Text;
		string runText = text;
		Font font = defaultFont;
		for (int i = 0; i < count; i++)
		{
			// Each pass starts from the full text and the default font, which are replaced by the
			// run's own slice and font when runs exist.
			runText = text;
			font = defaultFont;
			if (runs.Count != 0)
			{
				FontSetting fontSetting = (FontSetting)runs[i];
				runText = text.Substring(fontSetting.StartIndex, fontSetting.Length);
				font = DrawingUtils.ResolveFont(string.Empty, fontSetting.Font, new ImageOrPrintOptions(), null);
			}
			FontStyle style = font.Style;
			float size = font.Size;
			string name = FontCatalog.GetInstance().NormalizeFontName(font.Name);
			string name2 = DrawingUtils.SubstituteFontName(runText, name, style);
			FontMetrics fontConfigs = FontCatalog.GetInstance().GetFontMetrics(name2, style, false);
			float runLineHeight = TextMetrics.GetFontWidthScale(name2, size);
			if (runLineHeight == 0f)
			{
				runLineHeight = (float)fontConfigs.GetLineHeight(size) * DpiHelper.GetDpi() / 72f;
			}
			// The height of a line is the largest run height on it; after each newline it restarts
			// at the current run's height.
			lineHeight = System.Math.Max(lineHeight, runLineHeight);
			foreach (CharInfo charInfo in CharUtility.GetInstance().ToCodePoints(runText))
			{
				int codePoint = charInfo.CodePoint;
				if (codePoint == 10)
				{
					totalHeight += lineHeight;
					maxWidth = System.Math.Max(maxWidth, lineWidth);
					lineWidth = 0f;
					lineHeight = runLineHeight;
				}
				else
				{
					float charWidth = fontConfigs.GetCharWidth(codePoint, size, style);
					lineWidth += charWidth;
				}
			}
		}
		// lineHeight stays above zero after any newline, so text "A" followed by a newline at
		// height 20 gives 20 + 20 = 40. It is zero only when every run's line height is zero.
		if (lineWidth > 0f || lineHeight > 0f)
		{
			totalHeight += lineHeight;
			maxWidth = System.Math.Max(maxWidth, lineWidth);
		}
		result.Width = maxWidth;
		result.Height = totalHeight;
		return result;
	}

	/// <summary>
	/// True for three Unicode ranges: 0x2E80–0x9FFF (which include kana and the unified CJK
	/// ideographs), 0xF900–0xFAFF (compatibility ideographs) and 0xFF00–0xFFEF (halfwidth and
	/// fullwidth forms).
	/// </summary>
	internal static bool IsCjkCodePoint(int codePoint)
	{
		return ((codePoint >= 11904 && codePoint <= 40959) || (codePoint >= 63744 && codePoint <= 64255) || (codePoint >= 65280 && codePoint <= 65519));
	}

	/// <summary>
	/// Matches "!", "*", "?", the em dash and the horizontal ellipsis; WrapLineLayout measures a
	/// run of one of these as a single unit.
	/// </summary>
	internal static bool IsWrapBreakMark(int codePoint)
	{
		return codePoint == 33 || codePoint == 42 || codePoint == 63 || codePoint == 8212 || codePoint == 8230;
	}

	/// <summary>
	/// Matches ASCII 0–9 and the fullwidth digits U+FF10–U+FF19.
	/// </summary>
	internal static bool IsDigitCodePoint(int codePoint)
	{
		bool result = false;
		if ((codePoint >= 48 && codePoint <= 57) || (codePoint >= 65296 && codePoint <= 65305))
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Covers ASCII punctuation (33–47, 58–64, 91–96, 123–126), the matching fullwidth forms, the
	/// ideographic comma and full stop, corner brackets, the katakana middle dot, their halfwidth
	/// forms and the kana voiced sound marks.
	/// </summary>
	internal static bool IsFullWidthPunctuation(int codePoint)
	{
		bool result = false;
		if (codePoint >= 65281 && codePoint <= 65295)
		{
			result = true;
		}
		else if (codePoint >= 33 && codePoint <= 47)
		{
			result = true;
		}
		else if (codePoint >= 65306 && codePoint <= 65312)
		{
			result = true;
		}
		else if (codePoint >= 58 && codePoint <= 64)
		{
			result = true;
		}
		else if (codePoint >= 65339 && codePoint <= 65344)
		{
			result = true;
		}
		else if (codePoint >= 91 && codePoint <= 96)
		{
			result = true;
		}
		else if (codePoint >= 65371 && codePoint <= 65374)
		{
			result = true;
		}
		else if (codePoint >= 123 && codePoint <= 126)
		{
			result = true;
		}
		else if (codePoint == 12289 || codePoint == 12290 || codePoint == 12300 || codePoint == 12301 || codePoint == 12539)
		{
			result = true;
		}
		else if (codePoint == 65380 || codePoint == 65377 || codePoint == 65378 || codePoint == 65379 || codePoint == 65381)
		{
			result = true;
		}
		else if (codePoint == 12443 || codePoint == 12444)
		{
			result = true;
		}
		else if (codePoint == 65438 || codePoint == 65439)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Sorts characters into three classes, with 0 for all others. Class 1 holds opening brackets,
	/// currency signs, "#" and "@"; class 2 holds commas and full stops; class 3 holds closing
	/// brackets, marks such as "!", "?" and "%", iteration marks and the prolonged sound mark.
	/// WrapLineLayout only tests whether the class is above 1.
	/// </summary>
	internal static int GetKinsokuClass(int codePoint)
	{
		int result = 0;
		switch (codePoint)
		{
		case 35:
		case 36:
		case 40:
		case 64:
		case 91:
		case 123:
		case 163:
		case 165:
		case 8216:
		case 8220:
		case 8249:
		case 8361:
		case 8364:
		case 10216:
		case 10218:
		case 12296:
		case 12298:
		case 12300:
		case 12302:
		case 12304:
		case 12306:
		case 65283:
		case 65284:
		case 65288:
		case 65312:
		case 65339:
		case 65371:
		case 65378:
		case 65505:
		case 65509:
		case 65510:
			result = 1;
			break;
		case 44:
		case 46:
		case 12289:
		case 12290:
		case 65292:
		case 65294:
		case 65377:
		case 65380:
			result = 2;
			break;
		case 33:
		case 37:
		case 41:
		case 58:
		case 59:
		case 63:
		case 93:
		case 125:
		case 162:
		case 176:
		case 8217:
		case 8221:
		case 8240:
		case 8241:
		case 8242:
		case 8243:
		case 8250:
		case 8451:
		case 8457:
		case 10217:
		case 10219:
		case 12293:
		case 12297:
		case 12299:
		case 12301:
		case 12303:
		case 12305:
		case 12309:
		case 12316:
		case 12336:
		case 12443:
		case 12444:
		case 12445:
		case 12446:
		case 12539:
		case 12540:
		case 12541:
		case 12542:
		case 65281:
		case 65285:
		case 65289:
		case 65293:
		case 65295:
		case 65306:
		case 65307:
		case 65311:
		case 65341:
		case 65373:
		case 65379:
		case 65381:
		case 65438:
		case 65439:
		case 65504:
			result = 3;
			break;
		}
		return result;
	}

	internal static float GetGlyphAdvance(FontMetrics fontMetrics, Font font, int codePoint)
	{
		// Returns the metric width of the code point at the font's size and style, times
		// GetFallbackScale.
		return fontMetrics.GetCharWidth(codePoint, font.Size, font.Style) * TextMetrics.GetFallbackScale(fontMetrics.GetFontName(), font.Size);
	}

	internal static float GetFallbackScale(string fontName, float fontSize)
	{
		// Always 1, so glyph advances are the metric widths unchanged.
		return 1f;
	}

	/// <summary>
	/// Returns a table line height for the fonts whose normalized names match these StringTable
	/// entries, and 0 for every other font, which tells callers to fall back to the font metrics.
	/// </summary>
	internal static float GetFontWidthScale(string fontName, float fontSize)
	{
		float result = 0f;
		string normalizedName = FontCatalog.GetInstance().NormalizeFontName(fontName);
		// The size is truncated to a whole point size, so 10.5 and 10 get the same height.
		int pointSize = (int)fontSize;
		if (normalizedName == StringTable.GetString(-301432481))
		{
			// Example: size 10 reads LineHeights2[3] = 17; size 35 gives 51.666664 + 5 × 1.666666
			// ≈ 60; size 5 gives 12 - 2 × 2 = 8.
			if (pointSize > 30)
			{
				result = TextMetrics.LineHeights2[TextMetrics.LineHeights2.Length - 1] + 1.666666f * (float)(pointSize - 30);
			}
			else if (pointSize > 6 && pointSize < 31)
			{
				result = TextMetrics.LineHeights2[pointSize - 7];
			}
			else
			{
				result = TextMetrics.LineHeights2[0] - (float)(7 - pointSize) * 2f;
			}
		}
		else if (normalizedName == StringTable.GetString(-301432498) || normalizedName == StringTable.GetString(-301431106))
		{
			if (pointSize > 30)
			{
				result = TextMetrics.LineHeights1[TextMetrics.LineHeights1.Length - 1] + 1.755f * (float)(pointSize - 30);
			}
			else if (pointSize > 5 && pointSize < 31)
			{
				result = TextMetrics.LineHeights1[pointSize - 6];
			}
			else
			{
				result = TextMetrics.LineHeights1[0] - (float)(6 - pointSize) * 1.755f;
			}
		}
		else if (normalizedName == StringTable.GetString(-301431123))
		{
			if (pointSize > 30)
			{
				result = TextMetrics.LineHeights7[TextMetrics.LineHeights7.Length - 1] + 2.6f * (float)(pointSize - 30);
			}
			else if (pointSize > 5 && pointSize < 31)
			{
				result = TextMetrics.LineHeights7[pointSize - 6];
			}
			else
			{
				result = TextMetrics.LineHeights7[0] - (float)(6 - pointSize) * 2.6f;
			}
		}
		else if (normalizedName == StringTable.GetString(-301431144))
		{
			if (pointSize > 30)
			{
				result = TextMetrics.LineHeights8[TextMetrics.LineHeights8.Length - 1] + 2.51f * (float)(pointSize - 30);
			}
			else if (pointSize > 5 && pointSize < 31)
			{
				result = TextMetrics.LineHeights8[pointSize - 6];
			}
			else
			{
				result = TextMetrics.LineHeights8[0] - (float)(6 - pointSize) * 2.51f;
			}
		}
		else if (normalizedName == StringTable.GetString(-301431155))
		{
			// This table and the next stop at 23 points. Smaller sizes clamp to the first entry,
			// and every size above 23 gets the same value, the last entry plus one step.
			if (pointSize < 6)
			{
				result = TextMetrics.LineHeights3[0];
			}
			else if (pointSize > 23)
			{
				result = TextMetrics.LineHeights3[TextMetrics.LineHeights3.Length - 1] + 2.3101833f;
			}
			else
			{
				result = TextMetrics.LineHeights3[pointSize - 6];
			}
		}
		else if (normalizedName == StringTable.GetString(-301431050))
		{
			if (pointSize < 6)
			{
				result = TextMetrics.LineHeights4[0];
			}
			else if (pointSize > 23)
			{
				result = TextMetrics.LineHeights4[TextMetrics.LineHeights4.Length - 1] + 2.3611112f;
			}
			else
			{
				result = TextMetrics.LineHeights4[pointSize - 6];
			}
		}
		else if (normalizedName == StringTable.GetString(-301431080))
		{
			if (pointSize < 6)
			{
				result = TextMetrics.LineHeights5[0];
			}
			else if (pointSize > 72)
			{
				// Example: size 80 gives 110.8906 + 8 × 1.533203 ≈ 123.156.
				result = TextMetrics.LineHeights5[TextMetrics.LineHeights5.Length - 1] + 1.533203f * (float)(pointSize - 72);
			}
			else
			{
				result = TextMetrics.LineHeights5[pointSize - 6];
			}
		}
		else if (normalizedName == StringTable.GetString(-301431102))
		{
			if (pointSize < 6)
			{
				result = TextMetrics.LineHeights6[0];
			}
			else if (pointSize > 30)
			{
				result = TextMetrics.LineHeights6[TextMetrics.LineHeights6.Length - 1] + 1.8f * (float)(pointSize - 30);
			}
			else
			{
				result = TextMetrics.LineHeights6[pointSize - 6];
			}
		}
		return result;
	}
}
