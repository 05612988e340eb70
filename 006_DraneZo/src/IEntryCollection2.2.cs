/*
 * Collection of INamedItems reachable by position through the Entry indexer or by name, with a
 * bool flag setter.
 */
using System.Runtime.CompilerServices;

internal interface IEntryCollection2
{
    void SetFlag(bool p0);
    int GetCount();
    [IndexerName("Entry")]
    INamedItems this[int index] { get; }

    INamedItems GetByName(string p0);
}
