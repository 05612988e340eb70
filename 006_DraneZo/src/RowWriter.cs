/// <summary>
/// Feeds characters into a CharMapBuilder. RenderGap always looks up the character at the index,
/// while RenderGlyph does so only when the glyph has no codec or no figures.
/// </summary>
internal sealed class RowWriter : ColumnWriterBase {
    private readonly CharMapBuilder charMap;
    public RowWriter(TextBlock2 block) : base(block) {charMap = new CharMapBuilder(block.GetFont().foaa(), false);}
    protected override void RenderGlyph(int index, int glyph) {
        PathDataCodec codec = egyx().fldk(glyph);
        if ((codec == null || codec.GetFigures() == null))
            charMap.GetGlyphIndex(egyw()[index]);
    }
    protected override void RenderGap(int index) {charMap.GetGlyphIndex(egyw()[index]);}
    public CharMapBuilder GetWriter() {return charMap;}
}
