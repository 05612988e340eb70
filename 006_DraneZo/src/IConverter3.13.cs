/// <summary>
/// Takes cbp options through Initialize and transforms a CssStyleDeclaration for a given
/// DomElement.
/// </summary>
internal interface IConverter3
{
    void Initialize(cbp options);
    CssStyleDeclaration Transform(DomElement element, CssStyleDeclaration style);
}
