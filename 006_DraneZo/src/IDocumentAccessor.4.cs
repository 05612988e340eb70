/// <summary>
/// Returns a page collection and a resource map from a single source.
/// </summary>
internal interface IDocumentAccessor
{
    IPageCollection GetPages();
    IResourceMap GetResources();
}
