/// <summary>
/// An indexed entry table with a count and capacity, where TrySetEntry, TryAddEntry and RemoveEntry
/// report success as a bool.
/// </summary>
internal interface IEntryTable {
    int GetCount();
    int GetCapacity();
    vuq GetEntry(int index);
    bool TrySetEntry(int index, vuq entry);
    bool TryAddEntry(int index, vuq entry);
    bool RemoveEntry(int index);
    IDocumentNode2[] GetChildren();
}
