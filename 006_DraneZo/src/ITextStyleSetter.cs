/*
 * Sets text styling, such as font, size, flags, spacing, color, line spacing and decorations, and
 * measures text for a given size and FontStyle.
 */
using System.Drawing;

internal interface ITextStyleSetter
{
    void SetUnderline(bool value);

    void SetFont(string name, bool bold, bool italic, float size, bool underline, bool strikeout);

    /// <summary>
    /// Every setter except SetUnderline and SetFont takes an overwrite flag after its value.
    /// </summary>
    void SetFontName(string name, bool overwrite);

    void SetStyle(bool bold, bool italic, float size, bool overwrite);

    void SetFlags(bool first, bool second, bool overwrite);

    void SetFlags(bool value, bool overwrite);

    void SetItalic(bool value, bool overwrite);

    void SetSize(float value, bool overwrite);

    void SetTextStyle(TextStyle3 style, bool overwrite);

    void SetStrikeout(bool value, bool overwrite);

    void SetSuperscript(bool value, bool overwrite);

    void SetCharacterSpacing(float value, bool overwrite);

    void SetColor(int value, bool overwrite);

    void SetLineSpacing(float value, bool overwrite);

    TextMetrics MeasureText(string text, float size, FontStyle style);
}
