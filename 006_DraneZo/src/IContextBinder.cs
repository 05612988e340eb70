/// <summary>
/// Binds to a document context, either alone or together with an index source.
/// </summary>
interface IContextBinder
{
    void Bind(IDocumentContext2 context);
    void BindIndexed(IDocumentContext2 context, IIndexSource index);
}
