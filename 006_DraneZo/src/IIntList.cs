/// <summary>
/// List contract with a count, a long indexer, int array export, first item, add, RemoveAt and
/// clear.
/// </summary>
internal interface IIntList
{
    int GetCount();

    IContentNode this[long index] { get; }

    int[] ToArray();
    IContentNode GetFirst();
    void Add(IContentNode item);
    void RemoveAt(int index);
    void Clear();
}
