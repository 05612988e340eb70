/*
 * Collection of document hosts that adds a string-keyed indexer, named entries and removal by name
 * to the int-indexed IIndexedCollection.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 1591

internal interface INamedCollection : IDocumentHost, IXmlNodeHolder2, IIndexedCollection, global::System.Collections.Generic.IEnumerable<IDocumentHost>, global::System.Collections.IEnumerable
{
    /// <summary>
    /// The new modifier declares that this string indexer hides an inherited member with the same
    /// signature. The int indexer from IIndexedCollection remains available.
    /// </summary>
    new IDocumentHost this[string name] { get; }

    NamedEntry[] GetEntries();

    void Remove(string name);
}
