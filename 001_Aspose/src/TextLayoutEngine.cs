/*
 * Lays out a list of styled text runs inside a rectangle and draws them, optionally rotated or
 * stretched to fill the box for the fade shape types. Layout runs once, guarded by isLaidOut, and
 * is triggered from DrawText or MeasureContent. It goes through LayoutColumns when the format asks
 * for more than one column. Otherwise EnsureLayout runs PrepareRuns to split and measure the runs,
 * LayoutRuns to place them line by line with wrapping, then AssignLineMetrics, the alignment
 * passes and AlignBaselines. Every pass edits the same runs list and each run's bizg rectangle in
 * place, and some passes also move bounds, so the order of the passes matters. DrawText then walks
 * the placed runs and paints each visible one, joining neighbouring underlined runs into groups.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

internal sealed class TextLayoutEngine
{
	/// <summary>
	/// Used for every measurement and every draw call; DrawText saves and restores its state around
	/// the rotation, fade scaling and equation drawing.
	/// </summary>
	private RenderContext graphics;

	/// <summary>
	/// Passed to every measuring call, changes a few pixel nudges in DrawText, and when false
	/// enables the Latin/CJK gap correction in AlignBaselines.
	/// </summary>
	private bool antiAlias;

	/// <summary>
	/// Layout box in pixels. It is not fixed once layout starts: PrepareRuns can shift its Y and
	/// Height to absorb line spacing, and DrawText rescales its X and Y for fade shapes.
	/// </summary>
	private RectangleF bounds;

	private TextFormatOptions format;

	private Font defaultFont;

	/// <summary>
	/// Height of a fixed sample string in the constructor's font, times scaleY. Used as the line
	/// advance whenever a line has no measured run height yet.
	/// </summary>
	private float defaultLineHeight;

	/// <summary>
	/// Both scale factors multiply every run size measured in PrepareRuns; scaleY also multiplies
	/// the baseline shifts in AlignBaselines.
	/// </summary>
	private float scaleX;

	private float scaleY;

	/// <summary>
	/// Working copy of the runs. After layout it holds the split pieces with their final
	/// rectangles, not one entry per source run.
	/// </summary>
	private ArrayList runs;

	private bool wrapsText = true;

	private bool rotated;

	/// <summary>
	/// When set and wrapping is off, runs that spill below bounds stay visible; LayoutRuns also
	/// lets the very last run overflow instead of being split.
	/// </summary>
	private bool allowsOverflowDown;

	private Aspose.Cells.Drawing.AutoShapeType shapeType = Aspose.Cells.Drawing.AutoShapeType.Unknown;

	private Aspose.Cells.Drawing.TextOverflowType horizontalOverflow;

	private Aspose.Cells.Drawing.TextOverflowType verticalOverflow;

	private Aspose.Cells.Drawing.Texts.TextVerticalType verticalText = Aspose.Cells.Drawing.Texts.TextVerticalType.Horizontal;

	private bool rightToLeft;

	private bool layoutFlag;

	/// <summary>
	/// Font size factor for runs whose style reports Shadowed() or Filled(). PrepareRuns applies it
	/// when measuring and DrawText applies it when drawing, so a 10 pt run is handled as 7 pt in
	/// both places.
	/// </summary>
	private float scriptScale = 0.7f;

	/// <summary>
	/// Distance between tab stops in pixels: GetDpi() pixels is one inch at that resolution.
	/// </summary>
	private float tabStop = UnitConverter3.GetDpi();

	private float zoom = 1f;

	/// <summary>
	/// Set by LayoutColumns and EnsureLayout before they do any work. Layout changes runs and
	/// bounds, so a second pass would split and offset already placed runs again.
	/// </summary>
	private bool isLaidOut;

	/// <summary>
	/// Tab positions are counted from tabOrigin.X. The stop found this way is then measured out
	/// from bounds.X.
	/// </summary>
	internal RectangleF tabOrigin = new RectangleF(0f, 0f, 0f, 0f);

	/// <summary>
	/// Forwards to the full constructor with both scale factors at 1.
	/// </summary>
	public TextLayoutEngine(RenderContext graphics, bool antiAlias, RectangleF bounds, TextFormatOptions format, ArrayList sourceRuns, Font font, bool rightToLeft, bool layoutFlag, Aspose.Cells.Drawing.AutoShapeType shapeType)
		: this(graphics, antiAlias, bounds, format, sourceRuns, font, rightToLeft, layoutFlag, shapeType, 1f, 1f)
	{
	}

	/// <summary>
	/// Builds a new list of new TextRun2 objects, one per source run, so the inserts, removals and
	/// moves done during layout never touch the caller's list. Every copy starts as
	/// TextRunKind.Text; line breaks and spaces are only split out later by PrepareRuns.
	/// </summary>
	public TextLayoutEngine(RenderContext graphics, bool antiAlias, RectangleF bounds, TextFormatOptions format, ArrayList sourceRuns, Font font, bool rightToLeft, bool layoutFlag, Aspose.Cells.Drawing.AutoShapeType shapeType, float scaleX, float scaleY)
	{
		this.graphics = graphics;
		this.antiAlias = antiAlias;
		// Measured here, before any field is used, with the scaleY parameter. A later change to
		// the scale does not update this height.
		defaultLineHeight = this.graphics.MeasureString8(StringTable.xjd(-301258985), font).Height * scaleY;
		this.bounds = bounds;
		this.format = format;
		runs = new ArrayList();
		defaultFont = font;
		this.scaleX = scaleX;
		this.scaleY = scaleY;
		this.shapeType = shapeType;
		this.rightToLeft = rightToLeft;
		this.layoutFlag = layoutFlag;
		for (int i = 0; i < sourceRuns.Count; i++)
		{
			TextRun2 source = (TextRun2)sourceRuns[i];
			TextRun2 copy = new TextRun2(source.bjam(), source.bjan(), source.bjap(), source.bjaq(), TextRunKind.Text, source.bjal());
			copy.bjal(source);
			runs.Add(copy);
		}
	}

	internal float GetZoom()
	{
		return zoom;
	}

	internal void SetZoom(float value)
	{
		zoom = value;
	}

	public bool GetRotated()
	{
		return rotated;
	}

	public void SetRotated(bool value)
	{
		rotated = value;
	}

	public bool GetAllowsOverflowDown()
	{
		return allowsOverflowDown;
	}

	public void SetAllowsOverflowDown(bool value)
	{
		allowsOverflowDown = value;
	}

	public Aspose.Cells.Drawing.TextOverflowType GetVerticalOverflow()
	{
		return verticalOverflow;
	}

	public void SetVerticalOverflow(Aspose.Cells.Drawing.TextOverflowType value)
	{
		verticalOverflow = value;
	}

	public Aspose.Cells.Drawing.TextOverflowType GetHorizontalOverflow()
	{
		return horizontalOverflow;
	}

	public void SetHorizontalOverflow(Aspose.Cells.Drawing.TextOverflowType value)
	{
		horizontalOverflow = value;
	}

	public bool GetWrapsText()
	{
		return wrapsText;
	}

	public void SetWrapsText(bool value)
	{
		wrapsText = value;
	}

	public Aspose.Cells.Drawing.Texts.TextVerticalType GetVerticalText()
	{
		return verticalText;
	}

	public void SetVerticalText(Aspose.Cells.Drawing.Texts.TextVerticalType textVerticalType)
	{
		verticalText = textVerticalType;
	}

	public ArrayList GetRuns()
	{
		return runs;
	}

	internal void SetBounds(RectangleF rect)
	{
		bounds = rect;
	}

	/// <summary>
	/// Lays out on first use, then draws every visible run at its bizg position. Returns without
	/// drawing when bounds has no area or there are no runs.
	/// </summary>
	public void DrawText(float rotation, Aspose.Cells.Drawing.AutoShapeType autoShapeType)
	{
		if (!HasArea())
		{
			return;
		}
		if (runs == null || runs.Count < 1)
		{
			return;
		}
		// Both layout paths set isLaidOut, so whichever runs first is the only layout this
		// instance ever gets.
		if (format.aran() > 1)
		{
			LayoutColumns();
		}
		else
		{
			EnsureLayout();
		}
		GraphicsState graphicsState = null;
		float fadeScaleX = 1f;
		float fadeScaleY = 1f;
		// For the four fade shape types, the text is scaled so that its measured extent fills
		// bounds.
		bool isFade = autoShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeUp || autoShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeDown || autoShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeLeft || autoShapeType == Aspose.Cells.Drawing.AutoShapeType.TextFadeRight;
		RectangleF contentBounds = RectangleF.Empty;
		if (isFade)
		{
			graphicsState = graphics.Save();
			RectangleF originalBounds = bounds;
			// MeasureContent may run EnsureLayout, which can move bounds through PrepareRuns, so
			// bounds is put back right after. For example, with bounds 200x100 and content 100x50
			// both scales are 2. bounds.X and Y are divided by 2 so that, after ScaleTransform,
			// the box starts at the same device position.
			contentBounds = MeasureContent(rotation);
			bounds = originalBounds;
			fadeScaleX = bounds.Width / contentBounds.Width;
			fadeScaleY = bounds.Height / contentBounds.Height;
			bounds.X /= fadeScaleX;
			bounds.Y /= fadeScaleY;
			graphics.ScaleTransform(fadeScaleX, fadeScaleY);
		}
		// Rotation is about the centre of bounds. After the translate, every run origin is made
		// relative to this point before it is drawn.
		PointF center = new PointF(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
		if (rotation != 0f)
		{
			if (graphicsState == null)
			{
				graphicsState = graphics.Save();
			}
			graphics.TranslateTransform(center.X, center.Y);
			graphics.RotateTransform(rotation);
		}
		// State of the pending underline group: the index of its first run and how many runs it
		// holds. Groups are handed to CellGeometryHelpers.DrawSeriesLabels and then reset;
		// underlineWidth stays 0.
		int underlineStart = -1;
		int underlineCount = 0;
		float verticalOffset = 0f;
		float underlineWidth = 0f;
		for (int i = 0; i < runs.Count; i++)
		{
			TextRun2 run = (TextRun2)runs[i];
			// Runs for which bjav() is true are arranged and drawn by EquationPainter from bjaw().
			// cdmh is cleared first so ArrangeParagraph computes a fresh size, and any open
			// underline group of two or more is flushed before the run.
			if (run.bjav())
			{
				if (i < runs.Count && underlineCount > 1)
				{
					CellGeometryHelpers.DrawSeriesLabels(graphics, runs, underlineStart, underlineCount, underlineWidth);
					underlineCount = 0;
					underlineStart = -1;
					underlineWidth = 0f;
				}
				EquationPainter painter = new EquationPainter(antiAlias);
				run.bjaw().cdmh = SizeF.Empty;
				painter.ArrangeParagraph(graphics, run.bjaw(), 0, 0);
				SizeF equationSize = run.bjaw().cdmh;
				// Only when such a run is first in the list, every later run is pushed down by 10%
				// of its height, since verticalOffset is added to all following origins. A height
				// of 40 adds 4 pixels.
				if (i == 0)
				{
					verticalOffset += equationSize.Height * 0.1f;
				}
				GraphicsState equationState = graphics.Save();
				graphics.TranslateTransform(run.bizg.X, run.bizg.Y + verticalOffset);
				painter.RenderParagraph(graphics, run.bjaw(), 0, 0);
				graphics.RestoreState(equationState);
			}
			else
			{
				// Only Text runs, and Space runs whose font is underlined, are drawn; line breaks
				// and plain spaces are skipped here.
				if (run.bizh != TextRunKind.Text && (run.bizh != TextRunKind.Space || !run.bjan().Underline))
				{
					continue;
				}
				Font font = run.bjan();
				// The baseline is rebuilt from the font's design metrics: ascent = h*cellAscent/em
				// and spacing = h*lineSpacing/em. With h 20, em 2048, ascent 1854 and spacing
				// 2355, ascent is about 18.1, spacing about 23.0 and baseline about Y+16.6. It is
				// used only for the raised or lowered text further down.
				int fontHeight = CellGeometryHelpers.MeasureTextWidth(graphics, font);
				float ascent = (float)fontHeight * (float)font.FontFamily.GetCellAscent(font.Style) / (float)font.FontFamily.GetEmHeight(font.Style);
				float lineSpacing = (float)fontHeight * (float)font.FontFamily.GetLineSpacing(font.Style) / (float)font.FontFamily.GetEmHeight(font.Style);
				float baseline = run.bizg.Y - (lineSpacing - fontHeight) / 2f + ascent;
				StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
				PointF runLocation = run.bizg.Location;
				PointF origin = new PointF(runLocation.X, run.bizg.Y);
				// The content's top-left is moved onto the box's top-left, so that after scaling
				// the text fills bounds rather than keeping its old offset.
				if (isFade)
				{
					origin.X += bounds.X - contentBounds.X;
					origin.Y += bounds.Y - contentBounds.Y;
				}
				if (run.bjas())
				{
					origin.Y -= 1f;
					if (run.bjam().Length == 1 && run.bjam()[0] == '\uf0be')
					{
						if (!antiAlias)
						{
							origin.X += 1f;
							if (!(graphics is DisplayGraphics))
							{
								origin.Y += 2f;
							}
						}
						else
						{
							origin.X += 1f;
							origin.Y += 1f;
						}
					}
				}
				// Clipped runs are skipped, but any open underline group of two or more is drawn
				// first, so the group does not take in runs past the gap.
				if (!IsRunVisible(run))
				{
					if (i < runs.Count && underlineCount > 1)
					{
						CellGeometryHelpers.DrawSeriesLabels(graphics, runs, underlineStart, underlineCount, underlineWidth);
						underlineCount = 0;
						underlineStart = -1;
						underlineWidth = 0f;
					}
					stringFormat.Dispose();
					continue;
				}
				SolidPen textStyle = run.bjaq();
				// This path draws the run with its own font and no size change or raising. The
				// later path handles case changes and the scriptScale and Opacity() adjustments.
				if (textStyle.bemh())
				{
					// Under rotation the transform origin is the box centre, so the origin is made
					// relative to it.
					if (rotation != 0f)
					{
						origin.X -= center.X;
						origin.Y -= center.Y;
					}
					GraphicsState runState = graphics.Save();
					// In EastAsianVert mode a run starting with a CJK code point is rotated by -90
					// degrees about its own centre; runState keeps this rotation from reaching
					// later runs.
					if (GetVerticalText() == Aspose.Cells.Drawing.Texts.TextVerticalType.EastAsianVert && run.bjam() != null && TextMetrics.IsCjkCodePoint(run.bjam()[0]))
					{
						Matrix matrix = graphics.Transform();
						float centerX = origin.X + run.bizg.Width / 2f;
						float centerY = origin.Y + run.bizg.Height / 2f;
						matrix.RotateAt(-90f, new PointF(centerX, centerY));
						graphics.Transform(matrix);
					}
					float layoutWidth = float.PositiveInfinity;
					float layoutHeight = float.PositiveInfinity;
					// Underlined runs are collected into a group. If the group no longer ends just
					// before this run, it is flushed first and a new group is started.
					if (run.bjan().Underline)
					{
						if (underlineCount > 0 && underlineStart + underlineCount < i)
						{
							CellGeometryHelpers.DrawSeriesLabels(graphics, runs, underlineStart, underlineCount, underlineWidth);
							underlineCount = 0;
							underlineStart = -1;
							underlineWidth = 0f;
						}
						// The run's own underline is stripped unless it is both the first of its
						// group and the last run in the list, so long groups are not underlined
						// once per run. The run's location is stored for the group drawing.
						if (underlineCount > 0 || i + 1 < runs.Count)
						{
							font = new Font(font, font.Style & ~FontStyle.Underline);
						}
						underlineCount++;
						run.bizg.Location = origin;
						if (underlineStart == -1)
						{
							underlineStart = i;
						}
					}
					else if (underlineCount > 1 || (underlineCount > 0 && underlineStart + underlineCount <= i))
					{
						// A run without underline ends the group. A one-run group is flushed as
						// well, since that run was drawn with its underline stripped.
						CellGeometryHelpers.DrawSeriesLabels(graphics, runs, underlineStart, underlineCount, underlineWidth);
						underlineCount = 0;
						underlineStart = -1;
						underlineWidth = 0f;
					}
					// At the last run a group of two or more has nothing after it to end it, so it
					// is flushed here.
					if (i == runs.Count - 1 && underlineCount > 1)
					{
						CellGeometryHelpers.DrawSeriesLabels(graphics, runs, underlineStart, underlineCount, underlineWidth);
						underlineCount = 0;
						underlineStart = -1;
						underlineWidth = 0f;
					}
					SolidBrush textBrush = new SolidBrush(run.bjap());
					ShapeGeometry.DrawCellText(graphics, run.bjak, run.bjam(), font, (IRenderOptions)textStyle, textBrush, new RectangleF(origin.X, origin.Y + verticalOffset, layoutWidth, layoutHeight), stringFormat);
					textBrush.Dispose();
					stringFormat.Dispose();
					// Only a font created above by stripping the underline is disposed; the run's
					// own font stays alive.
					if (font != run.bjan())
					{
						font.Dispose();
					}
					graphics.RestoreState(runState);
					continue;
				}
				string text = run.bjam();
				// Text whose style reports Clipped() or Rotated() is drawn upper-cased.
				if (textStyle.Clipped() || textStyle.Rotated())
				{
					text = text.ToUpper();
				}
				float fontSize = run.bjan().Size;
				// With Shadowed() or Filled(), and not Hidden(), the size shrinks by scriptScale,
				// matching the size PrepareRuns measured.
				if (!textStyle.Hidden() && (textStyle.Shadowed() || textStyle.Filled()))
				{
					fontSize *= scriptScale;
				}
				Font scriptFont = new Font(run.bjan().FontFamily, fontSize, run.bjan().Style);
				// A nonzero Opacity() moves the smaller text vertically as a percentage of the
				// full font height. The top of the smaller glyphs is set so their ascent sits on
				// the full baseline, then it is raised by Opacity/100*h. With a value of 30 and h
				// 20 it rises 6 pixels; negative values lower it.
				if (textStyle.Opacity() != 0.0)
				{
					float scriptHeight = CellGeometryHelpers.MeasureTextWidth(graphics, scriptFont);
					float scriptAscent = scriptHeight * scriptFont.FontFamily.GetCellAscent(scriptFont.Style) / (float)scriptFont.FontFamily.GetEmHeight(scriptFont.Style);
					float scriptTop = baseline - scriptAscent;
					origin.Y = scriptTop - (float)(textStyle.Opacity() / 100.0 * (double)fontHeight);
				}
				if (rotation != 0f)
				{
					origin.X -= center.X;
					origin.Y -= center.Y;
				}
				SolidBrush scriptBrush = new SolidBrush(run.bjap());
				ShapeGeometry.DrawCellText(graphics, run.bjak, text, scriptFont, (IRenderOptions)textStyle, scriptBrush, new RectangleF(origin.X, origin.Y + verticalOffset, float.PositiveInfinity, float.PositiveInfinity), stringFormat);
				scriptBrush.Dispose();
				scriptFont.Dispose();
				stringFormat.Dispose();
			}
		}
		// graphicsState is set for fade shapes and for rotation, and is restored in either case.
		if (graphicsState != null)
		{
			graphics.RestoreState(graphicsState);
		}
	}

	/// <summary>
	/// Decides whether a placed run is drawn, allowing 4 pixels of slack on every side of bounds. A
	/// run whose right edge is at 103 against a right bound of 100 is still drawn.
	/// </summary>
	private bool IsRunVisible(TextRun2 run)
	{
		// Vertical overflow, or horizontal overflow while wrapping is off, shows every run
		// regardless of position.
		if (GetVerticalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow)
		{
			return true;
		}
		if (!GetWrapsText() && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow)
		{
			return true;
		}
		if (run.bizg.X < bounds.X - 4f)
		{
			return false;
		}
		if (run.bizg.Y < bounds.Y - 4f)
		{
			return false;
		}
		// Past the right edge, a run is still shown when its first character is kinsoku class 2,
		// matching the hanging allowed by LayoutRuns and SplitToWidth.
		if (run.bizg.Right > bounds.Right + 4f)
		{
			if (2 == TextMetrics.GetKinsokuClass(run.bjam()[0]))
			{
				return true;
			}
			return false;
		}
		// Past the bottom, a run is shown only when overflow downward is allowed and the text does
		// not wrap.
		if (run.bizg.Bottom > bounds.Bottom + 4f)
		{
			if (GetAllowsOverflowDown() && !GetWrapsText())
			{
				return true;
			}
			return false;
		}
		return true;
	}

	private bool HasArea()
	{
		if (bounds.Width <= 0f || bounds.Height <= 0f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Lays out if needed and returns the union of the rectangles of all Text and Space runs. If
	/// none exist, the result is a zero rectangle at the origin.
	/// </summary>
	public RectangleF MeasureContent(float rotation)
	{
		if (!HasArea())
		{
			return RectangleF.Empty;
		}
		if (runs == null || runs.Count <= 0)
		{
			return RectangleF.Empty;
		}
		EnsureLayout();
		bool first = true;
		float left = 0f;
		float top = 0f;
		float bottom = 0f;
		float right = 0f;
		for (int i = 0; i < runs.Count; i++)
		{
			TextRun2 run = (TextRun2)runs[i];
			if (run.bizh != TextRunKind.Text && run.bizh != TextRunKind.Space)
			{
				continue;
			}
			if (first)
			{
				left = run.bizg.Left;
				top = run.bizg.Top;
				right = run.bizg.Right;
				bottom = run.bizg.Bottom;
				first = false;
				continue;
			}
			if (run.bizg.Left < left)
			{
				left = run.bizg.Left;
			}
			if (run.bizg.Top < top)
			{
				top = run.bizg.Top;
			}
			if (run.bizg.Right > right)
			{
				right = run.bizg.Right;
			}
			if (run.bizg.Bottom > bottom)
			{
				bottom = run.bizg.Bottom;
			}
		}
		// Left and top keep their fractions, but width and height are rounded up, so 10.3 to 55.1
		// gives a width of 45.
		int width = DrawingUtils.CeilingToInt(right - left);
		int height = DrawingUtils.CeilingToInt(bottom - top);
		return new RectangleF(left, top, width, height);
	}

	/// <summary>
	/// Flows the runs through format.aran() equal columns, left to right. Each column is filled
	/// from the top and wrapped per character. When a line no longer fits below a column, the next
	/// column is used; after the last column the remaining text is dropped.
	/// </summary>
	private void LayoutColumns()
	{
		if (isLaidOut)
		{
			return;
		}
		isLaidOut = true;
		// The default gap is 4 pixels. Otherwise arao() is turned into points by EmuPerPoint and
		// into pixels by *dpi/72, so 36 points at 96 dpi is 48 pixels.
		float spacing = 4f;
		if (format.arao() != 0)
		{
			spacing = (float)(format.arao() / UnitConverter3.EmuPerPoint * UnitConverter3.GetDpi() / 72.0);
		}
		int columnCount = format.aran();
		// Columns share the width left after the gaps: a width of 300 with 3 columns and a gap of
		// 6 gives (300-12)/3 = 96, and column i starts at X + i*102.
		float columnWidth = (bounds.Width - (float)(columnCount - 1) * spacing) / (float)columnCount;
		RectangleF[] columns = new RectangleF[columnCount];
		for (int i = 0; i < columnCount; i++)
		{
			columns[i] = new RectangleF(bounds.X + (float)i * (columnWidth + spacing), bounds.Y, columnWidth, bounds.Height);
		}
		// lineRuns holds the pieces of the current line until it is closed; laidOut collects
		// closed lines and finally replaces runs.
		ArrayList lineRuns = new ArrayList();
		ArrayList laidOut = new ArrayList();
		bool full = false;
		int segmentStart = 0;
		int columnIndex = 0;
		float lineHeight = 0f;
		float lineWidth = 0f;
		float segmentWidth = 0f;
		RectangleF column = columns[columnIndex];
		PointF location = column.Location;
		for (int runIndex = 0; runIndex < runs.Count; runIndex++)
		{
			if (full)
			{
				break;
			}
			TextRun2 run = (TextRun2)runs[runIndex];
			string text = run.bjam();
			// Line height is taken from a fixed sample string in each run's font and only grows
			// until the line is closed.
			SizeF sizeF = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, StringTable.xjd(-301367945), run.bjan());
			if (sizeF.Height > lineHeight)
			{
				lineHeight = sizeF.Height;
			}
			for (int j = 0; j < text.Length; j++)
			{
				if (full)
				{
					break;
				}
				// A newline closes the current segment as its own run. When the next line would
				// pass the column bottom, the flow moves to the next column and keeps the current
				// indent. After the last column, full ends both loops.
				if (text[j] == '\n')
				{
					if (location.Y + lineHeight > column.Bottom)
					{
						columnIndex++;
						if (columnIndex < columns.Length)
						{
							float indent = location.X - column.X;
							column = columns[columnIndex];
							location = column.Location;
							location.X += indent;
						}
						else
						{
							full = true;
							continue;
						}
					}
					TextRun2 lineRun = new TextRun2(text.Substring(segmentStart, j - segmentStart), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					lineRun.bjal(run);
					lineRun.bizg.Location = location;
					lineRun.bizg.Size = new SizeF(segmentWidth, lineHeight);
					lineRuns.Add(lineRun);
					EqualizeLineHeights(lineRuns);
					AppendRuns(lineRuns, laidOut);
					lineRuns.Clear();
					location.X = column.X;
					location.Y += lineHeight;
					lineWidth = 0f;
					segmentWidth = 0f;
					if (j + 1 < text.Length)
					{
						segmentStart = j + 1;
					}
					else
					{
						segmentStart = 0;
					}
					continue;
				}
				// Each character is measured alone and the widths are added up, so kerning between
				// characters is not included.
				sizeF = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, text[j].ToString() ?? "", run.bjan());
				// On overflow at a non-space character, the code walks back to the previous space
				// so the whole word moves to the next line. If the word alone is wider than the
				// column, the break stays at the character instead.
				if (lineWidth + sizeF.Width > column.Width)
				{
					if (text[j] != ' ')
					{
						int breakIndex = j;
						string word = "";
						for (; j > 1 && text[j - 1] != ' '; j--)
						{
							word += text[j - 1].ToString();
						}
						float wordWidth = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, word, run.bjan()).Width;
						if (wordWidth + sizeF.Width > column.Width)
						{
							j = breakIndex;
						}
						else
						{
							lineWidth -= wordWidth;
							segmentWidth -= wordWidth;
						}
					}
					// The same column change as for a newline is checked before the line is
					// closed.
					if (location.Y + lineHeight > column.Bottom)
					{
						columnIndex++;
						if (columnIndex < columns.Length)
						{
							float indent = location.X - column.X;
							column = columns[columnIndex];
							location = column.Location;
							location.X += indent;
						}
						else
						{
							full = true;
							continue;
						}
					}
					TextRun2 wrappedRun = new TextRun2(text.Substring(segmentStart, j - segmentStart), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					wrappedRun.bjal(run);
					wrappedRun.bizg.Location = location;
					wrappedRun.bizg.Size = new SizeF(segmentWidth, lineHeight);
					lineRuns.Add(wrappedRun);
					EqualizeLineHeights(lineRuns);
					AppendRuns(lineRuns, laidOut);
					lineRuns.Clear();
					location.X = column.X;
					location.Y += lineHeight;
					// The new line starts with the overflowing character's height and width, or
					// empty when that character is a space, which is then dropped.
					lineHeight = sizeF.Height;
					if (text[j] == ' ')
					{
						lineWidth = 0f;
						segmentWidth = 0f;
						segmentStart = j + 1;
					}
					else
					{
						lineWidth = sizeF.Width;
						segmentWidth = sizeF.Width;
						segmentStart = j;
					}
				}
				else
				{
					if (location.Y + lineHeight > column.Bottom)
					{
						columnIndex++;
						if (columnIndex < columns.Length)
						{
							float indent = location.X - column.X;
							column = columns[columnIndex];
							location = column.Location;
							location.X += indent;
						}
						else
						{
							full = true;
							continue;
						}
					}
					lineWidth += sizeF.Width;
					segmentWidth += sizeF.Width;
				}
			}
			// Text left over at the end of a source run stays on the current line as a piece, and
			// X moves past it so the next source run continues on the same line.
			if (segmentWidth > 0f)
			{
				TextRun2 tailRun = new TextRun2(text.Substring(segmentStart), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
				tailRun.bjal(run);
				tailRun.bizg.Location = location;
				tailRun.bizg.Size = new SizeF(segmentWidth, lineHeight);
				lineRuns.Add(tailRun);
				location.X += segmentWidth;
				segmentStart = 0;
				segmentWidth = 0f;
			}
		}
		// The last open line is closed, then runs is replaced by the laid-out pieces, losing any
		// text that did not fit in the columns.
		if (lineRuns.Count > 0)
		{
			EqualizeLineHeights(lineRuns);
			AppendRuns(lineRuns, laidOut);
			lineRuns.Clear();
		}
		runs.Clear();
		AppendRuns(laidOut, runs);
	}

	/// <summary>
	/// Gives every run in the list the tallest height found, so heights 14 and 20 both become 20;
	/// an empty list is left as is.
	/// </summary>
	private void EqualizeLineHeights(ArrayList list)
	{
		float maxHeight = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizg.Height > maxHeight)
			{
				maxHeight = run.bizg.Height;
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			((TextRun2)list[j]).bizg.Height = maxHeight;
		}
	}

	private void AppendRuns(ArrayList source, ArrayList target)
	{
		for (int i = 0; i < source.Count; i++)
		{
			target.Add(source[i]);
		}
	}

	/// <summary>
	/// Computes per-run metrics and groups runs into lines. bizt comes from cdmx() for bjav() runs
	/// and from GetBaselineOffset for others; bizu and bizw come from the font. A new line starts
	/// whenever Y differs from the previous run's Y.
	/// </summary>
	private void AssignLineMetrics(ArrayList list)
	{
		int lineIndex = 0;
		float maxDescent = 0f;
		float lastY = 0f;
		ArrayList line = new ArrayList();
		ArrayList result = new ArrayList();
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bjav())
			{
				run.bizt = run.bjaw().cdmx();
			}
			else
			{
				run.bizt = ShapeGeometryHelper.GetBaselineOffset(run.bjan(), antiAlias);
			}
			run.bizu = ShapeGeometryHelper.GetFontDescent(run.bjan());
			run.bizw = ShapeGeometryHelper.GetFontCategory(run.bjan());
			if (run.bizg.Y != lastY)
			{
				lastY = run.bizg.Y;
				if (i == 0)
				{
					maxDescent = run.bizu;
					line.Add(run);
					continue;
				}
				for (int j = 0; j < line.Count; j++)
				{
					TextRun2 lineRun = (TextRun2)line[j];
					lineRun.bizu = maxDescent;
					lineRun.bizv = lineIndex;
					result.Add(lineRun);
				}
				lineIndex++;
				maxDescent = run.bizu;
				line.Clear();
				line.Add(run);
				continue;
			}
			if (run.bizu > maxDescent)
			{
				maxDescent = run.bizu;
			}
			line.Add(run);
		}
		if (line.Count > 0)
		{
			for (int k = 0; k < line.Count; k++)
			{
				TextRun2 lineRun = (TextRun2)line[k];
				lineRun.bizu = maxDescent;
				lineRun.bizv = lineIndex;
				result.Add(lineRun);
			}
			lineIndex++;
			line.Clear();
		}
		// The list is rebuilt in line order; every run is kept.
		list.Clear();
		AppendRuns(result, list);
	}

	/// <summary>
	/// Runs the full single-column pipeline once. Splitting and measuring come first, then
	/// placement, line metrics, alignment, and finally baseline shifts, which need the aligned
	/// positions.
	/// </summary>
	private void EnsureLayout()
	{
		if (isLaidOut)
		{
			return;
		}
		isLaidOut = true;
		PrepareRuns(runs);
		LayoutRuns(runs);
		AssignLineMetrics(runs);
		// arai() chooses the vertical anchor: Near leaves the text at the top, Far calls
		// AlignVertically with center false (bottom), and any other value centres it. aral() and
		// aram() take priority over the horizontal choice from arah().
		if (format.arai() == StringAlignment.Near)
		{
			// At the top anchor, every choice other than justify or distribute goes through
			// AlignRunsHorizontally, which aligns by each run's own bjal() value.
			if (format.aral())
			{
				JustifyRuns(runs);
			}
			else if (format.aram())
			{
				DistributeRuns(runs);
			}
			else if (format.arah() == StringAlignment.Near || format.arah() == StringAlignment.Center)
			{
				AlignRunsHorizontally(runs);
			}
			else
			{
				AlignRunsHorizontally(runs);
			}
		}
		else if (format.arai() == StringAlignment.Far)
		{
			if (format.aral())
			{
				JustifyRuns(runs);
				AlignVertically(runs, center: false);
			}
			else if (format.aram())
			{
				DistributeRuns(runs);
				AlignVertically(runs, center: false);
			}
			else if (format.arah() == StringAlignment.Near)
			{
				// With Near horizontal alignment, a rotated box centres the whole block by its
				// widest line while keeping the lines left-aligned to each other.
				if (GetRotated())
				{
					CenterBlock(runs, flag: true);
				}
				AlignVertically(runs, center: false);
			}
			else if (format.arah() == StringAlignment.Center)
			{
				AlignRunsHorizontally(runs);
				AlignVertically(runs, center: false);
			}
			else
			{
				AlignRunsHorizontally(runs);
				AlignVertically(runs, center: false);
			}
		}
		else if (format.aral())
		{
			JustifyRuns(runs);
			AlignVertically(runs, center: true);
		}
		else if (format.aram())
		{
			DistributeRuns(runs);
			AlignVertically(runs, center: true);
		}
		else if (format.arah() == StringAlignment.Near)
		{
			if (GetRotated())
			{
				CenterBlock(runs, flag: true);
			}
			AlignVertically(runs, center: true);
		}
		else if (format.arah() == StringAlignment.Center)
		{
			AlignRunsHorizontally(runs);
			AlignVertically(runs, center: true);
		}
		else
		{
			AlignRunsHorizontally(runs);
			AlignVertically(runs, center: true);
		}
		// Baselines are adjusted last, so their small Y shifts are not lost to later passes.
		AlignBaselines(runs);
	}

	/// <summary>
	/// For each line of mixed heights, shorter runs are moved down so that their ascent bizt meets
	/// the line's largest ascent. A line is recognised by Y increasing between content runs. Runs
	/// within 0.5 pixel of the tallest are left alone, and no shift happens when the tallest run's
	/// font name equals a fixed string.
	/// </summary>
	private void AlignBaselines(ArrayList list)
	{
		int lineStart = 0;
		float maxAscent = 0f;
		float tolerance = 0.5f;
		float minHeight = float.MaxValue;
		float maxHeight = float.MinValue;
		float lastY = float.MaxValue;
		Hashtable fonts = new Hashtable();
		TextRun2 tallest = null;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (!IsContentRun(run))
			{
				continue;
			}
			// On reaching a new line, the finished line is adjusted. With maxAscent 16, a run bizt
			// of 11, no gap and scaleY 1, the run moves down by 5.
			if (run.bizg.Y > lastY)
			{
				if (minHeight != maxHeight)
				{
					float gap = MeasureMixedFontGap(fonts, tallest.bizw, antiAlias);
					for (int j = lineStart; j < i; j++)
					{
						TextRun2 lineRun = (TextRun2)list[j];
						if (IsContentRun(lineRun) && lineRun.bizg.Height + tolerance < maxHeight)
						{
							float adjustment = GetMixedFontAdjustment(lineRun, fonts, tallest.bizw);
							if (!(tallest.bjan().Name == StringTable.xjd(-301239073)))
							{
								lineRun.bizg.Y += (maxAscent - lineRun.bizt + gap * adjustment) * scaleY;
							}
						}
					}
				}
				lineStart = i;
				minHeight = float.MaxValue;
				maxHeight = float.MinValue;
				maxAscent = 0f;
				fonts.Clear();
			}
			lastY = run.bizg.Y;
			if (run.bizg.Size.Height < minHeight)
			{
				minHeight = run.bizg.Size.Height;
			}
			if (run.bizg.Size.Height > maxHeight)
			{
				maxHeight = run.bizg.Size.Height;
				tallest = run;
			}
			if (run.bizt > maxAscent)
			{
				maxAscent = run.bizt;
			}
			// For each font category, the largest font on the line is kept; MeasureMixedFontGap
			// uses these fonts.
			if (fonts.ContainsKey(run.bizw))
			{
				Font font = (Font)fonts[run.bizw];
				if (run.bjan().Size > font.Size)
				{
					fonts[run.bizw] = run.bjan();
				}
			}
			else
			{
				fonts[run.bizw] = run.bjan();
			}
		}
		// The last line never sees a Y increase, so it is handled after the loop with the same
		// rule.
		if (minHeight != maxHeight && minHeight != float.MaxValue && maxHeight != float.MinValue && tallest != null)
		{
			float lastGap = MeasureMixedFontGap(fonts, tallest.bizw, antiAlias);
			for (int k = lineStart; k < list.Count; k++)
			{
				TextRun2 lineRun = (TextRun2)list[k];
				if (IsContentRun(lineRun) && lineRun.bizg.Height + tolerance < maxHeight)
				{
					float adjustment = GetMixedFontAdjustment(lineRun, fonts, tallest.bizw);
					if (!(tallest.bjan().Name == StringTable.xjd(-301239073)))
					{
						lineRun.bizg.Y += (maxAscent - lineRun.bizt + lastGap * adjustment) * scaleY;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a spacing correction only when antialiasing is off and the line holds both a Latin
	/// and a CJK font; it is taken from GetFontSpacing on those two fonts. Otherwise it returns 0.
	/// </summary>
	internal float MeasureMixedFontGap(Hashtable fonts, FontCategory category, bool antiAliased)
	{
		float result = 0f;
		if (!antiAliased && fonts.ContainsKey(FontCategory.Latin) && fonts.ContainsKey(FontCategory.CJK))
		{
			Font latinFont = (Font)fonts[FontCategory.Latin];
			Font cjkFont = (Font)fonts[FontCategory.CJK];
			result = ShapeGeometryHelper.GetFontSpacing(graphics, latinFont, cjkFont);
		}
		return result;
	}

	/// <summary>
	/// Sign applied to the gap for one run: +1 for a CJK run on a line whose tallest run is Latin,
	/// -1 for a Latin run when the tallest is CJK, and 0 otherwise or when antialiasing is on.
	/// </summary>
	internal float GetMixedFontAdjustment(TextRun2 run, Hashtable fonts, FontCategory category)
	{
		float result = 0f;
		if (!antiAlias && fonts.ContainsKey(FontCategory.Latin) && fonts.ContainsKey(FontCategory.CJK))
		{
			if (category == FontCategory.Latin)
			{
				if (run.bizw == FontCategory.CJK)
				{
					result = 1f;
				}
			}
			else if (category == FontCategory.CJK && run.bizw == FontCategory.Latin)
			{
				result = -1f;
			}
		}
		return result;
	}

	private bool IsContentRun(TextRun2 run)
	{
		bool result = false;
		if (run.bizh == TextRunKind.Text)
		{
			result = true;
		}
		else if (run.bizh == TextRunKind.Space)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Splits runs into segments of one alignment on one line and shifts each segment by
	/// AlignSegment. A segment ends on a change of bjal() alignment, a rise in Y, or a line break.
	/// Left-aligned runs add no width and do not update lastY.
	/// </summary>
	private void AlignRunsHorizontally(ArrayList list)
	{
		int segmentStart = 0;
		float segmentWidth = 0f;
		float lastY = float.MaxValue;
		Aspose.Cells.TextAlignmentType alignment = Aspose.Cells.TextAlignmentType.Left;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bjal() == Aspose.Cells.TextAlignmentType.Left)
			{
				if (alignment != Aspose.Cells.TextAlignmentType.Left && segmentWidth != 0f)
				{
					AlignSegment(list, segmentStart, i - segmentStart, segmentWidth, alignment);
					segmentWidth = 0f;
					segmentStart = i;
				}
				alignment = Aspose.Cells.TextAlignmentType.Left;
			}
			else
			{
				if (run.bjal() == Aspose.Cells.TextAlignmentType.Center)
				{
					// Switching from Right to Center closes the right-aligned segment. Coming from
					// Left or Center, a new segment starts only if nothing has been measured yet.
					if (alignment == Aspose.Cells.TextAlignmentType.Right && segmentWidth != 0f)
					{
						AlignSegment(list, segmentStart, i - segmentStart, segmentWidth, alignment);
						segmentWidth = 0f;
						segmentStart = i;
					}
					else if (alignment == Aspose.Cells.TextAlignmentType.Left || alignment == Aspose.Cells.TextAlignmentType.Center)
					{
						if (segmentWidth == 0f)
						{
							segmentStart = i;
						}
					}
					alignment = Aspose.Cells.TextAlignmentType.Center;
				}
				else if (run.bjal() == Aspose.Cells.TextAlignmentType.Right)
				{
					if (alignment == Aspose.Cells.TextAlignmentType.Center && segmentWidth != 0f)
					{
						AlignSegment(list, segmentStart, i - segmentStart, segmentWidth, alignment);
						segmentWidth = 0f;
						segmentStart = i;
					}
					else if (alignment == Aspose.Cells.TextAlignmentType.Left || alignment == Aspose.Cells.TextAlignmentType.Right)
					{
						if (segmentWidth == 0f)
						{
							segmentStart = i;
						}
					}
					alignment = Aspose.Cells.TextAlignmentType.Right;
				}
				// Width adds up per line. When Y rises, the segment so far is aligned as one line
				// and a new one begins.
				if (run.bizh != TextRunKind.LineBreak)
				{
					if (run.bizg.Y > lastY)
					{
						AlignSegment(list, segmentStart, i - segmentStart, segmentWidth, alignment);
						segmentWidth = 0f;
						segmentStart = i;
					}
					segmentWidth += run.bizg.Size.Width;
					lastY = run.bizg.Y;
				}
				else
				{
					// A line break closes the segment if it holds any runs or width, and resets
					// lastY so the next run cannot count as a new line.
					if (i - segmentStart != 0 || segmentWidth != 0f)
					{
						AlignSegment(list, segmentStart, i - segmentStart, segmentWidth, alignment);
					}
					segmentWidth = 0f;
					segmentStart = i;
					lastY = float.MaxValue;
				}
			}
		}
		// The final segment is always aligned, even if empty.
		AlignSegment(list, segmentStart, list.Count - segmentStart, segmentWidth, alignment);
	}

	/// <summary>
	/// Shifts a segment by the free width of bounds: half of it for Center, all of it for Right,
	/// none for Left. A centred segment 80 wide in a 200-wide box moves by 60. Runs were placed
	/// from bounds.X, so the shift is relative to that.
	/// </summary>
	private void AlignSegment(ArrayList list, int start, int count, float width, Aspose.Cells.TextAlignmentType alignment)
	{
		// Trailing spaces are not counted, so "ab" of width 30 followed by a 5-wide space centres
		// as 30.
		width = TrimTrailingSpaces(list, start, start + count - 1, width);
		float offset = 0f;
		if (alignment == Aspose.Cells.TextAlignmentType.Center)
		{
			offset = (bounds.Width - width) / 2f;
		}
		else if (alignment == Aspose.Cells.TextAlignmentType.Right)
		{
			offset = bounds.Width - width;
		}
		OffsetRuns(list, start, count, offset, 0);
	}

	/// <summary>
	/// Walks back from end toward start (start itself is not checked), removing the widths of Space
	/// runs without bjav(). It stops at the first Text run.
	/// </summary>
	private float TrimTrailingSpaces(ArrayList list, int start, int end, float width)
	{
		if (end < list.Count)
		{
			for (int i = end; i > start; i--)
			{
				TextRun2 run = (TextRun2)list[i];
				if (run.bizh == TextRunKind.Text)
				{
					break;
				}
				if (run.bizh == TextRunKind.Space && !run.bjav())
				{
					width -= run.bizg.Size.Width;
				}
			}
		}
		return width;
	}

	/// <summary>
	/// Left-aligned runs are skipped unless the text is right-to-left. In left-to-right text,
	/// right-aligned runs with empty text and no bjav() stay put while bounds is narrower than
	/// 10000. The lineStart argument is not read.
	/// </summary>
	private void OffsetRuns(ArrayList list, int start, int count, float offset, int lineStart)
	{
		for (int i = 0; i < count; i++)
		{
			TextRun2 run = (TextRun2)list[start + i];
			if (!(rightToLeft || run.bjal() != Aspose.Cells.TextAlignmentType.Left))
			{
				continue;
			}
			if (!rightToLeft && run.bjal() == Aspose.Cells.TextAlignmentType.Right && bounds.Width < 10000f)
			{
				if (!string.IsNullOrEmpty(run.bjam()) || run.bjav())
				{
					run.bizg.X += offset;
				}
			}
			else
			{
				run.bizg.X += offset;
			}
		}
	}

	/// <summary>
	/// Measures the total text height and shifts every run down to centre it or to put it at the
	/// bottom. The walk goes backwards, so a lower Y marks the previous line.
	/// </summary>
	private void AlignVertically(ArrayList list, bool center)
	{
		float totalHeight = 0f;
		float lineMax = float.MinValue;
		float lastY = float.MinValue;
		for (int i = list.Count - 1; i >= 0; i--)
		{
			TextRun2 run = (TextRun2)list[i];
			TextRun2 next = null;
			if (i < list.Count - 1)
			{
				next = (TextRun2)list[i + 1];
			}
			// A line break adds the height of the line below it when that line starts with text.
			// Otherwise it adds its own height when bizr is set, or defaultLineHeight. A break at
			// index 0 also adds a line for itself.
			if (run.bizh == TextRunKind.LineBreak)
			{
				if (i < list.Count - 1)
				{
					if (next.bizh == TextRunKind.Text)
					{
						totalHeight += lineMax;
					}
					else if (run.bizr)
					{
						totalHeight += run.bizg.Height;
					}
					else
					{
						totalHeight += defaultLineHeight;
					}
				}
				if (i == 0)
				{
					if (run.bizr)
					{
						totalHeight += run.bizg.Height;
					}
					else
					{
						totalHeight += defaultLineHeight;
					}
				}
				lineMax = float.MinValue;
				lastY = float.MinValue;
			}
			else if (run.bizh == TextRunKind.Text)
			{
				if (run.bizg.Y < lastY)
				{
					totalHeight += lineMax;
					lineMax = float.MinValue;
				}
				lastY = run.bizg.Y;
				if (run.bizg.Size.Height > lineMax)
				{
					lineMax = run.bizg.Size.Height;
				}
			}
			else if (run.bizh == TextRunKind.Space && run.bjav())
			{
				if (run.bizg.Y < lastY)
				{
					totalHeight += lineMax;
					lineMax = float.MinValue;
				}
				lastY = run.bizg.Y;
				if (run.bizg.Size.Height > lineMax)
				{
					lineMax = run.bizg.Size.Height;
				}
			}
		}
		if (lineMax != float.MinValue)
		{
			totalHeight += lineMax;
		}
		float offset;
		if (center)
		{
			// When clipping and the text is too tall to centre, trailing line breaks are taken out
			// of the total one by one until it fits. Spaces are passed over, and the first Text
			// run stops the trimming.
			if (GetVerticalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Clip && totalHeight >= bounds.Height)
			{
				for (int j = list.Count - 1; j >= 0; j--)
				{
					TextRun2 run = (TextRun2)list[j];
					if (run.bizh == TextRunKind.LineBreak)
					{
						if (run.bizr)
						{
							totalHeight -= run.bizg.Height;
						}
						else
						{
							totalHeight -= defaultLineHeight;
						}
					}
					else
					{
						if (run.bizh == TextRunKind.Text)
						{
							break;
						}
						if (run.bizh == TextRunKind.Space)
						{
							continue;
						}
					}
					if (totalHeight <= bounds.Height)
					{
						break;
					}
				}
			}
			// With a height of 100 and a total of 40, centring gives an offset of 30 and bottom
			// alignment gives 60.
			offset = (bounds.Height - totalHeight) / 2f;
		}
		else
		{
			offset = bounds.Height - totalHeight;
		}
		// Under Clip a negative offset becomes 0, so text too tall for the box keeps its first
		// line at the top.
		if (offset < 0f && GetVerticalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Clip)
		{
			offset = 0f;
		}
		for (int k = list.Count - 1; k >= 0; k--)
		{
			((TextRun2)list[k]).bizg.Y += offset;
		}
	}

	/// <summary>
	/// Splits runs into lines at a rise in Y or at a line break, and passes each line to
	/// ApplyRightToLeft; nothing moves unless rightToLeft is set.
	/// </summary>
	private void ApplyRightToLeftLines(ArrayList list)
	{
		int lineStart = 0;
		float lastY = float.MaxValue;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh != TextRunKind.LineBreak)
			{
				if (run.bizg.Y > lastY)
				{
					if (i - 1 >= lineStart)
					{
						ApplyRightToLeft(list, lineStart, i - 1);
					}
					lineStart = i;
				}
				lastY = run.bizg.Y;
			}
			else
			{
				if (i - 1 >= lineStart)
				{
					ApplyRightToLeft(list, lineStart, i - 1);
				}
				lineStart = i + 1;
				lastY = run.bizg.Y;
			}
		}
		ApplyRightToLeft(list, lineStart, list.Count - 1);
	}

	/// <summary>
	/// Places a line's runs from bounds.Left in reverse order: runs A (20) and B (30) become B at
	/// Left and A at Left+30. Trailing non-Text runs are skipped and keep their X.
	/// </summary>
	private void ApplyRightToLeft(ArrayList list, int start, int end)
	{
		if (!rightToLeft)
		{
			return;
		}
		float x = bounds.Left;
		int last = end;
		while (last >= start && last >= 0 && ((TextRun2)list[last]).bizh != TextRunKind.Text)
		{
			last--;
		}
		for (int i = last; i >= start && i >= 0; i--)
		{
			TextRun2 run = (TextRun2)list[i];
			run.bizg.X = x;
			x += run.bizg.Width;
		}
	}

	/// <summary>
	/// Splits runs into line breaks, spaces and text pieces in several passes, measures each piece,
	/// then sets line heights and may shift bounds for line spacing. Every pass inserts new runs
	/// before the current one and removes the original afterwards, moving its index so the loop
	/// continues after the inserted pieces.
	/// </summary>
	private void PrepareRuns(ArrayList list)
	{
		int originalCount = list.Count;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			// When RowPattern yields pieces such as "ab", "" and "cd", the result is Text "ab", a
			// LineBreak, a LineBreak, and Text "cd". An empty final piece adds no extra break.
			string[] lines = RegexPatterns.RowPattern.Split(run.bjam());
			if (lines.Length <= 1)
			{
				continue;
			}
			for (int j = 0; j < lines.Length; j++)
			{
				if (lines[j] != "")
				{
					TextRun2 lineRun = new TextRun2(lines[j], run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					lineRun.bjal(run);
					list.Insert(i, lineRun);
					i++;
				}
				else if (lines[j] == "" && j == lines.Length - 1)
				{
					break;
				}
				if (j != lines.Length - 1)
				{
					TextRun2 breakRun = new TextRun2("", run.bjan(), run.bjap(), run.bjaq(), TextRunKind.LineBreak, run.bjal());
					breakRun.bjal(run);
					list.Insert(i, breakRun);
					i++;
				}
			}
			list.RemoveAt(i);
			i--;
		}
		// True only when the list grew overall; a run that splits into two empty pieces is
		// replaced by a single break and leaves the count unchanged.
		bool hasLineBreaks = originalCount < list.Count;
		// Each match of this pattern becomes a Space run, and the text before, between and after
		// the matches becomes Text runs.
		Regex regex = new Regex(StringTable.xjd(-300963988));
		for (int k = 0; k < list.Count; k++)
		{
			TextRun2 run = (TextRun2)list[k];
			MatchCollection matchCollection = regex.Matches(run.bjam());
			if (matchCollection.Count <= 0)
			{
				continue;
			}
			int position = 0;
			for (int l = 0; l < matchCollection.Count; l++)
			{
				if (matchCollection[l].Index > position)
				{
					TextRun2 before = new TextRun2(run.bjam().Substring(position, matchCollection[l].Index - position), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					before.bjal(run);
					list.Insert(k, before);
					k++;
				}
				TextRun2 matched = new TextRun2(matchCollection[l].Value, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Space, run.bjal());
				matched.bjal(run);
				list.Insert(k, matched);
				k++;
				position = matchCollection[l].Index + matchCollection[l].Value.Length;
				if (l == matchCollection.Count - 1 && position <= run.bjam().Length - 1)
				{
					TextRun2 after = new TextRun2(run.bjam().Substring(position, run.bjam().Length - position), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					after.bjal(run);
					list.Insert(k, after);
					k++;
				}
			}
			list.RemoveAt(k);
			k--;
		}
		// Text runs longer than one character are cut after each occurrence of the FindBreakIndex
		// string, with an empty Space run after each piece. The remainder stays in the original
		// run. An occurrence at index 0 is not cut, since the loop needs an index above 0.
		for (int m = 0; m < list.Count; m++)
		{
			TextRun2 run = (TextRun2)list[m];
			if (run.bizh == TextRunKind.Text && run.bjam() != null && run.bjam().Length > 1)
			{
				string rest = run.bjam();
				for (int breakIndex = FindBreakIndex(rest); breakIndex > 0; breakIndex = FindBreakIndex(rest))
				{
					TextRun2 part = new TextRun2(rest.Substring(0, breakIndex + 1), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					part.bjal(run);
					list.Insert(m, part);
					m++;
					part = new TextRun2("", run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Space, run.bjal());
					part.bjal(run);
					list.Insert(m, part);
					m++;
					rest = rest.Substring(breakIndex + 1);
				}
				run.bjal(rest);
			}
		}
		SplitCjkRuns(list);
		// Space runs longer than one character are split again by this second pattern, with every
		// piece kept as a Space run.
		Regex spacePattern = new Regex(StringTable.xjd(-300964013));
		for (int n = 0; n < list.Count; n++)
		{
			TextRun2 run = (TextRun2)list[n];
			if (run.bizh != TextRunKind.Space || run.bjam() == null || run.bjam().Length <= 1)
			{
				continue;
			}
			MatchCollection spaceMatches = spacePattern.Matches(run.bjam());
			if (spaceMatches.Count <= 0)
			{
				continue;
			}
			int position = 0;
			for (int s = 0; s < spaceMatches.Count; s++)
			{
				if (spaceMatches[s].Index > position)
				{
					TextRun2 before = new TextRun2(run.bjam().Substring(position, spaceMatches[s].Index - position), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Space, run.bjal());
					before.bjal(run);
					list.Insert(n, before);
					n++;
				}
				TextRun2 matched = new TextRun2(spaceMatches[s].Value, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Space, run.bjal());
				matched.bjal(run);
				list.Insert(n, matched);
				n++;
				position = spaceMatches[s].Index + spaceMatches[s].Value.Length;
				if (s == spaceMatches.Count - 1 && position <= run.bjam().Length - 1)
				{
					TextRun2 after = new TextRun2(run.bjam().Substring(position, run.bjam().Length - position), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Space, run.bjal());
					after.bjal(run);
					list.Insert(n, after);
					n++;
				}
			}
			list.RemoveAt(n);
			n--;
		}
		SplitScriptRuns(list);
		// Measuring pass: every non-break run gets its bizg size, scaled by scaleX and scaleY.
		for (int r = 0; r < list.Count; r++)
		{
			TextRun2 run = (TextRun2)list[r];
			if (run.bizh != TextRunKind.LineBreak)
			{
				SizeF size = new SizeF(0f, 0f);
				// Tabs start at tabStop by font height; LayoutRuns later resizes them to reach the
				// next stop.
				if (run.bjar())
				{
					size = new SizeF(tabStop, (float)run.bjan().Height);
				}
				// bjav() runs take their size from EquationPainter.ArrangeParagraph, after cdmh is
				// cleared.
				if (run.bjav())
				{
					EquationPainter painter = new EquationPainter(antiAlias);
					run.bjaw().cdmh = SizeF.Empty;
					painter.ArrangeParagraph(graphics, run.bjaw(), 0, 0);
					size = run.bjaw().cdmh;
				}
				else
				{
					string text = run.bjam();
					// bjas() runs are measured with the bjat() font and made 1.3 times wider.
					if (run.bjas())
					{
						size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, text, run.bjat());
						if (antiAlias)
						{
							size.Width *= 1.3f;
						}
						else
						{
							size.Width *= 1.3f;
						}
					}
					else if (!run.bjaz() && run.bjbl() != 0.0)
					{
						// When bjbl() is nonzero and bjaz() is false, each character becomes its
						// own run. Its width is widened by bjbl() converted from points to pixels
						// and then scaled. The original run is removed afterwards.
						foreach (CharInfo item in CharUtility.asbg().asbg(text))
						{
							string character = CharUtility.asbg().asbh(item.ahtw);
							size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, character, run.bjan());
							TextRun2 charRun = new TextRun2(character, run.bjan(), run.bjap(), run.bjaq(), run.bizh, run.bjal());
							charRun.bjal(run);
							list.Insert(r, charRun);
							r++;
							size.Width += DrawingUtils.PointsToPixelsDouble(run.bjbl());
							size.Width *= scaleX;
							size.Height *= scaleY;
							charRun.bizg.Size = size;
						}
						list.RemoveAt(r);
						r--;
					}
					else
					{
						// For Shadowed() or Filled() styles, a font shrunk by scriptScale is
						// passed to bjam(Font) before the run is measured with bjat().
						if (run.bjaq().Shadowed() || run.bjaq().Filled())
						{
							float scaledSize = run.bjan().Size * scriptScale;
							run.bjam(new Font(run.bjan().FontFamily, scaledSize, run.bjan().Style, run.bjan().Unit));
						}
						size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, text, run.bjat());
					}
				}
				size.Width *= scaleX;
				size.Height *= scaleY;
				run.bizg.Size = size;
			}
			else
			{
				// A line break is measured with the sample string in the run's font family at size
				// bjao(). For one fixed font name its height is replaced by
				// GetFontHeightAdjustment.
				Font breakFont = new Font(run.bjan().FontFamily, run.bjao(), run.bjan().Style, run.bjan().Unit);
				SizeF breakSize = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, StringTable.xjd(-301367945), breakFont);
				if (run.bjan().Name == StringTable.xjd(-301431080))
				{
					breakSize.Height = GetFontHeightAdjustment(breakFont);
				}
				breakSize.Width *= scaleX;
				breakSize.Height *= scaleY;
				run.bizg.Size = breakSize;
			}
		}
		// Text with no line breaks whose total width fits in bounds counts as a single line; line
		// spacing then changes only the run's own size.
		bool fitsOnOneLine = false;
		if (!hasLineBreaks)
		{
			float totalWidth = 0f;
			for (int t = 0; t < list.Count; t++)
			{
				TextRun2 run = (TextRun2)list[t];
				totalWidth += run.bizg.Size.Width;
			}
			if (totalWidth <= bounds.Width)
			{
				fitsOnOneLine = true;
			}
		}
		for (int index = 0; index < list.Count; index++)
		{
			TextRun2 run = (TextRun2)list[index];
			SizeF sizeF = run.bizg.Size;
			float height = sizeF.Height;
			// Line spacing is handled one way when the font's own line spacing adds less than a
			// pixel over its height, since both values round up to the same integer, and another
			// way when it adds more.
			float spacedHeight = height * run.bjan().FontFamily.GetLineSpacing(run.bjan().Style) / (float)run.bjan().FontFamily.GetEmHeight(run.bjan().Style);
			if (DrawingUtils.CeilingToInt(height) == DrawingUtils.CeilingToInt(spacedHeight))
			{
				float lineHeight = height;
				if (!fitsOnOneLine)
				{
					// For multi-line text, a percentage above 100000 is applied directly through
					// TextRun2.bjal. Anything else goes through GetLineHeight, which supplies a
					// default when no spacing is set.
					if (run.bjbf().spaceValue > 100000 && run.bjbf().sizeType == Aspose.Cells.Drawing.Texts.LineSpaceSizeType.Percentage)
					{
						lineHeight = DrawingUtils.CeilingToInt(TextRun2.bjal(run.bjbf(), height));
					}
					else
					{
						lineHeight = GetLineHeight(run, height);
					}
					run.bizg.Height = lineHeight;
				}
				else if (run.bjbf().spaceValue > 0)
				{
					// On a single line only the run's height changes, and a nonzero shape font
					// adjustment replaces it.
					lineHeight = DrawingUtils.CeilingToInt(TextRun2.bjal(run.bjbf(), height));
					float fontAdjustment = GetFontHeightAdjustment(run.bjan());
					if (0f == fontAdjustment)
					{
						sizeF.Height = lineHeight;
					}
					else
					{
						sizeF.Height = fontAdjustment;
					}
					run.bizg.Size = sizeF;
				}
				// The difference between natural and spaced height is split evenly. Height 20 with
				// line height 30 moves bounds.Y down by 5 for the first run when the text sits at
				// the top or centre, and for bottom-aligned text the last run changes
				// bounds.Height by the same half.
				if (index == 0 && (format.arai() == StringAlignment.Near || format.arai() == StringAlignment.Center))
				{
					bounds.Y -= (height - lineHeight) / 2f;
				}
				if (index == list.Count - 1 && format.arai() == StringAlignment.Far)
				{
					bounds.Height -= (height - lineHeight) / 2f;
				}
			}
			else if (run.bjbf().spaceValue > 0)
			{
				// Fonts with larger natural spacing take the spaced height as the run height.
				// bounds moves as above unless this is a one-line text with percentage spacing of
				// exactly 100000.
				float spacedLineHeight = DrawingUtils.CeilingToInt(TextRun2.bjal(run.bjbf(), height));
				sizeF.Height = spacedLineHeight;
				run.bizg.Size = sizeF;
				if (run.bjbf().sizeType != Aspose.Cells.Drawing.Texts.LineSpaceSizeType.Percentage || run.bjbf().spaceValue != 100000 || !fitsOnOneLine)
				{
					if (index == 0)
					{
						if (format.arai() == StringAlignment.Near)
						{
							bounds.Y -= (height - spacedLineHeight) / 2f;
							// Top-aligned text also gets the table offset from GetFontOffset.
							bounds.Y += GetFontOffset(run.bjan().Name, run.bjao(), spacedLineHeight);
						}
						else if (format.arai() == StringAlignment.Center)
						{
							bounds.Y -= (height - spacedLineHeight) / 2f;
						}
					}
					if (index == list.Count - 1 && format.arai() == StringAlignment.Far)
					{
						bounds.Height -= (height - spacedLineHeight) / 2f;
					}
				}
			}
			else if (!run.bjav() && (run.bjan().Name == StringTable.xjd(-301431102) || run.bjan().Name == StringTable.xjd(-301415540) || run.bjan().Name == StringTable.xjd(-301431050) || run.bjan().Name == StringTable.xjd(-301415647)))
			{
				// With no spacing set, four fixed font names take a nonzero shape adjustment as
				// their height.
				float fontAdjustment = GetFontHeightAdjustment(run.bjan());
				if (0f != fontAdjustment)
				{
					sizeF.Height = fontAdjustment;
				}
				run.bizg.Size = sizeF;
			}
		}
	}

	/// <summary>
	/// Spaced line height for a run. With no spacing set, a Points spacing of (int)(size+2)*100 is
	/// used, so 10.5 pt gives 1200. The result is rounded up, but a nonzero GetFontHeightAdjustment
	/// replaces it.
	/// </summary>
	private float GetLineHeight(TextRun2 run, float height)
	{
		LineSpacing spacing = new LineSpacing();
		if (run.bjbf().spaceValue == 0)
		{
			spacing.spaceValue = (int)(run.bjan().Size + 2f) * 100;
			spacing.sizeType = Aspose.Cells.Drawing.Texts.LineSpaceSizeType.Points;
		}
		else
		{
			spacing = run.bjbf();
		}
		float lineHeight = DrawingUtils.CeilingToInt(TextRun2.bjal(spacing, height));
		float fontAdjustment = GetFontHeightAdjustment(run.bjan());
		if (0f == fontAdjustment)
		{
			return lineHeight;
		}
		return fontAdjustment;
	}

	/// <summary>
	/// Replaces each Text run that FontScale.axpu splits into several parts with one run per part.
	/// Parts matching RangePattern get a font of a fixed family name at the same size and style.
	/// The run's original font is also handed to each part through bjam(Font).
	/// </summary>
	private void SplitScriptRuns(ArrayList list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh != TextRunKind.Text)
			{
				continue;
			}
			ArrayList parts = FontScale.axpu(run.bjam());
			if (parts.Count <= 1)
			{
				continue;
			}
			Regex assamesePhonnen = RegexPatterns.RangePattern;
			for (int j = 0; j < parts.Count; j++)
			{
				string text = (string)parts[j];
				Font font = run.bjan();
				if (assamesePhonnen.IsMatch(text))
				{
					font = new Font(StringTable.xjd(-301239073), font.Size, font.Style);
				}
				TextRun2 partRun = new TextRun2(text, font, run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
				partRun.bjam(run.bjan());
				partRun.bjal(run);
				list.Insert(i, partRun);
				i++;
			}
			list.RemoveAt(i);
			i--;
		}
	}

	/// <summary>
	/// Splits Text runs at whitespace boundaries and around wide characters, every piece staying a
	/// Text run. "ab cd" gives "ab", " ", "cd"; "a" + a wide ideograph + "b" gives three runs. A
	/// run with nothing to split is kept unchanged.
	/// </summary>
	private void SplitCjkRuns(ArrayList list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh != TextRunKind.Text || run.bjam() == null || run.bjam().Length <= 0)
			{
				continue;
			}
			string pending = string.Empty;
			bool inWhiteSpace = false;
			bool wasSplit = false;
			for (int j = 0; j < run.bjam().Length; j++)
			{
				char c = run.bjam()[j];
				bool emitted = false;
				if (char.IsWhiteSpace(c))
				{
					if (pending.Length > 0 && !inWhiteSpace)
					{
						emitted = true;
						TextRun2 wordRun = new TextRun2(pending, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
						wordRun.bjal(run);
						list.Insert(i++, wordRun);
						pending = c.ToString();
					}
					inWhiteSpace = true;
				}
				else
				{
					// Wide means the code ranges U+2E80–U+9FFF, U+F900–U+FAFF and U+FF00–U+FFEF;
					// each such character becomes a run of its own.
					bool isWide = (c >= '\u2E80' && c <= '\u9FFF') || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFF00' && c <= '\uFFEF');
					if (pending.Length > 0 && (isWide || inWhiteSpace))
					{
						emitted = true;
						TextRun2 wordRun = new TextRun2(pending, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
						wordRun.bjal(run);
						list.Insert(i++, wordRun);
						pending = c.ToString();
					}
					if (isWide)
					{
						TextRun2 charRun = new TextRun2(c.ToString(), run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
						charRun.bjal(run);
						list.Insert(i++, charRun);
						emitted = true;
						pending = "";
					}
					inWhiteSpace = false;
				}
				if (emitted)
				{
					wasSplit = true;
				}
				else
				{
					pending += c.ToString();
				}
			}
			// The leftover text is emitted only if something was split off before it, so an
			// unsplit run is never duplicated.
			if (pending.Length > 0 && pending.Length < run.bjam().Length)
			{
				TextRun2 tailRun = new TextRun2(pending, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
				tailRun.bjal(run);
				list.Insert(i++, tailRun);
				wasSplit = true;
			}
			if (wasSplit)
			{
				list.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Returns a height override for rectangle and rounded-rectangle shapes only. 0 means no
	/// override to every caller.
	/// </summary>
	private float GetFontHeightAdjustment(Font font)
	{
		float result = 0f;
		if (shapeType == Aspose.Cells.Drawing.AutoShapeType.Rectangle || shapeType == Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle)
		{
			result = TextMetrics.GetFontWidthScale(font.Name, font.Size);
		}
		return result;
	}

	/// <summary>
	/// Extra top offset for one fixed font name inside rectangle shapes. It depends on the line
	/// height truncated to 12 or 32 and on the truncated font size; every other case gives 0.
	/// </summary>
	private float GetFontOffset(string fontName, float size, float lineHeight)
	{
		float result = 0f;
		if ((shapeType == Aspose.Cells.Drawing.AutoShapeType.Rectangle || shapeType == Aspose.Cells.Drawing.AutoShapeType.RoundedRectangle) && fontName == StringTable.xjd(-301358822))
		{
			int fontSize = (int)size;
			switch ((int)lineHeight)
			{
			case 12:
			{
				float[] offsets = new float[17]
				{
					2f, 0f, 3f, -1.5f, -2f, -2f, -4f, -3.5f, -5f, -5.5f,
					-5.5f, -7f, -7.5f, -7.5f, -8f, -8f, -8f
				};
				// For sizes 6 to 22 the table is read at size-6, so size 10 gives -2. Sizes below
				// 6 give 2 and sizes above 22 give -8.
				result = ((fontSize <= 22) ? ((fontSize < 6) ? 2 : offsets[fontSize - 6]) : (-8));
				break;
			}
			case 32:
				if (fontSize < 9)
				{
					result = 6f;
				}
				else if (fontSize < 11)
				{
					result = 5f;
				}
				else if (fontSize < 12)
				{
					result = 2f;
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the longest prefix that fits multiWidth and the rest, found by measuring ever longer
	/// prefixes. "abcd" with 10-pixel characters and a width of 25 gives "ab" and "cd". Both
	/// entries stay null when the whole string measures no wider than multiWidth.
	/// </summary>
	private string[] SplitToWidth(string multiText, float multiWidth, Font fn, bool allowLeadingBreak)
	{
		if (multiText == null || multiText.Length < 1)
		{
			return new string[2] { "", "" };
		}
		string[] array = new string[2];
		if (multiText.Length == 1)
		{
			return new string[2] { multiText, "" };
		}
		for (int i = 1; i <= multiText.Length; i++)
		{
			if (!(DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, multiText.Substring(0, i), fn).Width > multiWidth))
			{
				continue;
			}
			int splitIndex = i - 1;
			if (i > 1)
			{
				// If the last character kept is kinsoku class 2 and leading breaks are not
				// allowed, one more character is held back. With "abcd" cut at 3 this gives a
				// split index of 0, so the whole text moves on.
				int kinsokuClass = TextMetrics.GetKinsokuClass(multiText[i - 2]);
				if (!allowLeadingBreak && kinsokuClass == 2)
				{
					splitIndex = ((i >= 3) ? (i - 3) : 0);
				}
			}
			array[0] = multiText.Substring(0, splitIndex);
			array[1] = multiText.Substring(splitIndex);
			break;
		}
		return array;
	}

	/// <summary>
	/// Places every run by moving a cursor from bounds.Location. It wraps at the right edge,
	/// applies indents and paragraph spacing, and follows kinsoku rules when breaking between East
	/// Asian characters. Runs are split and inserted while the loop runs, and j is stepped back to
	/// retry a run on a new line. Right-to-left reordering comes last.
	/// </summary>
	private void LayoutRuns(ArrayList list)
	{
		// If the first character of the first Text run is at least as wide as the box, no line can
		// hold it, so all characters are stacked vertically instead.
		for (int k = 0; k < list.Count; k++)
		{
			TextRun2 firstText = (TextRun2)list[k];
			if (firstText.bizh == TextRunKind.Text)
			{
				char c = firstText.bjam()[0];
				string strText = c.ToString();
				if (DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, strText, firstText.bjan()).Width >= bounds.Width)
				{
					StackCharacters(list);
					return;
				}
				break;
			}
		}
		// lineHeight holds float.MinValue until a run lands on the line; line advances then fall
		// back to defaultLineHeight or the previous break's height. lineStartWidth is the width
		// available from the indented line start.
		PointF location = bounds.Location;
		float lineStartWidth = bounds.Width;
		float lineHeight = float.MinValue;
		// Limits how many times a run whose first character cannot fit is retried on a new line,
		// so that path cannot loop forever.
		int retryCount = 0;
		for (int j = 0; j < list.Count; j++)
		{
			TextRun2 run = (TextRun2)list[j];
			TextRun2 previous = null;
			if (j > 0)
			{
				previous = (TextRun2)list[j - 1];
			}
			// Y advances only once the next run is reached after a line break. A break with bizr
			// set advances only when its bjbf() spacing is positive.
			if (previous != null && (previous.bizh == TextRunKind.LineBreak || previous.bizs))
			{
				if (previous.bizr)
				{
					if (previous.bjbf().spaceValue > 0)
					{
						location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : previous.bizg.Height);
					}
				}
				else
				{
					location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : previous.bizg.Height);
				}
				lineHeight = float.MinValue;
			}
			// When bjba() changes between runs, the previous run's bjbb() spacing and this run's
			// bjbd() spacing are added to Y, each converted by TextRun2.bjal against that run's
			// height.
			if (previous != null && run.bjba() != previous.bjba() && previous.bjbb().spaceValue > 0)
			{
				float spaceAfter = TextRun2.bjal(previous.bjbb(), previous.bizg.Height);
				location.Y += spaceAfter;
			}
			if (run.bjbd().spaceValue > 0 && previous != null && run.bjba() != previous.bjba())
			{
				float spaceBefore = TextRun2.bjal(run.bjbd(), run.bizg.Height);
				location.Y += spaceBefore;
			}
			// A line break sits at the start of the current line with zero width, and the cursor
			// returns to bounds.X.
			if (run.bizh == TextRunKind.LineBreak)
			{
				run.bizg = new RectangleF(bounds.X, location.Y, 0f, run.bizg.Height);
				location.X = bounds.Location.X;
				run.bizg.Location = location;
				continue;
			}
			if (run.bizh == TextRunKind.Space)
			{
				TextRun2 next = null;
				if (j + 1 < list.Count)
				{
					next = (TextRun2)list[j + 1];
				}
				float startX = location.X;
				if (run.bjar())
				{
					// The next stop is floor((x - origin)/stop) + 1 stops from bounds.X. With
					// origin 0, bounds.X 0, x 100 and stop 96 this gives 192. A stop past the
					// right edge moves the tab to the start of a new line, where it is one stop
					// wide.
					int tabIndex = (int)Math.Floor((location.X - tabOrigin.X) / tabStop) + 1;
					float tabX = bounds.X + (float)tabIndex * tabStop;
					if (tabX < bounds.Right)
					{
						run.bizg.Location = location;
						run.bizg.Size = new SizeF(tabX - location.X, (lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
						location.X = tabX;
						continue;
					}
					location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
					location.X = bounds.X;
					run.bizg.Location = location;
					run.bizg.Size = new SizeF(tabStop, (lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
					location.X = bounds.X + tabStop;
					continue;
				}
				// The first run of a paragraph adds bjbi() plus bjbk() but never moves left of
				// where it started. Any other run at the very start of a line adds bjbi() only.
				if (IsParagraphStart(list, j))
				{
					location.X += run.bjbi() + run.bjbk();
					if (location.X < startX)
					{
						location.X = startX;
					}
				}
				else if (location.X == bounds.X)
				{
					location.X += run.bjbi();
				}
				// A space that fits, or any space while overflowing without wrap, is placed and
				// advances X.
				float spaceRemaining = bounds.Right - location.X;
				if (run.bizg.Size.Width < spaceRemaining || (!wrapsText && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow))
				{
					run.bizg.Location = location;
					location.X += run.bizg.Size.Width;
					if (lineHeight < run.bizg.Size.Height)
					{
						lineHeight = run.bizg.Size.Height;
					}
				}
				else if (spaceRemaining != 0f)
				{
					// A space that does not fit is cut to the remaining room and ends the line. Y
					// is not advanced when a line break follows, since the break will do it.
					run.bizg.Width = spaceRemaining;
					run.bizg.Location = location;
					if (lineHeight < run.bizg.Size.Height)
					{
						lineHeight = run.bizg.Size.Height;
					}
					location.X = bounds.X;
					if (next != null && next.bizh != TextRunKind.LineBreak)
					{
						location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
						lineHeight = float.MinValue;
					}
				}
				else
				{
					// With no room left at all, the space gets zero width and X returns to
					// bounds.X without a Y advance.
					run.bizg.Width = spaceRemaining;
					run.bizg.Location = location;
					location.X = bounds.X;
					lineHeight = float.MinValue;
				}
				continue;
			}
			if (run.bizh != TextRunKind.Text)
			{
				continue;
			}
			TextRun2 following = null;
			if (j + 1 < list.Count)
			{
				following = (TextRun2)list[j + 1];
			}
			float textStartX = location.X;
			// bjaz() runs are placed without wrapping. One character of a following Space run is
			// consumed, or the whole run is removed if it has only one.
			if (run.bjaz())
			{
				if (following != null && following.bizh == TextRunKind.Space)
				{
					if (following.bjam().Length > 1)
					{
						following.bjal(following.bjam().Substring(1, following.bjam().Length - 1));
					}
					else
					{
						list.RemoveAt(j + 1);
						if (j + 1 < list.Count)
						{
							following = (TextRun2)list[j + 1];
						}
					}
				}
				if (run.bjbi() > 0f)
				{
					location.X += run.bjbi();
				}
				if (run.bjbk() > 0f)
				{
					location.X += run.bjbk();
				}
				else if (run.bjbk() < 0f)
				{
					// A negative bjbk() moves back by its own size when that is less than bjbi(),
					// otherwise by bjbi(), so the run never starts left of the line start.
					if (0f - run.bjbk() < run.bjbi())
					{
						location.X += run.bjbk();
					}
					else
					{
						location.X -= run.bjbi();
					}
				}
				run.bizg.Location = location;
				location.X += run.bizg.Size.Width;
				// If the run is narrower than -bjbk(), the next run starts at the hanging
				// position. With bjbi 40 and bjbk -20 the run starts at 20, and a 10-wide run
				// sends the cursor to 40.
				if (run.bjbk() < 0f && run.bizg.Width < 0f - run.bjbk())
				{
					location.X = run.bizg.X - run.bjbk();
				}
				continue;
			}
			// Paragraph and line-start indents as for spaces; lineStartWidth is recomputed from
			// the indented start.
			if (IsParagraphStart(list, j))
			{
				location.X += run.bjbi() + run.bjbk();
				if (location.X < textStartX)
				{
					location.X = textStartX;
				}
				lineStartWidth = bounds.Right - location.X;
			}
			else if (location.X == bounds.X)
			{
				location.X += run.bjbi();
				lineStartWidth = bounds.Right - location.X;
			}
			float remaining = bounds.Right - location.X;
			// This branch handles a run that directly follows text or starts the list, such as the
			// single-character pieces from SplitCjkRuns, where breaks follow kinsoku rules.
			if (previous == null || previous.bizh != TextRunKind.Space)
			{
				bool fits = false;
				if (run.bizg.Size.Width < remaining || (!GetWrapsText() && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow))
				{
					// A bizy run whose first character is kinsoku class 1 must stay with the next
					// Text run. If the two together reach the edge and this is not the line start,
					// the line is closed now and the run is retried on the next line.
					if (run.bizy && following != null && following.bizh == TextRunKind.Text && run.bizg.Size.Width + following.bizg.Size.Width >= remaining && TextMetrics.GetKinsokuClass(run.bjam()[0]) == 1 && location.X != bounds.X && previous != null && previous.bizh != TextRunKind.LineBreak)
					{
						location.X = bounds.X;
						location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
						lineHeight = float.MinValue;
						j--;
						continue;
					}
					fits = true;
				}
				else if (run.bizg.Size.Width > remaining)
				{
					// A run that overflows may still be placed when it may hang past the edge.
					// This is decided from its first character's kinsoku class, the previous run's
					// first character being CJK, and the previous run's last character class.
					bool previousIsCjk = false;
					int previousClass = 0;
					if (previous != null && previous.bizh != TextRunKind.LineBreak && !string.IsNullOrEmpty(previous.bjam()))
					{
						previousIsCjk = TextMetrics.IsCjkCodePoint(previous.bjam()[0]);
						previousClass = TextMetrics.GetKinsokuClass(previous.bjam()[previous.bjam().Length - 1]);
					}
					int runClass = TextMetrics.GetKinsokuClass(run.bjam()[0]);
					if (runClass > 0)
					{
						if (previousIsCjk && run.bizx && runClass == 2)
						{
							fits = true;
						}
						else if (previousIsCjk && following == null)
						{
							fits = true;
						}
						else if (previousIsCjk && following != null && previousClass > 0)
						{
							fits = false;
						}
						else if (previousIsCjk && runClass > 1)
						{
							// A class 2 run after CJK text moves to the next line. Its first
							// character is split into a new run inserted at j, and j -= 2 makes
							// the loop resume at the previous run, which moves down with it.
							if (run.bjam().Length != 1 || !(run.bizg.Width > bounds.Width))
							{
								if (run.bjam().Length > 1)
								{
									char firstChar = run.bjam()[0];
									TextRun2 firstRun = new TextRun2(firstChar.ToString() ?? string.Empty, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
									firstRun.bjal(run);
									firstRun.bizg.Size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, firstRun.bjam(), firstRun.bjan());
									firstRun.bizg.Height = run.bizg.Height;
									list.Insert(j, firstRun);
									run.bjal(run.bjam().Substring(1));
									run.bizg.Width -= firstRun.bizg.Width;
								}
								location.X = bounds.X;
								location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
								lineHeight = float.MinValue;
								j -= 2;
								continue;
							}
						}
						else if (runClass == 2 && j == list.Count - 1)
						{
							fits = true;
						}
					}
				}
				// Placed on this line; a run whose width exactly equals the room left also closes
				// the line.
				if (fits)
				{
					if (lineHeight < run.bizg.Size.Height)
					{
						lineHeight = run.bizg.Size.Height;
					}
					run.bizg.Location = location;
					location.X += run.bizg.Size.Width;
				}
				else if (run.bizg.Size.Width == remaining)
				{
					run.bizg.Location = location;
					if (lineHeight < run.bizg.Size.Height)
					{
						lineHeight = run.bizg.Size.Height;
					}
					location.X += run.bizg.Size.Width;
					location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
					lineHeight = float.MinValue;
				}
				else if (GetAllowsOverflowDown() && j == list.Count - 1)
				{
					// The last run may overflow downward instead of being split when that is
					// allowed.
					run.bizg.Location = location;
					location.X += run.bizg.Width;
				}
				else
				{
					// Away from the line start, a run that is numeric, or is non-East-Asian after
					// East Asian text, moves whole to the next line instead of being split.
					if (remaining != lineStartWidth && previous != null && !previous.bjaz() && ((StartsWithEastAsian(previous.bjam()) && !StartsWithEastAsian(run.bjam())) || IsNumericText(run.bjam())) && location.X != bounds.X)
					{
						location.X = bounds.X;
						lineHeight = ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
						location.Y += lineHeight;
						lineHeight = float.MinValue;
						j--;
						continue;
					}
					// Otherwise the run is split at the room left. If nothing fits, at least one
					// character is forced onto this line so the loop makes progress.
					string[] parts = SplitToWidth(run.bjam(), remaining, run.bjan(), run.bizx);
					if (parts.Length == 2 && parts[0] == "" && parts[1].Equals(run.bjam()))
					{
						parts[0] = run.bjam().Substring(0, 1);
						parts[1] = run.bjam().Substring(1);
					}
					TextRun2 head = new TextRun2(parts[0], run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					head.bjal(run);
					SizeF headSize = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, head.bjam(), head.bjan());
					// If the head is empty, or is one character wider than the room by over half a
					// pixel that would still fit a full line, the whole run wraps and is retried.
					// When wrapping is off it is left at the cursor.
					if (head.bjam() == "" || (head.bjam().Length == 1 && (double)headSize.Width > (double)remaining + 0.5 && headSize.Width <= bounds.Width))
					{
						if (GetWrapsText())
						{
							location.X = bounds.X;
							location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
							lineHeight = float.MinValue;
							if (retryCount < list.Count)
							{
								retryCount++;
								j--;
							}
						}
						else
						{
							run.bizg.Location = location;
						}
						continue;
					}
					// The head is inserted before the run and keeps the run's height. The run
					// keeps the rest of the text, and its width drops by the head's width without
					// being measured again.
					head.bizg = new RectangleF(location, new SizeF(headSize.Width, run.bizg.Height));
					list.Insert(j, head);
					run.bjal(parts[1]);
					run.bizg.Width -= head.bizg.Width;
					if (lineHeight < head.bizg.Size.Height)
					{
						lineHeight = head.bizg.Size.Height;
					}
					if (GetWrapsText())
					{
						location.X = bounds.X;
						location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
						lineHeight = float.MinValue;
					}
					else
					{
						location.X += head.bizg.Width;
						run.bizg.Location = location;
					}
					// After the insert the run sits at j+1; an empty or zero-width remainder is
					// removed there.
					if (run.bjam() == "" || run.bizg.Width == 0f)
					{
						list.RemoveAt(j + 1);
					}
				}
				continue;
			}
			// A run that follows a space starts a word. Following Text runs are added to it until
			// a non-text run, a CJK ideograph or katakana start, or the width passes the room
			// left.
			if (run.bizg.Size.Width <= remaining || (!wrapsText && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow))
			{
				float wordWidth = run.bizg.Size.Width;
				int end = j + 1;
				for (; end < list.Count && following.bizh == TextRunKind.Text; end++)
				{
					following = (TextRun2)list[end];
					if (following.bizh != TextRunKind.Text || StartsWithCjkIdeograph(following.bjam()) || StartsWithKatakana(following.bjam()))
					{
						break;
					}
					wordWidth += following.bizg.Size.Width;
					if (wordWidth > remaining)
					{
						break;
					}
				}
				// The whole word fits and is placed run by run; j is left on its last run.
				if (wordWidth < remaining || (!wrapsText && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow))
				{
					while (j < end)
					{
						following = (TextRun2)list[j];
						following.bizg.Location = location;
						if (lineHeight < following.bizg.Size.Height)
						{
							lineHeight = following.bizg.Size.Height;
						}
						location.X += following.bizg.Size.Width;
						j++;
					}
					j--;
					continue;
				}
				// A word exactly as wide as the room left is placed, and Y advances by its last
				// run's height.
				if (wordWidth == remaining)
				{
					for (; j < end; j++)
					{
						following = (TextRun2)list[j];
						following.bizg.Location = location;
						if (lineHeight < following.bizg.Size.Height)
						{
							lineHeight = following.bizg.Size.Height;
						}
						location.X += following.bizg.Size.Width;
					}
					j--;
					location.Y += following.bizg.Size.Height;
					lineHeight = float.MinValue;
				}
				else if (location.X - run.bjbi() == bounds.X)
				{
					// A word longer than a whole line at the line start is placed run by run. The
					// run that overflows is split against the full bounds width, and its head
					// stays on this line.
					for (; j < end; j++)
					{
						following = (TextRun2)list[j];
						remaining -= following.bizg.Size.Width;
						if (remaining < 0f)
						{
							if (location.X - run.bjbi() == bounds.X)
							{
								string[] wordParts = SplitToWidth(following.bjam(), bounds.Width, following.bjan(), following.bizx);
								TextRun2 wordHead = new TextRun2(wordParts[0], following.bjan(), following.bjap(), following.bjaq(), TextRunKind.Text, run.bjal());
								wordHead.bjal(run);
								SizeF wordSize = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, following.bjam(), following.bjan());
								if (wordHead.bjam() == "" || (wordHead.bjam().Length == 1 && (double)wordSize.Width > (double)remaining + 0.5 && wordSize.Width <= bounds.Width))
								{
									if (GetWrapsText())
									{
										location.X = bounds.X;
										location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
										lineHeight = float.MinValue;
										j--;
									}
								}
								else
								{
									wordHead.bizg = new RectangleF(location, wordSize);
									list.Insert(j, wordHead);
									following.bjal(wordParts[1]);
									following.bizg.Size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, following.bjam(), following.bjan());
									if (lineHeight < following.bizg.Size.Height)
									{
										lineHeight = following.bizg.Size.Height;
									}
									location.X = bounds.X;
									location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
									lineHeight = float.MinValue;
								}
							}
							else
							{
								location.X = bounds.X;
								location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
								lineHeight = float.MinValue;
								break;
							}
						}
						following.bizg.Location = location;
						if (lineHeight < following.bizg.Size.Height)
						{
							lineHeight = following.bizg.Size.Height;
						}
						location.X += following.bizg.Size.Width;
					}
					j--;
				}
				else
				{
					// A word that fits no line but is not at the line start moves to a new line
					// and is retried there.
					location.X = bounds.X;
					location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
					lineHeight = float.MinValue;
					j--;
				}
				continue;
			}
			// A single run that does not fit goes to a new indented line. If it still does not fit
			// there, it is split: the head stays, and the remeasured remainder is handled on the
			// next pass.
			location.X = bounds.X + run.bjbi();
			location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
			lineHeight = run.bizg.Size.Height;
			remaining = bounds.Right - location.X;
			if (run.bizg.Size.Width < remaining || (!wrapsText && GetHorizontalOverflow() == Aspose.Cells.Drawing.TextOverflowType.Overflow))
			{
				run.bizg.Location = location;
				location.X += run.bizg.Size.Width;
				continue;
			}
			if (run.bizg.Size.Width == remaining)
			{
				run.bizg.Location = location;
				location.X = bounds.X;
				location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
				lineHeight = float.MinValue;
				continue;
			}
			string[] newLineParts = SplitToWidth(run.bjam(), remaining, run.bjan(), run.bizx);
			if (newLineParts.Length == 2 && newLineParts[0] == "" && newLineParts[1].Equals(run.bjam()))
			{
				newLineParts[0] = run.bjam().Substring(0, 1);
				newLineParts[1] = run.bjam().Substring(1);
			}
			TextRun2 newLineHead = new TextRun2(newLineParts[0], run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
			newLineHead.bjal(run);
			SizeF newLineSize = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, newLineHead.bjam(), newLineHead.bjan());
			if (newLineHead.bjam().Length == 1 && (double)newLineSize.Width > (double)remaining + 0.5 && newLineSize.Width <= bounds.Width)
			{
				location.X = bounds.X;
				location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
				lineHeight = float.MinValue;
				j--;
			}
			else
			{
				newLineHead.bizg = new RectangleF(location, newLineSize);
				list.Insert(j, newLineHead);
				run.bjal(newLineParts[1]);
				run.bizg.Size = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, run.bjam(), run.bjan());
				if (lineHeight < newLineHead.bizg.Size.Height)
				{
					lineHeight = newLineHead.bizg.Size.Height;
				}
				location.X = bounds.X;
				location.Y = location.Y + ((lineHeight != float.MinValue) ? lineHeight : defaultLineHeight);
				lineHeight = float.MinValue;
			}
		}
		// Right-to-left order is applied only after every run has its final position.
		ApplyRightToLeftLines(list);
	}

	/// <summary>
	/// Puts every character in a column at bounds.X, each below the last by its own measured
	/// height. Line breaks add defaultLineHeight with a zero rectangle, and characters equal to a
	/// fixed string are dropped.
	/// </summary>
	private void StackCharacters(ArrayList list)
	{
		ArrayList stacked = new ArrayList();
		PointF location = bounds.Location;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh == TextRunKind.LineBreak)
			{
				run.bizg = new RectangleF(location.X, location.Y, 0f, 0f);
				stacked.Add(run);
				location.Y += defaultLineHeight;
				continue;
			}
			for (int j = 0; j < run.bjam().Length; j++)
			{
				string text = run.bjam()[j].ToString();
				if (!(text == StringTable.xjd(-301352415)))
				{
					TextRun2 charRun = new TextRun2(text, run.bjan(), run.bjap(), run.bjaq(), TextRunKind.Text, run.bjal());
					charRun.bjal(run);
					SizeF sizeF = DrawingUtils.MeasureTextAntiAlias(graphics, antiAlias, charRun.bjam(), charRun.bjan());
					charRun.bizg = new RectangleF(location, sizeF);
					stacked.Add(charRun);
					location.Y += sizeF.Height;
				}
			}
		}
		list.Clear();
		for (int k = 0; k < stacked.Count; k++)
		{
			list.Add(stacked[k]);
		}
	}

	/// <summary>
	/// True for the first run, or when bjba() differs from the nearest earlier run that is not a
	/// line break. If every earlier run is a break, the break at index 0 is compared.
	/// </summary>
	private bool IsParagraphStart(ArrayList list, int index)
	{
		TextRun2 run = (TextRun2)list[index];
		if (index == 0)
		{
			return true;
		}
		TextRun2 previous = null;
		for (int i = index - 1; i >= 0; i--)
		{
			previous = (TextRun2)list[i];
			if (previous.bizh != TextRunKind.LineBreak)
			{
				break;
			}
		}
		if (previous != null && previous.bjba() != run.bjba())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Justifies each line, found by a rise in Y, and the final line too. Leading and trailing
	/// spaces are removed from the width and space count. The rest of bounds.Width is shared evenly
	/// among the inner spaces. A 200-wide box with 150 of content and two inner spaces gives each
	/// 25 extra. Only Text runs get a new X.
	/// </summary>
	private void JustifyRuns(ArrayList list)
	{
		float lineWidth = 0f;
		int lineStart = 0;
		int spaceCount = 0;
		float lastY = float.MaxValue;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh == TextRunKind.LineBreak)
			{
				continue;
			}
			if (run.bizg.Y > lastY)
			{
				for (int k = i - 1; k > lineStart; k--)
				{
					TextRun2 trailing = (TextRun2)list[k];
					if (trailing.bizh == TextRunKind.Text)
					{
						break;
					}
					if (trailing.bizh == TextRunKind.Space)
					{
						lineWidth -= trailing.bizg.Size.Width;
						spaceCount--;
					}
				}
				for (int k = lineStart; k < i; k++)
				{
					TextRun2 leading = (TextRun2)list[k];
					if (leading.bizh == TextRunKind.Text)
					{
						break;
					}
					if (leading.bizh == TextRunKind.Space)
					{
						lineWidth -= leading.bizg.Size.Width;
						spaceCount--;
					}
				}
				// Leading spaces before the first text only push x along; each later space adds
				// its width plus the extra share.
				float extraSpace = (bounds.Width - lineWidth) / (float)spaceCount;
				bool textSeen = false;
				float x = bounds.X;
				for (int k = lineStart; k < i; k++)
				{
					TextRun2 lineRun = (TextRun2)list[k];
					if (lineRun.bizh == TextRunKind.Space && !textSeen)
					{
						x += lineRun.bizg.Size.Width;
					}
					else if (lineRun.bizh == TextRunKind.Text)
					{
						textSeen = true;
						lineRun.bizg.X = x;
						x += lineRun.bizg.Size.Width;
					}
					else if (lineRun.bizh == TextRunKind.Space)
					{
						x += lineRun.bizg.Size.Width + extraSpace;
					}
				}
				spaceCount = 0;
				lineWidth = 0f;
				lineStart = i;
			}
			if (run.bizh == TextRunKind.Space)
			{
				spaceCount++;
			}
			lineWidth += run.bizg.Size.Width;
			lastY = run.bizg.Y;
		}
		// The last line has no following Y rise, so it gets the same treatment after the loop.
		for (int k = list.Count - 1; k > lineStart; k--)
		{
			TextRun2 trailing = (TextRun2)list[k];
			if (trailing.bizh == TextRunKind.Text)
			{
				break;
			}
			if (trailing.bizh == TextRunKind.Space)
			{
				lineWidth -= trailing.bizg.Size.Width;
				spaceCount--;
			}
		}
		for (int k = lineStart; k < list.Count; k++)
		{
			TextRun2 leading = (TextRun2)list[k];
			if (leading.bizh == TextRunKind.Text)
			{
				break;
			}
			if (leading.bizh == TextRunKind.Space)
			{
				lineWidth -= leading.bizg.Size.Width;
				spaceCount--;
			}
		}
		float lastExtraSpace = (bounds.Width - lineWidth) / (float)spaceCount;
		bool lastTextSeen = false;
		float lastX = bounds.X;
		for (int k = lineStart; k < list.Count; k++)
		{
			TextRun2 lineRun = (TextRun2)list[k];
			if (lineRun.bizh == TextRunKind.Space && !lastTextSeen)
			{
				lastX += lineRun.bizg.Size.Width;
			}
			else if (lineRun.bizh == TextRunKind.Text)
			{
				lastTextSeen = true;
				lineRun.bizg.X = lastX;
				lastX += lineRun.bizg.Size.Width;
			}
			else if (lineRun.bizh == TextRunKind.Space)
			{
				lastX += lineRun.bizg.Size.Width + lastExtraSpace;
			}
		}
	}

	/// <summary>
	/// Spreads the runs of each wrapped line across the box. Trailing spaces are removed from the
	/// list and the last Text run is pushed flush right. Other runs are widened and laid edge to
	/// edge to fill the gap. Lines ended by a line break while narrower than the box, and the final
	/// line, are left as placed.
	/// </summary>
	private void DistributeRuns(ArrayList list)
	{
		float lineWidth = 0f;
		int lineStart = 0;
		int runCount = 0;
		float lastY = float.MaxValue;
		bool active = true;
		for (int i = 0; i < list.Count; i++)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh != TextRunKind.LineBreak)
			{
				if (run.bizg.Y > lastY & active)
				{
					// extraSpace = (lastTextX - firstX - lineWidth)/runCount. It is used only if
					// the last text had a gap of more than 0.1 to the right edge and the share is
					// positive; with a single run, the first run is shifted instead.
					float rightGap = 0f;
					float lastTextX = 0f;
					for (int j = i - 1; j > lineStart; j--)
					{
						TextRun2 trailing = (TextRun2)list[j];
						if (trailing.bizh == TextRunKind.Text)
						{
							rightGap = bounds.Right - trailing.bizg.Right;
							trailing.bizg.X = bounds.Right - trailing.bizg.Width;
							lineWidth -= trailing.bizg.Size.Width;
							runCount--;
							lastTextX = trailing.bizg.X;
							break;
						}
						if (trailing.bizh == TextRunKind.Space)
						{
							lineWidth -= trailing.bizg.Size.Width;
							runCount--;
							list.RemoveAt(j);
							i--;
						}
					}
					float firstX = ((TextRun2)list[lineStart]).bizg.X;
					float extraSpace = (lastTextX - firstX - lineWidth) / (float)runCount;
					if (rightGap > 0.1f && runCount > 0 && extraSpace > 0f)
					{
						TextRun2 firstRun = (TextRun2)list[lineStart];
						if (runCount == 1)
						{
							firstRun.bizg.X += extraSpace;
						}
						else
						{
							firstRun.bizg.Width += extraSpace;
							float x = firstRun.bizg.Right;
							for (int k = lineStart + 1; k < i - 1; k++)
							{
								TextRun2 lineRun = (TextRun2)list[k];
								lineRun.bizg.X = x;
								lineRun.bizg.Width += extraSpace;
								x = lineRun.bizg.Right;
							}
						}
					}
					runCount = 0;
					lineWidth = 0f;
					lineStart = i;
				}
				// active is turned back on only after the transition check, so the line that
				// follows a line break is never distributed from that break.
				if ((double)lineWidth == 0.0)
				{
					active = true;
				}
				// bjaz() runs are skipped by moving lineStart past them, and their width is not
				// counted.
				if (run.bjaz())
				{
					lineStart++;
				}
				else
				{
					runCount++;
					lineWidth += run.bizg.Size.Width;
				}
				lastY = run.bizg.Y;
			}
			else if ((double)lineWidth < (double)bounds.Width)
			{
				active = false;
				lineWidth = 0f;
				runCount = 0;
				lineStart = i + 1;
			}
		}
	}

	/// <summary>
	/// Finds the widest line, skipping line breaks and the spaces that end each line, and shifts
	/// every non-break run by half the free width. A 200-wide box with a widest line of 120 moves
	/// all runs by 40; the flag argument is not read.
	/// </summary>
	private void CenterBlock(ArrayList list, bool flag)
	{
		float lineWidth = 0f;
		float maxWidth = 0f;
		float lastY = float.MaxValue;
		for (int i = list.Count - 1; i > -1; i--)
		{
			TextRun2 run = (TextRun2)list[i];
			if (run.bizh == TextRunKind.LineBreak || (0f == lineWidth && run.bizh == TextRunKind.Space))
			{
				continue;
			}
			if (run.bizg.Y < lastY)
			{
				if (lineWidth > maxWidth)
				{
					maxWidth = lineWidth;
				}
				lineWidth = 0f;
				if (run.bizh == TextRunKind.Space)
				{
					lastY = run.bizg.Y;
					continue;
				}
			}
			lineWidth += run.bizg.Size.Width;
			lastY = run.bizg.Y;
		}
		if (lineWidth > maxWidth)
		{
			maxWidth = lineWidth;
		}
		float offset = (bounds.Width - maxWidth) / 2f;
		for (int j = 0; j < list.Count; j++)
		{
			TextRun2 run = (TextRun2)list[j];
			if (run.bizh != TextRunKind.LineBreak)
			{
				run.bizg.X += offset;
			}
		}
	}

	/// <summary>
	/// Index of a fixed string in text, or -1 for null or when absent.
	/// </summary>
	private int FindBreakIndex(string text)
	{
		if (text == null)
		{
			return -1;
		}
		return text.IndexOf(StringTable.xjd(-301378435), 0);
	}

	/// <summary>
	/// The bounds are exclusive, so the two end codes themselves return false; "1" and "" return
	/// false.
	/// </summary>
	private bool StartsWithCjkIdeograph(string text)
	{
		if (text == "1" || text == "")
		{
			return false;
		}
		if (text[0] > 19968 && text[0] < 40869)
		{
			return true;
		}
		return false;
	}

	private bool StartsWithKatakana(string text)
	{
		if (text == "1" || text == "")
		{
			return false;
		}
		if (text[0] > 12449 && text[0] < 12538)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the first character code lies strictly inside any of the listed ranges; "1" and ""
	/// return false.
	/// </summary>
	private bool StartsWithEastAsian(string text)
	{
		if (text == "1" || text == "")
		{
			return false;
		}
		if ((text[0] > 19968 && text[0] < 40959) || (text[0] > 13312 && text[0] < 19903) || (text[0] > 131072 && text[0] < 173791) || (text[0] > 173824 && text[0] < 177983) || (text[0] > 177984 && text[0] < 178207) || (text[0] > 178208 && text[0] < 183983) || (text[0] > 183984 && text[0] < 191471) || (text[0] > 12352 && text[0] < 12447) || (text[0] > 12448 && text[0] < 12543) || (text[0] > 44032 && text[0] < 55215) || (text[0] > 12592 && text[0] < 12687))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Cuts anything after the last digit and asks DoubleFormatter.stv whether the rest is numeric,
	/// so "12.5%" is tested as "12.5". Text with no digits is tested whole.
	/// </summary>
	private bool IsNumericText(string text)
	{
		bool result = false;
		string str = text;
		for (int i = text.Length - 1; i > -1; i--)
		{
			if (text[i] >= '0' && text[i] <= '9')
			{
				str = text.Substring(0, i + 1);
				break;
			}
		}
		if (DoubleFormatter.stv(str))
		{
			result = true;
		}
		return result;
	}
}
