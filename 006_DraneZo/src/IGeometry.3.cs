/// <summary>
/// Extends base geometry with integer bounds and an RGB colour setter.
/// </summary>
internal interface IGeometry : IGeometryBase
{
    void SetBounds(int x, int y, int width, int height);

    void SetRgb(int red, int green, int blue);
}
