/// <summary>
/// Abstract resolver that turns an IHolder of a reference type T into a ValueSource of T.
/// </summary>
internal abstract class ValueResolver
{
    public abstract ValueSource<T> ResolveAs<T>(IHolder<T> holder) where T : class;
}
