/// <summary>
/// Renders an IElementNode using the given CssStyleDeclaration.
/// </summary>
interface IRenderer2
{
    void Render(IElementNode p0, CssStyleDeclaration p1);
}
