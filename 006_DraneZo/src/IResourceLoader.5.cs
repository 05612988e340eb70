/// <summary>
/// Loads a ResourceRequest from an IStreamArchive, a path string or a Stream. Each overload returns
/// a result typed by ResourceLoadState.Status and the request.
/// </summary>
interface IResourceLoader
{
    ILoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest request, IStreamArchive archive);
    ILoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest request, string path);
    ILoadResult<ResourceLoadState.Status, ResourceRequest> Load(ResourceRequest request, System.IO.Stream stream);
}
