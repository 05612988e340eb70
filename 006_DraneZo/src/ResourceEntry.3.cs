/// <summary>
/// An abstract base resource with public primary and secondary resource fields.
/// </summary>
internal abstract class ResourceEntry : IBaseResource
{

    public IResourceA PrimaryResource;

    public IResourceB SecondaryResource;
}
