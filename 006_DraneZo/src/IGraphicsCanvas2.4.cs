/*
 * Disposable, COM-visible drawing surface contract. It builds paths with move, line, curve,
 * rectangle and close calls, fills and clips under a FillMode, and saves and restores state. It
 * also draws text and images and ends with Flush.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal interface IGraphicsCanvas2 : IDisposable
{
    ChangeResult GetCurrentState();
    StrokeStyle GetBrushState();
    void BeginPath();
    void ClosePath();
    void AttachDocument(Document3 document);
    void SaveState();
    void SetSize(SizeF size);
    void RestoreState();
    bool Intersects(Element2 element, RectangleF bounds);
    void Clip(Element2 element);
    void ResetClip();
    /// <summary>
    /// Path commands take System.Drawing PointF and RectangleF values, so coordinates are
    /// single-precision floats.
    /// </summary>
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void AddRectangle(RectangleF rectangle);
    void CurveTo(PointF control1, PointF control2, PointF end);
    void CloseFigure();
    void SetFillMode(FillMode mode);
    void FillWithMode(FillMode mode);
    void ClipWithMode(FillMode mode);
    void DrawText(string text, PointF location);
    void DrawTextOutline(string text, PointF location);
    /// <summary>
    /// Image data arrives as raw bytes, tagged with an ImageFormat2 and placed in a target
    /// RectangleF.
    /// </summary>
    void DrawImageData(byte[] data, ImageFormat2 format, RectangleF bounds);
    void Flush();
}
