/// <summary>
/// Renders a parser session with masks and can be cancelled, taking either render options or a page
/// context.
/// </summary>
internal interface IRenderer3
{
void Render(IParserSession element, System.Threading.CancellationToken cancellationToken, RenderOptions3 context, Element3[] masks);
void Render(IParserSession element, System.Threading.CancellationToken cancellationToken, IPageContext2 context, Element3[] masks);
} // END interface
