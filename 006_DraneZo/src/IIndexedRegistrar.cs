/*
 * Registers entries into int-keyed dictionaries the caller passes in, with one overload for pair
 * accessors and one for indexed entries.
 */
using System.Collections.Generic;

internal interface IIndexedRegistrar
{
    void Register(Dictionary<int, IPairAccessor> dictionary);

    void Register(Dictionary<int, IndexedEntry> dictionary);
}
