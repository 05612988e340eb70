/// <summary>
/// Creates render pieces: a path surface for a page, a content provider and an encoding source from
/// a resource set, and a render object from a resource and its content.
/// </summary>
internal interface IRenderFactory
{
    IPathSurface CreatePage(PageSource page);
    IContentProvider CreateSection(IResourceSet resources);
    IEncodingSource CreateResource(IResourceSet resources);
    RenderObject CreateObject(ResourceBase resource, ContentSource2 content);
}
