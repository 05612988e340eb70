/// <summary>
/// Visits style rules and rewrites an element's style declaration.
/// </summary>
internal interface IVisitor3
{
    void Visit(IStyleRule rule);

    CssStyleDeclaration Rewrite(ElementRef element, CssStyleDeclaration declaration);
}
