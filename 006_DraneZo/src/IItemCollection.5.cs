/// <summary>
/// Enumerable ICssStyleSheet collection with Add, Remove and a read-only check.
/// </summary>
internal interface IItemCollection : imj, System.Collections.Generic.IEnumerable<ICssStyleSheet>, System.Collections.IEnumerable
{
    bool IsReadOnly();
    void Add(ICssStyleSheet sheet);
    void Remove(ICssStyleSheet sheet);
}
