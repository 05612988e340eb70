/*
 * Enumerable collection of ISourceInfo items, reachable by count, by integer index or by name
 * lookup.
 */
using System.Collections.Generic;

internal interface INamedCollection2 : System.Collections.Generic.IEnumerable<ISourceInfo>, System.Collections.IEnumerable
{
    int GetCount();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    ISourceInfo this[int index] { get; }

    ISourceInfo GetByName(string name);
}
