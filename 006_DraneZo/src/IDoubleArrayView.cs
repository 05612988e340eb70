/// <summary>
/// Indexed list of doubles whose set, insert and remove report success as bool.
/// </summary>
internal interface IDoubleArrayView {
    int Length();
    int Capacity();
    double GetItem(int index);
    bool TrySetItem(int index, double value);
    bool TryInsertItem(int index, double value);
    bool RemoveAt(int index);
    IDocumentNode[] ToArray();
}
