/// <summary>
/// Resolves a single result from the key it is given.
/// </summary>
internal interface IResolver2
{
    rhm Resolve(psh key);
}
