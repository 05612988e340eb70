/// <summary>
/// Disposable path builder that exposes its points, a byte array of types and a point count. It
/// adds rectangles, lines, Bezier curves and subpaths, manages figures and fill mode, and reports
/// bounds.
/// </summary>
internal interface IPathBuilder3 : System.IDisposable {
    System.Drawing.PointF[] Points();
    byte[] Types();
    int PointCount();
    System.Drawing.Drawing2D.FillMode FillMode();
    void SetFillMode(System.Drawing.Drawing2D.FillMode mode);
    void AddSubpath(TransformSource source);
    System.Drawing.RectangleF Bounds();
    void AddRectangle(float x, float y, float width, float height);
    void AddLine(System.Drawing.PointF start, System.Drawing.PointF end);
    /// <summary>
    /// AddLine comes in PointF, int, float and Point forms, and AddBezier below has the same four
    /// forms.
    /// </summary>
    void AddLine(int x1, int y1, int x2, int y2);
    void AddLine(float x1, float y1, float x2, float y2);
    void AddLine(System.Drawing.Point start, System.Drawing.Point end);
    void AddBezier(System.Drawing.PointF start, System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
    void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
    void AddBezier(System.Drawing.Point start, System.Drawing.Point control1, System.Drawing.Point control2, System.Drawing.Point end);
    void AddBezier(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4);
    /// <summary>
    /// CloseFigure, StartFigure and Reset take no arguments and return nothing, so they act only on
    /// the builder's own state.
    /// </summary>
    void CloseFigure();
    void StartFigure();
    void Reset();
}
