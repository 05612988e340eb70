/// <summary>
/// Exposes a single ngp graphics object through GetGraphics.
/// </summary>
internal interface IGraphicsHost
{
    ngp GetGraphics();
}
