/*
 * Splits a stream of glyphs into text runs, each holding its font, font matrix, accumulated width
 * and per-glyph advances, while keeping overall width and height totals. ApplyFont must be called
 * before AppendGlyph, since its first call creates the run list and buffers. Later ApplyFont calls
 * close the current run only when the font's identity changes. When explicit widths or heights are
 * given, each appended glyph closes its own run, and Finish adds any last open run.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextRunBuilder2
{
    private float originX;

    private float originY;

    private float totalWidth;

    private float totalHeight;

    private Matrix transform;

    private float[] widths;

    private float[] heights;

    private List<TextRunBuilder2.TextRun> runs;

    private float runWidth;

    private System.Text.StringBuilder text;

    private ConfigSection currentFont;

    private Matrix currentMatrix;

    private List<float> advances;

    public TextRunBuilder2(float x, float y, Matrix matrix)
    {
        originX = x;
        originY = y;
        transform = matrix;
    }

    public TextRunBuilder2(float x, float y, Matrix matrix, float[] glyphWidths)
    {
        originX = x;
        originY = y;
        transform = matrix;
        widths = glyphWidths;
    }

    public TextRunBuilder2(float x, float y, Matrix matrix, float[] glyphWidths, float[] glyphHeights)
    {
        originX = x;
        originY = y;
        transform = matrix;
        widths = glyphWidths;
        heights = glyphHeights;
    }

    public void ApplyFont(ConfigSection font, Matrix fontMatrix)
    {
        if (currentFont == null)
        {
            StartRun(font, fontMatrix);
        }
        else
        {
            // Compares the ids of the entries looked up under the same string-table key in both
            // fonts. With equal ids the current run continues and its matrix is left unchanged,
            // even if fontMatrix differs.
            if (((FontIdentity)(object)currentFont.GetEntryByName(StringTable5.Lookup(-845041660))).GetId() != ((FontIdentity)(object)font.GetEntryByName(StringTable5.Lookup(-845041660))).GetId())
            {
                FlushRun(font, fontMatrix);
            }
        }
    }

    private void StartRun(ConfigSection font, Matrix fontMatrix)
    {
        runs = new List<TextRunBuilder2.TextRun>();
        runWidth = 0f;
        currentFont = font;
        currentMatrix = fontMatrix;
        advances = new List<float>();
        text = new System.Text.StringBuilder();
    }

    private void FlushRun(ConfigSection font, Matrix fontMatrix)
    {
        // With empty text no run is added; only the font and matrix are swapped.
        if (text.Length != 0)
        {
            runs.Add(new TextRunBuilder2.TextRun(text.ToString(), currentFont, currentMatrix, runWidth, advances));
            text = new System.Text.StringBuilder();
            runWidth = 0f;
            advances = new List<float>();
        }
        currentFont = font;
        currentMatrix = fontMatrix;
    }

    public ConfigSection GetFont()
    {
        return currentFont;
    }

    public void AppendGlyph(GlyphCode glyph)
    {
        text.Append(glyph.GetUnicode());
        float advance = glyph.advanceX;
        // Uses the count of finished runs as the glyph index, which is the glyph's position when
        // per-glyph flushing is active. With widths of length 3, the fourth glyph (runs.Count 3)
        // wraps to index 0.
        int index = runs.Count;
        if (widths != null && index >= widths.Length)
        {
            index %= widths.Length;
        }
        if (widths != null)
        {
            // Given widths are divided by the transform's X scale, replacing the glyph's own
            // advance.
            advance = widths[index] / GetScaleX();
        }
        advances.Add(advance);
        runWidth += advance;
        // Elements[0] and Elements[3] are the matrix's M11 and M22 scale terms.
        totalWidth += advance * currentMatrix.Elements[0];
        float verticalAdvance = glyph.advanceY * currentMatrix.Elements[3];
        if (heights != null)
        {
            // Like widths, heights wraps past its end.
            verticalAdvance = heights[runs.Count % heights.Length] / GetScaleY();
        }
        totalHeight += verticalAdvance;
        if (widths != null || heights != null)
        {
            // Flushes with the same font and matrix, so each glyph becomes a separate run.
            FlushRun(currentFont, currentMatrix);
        }
    }

    public void Finish()
    {
        // Text is not cleared here, so calling Finish twice would add the last run twice.
        if (text.Length != 0)
        {
            runs.Add(new TextRunBuilder2.TextRun(text.ToString(), currentFont, currentMatrix, runWidth, advances));
        }
    }

    public RectangleF GetRunBounds(int index)
    {
        // The index argument is ignored. Width is totalWidth × transform X scale and height is the
        // Y scale alone; for example, totalWidth 100, M11 0.5 and M22 12 give width 50 and height
        // 12.
        return new RectangleF(originX, originY, totalWidth * transform.Elements[0], transform.Elements[3]);
    }

    public List<TextRunBuilder2.TextRun> GetRuns()
    {
        return runs;
    }

    public Matrix GetTransform()
    {
        return transform;
    }

    public float GetScaleX()
    {
        return transform.Elements[0];
    }

    public float GetScaleY()
    {
        return transform.Elements[3];
    }

    internal struct TextRun
    {
        public string text;

        public ConfigSection font;

        public Matrix matrix;

        public float width;

        public List<float> advances;

        /// <summary>
        /// The advances list is stored by reference; FlushRun starts a new list afterwards, so runs
        /// do not share one.
        /// </summary>
        public TextRun(string text, ConfigSection font, Matrix matrix, float width, List<float> advances)
        {
            this.text = text;
            this.font = font;
            this.matrix = matrix;
            this.width = width;
            this.advances = advances;
        }
    }
}
