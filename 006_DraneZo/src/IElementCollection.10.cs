/*
 * Collection of XMP fields that is enumerable as IXmpField and indexable by a string name, through
 * an indexer named Item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IElementCollection : IChildList, IEnumerable<IXmpField>, IEnumerable, IXmpMetadataSource, IXmpField, IXmlNodeHolder
{
	[IndexerName("Item")]
	IXmpField this[string name] { get; }
}
