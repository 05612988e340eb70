/// <summary>
/// Resolves a PropertyKey with a string prefix to a T.
/// </summary>
internal interface IPropertyResolver<T> : IResolverBase
{
    T Resolve(PropertyKey key, string prefix);
}
