/// <summary>
/// IHost extension setting a rectangular area, or a center point with a radius, in integer units.
/// </summary>
internal interface IBoundsSetter : IHost
{
    void SetArea(int x, int y, int width, int height);
    void SetCenter(int x, int y, int radius);
}
