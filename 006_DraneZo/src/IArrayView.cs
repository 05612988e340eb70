/// <summary>
/// Indexed mcw list whose set, insert and remove report success as bool.
/// </summary>
internal interface IArrayView {
    int Length();
    int Capacity();
    mcw GetItem(int index);
    bool TrySetItem(int index, mcw item);
    bool TryInsertItem(int index, mcw item);
    bool RemoveAt(int index);
    IDocumentNode[] ToArray();
}
