/// <summary>
/// Derives from aqu and adds two public arrays, one of 16-bit codes and one of wou entries, with no
/// logic.
/// </summary>
sealed class GlyphTable : aqu
{
    public ushort[] Codes;
    public wou[] Entries;
}
