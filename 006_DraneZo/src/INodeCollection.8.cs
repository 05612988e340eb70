/*
 * Enumerable collection of page-tree items with a string-keyed indexer; IndexerName sets the
 * indexer's name to Item for languages and reflection that use indexer names.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeCollection : ITypedList, IEnumerable<IPageTree>, IEnumerable, INodeListBase, IPageTree, IXmlNodeHolder
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IPageTree this[string name] { get; }
}
