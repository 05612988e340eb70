/*
 * Element list that also looks up an element by string name through an indexer.
 */
using System.Collections.Generic;

internal interface INamedElements : IItemList, IEnumerable<IElementNode>, System.Collections.IEnumerable, IDocumentMetadata, IElementNode, IXmlNodeHandler
{
	IElementNode this[string name]
	{
		get;
	}
}
