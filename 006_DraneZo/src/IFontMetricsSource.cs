using DraneZo;

using DraneZo.Annotations;

/// <summary>
/// Per-glyph metrics take glyph indices, not character codes, so map codes through GetGlyphIndex
/// first. The kerning table nests by left glyph, then by right glyph.
/// </summary>
internal interface IFontMetricsSource {
    string GetFamilyName();

    string GetStyleName();

    System.Collections.Generic.List<string> GetNames();

    string GetFullName();

    awt GetFontInfo();

    int GetAdvanceWidth(int glyph);

    int GetLeftBearing(int glyph);

    int GetGlyphIndex(int code);

    int GetUnicode(int glyph);

    int GetTopBearing(int glyph);

    int GetAdvanceHeight(int glyph);

    int GetGlyphWidth(int glyph);

    int GetKerning(int left, int right);

    int[] GetGlyphIds();

    bool IsSymbolic();

    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetKerningTable();
}
