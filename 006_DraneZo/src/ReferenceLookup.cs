/// <summary>
/// Abstract repository over reference types that offers item retrieval and a membership test.
/// </summary>
internal abstract class ReferenceLookup<T> : IRepository<T> where T : class
{
    public abstract T GetItem();
    public abstract bool Contains(T item);
}
