/// <summary>
/// Event data that carries a single glyph identifier in a public, writable field.
/// </summary>
internal sealed class GlyphEventArgs : System.EventArgs
{
    public Aspose.Font.Glyphs.GlyphId Glyph;
    public GlyphEventArgs(Aspose.Font.Glyphs.GlyphId glyph) { Glyph = glyph; }
}
