/*
 * Disposable print surface for DOM documents. It covers the page lifecycle with BeginPage and
 * EndPage, page settings and size, and path building with move, line, rectangle and curve. It
 * fills, strokes and clips by fill rule, and draws text, outlined text, bitmaps and whole
 * elements.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Dom)]
internal interface IPrintSession : IDisposable
{
    PlotSurface GetPrintSettings();
    ElementState GetGraphics();
    void BeginPage();
    void EndPage();
    void SetPageSettings(DomDocument document);
    void Reset();
    void SetPageSize(SizeF size);
    void Flush();
    bool Contains(Element6 element, RectangleF bounds);
    void DrawElement(Element6 element);
    void BeginPath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void AddRectangle(RectangleF rectangle);
    void CurveTo(PointF control1, PointF control2, PointF end);
    void ClosePath();
    void SetFill(FillRule3 rule);
    void SetStroke(FillRule3 rule);
    void SetClip2(FillRule3 rule);
    void DrawText(string text, PointF location);
    void DrawTextOutline(string text, PointF location);
    void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF bounds);
    /// <summary>
    /// Dispose7 is a separate method from the Dispose inherited through IDisposable.
    /// </summary>
    void Dispose7();
}
