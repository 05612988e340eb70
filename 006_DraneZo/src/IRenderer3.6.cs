/// <summary>
/// Rendering contract with one method per run kind, text, image, path, font, graphic and link, each
/// given the run and an IAcceptor.
/// </summary>
internal interface IRenderer3
{
	void RenderTextRun(TextRun run, IAcceptor acceptor);

	void RenderImageRun(ImageRun run, IAcceptor acceptor);

	void RenderPathRun(PathRun run, IAcceptor acceptor);

	void RenderFontRun(FontRun run, IAcceptor acceptor);

	void RenderGraphicRun(GraphicRun run, IAcceptor acceptor);

	void RenderLinkRun(LinkRun run, IAcceptor acceptor);
}
