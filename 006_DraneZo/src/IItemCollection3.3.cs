/// <summary>
/// Indexed collection of IDimensions with a count, first item, insert and remove at a position each
/// returning an item, and index lists.
/// </summary>
internal interface IItemCollection3
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IDimensions this[int index] { get; }

    int GetCount();

    IDimensions GetFirst();

    IDimensions Insert(int index);

    IDimensions RemoveAt(int index);

    System.Collections.Generic.IList<int> GetIndices(int index);
}
