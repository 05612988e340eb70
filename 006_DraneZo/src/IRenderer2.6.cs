/// <summary>
/// Renders against a parser session and page context, returning an AffineMatrix.
/// </summary>
internal interface IRenderer2
{
	AffineMatrix Render(IParserSession session, IPageContext2 context);
}
