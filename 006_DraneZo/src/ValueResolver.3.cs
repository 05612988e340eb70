/// <summary>
/// Abstract resolver that produces a TValue from a TInput, built on ResolverBase&lt;TValue&gt;.
/// </summary>
internal abstract class ValueResolver<TValue, TInput> : ResolverBase<TValue>
{
    protected abstract TValue Resolve(TInput input);
}
