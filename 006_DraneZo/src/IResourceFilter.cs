/// <summary>
/// Predicate contract: Accepts returns a bool for a given IResource.
/// </summary>
internal interface IResourceFilter
{
    bool Accepts(IResource resource);
}
