/// <summary>
/// Resolves a ResourceKey within an IDocumentSession3 to an IMatrixTransform.
/// </summary>
interface IResourceResolver
{
    IMatrixTransform Resolve(ResourceKey key, IDocumentSession3 session);
}
