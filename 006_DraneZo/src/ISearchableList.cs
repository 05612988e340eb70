/// <summary>
/// Indexed, countable list of IRecordList items that can be searched by name and carries a sorted
/// flag.
/// </summary>
internal interface ISearchableList
{
    void SetSorted(bool sorted);
    int GetCount();
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IRecordList this[int index] { get; }
    IRecordList Find(string name);
}
