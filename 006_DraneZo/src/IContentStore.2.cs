/// <summary>
/// Declares a store with a root, a name, an entry keyed by container source, and items read by
/// index below GetCount.
/// </summary>
interface IContentStore {
    ContentRoot GetRoot();

    void SetRoot(IDrawingSurface2 surface);

    string GetName();

    EntryValue GetEntry(IContainerSource source);

    void SetEntry(IContainerSource source);

    int GetCount();

    ContentItem GetItem(int index);
}
