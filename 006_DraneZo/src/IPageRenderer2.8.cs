/// <summary>
/// Renders a stream source within a render context into a graphics context.
/// </summary>
internal interface IPageRenderer2
{
	IGraphicsContext Render(IStreamSource3 source, IRenderContext context);
}
