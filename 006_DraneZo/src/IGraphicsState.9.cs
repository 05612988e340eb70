/// <summary>
/// Contract for a styled container element that carries drawing state and measures text. It exposes
/// fill, stroke and shadow brushes, patterns, colors, the clip path, font details and on/off flags.
/// MeasureText overloads take a string or a TextRun, some with a start and length slice; some
/// return glyph data, width and height or a completeness flag, and some accept a kerning switch.
/// Angle conversion, sine and cosine, and TextRun parsing with status reporting sit beside Save,
/// Restore, ResetState, snapshots and dirty, empty, spaced and complete checks.
/// </summary>
internal interface IGraphicsState : IContainer, IElement, IStyledElement
{
    IBrush GetFillBrush();
    IBrush GetStrokeBrush();
    IBrush GetShadowBrush();
    IClipPath GetClipPath();
    IPattern GetFillPattern();
    IColor GetFillColor();
    IPattern GetStrokePattern();
    IColor GetStrokeColor();
    bool IsFillEnabled();
    bool IsStrokeEnabled();
    bool IsClipped();
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsBold();
    bool IsItalic();
    string GetFontName();
    string GetFontFamily();
    string GetLanguage();
    double MeasureText(string text, double fontSize);
    double MeasureText(string text, double fontSize, out GlyphInfo[] glyphs);
    double MeasureText(TextRun run, double fontSize);
    double MeasureText(TextRun run, double fontSize, out GlyphInfo[] glyphs);
    void MeasureText(TextRun run, double fontSize, out double width, out double height, out GlyphInfo[] glyphs, out bool complete, bool applyKerning);
    double MeasureText(TextRun run, int start, int length, double fontSize);
    double MeasureText(TextRun run, int start, int length, double fontSize, out GlyphInfo[] glyphs);
    double MeasureText(TextRun run, int start, int length, double fontSize, out GlyphInfo[] glyphs, bool applyKerning);
    double MeasureChar(char character, double fontSize);
    double GetTextSize();
    string FormatRun(TextRun run, bool encode);
    string FormatRunDefault(TextRun run);
    double ToRadians(double degrees);
    double ToDegrees(double radians);
    double GetSin(double angle);
    double GetCos(double angle);
    bool TryParseRun(ITextSource2 source, out TextRun run, IHasStatus status);
    bool TryParseText(string text, out TextRun run, IHasStatus status);
    ITextBuffer CreateSnapshot();
    void Save();
    void Restore();
    void ResetState();
    bool IsDirty();
    bool IsEmpty();
    bool IsSpaced();
    bool IsComplete();
}
