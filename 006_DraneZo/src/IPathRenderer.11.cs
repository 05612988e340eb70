/// <summary>
/// Mutable float-based path with commands for moving, straight lines, quadratic and cubic curves,
/// rectangles and ellipses, plus appending another path and closing. It also offers line cap and
/// brush setters, stroke and fill style access, line width and miter limit, hit testing, and checks
/// for empty and closed paths. AppendPath and Clone both work with the same IPathRenderer type, so
/// a cloned path can be appended to another.
/// </summary>
internal interface IPathRenderer
{
    void SetLineCap(int lineCap);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void QuadTo(float x1, float y1, float x2, float y2);
    void Rectangle(float x, float y, float width, float height);
    void Ellipse(float x, float y, float width, float height);
    void AppendPath(IPathRenderer path);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void SetBrush(IMatrix matrix);
    void ClosePath();
    IPathRenderer Clone();
    float GetLineWidth();
    float GetMiterLimit();
    iwa GetStrokeStyle();
    void SetStrokeStyle(iwa style);
    IMargins GetFillStyle();
    bool HitTest(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}
