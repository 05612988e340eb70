/// <summary>
/// Abstract finder over reference types: Find returns an item and Matches tests one.
/// </summary>
internal abstract class ResourceBase<T> : IFinder<T> where T : class
{
    public abstract T Find();

    public abstract bool Matches(T item);
}
