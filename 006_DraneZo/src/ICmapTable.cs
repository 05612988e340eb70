/// <summary>
/// Per-font lookup contract: GetGlyphIndex maps an int code to a glyph index, and the metric
/// getters and GetPairKerning take int glyph arguments. Kerning is also available as a dictionary
/// nested int to int to int, and HasKerning gives a check before asking for it.
/// </summary>
internal interface ICmapTable
{
    string GetName();
    string GetTitle();
    System.Collections.Generic.List<string> GetNames();
    string GetDescription();
    llv GetHeader();
    int GetGlyphIndex(int code);
    int GetCharacterWidth(int glyph);
    int GetDescent(int glyph);
    int GetLeftBearing(int glyph);
    int GetRightBearing(int glyph);
    int GetKerning(int glyph);
    int GetAscent(int glyph);
    int GetPairKerning(int left, int right);
    int[] GetTable();
    bool HasKerning();
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> GetKerningTable();
}
