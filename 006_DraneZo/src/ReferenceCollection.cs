/// <summary>
/// Abstract container of reference-type items that hands one out through Take and tests items
/// through Accepts.
/// </summary>
internal abstract class ReferenceCollection<T> : IContainer<T> where T : class
{
    public abstract T Take();
    public abstract bool Accepts(T item);
}
