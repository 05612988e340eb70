/// <summary>
/// Geometry target that accepts a move-to point and shapes added with an affine transform, and
/// reports its bounds.
/// </summary>
internal interface IGeometryTarget
{
    void MoveTo(double x, double y);
    void AddShape(AffineTransform transform);
    GeometryBounds GetBounds();
}
