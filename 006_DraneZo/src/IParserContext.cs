/// <summary>
/// Parser context that answers feature checks and hands out the tokenizer, syntax table, scope,
/// source map, error reporter, name table, label set, module loader, compiler options, string pool
/// and root node. Separate ParserRule getters exist for statements, expressions, declarations,
/// blocks, literals, patterns and modules, and it also takes a listener and returns a TypeHandler
/// for a given Type.
/// </summary>
internal interface IParserContext
{
	bool Supports(ParserFeature feature);
	Tokenizer GetTokenizer();
	SyntaxTable GetSyntax();
	ScopeInfo GetScope();
	ParserRule GetStatementRule();
	ParserRule GetExpressionRule();
	SourceMap GetSourceMap();
	ErrorReporter GetErrorReporter();
	NameTable GetNameTable();
	LabelSet GetLabels();
	ParserRule GetDeclarationRule();
	ParserRule GetBlockRule();
	ModuleLoader GetModuleLoader();
	CompilerOptions GetOptions();
	ParserRule GetLiteralRule();
	ParserRule GetPatternRule();
	ParserRule GetModuleRule();
	StringPool GetStringPool();
	IHierarchyNode GetRoot();
	void SetListener(ParserListener listener);
	TypeHandler GetHandler(System.Type type);
}
