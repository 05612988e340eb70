/// <summary>
/// Page node contract that exposes bounds, margins, crop and trim boxes, default font and style,
/// state flags, and title, label and description strings. A family of ReadValue overloads takes
/// text as a string or an ITextRun together with a scale. Some overloads also take a start and
/// length range, return guo glyphs through an out parameter, or accept a measureOnly flag. One
/// overload returns nothing and instead gives width, height, glyphs and a truncated flag through
/// out parameters. Further members cover rounding helpers for a y value, formatting, TryParse from
/// a TextValue or a string with an IReadyCheck, and reset, flush and commit.
/// </summary>
internal interface IPdfPage : IElementNode2, IDocumentNode, IDataSource
{
    ITextNode GetBounds2();
    ITextNode GetMargins();
    ITextNode GetCropBox();
    ITextFragment GetFragment();
    IDocumentContext3 GetInfo();
    FontProgram GetDefaultFont();
    IDocumentContext3 GetTrimBox();
    FontProgram GetDefaultStyle();
    bool IsVisible3();
    bool IsLocked3();
    bool IsProtected();
    void SetDirty(bool value);
    bool IsModified();
    bool IsEmbedded();
    string GetTitle();
    string GetLabel();
    string GetDescription();
    double ReadValue(string text, double scale);
    double ReadValue(string text, double scale, out guo[] glyphs);
    double ReadValue(ITextRun run, double scale);
    double ReadValue(ITextRun run, double scale, out guo[] glyphs);
    void ReadValue(ITextRun run, double scale, out double width, out double height, out guo[] glyphs, out bool truncated, bool measureOnly);
    double ReadValue(ITextRun run, int start, int length, double scale);
    double ReadValue(ITextRun run, int start, int length, double scale, out guo[] glyphs);
    double ReadValue(ITextRun run, int start, int length, double scale, out guo[] glyphs, bool measureOnly);
    double ReadScaled(char character, double scale);
    double GetScale();
    string FormatValue(ITextRun run, bool escape);
    string FormatValue(ITextRun run);
    double Truncate(double y);
    double Normalize(double y);
    double Floor(double y);
    double Round(double y);
    bool TryParse(TextValue s, out ITextRun result, IReadyCheck state);
    bool TryParse(string s, out ITextRun result, IReadyCheck state);
    oql GetNumberFormat();
    void Reset();
    void Flush();
    void Commit();
    bool IsInitialized();
    bool IsEnabled();
    bool IsReadOnly2();
    bool IsComplete();
}
