/*
 * Read-only theme contract bundling seven colors, a dark flag, four EdgeValue edges, float size,
 * spacing and transform metrics, bold, italic and underline flags, and a label set. Every member
 * is a getter, so nothing can change a theme through this interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal interface IColorTheme
{
    Color GetBackground();
    bool IsDark();
    Color GetForeground();
    Color GetBorderColor();
    Color GetHighlight();
    Color GetShadow();
    Color GetAccent();
    /// <summary>
    /// Edges come back as EdgeValue objects, unlike the plain float metrics below.
    /// </summary>
    EdgeValue GetTop();
    EdgeValue GetRight();
    EdgeValue GetBottom();
    EdgeValue GetLeft();
    float GetSpacing();
    float GetLineHeight();
    float GetFontSize();
    float GetWidth();
    float GetHeight();
    float GetOpacity();
    float GetScale();
    float GetRotation();
    float GetSkew();
    float GetOffsetX();
    float GetOffsetY();
    float GetMinWidth();
    float GetMaxWidth();
    float GetMinHeight();
    float GetMaxHeight();
    float GetLeading();
    float GetIndent();
    bool IsBold();
    bool IsItalic();
    bool IsUnderlined();
    /// <summary>
    /// Each label string is paired with a PointF.
    /// </summary>
    IEnumerable<Tuple<PointF, string>> GetLabels();
}
