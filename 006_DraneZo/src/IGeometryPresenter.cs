/// <summary>
/// Supplies an optional shape plus point, size, offset, bounds and padding geometry values and a
/// presenter style.
/// </summary>
internal interface IGeometryPresenter
{
    ShapeInfo? GetShape();
    GeometryValue GetPoint();
    GeometryValue GetSize();
    GeometryValue GetOffset();
    GeometryValue GetBounds();
    GeometryValue GetPadding();
    PresenterStyle GetStyle();
}
