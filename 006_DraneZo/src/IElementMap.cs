/*
 * Enumerable collection of metadata fields that also resolves namespaces and stores XML nodes,
 * with fields indexed by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IElementMap : IItemList4, IEnumerable<IXmpMetadataField>, IEnumerable, INamespaceResolver2, IXmpMetadataField, IXmlNodeStore
{
	[IndexerName("Field")]
	IXmpMetadataField this[string name] { get; }
}
