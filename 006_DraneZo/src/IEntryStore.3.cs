using System.Collections.Generic;

/// <summary>
/// Keeps a list of container entries and lets callers add new entries to it.
/// </summary>
internal interface IEntryStore
{
    List<IContainer> GetEntries();
    void AddEntry(IContainer entry);
}
