/*
 * Indexed list of mhi items offering a count, the first item, items by position, insertion at a
 * position and index lists.
 */
using System.Collections.Generic;

internal interface IIndexedList
{
    mhi this[int index] { get; }

    int GetCount();

    mhi GetFirst();

    mhi InsertAt(int index);

    mhi ItemAt(int index);

    IList<int> GetIndices(int index);
}
