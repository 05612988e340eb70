/// <summary>
/// Writes one operator, given its char code and index, for a page and state, and exposes an
/// optional converter.
/// </summary>
internal interface IOperatorWriter
{
    void WriteOperator(ContentStream stream, char code, int index, DraneZo.Page page, zsw state);
    IDocumentConverter? GetState();
}
