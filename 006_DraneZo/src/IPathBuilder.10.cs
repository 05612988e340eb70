/// <summary>
/// Builds a path from move, line, Bezier, arc and rectangle segments and appended paths, and
/// applies a six-value transform. It also holds stroke state: line join, line width, miter limit,
/// dash pattern and clip. AddBezier takes only two points. The path can clone itself, test whether
/// it contains a point and report whether it is empty or closed.
/// </summary>
internal interface IPathBuilder
{
    void SetLineJoin(int lineJoin);
    void Transform(float m11, float m12, float m21, float m22, float dx, float dy);
    void AddBezier(float x1, float y1, float x2, float y2);
    void AddArc(float x, float y, float width, float height);
    void AddRectangle(float x, float y, float width, float height);
    void AppendPath(IPathBuilder path);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void SetFont(IAffineTransform transform);
    void ClosePath();
    IPathBuilder Clone();
    float GetLineWidth();
    float GetMiterLimit();
    DashPattern GetDash();
    void SetDash(DashPattern dash);
    IFloatQuad GetClip();
    bool ContainsPoint(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}
