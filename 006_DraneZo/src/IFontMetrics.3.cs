using System.Collections.Generic;

/// <summary>
/// Glyph metrics are looked up by glyph index; GetGlyphIndex maps a code to one.
/// </summary>
internal interface IFontMetrics
{
    string GetFamilyName();
    string GetStyleName();
    List<string> GetNames();
    string GetFullName();
    FontHeader GetHeader();
    int GetAdvanceWidth(int glyph);
    int GetLeftSideBearing(int glyph);
    int GetGlyphIndex(int code);
    int GetAdvanceHeight(int glyph);
    int GetTopSideBearing(int glyph);
    int GetGlyphWidth(int glyph);
    int GetGlyphHeight(int glyph);
    int GetKerning(int left, int right);
    int[] GetGlyphIds();
    bool IsSymbolic();
    /// <summary>
    /// The table is keyed first by the left glyph and then by the right, giving the adjustment.
    /// </summary>
    Dictionary<int, Dictionary<int, int>> GetKerningTable();
}
