/// <summary>
/// Builds semantic nodes from expression, statement and declaration syntax, resolves names and
/// styles, creates output sinks, and returns the scope for each file and the root compilation unit.
/// </summary>
internal interface SemanticModel
{
    SemanticNode Build(ExpressionSyntax syntax);
    
    SemanticNode Build(StatementSyntax syntax);
    
    SemanticNode Build(DeclarationSyntax syntax);

    IStyleDefinition GetStyle(StyleSyntax syntax);

    SymbolInfo Resolve(NameSyntax syntax);

    OutputSink2 CreateSink(OutputSyntax syntax);

    Scope2 GetScope(SourceFile file);

    CompilationUnit GetRoot();
}
