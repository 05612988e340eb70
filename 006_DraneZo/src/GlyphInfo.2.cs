/// <summary>
/// Box for a glyph or group with integer position and size, a list of child GlyphInfo, style
/// metrics, and float scale and opacity, each with a getter and setter.
/// </summary>
interface GlyphInfo
{
    int Left();
    void Left(int p0);
    int Top();
    void Top(int p0);
    System.Collections.Generic.List<GlyphInfo> Children();
    void Children(System.Collections.Generic.List<GlyphInfo> p0);
    int Width();
    void Width(int p0);
    int Height();
    void Height(int p0);
    ITextMetrics2 Style();
    void Style(ITextMetrics2 p0);
    float Scale();
    void Scale(float p0);
    float Opacity();
    void Opacity(float p0);
}
