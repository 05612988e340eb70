/// <summary>
/// Graphics state writer that keeps drawing states reachable by count and index, with Save and
/// Restore. It also handles path begin, close and end, glyph drawing and clearing. Tokenize takes
/// text, arrays for starts and lengths, and a right-to-left flag.
/// </summary>
internal interface IGraphicsContext3 : IGraphicsStateWriter
{
    IDrawingState2 GetCurrentState2();
    int GetStateCount();
    IDrawingState2 GetState(int index);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void SetLineCap(int lineCap);
    void EndPath();
    void DrawGlyph(int code, GlyphInfo glyph);
    void Clear();
    void Tokenize(char[] text, int[] starts, int[] lengths, bool rightToLeft);
}
