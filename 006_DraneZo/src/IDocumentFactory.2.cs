/// <summary>
/// Creates a context provider from a browsing context, a kind and a name, and returns three
/// companion objects.
/// </summary>
internal interface IDocumentFactory
{
    IContextProvider Create(BrowsingContext context, ushort kind, string name);
    ITextSerializer2 GetPages();
    ITextSource3 GetResources();
    IDocumentWriter GetMetadata();
}
