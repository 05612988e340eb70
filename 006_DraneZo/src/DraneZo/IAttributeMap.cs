/*
 * Enumerable collection of document hosts that can also be looked up by string name through its
 * indexer.
 */
using System.Collections.Generic;

namespace DraneZo
{
    internal interface IAttributeMap : IIndexedCollection, System.Collections.Generic.IEnumerable<IDocumentHost>, IFontInfo, IDocumentHost, IXmlNodeHolder2
    {
        [System.Runtime.CompilerServices.IndexerName("Item")]
        IDocumentHost this[string name] { get; }
    }
}
