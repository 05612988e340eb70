/*
 * Declares setters for font name, size, color, weight, spacing, scale, kerning and text
 * decoration, plus building a FontSpec from a name, a size and a System.Drawing FontStyle.
 */
using System.Drawing;

internal interface IFontOptions2
{
    void SetBold(bool p0);

    /// <summary>
    /// Sets name, style flags and size in one call; most single-value setters below instead pair
    /// their value with a trailing bool.
    /// </summary>
    void SetFontSpec(string p0, bool p1, bool p2, float p3, bool p4, bool p5);

    void SetFontName(string p0, bool p1);

    void SetStyle(bool p0, bool p1, float p2, bool p3);

    void SetTextFlags(bool p0, bool p1, bool p2);

    void SetTextFlagsBasic(bool p0, bool p1);

    void SetUnderline(bool p0, bool p1);

    void SetSize(float p0, bool p1);

    void SetColor(txt p0, bool p1);

    void SetStrikeout(bool p0, bool p1);

    void SetKerning(bool p0, bool p1);

    void SetScale(float p0, bool p1);

    void SetWeight(int p0, bool p1);

    void SetSpacing(float p0, bool p1);

    FontSpec CreateFont(string p0, float p1, FontStyle p2);
}
