/*
 * Holds IFrameItem entries as a list and appends new ones.
 */
using System.Collections.Generic;

internal interface IEntryCollection
{
    List<IFrameItem> GetEntries();

    void AddEntry(IFrameItem entry);
}
