/// <summary>
/// Per-glyph data: an integer advance and code, plus a name and a Unicode string.
/// </summary>
internal interface IGlyphMetrics
{
    int GetAdvance();
    int GetCode();
    string GetName();
    string GetUnicode();
}
