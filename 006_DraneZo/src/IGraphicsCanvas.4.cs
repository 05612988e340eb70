/*
 * Disposable 2D canvas contract covering path building, filling, stroking, clipping, hit testing,
 * text measurement, bitmap drawing and saving and restoring state. Several operations come twice:
 * once acting on the canvas alone and once with an extra IGraphicsContext2 argument. Coordinates
 * are double for path calls and float for rectangles, hit tests and point tests.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsCanvas : System.IDisposable {
    IGraphicsState GetState();
    void DrawArc(double x, double y, double radius, double startAngle, double endAngle);
    /// <summary>
    /// Adds an anticlockwise flag to the five-argument arc; the other overload has no direction
    /// argument.
    /// </summary>
    void DrawArc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
    void DrawEllipse(double x1, double y1, double x2, double y2, double radius);
    void ClosePath();
    void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    void DrawRectangleF(float x, float y, float width, float height);
    void Fill(FillRule rule);
    void FillWithRule(IGraphicsContext2 context, FillRule rule);
    void Stroke();
    void DrawBitmap(byte[] data, BitmapFormat format, System.Drawing.RectangleF bounds);
    /// <summary>
    /// Takes a center, two radii, a rotation and start and end angles; TransformByWithFlag takes
    /// the same values plus a direction flag.
    /// </summary>
    void TransformBy(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    void TransformByWithFlag(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
    void Clip(FillRule rule);
    void ClipWithRule(IGraphicsContext2 context, FillRule rule);
    void SetRectangle(float x, float y, float width, float height);
    System.Drawing.RectangleF GetClipBounds();
    /// <summary>
    /// Returns a tuple that DrawTuple accepts back together with an integer position.
    /// </summary>
    System.Tuple<int, int, HitRegion> HitTest(float x, float y, float width, float height);
    /// <summary>
    /// Tests a point under a given fill rule; IsPointInStroke tests against the stroke and takes no
    /// rule.
    /// </summary>
    bool IsPointInPath(float x, float y, FillRule rule);
    bool IsPointInPathWithRule(IGraphicsContext2 context, float x, float y, FillRule rule);
    bool IsPointInStroke(float x, float y);
    bool IsPointInStroke(IGraphicsContext2 context, float x, float y);
    float MeasureText(string text);
    void DrawTuple(System.Tuple<int, int, HitRegion> region, int x, int y);
    void DrawLine(double x1, double y1, double x2, double y2);
    void ClearRectangle(float x, float y, float width, float height);
    /// <summary>
    /// Save and Restore take no arguments, so whatever is saved stays with the implementer between
    /// the two calls.
    /// </summary>
    void Save();
    void Restore();
    void BeginPath();
    void BeginPath(IGraphicsContext2 context);
    void StrokeRectangle(float x, float y, float width, float height);
}
