/// <summary>
/// Resolves a name into a ResolveResult of T.
/// </summary>
internal interface IResolver4<T>
{
    ResolveResult<T> Resolve(string name);
}
