/// <summary>
/// Builds a path from move, line, quadratic (one control point) and cubic (two control points)
/// segments, closes or ends it, or appends a GraphicsPath.
/// </summary>
internal interface IPathCanvas
{
    void MoveTo(double x, double y);

    void LineTo(double x, double y);

    void QuadTo(double x1, double y1, double x2, double y2);

    void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    void ClosePath();

    void EndPath();

    bool AddPath(System.Drawing.Drawing2D.GraphicsPath path);
}
