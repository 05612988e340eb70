/*
 * Applies font and text styling: family, bold, italic, size, underline, strikeout, spacing, color
 * and baseline shift, most of them with an inherit flag. It also creates a FontMeasurer.
 */
using System.Drawing;

#pragma warning disable 1591

internal interface ITextStyleApplier
{
    void SetEnabled(bool enabled);

    void ApplyFont(string family, bool bold, bool italic, float size, bool underline, bool strikeout);

    void SetFontName(string name, bool inherit);

    void ApplyStyle(bool bold, bool italic, float size, bool inherit);

    /// <summary>
    /// This overload adds a force flag to the two-argument SetBold below.
    /// </summary>
    void SetBold(bool value, bool inherit, bool force);

    void SetBold(bool value, bool inherit);

    void SetItalic(bool value, bool inherit);

    void SetFontSize(float value, bool inherit);

    void SetFontHandle(FontHandle2 font, bool inherit);

    void SetUnderline(bool value, bool inherit);

    void SetStrikeout(bool value, bool inherit);

    void SetCharacterSpacing(float value, bool inherit);

    /// <summary>
    /// Color is passed as a single int argb value rather than as a Color.
    /// </summary>
    void SetTextColor(int argb, bool inherit);

    void SetBaselineShift(float value, bool inherit);

    FontMeasurer CreateMeasurer(string family, float size, FontStyle style);
}
