/// <summary>
/// Exposes a resource's name, path and ResourceMetadata.
/// </summary>
interface IResourceInfo
{
    string GetName();
    string GetPath();
    ResourceMetadata GetMetadata();
}
