/// <summary>
/// Records a vector path from move, line, cubic, quadratic and arc segments, rectangles and
/// appended paths, with close, matrix transform, fill mode and pen. A path can be cloned and asked
/// for its X and Y, its style, whether it contains a point, and whether it is empty or closed.
/// </summary>
internal interface IPathCanvas
{
    void SetFillMode(int mode);

    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

    void QuadTo(float x1, float y1, float x2, float y2);

    void AddRectangle(float x, float y, float width, float height);

    void ArcTo(float x1, float y1, float x2, float y2);

    void Append(IPathCanvas path);

    void MoveTo(float x, float y);

    void LineTo(float x, float y);

    void Transform(IMatrix2 matrix);

    void Close();

    IPathCanvas Clone();

    float GetX();

    float GetY();

    sew GetPen();

    void SetPen(sew pen);

    IMetricsProvider GetStyle();

    bool Contains(float x, float y);

    bool IsEmpty();

    bool IsClosed();
}
