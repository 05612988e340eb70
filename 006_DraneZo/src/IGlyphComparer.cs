/*
 * Three Compare overloads, for item arrays, uint arrays or uint-keyed dictionaries, each named and
 * returning xii.
 */
using System.Collections.Generic;

internal interface IGlyphComparer
{
    xii Compare(IStoreItem[] first, IStoreItem[] second, string name);

    xii Compare(uint[] first, uint[] second, string name);

    xii Compare(IDictionary<uint, IStoreItem> first, IDictionary<uint, IStoreItem> second, string name);
}
