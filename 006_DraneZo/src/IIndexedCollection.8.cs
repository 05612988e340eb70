/*
 * Mutable list of IDocumentHost that can be enumerated, indexed by int, copied to an array, and
 * changed with Add, Remove or RemoveAt.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 1591

internal interface IIndexedCollection : global::System.Collections.Generic.IEnumerable<IDocumentHost>, global::System.Collections.IEnumerable
{
    int GetCount();

    IDocumentHost this[int index] { get; }

    /// <summary>
    /// Returns an array rather than the live list, so the result can be kept while the collection
    /// changes.
    /// </summary>
    IDocumentHost[] ToArray();

    void Add(IDocumentHost item);

    void Remove(IDocumentHost item);

    void RemoveAt(int index);
}
