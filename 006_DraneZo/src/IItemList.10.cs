/// <summary>
/// Enumerable collection of style sheets with an emptiness check, add and remove.
/// </summary>
internal interface IItemList : IItemCollection, System.Collections.Generic.IEnumerable<IStyleSheet2>, System.Collections.IEnumerable
{
    bool IsEmpty();
    void Add(IStyleSheet2 p0);
    void Remove(IStyleSheet2 p0);
}
