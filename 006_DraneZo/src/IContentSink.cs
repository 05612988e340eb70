/// <summary>
/// Accepts eqt content through Write and merges a CssStyleDeclaration for a ContainerElement,
/// returning a declaration.
/// </summary>
internal interface IContentSink
{
    void Write(eqt content);

    CssStyleDeclaration Merge(ContainerElement element, CssStyleDeclaration declaration);
}
