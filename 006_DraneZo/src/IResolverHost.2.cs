/// <summary>
/// Resolves a uba key to a czw value.
/// </summary>
internal interface IResolverHost
{
  czw Resolve(uba key);
}
