/// <summary>
/// Extends IRenderTarget3 to render an object at a location, either as a whole or at integer x and
/// y coordinates through RenderRegion.
/// </summary>
internal interface IRenderSink : IRenderTarget3
{
    void Render(object item, ILocationInfo location);
    void RenderRegion(object item, int x, int y, ILocationInfo location);
}
