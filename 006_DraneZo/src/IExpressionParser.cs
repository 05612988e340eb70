/// <summary>
/// Parses an uex value from a data reader within a document context.
/// </summary>
internal interface IExpressionParser
{
    uex Parse(IDataReader reader, IDocumentContext2 context);
}
