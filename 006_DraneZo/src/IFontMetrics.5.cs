/// <summary>
/// Describes a font: its naming strings, its glyph, encoding and character-map tables, and integer
/// metrics. The metrics include units per em, plain, typographic and Windows ascent and descent,
/// line gaps, x-height, cap height, stem width, minimum and maximum widths and bounding top and
/// bottom. It reports italic, bold and fixed-pitch flags, weight, width and embedding values, the
/// descriptor and raw font data. It measures strings, substring ranges, characters and glyph
/// indexes at a given font size and gives kerning between two float values. The GetOrCreateStyle
/// methods return stream handlers for bold or italic variants.
/// </summary>
internal interface IFontMetrics
{
    string GetFamilyName();
    string GetStyleName();
    string GetFullName();
    string GetPostScriptName();
    string GetCopyright();
    IShapeList GetGlyphTable();
    FontStyleInfo GetMetrics();
    int GetAscent();
    PageList GetEncoding();
    OutlineTree GetCharMap();
    int GetUnitsPerEm();
    int GetXHeight();
    int GetCapHeight();
    int GetDescent();
    int GetLineGap();
    int GetTypoAscent();
    int GetTypoDescent();
    int GetTypoLineGap();
    int GetWinAscent();
    int GetWinDescent();
    int GetStemWidth();
    int GetMaxWidth();
    int GetMinWidth();
    int GetBoundingTop();
    int GetBoundingBottom();
    int GetGlyphCount();
    float GetScale();
    bool IsFixedPitch();
    bool IsItalic();
    bool IsBold();
    IResourceReader GetFontDescriptor();
    bool IsEmbedded();
    byte[] GetFontData();
    short GetWeightClass();
    short GetEmbedPermissions();
    short GetWidthClass();
    float GetStringWidth(string text, float fontSize);
    float GetStringWidthRange(string text, int start, int length, float fontSize);
    float GetCharWidth(char character, float fontSize);
    float GetGlyphWidth(int glyphIndex, float fontSize);
    float GetKerning(float left, float right);
    bool ContainsGlyphs(string text);
    IPdfStreamHandler GetOrCreateStyle(bool bold, bool italic);
    IPdfStreamHandler GetOrCreateStyleSimple(bool bold);
    IPathSink2 GetGlyphName(int glyphIndex);
}
