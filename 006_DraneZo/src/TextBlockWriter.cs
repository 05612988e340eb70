/*
 * Turns positioned text fragments into runs, lines and blocks, and writes each block to a
 * PageWriter with its leading, width, line spacing and per-line offsets. ShowTextInRect is the
 * main path. It either joins a fragment to the open line, or closes that line and tries to add it
 * to the current block, rendering the block once a line does not fit. SetPosition and BeginText
 * flush pending lines and blocks. SetFont must be called before the first ShowTextInRect, because
 * gaps are measured in the current font's space width.
 */
using System;

internal sealed class TextBlockWriter : ITextRenderer
{
    private PageWriter writer;

    private bool lineOpen;

    private TextBlockWriter.TextBlock currentBlock;

    private TextBlockWriter.FontSettings currentFont;

    private TextBlockWriter.TextLine currentLine;

    /// <summary>
    /// Bounds of the last fragment, or of the fragments joined on the current line; starts empty.
    /// </summary>
    private System.Drawing.RectangleF lastBounds = System.Drawing.RectangleF.Empty;

    public TextBlockWriter(PageWriter writer)
    {
        this.writer = writer;
    }

    /// <summary>
    /// Renders the current block, then renders the open line as a block of its own, moves the
    /// writer, and starts an empty block that line closing in ShowTextInRect relies on.
    /// </summary>
    public void SetPosition(float x, float y)
    {
        if (currentBlock != null)
        {
            currentBlock.Render(writer);
        }
        if (lineOpen && currentLine != null)
        {
            TextBlockWriter.TextBlock lineBlock = new TextBlockWriter.TextBlock();
            lineBlock.TryAddLine(currentLine);
            lineBlock.Render(writer);
        }
        currentLine = null;
        writer.SetPosition(x, y);
        lineOpen = false;
        currentBlock = new TextBlockWriter.TextBlock();
    }

    /// <summary>
    /// Flushes like SetPosition but leaves currentBlock null, so SetPosition must run before
    /// ShowTextInRect closes a line.
    /// </summary>
    public void BeginText()
    {
        if (currentBlock != null)
        {
            currentBlock.Render(writer);
        }
        if (currentLine != null)
        {
            currentBlock = new TextBlockWriter.TextBlock();
            currentBlock.TryAddLine(currentLine);
            currentBlock.Render(writer);
        }
        currentBlock = null;
        currentLine = null;
        lineOpen = false;
        writer.BeginText();
    }

    public void SetFont(ItemSettings face, float size, System.Drawing.FontStyle style, string fontName)
    {
        currentFont = new TextBlockWriter.FontSettings(face, size, style, fontName);
    }

    public void EndText()
    {
    }

    public void ShowText(string text)
    {
    }

    public void NewLine()
    {
    }

    public void ShowTextInRect(System.Drawing.RectangleF rect, ColorValue9 color, string text)
    {
        float offset = 0f;
        float single = rect.Left - lastBounds.Right;
        bool flag = false;
        // A fragment joins the previous one when more than half of it overlaps vertically and its
        // left edge lies less than one space width left of the previous right edge, however far
        // right it is. With space width 3 and previous right edge 50, a left edge of 52 gives a
        // gap of 2, which passes, and an offset of 2 - 3 = -1 after the StringDecoder2 prefix; a
        // left edge of 40 gives -10 and starts a new line.
        bool flag1 = LayoutMath.VerticalOverlapRatio(lastBounds, rect) > 0.5f;
        if (flag1 && single > -currentFont.SpaceWidth())
        {
            flag = true;
            single = single - currentFont.SpaceWidth();
            text = StringDecoder2.GetString(1580706615) + text;
            offset = single;
        }
        if (lineOpen && !flag)
        {
            if (!currentBlock.TryAddLine(currentLine))
            {
                System.Drawing.RectangleF rectangleF = currentLine.Bounds();
                float height = rectangleF.Height;
                // Leading defaults to the line height. When more than 60% of the line overlaps the
                // block horizontally, the gap from block bottom to line top is used instead if it
                // is under 100; for example, a block bottom of 200 and a line top of 230 give 30.
                if (LayoutMath.HorizontalOverlapRatio(currentBlock.Bounds(), currentLine.Bounds()) > 0.6f)
                {
                    rectangleF = currentLine.Bounds();
                    float top = rectangleF.Top;
                    rectangleF = currentBlock.Bounds();
                    float bottom = top - rectangleF.Bottom;
                    if (bottom < 100f)
                    {
                        height = bottom;
                    }
                }
                currentBlock.Render(writer);
                currentBlock = new TextBlockWriter.TextBlock();
                currentBlock.TryAddLine(currentLine);
                currentBlock.SetLeading(height);
            }
            currentLine = null;
            lineOpen = false;
        }
        if (!lineOpen)
        {
            // currentLine exists only while lineOpen is true; the two are cleared and set
            // together.
            currentLine = new TextBlockWriter.TextLine();
            lineOpen = true;
        }
        currentLine.AddRun(new TextBlockWriter.TextRun(currentFont, color, rect, offset, text));
        // Joined fragments widen lastBounds, so the next gap is measured from the whole joined
        // text.
        if (flag)
        {
            lastBounds = System.Drawing.RectangleF.Union(lastBounds, rect);
            return;
        }
        lastBounds = rect;
    }

