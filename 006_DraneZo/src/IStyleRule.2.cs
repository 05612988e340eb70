/// <summary>
/// Applies a style to a whole IDocumentContext4 or to one aauk element within it.
/// </summary>
internal interface IStyleRule
{
    void Apply(IDocumentContext4 context);

    void ApplyToElement(IDocumentContext4 context, aauk element);
}
