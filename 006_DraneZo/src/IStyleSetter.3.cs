/*
 * Applies text styling, covering font name, weight, style, size, decorations, spacing and color,
 * and creates FontHandle objects from a name, size and FontStyle.
 */
using System.Drawing;

internal interface IStyleSetter
{
    void   SetBold(bool bold);
    /// <summary>
    /// Every setter here takes an inherit flag except SetBold and the two-argument SetDecoration
    /// overload.
    /// </summary>
    void   SetFont(string name, bool bold, bool italic, float size, bool underline, bool inherit);
    void   SetFontName(string name, bool inherit);
    void   SetFontStyle(bool bold, bool italic, float size, bool inherit);
    void   SetDecoration(bool underline, bool strikeout, bool inherit);
    void SetDecoration(bool underline, bool strikeout);
    void   SetItalic(bool italic, bool inherit);
    void   SetFontSize(float size, bool inherit);
    void   SetFontWeight(FontWeight weight, bool inherit);
    void   SetUnderline(bool underline, bool inherit);
    void   SetStrikeout(bool strikeout, bool inherit);
    void   SetLetterSpacing(float spacing, bool inherit);
    /// <summary>
    /// Color is passed as a single int rather than as a Color value.
    /// </summary>
    void   SetColor(int color, bool inherit);
    void   SetWordSpacing(float spacing, bool inherit);
    FontHandle    CreateFont(string name, float size, FontStyle style);
}
