/// <summary>
/// Holds a list of ITreeNode3 entries that can be added and removed, and accepts an IDispatcher.
/// </summary>
internal interface IEntryList
{
    System.Collections.Generic.List<ITreeNode3> GetEntries();
    void AddEntry(ITreeNode3 entry);
    void RemoveEntry(ITreeNode3 entry);
    void Accept(IDispatcher dispatcher);
}
