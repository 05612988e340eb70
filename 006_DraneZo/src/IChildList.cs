/*
 * Ordered list of IStyleSheet items with a count, positional access, array copy, insertion at
 * either end and removal by position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IChildList : IEnumerable<IStyleSheet>, IEnumerable
{
    int GetCount();
    /// <summary>
    /// IndexerName makes other .NET languages see this indexer as Sheet instead of the default
    /// Item.
    /// </summary>
    [IndexerName("Sheet")]
    IStyleSheet this[int index] { get; }

    IStyleSheet[] ToArray();
    void Add(IStyleSheet p0);
    void AddFirst(IStyleSheet p0);
    void RemoveAt(int p0);
}
