/// <summary>
/// Gives access to parser state and tries to parse one char token, returning glyph metrics through
/// an out parameter.
/// </summary>
internal interface IParserContext
{
	Tokenizer GetTokenizer();

	Scanner GetScanner();

	ParserState GetState();

	bool TryParseToken(IStreamFactory streams, IPageBuilder builder, char token, IPageContext3 context, out IGlyphMetrics2 metrics);
}
