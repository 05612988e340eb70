/*
 * Declares a path-drawing context with transform, line cap, font and brush access, hit testing and
 * emptiness checks. Append and Clone combine or copy contexts.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal interface IGraphicsContext2
{
    void SetLineCap(int lineCap);
    /// <summary>
    /// Takes the six affine values in m11, m12, m21, m22, dx, dy order.
    /// </summary>
    void Transform(float m11, float m12, float m21, float m22, float dx, float dy);
    void DrawRectangle(float x, float y, float width, float height);
    void FillRectangle(float x, float y, float width, float height);
    void DrawEllipse(float x, float y, float width, float height);
    void Append(IGraphicsContext2 other);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void AddPath(IMatrix matrix);
    void ClosePath();
    IGraphicsContext2 Clone();
    float GetWidth();
    float GetHeight();
    fzp GetFont();
    void SetFont(fzp font);
    IMetricSource GetBrush();
    bool IsInside(float x, float y);
    bool IsVisible();
    bool IsEmpty();
}
