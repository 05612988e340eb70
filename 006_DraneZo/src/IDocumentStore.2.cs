/// <summary>
/// Named document store that extends the bundle-writing and byte-source contracts with existence
/// checks, opening by name, copying between keys and writing streams.
/// </summary>
internal interface IDocumentStore : IBundleWriter, IByteSource
{
    bool Exists(string name);
    IDocumentKey Open(string name, IDocumentKey.IOpenMode mode);
    System.IO.Stream Open(string name);
    void Copy(IDocumentKey source, IDocumentKey target);
    void Write2(IDocumentKey key, System.IO.Stream stream);
}
