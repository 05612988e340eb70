/// <summary>
/// Combine returns a shape, while Merge takes a third shape to write its result into.
/// </summary>
interface IGeometryOps
{

    GeometryShape Combine(GeometryShape first, GeometryShape second);

    void Merge(GeometryShape first, GeometryShape second, GeometryShape result);
}
