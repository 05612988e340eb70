/*
 * Combines mesh data, pattern brush and controller access with getter and setter pairs for bounds,
 * fill, stroke, visibility and opacity, plus read-only origin and anchor points.
 */
using System.Drawing;

internal interface IBoundsBox : IMeshData, IPatternBrush, IControllerProvider
{
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    ISizeInfo GetFill();
    void SetFill(ISizeInfo fill);
    ISizeInfo GetStroke();
    void SetStroke(ISizeInfo stroke);
    bool IsVisible();
    void SetVisible(bool visible);
    double GetOpacity();
    void SetOpacity(double opacity);
    PointF GetOrigin();
    PointF GetAnchor();
}
