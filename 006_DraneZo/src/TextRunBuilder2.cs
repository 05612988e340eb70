/*
 * Groups appended glyphs into runs that share a font, recording each run's text, font, matrix and
 * per-glyph widths while summing a total width and height. SetFont must be called before any
 * AppendGlyph, since its first call creates the run list and buffers; after that it starts a new
 * run only when the font's code entry changes. FinishRun stores the pending run, after which
 * GetRuns returns the list.
 */
using System.Collections.Generic;

internal sealed class TextRunBuilder2
{
    private float llx;
    private float lly;
    private float totalWidth;
    private float totalHeight;
    private System.Drawing.Drawing2D.Matrix charMatrix;
    /// <summary>
    /// Optional per-glyph widths and heights; when either is set, every glyph closes its own run
    /// and the arrays are indexed by the run count.
    /// </summary>
    private float[] glyphWidths;
    private float[] glyphHeights;
    private List<TextRun> runs;
    private float runWidth;
    private System.Text.StringBuilder runText;
    private ConfigTable runFont;
    private System.Drawing.Drawing2D.Matrix runMatrix;
    private List<float> runWidths;

    public TextRunBuilder2(float llx, float lly, System.Drawing.Drawing2D.Matrix charMatrix)
    {
        this.llx = llx;
        this.lly = lly;
        this.charMatrix = charMatrix;
    }

    public TextRunBuilder2(float llx, float lly, System.Drawing.Drawing2D.Matrix charMatrix, float[] glyphWidthsUnscaled)
    {
        this.llx = llx;
        this.lly = lly;
        this.charMatrix = charMatrix;
        glyphWidths = glyphWidthsUnscaled;
    }

    public TextRunBuilder2(float llx, float lly, System.Drawing.Drawing2D.Matrix charMatrix, float[] glyphWidthsUnscaled, float[] glyphHeightsUnscaled)
    {
        this.llx = llx;
        this.lly = lly;
        this.charMatrix = charMatrix;
        glyphWidths = glyphWidthsUnscaled;
        glyphHeights = glyphHeightsUnscaled;
    }

    public void SetFont(ConfigTable fontStyleToUse, System.Drawing.Drawing2D.Matrix textMatrixAtTjStart)
    {
        bool needFirst = runFont == null;

        // Later calls compare the CodeToken codes stored under the same key in both tables and
        // switch runs only when they differ; an entry that is not a CodeToken throws
        // InvalidCastException.
        if (needFirst)
            StartFirstRun(fontStyleToUse, textMatrixAtTjStart);
        else if (((CodeToken)runFont.GetEntry(StringDecoder2.GetString(1580211343))).GetCode() != ((CodeToken)fontStyleToUse.GetEntry(StringDecoder2.GetString(1580211343))).GetCode())
            SwitchRun(fontStyleToUse, textMatrixAtTjStart);
    }

    private void StartFirstRun(ConfigTable fontStyleToUse, System.Drawing.Drawing2D.Matrix textMatrixAtTjStart)
    {
        runs = new List<TextRun>();
        runWidth = 0;
        runFont = fontStyleToUse;
        runMatrix = textMatrixAtTjStart;
        runWidths = new List<float>();
        runText = new System.Text.StringBuilder();
    }

    private void SwitchRun(ConfigTable fontStyleToUse, System.Drawing.Drawing2D.Matrix textMatrixAtTjStart)
    {
        // An empty pending run is never stored, and only the font and matrix are replaced. A new
        // width list is created after the hand-off, so the stored run keeps its own list.
        if (runText.Length != 0)
        {
            runs.Add(new TextRun(runText.ToString(), runFont, runMatrix, runWidth, runWidths));//append last block, per font switch
            runText = new System.Text.StringBuilder();//new string buffer
            runWidth = 0;//reset width of string to 0, as string is starting again
            runWidths = new List<float>();
        }

        runFont = fontStyleToUse;
        runMatrix = textMatrixAtTjStart;
    }

    public ConfigTable GetCurrentFont()
    {
        return runFont;
    }

    public void AppendGlyph(TransformedShape charData)
    {
        runText.Append(charData.GetText());

        float unitWidth = charData.Advance; // unit width
        // The index into glyphWidths is the number of stored runs, wrapped by the array length;
        // three widths and four runs give index 1. An empty array throws DivideByZeroException
        // here.
        int glyphArrayLength = runs.Count;
        if (glyphWidths != null)
        {
            if (glyphArrayLength >= glyphWidths.Length)
                glyphArrayLength %= glyphWidths.Length;
        }
        if (glyphWidths != null)
        {
            // Widths are divided by the X scale of charMatrix; with widths 2 and 4 and scale 2,
            // successive glyphs with text get 1, 2, 1.
            unitWidth = glyphWidths[glyphArrayLength] / GetScaleX();
        }

        runWidths.Add(unitWidth);
        runWidth += unitWidth;
        // The total is scaled by the current run matrix's X element, and GetBounds later scales it
        // again by charMatrix.
        totalWidth += unitWidth * runMatrix.Elements[0];

        float unitHeight = charData.Baseline * runMatrix.Elements[3]; // unit height
        if (glyphHeights != null)
            unitHeight = glyphHeights[runs.Count % glyphHeights.Length] / GetScaleY();
        totalHeight += unitHeight;
        // Closing the run after every glyph makes runs.Count advance by one per glyph, which is
        // what walks the width and height arrays.
        if (glyphWidths != null || glyphHeights != null)
            SwitchRun(runFont, runMatrix);
    }

    /// <summary>
    /// Does not clear the pending text, so it should be called once, after the last glyph.
    /// </summary>
    public void FinishRun()
    {
        if (runText.Length != 0)
            runs.Add(new TextRun(runText.ToString(), runFont, runMatrix, runWidth, runWidths));
    }

    /// <summary>
    /// The width is totalWidth times charMatrix's X element, and the height is that matrix's Y
    /// element.
    /// </summary>
    public System.Drawing.RectangleF GetBounds(int dummyAngle)
    {
        System.Drawing.RectangleF boundingBox = new System.Drawing.RectangleF(llx, lly, totalWidth * charMatrix.Elements[0], charMatrix.Elements[3]);
        return boundingBox;
    }

    /// <summary>
    /// Returns the internal list itself, which is null before the first SetFont.
    /// </summary>
    public List<TextRun> GetRuns()
    {
        List<TextRun> blocks = runs;
        return blocks;
    }

    public System.Drawing.Drawing2D.Matrix GetTransform()
    {
        System.Drawing.Drawing2D.Matrix matrix = charMatrix;
        return matrix;
    }

    public float GetScaleX()
    {
        float scaleX = charMatrix.Elements[0];
        return scaleX;
    }

    public float GetScaleY()
    {
        float scaleY = charMatrix.Elements[3];
        return scaleY;
    }

    internal struct TextRun
    {
        public string Text;
        public ConfigTable Font;
        public System.Drawing.Drawing2D.Matrix Matrix;
        public float Width;
        public List<float> Widths;

        public TextRun(string text, ConfigTable font, System.Drawing.Drawing2D.Matrix matrix, float width, List<float> widths)
        {
            Text = text;
            Font = font;
            Matrix = matrix;
            Width = width;
            Widths = widths;
        }
    }
}
