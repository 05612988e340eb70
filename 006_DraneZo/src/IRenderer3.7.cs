/// <summary>
/// Abstract base whose only member renders into a given render context.
/// </summary>
internal abstract class IRenderer3
{
	public abstract void Render(RenderContext context);
}
