/// <summary>
/// Disposable drawing surface. Paths are built from arcs, curves, rotated radius-pair segments,
/// Bezier curves and rectangles; path coordinates are doubles, while rectangles and SetClipRect
/// take floats. Fill and Paint work on either the current path or an explicit IPathBuilder4, and
/// each takes an ICapStyle. Stroke, the point-in-fill and point-in-stroke tests, and Reset also
/// have current-path and explicit-path forms where shown. CaptureGlyphs returns a tuple of two ints
/// and a dqy, which is the same tuple type DrawGlyphs takes back at an integer position. Save,
/// Restore, clip bounds, MeasureText and Translate round out the canvas state API.
/// </summary>
internal interface IGraphicsCanvas2 : System.IDisposable
{
    IStyleProperties GetStyle();
    void AddCurve(double x, double y, double radius, double startAngle, double endAngle);
    void AddCurve(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise);
    void AddArc(double x1, double y1, double x2, double y2, double radius);
    void ClosePath();
    void AddBezier(double control1X, double control1Y, double control2X, double control2Y, double x, double y);
    void AddRectangle(float x, float y, float width, float height);
    void Paint(ICapStyle style);
    void Paint(IPathBuilder4 path, ICapStyle style);
    void Stroke();
    void DrawImage(byte[] data, fre format, System.Drawing.RectangleF bounds);
    void AddCurveSegment(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    void AddCurveSegment(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise);
    void Fill(ICapStyle style);
    void Fill(IPathBuilder4 path, ICapStyle style);
    void AddRect(float x, float y, float width, float height);
    System.Drawing.RectangleF GetClipBounds();
    System.Tuple<int, int, dqy> CaptureGlyphs(float x, float y, float width, float height);
    bool IsPointInFill(float x, float y, ICapStyle style);
    bool IsPointInFill(IPathBuilder4 path, float x, float y, ICapStyle style);
    bool IsPointInStroke(float x, float y);
    bool IsPointInStroke(IPathBuilder4 path, float x, float y);
    float MeasureText(string text);
    void DrawGlyphs(System.Tuple<int, int, dqy> glyphs, int x, int y);
    void SetClip(double x, double y, double width, double height);
    void SetClipRect(float x, float y, float width, float height);
    void Save();
    void Restore();
    void Reset();
    void Reset(IPathBuilder4 path);
    void Translate(float m11, float m12, float m21, float m22);
}
