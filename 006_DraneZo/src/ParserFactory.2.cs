/// <summary>
/// Delegate that parses a syntax node into a ParseResult of T, where T must itself be a syntax
/// node.
/// </summary>
internal delegate ParseResult<T> ParserFactory<T>(ISyntaxNode node) where T : ISyntaxNode;
