/// <summary>
/// Renders one IGeometry under the given RenderOptions per call.
/// </summary>
internal interface IGeometryRenderer
{
    void Render(IGeometry geometry, RenderOptions options);
}
