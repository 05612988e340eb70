/// <summary>
/// Creates Rule objects from a request, kind and name, and exposes its collection, pool and
/// streams.
/// </summary>
internal interface IFactory2
{
    Rule CreateRule(QueryRequest request, ushort kind, string name);
    Collection GetCollection();
    Pool GetPool();
    IDocumentStreams GetProvider();
}
