/// <summary>
/// Enumerable collection of T adding only Add and Remove.
/// </summary>
internal interface IListSink<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    void Add(T item);

    void Remove(T item);
}
