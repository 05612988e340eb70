/// <summary>
/// Abstract font source that gives regular and bold faces as NodeKey values, builds a named subset
/// from two glyph sets given as GlyphInfo arrays, code arrays or code-to-glyph maps, and exposes
/// its font and glyph tables.
/// </summary>
internal abstract class FontSourceBase
{
    public abstract NodeKey GetRegular();

    public abstract NodeKey GetBold();

    public abstract NodeKey Subset(GlyphInfo[] first, GlyphInfo[] second, string name);

    public abstract NodeKey Subset(uint[] first, uint[] second, string name);

    public abstract NodeKey Subset(System.Collections.Generic.IDictionary<uint, GlyphInfo> first, System.Collections.Generic.IDictionary<uint, GlyphInfo> second, string name);

    internal abstract FontFormat[] GetTables();

    internal abstract FontFormat[] GetGlyphTables();
}
