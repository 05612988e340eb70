/// <summary>
/// Looks up an IInfo for a given ResourceKey.
/// </summary>
internal interface IResourceLocator
{
    IInfo Locate(ResourceKey key);
}
