/// <summary>
/// Base for resolvers that turn a TSource into a TResult through an abstract Resolve method.
/// </summary>
internal abstract class ResolverBase<TResult, TSource> : bph<TResult>
{
    protected abstract TResult Resolve(TSource source);
}
