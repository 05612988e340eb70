/// <summary>
/// Font description built on System.Drawing types. It exposes families, name, index, weight, size,
/// style and transform, a glyph metrics dictionary keyed by string, and per-character width and
/// outline path. Variants come back as FontDescriptor2 values through Clone and the With methods,
/// which take a new size, style, both, or a transform.
/// </summary>
internal interface IFontInfo2
{
    System.Collections.Generic.Dictionary<string, IGlyphMetrics> GetGlyphs();

    string[] GetFamilies();

    string GetFamily();

    int GetIndex();

    string GetName();

    int GetWeight();

    System.Drawing.Font GetFont();

    float GetSize();

    System.Drawing.FontStyle GetStyle();

    System.Drawing.Drawing2D.Matrix GetTransform();

    FontDescriptor2 Clone();

    FontDescriptor2 WithSize(float size);

    FontDescriptor2 WithSizeAndStyle(float size, System.Drawing.FontStyle style);

    FontDescriptor2 WithStyle(System.Drawing.FontStyle style);

    FontDescriptor2 WithTransform(System.Drawing.Drawing2D.Matrix matrix);

    float GetCharWidth(char symbol);

    System.Drawing.Drawing2D.GraphicsPath GetCharPath(char symbol, float x, float y);
}
