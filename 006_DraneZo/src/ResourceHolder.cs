/// <summary>
/// Holds a resource.
/// </summary>
internal sealed class ResourceHolder : Pair6
{
    private Resource resource;

    /// <summary>
    /// Passes the fixed pair 5 and 24 to the base constructor and keeps the given resource.
    /// </summary>
    public ResourceHolder(Resource resource)
        : base(5, 24)
    {
        this.resource = resource;
    }

    /// <summary>
    /// Returns the same resource reference that was passed in.
    /// </summary>
    public Resource GetResource()
    {
        return this.resource;
    }
}
