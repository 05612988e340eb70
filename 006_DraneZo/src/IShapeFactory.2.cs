/// <summary>
/// Factory for text layouts, built either from a document context and font or from a size, font
/// metrics and font, optionally with an mdm style. It also returns a defaults reader and opens
/// package sets from paths, recursively if asked. ApplyShape applies a char map, glyph table and
/// settings to a font and returns an IFontInfo.
/// </summary>
internal interface IShapeFactory {
    ITextLayout3 CreateShape(IDocumentContext3 context, IFontInfo font);
    ITextLayout3 CreateShapeAt(float size, FontMetrics3 metrics, IFontInfo font);
    ITextLayout3 CreateShapeWithStyle(float size, FontMetrics3 metrics, IFontInfo font, mdm style);
    IBinaryReader GetDefaults();
    IPackageSet OpenPackages(string[] paths, bool recursive);
    IFontInfo ApplyShape(IFontInfo font, CharMap2 charMap, GlyphTable glyphs, qls settings);
}
