/// <summary>
/// Resolves an lth from a parser context and a text renderer.
/// </summary>
internal interface IResourceResolver
{
    lth Resolve(IParserContext p0, ITextRenderer2 p1);
}
