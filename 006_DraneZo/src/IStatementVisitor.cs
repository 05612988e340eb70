/// <summary>
/// Visits with a text renderer and a page renderer, returning an IRenderSession2.
/// </summary>
internal interface IStatementVisitor
{
    IRenderSession2 Visit(ITextRenderer2 metaState, IPageRenderer2 globalPage);
}
