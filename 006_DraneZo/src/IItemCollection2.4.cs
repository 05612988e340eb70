/*
 * Enumerable document-node array that also exposes an IElement store and a kqk lookup.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection2 : IPdfArray, IDocumentNode, IEnumerable<IDocumentNode>, IEnumerable, INodeBase
{
    IElement GetStore();
    kqk GetLookup();
}
