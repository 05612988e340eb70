/*
 * Collection of declaration blocks that can be enumerated and that also looks up one block by
 * string name through an indexer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface INamedItemCollection : vmz, IEnumerable<IDeclarationBlock>, IEnumerable, IXmlContext, IDeclarationBlock, IXmlNodeWrapper
{
	[IndexerName("Item")]
	IDeclarationBlock this[string name] { get; }
}
