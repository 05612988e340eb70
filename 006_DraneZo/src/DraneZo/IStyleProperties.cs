/*
 * Get-and-set contract for a styled drawing element. It groups numeric measures such as opacity,
 * scale, angle and thickness, paint resources for fill, stroke and gradient, text through label,
 * caption and font, layout and alignment handles, and a target transform. Every property comes as
 * a getter and setter pair, with two exceptions marked below.
 */
using System.Drawing;

#pragma warning disable 1591

namespace DraneZo;

internal interface IStyleProperties
{
    float GetOpacity();

    void SetOpacity(float opacity);


    float GetScale();

    void SetScale(float scale);

    float GetOffset();

    void SetOffset(float offset);


    /// <summary>
    /// Color is a System.Drawing value type, so the getter hands back a copy; changing that copy
    /// does not affect the stored tint.
    /// </summary>
    Color GetTint();

    void SetTint(Color tint);


    string GetLabel();

    void SetLabel(string label);

    IAlignHandle GetAlignment();

    void SetAlignment(IAlignHandle alignment);


    IFontRef GetFont();

    void SetFont(IFontRef font);


    float GetSpacing();

    void SetSpacing(float spacing);


    bool GetEnabled();

    void SetEnabled(bool enabled);

    IDashStyle GetDash();

    void SetDash(IDashStyle dash);

    float GetAngle();

    void SetAngle(float angle);

    string GetCaption();

    void SetCaption(string caption);

    float GetThickness();

    void SetThickness(float thickness);

    ITypedResource GetFill();

    void SetFill(ITypedResource fill);

    IStreamSource4 GetGradient();

    void SetGradient(IStreamSource4 gradient);

    float GetMargin();

    void SetMargin(float margin);

    FontStyle2 GetShape();

    void SetShape(FontStyle2 shape);

    ILayoutInfo GetLayout();

    void SetLayout(ILayoutInfo layout);

    float GetWeight();

    void SetWeight(float weight);

    float[] GetCoordinates();

    void SetCoordinates(float[] coordinates);

    IStyleRef GetStyle();

    void SetStyle(IStyleRef style);


    float GetRatio();

    void SetRatio(float ratio);


    float GetHeight();

    void SetHeight(float height);

    ITypedResource GetStroke();

    void SetStroke(ITypedResource stroke);

    /// <summary>
    /// Cursor is the only property with a getter and no setter.
    /// </summary>
    ICursorSource GetCursor();

    ITransformMatrix GetTarget();

    void SetTarget(ITransformMatrix target);

    /// <summary>
    /// Target is the only property with a third operation, a merge that takes a matrix.
    /// </summary>
    void MergeTarget(ITransformMatrix target);
}
