/// <summary>
/// Builds paths from lines, curves, arcs and shapes, with an optional transform.
/// </summary>
internal interface IPathBuilder
{
    IScale GetScale();
    void SetScale(IScale scale);
    bool IsEmpty();
    object GetState();
    void Append(IPathBuilder other, IMatrix2D transform);
    void Close();
    void Flush();
    void Transform(IMatrix2D transform);
    void AddLine(float x1, float y1, float x2, float y2);
    void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddEllipse(float x, float y, float radiusX, float radiusY, float rotation);
    void AddRectangle(float x, float y, float width, float height);
    void AddArc(float x, float y, float radiusX, float radiusY, float angle);
    void AddArc(float x, float y, float radiusX, float radiusY, float angle, bool clockwise);
    void AddBezier(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle);
    /// <summary>
    /// This overload's flag is counterClockwise, the opposite sense of AddArc's clockwise flag.
    /// </summary>
    void AddBezier(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle, bool counterClockwise);
}
