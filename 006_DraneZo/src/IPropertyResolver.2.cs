/// <summary>
/// Resolves a stream source from a graphics canvas and a renderer.
/// </summary>
internal interface IPropertyResolver
{
	IStreamSource3 Resolve(IGraphicsCanvas2 canvas, IRenderer renderer);
}
