/// <summary>
/// Attaches a guj tree and resolves an element's style against a given declaration.
/// </summary>
internal interface ITreeResolver {
    void Attach(guj tree);
    CssStyleDeclaration Resolve(IElement element, CssStyleDeclaration style);
}
