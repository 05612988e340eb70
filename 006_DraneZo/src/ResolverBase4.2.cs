/// <summary>
/// Abstract bjj base whose subclasses turn a TInput into a TResult through Resolve.
/// </summary>
internal abstract class ResolverBase4<TResult, TInput> : bjj<TResult>
{
    protected abstract TResult Resolve(TInput input);
}
