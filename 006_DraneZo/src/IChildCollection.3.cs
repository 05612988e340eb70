/*
 * Mutable, indexed and enumerable collection of document contexts.
 */
using System.Collections.Generic;

internal interface IChildCollection : IEnumerable<IPdfDocumentContext>, System.Collections.IEnumerable
{
    int GetCount();

    /// <summary>
    /// IndexerName sets the property name that other .NET languages see for this indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("hhrt")]
    IPdfDocumentContext this[int index] { get; }

    IPdfDocumentContext[] ToArray();

    void Add(IPdfDocumentContext item);

    void Remove(IPdfDocumentContext item);

    void RemoveAt(int index);
}
