/*
 * Bounded, enumerable collection of INode2 records that is itself a node and reader, with lookup
 * by string name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IRecordCollection : IBoundedList, IEnumerable<INode2>, IEnumerable, IXmlNodeReader, INode2, INodeBase
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    INode2 this[string name] { get; }
}
