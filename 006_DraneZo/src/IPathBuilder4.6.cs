/// <summary>
/// Builds a vector path from moves, lines, cubic curves given by two control points and an end
/// point, rectangles, ellipses, arcs and appended paths, which it can transform by a matrix and
/// close. It also exposes the current X and Y, a pen, bounds, point hit testing, emptiness, closed
/// state and cloning.
/// </summary>
internal interface IPathBuilder4
{
    void SetLineCap(int value);
    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddRectangle(float x1, float y1, float x2, float y2);
    void AddEllipse(float x1, float y1, float x2, float y2);
    void AddArc(float x, float y, float width, float height);
    void AddPath(IPathBuilder4 test);
    void MoveTo(float x, float y);
    void LineTo(float x, float y);
    void Transform(IMatrix hMatrix);
    void Close();
    IPathBuilder4 Clone();
    float GetX();
    float GetY();
    ptl GetPen();
    void SetPen(ptl value);
    IMarginsProvider GetBounds();
    bool Contains(float x, float y);
    bool IsEmpty();
    bool IsClosed();
}
