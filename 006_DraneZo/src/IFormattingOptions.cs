/// <summary>
/// Combines text styling, measurement and editing state on top of IContentElement, IPdfObject and
/// INodeInfo. Width overloads take a string or an ITextNode, can be limited to a start and length,
/// and can hand back a kkm[] array through an out parameter. ComputeBounds returns width, height,
/// glyphs and a truncation flag together. Underline is the only style flag with a setter here.
/// TryGetValue looks up an ITextNode by a qtq or string key under zwi options.
/// </summary>
internal interface IFormattingOptions : IContentElement, IPdfObject, INodeInfo
{
    INamedValue2 GetTitleFont();
    INamedValue2 GetBodyFont();
    INamedValue2 GetFooterFont();
    IDocumentNode3 GetPageSetup();
    IExtendedObject GetOuterBounds();
    qjg GetFrame();
    IExtendedObject GetInnerBounds();
    qjg GetOuterFrame();
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    void SetUnderlined(bool underlined);
    bool IsStrikethrough();
    bool IsHiddenText();
    string GetFontFamily();
    string GetFontStyle();
    string GetEncoding();
    double ComputeWidth(string text, double fontSize);
    double ComputeWidth(string text, double fontSize, out kkm[] glyphs);
    double ComputeWidth(ITextNode text, double fontSize);
    double ComputeWidth(ITextNode text, double fontSize, out kkm[] glyphs);
    void ComputeBounds(ITextNode text, double fontSize, out double width, out double height, out kkm[] glyphs, out bool truncated, bool measureOnly);
    double ComputeWidth(ITextNode text, int start, int length, double fontSize);
    double ComputeWidth(ITextNode text, int start, int length, double fontSize, out kkm[] glyphs);
    double ComputeWidth(ITextNode text, int start, int length, double fontSize, out kkm[] glyphs, bool measureOnly);
    double ComputeCharWidth(char character, double fontSize);
    double GetLineHeight();
    string FormatValue(ITextNode value, bool flag);
    string FormatValue(ITextNode value);
    double Floor(double value);
    double Ceiling(double value);
    double Absolute(double value);
    double Truncate(double value);
    bool TryGetValue(qtq key, out ITextNode value, zwi options);
    bool TryGetValue(string key, out ITextNode value, zwi options);
    IFormField GetFormatter();
    void ResetFormat();
    void Clear();
    void Commit();
    bool IsAutoSize();
    bool IsWrapped();
    bool CanEdit();
    bool IsSelectable();
}
