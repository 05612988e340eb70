/*
 * Declares the style settings of an item: margins, fonts, line and border settings, fill, shadow,
 * opacity, dash pattern, gradient, rotation, scale, clip and transform. Most properties come as a
 * matching Get and Set pair, and the margins cover left, right and top only.
 */
using System.Drawing;

internal interface IStyleProperties
{
    float GetLeftMargin();

    void SetLeftMargin(float value);

    float GetRightMargin();

    void SetRightMargin(float value);

    float GetTopMargin();

    void SetTopMargin(float value);

    Color GetForeColor();

    void SetForeColor(Color value);

    string GetFontName();

    void SetFontName(string value);

    eij GetFontStyle();

    void SetFontStyle(eij value);

    ysx GetLineStyle();

    void SetLineStyle(ysx value);

    float GetLineWidth();

    void SetLineWidth(float value);

    /// <summary>
    /// GetIsBold is a separate boolean beside GetFontStyle, so the two can be read independently.
    /// </summary>
    bool GetIsBold();

    void SetIsBold(bool value);

    aaim GetAlignment();

    void SetAlignment(aaim value);

    float GetIndent();

    void SetIndent(float value);

    string GetLabel();

    void SetLabel(string value);

    float GetSpacing();

    void SetSpacing(float value);

    /// <summary>
    /// Border and back colors use ISessionScope, while the fore color uses System.Drawing.Color.
    /// </summary>
    ISessionScope GetBorderColor();

    void SetBorderColor(ISessionScope value);

    IResourceEntry GetBorderStyle();

    void SetBorderStyle(IResourceEntry value);

    float GetBorderWidth();

    void SetBorderWidth(float value);

    Bounds2 GetFillStyle();

    void SetFillStyle(Bounds2 value);

    tik GetShadow();

    void SetShadow(tik value);

    float GetOpacity();

    void SetOpacity(float value);

    float[] GetDashPattern();

    void SetDashPattern(float[] value);

    jyc GetGradient();

    void SetGradient(jyc value);

    float GetRotation();

    void SetRotation(float value);

    float GetScale();

    void SetScale(float value);

    ISessionScope GetBackColor();

    void SetBackColor(ISessionScope value);

    /// <summary>
    /// GetClip has no matching setter, so this interface gives read-only access to the clip.
    /// </summary>
    xqk GetClip();

    IMatrix2 GetTransform();

    void SetTransform(IMatrix2 value);

    /// <summary>
    /// ApplyTransform is declared beside SetTransform with the same parameter type, as a separate
    /// member for implementers to define.
    /// </summary>
    void ApplyTransform(IMatrix2 value);
}
