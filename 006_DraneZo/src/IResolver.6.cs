/// <summary>
/// Resolves one ResolveKey into an IResolvedItem per call.
/// </summary>
internal interface IResolver
{
    IResolvedItem Resolve(ResolveKey key);
}
