/// <summary>
/// Broad text contract for a font family. It reports colors, clip, font, brush, decoration and
/// style flags. It measures text, runs, spans and single characters, with optional break output,
/// and turns runs back into strings. It also offers angle helpers, parses text into runs, and
/// tracks an open text block along with clip, rotation and scale state.
/// </summary>
internal interface IFontFamily : IListNode, IPdfObject, IKeyedSource
{
    global::INamedNode GetFillColor();
    global::INamedNode GetStrokeColor();
    global::INamedNode GetTextColor();
    global::IPageNode GetClip();
    global::IPageContent GetFont();
    global::ConvertedValue GetFontStyle();
    global::IPageContent GetBrush();
    global::ConvertedValue GetDecoration();
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    bool IsStrikeout();
    bool IsKerned();
    string GetFontName();
    string GetLanguage();
    string GetEncodingName();

    /// <summary>
    /// Each measuring method takes the size as its own argument instead of reading it from the
    /// family.
    /// </summary>
    double MeasureText(string text, double size);
    /// <summary>
    /// The WithBreaks variants return a double like the plain ones and also hand back ppq entries
    /// through an out array.
    /// </summary>
    double MeasureTextWithBreaks(string text, double size, out global::ppq[] breaks);
    double MeasureRun(global::IStringSegment run, double size);
    double MeasureRunWithBreaks(global::IStringSegment run, double size, out global::ppq[] breaks);
    /// <summary>
    /// LayoutRun returns nothing; width, height, breaks and the wrapped flag all come back through
    /// out parameters, and allowWrap is the only extra input.
    /// </summary>
    void LayoutRun(global::IStringSegment run, double size, out double width, out double height, out global::ppq[] breaks, out bool wrapped, bool allowWrap);
    /// <summary>
    /// start and length select a part of the run to measure instead of the whole run.
    /// </summary>
    double MeasureSpan(global::IStringSegment run, int start, int length, double size);
    double MeasureSpanWithBreaks(global::IStringSegment run, int start, int length, double size, out global::ppq[] breaks);
    double MeasureSpanFlagged(global::IStringSegment run, int start, int length, double size, out global::ppq[] breaks, bool flag);

    double MeasureChar(char character, double size);

    double GetLineHeight();

    string GetString(global::IStringSegment run, bool flag);
    string GetString(global::IStringSegment run);

    double ToRadians(double degrees);
    double Sin(double angle);
    double Cos(double angle);
    double Tan(double angle);

    /// <summary>
    /// Both TryParse methods follow the try pattern: a bool result, with the parsed run given
    /// through an out parameter.
    /// </summary>
    bool TryParseRun(global::ayh source, out global::IStringSegment run, global::IEnabledFlag flag);
    bool TryParseText(string text, out global::IStringSegment run, global::IEnabledFlag flag);

    global::ITextSource2 GetTextState();
    /// <summary>
    /// BeginText and EndText are declared as a pair; IsTextOpen reports the open state between
    /// them.
    /// </summary>
    void BeginText();
    void EndText();
    void ResetText();
    bool IsTextOpen();
    bool IsClipped();
    bool IsRotated();
    bool IsScaled();
}
