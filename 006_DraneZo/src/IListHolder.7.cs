/*
 * A holder that returns its reader-source entries as a List and adds single entries.
 */
using System.Collections.Generic;

internal interface IListHolder
{
    List<IReaderSource> GetEntries();
    void AddEntry(IReaderSource entry);
}
