/// <summary>
/// Font description used for measuring and encoding text. It exposes the font's names and its
/// design metrics as integers, including units per em, ascent, descent, line gap, cap and x
/// heights, underline and strikeout values, stems, weight and italic angle. It also gives style
/// flags, embedding state, raw data, first and last character codes, and the missing width. The
/// measuring methods take a font size, so their results scale with it. GetSubset builds a subset,
/// and GetGlyphDrawer returns a drawer for each glyph.
/// </summary>
internal interface ITextMetrics
{
    string GetFontName();

    string GetFamilyName();

    string GetStyleName();

    string GetFullName();

    string GetPostScriptName();

    ITextSource2 GetSource();

    qyk GetBrush();

    int GetUnitsPerEm();

    kxj GetEncoding();

    asu GetCharMap();

    int GetAscent();

    int GetDescent();

    int GetWidth();

    int GetHeight();

    int GetLineGap();

    int GetCapHeight();

    int GetUnderlineThickness();

    int GetXHeight();

    int GetStrikeoutPosition();

    int GetStrikeoutSize();

    int GetItalicAngle();

    int GetWeight();

    int GetStemV();

    int GetStemH();

    int GetFlags();

    int GetUnderlinePosition();

    float GetFontScale();

    bool IsBold();

    bool IsItalic();

    bool IsFixedPitch();

    IStreamSource GetStreamSource();

    bool IsEmbedded();

    byte[] GetData();

    short GetFirstChar();

    short GetLastChar();

    short GetMissingWidth();

    float MeasureString(string text, float fontSize);

    float MeasureString(string text, int start, int length, float fontSize);

    float GetCharWidth(char value, float fontSize);

    float GetCharSpacing(int code, float fontSize);

    float ScaleValue(float value, float fontSize);

    bool CanEncode(string text);

    ttk GetSubset(bool first, bool second);

    ttk GetSubset(bool first);

    IPathDrawer GetGlyphDrawer(int glyph);
}
