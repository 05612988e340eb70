/// <summary>
/// Base type that binds an object pool of a class type to a ValueHolder.
/// </summary>
internal abstract class TypeBinder {
    public abstract ValueHolder<T> BindClass<T>(IObjectPool<T> pool) where T : class;
}
