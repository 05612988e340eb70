/*
 * Disposable, COM-visible drawing surface for a document: it holds a font and brush, sets a size,
 * brackets drawing between BeginFrame and EndFrame, saves and restores state, and builds paths
 * from points, rectangles and cubic curves that it then fills, strokes or clips, besides drawing
 * text, images, regions and focus.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface ITextRenderer2 : IDisposable
{
    IPrepareOptions GetFont();
    xar GetBrush();
    void Save();
    void Restore();
    void SetDocument(ElementProperties document);
    void BeginFrame();
    void SetSize(SizeF size);
    void EndFrame();
    bool TryDrawRegion(DomElement element, RectangleF clipRectangle);
    void DrawFocus(DomElement element);
    void BeginPath();
    void MoveTo(PointF point);
    void LineTo(PointF point);
    void AddRectangle(RectangleF rectangle);
    void CurveTo(PointF point1, PointF point2, PointF point3);
    void Stroke();
    void Fill(IScale fillMode);
    void Clip2(IScale clippingMode);
    void Clip(IScale clipMode);
    void FillText(string text, PointF origin);
    void StrokeText(string text, PointF origin);
    /// <summary>
    /// Raw image bytes are passed with an IRenderTarget2 format and drawn into the destination
    /// rectangle.
    /// </summary>
    void DrawImage(byte[] imageData, IRenderTarget2 format, RectangleF destinationRectangle);
    void ClearClip();
}