    public void ShowImage(EditableImage image, string name)
    {
        // The image is placed at (10, 10) whatever the current text position.
        writer.ShowImage(10f, 10f, image, name);
    }

    private sealed class TextLine
    {
        private System.Collections.Generic.List<TextBlockWriter.TextRun> runs;

        private System.Drawing.RectangleF bounds;

        public TextLine()
        {
            runs = new System.Collections.Generic.List<TextBlockWriter.TextRun>();
            bounds = System.Drawing.RectangleF.Empty;
        }

        public System.Drawing.RectangleF Bounds()
        {
            return bounds;
        }

        /// <summary>
        /// Space width of the last run's font, or 0 for an empty line, which shrinks TryAddLine's
        /// tolerances to 0.
        /// </summary>
        public float LastSpacing()
        {
            float single;
            if (runs.Count != 0)
            {
                single = runs[runs.Count - 1].Font().SpaceWidth();
            }
            else
            {
                single = 0f;
            }
            return single;
        }

        public void AddRun(TextBlockWriter.TextRun run)
        {
            runs.Add(run);
            // The first run sets the bounds directly, since RectangleF.Union with Empty would
            // stretch them to the origin.
            if (bounds.IsEmpty)
            {
                bounds = run.Bounds();
                return;
            }
            bounds = System.Drawing.RectangleF.Union(bounds, run.Bounds());
        }

