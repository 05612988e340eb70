/// <summary>
/// Central accessor for list grouping, list items, resource loading and providing, URI resolution
/// and lookup services.
/// </summary>
internal interface IServiceFactory
{
    IListGrouper     GetListGrouper();
    IListProvider   GetListProvider();
    IResourceLoader2     GetResourceLoader();
    IResourceProvider3 GetResourceProvider();
    IUriResolver     GetUriResolver();
    ILookupSource    GetLookupSource();
}
