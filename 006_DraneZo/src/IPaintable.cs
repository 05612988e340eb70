/// <summary>
/// Paints a source file, a type declaration or a declaration through separate overloads.
/// </summary>
internal interface IPaintable {
    void Paint(SourceFile sourceFile);
    void Paint(TypeDeclaration typeDeclaration);
    void Paint(Declaration declaration);
}
