/// <summary>
/// Resolves a request object into a resolved item in one call.
/// </summary>
internal interface IResolver2
{
    ResolvedItem Resolve(ResolveRequest request);
}
