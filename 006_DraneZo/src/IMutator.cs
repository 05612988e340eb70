/// <summary>
/// Registers namespace filters and processes an element's CssStyleDeclaration, returning a
/// declaration.
/// </summary>
internal interface IMutator {
    void Register(NamespaceFilter filter);
    CssStyleDeclaration Process(Element6 element, CssStyleDeclaration declaration);
}