        public void WriteTo(PageWriter pageWriter, System.Drawing.RectangleF blockBounds)
        {
            pageWriter.BeginLine();
            for (int i = 0; i < runs.Count; i++)
            {
                TextBlockWriter.TextRun item = runs[i];
                // Only the first run's offset is reset, to its indent from the block's left edge;
                // later runs keep the offset set when they were joined.
                if (i == 0)
                {
                    item.SetOffset(item.Bounds().Left - blockBounds.Left);
                }
                item.Draw(pageWriter);
            }
            // EndLine receives the space between the line's right edge and the block's right edge.
            pageWriter.EndLine(blockBounds.Right - Bounds().Right);
        }

        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            foreach (TextBlockWriter.TextRun run in runs)
            {
                stringBuilder.Append(run.Text());
            }
            return stringBuilder.ToString();
        }
    }

    private sealed class TextRun
    {
        private TextBlockWriter.FontSettings font;

        private ColorValue9 color;

        private string text;

        private System.Drawing.RectangleF bounds;

        private float offset;

        public TextRun(TextBlockWriter.FontSettings font, ColorValue9 color, System.Drawing.RectangleF bounds, float offset, string text)
        {
            this.font = font;
            this.color = color;
            this.text = text;
            this.bounds = bounds;
            this.offset = offset;
        }

        public string Text()
        {
            return text;
        }

        public System.Drawing.RectangleF Bounds()
        {
            return bounds;
        }

        public TextBlockWriter.FontSettings Font()
        {
            return font;
        }

        public float Offset()
        {
            return offset;
        }

        public void SetOffset(float value)
        {
            offset = value;
        }

        public void Draw(PageWriter pageWriter)
        {
            pageWriter.ShowTextInRect(font.Face(), font.FontName(), font.Size(), font.Style(), color, offset, text);
        }
    }

    private sealed class FontSettings
    {
        private ItemSettings face;

        private float size;

        private System.Drawing.FontStyle style;

        private float spaceWidth = 0.0f;

        private string fontName;

        public FontSettings(ItemSettings face, float size, System.Drawing.FontStyle style, string fontName)
        {
            this.face = face;
            this.size = size;
            this.style = style;
            this.fontName = fontName;
            spaceWidth = face.MeasureChar(' ', size);
            // Fonts that measure the space as 0 use half the width of 'A' instead, so an 'A' of 8
            // gives 4.
            if (spaceWidth == 0f)
            {
                spaceWidth = face.MeasureChar('A', size) * 0.5f;
            }
        }

        public float SpaceWidth()
        {
            return spaceWidth;
        }

        public ItemSettings Face()
        {
            return face;
        }

        public float Size()
        {
            return size;
        }

        public System.Drawing.FontStyle Style()
        {
            return style;
        }

        public string FontName()
        {
            return fontName;
        }
    }

    private sealed class TextBlock
    {
        private System.Collections.Generic.List<TextBlockWriter.TextLine> lines;

        private float leading;

        private float lineSpacing;

        private System.Drawing.RectangleF bounds;

        public TextBlock()
        {
            lines = new System.Collections.Generic.List<TextBlockWriter.TextLine>();
            bounds = System.Drawing.RectangleF.Empty;
        }

        public System.Drawing.RectangleF Bounds()
        {
            return bounds;
        }

        public void SetLeading(float value)
        {
            leading = value;
        }

        /// <summary>
        /// The first line is always accepted. A later line must end within two space widths of the
        /// first line's right edge or left of the previous line. It must start within four space
        /// widths of the previous left edge, or anywhere further left if it is the second line. It
        /// must also keep within 10% of the established line spacing, sit less than 1.5 of its own
        /// heights below the previous line, and have a height within 10% of that line's height.
        /// </summary>
        public bool TryAddLine(TextBlockWriter.TextLine line)
        {
            if (lines.Count == 0)
            {
                lines.Add(line);
                bounds = line.Bounds();
                return true;
            }
            TextBlockWriter.TextLine item = lines[lines.Count - 1];
            // With height 10 and bottoms 100 and 112, the step of 12 is accepted and becomes
            // lineSpacing. A third line at 125 (ratio 12/13, about 0.92) is accepted; one at 127
            // (ratio 0.8) is not.
            float distance = line.Bounds().Bottom - item.Bounds().Bottom;
            float rightGap = Math.Abs(lines[0].Bounds().Right - line.Bounds().Right);
            float single = item.Bounds().Left - line.Bounds().Left;
            bool rightAligned = rightGap <= line.LastSpacing() * 2f || item.Bounds().Right > line.Bounds().Right;
            if (rightAligned
                && ((lines.Count == 1 && single >= 0f) || Math.Abs(single) <= line.LastSpacing() * 4f)
                && (lines.Count == 1 || Math.Min(distance, lineSpacing) / Math.Max(distance, lineSpacing) > 0.9f)
                && distance / line.Bounds().Height < 1.5f
                && Math.Min(line.Bounds().Height, item.Bounds().Height) / Math.Max(line.Bounds().Height, item.Bounds().Height) > 0.9f)
            {
                if (lines.Count == 1)
                {
                    lineSpacing = line.Bounds().Bottom - item.Bounds().Bottom;
                }
                bounds = System.Drawing.RectangleF.Union(bounds, line.Bounds());
                lines.Add(line);
                return true;
            }
            // A block left with one line takes that line's height as its line spacing.
            if (lines.Count == 1)
            {
                lineSpacing = item.Bounds().Height;
            }
            return false;
        }

        public void Render(PageWriter pageWriter)
        {
            if (lines.Count == 0)
            {
                return;
            }
            pageWriter.BeginBlock(leading, bounds.Width, lineSpacing);
            foreach (TextBlockWriter.TextLine line in lines)
            {
                line.WriteTo(pageWriter, bounds);
            }
            pageWriter.EndBlock();
            // Clearing lines makes a second Render do nothing, though bounds and spacing are kept.
            lines.Clear();
        }
    }
}
