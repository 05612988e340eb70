/*
 * Declares a styler that sets font, border, decoration, spacing, alignment, weight and leading on
 * text. It also builds a DocumentModel3 from a font name, a size and a FontStyle.
 */
using System.Drawing;

internal interface ITextStyler2
{
    void SetEnabled(bool enabled);
    /// <summary>
    /// Every setter except SetEnabled ends with a bool apply argument; CreateFont takes none.
    /// </summary>
    void ApplyTextStyle(string fontName, bool bold, bool italic, float size, bool underline, bool apply);
    void ApplyFont(string fontName, bool apply);
    void ApplyBorder(bool visible, bool rounded, float width, bool apply);
    void SetDecoration(bool underline, bool strikeout, bool apply);
    void SetDecoration(bool value, bool apply);
    void SetUnderline(bool value, bool apply);
    void SetSpacing(float spacing, bool apply);
    void SetAlignment(AlignmentMode alignment, bool apply);
    void SetItalic(bool value, bool apply);
    void SetStrikeout(bool value, bool apply);
    void SetSize(float size, bool apply);
    void SetWeight(int weight, bool apply);
    void SetLeading(float leading, bool apply);
    DocumentModel3 CreateFont(string fontName, float size, FontStyle style);
}
