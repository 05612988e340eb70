/// <summary>
/// Renders an IRenderState to a TextWriter and returns a RenderResult.
/// </summary>
internal interface IRenderer2
{
    RenderResult Render(IRenderState state, System.IO.TextWriter writer);
}
