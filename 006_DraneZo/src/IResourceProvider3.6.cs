/// <summary>
/// Supplies a PageSize through GetResource.
/// </summary>
internal interface IResourceProvider3
{
    PageSize GetResource();
}
