/// <summary>
/// Abstract IItemStore for reference types where Create makes an item and Release returns a bool
/// for the given item.
/// </summary>
internal abstract class ResultSource<T0> : IItemStore<T0> where T0 : class
{
    public abstract T0 Create();
    public abstract bool Release(T0 p0);
}
