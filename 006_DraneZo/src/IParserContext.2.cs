/// <summary>
/// Hands out a scanner, token reader and error sink. TryMatch reports success as a bool and returns
/// a measurer through its out parameter.
/// </summary>
internal interface IParserContext
{
    aarn GetScanner();

    rxa GetTokenReader();

    xod GetErrorSink();

    bool TryMatch(ICompressionFactory compressionFactory, IFactory3 factory, char symbol, IPageContext2 pageContext, out ITextMeasurer measurer);
}
