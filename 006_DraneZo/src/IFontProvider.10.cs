/// <summary>
/// Creates a font container from script options, a ushort code and a name, and exposes metrics,
/// encoding and glyph accessors.
/// </summary>
interface IFontProvider
{
    IFontContainer CreateFont(IScriptOptions options, ushort code, string name);
    ISerializer GetMetrics();
    IUrl GetEncoding();
    IWriterHost GetGlyphs();
}
