/*
 * Declares a disposable drawing context with pen and brush access, state saving and restoring,
 * transforms and scaling. Path methods cover starting a new path, moving, lines, Bézier curves,
 * rectangles and closing. The path can then be filled, drawn, stroked or used as a clip. Text and
 * images can also be drawn, and a Flush method is provided.
 */
using System;
using System.Drawing;
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.All)]
internal interface IGraphicsContext : IDisposable
{
    ale GetPen();
    ple GetBrush();
    void Save();
    void Restore();
    void SetTransform(NamespaceScope transform);
    void ResetTransform();
    void Scale(SizeF factor);
    void NewPath();
    bool TryClip(DomElement element, RectangleF bounds);
    void SetFillColor(DomElement element);
    void ClosePath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void AddRectangle(RectangleF rectangle);
    void CurveTo(PointF control1, PointF control2, PointF end);
    void FillPath();
    void DrawPath(PointCoordinate path);
    void StrokePath(PointCoordinate path);
    void ClipPath(PointCoordinate path);
    void DrawText(string text, PointF location);
    void StrokeText(string text, PointF location);
    void DrawImage(byte[] data, TileBuffer tiles, RectangleF bounds);
    void Flush();
}
