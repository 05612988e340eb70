/// <summary>
/// Reports the cache as full once it holds 50 or more entries.
/// </summary>
internal sealed class BatchLimit : ResourceRegistry.BoundedCache<FontFile2, IDocumentNode3>
{
    protected override bool IsFull(SynchronizedDictionary<FontFile2, IDocumentNode3> dictionary)
    {
        return dictionary.Count >= 50;
    }
}
