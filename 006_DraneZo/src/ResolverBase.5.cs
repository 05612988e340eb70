/// <summary>
/// Abstract resolver that turns an IValueHolder3&lt;T&gt; into a Holder&lt;T&gt;. T is limited to
/// reference types.
/// </summary>
internal abstract class ResolverBase
{
    public abstract Holder<T> Resolve<T>(IValueHolder3<T> holder) where T : class;
}
