/// <summary>
/// Builds a vector path from moves, lines, quadratic and cubic curves, arcs, rectangles, other
/// paths and matrix shapes. It answers queries on the current point, bounds, emptiness, closure and
/// point containment. Clone returns another IPathBuilder.
/// </summary>
internal interface IPathBuilder
{
    void SetFillMode(int mode);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void QuadTo(float x1, float y1, float x2, float y2);
    void ArcTo(float x1, float y1, float x2, float y2);
    void AddRectangle(float x, float y, float width, float height);
    void AddPath(IPathBuilder path);
    void LineTo(float x, float y);
    void MoveTo(float x, float y);
    void AddShape(IMatrix matrix);
    void ClosePath();
    IPathBuilder Clone();
    float GetX();
    float GetY();
    ahm GetPen();
    void SetPen(ahm pen);
    ulv GetBounds();
    bool ContainsPoint(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}
