/// <summary>
/// Resolves a factory into a value holder for the same reference type.
/// </summary>
internal abstract class ValueResolver
{
    public abstract ValueHolder<T> Resolve<T>(IFactory3<T> factory) where T : class;
}
