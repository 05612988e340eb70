/// <summary>
/// Abstract base whose subclasses supply a primary and a secondary noc resource.
/// </summary>
internal abstract class ResourcePair
{
    public abstract noc GetPrimaryResource();
    public abstract noc GetSecondaryResource();
}
