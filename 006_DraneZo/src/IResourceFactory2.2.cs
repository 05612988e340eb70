/// <summary>
/// Creates file resolvers and opens sessions for documents or elements, and exposes style sheets,
/// defaults, a cache and a registry.
/// </summary>
internal interface IResourceFactory2
{
    IFileResolver Create(Document4 document, ResolverOptions options);
    ISession OpenSession(Element2 element);
    ISession OpenSession(Document4 document);
    IStyleSheetList2 GetStyleSheets(Document4 document);
    ICssTextWriter GetDefaults();
    ITextSerializer GetCache();
    ResourceRegistry GetRegistry();
}
