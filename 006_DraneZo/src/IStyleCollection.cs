/*
 * Style collection enumerable as entry collections and indexed by string name through an indexer
 * named Entry.
 */
using System.Collections.Generic;

internal interface IStyleCollection : IItemCollection, System.Collections.Generic.IEnumerable<IEntryCollection>, System.Collections.IEnumerable, IXmlNamespaceResolver2, IEntryCollection, IXmlNodeHolder
{
    [System.Runtime.CompilerServices.IndexerName("Entry")]
    IEntryCollection this[string name]
    {
        get;
    }
}
