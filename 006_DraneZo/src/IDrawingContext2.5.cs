/// <summary>
/// Drawing contract that holds a bvj pen, exposes a native object, supports save, restore and
/// matrix setting, and adds rectangles, curves, arcs, ellipses, pies and rotated elliptical paths.
/// </summary>
internal interface IDrawingContext2
{
    bvj GetPen();

    void SetPen(bvj value);

    bool IsValid();

    object GetNativeObject();

    void Append(IDrawingContext2 source, IMatrixTransform transform);

    void Save();

    void Restore();

    void SetMatrix(IMatrixTransform value);

    void AddRectangle(float x, float y, float width, float height);

    void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);

    void AddArc(float x, float y, float radius, float startAngle, float sweepAngle);

    void AddEllipse(float x, float y, float width, float height);

    void AddPie(float x, float y, float radius, float startAngle, float sweepAngle);

    /// <summary>
    /// AddPie and AddPath each have a twin that takes a trailing clockwise flag, while the shorter
    /// forms take no direction argument.
    /// </summary>
    void AddPie(float x, float y, float radius, float startAngle, float sweepAngle, bool clockwise);

    /// <summary>
    /// AddPath takes separate x and y radii plus a rotation, unlike AddArc and AddPie, which each
    /// take a single radius.
    /// </summary>
    void AddPath(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle);

    void AddPath(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float sweepAngle, bool clockwise);
}
