/// <summary>
/// Mutable path builder using float coordinates: moves, lines, cubic and quadratic curves,
/// rectangles, ellipses and appended paths build the figure, which can be closed, transformed,
/// cloned, hit-tested and measured for bounds, and it carries a brush, a line cap and an X and Y
/// position.
/// </summary>
internal interface IPathDrawingContext
{
    void SetLineCap(int lineCap);

    void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddQuad(float x1, float y1, float x2, float y2);
    void AddRectangle(float x, float y, float width, float height);
    void AddEllipse(float x, float y, float width, float height);

    void AppendPath(IPathDrawingContext path);

    void MoveTo(float x, float y);

    void LineTo(float x, float y);
    void Transform(IMatrixTransform matrix);

    void ClosePath();

    IPathDrawingContext Clone();

    float GetX();

    float GetY();

    BrushInfo GetBrush();

    void SetBrush(BrushInfo brush);

    IBounds GetBounds();

    bool ContainsPoint(float x, float y);

    bool IsEmpty();
    bool IsVisible();
}
