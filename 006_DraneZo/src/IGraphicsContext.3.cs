/*
 * Disposable drawing surface that draws rectangles, arcs, paths and images, with clipping, hit
 * tests and pixel writes. Save and Restore, and Begin and End, are declared as pairs. ClipPath,
 * FillPath, ContainsPoint, IsVisible and Flush each have a second overload that adds a leading
 * IPainter. GetPixelRegion returns the Tuple<int, int, csz> that SetPixel takes back as its first
 * argument. Rectangles, arcs, transforms and viewports use double coordinates; clipping, scissor,
 * hit tests and Translate use float.
 */
using System;
using System.Drawing;

internal interface IGraphicsContext : IDisposable
{
    IGraphicsStyle GetCanvas();

    void StrokeRectangle(double p0, double p1, double p2, double p3, double p4);

    void StrokeRectangle(double p0, double p1, double p2, double p3, double p4, bool p5);

    void FillRectangle(double p0, double p1, double p2, double p3, double p4);

    void Save();

    void DrawArc(double p0, double p1, double p2, double p3, double p4, double p5);

    void ClipRect(float p0, float p1, float p2, float p3);

    void ClipPath(cqs p0);

    void ClipPath(IPainter p0, cqs p1);

    void Restore();

    void DrawImage(byte[] p0, FontMeasurement p1, System.Drawing.RectangleF p2);

    void Transform(double p0, double p1, double p2, double p3, double p4, double p5, double p6);

    /// <summary>
    /// Same seven doubles as the overload above, with one extra trailing bool.
    /// </summary>
    void Transform(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7);

    void FillPath(cqs p0);

    void FillPath(IPainter p0, cqs p1);

    void SetClipRect(float p0, float p1, float p2, float p3);

    System.Drawing.RectangleF GetClipBounds();

    System.Tuple<int, int, csz> GetPixelRegion(float p0, float p1, float p2, float p3);

    bool ContainsPoint(float p0, float p1, cqs p2);

    bool ContainsPoint(IPainter p0, float p1, float p2, cqs p3);

    bool IsVisible(float p0, float p1);

    bool IsVisible(IPainter p0, float p1, float p2);

    float MeasureText(string p0);

    void SetPixel(System.Tuple<int, int, csz> p0, int p1, int p2);

    void SetViewport(double p0, double p1, double p2, double p3);

    void SetScissor(float p0, float p1, float p2, float p3);

    void Begin();

    void End();

    void Flush();

    void Flush(IPainter p0);

    void Translate(float p0, float p1, float p2, float p3);
}
