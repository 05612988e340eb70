/// <summary>
/// Renders one RenderRequest into a RenderResult through a single method.
/// </summary>
internal interface IPageRenderer
{
    RenderResult Render(RenderRequest request);
}
