/*
 * Groups text fragments from DrawText into runs, lines and blocks by comparing their bounds, and
 * emits each finished block to the canvas writer. DrawText either joins a fragment to the open
 * line, or closes that line and offers it to the current block, starting a new block when the line
 * is rejected. BeginText flushes the block and any open line. SetFont must precede DrawText,
 * because every run keeps the current font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
sealed class TextFlowBuilder2 : IDrawingContext
{
	private ICanvasWriter canvas;
	private bool lineOpen;
	private TextBlock currentBlock;
	private FontSpec currentFont;
	private TextLine currentLine;
	/// <summary>
	/// Bounds of the last fragment, widened by joined fragments, from which the next fragment's gap
	/// and row are measured.
	/// </summary>
	private RectangleF lastBounds = RectangleF.Empty;
	public TextFlowBuilder2(ICanvasWriter writer)
	{
		canvas = writer;
	}
	public void BeginPage(float x, float y)
	{
		canvas.BeginPage(x, y);
		lineOpen = false;
		currentBlock = new TextBlock();
		lastBounds = RectangleF.Empty;
	}
	public void BeginText()
	{
		if (currentBlock != null)
		{
			currentBlock.Flush(canvas);
		}
		// An open line is emitted as a block of its own after the current block, so its text is
		// not dropped at a text boundary.
		if (currentLine != null)
		{
			currentBlock = new TextBlock();
			currentBlock.TryAddLine(currentLine);
			currentBlock.Flush(canvas);
			currentLine = null;
			lineOpen = false;
		}
		currentBlock = new TextBlock();
		canvas.ClosePath();
	}
	public void SetFont(FontData2 font, float size, FontStyle style, string name)
	{
		currentFont = new FontSpec(font, size, style, name);
	}
	public void EndText()
	{
	}
	public void ShowText(string text)
	{
	}
	public void Fill()
	{
	}
	public void DrawText(RectangleF bounds, ColorValue6 color, string text)
	{
		float gap = bounds.Left - lastBounds.Right;
		bool joined = false;
		float offset = 0f;
		float spacing;
		bool sameRow = TextBlockGeometry.VerticalOverlapRatio(lastBounds, bounds) > 0.5f;
		offset = 0f;
		if (sameRow)
		{
			// Example: with space width 3 and last right edge 100, a fragment starting at 98 has
			// gap -2, which is above -3. It joins with a leading space and an offset of -5.
			if (gap > 0f - currentFont.GetSpaceWidth())
			{
				joined = true;
				gap -= currentFont.GetSpaceWidth();
				text = " " + text;
				offset = gap;
			}
		}
		if (lineOpen && !joined)
		{
			if (!currentBlock.TryAddLine(currentLine))
			{
				RectangleF lineBounds = currentLine.GetBounds();
				spacing = lineBounds.Height;
				// Spacing defaults to the line's height. When the line's horizontal overlap ratio
				// with the old block exceeds 0.6, the distance from the block's bottom to the
				// line's top is used instead if it is under 100.
				if (TextBlockGeometry.HorizontalOverlapRatio(currentBlock.GetBounds(), currentLine.GetBounds()) > 0.6f)
				{
					RectangleF nextBounds = currentLine.GetBounds();
					float distance = nextBounds.Top - currentBlock.GetBounds().Bottom;
					if (distance < 100f)
					{
						spacing = distance;
					}
				}
				currentBlock.Flush(canvas);
				currentBlock = new TextBlock();
				currentBlock.TryAddLine(currentLine);
				currentBlock.SetSpacing(spacing);
			}
			currentLine = null;
			lineOpen = false;
		}
		if (!lineOpen)
		{
			currentLine = new TextLine();
			lineOpen = true;
		}
		currentLine.AddRun(new TextRun(currentFont, color, bounds, offset, text));
		if (joined)
		{
			lastBounds = RectangleF.Union(lastBounds, bounds);
		}
		else
		{
			lastBounds = bounds;
		}
	}
	public void DrawImage(ImageElement5 image, string name)
	{
		canvas.DrawImage(10f, 10f, image, name);
	}
	private sealed class TextRun
	{
		private FontSpec font;
		private ColorValue6 color;
		private string text;
		private RectangleF bounds;
		private float offset;
		public TextRun(FontSpec font, ColorValue6 color, RectangleF bounds, float offset, string text)
		{
			this.font = font;
			this.color = color;
			this.text = text;
			this.bounds = bounds;
			this.offset = offset;
		}
		public string GetText()
		{
			return text;
		}
		public RectangleF GetBounds()
		{
			return bounds;
		}
		public FontSpec GetFont()
		{
			return font;
		}
		public float GetOffset()
		{
			return offset;
		}
		public void SetOffset(float value)
		{
			offset = value;
		}
		public void Draw(ICanvasWriter writer)
		{
			writer.DrawText(font.GetFontFace(), font.GetName(), font.GetSize(), font.GetStyle(), color, offset, text);
		}
	}
	private sealed class FontSpec
	{
		private FontData2 fontFace;
		private float size;
		private FontStyle style;
		private float spaceWidth;
		private string name;
		public FontSpec(FontData2 fontFace, float size, FontStyle style, string name)
		{
			this.fontFace = fontFace;
			this.size = size;
			this.style = style;
			this.name = name;
			// When the font reports no width for a space, half the width of 'A' is used, e.g. 10
			// gives 5, so join and alignment tolerances keep a usable size.
			spaceWidth = fontFace.GetCharWidth(' ', size);
			if (spaceWidth == 0f)
			{
				spaceWidth = fontFace.GetCharWidth('A', size) * 0.5f;
			}
		}
		public float GetSpaceWidth()
		{
			return spaceWidth;
		}
		public FontData2 GetFontFace()
		{
			return fontFace;
		}
		public float GetSize()
		{
			return size;
		}
		public FontStyle GetStyle()
		{
			return style;
		}
		public string GetName()
		{
			return name;
		}
	}
	private sealed class TextLine
	{
		private List<TextRun> runs = new List<TextRun>();
		private RectangleF bounds = RectangleF.Empty;
		public RectangleF GetBounds()
		{
			return bounds;
		}
		public float GetTrailingSpace()
		{
			if (runs.Count == 0)
			{
				return 0f;
			}
			return runs[runs.Count - 1].GetFont().GetSpaceWidth();
		}
		public void AddRun(TextRun run)
		{
			runs.Add(run);
			// The first run sets the bounds directly, because a union with the empty rectangle
			// would stretch them to the origin.
			if (bounds.IsEmpty)
			{
				bounds = run.GetBounds();
			}
			else
			{
				bounds = RectangleF.Union(bounds, run.GetBounds());
			}
		}
		public void Render(ICanvasWriter writer, RectangleF blockBounds)
		{
			RectangleF runBounds = default(RectangleF);
			writer.EndPath();
			for (int i = 0; i < runs.Count; i++)
			{
				TextRun run = runs[i];
				// Only the first run's offset is rewritten, to its indent from the block's left
				// edge. Later runs keep the offsets set when they were joined.
				if (i == 0)
				{
					runBounds = run.GetBounds();
					run.SetOffset(runBounds.Left - blockBounds.Left);
				}
				run.Draw(writer);
			}
			// The writer then receives how far this line stops short of the block's right edge.
			writer.SetLineWidth(blockBounds.Right - GetBounds().Right);
		}
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (TextRun item in runs)
			{
				stringBuilder.Append(item.GetText());
			}
			return stringBuilder.ToString();
		}
	}
	private sealed class TextBlock
	{
		private List<TextLine> lines = new List<TextLine>();
		private RectangleF bounds = RectangleF.Empty;
		private float spacing;
		/// <summary>
		/// Expected distance between line bottoms. It is set when a second line is accepted, or set
		/// to the first line's height when the second is rejected.
		/// </summary>
		private float lineGap;
		public RectangleF GetBounds()
		{
			return bounds;
		}
		public void SetSpacing(float value)
		{
			spacing = value;
		}
		public bool TryAddLine(TextLine line)
		{
			RectangleF lastBounds;
			if (lines.Count == 0)
			{
				lines.Add(line);
				bounds = line.GetBounds();
				return true;
			}
			TextLine last = lines[lines.Count - 1];
			RectangleF lineBounds = line.GetBounds();
			float bottom = lineBounds.Bottom;
			lastBounds = last.GetBounds();
			float gap = bottom - lastBounds.Bottom;
			float rightDiff = System.Math.Abs(lines[0].GetBounds().Right - line.GetBounds().Right);
			float leftDiff;
			RectangleF previousBounds = last.GetBounds();
			leftDiff = previousBounds.Left - line.GetBounds().Left;
			// A line is accepted only when every test passes. Its right edge must be within two
			// space widths of the first line's right edge, or left of the previous line's. Its
			// left edge must be within four space widths of the previous one, or, for the second
			// line, at or left of it. Past the second line, the gap to lineGap min/max ratio must
			// exceed 0.9. The gap must be under 1.5 line heights, and the min/max height ratio
			// above 0.9.
			if (rightDiff <= line.GetTrailingSpace() * 2f || last.GetBounds().Right > line.GetBounds().Right)
			{
				if (lines.Count == 1 && leftDiff >= 0f || System.Math.Abs(leftDiff) <= line.GetTrailingSpace() * 4f)
				{
					// Example: with lineGap 14, a gap of 13 gives about 0.93 and passes, while 12
					// gives about 0.86 and fails.
					if (lines.Count == 1 || System.Math.Min(gap, lineGap) / System.Math.Max(gap, lineGap) > 0.9f)
					{
						if (gap / line.GetBounds().Height < 1.5f)
						{
							RectangleF currentBounds = line.GetBounds();
							if (System.Math.Min(currentBounds.Height, last.GetBounds().Height) / System.Math.Max(line.GetBounds().Height, last.GetBounds().Height) > 0.9f)
							{
								if (lines.Count == 1)
								{
									RectangleF newBounds = line.GetBounds();
									float newBottom = newBounds.Bottom;
									lastBounds = last.GetBounds();
									lineGap = newBottom - lastBounds.Bottom;
								}
								bounds = RectangleF.Union(bounds, line.GetBounds());
								lines.Add(line);
								return true;
							}
						}
					}
				}
			}
			if (lines.Count == 1)
			{
				RectangleF firstBounds = last.GetBounds();
				lineGap = firstBounds.Height;
			}
			return false;
		}
		public void Flush(ICanvasWriter writer)
		{
			// An empty block writes nothing. Otherwise the writer gets spacing, width and line
			// gap, then each line rendered against the block bounds, then Stroke, and the lines
			// are cleared.
			if (lines.Count != 0)
			{
				writer.CurveTo(spacing, bounds.Width, lineGap);
				foreach (TextLine item in lines)
				{
					item.Render(writer, bounds);
				}
				writer.Stroke();
				lines.Clear();
			}
		}
	}
}
