/// <summary>
/// Abstract base for holders of a reference-type item: subclasses return the item from GetItem and
/// decide in Accepts whether a given item qualifies.
/// </summary>
internal abstract class EntryCacheBase<T> : IComparableHolder<T> where T : class
{
    public abstract T GetItem();
    public abstract bool Accepts(T item);
}
