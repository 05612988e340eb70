/// <summary>
/// Indexed access to sce entries by int, with a count, a first index, bool-returning set, update
/// and remove calls, and an IPdfNode array view.
/// </summary>
internal interface IIndexedCollection2
{
    int GetCount();

    int GetFirstIndex();

    sce GetEntry(int p0);

    bool SetEntry(int p0, sce p1);

    bool UpdateEntry(int p0, sce p1);

    bool RemoveEntry(int p0);

    IPdfNode[] GetItems();
}
