/// <summary>
/// Set of named package entries, listed by name or as mmb objects, or fetched singly by name. It
/// also gives a root document source and a list of document sources matching a name.
/// </summary>
internal interface IPackageSet {
    string[] GetEntryNames();
    System.Collections.Generic.IEnumerable<mmb> GetEntries();
    mmb GetEntry(string name);
    IDocumentSource2 GetRoot();
    System.Collections.Generic.List<IDocumentSource2> GetEntriesNamed(string name);
}
