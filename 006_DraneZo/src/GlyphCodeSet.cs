/// <summary>
/// Holds two public arrays, ushort Codes and xcv Glyphs; nothing here forces their lengths to
/// match.
/// </summary>
internal sealed class GlyphCodeSet : odp
{
    public ushort[] Codes;
    public xcv[] Glyphs;
}
