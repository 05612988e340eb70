/// <summary>
/// Indexed, enumerable list of named nodes with a count, an array form, add, remove and remove by
/// index.
/// </summary>
internal interface IItemList2 : System.Collections.Generic.IEnumerable<INamedNode>, System.Collections.IEnumerable {
    int Count();
    INamedNode this[int index] {
        get;
    }
    INamedNode[] ToArray();
    void Add(INamedNode node);
    void Remove(INamedNode node);
    void RemoveAt(int index);
}
