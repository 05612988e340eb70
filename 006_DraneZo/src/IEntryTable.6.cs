/*
 * Named-entry table that returns its entries as string key-value lists in an ImageMap. It adds
 * IContentNode2 entries by name and looks them up by name, by scope or by reference.
 */
using System.Collections.Generic;

internal interface IEntryTable
{
    ImageMap<string, List<KeyValuePair<string, string>>> GetEntries();
    void AddEntry(string name, IContentNode2 entry);
    /// <summary>
    /// The TryGet methods return only a bool and no out value, so fetching the node takes a
    /// separate call.
    /// </summary>
    bool TryGetEntry(string name, EntryScope scope);
    bool TryGetEntryByName(string name);
    IContentNode2 GetEntry(string name, EntryScope scope);
    IContentNode2 GetEntryByName(string name);
    IContentNode2 FindEntry(string name);
    IContentNode2 LookupEntry(string name);
    IContentNode2 ResolveEntry(EntryReference reference);
    EntryBinding GetBinding(string name);
}
