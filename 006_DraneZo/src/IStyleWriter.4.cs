/// <summary>
/// Style setters for bold, font, language, border, decoration, alignment, line spacing, color,
/// visibility, enabled state, opacity, level and scale, plus a factory that creates a styled font.
/// Most setters end with a bool apply argument. SetBold, SetFont and one SetDecoration overload
/// take no apply argument, so the two SetDecoration overloads differ only in that argument.
/// </summary>
internal interface IStyleWriter
{
    void SetBold(bool bold);
    void SetFont(string fontName, bool bold, bool italic, float fontSize, bool underline, bool strikeout);
    void SetLanguage(string language, bool apply);
    void SetBorder(bool visible, bool rounded, float width, bool apply);
    void SetDecoration(bool underline, bool strikeout, bool apply);
    void SetDecoration(bool underline, bool strikeout);
    void SetAlignment(bool centered, bool apply);
    void SetLineSpacing(float spacing, bool apply);
    void SetColor(IGlyphRun color, bool apply);
    void SetVisible(bool visible, bool apply);
    void SetEnabledFlag(bool enabled, bool apply);
    void SetOpacity(float opacity, bool apply);
    void SetLevel(int level, bool apply);
    void SetScale(float scale, bool apply);
    FontInfo CreateStyledFont(string fontName, float fontSize, System.Drawing.FontStyle fontStyle);
}
