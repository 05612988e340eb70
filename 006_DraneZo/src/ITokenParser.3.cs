/// <summary>
/// Exposes lexer, parser and state machine parts, and TryParseToken returns an ITextMetrics through
/// an out parameter.
/// </summary>
internal interface ITokenParser
{
    xjj GetLexer();
    jpx GetParser();
    eyd GetStateMachine();
    bool TryParseToken(ICompressionFactory factory, it input, char current, IElementInfo element, out ITextMetrics result);
}
