/*
 * Disposable drawing surface with a context and brush, Save and Restore, clipping, scaling and
 * translation. Paths are built with BeginPath, MoveTo, LineTo, CurveTo, AddRectangle and
 * ClosePath, then filled, stroked or used as a clip with a vyy argument. Text and image drawing
 * and Flush complete the surface.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Abstract)]
internal interface IGraphicsCanvas2 : IDisposable
{
    knr GetContext();
    edi GetBrush();
    void Save();
    void Restore();
    void SetClip(ParentNode p0);
    void ResetClip();
    void Scale(SizeF p0);
    void ResetTransform();
    bool IsVisibleIn(ElementStore p0, RectangleF p1);
    void Translate(ElementStore p0);
    void BeginPath();
    void MoveTo(PointF p0);
    void LineTo(PointF p0);
    void AddRectangle(RectangleF p0);
    void CurveTo(PointF p0, PointF p1, PointF p2);
    void ClosePath();
    void FillPath(vyy p0);
    void StrokePath(vyy p0);
    void ClipPath(vyy p0);
    void DrawString(string p0, PointF p1);
    void DrawText(string p0, PointF p1);
    void DrawImage(byte[] p0, asg p1, RectangleF p2);
    void Flush();
}
