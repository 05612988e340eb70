/*
 * XMP item collection whose nodes can be enumerated or looked up by string name. The indexer is
 * emitted under the name Item.
 */
using System.Collections.Generic;
internal interface ITextCollection : IItemList, IEnumerable<IXmpNode>, System.Collections.IEnumerable, IXmlReaderTools, IXmpNode, IXmlNodeHolder
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IXmpNode this[string name]
    {
        get;
    }
}
