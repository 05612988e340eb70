/// <summary>
/// Supplies an array of surface descriptions and an array of brush descriptions.
/// </summary>
internal interface ISurfaceProvider
{
    SurfaceInfo[] GetSurfaces();
    BrushInfo[] GetBrushes();
}
