/// <summary>
/// Text-run view inside a data cursor that navigates to the parent, first and next runs, and
/// exposes the node, declared and computed style and values, and font traits such as bold, italic,
/// embedded, symbolic and monospaced, along with vertical and right-to-left direction and language.
/// It measures strings, text buffers, sub-ranges and single characters at a size, and declares unit
/// conversion, normalization, conversion to ITextBuffer, and Reset, Invalidate and Update.
/// </summary>
internal interface IWorkbookView : IDataCursor, IDocumentObject, IDomNode
{
    ITextRun GetParent();
    ITextRun GetFirst();
    ITextRun GetNext();
    IDocumentNode2 GetNode();
    ICssRule GetStyle();
    aaoc GetPropertyValue();
    ICssRule GetComputedStyle();
    aaoc GetComputedValue();
    bool IsBold();
    bool IsItalic();
    bool IsVisible();
    void SetVisible(bool value);
    bool IsVertical();
    bool IsRightToLeft();
    string GetFontName();
    string GetLanguage();
    string GetText();
    double Measure(string text, double size);
    double Measure(string text, double size, out wtu[] glyphs);
    double Measure(ITextBuffer text, double size);
    double Measure(ITextBuffer text, double size, out wtu[] glyphs);
    /// <summary>
    /// This is the only Measure overload that returns void; width, height, glyphs and a truncated
    /// flag come back as out parameters, with wrap as input.
    /// </summary>
    void Measure(ITextBuffer text, double size, out double width, out double height, out wtu[] glyphs, out bool truncated, bool wrap);
    double Measure(ITextBuffer text, int start, int length, double size);
    double Measure(ITextBuffer text, int start, int length, double size, out wtu[] glyphs);
    double Measure(ITextBuffer text, int start, int length, double size, out wtu[] glyphs, bool wrap);
    double MeasureChar(char c, double size);
    double GetLineHeight();
    string Normalize(ITextBuffer text, bool trim);
    string Normalize(ITextBuffer text);
    double ToPoints(double value);
    double FromPoints(double value);
    double Offset(double value);
    double Scale(double value);
    bool TryConvert(qwg source, out ITextBuffer result, ISupportCheck check);
    bool TryConvert(string source, out ITextBuffer result, ISupportCheck check);
    ITextRunner GetRunner();
    void Reset();
    void Invalidate();
    void Update();
    bool HasGlyphs();
    bool IsEmbedded();
    bool IsSymbolic();
    bool IsMonospaced();
}
