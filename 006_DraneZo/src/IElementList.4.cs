/*
 * Indexed list of IMargins, with neighbour lookups by index and a list of indices.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IElementList
{
    int GetCount();

    IMargins this[int index] { get; }

    IMargins GetFirst();

    IMargins GetBefore(int index);

    IMargins GetAfter(int index);

    IList<int> GetIndices(int index);
}
