internal interface IGlyphMapper
{
/// <summary>
/// Looks up a glyph from a font key and an argument index.
/// </summary>
IVisitor2 GetGlyph(FontKey dataPoint, int argIndex);
} // END interface
