/// <summary>
/// Creates entry lookups, finds element info by element or context, and gives the writer, cache and
/// serializer.
/// </summary>
internal interface IResourceFactory
{
    IEntryLookup CreateLookup(IContext context, LookupOptions options);
    IElementInfo Find(ElementNode element);
    IElementInfo Find(IContext context);
    ICollectionBase Locate(IContext context);
    IPropertyBag4 GetWriter();
    IWriterSerializer GetCache();
    ITextSerializer GetSerializer();
}
