/*
 * Renders an array of element nodes with a parser context and cancellation token, either to a
 * render target or through a text renderer.
 */
#pragma warning disable 1591
internal interface IFrameRenderer
{
	void Render(IParserContext context, System.Threading.CancellationToken cancellationToken, RenderTarget target, ElementNode3[] elements);
	void Render(IParserContext context, System.Threading.CancellationToken cancellationToken, ITextRenderer2 renderer, ElementNode3[] elements);
}
