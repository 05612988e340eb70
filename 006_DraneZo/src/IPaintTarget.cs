/// <summary>
/// Float-based drawing target that holds a Paint and offers Save and Restore, transforms, offsets,
/// and the same figure calls as IGraphicsPath with floats in place of doubles. Produce returns its
/// result as an untyped object, so callers must cast it. Merge takes another target together with a
/// matrix transform. IsEmpty reports a bool state.
/// </summary>
internal interface IPaintTarget
{
    Paint GetPaint();
    void SetPaint(Paint paint);
    bool IsEmpty();
    object Produce();
    void Merge(IPaintTarget other, IMatrixTransform transform);
    void Save();
    void Restore();
    void Transform(IMatrixTransform transform);
    void Offset(float x, float y, float width, float height);
    void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddArc(float x, float y, float radius, float startAngle, float sweepAngle);
    void AddLine(float x1, float y1, float x2, float y2);
    void AddCurve(float x1, float y1, float x2, float y2, float tension);
    void AddCurve(float x1, float y1, float x2, float y2, float tension, bool closed);
    void AddEllipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);
    void AddEllipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool counterClockwise);
}
