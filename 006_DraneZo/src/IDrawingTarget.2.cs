/// <summary>
/// Drawing surface that accepts a scale and a paint state, hands out its canvas, presents, and
/// reports its viewport.
/// </summary>
internal interface IDrawingTarget
{
    void SetScale(double scale);
    void SetPaint(IGeometryState state);
    DrawingCanvas GetCanvas();
    void Present();
    UnitValue GetViewport();
}
