/// <summary>
/// Disposable PDF drawing surface. BeginPath returns IShapeProperties, and arcs, ellipses, Bezier
/// curves and rectangles go into a path that can be closed, ended, filled, stroked or clipped.
/// FillPath, ClipPath, Stroke, HitTest and Contains each also have an overload that takes an
/// IPathCursor first. Transform takes seven doubles, with a variant that adds a bool. SetViewport,
/// SetBounds, SetClip and Offset set geometry, and GetClipBounds reads the clip back. MeasureText
/// returns the tuple type that WriteText takes, SaveState and BeginScope manage scopes, and
/// MeasureString gives a float width.
/// </summary>
[ElementKind((ApiLevel)2)]
internal interface IPdfCanvas : System.IDisposable
{
    IShapeProperties BeginPath();
    void DrawArc(double p0, double p1, double p2, double p3, double p4);
    void DrawArc(double p0, double p1, double p2, double p3, double p4, bool p5);
    void DrawEllipse(double p0, double p1, double p2, double p3, double p4);
    void EndPath();
    void DrawBezier(double p0, double p1, double p2, double p3, double p4, double p5);
    void DrawRectangle(float p0, float p1, float p2, float p3);
    void FillPath(FillMode p0);
    void FillPath(IPathCursor p0, FillMode p1);
    void ClosePath();
    void DrawImage(byte[] p0, xmb p1, System.Drawing.RectangleF p2);
    void Transform(double p0, double p1, double p2, double p3, double p4, double p5, double p6);
    void Transform(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7);
    void ClipPath(FillMode p0);
    void ClipPath(IPathCursor p0, FillMode p1);
    void SetClip(float p0, float p1, float p2, float p3);
    System.Drawing.RectangleF GetClipBounds();
    System.Tuple<int, int, jfm> MeasureText(float p0, float p1, float p2, float p3);
    bool HitTest(float p0, float p1, FillMode p2);
    bool HitTest(IPathCursor p0, float p1, float p2, FillMode p3);
    bool Contains(float p0, float p1);
    bool Contains(IPathCursor p0, float p1, float p2);
    float MeasureString(string p0);
    void WriteText(System.Tuple<int, int, jfm> p0, int p1, int p2);
    void SetViewport(double p0, double p1, double p2, double p3);
    void SetBounds(float p0, float p1, float p2, float p3);
    void SaveState();
    void BeginScope();
    void Stroke();
    void Stroke(IPathCursor p0);
    void Offset(float p0, float p1, float p2, float p3);
}
