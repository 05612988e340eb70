/// <summary>
/// Caches per-character glyph measurements for one string, rendering state and font size, and
/// replaces the array whenever any of them changes. Call Configure first, then fill entries with
/// SetGlyph and read them with GetGlyph or IsRangeReady. Indexes past the end are ignored, or read
/// as empty or not ready.
/// </summary>
internal sealed class GlyphCache3
{
    public void Configure(string text, ITextRenderingState state, float size)
    {
        // The text is compared by reference, so an equal but distinct string instance still
        // discards the cached glyphs.
        if (this.text == null || !object.ReferenceEquals(this.text, text) || this.renderingState != state || this.fontSize != size)
        {
            this.text = text;
            this.renderingState = state;
            this.fontSize = size;
            this.glyphs = new GlyphCache3.GlyphInfo[text.Length];
        }
    }
    public GlyphCache3.GlyphInfo GetGlyph(int index)
    {
        if (index > this.glyphs.Length - 1)
        {
            return GlyphCache3.GlyphInfo.Empty;
        }
        return this.glyphs[index];
    }
    internal void SetGlyph(int index, GlyphCache3.GlyphInfo info)
    {
        if (index > this.glyphs.Length - 1)
        {
            return;
        }
        this.glyphs[index] = info;
    }
    internal bool IsRangeReady(int start, int end)
    {
        // Both bounds are inclusive: on a three-character text, the range 1..3 returns false at
        // index 3.
        for (int i = start; i <= end; i++)
        {
            if (i > this.glyphs.Length - 1)
            {
                return false;
            }
            if (!this.glyphs[i].IsReady)
            {
                return false;
            }
        }
        return true;
    }
    internal void Reallocate()
    {
        if (this.text != null)
        {
            this.glyphs = new GlyphCache3.GlyphInfo[this.text.Length];
        }
    }
    private GlyphCache3.GlyphInfo[] glyphs;
    private string text;
    private ITextRenderingState renderingState;
    private float fontSize;
    public struct GlyphInfo
    {
        public static GlyphCache3.GlyphInfo Empty;
        public bool IsReady;
        public double Width;
        public double Height;
        public double Offset;
    }
}
