/// <summary>
/// Enumerable collection with Add and Insert, each taking one element.
/// </summary>
internal interface IItemCollection3<T0> : global::System.Collections.Generic.IEnumerable<T0>, global::System.Collections.IEnumerable
{
    void Add(T0 p0);
    void Insert(T0 p0);
}
