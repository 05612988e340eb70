/// <summary>
/// A font resolver that exposes a style, an encoding, a font set, a glyph ruler, a provider and
/// four boolean flags.
/// </summary>
internal interface IFontResolver2
{
    FontStyleInfo GetStyle();
    
    FontEncoding GetEncoding();
    
    ItemSet<FontEntry> GetFonts();
    
    GlyphRuler GetRuler();
    
    bool IsBold();
    bool IsItalic();
    bool IsEmbedded();
    bool IsSubset();
    FontProvider GetProvider();
}
