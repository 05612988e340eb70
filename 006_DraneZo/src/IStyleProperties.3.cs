/*
 * Groups a drawable item's visual properties as paired getters and setters: opacity, width and
 * height, tint, label, brush, pen, scale, visibility, transform, weight, title, spacing, font,
 * border, radius, fill, shadow, margin, offsets, gradient, padding, angle and stroke.
 */
using System.Drawing;

internal interface IStyleProperties
{
    float GetOpacity();
    void SetOpacity(float value);
    float GetWidth();
    void SetWidth(float value);
    float GetHeight();
    void SetHeight(float value);
    Color GetTint();
    void SetTint(Color value);
    string GetLabel();
    void SetLabel(string value);
    npu GetBrush();
    void SetBrush(npu value);
    zqt GetPen();
    void SetPen(zqt value);
    float GetScale();
    void SetScale(float value);
    bool IsVisible();
    void SetVisible(bool value);
    nyw GetTransform();
    void SetTransform(nyw value);
    float GetWeight();
    void SetWeight(float value);
    string GetTitle();
    void SetTitle(string value);
    float GetSpacing();
    void SetSpacing(float value);
    Point2 GetFont();
    void SetFont(Point2 value);
    IFontInfo2 GetBorder();
    void SetBorder(IFontInfo2 value);
    float GetRadius();
    void SetRadius(float value);
    Shading GetFill();
    void SetFill(Shading value);
    lvr GetShadow();
    void SetShadow(lvr value);
    float GetMargin();
    void SetMargin(float value);
    float[] GetOffsets();
    void SetOffsets(float[] value);
    fqc GetGradient();
    void SetGradient(fqc value);
    float GetPadding();
    void SetPadding(float value);
    float GetAngle();
    void SetAngle(float value);
    Point2 GetStroke();
    void SetStroke(Point2 value);
    /// <summary>
    /// Ink has only a getter here, with no matching setter.
    /// </summary>
    ejv GetInk();
    /// <summary>
    /// The clip can be replaced with SetClip or combined with another IMatrixTransform through
    /// IntersectClip.
    /// </summary>
    IMatrixTransform GetClip();
    void SetClip(IMatrixTransform value);
    void IntersectClip(IMatrixTransform value);
}
