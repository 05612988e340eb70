/// <summary>
/// Creates a ResourceKey from a name and a type, while Resolve takes a request together with such a
/// key and returns a ResourceEntry.
/// </summary>
internal interface IResourceLocator
{
    ResourceKey CreateKey(string name, string type);

    ResourceEntry Resolve(ResourceRequest request, ResourceKey key);
}
