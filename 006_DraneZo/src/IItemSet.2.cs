/// <summary>
/// Enumerable generic collection that adds and removes single items of type T0.
/// </summary>
interface IItemSet<T0> : System.Collections.Generic.IEnumerable<T0>
{
    void Add(T0 p0);
    void Remove(T0 p0);
}
