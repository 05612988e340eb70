/// <summary>
/// Translates by x and y, applies a PointTransformer state, and exposes the resulting ShapeGroup.
/// </summary>
interface IGeometryContext
{
    void Translate(double x, double y);
    void ApplyState(PointTransformer transformer);
    ShapeGroup GetShapes();
}
