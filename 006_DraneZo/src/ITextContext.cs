/// <summary>
/// Font-backed text context for a drawing node. It exposes font, family, style and full names, a
/// style sheet, page and parent page, primary and fallback font files, and style flags, of which
/// only embedding has a setter. MeasureWidth overloads measure a string or ContentObject, whole or
/// by start and length, optionally returning amf glyphs or taking an exact flag; the fullest one
/// also outputs height and a truncated flag. Further members give character width, line height,
/// decoded text, user-space conversion, offset and scale, TryGetContent, a buffer,
/// Open/Close/Refresh, presence checks, and get/set ContentState.
/// </summary>
internal interface ITextContext : IDrawingContext, IDocumentNode2, IDocumentNode
{
    INamedValue GetName();
    INamedValue GetFamilyName();
    INamedValue GetStyleName();
    IStyleSheet2 GetStyleSheet();
    IPageElement2 GetPage();
    FontFileInfo GetFontFile();
    IPageElement2 GetParentPage();
    FontFileInfo GetFallbackFontFile();
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    bool IsEmbedded();
    void SetEmbedded(bool embedded);
    bool IsVertical();
    bool IsSubset();
    string GetFontFamily();
    string GetEncodingName();
    string GetFullName();
    double MeasureWidth(string text, double fontSize);
    double MeasureWidth(string text, double fontSize, out amf[] glyphs);
    double MeasureWidth(ContentObject content, double fontSize);
    double MeasureWidth(ContentObject content, double fontSize, out amf[] glyphs);
    void MeasureWidth(ContentObject content, double fontSize, out double width, out double height, out amf[] glyphs, out bool truncated, bool exact);
    double MeasureWidth(ContentObject content, int start, int length, double fontSize);
    double MeasureWidth(ContentObject content, int start, int length, double fontSize, out amf[] glyphs);
    double MeasureWidth(ContentObject content, int start, int length, double fontSize, out amf[] glyphs, bool exact);
    double GetCharWidth(char character, double fontSize);
    double GetLineHeight();
    string GetText(ContentObject content, bool decode);
    string GetText(ContentObject content);
    double ToUserSpaceX(double value);
    double ToUserSpaceY(double value);
    double OffsetBy(double value);
    double ScaleBy(double value);
    bool TryGetContent(RuleTokens tokens, out ContentObject content, otc options);
    bool TryGetContent(string text, out ContentObject content, otc options);
    ITextBuffer2 GetBuffer();
    void Open();
    void Close();
    void Refresh();
    bool HasFont();
    bool HasFontSize();
    bool HasColor();
    bool HasSpacing();
    ContentState GetState();
    void SetState(ContentState state);
}
