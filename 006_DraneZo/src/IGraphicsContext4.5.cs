/*
 * Disposable canvas-style drawing service. It covers path construction with arcs, ellipses and
 * curves, filling, stroking and clearing rectangles, bitmap drawing, hit testing, text
 * measurement, pixel read and write, Save and Restore, and starting figures. Path-building methods
 * take double coordinates, while the rectangle, hit-test and pixel methods take float.
 */
using System;
using System.Drawing;

[ExtensionKind(ElementKind.Service)]
internal interface IGraphicsContext4 : IDisposable
{
    IDrawingState GetState();
    void Arc(double x, double y, double radius, double startAngle, double endAngle);
    /// <summary>
    /// Same as the five-argument Arc, with an explicit direction flag added.
    /// </summary>
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);
    void ArcTo(double x1, double y1, double x2, double y2, double radius);
    void BeginPath();
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
    void ClearRect(float x, float y, float width, float height);
    void Stroke(PaintStyle style);
    void Stroke(IPathContext path, PaintStyle style);
    void ClosePath();
    void DrawBitmap(byte[] data, BitmapFormat format, RectangleF bounds);
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
    void Fill(PaintStyle style);
    void Fill(IPathContext path, PaintStyle style);
    void FillRect(float x, float y, float width, float height);
    RectangleF GetClipBounds();
    /// <summary>
    /// Returns two ints and a PixelBuffer in a tuple. PutImageData accepts the same tuple type, so
    /// a region that has been read can be written back at integer x, y.
    /// </summary>
    Tuple<int, int, PixelBuffer> GetImageData(float x, float y, float width, float height);
    bool IsPointInStroke(float x, float y, PaintStyle style);
    bool IsPointInStroke(IPathContext path, float x, float y, PaintStyle style);
    bool IsPointInPath(float x, float y);
    bool IsPointInPath(IPathContext path, float x, float y);
    float MeasureText(string text);
    void PutImageData(Tuple<int, int, PixelBuffer> imageData, int x, int y);
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);
    void Rect(float x, float y, float width, float height);
    void Restore();
    void Save();
    void StartFigure();
    void StartFigure(IPathContext path);
    void StrokeRect(float x, float y, float width, float height);
}
