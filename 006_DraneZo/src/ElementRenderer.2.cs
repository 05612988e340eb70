/// <summary>
/// Abstract base whose subclasses draw into a RenderTarget through Render.
/// </summary>
internal abstract class ElementRenderer
{
    internal abstract void Render(RenderTarget target, bool force);
}
