/*
 * Indexed list of fda items with a count, the first item, positional and range lookups, and index
 * lists.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedList
{
    [IndexerName("Item")]
    fda this[int index] { get; }

    int Count();

    fda GetFirst();

    fda GetAt(int index);

    fda GetRange(int index);

    IList<int> GetIndices(int index);
}
