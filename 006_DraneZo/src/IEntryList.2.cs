/*
 * List-backed contract returning context-provider entries and adding one at a time.
 */
using System.Collections.Generic;

internal interface IEntryList
{
    System.Collections.Generic.List<IContextProvider> GetEntries();
    void AddEntry(IContextProvider entry);
}
