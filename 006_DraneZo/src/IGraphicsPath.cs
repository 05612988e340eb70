/*
 * Disposable path contract that combines figure building (lines, curves, arcs, Béziers, ellipses
 * and rectangles), bitmap drawing, clipping, bounds, hit testing and text measurement. Many
 * operations come in pairs, one without and one with an explicit IPaintTarget. HitTest returns a
 * three-item tuple that Highlight accepts back, together with a start and an end. Since it is
 * IDisposable, callers should dispose each instance when done.
 */
using System;
using System.Drawing;

internal interface IGraphicsPath : IDisposable
{
    IStyleProperties GetContext();
    /// <summary>
    /// Curve, arc, Bézier, ellipse and offset coordinates are doubles, while rectangle, line, clip
    /// and scale take floats.
    /// </summary>
    void AddCurve(double x1, double y1, double x2, double y2, double tension);
    void AddCurve(double x1, double y1, double x2, double y2, double tension, bool closed);
    void AddArc(double x, double y, double radius, double startAngle, double sweepAngle);
    void CloseFigure();
    void AddBezier(double x1, double y1, double x2, double y2, double x3, double y3);
    void AddRectangle(float x, float y, float width, float height);
    void AddSegment(Paint paint);
    void AddSegment(IPaintTarget target, Paint paint);
    void Reset();
    void DrawBitmap(byte[] data, ImageData image, RectangleF bounds);
    void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    /// <summary>
    /// Same as the seven-argument overload, plus a counterClockwise flag.
    /// </summary>
    void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
    void MoveSegment(Paint paint);
    void MoveSegment(IPaintTarget target, Paint paint);
    void SetClipRect(float x, float y, float width, float height);
    RectangleF GetBounds();
    /// <summary>
    /// The tuple holds two ints and a HitResult, queried over a float rectangle.
    /// </summary>
    Tuple<int, int, HitResult> HitTest(float x, float y, float width, float height);
    bool Contains(float x, float y, Paint paint);
    bool Contains(IPaintTarget target, float x, float y, Paint paint);
    bool ContainsPoint(float x, float y);
    bool ContainsPoint(IPaintTarget target, float x, float y);
    float MeasureText(string text);
    void Highlight(Tuple<int, int, HitResult> hit, int start, int end);
    void Offset(double x, double y, double width, double height);
    void AddLine(float x1, float y1, float x2, float y2);
    void Begin();
    void End();
    void Flush();
    void Flush(IPaintTarget target);
    void Scale(float x, float y, float width, float height);
}
