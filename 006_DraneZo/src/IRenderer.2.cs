/// <summary>
/// Renders SvgElement arrays within a rendering session, with either IRenderOptions or an
/// IRenderContext3 and a cancellation token.
/// </summary>
internal interface IRenderer
{
	void Render(IRenderingSession session, System.Threading.CancellationToken cancellationToken, IRenderOptions options, SvgElement[] elements);

	void Render(IRenderingSession session, System.Threading.CancellationToken cancellationToken, IRenderContext3 context, SvgElement[] elements);
}
