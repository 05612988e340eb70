/*
 * Holds IResultProvider entries, read back as a List and added one at a time.
 */
using System.Collections.Generic;

internal interface IEntryCollection
{
    List<IResultProvider> GetEntries();

    void AddEntry(IResultProvider p0);
}
